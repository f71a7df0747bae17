/*
 * Sets each chosen squad's DisableShoot flag to Disable and always succeeds. In order of
 * preference, the targets are the Squad objects in the tree output stored under this node's Guid,
 * then the owner when ApplyOnOwner is set, then every squad of the controlled player's faction.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadDisableShootAction : BehaviorNode
{
    public bool Disable = false;
    public bool ApplyOnOwner = false;

    public SquadDisableShootAction()
        : base()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var squads = new List<Squad>();
        var squadObject = BehaviorTree.CurrentTree.GetOutObject(this.Guid);
        if (squadObject != null)
        {
            // Non-Squad entries are dropped; if none remain, the faction-wide fallback below
            // applies even though an output object was present.
            foreach (var squad in squadObject)
            {
                if (squad is Squad)
                {
                    squads.Add((Squad)squad);
                }
            }
        }
        else if (ApplyOnOwner)
        {
            var ownerSquad = CurrentOwner as Squad;
            if (ownerSquad != null)
            {
                squads.Add(ownerSquad);
            }
        }

        if (squads.Count == 0) // Not specify: apply all of the squads in current faction
        {
            for (int i = 0; i < SoldiersManager.Instance.Squads.Count; ++i)
            {
                var squad = SoldiersManager.Instance.Squads[i];
                if (squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
                {
                    squads.Add(squad);
                }
            }
        }

        if (squads != null)
        {
            foreach (var squad in squads)
            {
                squad.DisableShoot = Disable;
            }
        }

        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        var output = new SquadDisableShootAction();
        output.ApplyOnOwner = this.ApplyOnOwner;
        output.Disable = this.Disable;
        return output;
    }
}
