/*
 * Condition node that compares the squared distance from the squad's first unit to the destination
 * held in its PartGenericUnit against SqrDistance. With Superior set it succeeds beyond the
 * threshold, otherwise within it.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class CheckDestinationDistance : BehaviorNode
{
    /// <summary>
    /// Compared against a squared magnitude, so 100 means a distance of 10 units and no square root
    /// is taken.
    /// </summary>
    public float SqrDistance = 100f;
    public bool Superior = true;

    public CheckDestinationDistance()
    {
    }

    static Color s_color = new Color(0f, 0.5f, 0.6f);
    public override Color Color
    {
        get { return s_color; }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = CurrentOwner as Squad;
        Unit u = squad.FirstUnit;
        PartGenericUnit part = u.PartsContainer.GetPart<PartGenericUnit>();
        // A unit without the generic part has no destination to measure, so the check fails.
        if (part == null)
        {
            return NodeState.Fail;
        }
        if (Superior)
        {
            Vector3 dist = part.WantedDestination - u.Position;
            // Both comparisons are strict, so a distance exactly at the threshold fails in either
            // mode.
            if (dist.sqrMagnitude > SqrDistance)
            {
                return NodeState.Success;
            }
        }
        else
        {
            float dist = (part.WantedDestination - u.Position).sqrMagnitude;
            if (dist < SqrDistance)
            {
                return NodeState.Success;
            }
        }
        return NodeState.Fail;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new CheckDestinationDistance();
        copy.SqrDistance = SqrDistance;
        copy.Superior = Superior;
        return copy;
    }
}
