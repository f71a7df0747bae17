/*
 * Holds a warning flag, an optional child node and a destination Guid, and returns Success on
 * every update without reading any of them.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/Gameplay")]
public class DisplayWarningAction : BehaviorNode
{
    [Order(1)]
    public bool m_active;

    private readonly BehaviorNode m_node;

    [System.ComponentModel.Browsable(false)]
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

    private string m_nodeDestinationGuid;

    public DisplayWarningAction()
    {

    }

    public DisplayWarningAction(bool active, BehaviorNode node = null)
    {
        m_active = active;
        m_node = node;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        return NodeState.Success;
    }

    /// <summary>
    /// A child node is copied through m_node.Copy() rather than passed on as the same reference,
    /// and the destination Guid is carried over to the copy.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        BehaviorNode node = null;
        if (m_node != null)
        {
            node = m_node.Copy();
        }

        var copy = new DisplayWarningAction(m_active, node);
        copy.NodeDestinationGuid = NodeDestinationGuid;
        return copy;
    }
}
