/*
 * Condition node that succeeds when the lead unit, taken as a TowerAoe, reports its current target
 * closer than 2 units, and fails otherwise.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadIsTargetCloseToTowerAoeWarning : BehaviorNode
{
    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;
        // Requires the lead unit to be a TowerAoe and to have a target; the distance comes from
        // the tower's own measure.
        TowerAoe tower = squad.FirstUnit as TowerAoe;
        float distance = tower.GetDistanceToTarget(squad.FirstUnit.Target.Position);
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
        return new SquadIsTargetCloseToTowerAoeWarning();
    }
}
