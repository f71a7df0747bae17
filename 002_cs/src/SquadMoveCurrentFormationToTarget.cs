/*
 * Action node that, on its first update, sends the squad past the controlled player's squad. The
 * target is the player squad's first unit position plus the vector from the squad center to that
 * unit. For example, a center at (0,0,0) and a player unit at (10,0,0) give an order to (20,0,0).
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadMoveCurrentFormationToTarget : BehaviorNode
{
    public bool IsBlockingAction;

    private bool m_isInitialized = false;
    private Vector3 m_destination;

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;

        Vector3 direction;
        if (!m_isInitialized)
        {
            m_destination = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit.Position;
            direction = m_destination - squad.CenterOfMass;

            foreach (var unit in squad.Units)
            {
                // Before the order is issued, ChangeUnitMonoBehaviorUpdatePosition(false) is
                // called on every unit of the squad.
                unit.ChangeUnitMonoBehaviorUpdatePosition(false);
            }

            SoldiersManager.Instance.MoveSquadLastFormation(squad, m_destination + direction);
            m_isInitialized = true;
        }
        else
        {
            direction = m_destination - squad.CenterOfMass;
        }

        // Succeeds as soon as the squad stops moving; while it is moving, a non-blocking node
        // succeeds at once and a blocking one keeps running.
        if (!squad.IsMoving())
        {
            return NodeState.Success;
        }

        (direction).Normalize();
        if (!IsBlockingAction)
        {
            return NodeState.Success;
        }
        
        return NodeState.Running;
    }

    public override void Reset()
    {
        // The next update then reads the player's position again and issues a new order.
        m_isInitialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadMoveCurrentFormationToTarget()
        {
            IsBlockingAction = IsBlockingAction,
        };
    }
}
