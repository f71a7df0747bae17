// Stand-in for Behavior Designer's runtime: shared variables, task base classes, task status and task attributes.
using System;

namespace BehaviorDesigner.Runtime
{
	/// <summary>A named value that tasks share.</summary>
	public abstract class SharedVariable
	{
		public string Name { get; set; }
		public abstract object GetValue();
		public abstract void SetValue(object value);
	}

	public abstract class SharedVariable<T> : SharedVariable
	{
		protected T mValue;
		public T Value { get { return mValue; } set { mValue = value; } }
		public override object GetValue() { return mValue; }
		public override void SetValue(object value) { mValue = (T)value; }
		public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
	}

	/// <summary>A behavior tree kept as an asset.</summary>
	public abstract class ExternalBehavior : UnityEngine.ScriptableObject
	{
	}
}

namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus
	{
		Inactive,
		Failure,
		Success,
		Running,
	}

	/// <summary>A node of a tree: woken once, started, updated until it stops running, ended.</summary>
	public abstract class Task
	{
		public virtual void OnAwake() { }
		public virtual void OnStart() { }
		public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
		public virtual void OnEnd() { }
		public virtual void OnReset() { }
	}

	public abstract class Conditional : Task
	{
	}

	/// <summary>A task with children; it is asked before each child runs and told each child's result.</summary>
	public abstract class ParentTask : Task
	{
		public virtual int MaxChildren() { return int.MaxValue; }
		public virtual bool CanExecute() { return true; }
		public virtual void OnChildExecuted(TaskStatus childStatus) { }
	}

	public abstract class Decorator : ParentTask
	{
		public override int MaxChildren() { return 1; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TaskCategoryAttribute : Attribute
	{
		public string Category { get; private set; }
		public TaskCategoryAttribute(string category) { Category = category; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TaskDescriptionAttribute : Attribute
	{
		public string Description { get; private set; }
		public TaskDescriptionAttribute(string description) { Description = description; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TaskIconAttribute : Attribute
	{
		public string IconPath { get; private set; }
		public TaskIconAttribute(string iconPath) { IconPath = iconPath; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class HelpURLAttribute : Attribute
	{
		public string URL { get; private set; }
		public HelpURLAttribute(string url) { URL = url; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public string Tooltip { get; private set; }
		public TooltipAttribute(string tooltip) { Tooltip = tooltip; }
	}
}
