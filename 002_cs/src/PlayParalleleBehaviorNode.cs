/*
 * Action node that asks the current tree to start a parallel root sequence at the node whose GUID
 * it holds, then reports Success at once.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.ComponentModel;

[Serializable]
[CategorizeClass("Common")]
public class PlayParalleleBehaviorNode : BehaviorNode, IOutableBehavior
{
    public float Frequency;

    private string m_nodeDestinationGuid;
    [Browsable(false)]
	public string NodeDestinationGuid
	{
		get
		{
			return m_nodeDestinationGuid;
		}
		set
		{
		    m_nodeDestinationGuid = value;
		}
	}

    public PlayParalleleBehaviorNode() { }

	protected override NodeState UpdateInternal(float dt)
	{

	    // A Frequency within 0.001 of zero means the current tree's frequency is used, so 0
	    // inherits it while 0.5 is kept.
	    float FreqLocal = Frequency;
        if (Math.Abs(FreqLocal) < 0.001f)
        {
            FreqLocal = BehaviorTree.CurrentTree.Frequency;
        }

        // The node's current owner is passed along, so the parallel sequence runs for the same
        // owner.
        BehaviorTree.CurrentTree.PlayParalleleRootSequence(NodeDestinationGuid, FreqLocal, CurrentOwner);
        return NodeState.Success;
    }

	protected override BehaviorNode CopyInternal()
	{
        var node = new PlayParalleleBehaviorNode();
        node.NodeDestinationGuid = NodeDestinationGuid;
        node.Frequency = Frequency;
		return node;
	}
}
