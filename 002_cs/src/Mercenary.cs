/*
 * Abstract battle unit that walks a path, faces its target, shoots and dies, with a SoldierRender
 * showing its state. SetDestination fills m_waypoints in one of three ways: a straight single
 * point, the A* wrapper on PVP-style levels, or the navmesh. LogicUpdate then advances Position
 * and a separate m_targetPosition toward the current waypoint in FInt fixed point each tick.
 * UpdatePushForce pulls Position back toward m_targetPosition. Initialize must run first, because
 * it builds m_render, and most later methods dereference it. The sheep transform and the CD timer
 * are plain countdowns fed by the dt of LogicUpdate.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System;

using Framework;

public abstract class Mercenary : Unit
{
    protected const float BulletSpeedMin = 40; // m/s
	protected const float BulletSpeedMax = 80; // m/s

	/// <summary>
	/// Added to every angle in LookAt, for example a direction along +z gives atan2(0,1)=0 and a
	/// final angle of -0.785.
	/// </summary>
	public const float CameraRotationOffset = -(float)(Math.PI * 0.25f);

    /// <summary>
    /// Remaining path points; a non-empty list is the whole meaning of IsMoving and HasDestination.
    /// </summary>
    protected List<Vector3> m_waypoints = new List<Vector3>(10);
    /// <summary>
    /// Starts at π and is copied to the render in InitRender, so a new unit faces that way until
    /// its first LookAt.
    /// </summary>
    protected float m_lastAngle = (float)Math.PI;

	public static double CollisonTime = 0f;

    public bool ExplodeOnKill = true;
    
    protected Mercenary()
    {
        
    }

    public override Vector3 TargetPosition { get { return m_targetPosition; } set {m_targetPosition = value; } }
    public override float Spacing { get { return 2f;} }
    public override float Radius { get { return 2.5f;} }
    public override bool HasDestination { get { return IsMoving(); } }
    
	/// <summary>
	/// Static, so one value is shared by all mercenaries; LogicStart loads it while it is still
	/// zero, and LogicUpdate adds it to the move speed of computer-team units in match or guide
	/// battles.
	/// </summary>
	public static FInt ComputerSpeedOffset;
    
    // 已經被殺的角色，再執行InternalKill的時候需要把這個設為true
    private bool m_hasBeenKilled;

    public bool MercenaryEjection;
    public bool m_selected;
    /// <summary>
    /// Index of the waypoint being approached; SetDestination resets it to 0 and LogicUpdate
    /// advances it only when m_targetPosition reaches that waypoint.
    /// </summary>
    private int m_currentWaypoint;
    /// <summary>
    /// Point that advances along the path at move speed; UpdatePushForce keeps pulling Position
    /// toward it, so a displaced unit drifts back onto its path.
    /// </summary>
    protected Vector3 m_targetPosition;
    public Vector3 LookDirection;
    public bool IsLogicStart;
    protected SoldierRender m_render;
    private SoldierTeamInformation m_soldierTeamInformation;

    /// <summary>
    /// Initialize assigns this before InitRender, while m_render can still be null, which is why
    /// the setter checks it; InitRender sets IsBlack again itself.
    /// </summary>
    virtual public SoldierTeamInformation TeamInformation
    {
        get { return m_soldierTeamInformation; }
        set 
        {
            m_soldierTeamInformation = value;
            if (m_render != null)
                m_render.IsBlack = IsBlackSquad();
        }
    }

    /// <summary>
    /// Picks one of four team presets from two tests. For example, a Computer squad of the
    /// controlled faction gets AIAttacker, and a non-Computer squad of another faction gets
    /// NormalDefender. The team is set before the render is built because InitRender reads
    /// IsBlackSquad.
    /// </summary>
    public override void Initialize()
    {
        Messenger.Broadcast("MSG_MERCENARY_CREATED", this);

        this.Squad.WaitForMove = 0.7f;

        MercenaryBehaviourInfos Infos = GetBehaviourInfos();
        if (Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            if (Squad.TeamType == UnitTeamType.Computer)
            {
                TeamInformation = SoldierTeamInformation.AIAttacker;
            }
            else
            {
                TeamInformation = SoldierTeamInformation.NormalAttacker;
            }
        }
        else
        {
            if (Squad.TeamType == UnitTeamType.Computer)
            {
                TeamInformation = SoldierTeamInformation.AIDefender;
            }
            else
            {
                TeamInformation = SoldierTeamInformation.NormalDefender;
            }
        }

        InitRender();
        m_render.SetNewSprite(PartBattleUnitInfo.UnitInfo.unitSize,PartBattleUnitInfo.UnitInfo.unitSize,PartBattleUnitInfo.UnitInfo.spriteName);
        m_render.DrawingOffset = Infos.DrawingOffset;
        m_render.IsUpdateLifeColor = true;
        // The unit-info string "Yes" selects the soldier spawn animation and a soldier HP bar; any
        // other value gets the mercenary birth animation.
        if (PartBattleUnitInfo.UnitInfo.isSoldier == "Yes")
        {
            UnitAnimationSpawn AnimationBirth = new UnitAnimationSpawn("spawn", 0.1f, 6.0f);
            AnimationBirth.WaitOffset = 0.3f;
            m_render.Animations.Add(AnimationBirth);
        }
        else
        {
            m_render.Animations.Add(new UnitMercenaryBirthAnimation("Birth", true, true));
        }
        m_render.InitHpProgress(PartBattleUnitInfo.UnitInfo.isSoldier == "Yes", PartBattleUnitInfo.UnitInfoId);
    }

    public abstract MercenaryBehaviourInfos GetBehaviourInfos();

    /// <summary>
    /// Position receives DrawingOffset, but m_targetPosition stays at the raw point, so any nonzero
    /// offset is closed by UpdatePushForce over the following ticks.
    /// </summary>
    public override void InitializePosition(Vector3 position)
    {
        Stop();
        Position = position + DrawingOffset;
        m_targetPosition = position;
        Destination = Position;
        TheoryDestination = Destination;
    }

    /// <summary>
    /// Replaces m_render; Select, Shoot, InternalHit, LookAt and the rest all assume this has run.
    /// </summary>
    public virtual void InitRender()
    {
        m_render = LoadRender();
        m_render.IsSeleted = m_selected;
        m_render.LifePercent = 1.0f;
        m_render.Angel = m_lastAngle;
        m_render.IsBlack = IsBlackSquad();
    }

    public virtual SoldierRender LoadRender()
    {
        return new SoldierRender(Squad.FactionsId, TeamType, IsLeader, PartBattleUnitInfo.UnitInfo.isSoldier == "Yes");
    }

    float TransformTime = 0;
    public bool IsTransForm = false;

    /// <summary>
    /// While transformed, Shoot returns early and buffs are cleared and not applied; the time is
    /// counted down by TransformCDUpdate.
    /// </summary>
    public void TransformSheep(float time)
    {
        TransformTime = time;
        m_render.SetNewSprite(2.4f, 2.4f, "pieces");
        IsTransForm = true;
        this.PartBuffDebuff.BuffNeedApplyed = false;
        this.PartBuffDebuff.ClearAllBuffDeBuff();
    }

    /// <summary>
    /// Buff application is re-enabled, but the buffs cleared by TransformSheep are not restored.
    /// </summary>
    public void TransformBack()
    {
        m_render.SetNewSprite(PartBattleUnitInfo.UnitInfo.unitSize, PartBattleUnitInfo.UnitInfo.unitSize, PartBattleUnitInfo.UnitInfo.spriteName);
        IsTransForm = false; ;
        this.PartBuffDebuff.BuffNeedApplyed = true;
    }

    /// <summary>
    /// A time of 3 with dt 0.5 restores the unit on the sixth tick, when TransformTime reaches 0.
    /// </summary>
    private void TransformCDUpdate(float dt)
    {
        if (!IsTransForm)
        {
            return;
        }
        TransformTime = TransformTime - dt;
        if(TransformTime <= 0)
        {
            TransformBack();
        }
    }

    public override void FindTarget(List<Squad> squadsInRange)
    {   
        Target = GetTopPriorTargetInRange(this,false);
    }

	public PushUnit PushForce;

    /// <summary>
    /// Moves Position toward m_targetPosition in the XZ plane, leaving height alone.
    /// </summary>
    private void UpdatePushForce(float dt)
    {
        PushForce = null;

		FVector3 PosTarget = new FVector3(m_targetPosition);
		FVector3 PosSelf = new FVector3(Position);

		// The step is min(1, squared distance × dt × 8 × PushBackSpeed) units. For example, a
		// distance of 2 gives 4, and with dt 0.05 and PushBackSpeed 1 that is 1.6, clamped to a
		// 1-unit step; a distance of 0.5 gives 0.1.
		FInt FdTime = (FInt)dt * 8;

		// Squared length under 0.04 means closer than 0.2 units, which snaps X and Z exactly.
		if ((PosTarget - PosSelf).SqrMagnitude < 0.04)
		{
			GenericTool.SetXZ(ref Position, m_targetPosition);
		}
		else
		{
			FVector3 MovingDir = PosTarget - PosSelf;
            MovingDir.y = FInt.Zero;
			FInt MovingMag = MovingDir.SqrMagnitude * FdTime * TeamInformation.PushBackSpeed;
			PosSelf += FInt.Min(FInt.OneF, MovingMag) * MovingDir.normalized;
			Position = PosSelf.ToVector3();
		}
	}

	/// <summary>
	/// Called once per unit from the first LogicUpdate; overrides can add setup here.
	/// </summary>
	public virtual void LogicStart()
	{
		FInt moveSpeed = GetBattleStatsFInt(CorePlayStatsAttributeType.MoveSpeed);
		if (ComputerSpeedOffset == FInt.Zero)
		{
			string strComputerSpeedOffeset = ResBinData.Instance.GetDictionary("DefenseAISpeedOffeset");
			float nSpeedOffeset = int.Parse(strComputerSpeedOffeset);
			ComputerSpeedOffset = FInt.Create((double)nSpeedOffeset);
		}
	}

    /// <summary>
    /// Order matters: the one-time start runs first, then the timers and aura visuals. Those still
    /// run when stopMove is set; only the push, the stop check and the walking after it are
    /// skipped.
    /// </summary>
    public override void LogicUpdate(bool stopMove, float dt)
    {
		if (!IsLogicStart)
		{
			LogicStart();
			IsLogicStart = true;
		}
        CdUpdate(dt);
        TransformCDUpdate(dt);
        if(this.PartBuffDebuff.GetBuffForType(BuffDebuffType.ProtectAura) != null)
        {
            m_render.SetSpriteScale(1.25f);
        }
        else
        {
            m_render.SetSpriteScale(1.00f);
        }
        if (this.PartBuffDebuff.GetBuffForType(BuffDebuffType.MoveSpeedAura) != null)
        {
            m_render.FeekGiddy();
        }
        else
        {
            m_render.EndFeekGiddy();
        }
        if (stopMove)
        {
            return;
        }

        if (!IsParalyzed)
        {
            UpdatePushForce(dt);
        }

        // 当前傷害半徑內正在攻擊目標squad中的soldier
        float DistToTargetSq = 0f;
        if (Target != null)
        {
            DistToTargetSq = (Position - Target.Position).sqrMagnitude;
        }
        float AttackRange = GetBattleStats(CorePlayStatsAttributeType.AttackRange);

        // Comparing squares avoids a root: with AttackRange 10, the stop happens within 5 units
        // (25 squared). Stop only clears waypoints.
        if (Squad.TargetSquad != null && Target != null 
            && Target.Squad == Squad.TargetSquad
            && DistToTargetSq <= (AttackRange/2) * (AttackRange/2)
            && !Target.Squad.KillSquad
            )
        {
            Stop();
        }
    
        // A StopToFire unit with a target inside half range holds position and marks its squad
        // stopped to fire; otherwise it walks if it has waypoints.
        if (! (TeamInformation.StopToFire && Target != null && DistToTargetSq <= (AttackRange/2) * (AttackRange/2)))
        {
            if (IsMoving())
            {
                // An index past the end means the path is used up, so it is discarded.
                if (m_currentWaypoint >= m_waypoints.Count)
                {
                    m_waypoints.Clear();
                    m_currentWaypoint = 0;
                }
                // Paralyzed soldiers don't move.
                else if (!IsParalyzed)
                {
                    m_render.Walk();

                    {
                        FVector3 waypoint = new FVector3(m_waypoints[m_currentWaypoint]);
                        FVector3 currentPos = new FVector3(Position);

                        FVector3 moveVector = waypoint - currentPos;
                        moveVector.y = FInt.Zero;
                        FInt dist = moveVector.magnitude;

                        FInt moveSpeed = GetBattleStatsFInt(CorePlayStatsAttributeType.MoveSpeed);
                        if (Squad.TeamType == UnitTeamType.Computer)
                        {
                            if (MatchBattleComLoader.Instance != null || GuideBattleComLoader.Instance != null)
                            {
                                moveSpeed += ComputerSpeedOffset;
                            }
                        }
                        // The distance covered this tick; with speed 10 and dt 0.05 that is 0.5
                        // units.
                        FInt moveDist = moveSpeed * dt;

                        FVector3 newPos = currentPos;

                        // With a distance of 5 and moveDist 0.5 the ratio is 0.1, so the unit
                        // covers a tenth of the vector. Facing updates only on partial steps, not
                        // on arrival.
                        if (dist > moveDist)
                        {
                            FInt ratio = moveDist / dist;
                            newPos = new FVector3(
                                newPos.x + ratio * moveVector.x,
                                FInt.Zero,
                                newPos.z + ratio * moveVector.z
                            );

                            // update direction
                            LookAt(moveVector.ToVector3(), false);
                           
                        }
                        else
                        {
                            // Arrival snaps to the waypoint with height forced to zero.
                            newPos = waypoint;
                            newPos.y = FInt.Zero;
                        }

                        Position = newPos.ToVector3();

                        // m_targetPosition moves toward the same waypoint by the same amount. Only
                        // its arrival advances the waypoint index, so path progress follows the
                        // target position, not Position.
                        FVector3 targetPos = new FVector3(m_targetPosition);
                        moveVector = waypoint - targetPos;
                        moveVector.y = FInt.Zero;
                        dist = moveVector.magnitude;

                        if (dist > moveDist)
                        {
                            FInt ratio = moveDist / dist;
                            m_targetPosition = new FVector3(targetPos.x + ratio * moveVector.x, FInt.Zero, targetPos.z + ratio * moveVector.z).ToVector3();
                        }
                        else
                        {
                            m_targetPosition = m_waypoints[m_currentWaypoint];
                            m_currentWaypoint++;
                            // Past the last waypoint the list empties, so IsMoving turns false,
                            // and the DestinationReached hook runs once.
                            if (m_currentWaypoint >= m_waypoints.Count)
                            {
                                m_waypoints.Clear();
                                DestinationReached();
                            }
                        }
                    }
                }

                // Set while waypoints remain, even if paralysis kept the unit from stepping.
                Squad.IsStoppedToFire = false;
            }
            else
            {
                Squad.IsStoppedToFire = true;
            }
        }
        else
        {
            Squad.IsStoppedToFire = true;
        }
    }

    /// <summary>
    /// Angle is measured from +z and shifted by CameraRotationOffset. Below -π it wraps: a
    /// direction of (-0.2,0,-1) gives -2.944-0.785=-3.73, plus 2π, which is 2.55.
    /// </summary>
    protected void LookAt(Vector3 direction, bool forceUpdate = false)
    {
        float angle = (float)Math.Atan2(direction.x, direction.z) + CameraRotationOffset;
        if (angle < -Math.PI) angle += (float)(2 * Math.PI);

        // The render angle changes only when the truncated scaled angle changes. For example, 0.3
        // maps to 0 and 0.5 to 1, so turning between them updates it, while small turns within one
        // step do not.
        if (forceUpdate || (int)(m_lastAngle * 2.546479f) != (int)(angle * 2.546479f))
            m_render.Angel = angle;
        m_lastAngle = angle;

        LookDirection = direction;
    }
    
    public override void RenderUpdate()
    {
        base.RenderUpdate();
    }

    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);

        m_render.LogicPosition.Value = Position;
        
        // NOTE: Use look at direction because Unity has additional animation with direction which
        //  causes hit animation to look not completely properly.
        m_render.LookDirection = LookDirection;
        // PositionReached is true whenever the squad's LastDestination x−z, minus its CenterOfMass
        // x−z, is at most 0.1, including any negative difference.
        float dirPosA = this.Squad.LastDestination.x - this.Squad.LastDestination.z;
        float dirPosB = this.Squad.CenterOfMass.x - this.Squad.CenterOfMass.z;
        m_render.PositionReached = dirPosA - dirPosB <= 0.1f;
    }


    virtual protected void DestinationReached()
    {
        
    }

    public override UnitRender GetRender()
    {
        return m_render;
    }

    public override bool IsMoving()
    {
        return m_waypoints.Count > 0;
    }

	/// <summary>
	/// Returns false with no waypoints when no path is found. On success Destination is the last
	/// waypoint, which can differ from the request, while TheoryDestination keeps the request.
	/// </summary>
	public override bool SetDestination(Vector3 destination)
	{
        if (!CanMove) return true;

        destination.y = 0f;

		OffsetFromWantedPosition = Vector3.zero;

		m_currentWaypoint = 0;

		TheoryDestination = destination;
        
        // Non-player squads flagged to skip pathfinding head straight to the point as a single
        // waypoint.
        if (TeamType != UnitTeamType.Player && Squad.ForceDontUsePathfinding)
        {
            m_waypoints.Clear();
            m_waypoints.Add(destination);
            Destination = destination;
            return true;
		}

        if (GlobalsVariables.strCurLevelName == "Level_PVP" || GlobalsVariables.strCurLevelName == "Level_TriVTri" || GlobalsVariables.strCurLevelName == "Level_PVP_old")
        {
            Vector3 Pos = Position;
			AstarPathWrapper.Instance.FindPath(ref Pos, ref destination, m_waypoints);

			if (m_waypoints.Count == 0)
			{
				return false;
			}

			if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
			{
				// The XOR over state hashes gives one number per path for the determinism log; it
				// does not depend on waypoint order.
				int hash = 184549375;

				for (int i = 0; i < m_waypoints.Count; i++)
				{
					hash ^= m_waypoints[i].GetStateHash();
				}

				var logbuilder = Utility.GetLogBuilder();

				logbuilder.AppendFormat("Soldier{0}NavResultresult Pos:{1} Des:{2} WayPointsHash:{3}",
					Index,
					Pos.GetLog(),
					destination.GetLog(),
					hash);
				LockStep.LSDeterminismTester.LogLogicBehaviour(logbuilder.ToString());
				logbuilder.Length = 0;
				logbuilder.Append("Path:");
				for (int i = 0; i < m_waypoints.Count; i++)
				{
					logbuilder.Append(m_waypoints[i].GetLog()).Append(" ");
				}
				LockStep.LSDeterminismTester.LogLogicBehaviour(logbuilder.ToString());
			}

            // The first point is dropped only when another follows, so a one-point path keeps its
            // only point.
            if (m_waypoints.Count >= 2)
            {
                m_waypoints.RemoveAt(0);
            }
            destination = m_waypoints[m_waypoints.Count - 1];
            Destination = destination;
            return true;
        }
        
		// If the navmesh finds no path, FindOneAvailableDestination may substitute a reachable
		// destination and set PathOK through the ref.
		Unit.NavPathWrapper.ClearCorners();
		bool PathOK = Unit.NavPathWrapper.CalculatePath(Position, destination, SoldiersManager.NavmeshPassableMask);

		if (!PathOK)
		{
			destination = Unit.FindOneAvailableDestination(Position, destination, ref PathOK);
		}

		if (PathOK)
		{
			if (Unit.NavPathWrapper.status == UnityEngine.NavMeshPathStatus.PathComplete || Unit.NavPathWrapper.status == UnityEngine.NavMeshPathStatus.PathPartial)
			{
				// Two or more corners: the first is dropped, as in the A* branch. A single corner
				// is kept, and zero corners fail.
				if (Unit.NavPathWrapper.corners.Length >= 2)
				{
					m_waypoints.Clear();
					m_waypoints.AddRange(Unit.NavPathWrapper.corners);
					m_waypoints.RemoveAt(0);
					if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
					{
						int hash = 184549375;

						for (int i = 0; i < m_waypoints.Count; i++)
						{
							hash ^= m_waypoints[i].GetStateHash();
						}

						var logbuilder = Utility.GetLogBuilder();

						logbuilder.AppendFormat("Soldier{0}NavResultresult Pos:{1} Des:{2} WayPointsHash:{3}",
							Index,
							Position.GetStateHash(),
							destination.GetStateHash(),
							hash);
						LockStep.LSDeterminismTester.LogLogicBehaviour(logbuilder.ToString());
						logbuilder.Length = 0;
						logbuilder.Append("Path:");
						for (int i = 0; i < m_waypoints.Count; i++)
						{
							logbuilder.Append(m_waypoints[i].GetLog()).Append(" ");
						}
						LockStep.LSDeterminismTester.LogLogicBehaviour(logbuilder.ToString());
					}

					destination = m_waypoints[m_waypoints.Count - 1];
				}
				else if (Unit.NavPathWrapper.corners.Length == 1)
				{
					m_waypoints.Clear();
					m_waypoints.AddRange(Unit.NavPathWrapper.corners);
					destination = m_waypoints[m_waypoints.Count - 1];
				}
				else
				{
					m_waypoints.Clear();
					return false;
				}
			}
			else
			{
				m_waypoints.Clear();
				return false;
			}
		}
		else
		{
			m_waypoints.Clear();
			return false;
		}

		Destination = destination;
		return true;
    }

	/// <summary>
	/// Position and m_targetPosition are left as they are, so UpdatePushForce still pulls the unit
	/// onto its last target position.
	/// </summary>
	public override void Stop()
	{
		m_waypoints.Clear();
	}
	
	public override void Select()
	{
		m_selected = true;
		m_render.IsSeleted = m_selected;
	}

	public override void UnSelect()
	{
		m_selected = false;
		m_render.IsSeleted = m_selected;
	}

	protected override void InternalHit()
	{
		// For example, Life 30 of an InitialLife of 120 shows as 0.25.
		m_render.LifePercent = (Life / InitialLife).FloatValue;
	}

	internal override void Hide()
	{
		m_render.Hide();
	}
	
	internal override void Show()
	{
		m_render.Show();
	}

	public virtual void DisappearAndDestroy()
	{
		Messenger.Broadcast("MSG_MERCENARY_DESTROIED", this);
		Destroy();
	}

	/// <summary>
	/// Does nothing while dead, transformed or without a target; otherwise faces the hit point,
	/// fires through DoShoot and adds the AttackRate stat to ShootTimer.
	/// </summary>
	public override void Shoot()
	{
        if (IsDead)
        {
            return; 
        }
        if (IsTransForm)
        {
            return;
        }
        if (Target != null)
        {
            Vector3 direction = Target.GetHitPosition() - Position;
            LookAt(direction);
            DoShoot();
            ShootTimer += GetBattleStats(CorePlayStatsAttributeType.AttackRate);
        }
	}

	virtual public void DoShoot()
	{
	}
	
    /// <summary>
    /// Coroutine: invulnerable for durability seconds, then clears both Invulnerable and IsDead.
    /// </summary>
    private IEnumerator SetInvincibility(float durability)
	{
		Invulnerable = true;

		yield return new WaitForSeconds(durability);

		Invulnerable = false;
		IsDead = false;
	}

    /// <summary>
    /// m_hasBeenKilled makes repeated calls return at once. The base kill runs before the render
    /// kill and the destroy broadcast. The death animation is added afterwards, only for
    /// non-soldier units not ejected.
    /// </summary>
    protected override void InternalKill()
    {
        if (m_hasBeenKilled)
            return;

        m_hasBeenKilled = true;

        base.InternalKill();

        m_render.Kill(ExplodeOnKill, KillTimer);

		DisappearAndDestroy();
        if (MercenaryEjection || PartBattleUnitInfo.UnitInfo.isSoldier == "Yes")
        {
            return;
        }
        m_render.Animations.Add(new UnitMercenaryDeathAnimation("death",false,false));
    }

	protected bool IsBlackSquad()
	{
		return TeamInformation.Name == "Black";
	}
    #region 黑隊的攻速增加和造成的傷害減少邏輯

    /// <summary>
    /// Counted down by CdUpdate on every LogicUpdate, even with stopMove set; with time 2 and dt
    /// 0.5, EndCdTime runs on the fourth tick.
    /// </summary>
    public void StartCdTime(float time)
    {
        m_cdTime = time;
        m_isCdStatus = true;
    }

    /// <summary>
    /// Overridable hook that runs when the countdown reaches zero.
    /// </summary>
    public virtual void EndCdTime()
    {
        m_isCdStatus = false;
    }

    public bool GetIsCdStatus()
    {
        return m_isCdStatus;
    }
    float m_cdTime = 0f;
    bool m_isCdStatus = false;
    private void CdUpdate(float dt)
    {
        if (m_isCdStatus == true)
        {
            m_cdTime -= dt;
            if (m_cdTime <= 0)
            {
                EndCdTime();
            }
        }
    }
    #endregion

    protected float m_skillCDTimer = 0f;
    protected bool m_isReleasingSkill = false;

    public float SkillCDTimer
    {
        get { return this.m_skillCDTimer; }
    }

    public bool IsReleasingSkill
    {
        get { return this.m_isReleasingSkill; }
    }


    /// <summary>
    /// Succeeds only when CanReleaseSkill allows it, by default when no release is in progress, so
    /// a second call returns false until StopReleaseSkill.
    /// </summary>
    public virtual bool TryReleaseSkill()
    {
        MercenaryBehaviourInfos Infos = GetBehaviourInfos();

        if (this.CanReleaseSkill())
        {
            this.UnitState = CorePlayBattleUnitState.State_1;
            this.m_isReleasingSkill = true;
            return true;
        }

        return false;
    }

    public virtual void StopReleaseSkill()
    {
        if (!this.IsReleasingSkill)
        {
            return;
        }

        // Restores the default unit state; it is skipped when no release is active, so a state set
        // elsewhere is kept.
        this.UnitState = CorePlayBattleUnitState.Default;
        this.m_isReleasingSkill = false;
    }

    /// <summary>
    /// Overrides can add conditions such as a cooldown on top of the release-in-progress check.
    /// </summary>
    public virtual bool CanReleaseSkill()
    {
        return !this.IsReleasingSkill;
    }
}
