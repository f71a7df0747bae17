/*
 * Runs a computer-controlled tank boss as a per-tick state machine over AnimationState.
 * SetDestination turns a navmesh path into waypoints and enters PrepareMoving. UpdatePrepareMoving
 * turns the hull toward the first waypoint, then switches to Moving. LogicUpdate then follows the
 * waypoints whenever there is no target. FindTarget picks the nearest reachable enemy in range.
 * Shoot passes it to the current shoot handler, which LogicUpdate ticks in Shooting until it
 * reports completion. InternalKill sets Death. The next tick starts the death animation, and the
 * boss leaves its squad once that animation is gone.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class Boss : Unit
{
    /// <summary>
    /// Death lasts exactly one LogicUpdate tick before becoming Dead. None and Moving both fall
    /// through to the movement branch of LogicUpdate.
    /// </summary>
    public enum AnimationState
    {
        None          = 0,
        PrepareMoving = 1,
        Moving        = 2,
        Shooting      = 3,
        Death         = 4,
        Dead          = 5
    }

    /// <summary>
    /// Asks SoldiersManager for a computer-team squad with a leader at the spawn point. It disables
    /// squad shooting and makes the first unit defend the spawn position.
    /// </summary>
    public static Squad Create(int factionsId, GameObject spawnPoint)
    {
        var squad = SoldiersManager.Instance.CreateASquadOfVer2(4000,
                                                                factionsId,
                                                                UnitTeamType.Computer,
                                                                spawnPoint.transform.position,
                                                                alternativeIndex: 0,
                                                                addLeader: true,
                                                                nameLeader: string.Empty);

        squad.DisableShoot            = true;
        squad.FirstUnit.AreaToDefend = spawnPoint.transform.position;

        return squad;
    }

    /// <summary>
    /// Fixed values override the base unit. HasDestination always reports false for the boss.
    /// </summary>
    public  override float  Spacing          { get { return 2f; } }
    public  override float  Radius           { get { return 8f; } }
    public  override bool   HasDestination   { get { return false; } }

    /// <summary>
    /// The BossMonoBehavior must be fetched before SetMaterialColor and CylinderSize, since both
    /// read it. Every MonoBehaviour on the object that implements IShootBehavior supplies a
    /// handler, which is initialized with this unit and registered under its Name.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();

        Animations = new List<UnitAnimation>();

        m_bossMonoBehavior = GameObject.GetComponent<BossMonoBehavior>();

        Animations.Add(new TankVibration(sizeMax: 0.1f));

        SetMaterialColor();

        CylinderSize = (FInt)m_bossMonoBehavior.CylinderSize;

        foreach (var behavior in GameObject.GetComponents<MonoBehaviour>())
        {
            if (behavior is IShootBehavior)
            {
                var shootHandler = ((IShootBehavior)behavior).GetHandler();
                shootHandler.Initialize(this, m_bossMonoBehavior);
                m_shootHandlers.Add(shootHandler.Name, shootHandler);
            }
        }
    }

    /// <summary>
    /// Only the path is cleared and the state is kept. If the boss was in PrepareMoving,
    /// UpdatePrepareMoving then returns early every tick until a new SetDestination.
    /// </summary>
    public override void Stop()
    {
        m_waypoints = null;
    }

    public override string GetCurrentState()
    {
        return m_animationState.ToString();
    }

    public override void RenderUpdate()
    {
        base.RenderUpdate();
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        // FindTarget resets this timer to 0 whenever it finds a target. Movement below needs at
        // least one second without a target.
        m_dontMoveTimer += dt;

        // Queues the death animation, drops the vibration, stops the squad AI and moves on to
        // Dead, so this block runs once.
        if (m_animationState == AnimationState.Death)
        {
            Animations.Add(new BossDeath(1f));
            Animations.Remove(GetAnimation<TankVibration>());

            if(Squad.AITree != null)
            {
                Squad.AITree.Stop();
            }
            m_animationState = AnimationState.Dead;
        }
        else if (m_animationState == AnimationState.Dead)
        {
            // Waits until GetAnimation finds no BossDeath. It then leaves an AvoidCylinder at
            // ground level and removes the boss from its squad.
            if (GetAnimation<BossDeath>() == null)
            {
                GameObjectExtension.Instantiate("AvoidCylinder",
                                                new Vector3(Position.x, 0, Position.z),
                                                Quaternion.identity);
                Squad.Remove(this);
            }
        }
        else if (m_animationState == AnimationState.Shooting)
        {
            if (m_currentShootHandler != null)
            {
                // The handler returns true when its shot sequence is over, which puts the boss
                // back in None. Without a handler the boss leaves Shooting at once.
                bool animationIsFinished = m_currentShootHandler.Update(dt);

                if (animationIsFinished)
                {
                    m_animationState = AnimationState.None;
                }
            }
            else
            {
                m_animationState = AnimationState.None;
            }
        }
        else if (m_animationState == AnimationState.PrepareMoving)
        {
            UpdatePrepareMoving(dt);
        }

        
        else if (!IsDead && !stopMove)
        {
            if (Target == null)
            {
                if (m_waypoints != null && m_currentWaypoint < m_waypoints.Length)
                {
                    var waypoint = m_waypoints[m_currentWaypoint];

                    var direction = waypoint - Position;
                    direction.y = 0.0f;

                    // The turret's local yaw drifts back toward straight ahead at RotationSpeed
                    // degrees per second. eulerAngles.y lies in 0 to 360, so a yaw of -2 reads as
                    // 358 and also triggers this.
                    if (Mathf.Abs(m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.y) > 5.0f)
                    {
                        m_bossMonoBehavior.Turret.transform.localRotation = Quaternion.RotateTowards(m_bossMonoBehavior.Turret.transform.localRotation,
                                                                                                     Quaternion.identity,
                                                                                                     dt * m_bossMonoBehavior.RotationSpeed);
                    }
                }

                // Movement requires no target, a path, at least one second since a target was last
                // found, and no start-move animation still playing.
                if (Target == null &&
                    m_waypoints != null &&
                    m_dontMoveTimer >= 1f &&
                    GetAnimation<BossPrepareMoveAnimation>() == null)
                {
                    if (m_currentWaypoint >= m_waypoints.Length)
                    {
                        m_waypoints = null;
                        return;
                    }

                    UpdateMovingAnimation();

                    var waypoint = m_waypoints[m_currentWaypoint];
                    var direction = waypoint - Position;
                    direction.y = 0.0f;

                    if (Mathf.Abs(m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.y) > 5.0f)
                    {
                        m_bossMonoBehavior.Turret.transform.localRotation = Quaternion.RotateTowards(m_bossMonoBehavior.Turret.transform.localRotation,
                                                                                                     Quaternion.identity,
                                                                                                     dt * m_bossMonoBehavior.RotationSpeed);
                    }

                    // The hull turns in place until its forward is within 5 degrees of the
                    // waypoint direction. Only then does it translate, so it never drives while
                    // turning.
                    bool bRotate = Mathf.Abs(GenericTool.AngleSigned(direction,
                                                                     GameObject.transform.rotation * Vector3.forward,
                                                                     Vector3.up)) > 5.0f;
                    if(bRotate)
                    {
                        GameObject.transform.rotation = Quaternion.RotateTowards(GameObject.transform.rotation,
                                                                                 Quaternion.LookRotation(direction),
                                                                                 dt * m_bossMonoBehavior.RotationSpeed);


                        
                    }
                    else
                    {
                        float distance = direction.magnitude;
                        // Happens once per path, because m_isSlowing is reset by SetDestination.
                        // The turret tilts 10 degrees on a curve that peaks at 30% of the tween
                        // and returns to 0, so the tilt springs back.
                        if (distance < 5.0f && !m_isSlowing)
                        {
                            Animations.Add(new BossEndMoveAnimation());

                            var rotation = Quaternion.Euler(10,
                                                            m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.y,
                                                            m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.z);
                            var rotTween = TweenRotation.Begin(m_bossMonoBehavior.Turret, 0.3f, rotation);
                            rotTween.animationCurve.RemoveKey(1);
                            rotTween.animationCurve.AddKey(0.3f, 1f);
                            rotTween.animationCurve.AddKey(1, 0);
                            m_isSlowing = true;
                        }

                        // Slows down near the waypoint. With MoveSpeed 10 and distance 3, min(10,
                        // 6) gives 6. At distance 1 the value would be 2, but it is raised to
                        // SpeedSlow if that is larger.
                        float speed = Mathf.Max(m_bossMonoBehavior.SpeedSlow,
                                                Mathf.Min(GetBattleStats(CorePlayStatsAttributeType.MoveSpeed), distance * 2.0f));


                        
                        // The slowdown applies only toward the final waypoint. Intermediate
                        // waypoints are passed at full MoveSpeed.
                        if (m_currentWaypoint != m_waypoints.Length - 1)
                        {
                            speed = GetBattleStats(CorePlayStatsAttributeType.MoveSpeed);
                        }

                        float dtSpeed = speed * dt;

                        // Compares squared planar distance with the squared step. With speed 6 and
                        // dt 0.1 the step is 0.6. At distance 3 the ratio is 0.2, so the boss
                        // moves 0.6 along direction. Otherwise it snaps onto the waypoint.
                        if (GenericTool.GetDistanceWithoutYSq(waypoint, Position) > dtSpeed * dtSpeed)
                        {
                            float ratioDirection = dtSpeed / distance;
                            Position = new Vector3(Position.x + ratioDirection * direction.x,
                                                   0.0f,
                                                   Position.z + ratioDirection * direction.z);
                        }
                        else
                        {
                            Position = new Vector3(waypoint.x, 0.0f, waypoint.z);

                            m_currentWaypoint++;

                            // At the end of the path it swaps the run loop for the stop sound and
                            // the static loop. Sound names are built from TankLevel.
                            if (m_currentWaypoint >= m_waypoints.Length)
                            {
                                m_waypoints = null;

                                AudioController.Stop("Fol_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Run_Lp");
                                AudioController.Play("Fol_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Run_Stop");
                                AudioController.Play("Fol_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Static_Lp");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scrolls the tracks texture vertically by 10 units per second of Time.deltaTime, not the
    /// logic dt.
    /// </summary>
    private void UpdateMovingAnimation()
    {
        var offset = m_bossMonoBehavior.Tracks.renderer.material.GetTextureOffset("_MainTex");
        m_bossMonoBehavior.Tracks.renderer.material.SetTextureOffset("_MainTex", offset + new Vector2(0, Time.deltaTime * 10));
    }

    /// <summary>
    /// Straightens the turret and turns the hull toward the current waypoint, which is index 0
    /// after SetDestination. Within 5 degrees it leaves a track mark, starts
    /// BossPrepareMoveAnimation and enters Moving. LogicUpdate waits for that animation to finish
    /// before translating.
    /// </summary>
    private void UpdatePrepareMoving(float dt)
    {
        if (m_waypoints == null)
            return;

        if (m_animationState == AnimationState.Dead ||
            m_animationState == AnimationState.Death)
            return;

        var waypoint = m_waypoints[m_currentWaypoint];
        var direction = waypoint - Position;
        direction.y = 0.0f;

        if (Mathf.Abs(m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.y) > 5.0f)
        {
            m_bossMonoBehavior.Turret.transform.localRotation = Quaternion.RotateTowards(m_bossMonoBehavior.Turret.transform.localRotation,
                                                                                         Quaternion.identity,
                                                                                         dt * m_bossMonoBehavior.RotationSpeed);
        }


        bool bRotate = Mathf.Abs(GenericTool.AngleSigned(direction,
                                                         GameObject.transform.rotation * Vector3.forward,
                                                         Vector3.up)) > 5.0f;
        if (bRotate)
        {
            GameObject.transform.rotation = Quaternion.RotateTowards(GameObject.transform.rotation,
                                                                     Quaternion.LookRotation(direction),
                                                                     dt * m_bossMonoBehavior.RotationSpeed);
        }
        else
        {
            GameObjectExtension.Instantiate("Feedbacks/Track",
                                            Position + new Vector3(0, 0.1f, 0),
                                            Quaternion.Euler(90, GameObject.transform.rotation.eulerAngles.y - 90, 0));
            Animations.Add(new BossPrepareMoveAnimation());
            m_animationState = AnimationState.Moving;

            // Tilts the turret -10 degrees, the opposite of the stopping tilt, using the same
            // spring-back curve. Then it swaps the static sound loop for the run loop.
            var rotation = Quaternion.Euler(-10,
                                            m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.y,
                                            m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.z);
            var rotTween = TweenRotation.Begin(m_bossMonoBehavior.Turret, 0.3f, rotation);
            rotTween.animationCurve.RemoveKey(1);
            rotTween.animationCurve.AddKey(0.3f, 1f);
            rotTween.animationCurve.AddKey(1, 0);

            AudioController.Play("Fol_Veh_TankGen_Run_Start_Rnd");
            AudioController.Play("Fol_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Run_Lp");
            AudioController.Stop("Fol_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Static_Lp");
        }
    }

	/// <summary>
	/// Refused while dying or dead. Otherwise it always resets the waypoint index and enters
	/// PrepareMoving, even when no path is found. In that case UpdatePrepareMoving sees null
	/// waypoints and the boss stays put.
	/// </summary>
	public override bool SetDestination(Vector3 destination)
	{
        if (m_animationState == AnimationState.Dead ||
            m_animationState == AnimationState.Death)
        {
            return false;
        }

	    m_currentWaypoint = 0;

        bool bCalc = NavPathWrapper.CalculatePath(Position, destination, SoldiersManager.NavmeshPassableMask);

	    // TheoryDestination keeps the requested point. Destination becomes the end of the computed
	    // path.
	    TheoryDestination = destination;

	    if (bCalc)
	    {
	        var corners = NavPathWrapper.corners;
            // The first corner is dropped as the start point. For corners [A, B, C] the waypoints
            // are [B, C] and Destination is C. Fewer than two corners count as no path and return
            // false.
            if(corners.Length >= 2)
            { 
                m_waypoints = new Vector3[corners.Length - 1];
                Array.Copy(corners, 1, m_waypoints, 0, corners.Length - 1);
                destination = m_waypoints[m_waypoints.Length - 1];
            }
            else
            {
                m_waypoints = null;
                bCalc = false;
            }

        }
        else
	    {
	        m_waypoints = null;
        }

	    Destination = destination;
        m_animationState = AnimationState.PrepareMoving;
        m_isSlowing = false;
		return bCalc;
	}
	
    /// <summary>
    /// Throttled by m_timeNextTargetCheck. A current target is kept while it is alive or a leader,
    /// and while it stays within AttackRange. The squared planar distance is compared with the
    /// squared range.
    /// </summary>
    public override void FindTarget(List<Squad> squadsInRange)
    {
        if(m_timeNextTargetCheck > Time.time)
        {
            return;
        }

        Vector3 diff;
        if (Target != null && 
            (Target.IsLeader || !Target.IsDead)) // Verifying whether the target is still good to shoot
        {
            diff = Target.Position - Position;
            diff.y = 0;

            var sqRange = GetBattleStats(CorePlayStatsAttributeType.AttackRange);
            if (diff.sqrMagnitude < (sqRange * sqRange)) // Verifying whether the target is still in attack range
            {
                return;
            }
        }

        // The shared buffer is refilled from every squad in range. The nearest non-null unit
        // inside AttackRange becomes the target.
        m_unitsToShoot.Clear();
        for (int i = 0; i < squadsInRange.Count; i++)
        {
            m_unitsToShoot.AddRange(squadsInRange[i].Units);
        }

        // Choose a target for default
        Target = null;
        var enemyDirection = Vector3.zero;
        float minDist = float.MaxValue;
        for (int i = 0; i < m_unitsToShoot.Count; i++)
        {
            var unit = m_unitsToShoot[i];
            if (unit == null)
            {
                continue;
            }

            var position = unit.Position;

            diff = position - Position;
            diff.y = 0;
            float sqr = diff.sqrMagnitude;

            var sqRange = GetBattleStats(CorePlayStatsAttributeType.AttackRange);
            if ((sqr < (sqRange * sqRange)) && (sqr < minDist))
            {
                minDist = sqr;
                enemyDirection = diff;
                Target = unit;
            }
        }

        // A normal search repeats after 0.1 s.
        m_timeNextTargetCheck = Time.time + 0.1f;

        if (Target != null)
        {
            Ray ray = new Ray(Position, enemyDirection);
            // If anything on the "Not Walkable" layer lies between the boss and the chosen unit,
            // the target is dropped. The next search then waits 0.3 s.
            if (Physics.Raycast(ray, Mathf.Sqrt(minDist), 1<<LayerMask.NameToLayer("Not Walkable")))
            {
                Target = null;
                m_timeNextTargetCheck = Time.time + 0.3f;
            }
        }

        if (Target != null)
        {
            // A visible target halts waypoint following for at least one second, through the timer
            // check in LogicUpdate.
            m_dontMoveTimer = 0;
        }
    }

    /// <summary>
    /// Writes the player colour to "_MyColor" and the controlled faction's enemy colour to
    /// "_TheirColor" on hull and turret. The tube is painted only if present.
    /// </summary>
    protected void SetMaterialColor()
    {
        m_bossMonoBehavior.TankModel.renderer.material.SetColor("_MyColor", DataCenter.Instance.player.color);
        m_bossMonoBehavior.TankModel.renderer.material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));

        //tube
        m_bossMonoBehavior.Turret.renderer.material.SetColor("_MyColor", DataCenter.Instance.player.color);
        m_bossMonoBehavior.Turret.renderer.material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));

        if(m_bossMonoBehavior.Turret_Tube != null)
        {
            m_bossMonoBehavior.Turret_Tube.renderer.material.SetColor("_MyColor", DataCenter.Instance.player.color);
            m_bossMonoBehavior.Turret_Tube.renderer.material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
        }
    }

    /// <summary>
    /// Like SetMaterialColor, but "_TheirColor" uses GameTools.EnemyColor with alpha set to the
    /// remaining life fraction. For example, 0.4 at 40% life.
    /// </summary>
    protected void SetPaintingPercent(float remainingLifePercent)
    {
        // hull
        var ownColor = DataCenter.Instance.player.color;

        var colorEnemyHealth = GameTools.EnemyColor;
        colorEnemyHealth.a = remainingLifePercent;

        m_bossMonoBehavior.TankModel.renderer.material.SetColor("_MyColor", ownColor);
        m_bossMonoBehavior.TankModel.renderer.material.SetColor("_TheirColor", colorEnemyHealth);

        //tube
        m_bossMonoBehavior.Turret.renderer.material.SetColor("_MyColor", ownColor);
        m_bossMonoBehavior.Turret.renderer.material.SetColor("_TheirColor", colorEnemyHealth);

        if (m_bossMonoBehavior.Turret_Tube != null)
        {
            m_bossMonoBehavior.Turret_Tube.renderer.material.SetColor("_MyColor", ownColor);
            m_bossMonoBehavior.Turret_Tube.renderer.material.SetColor("_TheirColor", colorEnemyHealth);
        }
    }

    /// <summary>
    /// Needs both a target and a current shoot handler. Target is cleared after the hand-off, so
    /// FindTarget must choose again for the next shot.
    /// </summary>
    public override void Shoot()
    {
        if(m_animationState == AnimationState.Dead ||
           m_animationState == AnimationState.Death )
        {
            return;
        }

        if (Target != null && m_currentShootHandler != null)
        {
            m_currentShootHandler.ShootTarget = Target;
            m_animationState = AnimationState.Shooting;

            AudioController.Play("Fol_Veh_TankGen_Turret_Lp");

            Target = null;
        }
    }

    /// <summary>
    /// Sets Death for LogicUpdate to process on the next tick. It also silences both tank loops,
    /// plays the death sound and resets the vehicle colour.
    /// </summary>
    protected override void InternalKill()
    {
        base.InternalKill();

        Squad.ComputeCenterOfMass();

        m_animationState = AnimationState.Death;
        AudioController.Stop("Fol_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Static_Lp");
        AudioController.Stop("Fol_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Run_Lp");
        AudioController.Play("Fol_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Death");

        ResetColorVehicle();
    }

    protected override void InternalHit()
    {
        if (Life < 0)
        {
            return;
        }

        // For example, Life 300 of InitialLife 1000 gives 0.3 for the paint alpha.
        float healthAmount = (Life/InitialLife).FloatValue;
        SetPaintingPercent(healthAmount);

        // m_damageIndex makes each smoke spawn once. Because of the else-if, the second smoke is
        // checked only on a later hit. With InitialLife 900, a hit to 250 spawns only the first
        // smoke, and the next hit spawns the second.
        if (Life < InitialLife/2)
        {
            if (m_damageIndex == 0)
            {
                m_damageIndex = 1;
                var smokeObject = GameObjectExtension.Instantiate("Feedbacks/Smoke", m_bossMonoBehavior.Smoke1Offset.transform.position, Quaternion.identity);
                smokeObject.transform.parent = m_bossMonoBehavior.Smoke1Offset.transform;
            }

            else if (Life < InitialLife/3)
            {
                if (m_damageIndex == 1)
                {
                    m_damageIndex = 2;
                    var smokeObject2 = GameObjectExtension.Instantiate("Feedbacks/Smoke", m_bossMonoBehavior.Smoke2Offset.transform.position, Quaternion.identity);
                    smokeObject2.transform.localScale *= 0.85f;
                    smokeObject2.transform.parent = m_bossMonoBehavior.Smoke2Offset.transform;
                }
            }
        }

        // Starts a hit animation only if none is already playing.
        if (GetAnimation<UnitAnimationHit>() == null)
        {
            Animations.Add(new UnitAnimationHit("Hit", GameObject));
        }
    }

    /// <summary>
    /// Places the object and aligns the logical position, Destination and TheoryDestination on the
    /// same point. It also fetches the BossMonoBehavior.
    /// </summary>
    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        Position = position;
        Destination = position;
        TheoryDestination = position;
        m_bossMonoBehavior = GameObject.GetComponent<BossMonoBehavior>();
    }

    private Vector3[] m_cache_PathComplete;

    /// <summary>
    /// The scene-side component that supplies turret, tracks, models, smoke anchors, speeds and
    /// TankLevel.
    /// </summary>
    private BossMonoBehavior m_bossMonoBehavior;

    private AnimationState m_animationState = AnimationState.None;

    /// <summary>
    /// Remaining path corners, excluding the start point. A null value means no path to follow.
    /// </summary>
    private Vector3[] m_waypoints;
    private int m_currentWaypoint;

    private Shell.ShellPathInfos m_shellPathInfos;

    /// <summary>
    /// Seconds since FindTarget last found a target. Movement waits for at least 1.
    /// </summary>
    public float m_dontMoveTimer;

    /// <summary>
    /// Set when the final approach begins, so the end-move animation and tilt fire once per path.
    /// </summary>
    private bool m_isSlowing;

    /// <summary>
    /// Reused between searches and cleared each time to avoid reallocating.
    /// </summary>
    readonly List<Unit> m_unitsToShoot = new List<Unit>();

    /// <summary>
    /// Smoke stage: 0 none, 1 after dropping below half life, 2 after dropping below a third.
    /// </summary>
    private int m_damageIndex;

    /// <summary>
    /// Time.time value before which FindTarget returns immediately.
    /// </summary>
    private float m_timeNextTargetCheck;
}
