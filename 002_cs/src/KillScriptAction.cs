/*
 * Action node that stops the named behavior tree in AIManager and removes its stored entry, then
 * reports Success; an unknown name is ignored.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Common")]
public class KillScriptAction : BehaviorNode
{
	public string ScriptName;

    public KillScriptAction() { }


	protected override NodeState UpdateInternal(float dt)
	{
		AIManager.Instance.StopBehaviorTree(ScriptName, true);
		return NodeState.Success;
	}

	protected override BehaviorNode CopyInternal()
	{
		var node = new KillScriptAction();
		node.ScriptName = ScriptName;
		return node;
	}
}
