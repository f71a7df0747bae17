/*
 * Condition node that succeeds when any unit of another faction, inside the lead unit's guard
 * group, stands within the lead unit's guard range of the squad's defend area. On success it
 * stores that unit's squad as TargetSquad. If the lead unit has a PartGenericUnit, it also points
 * that part's wanted destination at the squad's first unit.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadIsInGuardRange : BehaviorNode
{
    private Vector3 m_destination;
    private bool m_isInitialized = false;

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;

        if (!m_isInitialized)
        {
            // The defend area is read once; after Reset, the next update reads it again.
            m_destination = squad.FirstUnit.AreaToDefend;
            m_isInitialized = true;
        }

        var squads = SoldiersManager.Instance.Squads;

        // The guard range at index 0 is squared once, so each unit check compares squared
        // distances without a square root.
        var distance = squad.FirstUnit.GetGuardRange(0);
        float sqrDistance = distance * distance;

        for (int i = 0; i < squads.Count; i++)
        {
            var other = squads[i];
            if (other.FactionsId == squad.FactionsId)
            {
                continue;
            }

            for (int j = 0; j < other.Units.Count; j++)
            {
                var otherUnit = other.Units[j];
                // Units outside the lead unit's guard group are skipped even when they are in
                // range.
                if (!squad.FirstUnit.IsInGuardGroup(otherUnit))
                {
                    continue;
                }

                if ((otherUnit.Position - m_destination).sqrMagnitude < sqrDistance)
                {
                    squad.TargetSquad = other;

                    if (squad.FirstUnit.PartsContainer.GetPart<PartGenericUnit>() != null)
                    {
                        squad.FirstUnit.PartsContainer.GetPart<PartGenericUnit>().WantedDestination = squad.TargetSquad.FirstUnit.Position;
                    }

                    // The scan stops at the first match, so the earliest squad in the manager's
                    // list wins.
                    return NodeState.Success;
                }
            }
        }
        return NodeState.Fail;
    }

    public override void Reset()
    {
        m_isInitialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadIsInGuardRange();
    }
}
