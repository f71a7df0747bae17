/*
 * Condition node that succeeds when any unit of another faction is within Distance of the lead
 * unit's defend area, with no guard-group filter. On success it sets TargetSquad to that unit's
 * squad. If the lead unit has a PartGenericUnit, it also aims that part's wanted destination at
 * the squad's first unit.
 */
using UnityEngine;


[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadIsTargetInArea : BehaviorNode
{
    /// <summary>
    /// Radius around the defend area, compared squared; at the default 0, no unit matches.
    /// </summary>
    public float Distance = 0f;
    private Vector3 m_destination;
    private bool m_isInitialized = false;

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;

        if (!m_isInitialized)
        {
            // Captured once and read again only after Reset clears the flag.
            m_destination = squad.FirstUnit.AreaToDefend;
            m_isInitialized = true;
        }

        var squads = SoldiersManager.Instance.Squads;

        for (int i = 0; i < squads.Count; i++)
        {
            var other = squads[i];
            if (squad.FactionsId == other.FactionsId)
            {
                continue;
            }

            for (int j = 0; j < other.Units.Count; j++)
            {
                var otherUnit = other.Units[j];


                if ((otherUnit.Position - m_destination).sqrMagnitude < Distance * Distance)
                {
                    squad.TargetSquad = other;

                    if (squad.FirstUnit.PartsContainer.GetPart<PartGenericUnit>() != null)
                    {
                        squad.FirstUnit.PartsContainer.GetPart<PartGenericUnit>().WantedDestination = squad.TargetSquad.FirstUnit.Position;
                    }

                    // The scan stops at the first matching unit, so the earliest squad in the
                    // manager's list becomes the target.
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
        return new SquadIsTargetInArea()
        {
            Distance = Distance,
        };
    }
}
