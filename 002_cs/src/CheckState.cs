/*
 * Condition node that succeeds when the first unit's State string matches StateName, or, with
 * StateIsEqual false, when it does not match.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class CheckState : BehaviorNode
{
    public string StateName;
    public bool StateIsEqual = true;

    public CheckState()
    { 
    }

    static Color s_color = new Color(0f, 0.5f, 0f);

    public override Color Color
    {
        get
        { 
            return s_color;
        }
    }

    public override Vector2 EditorSize
    {
        get { return new Vector2(310, 60); }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = CurrentOwner as Squad;
        Unit u = squad.FirstUnit;
        // The static string.Equals is ordinal, case-sensitive and accepts nulls, so an unset
        // StateName matches a unit whose State is null.
        if (string.Equals(u.State, StateName) == StateIsEqual)
        {
            return NodeState.Success;
        }
        return NodeState.Fail;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new CheckState();
        copy.StateName = StateName;
        copy.StateIsEqual = StateIsEqual;
        
        return copy;
    }
}
