/*
 * Condition node that succeeds when the owning squad's first unit, seen as a Van, reports exactly
 * one waypoint. Zero or two or more waypoints give Fail, and it keeps no state.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class IsTargetMyDestination : BehaviorNode
{
    public IsTargetMyDestination()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = CurrentOwner as Squad;
        Van vanCenter = squad.FirstUnit as Van;

        if (vanCenter.WayPointCount() == 1)
        {
            return NodeState.Success;
        }
        return NodeState.Fail;
    }
    protected override BehaviorNode CopyInternal()
    {
        return new IsTargetMyDestination();
    }
}
