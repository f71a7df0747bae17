using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;


/// <summary>
/// A PrioritySelector behavior tree node.
/// </summary>
/// <remarks>
/// PrioritySelector nodes continues the execution of its children one by one in order 
/// until one of them does not fail.
/// Execution begins for children in order from left to right.
/// </remarks>
/// <usage>
/// You can add as many children as you want to a priority selector.
/// </usage>
[Serializable]
[CategorizeClassAttribute("Common")]
public class PrioritySelector : BehaviorNode, IBehaviorNodeParent
{
    [BrowsableAttribute(false)]
    [HideInInspector]
    public List<BehaviorNode> m_children;

    /// <summary>
    /// Index of the child that returned Running; the next tick resumes there, skipping children
    /// before it.
    /// </summary>
    private int m_currentChild = 0;

    /// <summary>
    /// Constructor.
    /// </summary>
    public
    PrioritySelector() : base()
    {
        m_children = new List<BehaviorNode>();
    }

    /// <summary>
    /// Class size.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute]
    public override Vector2 EditorSize
    {
        get { return new Vector2(175, 60); }
    }

    /// <summary>
    /// Header color.
    /// </summary>
    public override Color Color
    {
        get { return new Color(1.0f, 0.4f, 0.95f); }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute]
    public List<BehaviorNode> Children
    {
        get { return m_children; }
    }

    /// <summary>
    /// Add a child node.
    /// </summary>
    public void
    Add( BehaviorNode node )
    {
        m_children.Add( node );
    }

    internal
    void AddRange( IEnumerable<BehaviorNode> nodes )
    {
        m_children.AddRange( nodes );
    }

    /// <summary>
    /// Update handler, inherited from BehaviorNode.
    /// </summary>
    protected override NodeState UpdateInternal(float dt)
    {
        // Go through children.
        for ( int i = m_currentChild; i < m_children.Count; ++i )
        {
            NodeState state = m_children[i].Update(dt);
            // m_currentChild is not cleared on Success or Fail, so after one Running child later
            // ticks still start from that index until Reset.
            if ( state == NodeState.Running )
            {
                // Child is running, save index so that it runs this node next time.
                m_currentChild = i;
                // The first Running child stops the scan; children after it are not updated this
                // tick.
                return NodeState.Running;
            }
            else
            {
                // Child succeeded, return this state.
                if ( state == NodeState.Success )
                    return NodeState.Success;
            }
        }

        // All children failed.
        return NodeState.Fail;
    }

    public override void Reset()
    {
        foreach ( BehaviorNode node in m_children )
            node.Reset();

        // Back to the first child so the full priority order is re-evaluated.
        m_currentChild = 0;
    }

    /// <summary>
    /// Deep copy: each child is copied with its own Copy, so Guids are kept and the selector gets
    /// fresh Initialize calls.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        PrioritySelector newNode = new PrioritySelector();

        foreach ( BehaviorNode node in m_children )
            newNode.m_children.Add( node.Copy() );

        return newNode;
    }
}
