/*
 * Each update orders the owning squad toward a point DistanceContinueMove past the controlled
 * player's first unit, along the line from the squad's first unit. There is no initialisation
 * flag, so a blocking instance recomputes and reissues the move on every update until the squad
 * comes within range.
 */
using System;
using UnityEngine;

#region Namespaces

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

#endregion Namespaces

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadMoveToPlayer : BehaviorNode
{
    public float DistanceContinueMove;
    public bool IsBlockingAction;

    private Vector3 m_destination;

    public SquadMoveToPlayer()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = BehaviorNode.CurrentOwner as Squad;
        m_destination = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit.Position;

        Vector3 dirVersLeJoueur = m_destination - squad.FirstUnit.Position;

        // Squared lengths avoid a square root: with DistanceContinueMove 5, 24 squared units
        // (about 4.9) succeeds and 26 moves on.
        if (dirVersLeJoueur.sqrMagnitude < DistanceContinueMove * DistanceContinueMove)
        {
            return NodeState.Success;
        }

        dirVersLeJoueur.Normalize();

        SoldiersManager.Instance.MoveSquadLastFormation(squad, m_destination + dirVersLeJoueur * DistanceContinueMove);

        // A non-blocking node succeeds right after issuing one order and leaves the move to run on
        // its own.
        if (IsBlockingAction)
        {
            return NodeState.Running;
        }

        return NodeState.Success;
    }

    #region Serialisation

    protected override BehaviorNode CopyInternal()
    {
        var copy = new SquadMoveToPlayer();
        copy.DistanceContinueMove = DistanceContinueMove;
        copy.IsBlockingAction = IsBlockingAction;

        return copy;
    }

    #endregion Serialisation
}
