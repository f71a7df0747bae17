/*
 * Node that resets the tree held in BehaviorTree.CurrentTree and then reports Success.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Common")]
public class ResetTreeAction: BehaviorNode
{
    public ResetTreeAction() { }


	protected override NodeState UpdateInternal(float dt)
	{
        BehaviorTree.CurrentTree.Reset();
        
        return NodeState.Success;
	}

	protected override BehaviorNode CopyInternal()
	{
        return new ResetTreeAction();
	}
}
