/*
 * Runs a tank unit that callers steer through SetDestination, FindTarget and Shoot, while
 * LogicUpdate advances a per-tick state machine over AnimationState. Before driving, the hull and
 * turret turn toward a path waypoint. Before firing a single shell along a Bezier arc, the turret
 * swings onto a fixed target point. A death sequence leaves a turret wreck behind. Hull and turret
 * headings are kept as horizontal direction vectors, which RenderStateUpdate hands to
 * ApocalypseRender as rotations. Each time health falls to the next fraction in the behaviour's
 * lifePersents array, BombSavagely takes over with a Bombing sub-state that fires eight shells in
 * a ring after a warning delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using cs;
using dataconfig;
using Vectrosity;

public class Apocalypse : Unit
{
	/// <summary>
	/// Phases dispatched by LogicUpdate. None and Moving both fall through to UpdateMoving. Death
	/// lasts one tick and hands over to Dead, which waits for the death animation before removing
	/// the unit.
	/// </summary>
	public enum AnimationState
	{
		None,
		PrepareMoving,
		Moving,
		Aiming,
		Shooting,
		Death,
		Dead,
		Bombing,
	}
	
	/// <summary>
	/// Sub-phases of a bombing run, stepped by UpdateBombSavagely. Ready and Aiming each last one
	/// tick. Shooting waits out the warning time.
	/// </summary>
	public enum BombingState
	{
		None,
		Ready,
		Aiming,
		Shooting,
	}
	
	/// <summary>
	/// Ceiling, in degrees per second, for the spin speed that BombingRotation builds up during a
	/// bombing run.
	/// </summary>
	private const float MaxRotSpeed = 5000;
	
	private ApocalypseRender m_render;
	private ApocalypseMonoBehavior m_apocalypseMonoBehavior;
	
	/// <summary>
	/// Horizontal direction vectors, not rotations; RenderStateUpdate converts them with
	/// LookRotation. They start facing (-1,0,-1), and every turn applied to them is about the Y
	/// axis, so y stays 0.
	/// </summary>
	private UnityEngine.Vector3 m_turretRotation = new UnityEngine.Vector3(-1, 0, -1);
	private UnityEngine.Vector3 m_tankRotation = new UnityEngine.Vector3(-1, 0, -1);
	private AnimationState m_animationState = AnimationState.None;
	
	/// <summary>
	/// Index of the waypoint being driven to. m_waypoints is null whenever there is no path, and
	/// HasDestination and IsMoving read that null as idle.
	/// </summary>
	private int m_currentWaypoint;
	private UnityEngine.Vector3[] m_waypoints;
	
	/// <summary>
	/// Target position captured by Shoot at the moment it is called. The shell is aimed here even
	/// if the target later moves.
	/// </summary>
	private UnityEngine.Vector3 m_targetShoot;
	/// <summary>
	/// Bezier control points built in UpdateAiming and handed to the shell in ThrowBullet.
	/// </summary>
	private Shell.ShellPathInfos m_shellPathInfos;
	/// <summary>
	/// Set once the final approach has started its slow-down animation, so that animation plays
	/// only once per SetDestination.
	/// </summary>
	private bool m_isSlowing = false;
	
	/// <summary>
	/// Seconds since the last target pick, shot or bombing run. UpdateMoving drives only once this
	/// reaches 1 second.
	/// </summary>
	private float m_dontMoveTimer = 0f;
	/// <summary>
	/// Smoke stage already shown by InternalHit: 0 is none, 1 is the first smoke, 2 is both.
	/// </summary>
	private int m_damageIndex = 0;
	
	private bool m_hasMoved = false;
	
	/// <summary>
	/// Looks up the corps config for the type and level. It logs and returns null if there is no
	/// config; otherwise it builds a computer-team squad from the config's unitId at the given
	/// position.
	/// </summary>
	public static Squad Create(int factionsId, UnityEngine.Vector3 position, int type, int level)
	{
		corpsConfig config = ResBinData.Instance.GetCorpsConfig(type, level);
		if (config == null)
		{
			Logger.LogError(string.Format("defense {0},level {1} create error!!!", (EnmCorpsType)type, level));
			return null;
		}
		Squad soldiersSquad = SoldiersManager.Instance.CreateASquadOfVer2(config.unitId, factionsId, UnitTeamType.Computer, 
		                                                                  position, null, 0, true, string.Empty, false, false, true);
		return soldiersSquad;
	}
	
	public override float Spacing
	{
		get
		{
			return 2;
		}
	}
	
	public override float Radius
	{
		get
		{
			return 3;
		}
	}
	
	/// <summary>
	/// True only while a waypoint array exists. UpdateMoving and Stop clear the array, which makes
	/// this false.
	/// </summary>
	public override bool HasDestination
	{
		get
		{
			return m_waypoints != null;
		}
	}
	
	/// <summary>
	/// Builds the renderer at the current position with the squad's faction, then seeds its
	/// rotations from the starting heading vectors so the first frame already faces (-1,0,-1).
	/// </summary>
	private void InitRender(ApocalypseMonoBehavior obj)
	{
		m_render = new ApocalypseRender(obj, Position, Squad.FactionsId);
		
		m_render.LogicTankRotation.Value = UnityEngine.Quaternion.LookRotation(m_tankRotation);
		m_render.LogicTurretRotation.Value = UnityEngine.Quaternion.LookRotation(m_turretRotation);
	}
	
	public override void Initialize()
	{
		// The behaviour component must be fetched before InitRender, because the renderer and
		// almost every update method read tuning values from it.
		m_apocalypseMonoBehavior = GameObject.GetComponent<ApocalypseMonoBehavior>();
		CylinderSize = FInt.Create(4.0);
		InitRender(m_apocalypseMonoBehavior);
		m_render.SetPaintingPercent(1f);
		
		// Idle vibration runs for the unit's whole life; the Death branch of LogicUpdate removes
		// it.
		m_render.Animations.Add(new ApocalypseVibration(0.1f, 1.0f));
		
		// The squad's generic shooting is turned off because this unit fires through its own
		// Shoot/UpdateAiming/ThrowBullet path.
		Squad.DisableShoot = true;
		Squad.AddAI(PartBattleUnitInfo.UnitInfo.AIName, 0.2f);
		
		m_render.InitHpProgress(this.PartBattleUnitInfo.UnitInfoId, Life.IntValue);
	}

	public override void InitializePosition(UnityEngine.Vector3 position)
	{
		// Destination, TheoryDestination and AreaToDefend all start at the spawn point, so the
		// unit begins with nowhere to go and guards where it stands.
		GameObject.transform.position = position;
		Position = position;
		Destination = Position;
		TheoryDestination = Position;
		AreaToDefend = Position;
	}
	
	/// <summary>
	/// Countdown timers in seconds. LogicUpdate lowers all of them every tick, so they go negative
	/// when idle, and they are only ever compared against 0.
	/// </summary>
	private float CurTankPrepareMoveAniTime = 0;
	private float CurTankEndMoveAniTime = 0;
	private float CurTankPreparShootAniTime = 0;
	private float CurTankDeathAniTime = 0;
	
	/// <summary>
	/// One simulation tick. Every timer is advanced first, then exactly one phase handler runs for
	/// the current state, and finally BombSavagely checks whether a health threshold should start a
	/// bombing run. Because that check comes last, a run it starts takes effect on the next tick.
	/// The stopMove flag is not read here.
	/// </summary>
	public override void LogicUpdate(bool stopMove, float dt)
	{
		CurTankPrepareMoveAniTime -= dt;
		CurTankEndMoveAniTime -= dt;
		CurTankPreparShootAniTime -= dt;
		CurTankDeathAniTime -= dt;
		
		m_dontMoveTimer += dt;
		
		// Death is entered from InternalKill. The death animation starts, the AI tree is stopped
		// so it stops issuing orders, and the 2-second timer begins.
		if (m_animationState == AnimationState.Death)
		{
			CurTankDeathAniTime = 2.0f;
			m_render.Animations.Add(new ApocalypseDeath(1.0f));
			m_render.Animations.Remove(m_render.GetAnimation<ApocalypseVibration>());
			Squad.AITree.Stop();
			m_animationState = AnimationState.Dead;
		}
		else if (m_animationState == AnimationState.Dead)
		{
			// Once the 2 seconds have run out, a turret wreck prefab matching TankLevel replaces
			// the tank and takes the behaviour's DeadDamage. Its shader colours are set from the
			// controlled player's faction colour and that faction's enemy colour, made fully
			// transparent. An AvoidCylinder is dropped at ground level, and then the unit leaves
			// its squad.
			if (CurTankDeathAniTime <= 0)
			{
				GameObject gobj = GameObjectExtension.Instantiate("Feedbacks/ApocalypseTurret" + m_apocalypseMonoBehavior.TankLevel, 
				                                                  m_apocalypseMonoBehavior.transform.position, m_apocalypseMonoBehavior.transform.rotation);
				gobj.GetComponentInChildren<TankTurret>().Initial(this, m_apocalypseMonoBehavior.DeadDamage);

				UnityEngine.Color color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
				color.a = 0;
				
				gobj.transform.GetChild(0).renderer.material.SetColor("_MyColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
				gobj.transform.GetChild(0).renderer.material.SetColor("_TheirColor", color);
				
				GameObjectExtension.Instantiate("AvoidCylinder", new UnityEngine.Vector3(Position.x, 0, Position.z), UnityEngine.Quaternion.identity);
				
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
		else if (m_animationState == AnimationState.Bombing)
		{
			UpdateBombSavagely(dt);
		}
		else
		{
			// Reached for both None and Moving, so an idle tank that is given waypoints resumes
			// driving without passing through PrepareMoving.
			UpdateMoving(dt);
		}
		
		BombSavagely();
	}
	
	/// <summary>
	/// Drives toward the current waypoint. Each tick it turns both turret and hull toward it by at
	/// most rotation speed × dt degrees. It translates only after one second without combat and
	/// once both headings are within 5 degrees. Holding a Target freezes movement entirely, and the
	/// prepare-move animation must finish first.
	/// </summary>
	private void UpdateMoving(float dt)
	{
		if (m_waypoints == null)
		{
			return;
		}
		
		if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death || m_animationState == AnimationState.Bombing)
		{
			return;
		}
		
		if (Target != null)
		{
			return;
		}
		
		// The path was used up without being cleared, so it is dropped here; HasDestination then
		// becomes false.
		if (m_currentWaypoint >= m_waypoints.Length)
		{
			m_waypoints = null;
			return;
		}
		
		if (CurTankPrepareMoveAniTime > 0)
		{
			return;
		}
		m_render.UpdateMovingAnimation();
		
		float vehiceRotSpeed = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tank_VeerSpeed, 
		                                                  (FInt)m_apocalypseMonoBehavior.RotationSpeed).FloatValue;
		
		UnityEngine.Vector3 waypoint = m_waypoints[m_currentWaypoint];
		UnityEngine.Vector3 dir = waypoint - Position;
		dir.y = 0;
		
		// Clamped turn: rotate by the full signed angle if it fits in this tick's step, otherwise
		// by one step in its direction. For example, with 90°/s at dt 0.02 the step is 1.8°, so a
		// 40° gap closes over about 23 ticks.
		float angle = GenericTool.AngleSigned(m_turretRotation, dir, UnityEngine.Vector3.up);
		float step = vehiceRotSpeed * dt;
		
		float targetAngle = 0;
		if (UnityEngine.Mathf.Abs(angle) > step)
		{
			targetAngle = step * UnityEngine.Mathf.Sign(angle);
		}
		else
		{
			targetAngle = angle;
		}
		
		m_turretRotation = UnityEngine.Quaternion.AngleAxis(targetAngle, UnityEngine.Vector3.up) * m_turretRotation;
		angle = GenericTool.AngleSigned(m_tankRotation, dir, UnityEngine.Vector3.up);
		
		if (UnityEngine.Mathf.Abs(angle) > step)
		{
			targetAngle = step * UnityEngine.Mathf.Sign(angle);
		}
		else
		{
			targetAngle = angle;
		}
		
		m_tankRotation = UnityEngine.Quaternion.AngleAxis(targetAngle, UnityEngine.Vector3.up) * m_tankRotation;
		
		if (m_dontMoveTimer >= 1.0f && 
		    UnityEngine.Mathf.Abs(GenericTool.AngleSigned(dir, m_turretRotation, UnityEngine.Vector3.up)) <= 5.0f && 
		    UnityEngine.Mathf.Abs(GenericTool.AngleSigned(dir, m_tankRotation, UnityEngine.Vector3.up)) <= 5.0f)
		{
			float distance = dir.magnitude;

			// First time within 5 units: play the stop animation and tween the turret to a 10°
			// pitch and back. The curve keys make the tween rise to full by 0.3 and return to 0 at
			// 1.
			if (distance < 5.0f && !m_isSlowing)
			{
				m_render.Animations.Add(new ApocalypseEndMoveAnimation());
				CurTankEndMoveAniTime = 0.7f;
				
				UnityEngine.Quaternion turretRotation = Quaternion.Euler(10, 
				                                                         m_apocalypseMonoBehavior.Turret.transform.localRotation.eulerAngles.y, 
				                                                         m_apocalypseMonoBehavior.Turret.transform.localRotation.eulerAngles.z);
				TweenRotation tweenRotation = TweenRotation.Begin(m_apocalypseMonoBehavior.Turret, 0.3f, turretRotation);
				tweenRotation.animationCurve.RemoveKey(1);
				tweenRotation.animationCurve.AddKey(0.3f, 1f); 
				tweenRotation.animationCurve.AddKey(1f, 0f);
				
				m_isSlowing = true;
			}

			// Braking speed is twice the remaining distance, clamped between SpeedSlow and
			// MoveSpeed. For example, 3 units away gives 6, and with a MoveSpeed of 8 that is
			// kept. The braking only applies on the last waypoint; intermediate waypoints always
			// use full MoveSpeed.
			float upFactor = distance * 2;
			float speed = Mathf.Clamp(upFactor, m_apocalypseMonoBehavior.SpeedSlow, GetBattleStats(CorePlayStatsAttributeType.MoveSpeed));
			if (m_currentWaypoint != m_waypoints.Length - 1)
			{
				speed = GetBattleStats(CorePlayStatsAttributeType.MoveSpeed);
			}
			float velocity = speed * dt;
			
			// dir is not normalised, so ratio = velocity/distance scales it to a step of exactly
			// velocity length. If this tick would reach or pass the waypoint, the tank snaps onto
			// it and advances the index instead, so it never overshoots.
			if (GenericTool.GetDistanceWithoutYSq(waypoint, Position) > velocity*velocity)
			{
				float ratio = velocity / distance;
				
				Position = new UnityEngine.Vector3(Position.x + ratio * dir.x,
				                                   0, 
				                                   Position.z + ratio * dir.z);
				m_apocalypseMonoBehavior.MovingAction(dt);
			}
			else
			{
				Position = new UnityEngine.Vector3(waypoint.x, 0, waypoint.z);
				m_currentWaypoint++;
				if (m_currentWaypoint >= m_waypoints.Length)
				{
					m_waypoints = null;
					
					// End of path: the running loop gives way to a stop sound and the idle loop,
					// matching the swap made in UpdatePrepareMoving.
					AudioController.Stop("Fol_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Run_Lp");
					AudioController.Play("Fol_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Run_Stop");
					AudioController.Play("Fol_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Static_Lp");
				}
			}
		}
	}
	
	/// <summary>
	/// Turns in place before driving. The turret swings back toward the hull heading while the hull
	/// turns toward the first waypoint. When both are within 5 degrees of it, the track and start
	/// animation play, the state becomes Moving, and UpdateMoving waits the 0.65 s of
	/// CurTankPrepareMoveAniTime. With no waypoints this returns every tick and the state stays
	/// PrepareMoving until Shoot or SetDestination changes it.
	/// </summary>
	private void UpdatePrepareMoving(float dt)
	{
		if (m_waypoints == null)
		{
			return;
		}
		
		if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death || m_animationState == AnimationState.Bombing)
		{
			return;
		}
		
		UnityEngine.Vector3 waypoint = m_waypoints[m_currentWaypoint];
		UnityEngine.Vector3 dir = waypoint - Position;
		dir.y = 0;
		
		float vehiceRotSpeed = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tank_VeerSpeed, 
		                                                  (FInt)m_apocalypseMonoBehavior.RotationSpeed).FloatValue;
		
		// The turret's goal here is the hull heading, not the waypoint. Since the hull converges
		// on the waypoint, the turret follows it there.
		float angle = GenericTool.AngleSigned(m_turretRotation, m_tankRotation, UnityEngine.Vector3.up);
		float step = vehiceRotSpeed * dt;
		
		float targetAngle = 0;
		if (UnityEngine.Mathf.Abs(angle) > step)
		{
			targetAngle = step * UnityEngine.Mathf.Sign(angle);
		}
		else
		{
			targetAngle = angle;
		}
		
		m_turretRotation = UnityEngine.Quaternion.AngleAxis(targetAngle, UnityEngine.Vector3.up) * m_turretRotation;
		
		angle = GenericTool.AngleSigned(m_tankRotation, dir, UnityEngine.Vector3.up);
		
		if (UnityEngine.Mathf.Abs(angle) > step)
		{
			targetAngle = step * UnityEngine.Mathf.Sign(angle);
		}
		else
		{
			targetAngle = angle;
		}
		
		m_tankRotation = UnityEngine.Quaternion.AngleAxis(targetAngle, UnityEngine.Vector3.up) * m_tankRotation;
		
		if (UnityEngine.Mathf.Abs(GenericTool.AngleSigned(dir, m_turretRotation, UnityEngine.Vector3.up)) <= 5.0f && 
		    UnityEngine.Mathf.Abs(GenericTool.AngleSigned(dir, m_tankRotation, UnityEngine.Vector3.up)) <= 5.0f)
		{
			m_render.ShowTrack();
			m_render.Animations.Add(new ApocalypsePrepareMoveAnimation());
			CurTankPrepareMoveAniTime = 0.65f;
			
			m_animationState = AnimationState.Moving;
			
			// Mirror of the stop tween in UpdateMoving: a -10° pitch that rises and falls over the
			// same curve, giving a lurch on setting off.
			UnityEngine.Quaternion turretRotation = UnityEngine.Quaternion.Euler(-10, 
			                                                                     m_apocalypseMonoBehavior.Turret.transform.localRotation.eulerAngles.y, 
			                                                                     m_apocalypseMonoBehavior.Turret.transform.localRotation.eulerAngles.z);
			TweenRotation tweenRotation = TweenRotation.Begin(m_apocalypseMonoBehavior.Turret, 0.3f, turretRotation);
			tweenRotation.animationCurve.RemoveKey(1);
			tweenRotation.animationCurve.AddKey(0.3f, 1f); 
			tweenRotation.animationCurve.AddKey(1f, 0f);
			
			AudioController.Play("Fol_Veh_TankGen_Run_Start_Rnd");
			AudioController.Play("Fol_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Run_Lp");
			AudioController.Stop("Fol_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Static_Lp");
		}
	}
	
	/// <summary>
	/// Swings the turret toward m_targetShoot at the veer speed. Once it is within 5 degrees, it
	/// performs all the pre-fire work in a single tick: sounds, a ground marker, the prepare-shoot
	/// animation, the loading effect, the shell's Bezier path and dotted trajectory and shadow
	/// markers. It then switches to Shooting. A target closer than 0.1 units leaves the state at
	/// Aiming with nothing happening.
	/// </summary>
	private void UpdateAiming(float dt)
	{
		if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death || m_animationState == AnimationState.Bombing)
		{
			return;
		}
		
		UnityEngine.Vector3 dir = m_targetShoot - Position;
		dir.y = 0;
		
		float distance = dir.magnitude;
		if (distance < 0.1f)
		{
			return;
		}

		if (UnityEngine.Mathf.Abs(GenericTool.AngleSigned(dir, m_turretRotation, UnityEngine.Vector3.up)) > 5.0f)
		{
			float vehiceRotSpeed = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tank_VeerSpeed, 
			                                                  (FInt)m_apocalypseMonoBehavior.RotationSpeed).FloatValue;
			
			float angle = GenericTool.AngleSigned(m_turretRotation, dir, UnityEngine.Vector3.up);
			float step = vehiceRotSpeed * dt;
		
			float targetAngle = 0;
			if (UnityEngine.Mathf.Abs(angle) > step)
			{
				targetAngle = step * UnityEngine.Mathf.Sign(angle);
			}
			else
			{
				targetAngle = angle;
			}

			m_turretRotation = UnityEngine.Quaternion.AngleAxis(targetAngle, UnityEngine.Vector3.up) * m_turretRotation;
		}
		else
		{
			AudioController.Stop("Fol_Veh_TankGen_Turret_Lp");
			AudioController.Play("Fol_Veh_TankGen_Turret_Stop");
			AudioController.Play("Fight_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Shoot");

			UnityEngine.GameObject gObj = null;
			gObj = GameObjectExtension.Instantiate("TargetTank", m_targetShoot + new UnityEngine.Vector3(0, 0.1F, 0),
			                                       UnityEngine.Quaternion.identity);
			gObj.AddComponent<DestroyDelay>();

			// The marker destroys itself after the combined length of its first and third sprite
			// animations.
			gObj.GetComponent<DestroyDelay>().TimeToLive_s = 
				gObj.GetComponentInChildren<SpriteAnimable>().Animations[0].AnimDuration + gObj.GetComponentInChildren<SpriteAnimable>().Animations[2].AnimDuration;
			gObj.GetComponentInChildren<SpriteAnimable>().DefaultAnimation = "TankShoot";
			gObj.GetComponentInChildren<SpriteAnimable>().enabled = true;
			
			Logger.Log("Timer animation tank");
			
			m_render.Animations.Add(new ApocalypsePrepareShootAnimation());
			CurTankPreparShootAniTime = 1.25f;
			
			m_animationState = AnimationState.Shooting;
			
			dir = m_targetShoot - Position;
			dir.y = 0;
			dir.Normalize();
			
			GameObject tankLoad = GameObjectExtension.Instantiate("TankLoad", m_apocalypseMonoBehavior.CanonPosition.position, UnityEngine.Quaternion.Euler(30, 45, 0));
			tankLoad.transform.localScale *= m_apocalypseMonoBehavior.TankLoadScale;
			tankLoad.transform.parent = m_apocalypseMonoBehavior.CanonPosition;
			
			// Arc control points: it starts 2 units ahead of the tank and 3 + HeightShoot up,
			// rises through an anchor 5 units further on and 2 higher, and drops onto the target
			// from an anchor one unit back toward the tank and 8 up.
			m_shellPathInfos.PositionStart = Position + dir * 2.0f + new UnityEngine.Vector3(0.0f, 3.0f + m_apocalypseMonoBehavior.HeightShoot, 0.0f);
			m_shellPathInfos.AnchorStart = m_shellPathInfos.PositionStart + dir * 5.0f + new UnityEngine.Vector3(0.0f, 2.0f, 0.0f);
			m_shellPathInfos.PositionEnd = m_targetShoot;
			m_shellPathInfos.AnchorEnd = m_shellPathInfos.PositionEnd - dir + new UnityEngine.Vector3(0.0f, 8.0f, 0.0f);
			
			// Markers are spaced about one unit apart, using the distance taken before dir was
			// normalised. For example, a distance of 4.5 places points at t = 1/4.5 to 4/4.5, four
			// in all; a distance of 1 or less places none.
			float steps = distance;
			for (int i = 1; i < steps; i++)
			{
				UnityEngine.Vector3 bezierPoint = VectorLine.GetBezierPoint3D(ref m_shellPathInfos.PositionStart, 
				                                                              ref m_shellPathInfos.AnchorStart, 
				                                                              ref m_shellPathInfos.PositionEnd, 
				                                                              ref m_shellPathInfos.AnchorEnd, i/steps);
				GameObjectExtension.Instantiate("Feedbacks/ShootLine", bezierPoint, UnityEngine.Quaternion.identity);
			}
			
			steps = distance;
			// Shadow markers use the normalised dir, so they fall at whole-unit steps along the
			// ground under the arc.
			for (int i = 1; i < steps; i++)
			{
				UnityEngine.Vector3 point = Position + dir * i;
				GameObjectExtension.Instantiate("Feedbacks/ShadowLine", new UnityEngine.Vector3(point.x, 0, point.z), UnityEngine.Quaternion.identity);
			}
		}
	}
	
	/// <summary>
	/// Waits for the 1.25 s prepare-shoot timer set in UpdateAiming, then fires once and returns to
	/// None, which hands control back to UpdateMoving.
	/// </summary>
	private void UpdateShooting()
	{
		if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death || m_animationState == AnimationState.Bombing)
		{
			return;
		}
		
		if (CurTankPreparShootAniTime > 0)
		{
			return;
		}
		ThrowBullet();
		m_animationState = AnimationState.None;
	}
	
	/// <summary>
	/// Plans a navmesh path and enters PrepareMoving. It is refused while dying, dead or bombing.
	/// Calling it during Aiming or Shooting overwrites that state, so the pending shot is dropped.
	/// </summary>
	public override bool SetDestination(UnityEngine.Vector3 destination)
	{
		if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death || m_animationState == AnimationState.Bombing)
		{
			return false;
		}
		
		m_currentWaypoint = 0;
		bool pathFounded = NavPathWrapper.CalculatePath(Position, 
		                                                destination, 
		                                                SoldiersManager.NavmeshPassableMask);
			
		TheoryDestination = destination;
		if (pathFounded)
		{
			// The first corner is the start of the path and is skipped. Destination is snapped to
			// the last reachable corner, while TheoryDestination keeps the requested point. A path
			// of fewer than two corners counts as not found.
			UnityEngine.Vector3[] corners = NavPathWrapper.corners;
			if (corners.Length >= 2)
			{
				m_waypoints = new UnityEngine.Vector3[corners.Length-1];
				Array.Copy(corners, 1, m_waypoints, 0, corners.Length -1);
				destination = m_waypoints[m_waypoints.Length - 1];
			}
			else
			{
				m_waypoints = null;
				pathFounded = false;
			}
		}
		else
		{
			m_waypoints = null;
		}
		
		Destination = destination;
		// The state is set even when no path was found. UpdatePrepareMoving then idles on the null
		// waypoints.
		m_animationState = AnimationState.PrepareMoving;
		m_isSlowing = false;
		
		// The kick-off sound plays only on the very first order in the unit's lifetime; m_hasMoved
		// is never cleared.
		if (!m_hasMoved)
		{
			m_hasMoved = true;
			AudioController.Play("Fol_Veh_TankGen_KickOff");
		}
		
		return pathFounded;
	}

	/// <summary>
	/// Drops the path only. The animation state is left as it is, so a tank in PrepareMoving stays
	/// there doing nothing.
	/// </summary>
	public override void Stop()
	{
		m_waypoints = null;
	}

	/// <summary>
	/// Ignored during bombing. A target that can still be shot is kept. Picking a new one resets
	/// m_dontMoveTimer, so after that target is cleared the tank waits a further second before
	/// driving.
	/// </summary>
	public override void FindTarget (List<Squad> squadsInRange)
	{
		if (m_animationState == AnimationState.Bombing)
		{
			return;
		}
		
		if (CanTargetBeShooted(Target, false))
		{
			return;
		}
		
		Target = GetTopPriorTargetInRange(this, false);
		if (Target != null)
		{
			m_dontMoveTimer = 0f;
		}
	}

	/// <summary>
	/// Only queues the shot. It records where the target is right now and enters Aiming;
	/// UpdateAiming and UpdateShooting do the firing on later ticks.
	/// </summary>
	public override void Shoot()
	{
		if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death || m_animationState == AnimationState.Bombing)
		{
			return;
		}
		
		if (Target != null)
		{
			m_targetShoot = Target.Position;
			m_animationState = AnimationState.Aiming;
			AudioController.Play("Fol_Veh_TankGen_Turret_Lp");
		}
	}

	/// <summary>
	/// Moving means having a non-empty path, while alive and while the squad is not waiting to
	/// move.
	/// </summary>
	public override bool IsMoving ()
	{
		if (IsDead || Squad.WaitForMove > 0.0F)
			return false;
		
		if (m_waypoints != null && m_waypoints.Length>0)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Recoil effects and shell launch. The whole tank is pitched 5° and tweened back over 0.1 s.
	/// The turret is shoved one unit opposite the firing direction and tweened toward Vector3.zero
	/// over 0.5 s. The turret is then pitched -5° and eased back to level over 0.2 s, keeping its
	/// yaw.
	/// </summary>
	private void ThrowBullet()
	{
		UnityEngine.Vector3 dir = m_targetShoot - Position;
		dir.y = 0;
		
		float distance = dir.magnitude;
		dir.Normalize();
		
		UnityEngine.Quaternion rotation = GameObject.transform.rotation;
		GameObject.transform.rotation = Quaternion.Euler(5.0f, 
		                                                 GameObject.transform.rotation.eulerAngles.y, 
		                                                 GameObject.transform.rotation.eulerAngles.z);
		
		TweenRotation gunFire = TweenRotation.Begin(GameObject, 0.1f, rotation);
		
		m_apocalypseMonoBehavior.Turret.transform.position = m_apocalypseMonoBehavior.Turret.transform.position - dir;
		TweenPosition.Begin(m_apocalypseMonoBehavior.Turret, 0.5f, UnityEngine.Vector3.zero);
		
		UnityEngine.Quaternion turretrotation = m_apocalypseMonoBehavior.Turret.transform.localRotation;
		m_apocalypseMonoBehavior.Turret.transform.localRotation = Quaternion.Euler(-5.0f, 
		                                                                      			m_apocalypseMonoBehavior.Turret.transform.localRotation.eulerAngles.y, 
		                                                                      			m_apocalypseMonoBehavior.Turret.transform.localRotation.eulerAngles.z);
		turretrotation.eulerAngles = new UnityEngine.Vector3(0, turretrotation.eulerAngles.y, 0);
		TweenRotation turretGunFire = TweenRotation.Begin(m_apocalypseMonoBehavior.Turret, 0.2f, turretrotation);
		
		UnityEngine.Vector3 shootStartPosition = Position + new UnityEngine.Vector3(0.0f, m_apocalypseMonoBehavior.HeightShoot, 0.0f);
		
		Shell shell = CorePlayManager.Instance.ShootMgr.ShootShell(shootStartPosition, 
		                                                           UnityEngine.Vector3.one, 
		                                                           "TankBullet");
		// Flight time scales with range. For example, 20 units at a BulletSpeedMax of 10 gives a
		// 2-second flight along the arc stored by UpdateAiming.
		shell.LifeTime = distance / m_apocalypseMonoBehavior.BulletSpeedMax;
		shell.DamagingAreaRadius = m_apocalypseMonoBehavior.BulletDamageArea;
		shell.PathInfos = m_shellPathInfos;
		
		shell.Initialize(this, null, 0);
		
		// Firing clears the target and restarts the one-second hold before UpdateMoving may drive
		// again.
		m_dontMoveTimer = 0;
		Target = null;
	}
	
	protected override void InternalHit ()
	{
		// Updates the hull paint, hit flash and HP bar to Life / InitialLife.
		if (Life < 0)
		{
			return;
		}
		
		FInt percent = Life / InitialLife;
		
		float percentFloat = percent.FloatValue;
		
		m_render.SetPaintingPercent(percentFloat);
		m_render.Hit();
		m_render.UpdateHpProgress(percentFloat, Life.IntValue);
		
		// Smoke stages are else-if chained, so each hit advances at most one stage. For example,
		// with InitialLife 100, a hit to 30 adds only the first smoke; the second appears on the
		// next hit, since 30 is also below 33.
		if (Life < InitialLife/2 && m_damageIndex == 0)
		{
			m_damageIndex = 1;
			GameObject smokeObj = GameObjectExtension.Instantiate("Feedbacks/Smoke", m_apocalypseMonoBehavior.Smoke1Offset.transform.position, UnityEngine.Quaternion.identity);
			smokeObj.transform.parent = m_apocalypseMonoBehavior.Smoke1Offset.transform;
		}
		else if (Life < InitialLife/3 && m_damageIndex == 1)
		{
			m_damageIndex = 2;
			GameObject smokeObj = GameObjectExtension.Instantiate("Feedbacks/Smoke", m_apocalypseMonoBehavior.Smoke2Offset.transform.position, UnityEngine.Quaternion.identity);
			smokeObj.transform.localScale *= 0.85f;
			smokeObj.transform.parent = m_apocalypseMonoBehavior.Smoke2Offset.transform;
		}
	}
	
	/// <summary>
	/// Only flags Death and swaps sounds. The death animation, wreck and removal happen in
	/// LogicUpdate on this and later ticks.
	/// </summary>
	protected override void InternalKill()
	{	
		base.InternalKill();
		Squad.ComputeCenterOfMass();
		m_animationState = AnimationState.Death;
		AudioController.Stop("Fol_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Static_Lp");
		AudioController.Stop("Fol_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Run_Lp");
		AudioController.Play("Fol_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Death");
		m_render.ResetColorVehicle();
	}
	
	/// <summary>
	/// Copies logic state into the renderer's logic values each render step, turning the heading
	/// vectors into rotations.
	/// </summary>
	public override void RenderStateUpdate(float dt)
	{
		base.RenderStateUpdate(dt);
		
		m_render.LogicPosition.Value = Position;
		m_render.LogicTankRotation.Value = UnityEngine.Quaternion.LookRotation(m_tankRotation);
		m_render.LogicTurretRotation.Value = UnityEngine.Quaternion.LookRotation(m_turretRotation);
	}
	
	/// <summary>
	/// m_bombIndex is the next unused entry in lifePersents. m_bombTimer counts seconds since the
	/// current run began. m_bombTarget is the centre spoke's aim point.
	/// </summary>
	private int m_bombIndex = 0;
	private float m_bombTimer = 0;
	private BombingState m_bombingState = BombingState.None;
	private UnityEngine.Vector3 m_bombTarget;
	
	/// <summary>
	/// Starts a bombing run when health, as a fraction of the configured unit life, is at or below
	/// the next threshold. Thresholds are used strictly in order, one per run. For example, with
	/// {0.7, 0.4}, dropping from 0.8 to 0.3 in one hit triggers the first run now and the second
	/// right after the first run ends. It is skipped while aiming or shooting and while a run is in
	/// progress.
	/// </summary>
	private void BombSavagely()
	{
		if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death || m_animationState == AnimationState.Aiming || m_animationState == AnimationState.Shooting)
		{
			return;
		}
		
		if (m_bombingState != BombingState.None)
		{
			return;
		}
		
		float lifePersent = Life.FloatValue / PartBattleUnitInfo.UnitInfo.life;
		float[] lifePersents = m_apocalypseMonoBehavior.lifePersents;
		if (lifePersents.Length > m_bombIndex && lifePersent <= lifePersents[m_bombIndex])
		{
			m_bombIndex++;
			m_bombTimer = 0;
			// The spin starts from rest and the current target is dropped, so FindTarget and Shoot
			// stay idle until the run ends.
			m_bodyRotSpeed = 0;
			m_animationState = AnimationState.Bombing;
			
			m_bombingState = BombingState.Ready;
			
			Target = null;
		}
	}
	
	private float m_bodyRotSpeed = 0;
	
	/// <summary>
	/// One stored shell path per 45° spoke of the ring, written in BombingAiming and read by
	/// BombingShooting.
	/// </summary>
	private Shell.ShellPathInfos[] m_bombPathInfos = new Shell.ShellPathInfos[8];
	
	/// <summary>
	/// Steps a bombing run. The turret spins every tick. On the first tick a centre aim point is
	/// chosen, on the second the eight spokes are aimed and marked, and once m_bombTimer passes
	/// warningTime all eight shells are fired. The tank then returns to PrepareMoving toward its
	/// existing path.
	/// </summary>
	private void UpdateBombSavagely(float dt)
	{
		m_bombTimer += dt;
		
		BombingRotation(dt);
		
		switch (m_bombingState)
		{
		case BombingState.Ready:
			// The farthest attackable unit inside attack range becomes the centre of the ring.
			Unit target = GetTargetFarthestUnit(this);
			
			if (target == null)
			{
				// With no unit in range the ring aims at attack range from the tank, along its hull's
				// heading.
				m_bombTarget = Position + m_tankRotation.normalized * GetBattleStatsFInt(CorePlayStatsAttributeType.AttackRange).FloatValue;
			}
			else
			{
				m_bombTarget = target.Position;
			}
			
			m_bombingState = BombingState.Aiming;
			break;
		case BombingState.Aiming:
			for (int i = 0; i < 8; i++)
			{
				BombingAiming(dt, i);
			}
			m_bombingState = BombingState.Shooting;
			break;
		case BombingState.Shooting:
			// The warning time counts from when BombSavagely started the run, so it includes the
			// Ready and Aiming ticks.
			if (m_bombTimer > m_apocalypseMonoBehavior.warningTime)
			{
				for (int i = 0; i < 8; i++)
				{
					BombingShooting(i);
				}
				
				m_animationState = AnimationState.PrepareMoving;
				m_bombingState = BombingState.None;
				m_dontMoveTimer = 0;
				Target = null;
			}
			break;
		}
	}
	
	/// <summary>
	/// Spins the turret while bombing. The spin speed grows by MaxRotSpeed per second until it
	/// reaches the cap. For example, at dt 0.02 it gains 100 per tick and, after 50 ticks, turns up
	/// to 100° per tick. The angle between the hull heading and the Destination vector does not
	/// change during a run, so the turret turns by the same signed amount, capped at the step, on
	/// every tick.
	/// </summary>
	private void BombingRotation(float dt)
	{
		if (m_bodyRotSpeed < MaxRotSpeed)
		{
			m_bodyRotSpeed += dt * MaxRotSpeed;
		}
		
		float angle = GenericTool.AngleSigned(m_tankRotation, Destination, UnityEngine.Vector3.up);
		float step = m_bodyRotSpeed * dt;
		
		float targetAngle = 0;
		if (UnityEngine.Mathf.Abs(angle) > step)
		{
			targetAngle = step * UnityEngine.Mathf.Sign(angle);
		}
		else
		{
			targetAngle = angle;
		}
		
		m_turretRotation = UnityEngine.Quaternion.AngleAxis(targetAngle, UnityEngine.Vector3.up) * m_turretRotation;
	}
	
	/// <summary>
	/// Aims one spoke. The centre direction is rotated by 45° × index, so the eight points form a
	/// circle around the tank whose radius is the distance to m_bombTarget, and spoke 0 lands on
	/// the target itself. If that distance is under 0.1, the slot in m_bombPathInfos keeps whatever
	/// it held before.
	/// </summary>
	private void BombingAiming(float dt, int index)
	{
		if (m_animationState == AnimationState.Dead || m_animationState == AnimationState.Death)
		{
			return;
		}
		
		UnityEngine.Vector3 dir = m_bombTarget - Position;
		dir.y = 0;
		
		float distance = dir.magnitude;
		if (distance < 0.1f)
		{
			return;
		}
		
		dir = Quaternion.Euler(0, 45 * index, 0) * dir;
		UnityEngine.Vector3 targetPostion = Position + dir;

		{
			AudioController.Stop("Fol_Veh_TankGen_Turret_Lp");
			AudioController.Play("Fol_Veh_TankGen_Turret_Stop");
			AudioController.Play("Fight_Veh_Tank0" + m_apocalypseMonoBehavior.TankLevel + "_Shoot");

			UnityEngine.GameObject gObj = null;
			gObj = GameObjectExtension.Instantiate("TargetTank", targetPostion + new UnityEngine.Vector3(0, 0.1F, 0),
			                                       UnityEngine.Quaternion.identity);
			gObj.AddComponent<DestroyDelay>();

			gObj.GetComponent<DestroyDelay>().TimeToLive_s = 
				gObj.GetComponentInChildren<SpriteAnimable>().Animations[0].AnimDuration + gObj.GetComponentInChildren<SpriteAnimable>().Animations[2].AnimDuration;
			gObj.GetComponentInChildren<SpriteAnimable>().DefaultAnimation = "TankShoot";
			gObj.GetComponentInChildren<SpriteAnimable>().enabled = true;
			
			Logger.Log("Timer animation tank");
			
			// Each spoke restarts the prepare-shoot animation and timer, but the animation state
			// is not changed here; UpdateBombSavagely moves on to Shooting.
			m_render.Animations.Add(new ApocalypsePrepareShootAnimation());
			CurTankPreparShootAniTime = 1.25f;
			
			dir = targetPostion - Position;
			dir.y = 0;
			dir.Normalize();
			
			GameObject tankLoad = GameObjectExtension.Instantiate("TankLoad", m_apocalypseMonoBehavior.CanonPosition.position, UnityEngine.Quaternion.Euler(30, 45, 0));
			tankLoad.transform.localScale *= m_apocalypseMonoBehavior.TankLoadScale;
			tankLoad.transform.parent = m_apocalypseMonoBehavior.CanonPosition;
			
			Shell.ShellPathInfos pathInfos = new Shell.ShellPathInfos();
			pathInfos.PositionStart = Position + dir * 2.0f + new UnityEngine.Vector3(0.0f, 3.0f + m_apocalypseMonoBehavior.HeightShoot, 0.0f);
			pathInfos.AnchorStart = pathInfos.PositionStart + dir * 5.0f + new UnityEngine.Vector3(0.0f, 2.0f, 0.0f);
			pathInfos.PositionEnd = targetPostion;
			pathInfos.AnchorEnd = pathInfos.PositionEnd - dir + new UnityEngine.Vector3(0.0f, 8.0f, 0.0f);
			
			m_bombPathInfos[index] = pathInfos;
			
			float steps = distance;
			for (int i = 1; i < steps; i++)
			{
				UnityEngine.Vector3 bezierPoint = VectorLine.GetBezierPoint3D(ref m_bombPathInfos[index].PositionStart, 
				                                                              ref m_bombPathInfos[index].AnchorStart, 
				                                                              ref m_bombPathInfos[index].PositionEnd, 
				                                                              ref m_bombPathInfos[index].AnchorEnd, i/steps);
				GameObjectExtension.Instantiate("Feedbacks/ShootLine", bezierPoint, UnityEngine.Quaternion.identity);
			}
		}
	}
	
	/// <summary>
	/// Fires one spoke's shell. Every spoke is the same length as the centre distance, so all eight
	/// shells share one flight time, distance / BulletSpeedMax.
	/// </summary>
	private void BombingShooting(int index)
	{
		UnityEngine.Vector3 dir = m_bombTarget - Position;
		dir.y = 0;
		
		float distance = dir.magnitude;
		
		UnityEngine.Vector3 shootStartPosition = Position + new UnityEngine.Vector3(0.0f, m_apocalypseMonoBehavior.HeightShoot, 0.0f);
		
		Shell shell = CorePlayManager.Instance.ShootMgr.ShootShell(shootStartPosition, 
		                                                           UnityEngine.Vector3.one, 
		                                                           "TankBullet");
		shell.LifeTime = distance / m_apocalypseMonoBehavior.BulletSpeedMax;
		shell.DamagingAreaRadius = m_apocalypseMonoBehavior.BulletDamageArea;
		shell.PathInfos = m_bombPathInfos[index];
		
		shell.Initialize(this, null, 0);
	}
	
	/// <summary>
	/// Returns the attackable unit, within the source's guard group, with the greatest squared
	/// distance strictly inside attack range, searching every unit of the squads in range. On ties
	/// the first one found wins. A unit at exactly the source position is never picked, because the
	/// best distance starts at 0 and must be beaten. Returns null if nothing qualifies.
	/// </summary>
	private Unit GetTargetFarthestUnit(Unit source)
	{
		Unit targetUnit = null;
		UnityEngine.Vector3 sourcePosition = source.Position;
		FInt attackRange = source.GetBattleStatsFInt(CorePlayStatsAttributeType.AttackRange, 0);
		float sqrdRange = (float)(attackRange * attackRange);
		float largestDistance = 0.0f;
		
		List<Squad> squadsInRange = source.Squad.squadsInRange;
		for (int i = 0; i < squadsInRange.Count; i++)
		{
			List<Unit> units = squadsInRange[i].Units;
			for (int j = 0; j < units.Count; j++)
			{
				Unit target = units[j];
								
				if (target == null || !target.CanBeAttacked())
				{
					continue;
				}
				
				if (!source.IsInGuardGroup(target))
				{
					continue;
				}
				
				float sqrdist = (sourcePosition - target.Position).sqrMagnitude;
				if (sqrdist < sqrdRange && sqrdist > largestDistance)
				{
					targetUnit = target;
					largestDistance = sqrdist;
				}
			}
		}
		
		return targetUnit;
	}
	
	/// <summary>
	/// Rewinds the threshold index so every lifePersents entry can trigger a bombing run again.
	/// </summary>
	public void ResetApo()
	{
		m_bombIndex = 0;
	}
}
