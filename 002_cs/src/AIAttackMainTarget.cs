/*
 * Behavior-tree action that moves the squad of the controlled player's enemy faction toward the
 * destination stored on the owning AIValidater, such as the one AISetMainTarget writes into
 * m_destination. It fails only when that squad is missing and otherwise succeeds, whether or not
 * it sends a move.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class AIAttackMainTarget : BehaviorNode
{
    public AIAttackMainTarget()
    {
        ;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 60f);
        }
    }
    protected override NodeState UpdateInternal(float dt)
    {
        var squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        var validater = CurrentOwner as AIValidater;

        if (squad == null)
        {
            return NodeState.Fail;
        }

        // Within 5 units of the destination no formation move is sent, so ticks near the goal do
        // not resend commands, and the node still reports Success.
        if (Vector3.Distance(squad.CenterOfMass, validater.m_destination) > 5)
        {
            var cmd = CorePlayManager.Instance.CmdHelper.CreateCmdMoveLastFormation(validater.m_destination);
            CorePlayManager.Instance.ApplyCommand(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), cmd);
        }

        return NodeState.Success;
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new AIAttackMainTarget();
    }
}
