/*
 * Finds, among the squads of every other faction, the unit closest to the owner's first unit. It
 * stores the squared distance and that unit's squad as tree globals named by DistanceName and
 * SquadName, and always succeeds.
 */
using UnityEngine;
using System.ComponentModel;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadComputeDistanceToTarget : BehaviorNode
{
    public string DistanceName;
    public string SquadName;

    public SquadComputeDistanceToTarget()
        : base()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var ownerSquad = CurrentOwner as Squad;
        // Starts at int.MaxValue as a float; with no enemy units, that value is stored as the
        // distance and null as the squad.
        float minDistance = int.MaxValue;
        Squad minDistanceSquad = null;

        for (int i = 0; i < SoldiersManager.Instance.Squads.Count; ++i)
        {
            var squad = SoldiersManager.Instance.Squads[i];
            if (squad.FactionsId == ownerSquad.FactionsId)
            {
                continue;
            }
            for (int j = 0; j < squad.Units.Count; ++j)
            {
                var unit = squad.Units[j];
                // Squared distance, so a unit 5 units away is stored as 25 and readers of
                // DistanceName must compare against squared thresholds; units count whether or not
                // they can be attacked.
                var distance = (unit.Position - ownerSquad.FirstUnit.Position).sqrMagnitude;
                if (distance < minDistance)
                {
                    minDistance = distance;
                    minDistanceSquad = squad;
                }
            }
        }

        BehaviorTree.CurrentTree.AddGlobalVar(DistanceName, minDistance);
        BehaviorTree.CurrentTree.AddGlobalVar(SquadName, minDistanceSquad);

        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        var output = new SquadComputeDistanceToTarget();
        output.DistanceName = this.DistanceName;
        output.SquadName = this.SquadName;
        return output;
    }

    [System.ComponentModel.Browsable(false)]
    public string NodeDestinationGuid
    {
        get;
        set;
    }
}
