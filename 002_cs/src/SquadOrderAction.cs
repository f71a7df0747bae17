using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#region Namespaces

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

#endregion Namespaces

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadOrderAction : BehaviorNode
{
    private readonly List<BehaviorNode> m_behaviorNodes;

    /// <summary>
    /// Child nodes are copied on construction, so the caller's nodes are never shared with the
    /// squad.
    /// </summary>
    public SquadOrderAction(params BehaviorNode[] nodes)
    {
        m_behaviorNodes = new List<BehaviorNode>();
        foreach (var node in nodes)
        {
            m_behaviorNodes.Add(node.Copy());
        }
    }

    /// <summary>
    /// Wraps copies of the children in a new sequence each tick and hands it to the last created squad. It
    /// always succeeds at once.
    /// </summary>
    protected override NodeState UpdateInternal(float dt)
    {
        var orderSeq = new Sequence();
        orderSeq.AddRange(m_behaviorNodes.Select(node => node.Copy()).ToList());
        SpawnAction.LastCreatedSquad.AddBehaviorNode(orderSeq, 0.2f);

        return NodeState.Success;
    }

    public override void Reset()
    {
        foreach (var node in m_behaviorNodes)
        {
            node.Reset();
        }
    }

    #region Serialisation

    protected override BehaviorNode CopyInternal()
    {
        return new SquadOrderAction(m_behaviorNodes.ToArray());
    }

    #endregion Serialisation
}
