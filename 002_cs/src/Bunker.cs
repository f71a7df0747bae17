/*
 * Bunker is a defensive building that trains soldiers while an enemy is close. On the first logic
 * tick it places a defending squad. After that it finds the squared distance to the nearest
 * focusable unit of any other faction, and only while that distance lies between the behaviour's
 * minimum spawn distance and the GuardRange stat does it count down and spawn squads. Initialize
 * reads a tech level that unlocks a chance of spawning the behaviour's black soldier type instead
 * of the normal one. Death runs as a coroutine on the BunkerMonoBehavior: a scale tween and then
 * staggered smoke puffs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dataconfig;
using cs;
using LockStep;

internal class Bunker : Unit
{
    /// <summary>
    /// This tech id both gates black-troop spawns and sets their chance through attri_realnum.
    /// </summary>
    private const int SUMMON_BLACK_TROOP_TECH_ID = 13130305;

    public override float Spacing => 2f;
    public override float Radius => 2;    //单位半径      地图格子划分成5的倍数,所以给个偶数挺好的
    public override bool HasDestination => false;

    private bool m_summonBlackTechUnlock;
    private float m_summonBlackPossibility;
    private float m_spawnDistanceMax;

    private float m_timerSpawn;

    private bool m_initialized;
    private BunkerMonoBehavior m_bunker;

    private float m_timeBetweenLifeColor;
    private float m_lifeColorTimer;
    private Color m_lifeColor;

    public static Squad Create(int factionsId, Vector3 position, int itemUpgrade)
    {
        int squadType = 0;
        // Upgrade levels 1 to 3 map to squad types 1401 to 1403. Any other level is logged, and
        // squadType keeps its value of 0.
        switch (itemUpgrade)
        {
            case 1:
                squadType = 1401;
                break;
            case 2:
                squadType = 1402;
                break;
            case 3:
                squadType = 1403;
                break;
            default:
                {
                    Debug.LogError("Level " + itemUpgrade + " is not surpported!");
                    break;
                }
        }
        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(squadType, factionsId, UnitTeamType.Computer,
                                                                  Vector3.zero, null, 0, true, string.Empty, false, false, true);
        squad.DisableShoot = true;
        // InitializePosition caches m_bunker, which LogicUpdate, UpdateLifeColor and InternalKill
        // all read.
        squad.FirstUnit.InitializePosition(position);
        return squad;
    }

    public override void Initialize()
    {
        CylinderSize = FInt.Create(5, true);

        var playerTag = this.GetPlayerTag();
        // At tech level 0 the chance field keeps its default value of 0, and that is what gets
        // logged below.
        int level = BattleDataCenter.Instance.GetTechLevel(SUMMON_BLACK_TROOP_TECH_ID, playerTag);
        if (level > 0)
        {
            BaseTechTree baseTT = ResBinData.Instance.GetBaseTTByIdAndLv(SUMMON_BLACK_TROOP_TECH_ID, level);
            m_summonBlackTechUnlock = true;
            m_summonBlackPossibility = baseTT.attri_realnum;
        }
        else
        {
            m_summonBlackTechUnlock = false;
        }

        BattleInfoLogger.LogCustomBattleTechStatsInfo(this.PartBattleUnitInfo.UnitSubType, CorePlayStatsAttributeType.SkillUnlock, UnitState,
                                                      level > 0, m_summonBlackPossibility,
                                                      SUMMON_BLACK_TROOP_TECH_ID, "精英特训营");


        // The upper spawn range comes from the GuardRange stat, while the lower bound comes from
        // the behaviour component.
        m_spawnDistanceMax = base.GetBattleStats(CorePlayStatsAttributeType.GuardRange);
    }

    public override void RenderUpdate()
    {
        base.RenderUpdate();

        UpdateLifeColor();
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        // The defending squad is created once, on the first logic tick, using the defense
        // formation and no follow script.
        if (!m_initialized)
        {
            m_initialized = true;
            SpawnBunkerSoldierAndTracer.Create(Squad.FactionsId, m_bunker.NormalSoldierId, 0,
                new Vector3(GameObject.transform.position.x, GameObject.transform.position.y, GameObject.transform.position.z),
                m_bunker.DefenseFormationName, false, string.Empty, "BunkerSoldier");
        }


        // In order to measure distance more quickly, use Pow2
        float nearestPower = float.MaxValue;
        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; i++)
        {
            var squad = squads[i];

            // Only squads of the bunker's own faction id are skipped; every other faction counts
            // as a threat.
            if (squad.FactionsId == Squad.FactionsId)
            {
                continue;
            }

            // Get nearest power
            for (int j = 0; j < squad.Units.Count; j++)
            {
                var unit = squad.Units[j];
                // Units that cannot be focused are ignored, so they neither trigger nor block
                // spawning.
                if (!unit.Focusable)
                {
                    continue;
                }

                float distanceQ = GenericTool.GetDistanceWithoutYSq(unit.Position, Position);
                if (distanceQ < nearestPower)
                {
                    nearestPower = distanceQ;
                }
            }
        }

        // Spawn unit
        if (nearestPower >= m_bunker.SpawnDistanceMin * m_bunker.SpawnDistanceMin &&
            nearestPower <= m_spawnDistanceMax * m_spawnDistanceMax)
        {
            // The countdown only runs while an enemy is in the band, so the timer pauses rather
            // than resets when enemies leave. Because it starts at 0, the first qualifying tick
            // spawns at once.
            m_timerSpawn -= dt;

            if (m_timerSpawn < 0)
            {
                // The interval is the SpawnFrequency value adjusted by the Bunker_TrainingSpeed
                // stat.
                m_timerSpawn = base.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Bunker_TrainingSpeed, m_bunker.SpawnFrequency).FloatValue;
                SpawnUnits();
            }
        }
    }

    private void UpdateLifeColor()
    {
        if (IsDead)
        {
            return;
        }

        // This sets the flash rhythm by health tier. Above 75% there is no flash. The lower tiers
        // shorten the wait between flashes from 1 s to 0.5 s to 0.25 s, and at or below 10% the
        // flashing is continuous.
        float lifeRatio = (float)Life / (float)InitialLife;
        float colorCycle = 0.15f;
        float idleCycle = 0.0f;
        if (lifeRatio > 0.75f)
        {
            return;
        }
        else if (lifeRatio > 0.6f)
        {
            colorCycle = 0.25f;
            idleCycle = 1;
        }
        else if (lifeRatio > 0.4f)
        {
            colorCycle = 0.25f;
            idleCycle = 0.5f;
        }
        else if (lifeRatio > 0.1f)
        {
            colorCycle = 0.15f;
            idleCycle = 0.25f;
        }

        // These timers use the render frame time, so the flash is independent of the lockstep dt.
        m_timeBetweenLifeColor += Time.deltaTime;

        if (m_timeBetweenLifeColor < idleCycle)
        {
            return;
        }

        m_lifeColorTimer += Time.deltaTime;

        // The tint runs from -0.05 to 0.45 because C# % keeps the dividend's sign; at timer 0 it
        // is 0.2.
        float addcolor = (Mathf.Sin(m_lifeColorTimer * Mathf.PI / colorCycle) * 2 - 1) * 0.5f;
        addcolor = (addcolor % 0.25f) + 0.2f;
        m_lifeColor = new Color(addcolor, addcolor, addcolor, m_bunker.Visual.color.a);

        MeshRenderer[] renders = this.GameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (var item in renders)
        {
            item.material.SetColor("_AddColor", m_lifeColor);
        }

        // After a full flash, both timers reset and the tint returns to black until the next wait
        // ends.
        if (m_lifeColorTimer > colorCycle)
        {
            m_lifeColorTimer = 0;
            m_timeBetweenLifeColor = 0.0f;
            renders = this.GameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (var item in renders)
            {
                item.material.SetColor("_AddColor", Color.black);
            }
        }
    }

    private void SpawnUnits()
    {
        bool isBlackTroop = IsBlackTroop();

        int squadType;

        if (isBlackTroop)
        {
            squadType = m_bunker.BlackSoldierId;
        }
        else
        {
            squadType = m_bunker.NormalSoldierId;
        }


        // Spawned squads use the spawn formation and the SquadFollowPlayer script, and they carry
        // the black-troop flag.
        SpawnBunkerSoldierAndTracer.Create(Squad.FactionsId, squadType, 0,
            new Vector3(GameObject.transform.position.x, GameObject.transform.position.y, GameObject.transform.position.z),
            m_bunker.SpawnFormationName, isBlackTroop, "SquadFollowPlayer", "BunkerSoldier");
    }

    private bool IsBlackTroop()
    {
        bool success = false;

        // LSRandom is only drawn from when the tech is unlocked. The comparison is inclusive, so
        // with a chance of 0.3 any roll up to 0.3 succeeds, and a chance of 1 or more always
        // succeeds.
        if (m_summonBlackTechUnlock)
        {
            if (LSRandom.Range(0, 1f) <= m_summonBlackPossibility)
            {
                success = true;
            }
        }

        return success;
    }

    public override void Stop()
    {
    }

    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        this.Position = position;
        m_bunker = GameObject.GetComponent<BunkerMonoBehavior>();
    }

    protected override void InternalKill()
    {
        base.InternalKill();
        m_bunker.UpdatePosition = false;
        ResetColorVehicle();
        // The coroutine runs on the behaviour component, since the unit itself is not a
        // MonoBehaviour.
        m_bunker.StartCoroutine(DeadAnimation());
    }

    IEnumerator DeadAnimation()
    {
        AudioController.Play("Fol_Veh_Bunker_Death");

        // The unit leaves its squad immediately, before any of the delays below.
        Squad.ComputeCenterOfMass();
        Squad.Remove(this);

        TweenScale ts = GameObject.GetComponent<TweenScale>();
        ts.enabled = true;

        // The waits spread the puffs out: about 1.35 s after the tween starts, Smoke2 appears,
        // then Smoke1 after 0.12 s, and Smoke4 and Smoke3 together after another 0.12 s.
        yield return new WaitForSeconds(1.35f);

        this.ShowSmoke(GameObject.transform.Find("Smoke2"));
        yield return new WaitForSeconds(0.12f);
        this.ShowSmoke(GameObject.transform.Find("Smoke1"));
        yield return new WaitForSeconds(0.12f);
        this.ShowSmoke(GameObject.transform.Find("Smoke4"));
        this.ShowSmoke(GameObject.transform.Find("Smoke3"));
    }

    private void ShowSmoke(Transform parent)
    {
        GameObject g = GameObjectExtension.Instantiate("Feedbacks/Smoke", Vector3.zero, Quaternion.identity);
        g.transform.parent = parent;
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = Vector3.one;
        // The zero-length tween snaps the scale to zero before the 2 s growth to full size.
        TweenScale.Begin(g, 0f, Vector3.zero);
        TweenScale ts = TweenScale.Begin(g, 2f, Vector3.one);
        // The first key is removed twice to clear the start of the tween's curve. The new keys
        // make the puff reach 30% of its size in the first tenth of the tween, then grow to full
        // size.
        ts.animationCurve.RemoveKey(0);
        ts.animationCurve.RemoveKey(0);
        ts.animationCurve.AddKey(0, 0);
        ts.animationCurve.AddKey(0.1f, 0.3f);
        ts.animationCurve.AddKey(1, 1);
    }

    protected override void InternalHit()
    {
        if (GetAnimation<UnitAnimationHit>() == null)
        {
            // A bunker hit only plays the hit animation; no health bar is updated here.
            Animations.Add(new UnitAnimationHit("Hit", GameObject));
        }
    }

    public override void Shoot()//重载虚函数
    {
        // Bunker doesn't shoot
    }
}
