/*
 * Drives a tank unit through a per-tick state machine held in m_animationState. SetDestination
 * plans a navmesh path and enters PrepareMoving, where hull and turret turn toward the first
 * waypoint before Moving advances along the waypoints. Shoot snapshots the target position and
 * enters Aiming, which turns the turret, spawns aim and trajectory feedback and switches to
 * Shooting; Shooting fires a shell once its countdown expires. InternalKill sets Death, which
 * LogicUpdate turns into Dead and then, after a countdown, into a turret wreck and removal from
 * the squad. Hull and turret headings are kept as ground-plane direction vectors and copied to
 * TankRender in RenderStateUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using Debug = UnityEngine.Logger;

public class Tank : Unit
{
    private TankRender m_render;
    private TankMonoBehavior m_tankMonoBehavior;

    /// <summary>
    /// Initial headings for turret and hull; InitRender turns them into quaternions with
    /// LookRotation, so they must stay non-zero horizontal vectors.
    /// </summary>
    private Vector3 m_turretRotation = new Vector3(-1,0,-1);
    private Vector3 m_tankRotation = new Vector3(-1,0,-1);

    public enum AnimationState
    {
        None = 0,
        PrepareMoving = 1,
        Moving = 2,
        Aiming = 3,
        Shooting = 4,
        Death = 5,
        Dead = 6,
    }
    
    /// <summary>
    /// Starts at None (0), which LogicUpdate routes to UpdateMoving like Moving.
    /// </summary>
    private AnimationState m_animationState;
    /// <summary>
    /// Index into m_waypoints of the corner being driven to; SetDestination resets it to 0.
    /// </summary>
    private int m_currentWaypoint;
    /// <summary>
    /// Path corners after the start corner, filled by SetDestination; null means no destination,
    /// which HasDestination and IsMoving report.
    /// </summary>
    private Vector3[] m_waypoints;
    /// <summary>
    /// Target position captured in Shoot; aiming and the shell path use this snapshot even if the
    /// target moves afterwards.
    /// </summary>
    private Vector3 m_targetShoot;

    /// <summary>
    /// Bezier control points filled in UpdateAiming and handed to the shell in ThrowBullet.
    /// </summary>
    private Shell.ShellPathInfos m_shellPathInfos;
    /// <summary>
    /// Ensures the end-of-move animation and turret tilt fire at most once per SetDestination call,
    /// which resets it.
    /// </summary>
    private bool m_isSlowing;

    /// <summary>
    /// Counts up every tick and is reset to 0 when a new target is found or a shell is fired;
    /// UpdateMoving only translates once it reaches 1 second.
    /// </summary>
    private float m_dontMoveTimer;

    /// <summary>
    /// Smoke stage: 0 none, 1 after dropping below half life, 2 after dropping below a third.
    /// </summary>
    private int m_damageIndex;

    /// <summary>
    /// Makes the kick-off sound play only on the first SetDestination.
    /// </summary>
    private bool m_hasMoved;

    /// <summary>
    /// Countdowns decremented every LogicUpdate and set to animation lengths when an animation
    /// starts; they keep going negative, so tests use &lt;= 0 or &gt; 0.
    /// </summary>
    private float CurTankPrepareMoveAniTime;
    private float CurTankEndMoveAniTime;
    private float CurTankPreparShootAniTime;

    private float CurTankDeathAniTime;

    /// <summary>
    /// Looks up the corps config for the given type and upgrade, logs and returns null when none
    /// exists, otherwise creates a computer-team squad from the config's unitId.
    /// </summary>
    public static Squad Create(int factionsId, Vector3 position, int itemType , int itemUpgrade)
	{
		dataconfig.corpsConfig tCorps = ResBinData.Instance.GetCorpsConfig(itemType ,itemUpgrade);
		if (tCorps == null)
		{
			Debug.LogError(string.Format("defense {0},level {1} create error!!!", (cs.EnmCorpsType)itemType, itemUpgrade));
			return null;
		}
		return SoldiersManager.Instance.CreateASquadOfVer2(tCorps.unitId, factionsId, UnitTeamType.Computer, position, null, 0, true, string.Empty, false, false, true);
	}

    /// <summary>
    /// Creates a computer-team squad directly from a unit id; with the default empty name the game
    /// object keeps its prefab name.
    /// </summary>
    public static Squad Create(int factionsId, Vector3 position, int unitId, string customname = "")
    {
        Squad tSquad = SoldiersManager.Instance.CreateASquadOfVer2(unitId, factionsId, UnitTeamType.Computer, position, null, 0, true, string.Empty, false, false, true);
        if (customname != string.Empty)
            tSquad.FirstUnit.GameObject.name = customname;
        return tSquad;
    }

    public override float Spacing
    {
        get { return 2; }
    }

    public override float Radius
    {
        get { return 3; }
    }

    public override bool HasDestination
    {
        get { return m_waypoints != null; }
    }

    /// <summary>
    /// Seeds the render with the starting headings so the first rendered frame matches the logic
    /// state.
    /// </summary>
    void InitRender(TankMonoBehavior obj)
    {
        m_render = new TankRender(obj, Position, this.Squad.FactionsId);
        m_render.LogicTankRotation.Value = Quaternion.LookRotation(m_tankRotation);
        m_render.LogicTurretRotation.Value = Quaternion.LookRotation(m_turretRotation);
    }

    /// <summary>
    /// The mono behaviour must be fetched before InitRender because the render is built from it;
    /// the HP bar starts from the current Life.
    /// </summary>
    public override void Initialize()
    {
        m_tankMonoBehavior = GameObject.GetComponent<TankMonoBehavior>();
        CylinderSize = FInt.Create(4.0);
        InitRender(m_tankMonoBehavior);
        m_render.SetPaintingPercent(1);
        // This vibration is removed again when the death sequence starts in LogicUpdate.
        m_render.Animations.Add(new TankVibration(0.1f, 5f));

        this.Squad.DisableShoot = true;
        this.Squad.AddAI(this.PartBattleUnitInfo.UnitInfo.AIName, 0.2f);
        m_render.InitHpProgress(PartBattleUnitInfo.UnitInfoId, Life.IntValue);
    }

    /// <summary>
    /// Destination, TheoryDestination and AreaToDefend all start at the spawn point, so the tank
    /// begins at rest.
    /// </summary>
    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        Position = position;
        Destination = Position;
        TheoryDestination = Position;
        AreaToDefend = Position;
    }

    /// <summary>
    /// Timers are decremented before dispatch, so a countdown set during this tick is first reduced
    /// on the next tick.
    /// </summary>
    public override void LogicUpdate(bool stopMove, float dt)
    {
        CurTankPrepareMoveAniTime -= dt;
        CurTankEndMoveAniTime -= dt;
        CurTankPreparShootAniTime -= dt;
        CurTankDeathAniTime -= dt;

        m_dontMoveTimer += dt;

        // Death lasts exactly one tick: it starts the death animation, arms a 2.65 s countdown,
        // drops the vibration, stops the AI and moves to Dead.
        if (m_animationState == AnimationState.Death)
        {
            m_render.Animations.Add(new TankDeath(this, 5f));
            CurTankDeathAniTime = 2.65f;
            m_render.Animations.Remove(m_render.GetAnimation<TankVibration>());
            Squad.AITree.Stop();
            m_animationState = AnimationState.Dead; 
        }
        else if (m_animationState == AnimationState.Dead)
        {            
            // Once the death countdown expires, a turret wreck prefab chosen by TankLevel is
            // spawned with faction colours, an AvoidCylinder is placed on the ground at the tank's
            // position and the unit leaves its squad.
            if(CurTankDeathAniTime <= 0)
            {
                GameObject obj = GameObjectExtension.Instantiate("Feedbacks/TankTurret" + m_tankMonoBehavior.TankLevel, m_tankMonoBehavior.transform.position, m_tankMonoBehavior.transform.rotation);
                obj.GetComponentInChildren<TankTurret>().Initial(this, m_tankMonoBehavior.DeadDamage);
                // The enemy colour is made fully transparent before it is set as _TheirColor.
                Color tempC = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
                tempC.a = 0;
                obj.transform.GetChild(0).renderer.material.SetColor("_MyColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
                obj.transform.GetChild(0).renderer.material.SetColor("_TheirColor", tempC);
                GameObjectExtension.Instantiate("AvoidCylinder", new Vector3(Position.x,0,Position.z), Quaternion.identity);
                Squad.Remove(this);
            }
        }
        else if (m_animationState == AnimationState.Aiming)
        {
            UpdateAiming(dt);
        }
        else if (m_animationState == AnimationState.Shooting)
        {
            UpdateShooting();
        }
        else if (m_animationState == AnimationState.PrepareMoving)
        {
            UpdatePrepareMoving(dt);
        }
        else
        {
            // Covers both None and Moving, so after a shot the tank resumes any remaining path.
            UpdateMoving(dt);
        }
    }

    /// <summary>
    /// Advances along m_waypoints while no target is held; with a target set the tank stays put,
    /// and it also waits for the start-move animation countdown.
    /// </summary>
    void UpdateMoving(float dt)
    {
        if (m_waypoints == null)
            return;

        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
            return;

        if (Target != null)
            return;

        //到达终点
        if (m_currentWaypoint >= m_waypoints.Length)
        {
            m_waypoints = null;
            return;
        }

        //等待坦克起步动画播放完毕
        if (CurTankPrepareMoveAniTime > 0)
            return;

        m_render.UpdateMovingAnimation();

        // Turn per tick is capped at rotationSpeed * dt degrees; e.g. 90 and dt 0.02 give 1.8, so
        // a 40-degree error turns 1.8 toward its sign while a 1-degree error is closed in one
        // step.
        float rotationSpeed = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tank_VeerSpeed, m_tankMonoBehavior.RotationSpeed).FloatValue;
        Vector3 nextWaypoint = m_waypoints[m_currentWaypoint];
        Vector3 toWaypoint = nextWaypoint - Position;
        // Flattened so the turn is measured purely around the vertical axis.
        toWaypoint.y = 0;

        //转向
        float angle = GenericTool.AngleSigned(m_turretRotation, toWaypoint, Vector3.up);
        float maxRotation = rotationSpeed * dt;
        float rotation = 0;
        if (Mathf.Abs(angle) > maxRotation)
        {
            rotation = maxRotation * Mathf.Sign(angle);
        }
        else
        {
            rotation = angle;
        }
        m_turretRotation = Quaternion.AngleAxis(rotation, Vector3.up) * m_turretRotation;
        angle = GenericTool.AngleSigned(m_tankRotation, toWaypoint, Vector3.up);
        if (Mathf.Abs(angle) > maxRotation)
        {
            rotation = maxRotation * Mathf.Sign(angle);
        }
        else
        {
            rotation = angle;
        }
        m_tankRotation = Quaternion.AngleAxis(rotation, Vector3.up) * m_tankRotation;


        //转向已达最大，正常移动
        if (m_dontMoveTimer >= 1 && Mathf.Abs(GenericTool.AngleSigned(toWaypoint, m_turretRotation, Vector3.up)) <= 5
            && Mathf.Abs(GenericTool.AngleSigned(toWaypoint, m_tankRotation, Vector3.up)) <= 5)
        {
            float distance = toWaypoint.magnitude;

            // The first time the current waypoint is within 5 units, the stopping animation runs
            // for 0.7 s and the turret pitches to 10 degrees; the curve rises to 1 at 0.3 and
            // falls back to 0, so the tilt returns.
            if (distance < 5 && m_isSlowing == false)
            {
                m_render.Animations.Add(new TankEndMoveAnimation());
                CurTankEndMoveAniTime = 0.7f;

                Quaternion destination = Quaternion.Euler(10, m_tankMonoBehavior.Turret.transform.localRotation.eulerAngles.y, m_tankMonoBehavior.Turret.transform.localRotation.eulerAngles.z);

                TweenRotation posTween = TweenRotation.Begin(m_tankMonoBehavior.Turret, 0.3f, destination);
                posTween.animationCurve.RemoveKey(1);
                posTween.animationCurve.AddKey(0.3f, 1);
                posTween.animationCurve.AddKey(1, 0);
                m_isSlowing = true;
            }

            // On the last waypoint speed is distance * 2 clamped between SpeedSlow and MoveSpeed,
            // e.g. distance 3, SpeedSlow 2, MoveSpeed 10 gives 6; earlier waypoints use full
            // MoveSpeed.
            float speed = Mathf.Clamp(distance * 2, m_tankMonoBehavior.SpeedSlow, GetBattleStats(CorePlayStatsAttributeType.MoveSpeed));
            if(m_currentWaypoint != m_waypoints.Length - 1)
            {
                speed = GetBattleStats(CorePlayStatsAttributeType.MoveSpeed);
            }

            float maxDist = speed * dt;

            // next waypoint reached
            if (GenericTool.GetDistanceWithoutYSq(nextWaypoint, Position) > maxDist * maxDist)
            {
                // Fraction of the remaining vector covered this tick, e.g. maxDist 0.2 and
                // distance 4 give 0.05; height is forced to 0.
                float s = maxDist / distance;
                Position = new Vector3(Position.x + s * toWaypoint.x, 0, Position.z + s * toWaypoint.z);
            }
            else
            {
                Position = new Vector3(nextWaypoint.x, 0, nextWaypoint.z);
                m_currentWaypoint++;

                // Final waypoint reached: the path is cleared and the engine loop is swapped for
                // the stop and idle sounds.
                if (m_currentWaypoint >= m_waypoints.Length)
                {
                    m_waypoints = null;              

                    AudioController.Stop("Fol_Veh_Tank0" + m_tankMonoBehavior.TankLevel + "_Run_Lp");
                    AudioController.Play("Fol_Veh_Tank0" + m_tankMonoBehavior.TankLevel + "_Run_Stop");
                    AudioController.Play("Fol_Veh_Tank0" + m_tankMonoBehavior.TankLevel + "_Static_Lp");
                }
            }
        }
    }

    /// <summary>
    /// The turret turns toward the hull heading while the hull turns toward the first waypoint; if
    /// no path exists it returns and the state stays PrepareMoving until another call changes it.
    /// </summary>
    void UpdatePrepareMoving(float dt)
    {
        if (m_waypoints == null)
            return;

        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
            return;

        Vector3 nextWaypoint = m_waypoints[m_currentWaypoint];
        Vector3 toWaypoint = nextWaypoint - Position;
        toWaypoint.y = 0;

        //转向
        float rotationSpeed = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tank_VeerSpeed, m_tankMonoBehavior.RotationSpeed).FloatValue;
        float angle = GenericTool.AngleSigned(m_turretRotation, m_tankRotation, Vector3.up);
        float maxRotation = rotationSpeed * dt;
        float rotation = 0;
        if (Mathf.Abs(angle) > maxRotation)
        {
            rotation = maxRotation * Mathf.Sign(angle);
        }
        else
        {
            rotation = angle;
        }
        m_turretRotation = Quaternion.AngleAxis(rotation, Vector3.up) * m_turretRotation;
        angle = GenericTool.AngleSigned(m_tankRotation, toWaypoint, Vector3.up);
        if (Mathf.Abs(angle) > maxRotation)
        {
            rotation = maxRotation * Mathf.Sign(angle);
        }
        else
        {
            rotation = angle;
        }
        m_tankRotation = Quaternion.AngleAxis(rotation, Vector3.up) * m_tankRotation;

        // Once both headings are within 5 degrees of the waypoint, tracks are shown, a 0.65 s
        // start animation and a -10 degree turret tilt run, engine sounds switch and the state
        // becomes Moving.
        if (Mathf.Abs(GenericTool.AngleSigned(toWaypoint, m_turretRotation, Vector3.up)) <= 5 && Mathf.Abs(GenericTool.AngleSigned(toWaypoint, m_tankRotation, Vector3.up)) <= 5)
        {
            m_render.ShowTrack();
            m_render.Animations.Add(new TankPrepareMoveAnimation());
            CurTankPrepareMoveAniTime = 0.65f;
            m_animationState = AnimationState.Moving;

            Quaternion destination = Quaternion.Euler(-10, m_tankMonoBehavior.Turret.transform.localRotation.eulerAngles.y, m_tankMonoBehavior.Turret.transform.localRotation.eulerAngles.z);

            TweenRotation posTween = TweenRotation.Begin(m_tankMonoBehavior.Turret, 0.3f, destination);
            posTween.animationCurve.RemoveKey(1);
            posTween.animationCurve.AddKey(0.3f, 1);
            posTween.animationCurve.AddKey(1, 0);
            AudioController.Play("Fol_Veh_TankGen_Run_Start_Rnd");
            AudioController.Play("Fol_Veh_Tank0" + m_tankMonoBehavior.TankLevel + "_Run_Lp");
            AudioController.Stop("Fol_Veh_Tank0" + m_tankMonoBehavior.TankLevel + "_Static_Lp");
        }
    }

    /// <summary>
    /// Turns only the turret toward m_targetShoot; a target closer than 0.1 units leaves the state
    /// at Aiming.
    /// </summary>
    void UpdateAiming(float dt)
    {
        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
            return;

        Vector3 forward = m_targetShoot - Position;
        forward.y = 0;
        float dist = forward.magnitude;

        if (dist < 0.1f)
        {
            return;
        }

        // Above 5 degrees of error the turret keeps turning; within it, all firing feedback is
        // spawned in a single tick and the state moves to Shooting.
        if (Mathf.Abs(GenericTool.AngleSigned(forward, m_turretRotation, Vector3.up)) > 5)
        {
            // aiming
            float turretRotationSpeed = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tank_VeerSpeed, m_tankMonoBehavior.RotationSpeed).FloatValue;

            // compute rotation
            float angle = GenericTool.AngleSigned(m_turretRotation, forward, Vector3.up);
            float maxRotation = turretRotationSpeed * dt;

            float rotation = 0;
            if (Mathf.Abs(angle) > maxRotation)
            {
                rotation = maxRotation * Mathf.Sign(angle);
            }
            else
            {
                rotation = angle;
            }
            m_turretRotation = Quaternion.AngleAxis(rotation, Vector3.up) * m_turretRotation;
        }
        else
        {
            //停止炮口吸音
            AudioController.Stop("Fol_Veh_TankGen_Turret_Lp");
            AudioController.Play("Fol_Veh_TankGen_Turret_Stop");
            AudioController.Play("Fight_Veh_Tank0" + m_tankMonoBehavior.TankLevel + "_Shoot");
                // turret in position, shoot
            {
            GameObject targetEffect = GameObjectExtension.Instantiate("TargetTank", m_targetShoot + new Vector3(0f, 0.1f, 0f), Quaternion.identity);
            targetEffect.AddComponent<DestroyDelay>();
            // The marker is destroyed after the combined length of its first and third sprite
            // animations, so the SpriteAnimable needs at least three entries.
            targetEffect.GetComponent<DestroyDelay>().TimeToLive_s = targetEffect.GetComponentInChildren<SpriteAnimable>().Animations[0].AnimDuration + targetEffect.GetComponentInChildren<SpriteAnimable>().Animations[2].AnimDuration;
            targetEffect.GetComponentInChildren<SpriteAnimable>().DefaultAnimation = "TankShoot";
            targetEffect.GetComponentInChildren<SpriteAnimable>().enabled = true;
            Debug.Log("Timer animation tank");
            }

            m_render.Animations.Add(new TankPrepareShootAnimation());
            // ThrowBullet runs once this 1.25 s countdown has expired in UpdateShooting.
            CurTankPreparShootAniTime = 1.25f;
            m_animationState = AnimationState.Shooting;
            forward = m_targetShoot - Position;
            forward.y = 0;
            forward.Normalize();

            //出弹口特效
            {
                GameObject tankLoad = GameObjectExtension.Instantiate("TankLoad", m_tankMonoBehavior.CanonPosition.position, Quaternion.Euler(30, 45, 0));
                tankLoad.transform.localScale *= m_tankMonoBehavior.TankLoadScale;
                tankLoad.transform.parent = m_tankMonoBehavior.CanonPosition;
            }
            //轨迹
            {
                // Cubic curve: start 2 units ahead and 3 + HeightShoot up, first anchor 5 further
                // ahead and 2 higher, end at the target, end anchor one unit back toward the tank
                // and 8 up.
                m_shellPathInfos.PositionStart = Position + forward * 2 + new Vector3(0, 3 + m_tankMonoBehavior.HeightShoot, 0);
                m_shellPathInfos.AnchorStart = m_shellPathInfos.PositionStart + forward * 5 + new Vector3(0f, 2f, 0f);
                m_shellPathInfos.PositionEnd = m_targetShoot;
                m_shellPathInfos.AnchorEnd = m_shellPathInfos.PositionEnd - forward + new Vector3(0f, 8f, 0f);

                float s = dist;
                // One line marker per whole unit of ground distance at parameter i / dist, e.g.
                // dist 7.4 places markers at i = 1 to 7.
                for (int i = 1; i < s; i++)
                {
                    Vector3 point = Vectrosity.VectorLine.GetBezierPoint3D(ref m_shellPathInfos.PositionStart, ref m_shellPathInfos.AnchorStart, ref m_shellPathInfos.PositionEnd, ref m_shellPathInfos.AnchorEnd, i / s);
                    GameObjectExtension.Instantiate("Feedbacks/ShootLine", point, Quaternion.identity);
                }

                s = dist;
                // Shadow markers lie straight on the ground at one-unit steps from the tank toward
                // the target.
                for (int i = 1; i < s; i++)
                {
                    Vector3 shadowPoint = Position + forward * i;
                    GameObjectExtension.Instantiate("Feedbacks/ShadowLine", new Vector3(shadowPoint.x, 0f, shadowPoint.z), Quaternion.identity);
                }
            }
        }
    }

    /// <summary>
    /// Waits for the prepare-shoot countdown, fires, then returns to None so later ticks go through
    /// UpdateMoving.
    /// </summary>
    void UpdateShooting()
    {
        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
            return;

        if (CurTankPreparShootAniTime > 0)
            return;

        ThrowBullet();
        m_animationState = AnimationState.None;
    }

    /// <summary>
    /// Refused while dying. The path's first corner is the current position and is dropped, e.g.
    /// corners A, B, C give waypoints B, C and Destination C; fewer than two corners mean no path
    /// and false.
    /// </summary>
    public override bool SetDestination(Vector3 destination)
    {
        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
            return false;

        m_currentWaypoint = 0;
        TheoryDestination = destination;

        bool res = NavPathWrapper.CalculatePath(Position, destination, SoldiersManager.NavmeshPassableMask);
        if (res)
        {
            Vector3[] corners = NavPathWrapper.corners;
            if (corners.Length >= 2)
            {
                m_waypoints = new Vector3[corners.Length - 1];
                System.Array.Copy(corners, 1, m_waypoints, 0, corners.Length - 1);

                destination = m_waypoints[m_waypoints.Length - 1];
            }
            else
            {
                m_waypoints = null;
                res = false;
            }
        }
        else
        {
            m_waypoints = null;
        }
        // On failure Destination keeps the requested point, and the state still becomes
        // PrepareMoving.
        Destination = destination;

        m_animationState = AnimationState.PrepareMoving;
        m_isSlowing = false;

        if (!m_hasMoved)
        {
            m_hasMoved = true;
            AudioController.Play("Fol_Veh_TankGen_KickOff");
        }

        return res;
    }

    /// <summary>
    /// Clears only the path; the animation state is left unchanged.
    /// </summary>
    public override void Stop()
    {
        m_waypoints = null;
    }

    /// <summary>
    /// Keeps the current target while it can still be shot; a newly found target resets
    /// m_dontMoveTimer, holding movement for at least 1 s after it.
    /// </summary>
    public override void FindTarget(List<Squad> squadsInRange)
    {
        if (CanTargetBeShooted(Target))
            return;

        Target = GetTopPriorTargetInRange(this, false);
        if (Target != null)
        {
            m_dontMoveTimer = 0;
        }
    }

    /// <summary>
    /// Does nothing without a target; otherwise the target's position is frozen here and the turret
    /// loop sound starts.
    /// </summary>
    public override void Shoot()
    {
        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
            return;

        if (Target != null)
        {
            m_targetShoot = Target.Position;
            m_animationState = AnimationState.Aiming;
            AudioController.Play("Fol_Veh_TankGen_Turret_Lp");
        }
    }

    /// <summary>
    /// True whenever a path exists, including while still turning in PrepareMoving, unless the unit
    /// is dead or the squad is waiting.
    /// </summary>
    public override bool IsMoving()
    {
        if (IsDead || Squad.WaitForMove > 0)
            return false;
        return m_waypoints != null && m_waypoints.Length > 0;
    }

    /// <summary>
    /// Plays recoil on hull and turret, launches the shell along m_shellPathInfos and clears Target
    /// so FindTarget must choose again.
    /// </summary>
    private void ThrowBullet()
    {
        Vector3 forward = m_targetShoot - Position;
        forward.y = 0;
        float dist = forward.magnitude;
        forward.Normalize();

        //坦克开炮动作
        {
            // Hull pitches to 5 degrees and tweens back in 0.1 s; the turret is pushed one unit
            // away from the target and tweened to zero, then pitched -5 and tweened to a yaw-only
            // rotation.
            Quaternion to = GameObject.transform.rotation;
            GameObject.transform.rotation = Quaternion.Euler(5, GameObject.transform.rotation.eulerAngles.y, GameObject.transform.rotation.eulerAngles.z);
            TweenRotation.Begin(GameObject, 0.1f, to);

            m_tankMonoBehavior.Turret.transform.position = m_tankMonoBehavior.Turret.transform.position - forward;
            TweenPosition.Begin(m_tankMonoBehavior.Turret, 0.5f, Vector3.zero);

            to = m_tankMonoBehavior.Turret.transform.localRotation;
            m_tankMonoBehavior.Turret.transform.localRotation = Quaternion.Euler(-5, m_tankMonoBehavior.Turret.transform.localRotation.eulerAngles.y, m_tankMonoBehavior.Turret.transform.localRotation.eulerAngles.z);;
            to.eulerAngles = new Vector3(0, to.eulerAngles.y, 0);
            TweenRotation.Begin(m_tankMonoBehavior.Turret, 0.2f, to);
        }

        Vector3 position = Position  + new Vector3(0, m_tankMonoBehavior.HeightShoot, 0);
        var shell = CorePlayManager.Instance.ShootMgr.ShootShell(position, Vector3.one, "TankBullet");
        // Lifetime is ground distance over maximum bullet speed, e.g. 20 / 40 gives 0.5 s.
        shell.LifeTime = dist / m_tankMonoBehavior.BulletSpeedMax;
        shell.DamagingAreaRadius = m_tankMonoBehavior.BulletDamageArea;
        shell.PathInfos = m_shellPathInfos;
        shell.Initialize(this, null, 0);
        m_dontMoveTimer = 0;
        Target = null;
    }

    /// <summary>
    /// Updates painting, hit feedback and HP bar from the life ratio, then adds smoke in stages; at
    /// most one stage is added per hit.
    /// </summary>
    protected override void InternalHit()
    {
        if (Life < 0)
            return;

        float perc = (Life / InitialLife).FloatValue;

        m_render.SetPaintingPercent(perc);
        m_render.Hit();
        m_render.UpdateHpProgress(perc, Life.IntValue);
        // For InitialLife 300, smoke one appears below 150 and smoke two below 100; a single hit
        // from full to 90 adds only smoke one, and the second waits for a later hit.
        if (Life < InitialLife / 2 && m_damageIndex == 0)
        {
            m_damageIndex = 1;

            GameObject instSmoke = GameObjectExtension.Instantiate("Feedbacks/Smoke", m_tankMonoBehavior.Smoke1Offset.transform.position, Quaternion.identity);
            instSmoke.transform.parent = m_tankMonoBehavior.Smoke1Offset.transform;
        }
        else if (Life < InitialLife / 3 && m_damageIndex == 1)
        {
            m_damageIndex = 2;

            GameObject instSmoke = GameObjectExtension.Instantiate("Feedbacks/Smoke", m_tankMonoBehavior.Smoke2Offset.transform.position, Quaternion.identity);
            instSmoke.transform.localScale *= 0.85f;
            instSmoke.transform.parent = m_tankMonoBehavior.Smoke2Offset.transform;
        }
    }

    protected override void InternalKill()
    {
        base.InternalKill();

        Squad.ComputeCenterOfMass();

        // LogicUpdate picks this up on its next tick and starts the death sequence.
        m_animationState = AnimationState.Death;
        AudioController.Stop("Fol_Veh_Tank0" + m_tankMonoBehavior.TankLevel + "_Static_Lp");
        AudioController.Stop("Fol_Veh_Tank0" + m_tankMonoBehavior.TankLevel + "_Run_Lp");
        AudioController.Play("Fol_Veh_Tank0" + m_tankMonoBehavior.TankLevel + "_Death");
        m_render.Kill();
    }
    
    /// <summary>
    /// Copies logic position and both headings into the render's logic values.
    /// </summary>
    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);

        m_render.LogicPosition.Value = Position;
        m_render.LogicTankRotation.Value = Quaternion.LookRotation(m_tankRotation);
        m_render.LogicTurretRotation.Value = Quaternion.LookRotation(m_turretRotation);
    }

    /// <summary>
    /// Remaining death countdown; it turns negative once expired because LogicUpdate keeps
    /// decrementing it.
    /// </summary>
    public float GetTankDeathTime()
    {
        return CurTankDeathAniTime;
    }
}
