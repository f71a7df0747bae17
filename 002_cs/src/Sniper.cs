/*
 * Defines a stationary computer tower unit whose attacks come from laser objects it spawns on its
 * first logic tick. Create builds the squad and places the unit, which also fetches the
 * SniperMonoBehavior that the lasers, life tint and death sequence read, so InitializePosition
 * must run before LogicUpdate. Initialize records the starting life and sets up an HP bar styled
 * by whether the faction is an enemy of the player's. Hits refresh the bar, and each render frame
 * moves the bar and pulses a grey tint faster as life falls. Death runs a coroutine that removes
 * the unit, destroys its lasers and plays scale and smoke effects.
 */
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

internal class Sniper : Unit
{
    private HpProgressNew m_hpPro;

    private float m_timeBetweenLifeColor;
    private float m_lifeColorTimer;
    private Color m_lifeColor;
    private bool m_initialized;

    private SniperMonoBehavior m_sniper;
    /// <summary>
    /// Starting life as a float; it is the denominator for every life ratio.
    /// </summary>
    private float m_initialLife;
    private List<SniperLaser> m_lasers;

    public Sniper()
    {
    }

    #region Statics

    public static Squad Create(int factionsId, Vector3 position, int itemType, int itemUpgrade)
    {
        global::dataconfig.corpsConfig corpsConfig = ResBinData.Instance.GetCorpsConfig(itemType, itemUpgrade);
        if (corpsConfig == null)
        {
            Logger.LogError(string.Format("defense {0},level {1} create error!!!", (cs.EnmCorpsType)itemType,
                itemUpgrade));
            return null;
        }

        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(corpsConfig.unitId, factionsId,
            UnitTeamType.Computer, position, null, 0, true, string.Empty, false, false, true);
        squad.DisableShoot = true;
        // Placing the unit here also loads m_sniper, which the first LogicUpdate needs.
        squad.FirstUnit.InitializePosition(position);

        return squad;
    }

    #endregion

    public override float Spacing
    {
        get { return 2f; }
    }

    public override float Radius
    {
        get { return 2f; }
    }

    public override bool HasDestination
    {
        get
        {
            return false;
        }
    }

    public override void Initialize()
    {
        m_initialLife = Life.FloatValue;
        CylinderSize = 5;

        InitHpProgress(PartBattleUnitInfo.UnitInfoId, Life.IntValue);
    }

    #region Initialisation

    public void InitHpProgress(int unitId, int life)
    {
        m_hpPro = HpProgressNew.CreateHpPro(unitId);
        // A faction that is not an enemy of the controlled player's faction gets TowerAOE; enemies
        // get TowerAOEEmy.
        if (!BattleDataCenter.Instance.IsEnemey(Squad.FactionsId, BattleDataCenter.Instance.CtrledPlayerFactionId))
        {
            m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOE);
        }
        else
        {
            m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOEEmy);
        }
        m_hpPro.SetLevel();
        // The bar starts full, at ratio 1 with the given life count.
        UpdateHpProgress(1, life);
    }

    public void UpdateHpProgress(float percent, int count)
    {
        if (m_hpPro != null)
        {
            m_hpPro.SetPercent(percent);
            m_hpPro.SetHpCount(count);
        }
    }

    #endregion

    #region LOGIC
    public override void RenderUpdate()
    {
        base.RenderUpdate();

        UpdateLifeColor();

        if (m_hpPro != null)
        {
            // Keeps the bar over the tower at a fixed height of 7.
            m_hpPro.SetPosition(new Vector3(Position.x, 7f, Position.z));
        }
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        // Lasers are built lazily on the first logic tick, once m_sniper is set.
        if (!m_initialized)
        {
            m_initialized = true;

            m_lasers = new List<SniperLaser>();

            // Reload comes from the AttackRate stat, with the MonoBehaviour's ReloadTimer as the
            // basic value, and every laser shares it.
            float targetCooldown = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.AttackRate, m_sniper.ReloadTimer).FloatValue;

            for (int i = 0; i < m_sniper.LaserCount; i++)
            {
                GameObject laserObj = Object.Instantiate(Resources.Load("SniperLaser"), Position, Quaternion.identity) as GameObject;
                laserObj.transform.localPosition = Vector3.zero;
                SniperLaser laser = laserObj.GetComponent<SniperLaser>();
                laser.ShootFrequency = m_sniper.ShootFrequency;
                laser.ShootSafeTime = m_sniper.ShootSafeTime;
                // Each laser gets its own guard range by index.
                laser.LaserRange = GetGuardRange(i);
                laser.TowerPosition = Position;
                laser.ReloadTimer = targetCooldown;
                laser.LaserToTargetSpeed = m_sniper.AimSpeed;
                laser.Weight = m_sniper.Inertie;
                laser.LazerIndex = i;
                laser.Source = this;
                laser.DamageRange = m_sniper.LaserDamageRange;
                laser.Initialize();

                m_lasers.Add(laser);
            }
        }
    }

    private void UpdateLifeColor()
    {
        if (IsDead) return;

        float remainHPRate = (float)Life / (float)m_initialLife;
        float lifeColorHalfCycle = 0.15f;
        float ecartTime = 0f;

        // Above 75% life there is no tint. The bands set the pulse half-cycle and the pause before
        // it: over 60% gives 0.35 s and 1 s, over 40% gives 0.35 s and 0.5 s, over 10% gives 0.25
        // s and 0.25 s, and 10% or less keeps the defaults of 0.15 s and no pause.
        if (remainHPRate > 0.75f)
        {
            return;
        }

        if (remainHPRate > 0.6f)
        {
            lifeColorHalfCycle = 0.35f;
            ecartTime = 1;
        }
        else if (remainHPRate > 0.40f)
        {
            lifeColorHalfCycle = 0.35f;
            ecartTime = 0.5f;
        }
        else if (remainHPRate > 0.1f)
        {
            lifeColorHalfCycle = 0.25f;
            ecartTime = 0.25f;
        }

        // Uses frame time rather than a logic dt, since this runs from RenderUpdate.
        m_timeBetweenLifeColor += Time.deltaTime;
        if(m_timeBetweenLifeColor < ecartTime)
        {
            return;
        }


        m_lifeColorTimer += Time.deltaTime;
        // The sine term spans -1.5..0.5 and the C# remainder keeps its sign, so the grey level
        // stays between 0.15 and 0.65. Example: at timer 0 the term is -0.5, and -0.5 % 0.25 is 0,
        // giving 0.4.
        float uintShaderFloat = (Mathf.Sin(m_lifeColorTimer * Mathf.PI / lifeColorHalfCycle) * 2 - 1) * 0.5f;
        uintShaderFloat = uintShaderFloat % 0.25f + 0.4f;
        // Alpha is taken from the visual's current colour, so only brightness changes.
        m_lifeColor = new Color(uintShaderFloat, uintShaderFloat, uintShaderFloat, m_sniper.Visual.color.a);

        foreach (MeshRenderer i in GameObject.GetComponentsInChildren<MeshRenderer>())
        {
            i.material.SetColor("_AddColor", m_lifeColor);
        }

        // After one half-cycle the tint is cleared to black and the pause starts again.
        if (m_lifeColorTimer > lifeColorHalfCycle)
        {
            m_lifeColorTimer = 0f;
            m_timeBetweenLifeColor = 0f;
            foreach (MeshRenderer i in GameObject.GetComponentsInChildren<MeshRenderer>())
            {
                i.material.SetColor("_AddColor", Color.black);
            }
        }

    }
    #endregion

    #region Actions

    public override void Stop()
    {
    }

    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        Position = position;
        m_sniper = GameObject.GetComponent<SniperMonoBehavior>();
    }

    protected override void InternalKill()
    {
        m_sniper.UpdatePosition = false;
        ResetColorVehicle();

        if (m_hpPro != null)
        {
            Object.Destroy(m_hpPro.gameObject);
        }
        // Squad removal and laser cleanup happen in the coroutine's first step, before any wait.
        m_sniper.StartCoroutine(DeadAnimation());
        base.InternalKill();
    }

    private IEnumerator DeadAnimation()
    {
        AudioController.Play("Fol_Veh_Sniper_Gen_Death");
        Squad.ComputeCenterOfMass();
        Squad.Remove(this);

        foreach (SniperLaser laser in m_lasers)
        {
            laser.Kill();
            Object.Destroy(laser.gameObject);
        }

        TweenScale ts = GameObject.GetComponent<TweenScale>();
        // Starts the scale tween already configured on the tower.
        ts.enabled = true;

        // Smoke appears 1.35 s in, and two more puffs follow 0.12 s later.
        yield return new WaitForSeconds(1.35f);
        ShowSmoke(GameObject.transform.Find("Smoke2"));
        yield return new WaitForSeconds(0.12f);
        ShowSmoke(GameObject.transform.Find("Smoke1"));
        ShowSmoke(GameObject.transform.Find("Smoke3"));
        yield return new WaitForSeconds(0.12f);
    }

    private void ShowSmoke(Transform parent)
    {
        GameObject smoke = GameObjectExtension.Instantiate("Feedbacks/Smoke", Vector3.zero, Quaternion.identity);
        smoke.transform.parent = parent;
        smoke.transform.localPosition = Vector3.zero;
        smoke.transform.localScale = Vector3.one;
        // Snaps the smoke to zero scale, then tweens it to full size over 2 s.
        TweenScale.Begin(smoke, 0f, Vector3.zero);
        TweenScale ts = TweenScale.Begin(smoke, 2f, Vector3.one);
        // The curve's first two keys are replaced, so the puff reaches 30% size in the first tenth
        // of the tween and then grows to full.
        ts.animationCurve.RemoveKey(0);
        ts.animationCurve.RemoveKey(0);
        ts.animationCurve.AddKey(0f, 0f);
        ts.animationCurve.AddKey(0.1f, 0.3f);
        ts.animationCurve.AddKey(1f, 1f);
    }

    protected override void InternalHit()
    {
        if (GetAnimation<UnitAnimationHit>() == null)
        {
            Animations.Add(new UnitAnimationHit("Hit", GameObject));
        }
        // Refreshes the HP bar with the new ratio and the whole-number life.
        float percent = (float)Life / (float)m_initialLife;
        UpdateHpProgress(percent, Life.IntValue);
    }

    public override void Shoot()
    {
    }
    #endregion
}
