/*
 * Implements a placeholder map unit that spawns a soldier squad in its place on its first logic
 * update and then destroys itself. Create builds a computer-team squad from a unit id chosen by
 * level, places it and stores the patrol and pursuit settings. InitializePosition fetches the
 * OnMapSoldier component whose ids and formation SpawnUnits later reads, so it must run before the
 * first LogicUpdate. SpawnUnits may swap in the black soldier based on a researched tech level,
 * then copies the patrol, pursuit, patrol destination and spawn point onto the new squad.
 */
using UnityEngine;
using LockStep;

class OnMapSoldierUnit : Unit
{
    private const int SUMMON_BLACK_TROOP_TECH_ID = 13130105;

    public override float Spacing { get { return 2.0f; } }
    public override float Radius { get { return 2.0f; } }
    public override bool HasDestination { get { return false; } }
    public bool IsPatrol { get; private set; }
    public bool IsPursuit { get; private set; }
    public Vector3 PatrolDestination { get { return m_patrolDestination; } }
    public Vector3 SpawnPoint { get { return m_spawnPoint; } }

    OnMapSoldier m_onMapUnit;
    Vector3 m_patrolDestination = Vector3.zero;
    Vector3 m_spawnPoint = Vector3.zero;
    public static Squad Create(int factionsId, Vector3 position, int itemUpgrade, bool isPatrol, bool isPursuit, Vector3 patrolDestination)
    {
        int unitId = 0;
        // Levels 1 to 3 each map to their own unit id; any other level only logs an error and
        // leaves unitId at 0.
        switch (itemUpgrade)
        {
            case 1:
                unitId = 2601;
                break;
            case 2:
                unitId = 2602;
                break;
            case 3:
                unitId = 2603;
                break;
            default:
                Logger.LogError("Level " + itemUpgrade + " is not surpported!");
                break;
        }
        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(unitId, factionsId, UnitTeamType.Computer, Vector3.zero, null);
        // Shooting is switched off for the squad holding this placeholder unit.
        squad.DisableShoot = true;
        squad.FirstUnit.InitializePosition(position);
        // The as cast gives null if the squad's first unit is not an OnMapSoldierUnit.
        OnMapSoldierUnit unit = squad.FirstUnit as OnMapSoldierUnit;
        unit.InitialPatrolAndPursuit(isPatrol, isPursuit, patrolDestination, position);
        return squad;
    }

    public override void Initialize()
    {
        CylinderSize = (FInt)5;

        m_removeFromSquad = true;
    }

    public void InitialPatrolAndPursuit(bool isPatrol, bool isPursuit, Vector3 patrolDestination, Vector3 spawnPoint)
    {
        IsPatrol = isPatrol;
        IsPursuit = isPursuit;
        m_patrolDestination = patrolDestination;
        m_spawnPoint = spawnPoint;
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        SpawnUnits();
    }

    private void SpawnUnits()
    {
        int unitId;
        bool isBlack = false;
        CorePlayPlayerTag playerTag = GetPlayerTag();
        int curlv = BattleDataCenter.Instance.GetTechLevel(SUMMON_BLACK_TROOP_TECH_ID, playerTag);
        float rateOfBlack = 0;
        // Without the tech (level 0 or below), the chance stays 0 and the normal soldier is used.
        // With it, an attri_realnum of 0.3 means a draw from LSRandom.Range(0, 1) at or under 0.3
        // picks the black soldier.
        if (curlv > 0)
        {
            var ttdata = ResBinData.Instance.GetBaseTTByIdAndLv(SUMMON_BLACK_TROOP_TECH_ID, curlv);
            rateOfBlack = ttdata.attri_realnum;
            if (LSRandom.Range(0f, 1f) <= rateOfBlack)
            {
                isBlack = true;
            }
        }

        BattleInfoLogger.LogCustomBattleTechStatsInfo(this.PartBattleUnitInfo.UnitSubType,CorePlayStatsAttributeType.SkillUnlock, UnitState, curlv > 0, rateOfBlack, SUMMON_BLACK_TROOP_TECH_ID);

        if (isBlack)
        {
            unitId = m_onMapUnit.BlackSoldierId;
        }
        else
        {
            unitId = m_onMapUnit.NormalSoldierId;
        }
        Squad squad = SpawnBunkerSoldierAndTracer.Create(Squad.FactionsId, unitId, 0, GameObject.transform.position, m_onMapUnit.SpawnFormationName, isBlack, "SoldierAI", "Tracer ");
        squad.IsPatrol = IsPatrol;
        squad.IsPursuit = IsPursuit;
        squad.PatrolDestination = PatrolDestination;
        squad.SpawnPoint = SpawnPoint;
        Destroy();
    }

    public override void Stop() { } // Idle.

    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        Position = position;
        m_onMapUnit = GameObject.GetComponent<OnMapSoldier>();
    }

    protected override void InternalKill()
    {
        base.InternalKill();
    }

    protected override void InternalHit() { }

    public override void Shoot() { }
}
