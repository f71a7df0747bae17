/*
 * Creates computer-team turret squads and runs the turret unit behind them. Each logic tick
 * updates the target, aim, warning distance and cork timer, and RenderStateUpdate pushes position,
 * rotation and warning distance into a TurretRender. A cork, started by OnCorkEnabled, disables
 * searching and shooting until UpdateCork's countdown ends, and a fade timer animates the warning
 * object across both transitions. Initialize sets up TurretMono and m_render, which almost every
 * other method uses, so it must run first.
 */
using UnityEngine;
using dataconfig;
using System.Collections.Generic;
using cs;

public class Turret : Unit
{
    /// <summary>
    /// Builds the squad from the unit id in the corps config for this type and upgrade, or logs and
    /// returns null when no config exists. A non-empty customname renames the first unit's
    /// GameObject, and that is the name InternalHit broadcasts.
    /// </summary>
    public static Squad Create(int factionsId, Vector3 position, int itemType, int itemUpgrade, string customname = "")
    {
        corpsConfig corpConf = ResBinData.Instance.GetCorpsConfig(itemType, itemUpgrade);
        if (corpConf == null)
        {
            Logger.LogError(string.Format("defense {0},level {1} create error!!!", (EnmCorpsType)itemType, itemUpgrade));
            return null;
        }

        var squad = SoldiersManager.Instance.CreateASquadOfVer2(corpConf.unitId, factionsId, UnitTeamType.Computer, position);

        if (customname != string.Empty)
        {
            squad.FirstUnit.GameObject.name = customname;
        }

        return squad;
    }

    /// <summary>
    /// Same as above, but takes the unit id directly and skips the config lookup.
    /// </summary>
    public static Squad Create(int factionsId, Vector3 position, int unitId, string customname = "")
    {
        var squad = SoldiersManager.Instance.CreateASquadOfVer2(unitId, factionsId, UnitTeamType.Computer, position);

        if (customname != string.Empty)
        {
            squad.FirstUnit.GameObject.name = customname;
        }

        return squad;
    }

    /// <summary>
    /// Length of the warning fade in seconds; m_targetFadeTimer counts down from it.
    /// </summary>
    const float _targetFadeDuration = 1;
    public delegate void OnDeathEvent(Turret turret);

    TurretRender m_render;

    public override float Spacing { get { return 2f; } }
    public override float Radius { get { return 2f; } }

    public override bool HasDestination { get { return false; } }

    protected AudioObject m_soundLoop;
    private GameObject m_warningObject;

    public TurretMonoBehavior TurretMono;

    public OnDeathEvent OnDeath;

    private float m_warningDistance;
    private Vector3? m_lastTargetPosition;
    private float m_targetFadeTimer;
    /// <summary>
    /// Positive while the cork is active; Shoot returns early and UpdateCork counts it down.
    /// </summary>
    private float m_corkTimer;

    public Vector3 m_direction = new Vector3(-1, 0, -1);
    private bool m_lookForTarget = true;
    private Shell.ShellPathInfos m_shellPathInfos;

    public override bool LookForTarget
    {
        get { return m_lookForTarget; }
        set
        {
            if (!m_lookForTarget && value)
            {
                PlayingLoopingSound = true;
            }
            else if (m_lookForTarget && !value)
            {
                PlayingLoopingSound = false;
            }

            m_lookForTarget = value;
        }
    }

    public bool PlayingLoopingSound
    {
        get { return m_soundLoop != null; }
        set
        {
            if (value && !PlayingLoopingSound)
            {
                AudioController.Play("Fol_Veh_TurretGen_Start");
                m_soundLoop = AudioController.Play("Fol_Veh_TurretGen_Lp");
                return;
            }

            if (!value && PlayingLoopingSound)
            {
                if (m_soundLoop != null) m_soundLoop.Stop();
                AudioController.Play("Fol_Veh_TurretGen_Stop");
                m_soundLoop = null;
            }
        }
    }
    public GameObject WarningObject { get { return m_warningObject; } }

    /// <summary>
    /// RenderStateUpdate overwrites these seeded logic values on every render update.
    /// </summary>
    private void InitRender(TurretMonoBehavior obj)
    {
        m_render = new TurretRender(obj, Position, Squad.FactionsId);

        m_render.LogicRotation.Value = Quaternion.LookRotation(m_direction);
        m_render.LogicPosition.Value = Position;
        m_render.LogicWarningDistance.Value = 0;
    }

    /// <summary>
    /// InitRender must precede SetPaintingPercent and InitHpProgress, since both use m_render.
    /// Painting starts at 1, the full-health value InternalHit scales down.
    /// </summary>
    public override void Initialize()
    {
        TurretMono = GameObject.GetComponent<TurretMonoBehavior>();
        CylinderSize = 3.5f;
        InitRender(TurretMono);
		m_render.SetPaintingPercent(1);
        Squad.DisableShoot = true;

        Squad.AddAI(PartBattleUnitInfo.UnitInfo.AIName, 0.2f);

		m_render.InitHpProgress (PartBattleUnitInfo.UnitInfoId, Life.IntValue);
    }

    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        Position = position;
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        if (IsDead)
            return;

        UpdateTarget(dt);
        UpdateAiming(dt);
        UpdateWarning(dt);
        UpdateCork(dt);

        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LockStep.LSDeterminismTester.LogLogicBehaviour(
                string.Format("Turret {0} state hash {1} baseHash{2} dirHash{3}", 
                              Index, 
                              GetStateHash(), 
                              base.GetStateHash(), 
                              m_direction.GetStateHash()), 
                0);
        }
    }

    void UpdateTarget(float dt)
    {
        if (m_targetFadeTimer > 0)
        {
            // During a cork the fade rises from 0 toward 1, and after the cork it falls from 1.
            // Example: with dt 0.25 right after OnCorkEnabled, the values are 0, 0.25, 0.5 and
            // 0.75.
            float fade = m_corkTimer > 0 ? 1 - m_targetFadeTimer : m_targetFadeTimer;
            m_render.SetWarningObjectFade(fade);
            m_targetFadeTimer -= dt;
        }

        // A disabled turret is forced to LookForTarget true, which starts the loop sound if it was
        // off, but it performs no search. m_lastTargetPosition keeps its last value, so aiming and
        // warning keep following that point.
        if (State == "Disabled")
            LookForTarget = true;
        if (!LookForTarget || State == "Disabled")
            return;

        FindTarget(null);

        if (Target == null)
        {
            m_lastTargetPosition = null;
            return;
        }

        m_lastTargetPosition = Target.Position;
    }

    void UpdateCork(float dt)
    {
        // When the countdown crosses zero, the cork is hidden, State returns to None, the AI tree
        // restarts and the fade-out begins. A cooldown of zero or less never reaches this branch,
        // so State remains Disabled.
        if (m_corkTimer <= 0)
            return;

        m_corkTimer -= dt;
        if (m_corkTimer <= 0)
        {
            m_render.HideCork();
            State = "None";
            Squad.AITree.Reset();
            m_targetFadeTimer = _targetFadeDuration;
        }
    }

    void UpdateAiming(float dt)
    {
        if (!LookForTarget || m_lastTargetPosition == null)
            return;

        Vector3 direction = m_lastTargetPosition.Value - Position;
        float delta = GenericTool.AngleSigned(m_direction, direction, Vector3.up);
        float rotationSpeed = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Turret_VeerSpeed, TurretMono.MaxRotationSpeed).FloatValue;
        // At most rotationSpeed * dt degrees per tick, with the exact remainder when smaller.
        // Example: speed 2 and dt 0.5 allow 1 degree.
        float increment = rotationSpeed * dt;
        float angle = 0;
        if (Mathf.Abs(delta) > increment)
        {
            angle = increment * Mathf.Sign(delta);
        }
        else
        {
            angle = delta;
        }

        m_direction = Quaternion.AngleAxis(angle, Vector3.up) * m_direction;
    }

    void UpdateWarning(float dt)
    {
        if (!LookForTarget|| m_lastTargetPosition == null)
            return;

        var direction = m_lastTargetPosition.Value - Position;
        direction.y = 0;
        float distanceToTarget = direction.magnitude;
        float delta = distanceToTarget - m_warningDistance;
        // Approaches the horizontal target distance by WarningSpeed * dt per tick, snapping within
        // one step. Example: speed 15 and dt 0.2 move 3 units.
        float increment = dt * TurretMono.WarningSpeed;
        if (delta > increment)
        {
            m_warningDistance += increment;
        }
        else if (delta < -increment)
        {
            m_warningDistance -= increment;
        }
        else
        {
            m_warningDistance = distanceToTarget;
        }
    }

    protected override void InternalKill()
    {
        base.InternalKill();

        // Removal must precede ComputeCenterOfMass so the dead unit no longer counts.
        Squad.Remove(this);

        m_render.Kill();

        Squad.ComputeCenterOfMass();
        if (TurretMono.boomParticle != null)
        {
            TurretMono.boomParticle.Play();
        }
        // The TurretDead child takes its area, lifetime and interval from TurretMono before
        // ThrowCanon fires with DeadDamage. OnDeath is invoked last.
        GameObject.GetComponentInChildren<TurretDead>().AreaDamage = TurretMono.AreaDamage;
        GameObject.GetComponentInChildren<TurretDead>().LifeTime = TurretMono.LifeTime;
        GameObject.GetComponentInChildren<TurretDead>().DoDamageInterval = TurretMono.IntervalTime;
        GameObject.GetComponentInChildren<TurretDead>().ThrowCanon(this, TurretMono.DeadDamage);
		
		m_render.ResetColorVehicle();

        if (OnDeath != null)
        {
            OnDeath(this);
        }
    }

    protected override void InternalHit()
    {
        // Example: Life 300 of an InitialLife of 1000 gives 0.3 for both the painting and the HP
        // bar.
        float percent = (Life / InitialLife).FloatValue;
        m_render.SetPaintingPercent(percent);

        m_render.Hit();
		m_render.UpdateHpProgress (percent, Life.IntValue);

        Messenger.Broadcast<string>("MSG_TOWER_GET_HIT", GameObject.name);
    }

    public override void FindTarget(List<Squad> squadsInRange)
    {
        if (CanTargetBeShooted(Target))
            return;
        // Keeps a still-shootable Target, otherwise takes the top-priority unit within guard
        // range, which may be null.
        Target = GetTopPriorTargetInRange(this, GetGuardRange());
    }

    public float GetDistanceToTarget(Vector3 targetPos)
    {
        if (!LookForTarget || m_lastTargetPosition == null)
            return 0;

        var dir = m_direction;
        dir.y = 0;
        dir.Normalize();

        Vector3 warningDist = Position + dir * m_warningDistance;

        return Vector3.Distance(targetPos, warningDist);
    }

    public override void Shoot()
    {
        if (m_corkTimer > 0)
            return;

        var attackDist = m_warningDistance;
        var dir = m_direction;
        dir.y = 0;
        dir.Normalize();
        Vector3 attackSourcePos = this.Position + dir * attackDist;

        // Control points: the start sits 2 out and 3 up, with its handle 5 further and 2 higher.
        // The end lies at the warning distance, with its handle 1 back and 8 up.
        m_shellPathInfos.PositionStart = this.Position + dir * 2 + new Vector3(0, 3, 0);
        m_shellPathInfos.AnchorStart = m_shellPathInfos.PositionStart + dir * 5 + new Vector3(0, 2, 0);

        m_shellPathInfos.PositionEnd = attackSourcePos;
        m_shellPathInfos.AnchorEnd = m_shellPathInfos.PositionEnd - dir + new Vector3(0, 8, 0);

        const float sections = 18;
        // i runs from 2 to 17, so 16 feedback markers are placed at t = 2/18 through 17/18.
        for (int i = 2; i < sections; i++)
        {
            var p = Vectrosity.VectorLine.GetBezierPoint3D(ref m_shellPathInfos.PositionStart, ref m_shellPathInfos.AnchorStart, ref m_shellPathInfos.PositionEnd, ref m_shellPathInfos.AnchorEnd, i / sections);
            GameObjectExtension.Instantiate("Feedbacks/ShootLine", p, Quaternion.identity);
        }

        ThrowBullet();
        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Turret {0} Shoot", Index),0);
        }
    }

    void ThrowBullet()
    {
        if (m_lastTargetPosition == null)
            return;

        var dir = m_direction;
        dir.y = 0;
        dir.Normalize();

        float attackDist = m_warningDistance;
        Vector3 attackSourcePos = this.Position;
        attackSourcePos.y = 1;

        attackSourcePos = attackSourcePos + new Vector3(0, 0.1f, 0);

        var shell = CorePlayManager.Instance.ShootMgr.ShootShell(attackSourcePos, Vector3.one, "shell");
        shell.factionId = Squad.FactionsId;
        float speed = TurretMono.BulletSpeed;
        // Lifetime is warning distance over BulletSpeed, so 20 units at the default 1000 gives
        // 0.02 seconds.
        shell.LifeTime = attackDist / speed;
        shell.PathInfos = m_shellPathInfos;
        shell.DamagingAreaRadius = TurretMono.BulletArea;

        shell.Initialize(this);

        Target = null;
    }

    public override void ShowWarning()
    {
        m_render.ShowWarning();
    }

    public override void Stop()
    {
    }

    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);

        m_render.LogicPosition.Value = Position;
        m_render.LogicRotation.Value = Quaternion.LookRotation(m_direction);
        m_render.LogicWarningDistance.Value = m_warningDistance;
    }

    /// <summary>
    /// For cooldown seconds, UpdateTarget skips searching and Shoot returns early. The cork object
    /// stays visible until UpdateCork hides it.
    /// </summary>
    public void OnCorkEnabled(float cooldown)
    {
        State = "Disabled";
        Squad.AITree.Reset();
        TurretMono.Cork.gameObject.SetActive(true);
        m_targetFadeTimer = _targetFadeDuration;
        m_corkTimer = cooldown;
    }

    public override int GetStateHash()
    {
        var hash = base.GetStateHash();
        hash += m_direction.GetStateHash();
        // Adds the warning distance in hundredths to the base and direction hashes, and
        // LogicUpdate logs the result for determinism checks.
        hash += Mathf.RoundToInt(m_warningDistance*100f);
        return hash;
    }
}
