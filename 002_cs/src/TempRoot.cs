using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A root node that is created by the behavior tree at runtime, 
/// and has no other uses.
/// </summary>
[System.Serializable]
[CategorizeClass("Common")]
public class TempRoot :BehaviorNode, IBehaviorNodeParent
{
    public List<BehaviorNode> m_children;

    [System.Xml.Serialization.XmlIgnore]
    public List<BehaviorNode> Children { get { return m_children; } }

    private int m_currentChild = 0;

    [System.Xml.Serialization.XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(130, 60);
        }
    }
    public override Color Color { get { return new Color(1.0f,0.4f,0.95f); } }

    public TempRoot()
    {
        m_children = new List<BehaviorNode>();
    }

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
        // associate this node with the current running tree (TempRoot is legacy code).
        BehaviorTree.CurrentTree.TempRoot = this;

        // Resumes at the child that was running on the previous tick, so children that already
        // succeeded are not run again; all children may run in the same tick.
        for (int i = m_currentChild; i < m_children.Count; i++)
        {
            NodeState childState = m_children[i].Update(dt);
            // Only Running and Fail stop the loop; any other state counts as done and moves on to
            // the next child.
            if (childState == NodeState.Running)
            {
                m_currentChild = i;
                return NodeState.Running;
            }
            else if (childState == NodeState.Fail)
            {
                // abort
                Reset();
                return NodeState.Fail;
            }
        }

        // Reached when every remaining child returned something other than Running or Fail; an
        // empty list succeeds at once.
        Reset();
        return NodeState.Success;
    }

    public override void Reset()
    {
        // disconnect this node from the associated tree (TempRoot is legacy code).
        if(BehaviorTree.CurrentTree.TempRoot == this)
            BehaviorTree.CurrentTree.TempRoot = null;

        // reset all child node
        foreach (BehaviorNode node in m_children)
        {
            node.Reset();
        }
        // Starting from zero again means the next update replays the whole sequence from the first
        // child.
        m_currentChild = 0;
    }

    protected override BehaviorNode CopyInternal()
    {
        TempRoot copy = new TempRoot();
        foreach(BehaviorNode node in m_children)
        {
            // Each child is deep-copied, so the copy shares no running state with this node.
            copy.m_children.Add(node.Copy());
        }
        return copy;
    }
}
