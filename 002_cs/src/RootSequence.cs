/*
 * Named Sequence that serves as an entry point a BehaviorTree can start by Name or by Guid; its
 * copy keeps Name and deep-copies the children through Copy.
 */
using System;

[Serializable]
public class RootSequence : Sequence, IInableBehavior
{
    public string Name;
    
    public RootSequence() : base()
    {
    }

    [System.Xml.Serialization.XmlIgnoreAttribute]
    public override UnityEngine.Vector2 EditorSize
    {
        get { return new UnityEngine.Vector2(260, 80); }
    }

    protected override BehaviorNode CopyInternal()
    {
        RootSequence newNode = new RootSequence();
        newNode.Name = Name;

        foreach (BehaviorNode node in m_children)
            newNode.m_children.Add(node.Copy());

        return newNode;
    }

}
