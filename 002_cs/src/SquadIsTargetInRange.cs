/*
 * Condition node that asks the lead unit to find a target and succeeds when the lead unit ends up
 * with one. The search is limited to TargetSquad when one is already set, and otherwise covers all
 * squads of other factions.
 */
using UnityEngine;

using System.Collections.Generic;
using System.ComponentModel;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadIsTargetInRange : BehaviorNode, IOutableBehavior
{
    string m_nodeDestinationGuid;

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;

        if (squad.TargetSquad != null) // Guard Action
        {
            // Only the stored squad is offered, and this node never clears TargetSquad itself.
            squad.FirstUnit.FindTarget(new List<Squad>() { squad.TargetSquad });
        }
        else
        {
            // A new list of every squad whose faction differs from this squad's is built on each
            // update of this branch.
            var squads = new List<Squad>();

            for (int i = 0; i < SoldiersManager.Instance.Squads.Count; i++)
            {
                var other = SoldiersManager.Instance.Squads[i];
                if (other.FactionsId != squad.FactionsId)
                {
                    squads.Add(other);
                }
            }
         
            squad.FirstUnit.FindTarget(squads);
            if (squad.FirstUnit.Target != null)
            {
                // Records the found target's squad, so later updates take the restricted branch
                // above.
                squad.TargetSquad = squad.FirstUnit.Target.Squad;
            }
        }

        return squad.FirstUnit.Target != null ? NodeState.Success : NodeState.Fail;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadIsTargetInRange();
    }

    /// <summary>
    /// Hidden from property grids by the Browsable attribute; it just gets and sets the stored
    /// guid.
    /// </summary>
    [Browsable(false)]
    public string NodeDestinationGuid
    {
        get { return m_nodeDestinationGuid; }
        set { m_nodeDestinationGuid = value; }
    }
}
