/*
 * Action node that picks the AI squad's attack destination: a point `nearby` units short of the
 * controlled player's living tower, on the line from the AI squad's center of mass to the tower's
 * first unit. The point is written into the owning AIValidater's m_destination, which
 * AIAttackMainTarget then moves toward. The node fails if either the tower or the squad is missing
 * or empty.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class AISetMainTarget : BehaviorNode
{
    public float nearby = 3f;
    public AISetMainTarget()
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
        AIValidater validater = CurrentOwner as AIValidater;

        var mainSquad = PVPComLoader.Instance.GetAliveTower(BattleDataCenter.Instance.CtrledPlayerFactionId);
        if (mainSquad == null || mainSquad.Count == 0)
        {
            return NodeState.Fail;
        }

        var squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        if (squad == null || squad.Count == 0)
        {
            return NodeState.Fail;
        }

        // Example: a tower at (10,0,0), a squad at (0,0,0) and nearby 3 give a destination of
        // (7,0,0).
        var normalized = (mainSquad.FirstUnit.Position - squad.CenterOfMass).normalized;
        validater.m_destination = mainSquad.FirstUnit.Position - normalized * nearby;
        return NodeState.Success;
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new AISetMainTarget();
        copy.nearby = nearby;
        return copy;
    }
}
