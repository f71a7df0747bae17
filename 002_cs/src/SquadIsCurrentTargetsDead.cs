/*
 * Condition node that finds the nearest attackable enemy squad of computer team type, leaving out
 * the front and back tower corps types taken from EnvironmentController. It succeeds only when the
 * squad's lead unit is already targeting that squad's first unit.
 */
using UnityEngine;
using cs;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadIsCurrentTargetsDead : BehaviorNode
{
    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;
        // Get the nearest enemy.
        var enemySquads = SoldiersManager.Instance.GetEnemySquadByFactionsId(squad.FactionsId, (UnitTeamType.Computer), new EnmCorpsType[] { (EnmCorpsType)EnvironmentController.Instance.FrontTowerType, (EnmCorpsType)EnvironmentController.Instance.BackTowerType });
        // With no enemy squads at all, the node keeps running instead of deciding.
        if (enemySquads.Count == 0)
        {
            return NodeState.Running;
        }


        var minDistance = float.MaxValue;
        int minIndex = -1;

        for (int i = 0; i < enemySquads.Count; i++)
        {
            if (!enemySquads[i].FirstUnit.CanBeAttacked())
            {
                continue;
            }

            // Squared distances between first units are compared, which keeps the same order as
            // real distances.
            var distance = (enemySquads[i].FirstUnit.Position - squad.FirstUnit.Position).sqrMagnitude;
            if (distance < minDistance)
            {
                minIndex = i;
                minDistance = distance;
            }
        }

        // The node also fails when every candidate is unattackable, since minIndex then stays -1.
        if (minIndex == -1 || squad.FirstUnit.Target != enemySquads[minIndex].FirstUnit)
        {
            return NodeState.Fail;
        }

        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadIsCurrentTargetsDead();
    }
}
