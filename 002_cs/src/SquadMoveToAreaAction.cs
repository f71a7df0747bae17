/*
 * Action node that orders the squad once to its lead unit's defend area, then reports Running
 * until the squad's CurrentlyMoving count drops to zero.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadMoveToAreaAction : BehaviorNode
{
    private Vector3 m_destination;
    private bool m_isInitialized = false;

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;

        if (!m_isInitialized)
        {
            m_isInitialized = true;

            m_destination = squad.FirstUnit.AreaToDefend;
            // Already within 0.1 units: no order is issued, a GenericUnit lead unit's looping
            // sounds are stopped, and the node succeeds.
            if (Vector3.Distance(squad.FirstUnit.Position, m_destination) <= 0.1f)
            {
                var genericUnit = squad.FirstUnit as GenericUnit;
                if (genericUnit != null)
                {
                    genericUnit.StopAllLoopingSounds();
                }
                return NodeState.Success;
            }

            SoldiersManager.Instance.MoveSquadLastFormation(squad, m_destination);

            return NodeState.Running;
        }

        return squad.CurrentlyMoving != 0 ? NodeState.Running : NodeState.Success;
    }

    public override void Reset()
    {
        // Clearing the flag makes the next update read the defend area again and issue a fresh
        // order.
        m_isInitialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadMoveToAreaAction();
    }
}
