/*
 * A behavior-tree composite that runs its children in order and remembers where it stopped, so a
 * child that returns Running is resumed on the next tick instead of restarting the sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;

[CategorizeClass("Common")]
[Serializable]
public class Sequence : BehaviorNode, IBehaviorNodeParent, ISortedNodeParent
{
    [HideInInspector]
    [Browsable(false)]
    public List<BehaviorNode> m_children;

    public Sequence()
    {
        m_children = new List<BehaviorNode>();
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(130, 60);
        }
    }

    public override Color Color
    {
        get
        {
            return new Color(1, 0.4f, 0.95f);
        }
    }

    [XmlIgnore]
    public List<BehaviorNode> Children
    {
        get { return m_children; }
    }


    /// <summary>
    /// The index of the child to resume from; it is nonzero only while a child is Running.
    /// </summary>
    private int m_currentChild = 0;

    public void Add(BehaviorNode node)
    {
        m_children.Add(node);
    }

    internal void AddRange(IEnumerable<BehaviorNode> nodes)
    {
        m_children.AddRange(nodes);
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // Children that succeed let the loop continue in the same tick. With A, B and C, if A
        // succeeds and B runs, the index is stored as 1; the next tick starts at B, and A is not
        // run again.
        for (int i = m_currentChild; i < m_children.Count; i++)
        {
            NodeState state = m_children[i].Update(dt);

            if (state == NodeState.Running)
            {
                m_currentChild = i;
                return NodeState.Running;
            }

            if (state == NodeState.Fail)
            {
                // Any failure resets every child and rewinds, so the next tick starts from the
                // first child.
                Reset();
                return NodeState.Fail;
            }
        }

        // Reached once all children succeed, and right away when the list is empty, so an empty
        // sequence succeeds.
        Reset();
        return NodeState.Success;
    }

    public override void Reset()
    {
        for (int i = 0; i < m_children.Count; i++)
        {
            // Null entries are skipped here, although UpdateInternal does not skip them.
            if (m_children[i] != null)
                m_children[i].Reset();
        }

        m_currentChild = 0;
    }

    /// <summary>
    /// Copies each child through its own Copy, but not the current index, so the copy starts from
    /// the first child.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        var result = new Sequence();
        for (int i = 0; i < m_children.Count; i++)
        {
            result.m_children.Add(m_children[i].Copy());
        }

        return result;
    }

}
