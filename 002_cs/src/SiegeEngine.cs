/*
 * Controls a tank-like siege unit that a skill item spawns as its own computer squad. Initialize
 * picks a facing from the battle side, sets up the renderer and starts an AI at 0.2. After a short
 * start pause, LogicUpdate steps a small state machine each tick: Shoot sets Aiming, aiming passes
 * to Shooting, and shooting applies the skill item's damage and returns to None. In the None or
 * Moving states the unit follows waypoints that SetDestination builds with A*. Hit and kill
 * handlers update shader colours, the health bar, smoke, sounds and the death effect.
 */
using System.Collections.Generic;
using UnityEngine;
using LockStep;

public class SiegeEngine : Unit
{
    public SiegeEngine() {}

	/// <summary>
	/// Builds a squad from a prefab chosen by level (level 1 gives 3301, level 3 gives 3303) and
	/// stores the skill item on its first unit. UpdateShooting later uses that item to deal damage,
	/// so the prefab's first unit is expected to be a SiegeEngine.
	/// </summary>
	public static Squad Create(int factionsId, Vector3 position, InitiativeSkillItem item, int level)
	{
		int prefabID = 0;
		prefabID = 3301 + (level -1);
		Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(prefabID, factionsId, UnitTeamType.Computer, position, null, 0, false, string.Empty, false, true, true);
		SiegeEngine siegeEngine = squad.FirstUnit as SiegeEngine;
		siegeEngine.skillitem = item;
		
		return squad;
	}

	/// <summary>
	/// Only this class changes the state field. Aiming always goes to Shooting, then to None, and
	/// Death is set on kill. None and Moving both fall through to the waypoint-following branch of
	/// LogicUpdate.
	/// </summary>
	public enum AnimationState
	{
		None,
		PrepareMoving,
		Moving,
		Aiming,
		Shooting,
		Death, Dead
	}


    public override float Spacing
    {
        get { return 2.0f; }
    }

    public override float Radius
    {
        get { return 3.0f; }

    }

    /// <summary>
    /// True whenever a waypoint list exists, including one SetDestination filled. Stop and reaching
    /// the last waypoint set it back to null.
    /// </summary>
    public override bool HasDestination
    {
        get { return m_waypoints != null; }
    }

    private int m_currentWaypoint;

    private List<Vector3> m_waypoints;

    /// <summary>
    /// Counts up each tick after the start pause, and ThrowBullet resets it to zero. Waypoint
    /// movement only advances once it reaches 1 second, so the unit holds still for a second after
    /// firing.
    /// </summary>
    private float m_dontMoveTimer;

    /// <summary>
    /// Set the first time the unit comes within 5 units of its current waypoint, so the turret dip
    /// tween does not restart every tick.
    /// </summary>
    private bool m_isSlowing;

    /// <summary>
    /// Smoke stage already shown: 0 none, 1 first plume below half life, 2 second plume below a
    /// third.
    /// </summary>
    private int m_damageIndex;


    /// <summary>
    /// 初始PAUSE
    /// </summary>
    bool InitPauseOver = false;

    /// <summary>
    /// Logic time gathered during the opening pause. PauseTime is its length in seconds; until it
    /// is reached, LogicUpdate only syncs the render position.
    /// </summary>
    float InitPauseTimer = 0.0f;
    float PauseTime = 0.58f;

    // Use this for initialization
    public override void Initialize()
    {
		AudioController.Play("skill_tank_moving");
        Animations = new List<UnitAnimation>();

        // The MonoBehaviour has to be fetched before SetMaterialColor and InitRender, because both
        // read its model parts.
        m_siegeMonoBehavior = GameObject.GetComponent<SiegeEngineMonoBehavior>();

        m_siegeMonoBehavior.UpdatePosition = false;

        SetMaterialColor();
		
        CylinderSize = FInt.Create(4.0);

        Squad.DisableShoot = true;

        // The AI runs with the name from this unit's info and a value of 0.2.
        this.Squad.AddAI(this.PartBattleUnitInfo.UnitInfo.AIName, 0.2f);

        AreaToDefend = this.Position;

        m_dontMoveTimer = 0;

        // Left is the default if neither the PVP nor the 3v3 loader is present. In PVP the
        // controlled faction takes CtrledPlayerSide and every other faction gets the opposite
        // side.
        PlayerSide playerSide = PlayerSide.Left;

        // A left-side unit faces +X/−Z and a right-side unit faces the reverse, so the two sides
        // face each other diagonally across the map.
        Vector3 leftDirection = new Vector3(1, 0, -1);
        Vector3 RightDirection = new Vector3(-1, 0, 1);

        if (PVPComLoader.Instance != null)
        {
            if (Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            {
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
                {
                    playerSide = PlayerSide.Left;
                }
                else
                {
                    playerSide = PlayerSide.Right;
                }
            }
            else
            {
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
                {
                    playerSide = PlayerSide.Right;
                }
                else
                {
                    playerSide = PlayerSide.Left;
                }
            }

        }
        else if(TriVTriComLoader.Instance != null)
        {
            playerSide = TriVTriComLoader.Instance.GetPlayerSide(Squad.FactionsId);
        }

        if (playerSide == PlayerSide.Left)
        {
            // A 360-degree step limit always covers the largest possible gap between two rotations
            // (180), so this snaps straight to the facing.
            this.GameObject.transform.rotation = Quaternion.RotateTowards(GameObject.transform.rotation, Quaternion.LookRotation(leftDirection), 360);
        }
        else
        {
            this.GameObject.transform.rotation = Quaternion.RotateTowards(GameObject.transform.rotation, Quaternion.LookRotation(RightDirection), 360);
        }


        // The render's logical rotation comes from m_direction, not from the transform rotation
        // set just above. SetDirection only changes it if called before Initialize.
        InitRender(m_siegeMonoBehavior);

        m_render.InitHpProgress(this.PartBattleUnitInfo.UnitInfoId);

        m_render.Animations.Add(new UnitMechanicalBirthAnimation("Birth", true, this.Position));

    }

    public void SetDirection(Vector3 direct)
    {
        m_direction = direct;
    }

    Vector3 m_direction = new Vector3(-1, 0, -1);
    private SiegeEngineRender m_render;
    private SiegeEngineMonoBehavior m_siegeMonoBehavior;

    /// <summary>
    /// Makes the render object that is bound to the faction and sets its logical rotation and
    /// warning distance. LogicUpdate pushes the position into it every tick.
    /// </summary>
    private void InitRender(SiegeEngineMonoBehavior obj)
    {
        m_render = new SiegeEngineRender(obj, this.Position, Squad.FactionsId);
        m_render.LogicRotation.Value = Quaternion.LookRotation(m_direction);
        m_render.LogicWarningDistance.Value = 0;
    }

    /// <summary>
    /// Each tick, after the start pause, dispatches on the state. Death, Aiming, Shooting and
    /// PrepareMoving each run their handler. Otherwise, when the unit is alive and not told to
    /// stop, it straightens the turret and steps toward the current waypoint. Every path except the
    /// early returns ends by syncing the render position.
    /// </summary>
    public override void LogicUpdate(bool stopMove, float dt)
    {

        // With dt 0.2 the timer reads 0.2, 0.4 and then 0.6. The third tick sets InitPauseOver but
        // still returns, so logic starts on the fourth tick.
        if (InitPauseOver == false)
        {
            InitPauseTimer += dt;
            if (InitPauseTimer >= PauseTime)
            {
                InitPauseOver = true;
            }

            m_render.LogicPosition.Value = this.Position;

            return;
        }
        m_dontMoveTimer += dt;

        // Runs every tick while the state stays Death.
        if (m_animationState == AnimationState.Death)
        {
            this.Squad.Remove(this);
        }
        else if (m_animationState == AnimationState.Aiming)
        {
            this.UpdateAiming(dt);
        }
        else if (m_animationState == AnimationState.Shooting)
        {
            this.UpdateShooting();
        }
        else if (m_animationState == AnimationState.PrepareMoving)
        {
            this.UpdatePrepareMoving(dt);
        }
        else if (IsDead || stopMove)
        {
            return;
        }
        else
        {
            // Veer speed in degrees per second, taken from the MonoBehaviour's base rotation speed
            // as changed by battle stats. It is multiplied by dt to give the step for
            // RotateTowards.
            FInt rotationSpeed = this.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tank_VeerSpeed, m_siegeMonoBehavior.RotationSpeed);

            if (m_waypoints != null && m_currentWaypoint < m_waypoints.Count)
            {
                Vector3 position = m_waypoints[m_currentWaypoint];
                Vector3 direction = position - Position;
                direction.y = 0;
                Quaternion q = m_siegeMonoBehavior.Turret.transform.localRotation;
                Vector3 angle = q.eulerAngles;
                // eulerAngles.y is in [0, 360), so a slight turn to the left reads near 355 and
                // still counts as off-centre here.
                if (Mathf.Abs(angle.y) > 5)
                {
                    m_siegeMonoBehavior.Turret.transform.localRotation = Quaternion.RotateTowards(m_siegeMonoBehavior.Turret.transform.localRotation, Quaternion.identity, dt * rotationSpeed.FloatValue);
                }

            }

            // Movement waits for both a path and a full second since the last shot. A path already
            // used up is cleared here first.
            if (m_waypoints != null && m_dontMoveTimer >= 1.0f)
            {
                if (m_currentWaypoint >= m_waypoints.Count)
                {
                    m_waypoints = null;
                }
                else
                {
                    UpdateMovingAnimation();

                    Vector3 position = m_waypoints[m_currentWaypoint];
                    Vector3 direction = position - Position;
                    direction.y = 0;
                    Quaternion q = m_siegeMonoBehavior.Turret.transform.localRotation;
                    Vector3 angle = q.eulerAngles;
                    if (Mathf.Abs(angle.y) > 5)
                    {
                        m_siegeMonoBehavior.Turret.transform.localRotation = Quaternion.RotateTowards(m_siegeMonoBehavior.Turret.transform.localRotation, Quaternion.identity, dt * rotationSpeed.FloatValue);
                    }

                    Vector3 forward = this.GameObject.transform.rotation * Vector3.forward;
                    float angleDifference = Mathf.Abs(GenericTool.AngleSigned(direction, forward, Vector3.up));

                    // The hull snaps to face the waypoint at once. Only UpdatePrepareMoving turns
                    // it gradually.
                    this.GameObject.transform.rotation = Quaternion.RotateTowards(this.GameObject.transform.rotation, Quaternion.LookRotation(direction), float.MaxValue);

                    float distanceNeeded = direction.magnitude;

                    //火炮接近终点提早转身减速
                    if (distanceNeeded < 5 && !m_isSlowing)
                    {
                        Quaternion turretTarget = Quaternion.Euler(10, m_siegeMonoBehavior.Turret.transform.localRotation.eulerAngles.y, m_siegeMonoBehavior.Turret.transform.localRotation.eulerAngles.z);

                        TweenRotation rotation = TweenRotation.Begin(m_siegeMonoBehavior.Turret, 0.3f, turretTarget);
                        rotation.animationCurve.RemoveKey(1);
                        rotation.animationCurve.AddKey(0.3f, 1);
                        rotation.animationCurve.AddKey(1, 0);

                        m_isSlowing = true;

                    }

                    FInt moveSpeed = GetBattleStats(CorePlayStatsAttributeType.MoveSpeed);
                    if (m_currentWaypoint != m_waypoints.Count - 1)
                    {
                        moveSpeed = GetBattleStats(CorePlayStatsAttributeType.MoveSpeed);
                    }

                    // Distance for this tick. For example, MoveSpeed 4 with dt 0.5 gives 2 units.
                    FInt distanceToTravel = moveSpeed * dt;


                    // Squared distances on the XZ plane are compared to avoid a square root. If
                    // the waypoint is farther than this tick's step, the unit moves part of the
                    // way; if not, it lands exactly on the waypoint.
                    if (GenericTool.GetDistanceWithoutYSq(position, Position) > distanceToTravel * distanceToTravel)
                    {
                        // Fraction of the remaining vector to cover. For example, 2 units of a
                        // distance of 8 gives 0.25, and X and Z each move a quarter of the way. Y
                        // is held at 0.
                        FInt percent = distanceToTravel / distanceNeeded;
                        this.Position = new Vector3(this.Position.x + percent.FloatValue * direction.x, 0, this.Position.z + percent.FloatValue * direction.z);
                    }
                    else
                    {
                        this.Position = new Vector3(position.x, 0, position.z);
                        // Moves to the next waypoint. After the last one, the path is cleared and
                        // the running loop changes to the stop and static loops, whose names
                        // contain the tank level.
                        m_currentWaypoint++;
                        if (m_currentWaypoint >= m_waypoints.Count)
                        {
                            m_waypoints = null;
							AudioController.Stop("skill_tank_moving");
							AudioController.Stop("Fol_Veh_Tank0"+ m_siegeMonoBehavior.TankLevel +"_Run_Lp");
							AudioController.Play("Fol_Veh_Tank0"+ m_siegeMonoBehavior.TankLevel +"_Run_Stop");
							AudioController.Play("Fol_Veh_Tank0"+ m_siegeMonoBehavior.TankLevel +"_Static_Lp");
                        }
                    }
                }
            }
        }

        // Keeps the render's logical position in step with the simulated position after any
        // movement this tick.
        m_render.LogicPosition.Value = this.Position;

        // Writes the position to the lockstep determinism log when that logging is on, so runs on
        // different clients can be compared.
        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Siege Position {0},{1},{2}", this.Position.x, this.Position.y, this.Position.z), 0);
        }
    }

	public InitiativeSkillItem skillitem;

    /// <summary>
    /// Purely visual: scrolls the track texture's V offset using frame time (Time.deltaTime) rather
    /// than logic dt, which gives 10 UV units per second.
    /// </summary>
    void UpdateMovingAnimation()
    {
        Vector2 offset = m_siegeMonoBehavior.Tracks.renderer.material.GetTextureOffset("_MainTex");
        m_siegeMonoBehavior.Tracks.renderer.material.SetTextureOffset("_MainTex", offset + new Vector2(0, Time.deltaTime * 10));
    }

    /// <summary>
    /// Turns the hull toward the first waypoint at veer speed before moving. For example, at 90°/s
    /// with dt 0.1 it turns 9° a tick, so a 45° turn takes 5 ticks. Once within 5°, it drops a
    /// track decal, switches to Moving and starts the running sounds.
    /// </summary>
    void UpdatePrepareMoving(float dt)
    {

        if (m_waypoints == null)
        {
            return;
        }
        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
        {
            return;
        }

        // Reads the waypoint at m_currentWaypoint, so it needs a list with an entry at that index.
        Vector3 position = m_waypoints[m_currentWaypoint];
        Vector3 direction = position - Position;
        direction.y = 0;

        FInt rotationSpeed = this.GetBattleStatsByBasicValue( CorePlayStatsAttributeType.Tank_VeerSpeed, m_siegeMonoBehavior.RotationSpeed);

        Quaternion q = m_siegeMonoBehavior.Turret.transform.localRotation;
        Vector3 angle = q.eulerAngles;
        if (Mathf.Abs(angle.y) > 5)
        {
            m_siegeMonoBehavior.Turret.transform.localRotation = Quaternion.RotateTowards(m_siegeMonoBehavior.Turret.transform.localRotation, Quaternion.identity, dt * rotationSpeed.FloatValue);
        }

        float angleDifference = Mathf.Abs(GenericTool.AngleSigned(direction, this.GameObject.transform.rotation * Vector3.forward, Vector3.up));

        if (angleDifference > 5)
        {
            this.GameObject.transform.rotation = Quaternion.RotateTowards(this.GameObject.transform.rotation, Quaternion.LookRotation(direction), dt * rotationSpeed.FloatValue);
        }
        else
        {
            // The decal sits 0.1 above the ground. It is laid flat by the 90° pitch, turned 90°
            // from the hull's yaw, and scaled by the tank's load scale.
            GameObject obj = GameObjectExtension.Instantiate("Feedbacks/Track", Position + new Vector3(0, 0.1f, 0), Quaternion.Euler(90, this.GameObject.transform.rotation.eulerAngles.y - 90, 0));

            obj.transform.localScale *= m_siegeMonoBehavior.TankLoadScale;
            m_animationState = AnimationState.Moving;

			AudioController.Play("Fol_Veh_TankGen_Run_Start_Rnd");
			AudioController.Play("Fol_Veh_Tank0"+ m_siegeMonoBehavior.TankLevel +"_Run_Lp");
			AudioController.Play("skill_tank_moving");
			AudioController.Stop("Fol_Veh_Tank0"+ m_siegeMonoBehavior.TankLevel +"_Static_Lp");
        }
    }

    /// <summary>
    /// Runs for one tick after Shoot. It faces the hull toward the saved shot point, swings the
    /// turret to the remaining relative yaw, queues the shoot animation and fire effect, then moves
    /// to Shooting.
    /// </summary>
    void UpdateAiming(float dt)
    {
        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
        {
            return;
        }

        Vector3 direction = m_targetShoot - Position;
        direction.y = 0;

        float distance = direction.magnitude;

		// When the target point is under 0.1 away there is no usable direction. The state stays
		// Aiming and is tried again next tick.
		if(distance < 0.1f) return;
		
        FInt rotationSpeed = this.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tank_VeerSpeed, m_siegeMonoBehavior.RotationSpeed);

        float angleDifference = Mathf.Abs(GenericTool.AngleSigned(direction, this.GameObject.transform.rotation * Vector3.forward, Vector3.up));
        if (angleDifference > 5)
        {
            this.GameObject.transform.rotation = Quaternion.LookRotation(direction);
        }

        Vector3 angle = m_siegeMonoBehavior.transform.rotation.eulerAngles;
        // The turret is a child, so its target yaw is the world look yaw minus the body's yaw. A
        // look yaw of 90 with a body at 60 gives a local yaw of 30.
        Vector3 target = Quaternion.LookRotation(direction).eulerAngles;
        target.y -= angle.y;


        // The % 360 keeps the difference in one turn, and a gap above 5° snaps the turret to the
        // target.
        if (Mathf.Abs( (target.y - m_siegeMonoBehavior.Turret.transform.localRotation.eulerAngles.y) % 360) > 5 )
        {
            m_siegeMonoBehavior.Turret.transform.localRotation = Quaternion.RotateTowards(m_siegeMonoBehavior.Turret.transform.localRotation, Quaternion.Euler(target), float.MaxValue);
        }


        Animations.Add(new TankPrepareShootAnimation());

        m_render.PlayFireEffect();

        m_animationState = AnimationState.Shooting;
    }

    /// <summary>
    /// Plays the hit effect at the current Target's position and has the skill item damage it. The
    /// state then returns to None, so the next Shoot can start a new cycle.
    /// </summary>
    void UpdateShooting()
    {
        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
        {
            return;
        }

        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour(string.Format("Siege ThrowBullet faction:{0}", this.Squad.m_factionsId), 0);
        }


        // This uses Target's position at this moment, not the m_targetShoot point saved when Shoot
        // was called.
        m_render.PlayHitEffect(this.Target.Position);

        skillitem.DoDamageToTarget(Target);

        m_animationState = AnimationState.None;
    }

    /// <summary>
    /// Finds a path from the current position. It returns false when dead or when no path comes
    /// back. On success the state is unchanged, and the None/Moving branch of LogicUpdate follows
    /// the path.
    /// </summary>
    public override bool SetDestination(Vector3 destination)
    {
        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
        {
            return false;
        }

        m_currentWaypoint = 0;
        this.m_waypoints = new List<Vector3>();
        // TheoryDestination keeps the point that was asked for. Destination, set below, becomes
        // the last point the pathfinder actually returned.
        this.TheoryDestination = destination;
        AstarPathWrapper.Instance.FindPath(ref this.Position, ref destination, m_waypoints);

        if (m_waypoints.Count == 0)
        {
            return false;
        }

        // With two or more points the first is dropped, so following starts at the next one. A
        // one-point path is kept, so the index-0 read stays valid.
        if (m_waypoints.Count >= 2)
        {
            m_waypoints.RemoveAt(0);
        }

        destination = m_waypoints[m_waypoints.Count - 1];
        this.Destination = destination;

        return true;
    }

    public override void Stop()
    {
        m_waypoints = null;
    }

    /// <summary>
    /// Does nothing, so this unit runs no target search of its own. Shoot works on whatever Target
    /// already holds.
    /// </summary>
    public override void FindTarget(List<Squad> squadsInRange)
    {

    }

    /// <summary>
    /// Saves where Target is now and enters Aiming. The actual turn and hit happen in later
    /// LogicUpdate ticks, and the call does nothing when there is no Target.
    /// </summary>
    public override void Shoot()
    {
        if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
        {
            return;
        }


        if (Target != null)
        {
            m_targetShoot = Target.Position;
            m_animationState = AnimationState.Aiming;
        }

    }
    /// <summary>
    /// Every state change goes through this setter, so each change can be written to the
    /// determinism log with its faction.
    /// </summary>
    AnimationState m_animationState
    {
        get { return _animationState; }
        set
        {
            _animationState = value;

            if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
            {
                LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Tank Change State To {0}, faction:{1}", _animationState.ToString(), this.Squad.m_factionsId), 0);
            }

        }
    }
    private AnimationState _animationState;

    Vector3 m_targetShoot;

    Shell.ShellPathInfos m_shellPathInfos;

    /// <summary>
    /// Not moving while dead or while the squad's WaitForMove is still above zero. Otherwise it is
    /// moving whenever a non-empty waypoint list exists.
    /// </summary>
    public override bool IsMoving()
    {
        if (IsDead || this.Squad.WaitForMove > 0.0f)
        {
            return false;
        }

        return !(m_waypoints == null || m_waypoints.Count <= 0);
    }

    /// <summary>
    /// Recoil and shell launch. It tilts the hull 5° and tweens it back over 0.1 s, pushes the
    /// turret one unit back along the shot direction and tweens it home over 0.5 s, and dips the
    /// barrel −5° for 0.2 s. It then fires a shell whose lifetime is distance / BulletSpeedMax, so
    /// 20 units at 40 gives 0.5 s.
    /// </summary>
    void ThrowBullet(){

        Vector3 direction = m_targetShoot - Position;
        direction.y = 0;
        float distance = direction.magnitude;
        direction.Normalize();

        Quaternion angle = this.GameObject.transform.rotation;
        GameObject.transform.rotation = Quaternion.Euler(5, GameObject.transform.rotation.eulerAngles.y, GameObject.transform.rotation.eulerAngles.z);
        TweenRotation.Begin(this.GameObject, 0.1f, angle);

        // direction was normalised above, so this moves the turret back exactly one world unit.
        m_siegeMonoBehavior.Turret.transform.position = m_siegeMonoBehavior.Turret.transform.position - direction;
        TweenPosition.Begin(m_siegeMonoBehavior.Turret, 0.5f, Vector3.zero);

        Quaternion turretAngle = m_siegeMonoBehavior.Turret.transform.localRotation;
        m_siegeMonoBehavior.Turret.transform.localRotation = Quaternion.Euler(-5, m_siegeMonoBehavior.Turret.transform.localRotation.eulerAngles.y, m_siegeMonoBehavior.Turret.transform.localRotation.eulerAngles.z);
        turretAngle.eulerAngles = new Vector3(0, turretAngle.eulerAngles.y, 0);
        TweenRotation.Begin(m_siegeMonoBehavior.Turret, 0.2f, turretAngle);


        Vector3 position = this.Position + new Vector3(0, m_siegeMonoBehavior.HeightShoot, 0);
        Shell shell = CorePlayManager.Instance.ShootMgr.ShootShell(position, Vector3.one, "TankBullet");
        shell.LifeTime = distance / m_siegeMonoBehavior.BulletSpeedMax;
        shell.PathInfos = m_shellPathInfos;

        shell.Initialize(this);


        // Resetting this stops movement in LogicUpdate for one second after firing. ShootTimer is
        // reloaded from the AttackRate stat.
        m_dontMoveTimer = 0;

        ShootTimer = GetBattleStats(CorePlayStatsAttributeType.AttackRate);
    }


    /// <summary>
    /// Sets the two faction colour slots on the hull, turret and optional tube. The controlled
    /// player's units put GetEnemyColor in _MyColor and GetColor in _TheirColor; other factions get
    /// the two the other way round.
    /// </summary>
    protected void SetMaterialColor()
    {
        Color myColor, enemyColor;

        if (this.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            enemyColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        else
        {
            myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            enemyColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }

        m_siegeMonoBehavior.TankModel.renderer.material.SetColor("_MyColor", myColor);
        m_siegeMonoBehavior.TankModel.renderer.material.SetColor("_TheirColor", enemyColor);

        m_siegeMonoBehavior.Turret.renderer.material.SetColor("_MyColor", myColor);
        m_siegeMonoBehavior.Turret.renderer.material.SetColor("_TheirColor", enemyColor);

        if (m_siegeMonoBehavior.Turret_Tube != null)
        {
            m_siegeMonoBehavior.Turret_Tube.renderer.material.SetColor("_MyColor", myColor);
            m_siegeMonoBehavior.Turret_Tube.renderer.material.SetColor("_TheirColor", enemyColor);
        }
    }

    /// <summary>
    /// Uses the same colour choice as SetMaterialColor, but _TheirColor's alpha is set to the
    /// remaining life fraction. At half life the alpha is 0.5.
    /// </summary>
    protected void SetPaintingPercent(float remainingLifePercent)
    {
        Color myColor, enemyColor;

        if (this.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            enemyColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        else
        {
            myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            enemyColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }


        enemyColor.a = remainingLifePercent;

        m_siegeMonoBehavior.TankModel.renderer.material.SetColor("_MyColor", myColor);
        m_siegeMonoBehavior.TankModel.renderer.material.SetColor("_TheirColor", enemyColor);

        m_siegeMonoBehavior.Turret.renderer.material.SetColor("_MyColor", myColor);
        m_siegeMonoBehavior.Turret.renderer.material.SetColor("_TheirColor", enemyColor);

        if (m_siegeMonoBehavior.Turret_Tube != null)
        {
            m_siegeMonoBehavior.Turret_Tube.renderer.material.SetColor("_MyColor", myColor);
            m_siegeMonoBehavior.Turret_Tube.renderer.material.SetColor("_TheirColor", enemyColor);
        }
    }

    /// <summary>
    /// Runs on each hit with life 0 or above. It updates paint alpha and the health bar, adds smoke
    /// at thresholds and queues a hit shake.
    /// </summary>
    protected override void InternalHit()
    {
        if (this.Life < 0)
        {
            return;
        }

        // Life as a fraction of InitialLife, used for both the paint alpha and the health bar.
        float remainingLifePercent = (float)(this.Life / InitialLife);

        SetPaintingPercent(remainingLifePercent);

        m_render.UpdateHpProgress(remainingLifePercent);

        // The else-if allows at most one new plume per hit. With InitialLife 300, a hit down to 90
        // adds only the first plume, and the second comes on the next hit.
        if (Life < InitialLife / 2 && m_damageIndex == 0)
        {
            m_damageIndex = 1;
   
            var smoke = GameObjectExtension.Instantiate("Feedbacks/Smoke", m_siegeMonoBehavior.Smoke1Offset.transform.position, Quaternion.identity);
            smoke.transform.parent = m_siegeMonoBehavior.Smoke1Offset.transform;
        }
        else if (Life < InitialLife / 3 && m_damageIndex == 1)
        {
            m_damageIndex = 2;
           
            var smoke = GameObjectExtension.Instantiate("Feedbacks/Smoke", m_siegeMonoBehavior.Smoke2Offset.transform.position, Quaternion.identity);
            smoke.transform.localScale *= 0.85f;
            smoke.transform.parent = m_siegeMonoBehavior.Smoke2Offset.transform;
        }

        Animations.Add(new UnitAnimationHit("Hit", GameObject));
    }

    /// <summary>
    /// The base kill runs first, then the render is killed and the state is set to Death. Sounds
    /// switch to the death cue. DeadAnimation then removes the unit from its squad and hides the
    /// object.
    /// </summary>
    protected override void InternalKill()
    {
        base.InternalKill();

        m_render.Kill();
        this.Squad.ComputeCenterOfMass();

        m_animationState = AnimationState.Death;

		AudioController.Stop("skill_tank_moving");
		AudioController.Stop("Fol_Veh_Tank0"+ m_siegeMonoBehavior.TankLevel +"_Run_Lp");
		AudioController.Stop("Fol_Veh_Tank0"+ m_siegeMonoBehavior.TankLevel +"_Static_Lp");
		AudioController.Play("Fol_Veh_Tank0"+ m_siegeMonoBehavior.TankLevel +"_Death");

        this.ResetColorVehicle();

        DeadAnimation();
        AudioController.Play("skill_tank_disappear");
    }

    private void DeadAnimation()
    {
        // The center of mass is computed again before the unit is removed from the squad.
        this.Squad.ComputeCenterOfMass();
        this.Squad.Remove(this);

        // The death particle comes from the pool at the origin and is then moved to the engine's
        // world position. The render is unregistered before the GameObject is deactivated.
        var particleObj = PoolManager.Spawn("ef_tankepvp_siwang", Vector3.zero, Quaternion.Euler(Vector3.zero));
        particleObj.transform.localPosition = m_siegeMonoBehavior.transform.position;
        CorePlayManager.Instance.UnitRenderMgr.RemoveBattleRender(m_render);
        m_siegeMonoBehavior.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the transform, logical position and both destinations on one point, so the unit starts
    /// with nothing to walk to. It also fetches the MonoBehaviour, so it can run before Initialize.
    /// </summary>
    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        this.Position = position;
        this.Destination = position;
        this.TheoryDestination = position;
        this.m_siegeMonoBehavior = GameObject.GetComponent<SiegeEngineMonoBehavior>();
    }

}
