/*
 * Condition node that decides whether the AI squad may keep attacking, and publishes the verdict
 * through the static IsBack and IsRetreat flags that AIRetreatToPoint reads. After PassTime
 * seconds of play it clears both flags and succeeds. Before that it fails when the controlled
 * player's tower targets the AI squad, when IsBack is already set, when energy or soldier count is
 * low, or when the squad lies outside the pursuit radius.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class CheckAITroopsEnergyValue : BehaviorNode
{
    [Order(1)]
    public int EnergyValue;
    [Order(2)]
    public int SoldierCount;
    [Order(3)]
    public int Pursuit1Range;
    [Order(4)]
    public int Pursuit2Range;
    [Order(5)]
    public float PassTime;


    /// <summary>
    /// Static, so every instance shares it. Once set, it is cleared only by the PassTime branch or
    /// by AIRetreatToPoint reaching its point.
    /// </summary>
    public static bool IsBack { get; set; }
    /// <summary>是否需要撤退</summary>
    public static bool IsRetreat { get; set; }

    public CheckAITroopsEnergyValue()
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
        if (EnvironmentController.Instance.PassedTimeSinceGameStarted > PassTime)
        {
            IsBack = false;
            IsRetreat = false;
            return NodeState.Success;
        }

        var squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());

        var tower = PVPComLoader.Instance.GetAliveTower(BattleDataCenter.Instance.CtrledPlayerFactionId);
        if (tower != null)
        {
            if (tower.FirstUnit.Target != null)
            {
                if (tower.FirstUnit.Target.Squad == squad)
                {
                    IsBack = true;
                    return NodeState.Fail;
                }
            }
        }

        // Returning here means the success path below can never be the one that clears IsBack.
        if (IsBack)
        {
            return NodeState.Fail;
        }

        float energy = CorePlayManager.Instance.GetPlayerSoldiersTotalEnergy(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        // Example: with EnergyValue 50 and SoldierCount 3, total energy of 40 or a squad of 2 sets
        // IsRetreat. A missing squad can trigger it only through energy.
        IsRetreat = energy < EnergyValue || (squad != null && squad.Count < SoldierCount);

        // The radius is squared and compared with the squared distance of the squad's center from
        // the world origin, so Pursuit1Range 30 gives 900. When the side is not Left, pursuit
        // stays 0, enough is false and the node fails.
        int pursuit = 0;
        if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
        {
            if (PVPBattleUITop.Instance.TopGameObject[1].IsAlive)
            {
                pursuit = Pursuit1Range * Pursuit1Range;
            }
            else
            {
                pursuit = Pursuit2Range * Pursuit2Range;
            }
        }

        bool enough = squad != null && squad.CenterOfMass.sqrMagnitude < pursuit;


        if (!IsRetreat && enough)
        {
            IsBack = false;
            return NodeState.Success;
        }
        else
        {
            IsBack = true;
            return NodeState.Fail;
        }
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new CheckAITroopsEnergyValue();
        copy.EnergyValue = EnergyValue;
        copy.SoldierCount = SoldierCount;
        copy.Pursuit1Range = Pursuit1Range;
        copy.Pursuit2Range = Pursuit2Range;
        copy.PassTime = PassTime;
        return copy;
    }
}
