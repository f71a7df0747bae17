/*
 * On every update, asks the AI manager to stop the behavior tree named at construction, then
 * reports Success.
 */
using System;

[Serializable]
[CategorizeClass("Common")]
public class StopNamedBehaviorTree : BehaviorNode
{
	public StopNamedBehaviorTree(string behaviorTreeName)
	{
		this.m_behaviorTreeName = behaviorTreeName;
	}

	protected override NodeState UpdateInternal(float dt)
	{
		AIManager.Instance.StopBehaviorTree(this.m_behaviorTreeName, false);
		return NodeState.Success;
	}

	protected override BehaviorNode CopyInternal()
	{
		// The copy keeps the same target name.
		return new StopNamedBehaviorTree(this.m_behaviorTreeName);
	}

	private readonly string m_behaviorTreeName;
}
