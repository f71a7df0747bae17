/*
 * Behavior-tree action that moves the owning squad to its first unit's attack area. The first
 * update reads that target and succeeds at once if already within 0.1 units; otherwise it orders a
 * move in the squad's last formation. Later updates wait for movement to stop, and Reset makes the
 * next run read the target again.
 */
using System;
using UnityEngine;

#region Namespaces

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

#endregion Namespaces

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadMoveToAttackAreaAction : BehaviorNode
{
    private bool m_isInitialized;
    private Vector3 m_destination;

    public SquadMoveToAttackAreaAction()
    {
    }

    public override void Reset()
    {
        m_isInitialized = false;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = BehaviorNode.CurrentOwner as Squad;

        if (!m_isInitialized)
        {
            m_destination = squad.FirstUnit.AreaToAttack;

            // A first unit already at the target never triggers a move.
            if (Vector3.Distance(squad.FirstUnit.Position, m_destination) <= 0.1f)
            {
                GenericUnit genUnit = squad.FirstUnit as GenericUnit;

                if (genUnit != null)
                {
                    genUnit.StopAllLoopingSounds();
                }

                return NodeState.Success;
            }

            SoldiersManager.Instance.MoveSquadLastFormation(squad, m_destination);

            m_isInitialized = true;

            return NodeState.Running;
        }
        else
        {
            // Any nonzero CurrentlyMoving value keeps the node Running.
            return (squad.CurrentlyMoving != 0) ? NodeState.Running : NodeState.Success;
        }
    }

    #region Serialisation

    protected override BehaviorNode CopyInternal()
    {
        // The copy starts uninitialized, with no destination.
        return new SquadMoveToAttackAreaAction();
    }

    #endregion Serialisation
}
