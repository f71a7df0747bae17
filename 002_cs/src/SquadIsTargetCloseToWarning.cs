/*
 * Condition node that succeeds when the lead unit, taken as a Turret, reports its current target
 * closer than 2 units, and fails otherwise.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadIsTargetCloseToWarning : BehaviorNode
{
    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;
        // Requires the lead unit to be a Turret and to have a target; the distance comes from the
        // turret's own measure.
        Turret turret = squad.FirstUnit as Turret;
        float distance = turret.GetDistanceToTarget(squad.FirstUnit.Target.Position);
        var minDistance = 2.0f;
        if (distance < minDistance)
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
        return new SquadIsTargetCloseToWarning();
    }
}
