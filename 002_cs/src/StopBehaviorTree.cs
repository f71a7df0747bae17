/*
 * A red-drawn node whose update only reports Success; it holds no state, so Reset is empty and
 * copying just makes a new instance.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Common")]
public class StopBehaviorTree : BehaviorNode
{
	public StopBehaviorTree()
	{
	}

	[XmlIgnore]
	public override Color Color
	{
		get
		{
			return Color.red;
		}
	}

	public override string TypeName
	{
		get
		{
			return "StopBehaviorTree";
		}
	}

	protected override NodeState UpdateInternal(float dt)
	{
		return NodeState.Success;
	}

	public override void Reset()
	{
	}

	protected override BehaviorNode CopyInternal()
	{
		return new StopBehaviorTree();
	}
}
