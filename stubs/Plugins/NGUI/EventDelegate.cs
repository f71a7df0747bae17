// Stand-in for NGUI: EventDelegate, a callback given as a delegate or as a target and method name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCachedCallback;

	public EventDelegate(Callback call) { mCachedCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// Calls the delegate, or the target's parameterless method of that name (found at any visibility up the class chain).
	public bool Execute()
	{
		if (mCachedCallback != null) { mCachedCallback(); return true; }
		if (!mTarget || string.IsNullOrEmpty(mMethodName)) return false;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m == null) continue;
			m.Invoke(m.IsStatic ? null : mTarget, null);
			return true;
		}
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		EventDelegate[] copy = list.ToArray();
		foreach (EventDelegate d in copy) if (d != null) d.Execute();
	}

	/// Adds the callback unless it is already in the list.
	public static void Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		foreach (EventDelegate d in list) if (d.mCachedCallback == callback) return;
		list.Add(new EventDelegate(callback));
	}
}
