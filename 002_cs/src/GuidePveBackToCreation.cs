/*
 * Behavior-tree node that performs no action and succeeds on its first update; it only defines its
 * editor appearance, a green box 260 by 40, and has no state to reset or copy.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlClassNameMapping("GuidePveBackToCreation")]
[CategorizeClass("PVE")]
public class GuidePveBackToCreation : BehaviorNode
{
    public GuidePveBackToCreation()
    {
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 40); }
    }
	
	[XmlIgnore]
    public override Color Color
    {
        get { return Color.green; }
    }

    public override void Initialize()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new GuidePveBackToCreation();
    }
}
