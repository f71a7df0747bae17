/*
 * Condition node that lets the AI squad, which belongs to the controlled player's enemy faction,
 * pick one of the controlled player's squads and then checks whether it is close enough to chase.
 * The warning pass scores each attackable candidate within MaxWarningRange of the AI squad's first
 * unit and stores the best one in the AI squad's TargetSquad. The pursuit pass then succeeds only
 * if that target's first unit lies within MaxPursuitRange of the AI squad's center of mass.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class AIIsTargetInPursuitRange : BehaviorNode
{
    /// <summary>
    /// Search radius in world units. It is squared in GetPrioritySquadByFactionsId and compared
    /// with each candidate's squared distance to the AI squad's first unit.
    /// </summary>
    [Order(1)]
    public int MaxWarningRange;
    [Order(2)]
    public int MaxPursuitRange;
    /// <summary>
    /// Type bonuses added to a candidate's closeness score. They only decide between squads whose
    /// closeness scores differ by less than the gap between bonuses. For example, with an upper
    /// range of 100, a player squad at squared distance 50 scores 50+3=53 and a turret at 49 scores
    /// 51+1=52, so the player squad wins.
    /// </summary>
    [Order(3)]
    public int PlayerPriority = 3;
    [Order(4)]
    public int AIPriority = 2;
    [Order(5)]
    public int TurretPriority = 1;


    public AIIsTargetInPursuitRange()
    {
        ;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 120);
        }
    }


    protected override NodeState UpdateInternal(float dt)
    {
        var squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        if (squad == null || squad.Count == 0)
        {
            return NodeState.Fail;
        }

        // The warning check must run first because it writes TargetSquad, which the pursuit check
        // then reads.
        if (!IsInWarningRange(squad))
        {
            return NodeState.Fail;
        }
        else if (!IsInPursuitRange(squad))
        {
            return NodeState.Fail;
        }
        else
        {
            return NodeState.Success;
        }
    }

    private bool IsInWarningRange(Squad squad)
    {

        Vector3 pos = squad.FirstUnit.Position;
        FInt maxRange = FInt.Create(MaxWarningRange);

        Squad target = GetPrioritySquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId, pos, maxRange);
        // When nothing qualifies, TargetSquad keeps whatever value it already had.
        if (target != null)
        {
            squad.TargetSquad = target;
            return true;
        }

        return false;
    }

    private bool IsInPursuitRange(Squad squad)
    {
        Vector3 pos = squad.FirstUnit.Position;
        Squad targetSquad = squad.TargetSquad;
        if (targetSquad != null && targetSquad.Count > 0)
        {
            Vector3 targetPos = targetSquad.FirstUnit.Position;
            Vector3 targetHeading = targetPos - squad.CenterOfMass;
            if (targetPos != null && targetHeading != null)
            {
                // Squared lengths are compared, so no square root is taken. The int product means
                // a range of 20 compares against 400.
                if (targetHeading.sqrMagnitude < MaxPursuitRange * MaxPursuitRange)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps the candidate with the highest score, where the score is (int)(range² − squared
    /// distance from pos to the candidate's center of mass) plus the type bonus. The comparison is
    /// strict, so ties keep the earlier squad in the list, and a candidate is taken only if its
    /// score is above 0.
    /// </summary>
    private Squad GetPrioritySquadByFactionsId(int factionsId, Vector3 pos, FInt range)
    {
        List<Squad> squads = SoldiersManager.Instance.Squads;
        FInt upperRange = range * range;
        Squad target = null;
        int priority = 0;
        for (int i = 0; i < squads.Count; i++)
        {
            var eachSquad = squads[i];
            if (eachSquad.FactionsId == factionsId)
            {
                Unit unit = eachSquad.FirstUnit;
                if (unit == null || !unit.CanBeAttacked())
                {
                    continue;
                }

                var sqrDis = FInt.Create((pos - eachSquad.CenterOfMass).sqrMagnitude);
                if (sqrDis < upperRange)
                {
                    // Closer squads get larger base scores. The int cast drops the fraction, so
                    // 100 − 37.6 = 62.4 becomes 62.
                    var newPriority = (int)(upperRange - sqrDis);
                    // Player-team squads get PlayerPriority. Other squads whose first unit's
                    // subType matches either tower type get TurretPriority, and everything else
                    // gets AIPriority.
                    if (eachSquad.TeamType == UnitTeamType.Player)
                    {
                        newPriority += PlayerPriority;
                    }
                    else if (eachSquad.FirstUnit.PartBattleUnitInfo.UnitInfo.subType == EnvironmentController.Instance.FrontTowerType
                        || eachSquad.FirstUnit.PartBattleUnitInfo.UnitInfo.subType == EnvironmentController.Instance.BackTowerType)
                    {
                        newPriority += TurretPriority;
                    }
                    else
                    {
                        newPriority += AIPriority;
                    }

                    if (newPriority > priority)
                    {
                        priority = newPriority;
                        target = eachSquad;
                    }
                }
            }
        }
        return target;
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new AIIsTargetInPursuitRange();
        copy.MaxWarningRange = MaxWarningRange;
        copy.MaxPursuitRange = MaxPursuitRange;
        copy.PlayerPriority = PlayerPriority;
        copy.AIPriority = AIPriority;
        copy.TurretPriority = TurretPriority;
        return copy;
    }
}
