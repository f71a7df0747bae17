/// <summary>
/// Simulates a van unit in the lockstep logic and feeds its render. Initialize wires up the
/// VanMonoBehavior, a VanRender, the looping-sound names, an AI and the HP bar. Each LogicUpdate
/// advances named timers, moves straight toward Destination at a fixed rate and records whether the
/// van moved; RenderStateUpdate then hands Position and facing to the render for interpolation.
/// SetDestination turns a navmesh path into waypoints and aims at the first one. Hits and death
/// update the render, the sounds and the unit events.
/// </summary>
public class Van : Unit
{
	private VanRender m_render;

	public VanMonoBehavior m_monoBehaviour;

	public System.Collections.Generic.Dictionary<string, float> Timers;

	public System.Collections.Generic.List<string> LoopingSounds;

	public UnityEngine.Vector3 InitialPosition;

	public UnityEngine.Vector3 TargetPoint;

	private System.Collections.Generic.Dictionary<string, RunningSound> m_RunningSounds = new System.Collections.Generic.Dictionary<string, RunningSound>();

	private UnityEngine.Vector3[] m_waypoints;

	private bool m_isMoving;

	private PartGenericUnit m_partGenericUnit;

	private float m_updateScreenTimer;

	public UnityEngine.Vector3 m_direction = new UnityEngine.Vector3(-1f, 0f, -1f);

	public float Speed = 1f;

	public static Squad Create(int factionsId, UnityEngine.Vector3 position, int itemType, int itemUpgrade)
	{
		// The config is looked up by corps type and upgrade level.
		dataconfig.corpsConfig corpsConfig = ResBinData.Instance.GetCorpsConfig(itemType, itemUpgrade);
		// A null config is logged and no squad is created.
		if (corpsConfig == null)
		{
			UnityEngine.Logger.LogError(string.Format("defense {0},level {1} create error!!!", (cs.EnmCorpsType)itemType, itemUpgrade), UnityEngine.LogLevel.Error, "NONE");
			return null;
		}
		return SoldiersManager.Instance.CreateASquadOfVer2(corpsConfig.unitId, factionsId, UnitTeamType.Computer, position, null, 0, true, string.Empty, false, false, true);
	}

	public override float Spacing => 2f;

	public override float Radius => 3f;

	public override bool HasDestination => false;

	public string AnimationRootName => "TW_Transport";

	public PartGenericUnit PartGenericUnit
	{
		get
		{
			// The part is looked up once, added to the container when missing, and cached in the
			// field.
			if (m_partGenericUnit == null)
			{
				m_partGenericUnit = PartsContainer.GetPart<PartGenericUnit>();
				if (m_partGenericUnit == null)
				{
					m_partGenericUnit = PartsContainer.AddPart<PartGenericUnit>();
				}
			}
			return m_partGenericUnit;
		}
	}

	private void InitRender(VanMonoBehavior obj)
	{
		m_render = new VanRender(obj, Position, Squad.FactionsId);
		// Facing starts from m_direction, which defaults to (-1,0,-1), a diagonal toward negative
		// X and Z.
		m_render.LogicRotation.Value = UnityEngine.Quaternion.LookRotation(m_direction);
	}

	public override void Initialize()
	{
		// The behaviour is fetched first because the render, the sound list and the level all read
		// it.
		m_monoBehaviour = GameObject.GetComponent<VanMonoBehavior>();
		CylinderSize = FInt.Create(3.0);
		InitRender(m_monoBehaviour);
		Timers = new System.Collections.Generic.Dictionary<string, float>();
		// The behaviour's array is copied into a list of its own, which StopAllLoopingSounds
		// walks.
		LoopingSounds = new System.Collections.Generic.List<string>(m_monoBehaviour.AllLoppingSounds);
		Squad.DisableShoot = true;
		Squad.AddAI(PartBattleUnitInfo.UnitInfo.AIName, 0.2f);
		PartGenericUnit.Level = m_monoBehaviour.Level;
		m_render.InitHpProgress(PartBattleUnitInfo.UnitInfoId, Life.IntValue);
		UnitEventsManager.Instance.CallEvent("VanStartUp", GameObject, AnimationRootName, this);
	}

	public override void InitializePosition(UnityEngine.Vector3 position)
	{
		// Every destination field is set to the spawn point, so UpdateMovement sees zero distance
		// and the van starts at rest.
		GameObject.transform.position = position;
		Position = position;
		Destination = position;
		TheoryDestination = Destination;
		AreaToDefend = position;
		InitialPosition = position;
		PartGenericUnit.WantedDestination = position;
	}

	protected override void InternalHit()
	{
		// A fixed-point ratio: 250 life out of 1000 gives 0.25, which drives both the tint and the
		// HP bar.
		FInt fInt = Life / InitialLife;
		float percent = fInt.FloatValue;
		m_render.UpdateLifeColor(percent);
		m_render.UpdateHpProgress(percent, Life.IntValue);
		if (m_render.GetAnimation<UnitAnimationHit>() == null)
		{
			m_render.Animations.Add(new UnitAnimationHit("Hit", GameObject));
		}
		base.InternalHit();
	}

	protected override void InternalKill()
	{
		// The AI is cleared and the squad's center of mass recomputed before the van leaves the
		// squad.
		Squad.AITree = null;
		Squad.ComputeCenterOfMass();
		Squad.Remove(this);
		m_render.m_isDead = true;
		StopAllLoopingSounds();
		ResetColorVehicle();
		// Any event still running on the object is stopped hard before the death event starts.
		UnitEventsManager.Instance.HardStopEvent(GameObject);
		UnitEventsManager.Instance.CallEvent("VanDeadAnimation", GameObject, AnimationRootName, this);
		CorePlayManager.CoroutineMgr.RunCoroutine(m_render.DeadAnimation());
		CorePlayManager.CoroutineMgr.RunCoroutine(TryDoRangeAttackWhenDead());
		base.InternalKill();
	}

	public override void LogicUpdate(bool stopMove, float dt)
	{
		UpdateScreenSound(dt);
		// The loop iterates over a copy, so writing back into Timers cannot disturb the
		// enumeration; each timer grows by dt, for example 1.2 + 0.1 = 1.3.
		System.Collections.Generic.Dictionary<string, float> timersCopy = new System.Collections.Generic.Dictionary<string, float>(Timers);
		foreach (System.Collections.Generic.KeyValuePair<string, float> item in timersCopy)
		{
			float value = item.Value + dt;
			Timers[item.Key] = value;
		}
		// IsMoving reports this result until the next logic step.
		m_isMoving = UpdateMovement(dt);
		if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
		{
			LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Van {0} state hash {1} baseHash{2} dirHash{3}", Index, GetStateHash(), base.GetStateHash(), m_direction.GetStateHash()));
		}
	}

	public bool UpdateMovement(float dt)
	{
		if (IsDead)
		{
			return false;
		}
		// Movement ignores height: y is dropped from the offset, and Position is always set at y
		// 0.
		UnityEngine.Vector3 toDestination = Destination - Position;
		toDestination.y = 0f;
		float sqrMagnitude = toDestination.sqrMagnitude;
		// Example: Speed 1 and dt 0.1 give a step of 0.5. With the destination 3 away, stepRatio
		// is 1/6 and the van moves 0.5 along the offset. Once it is within 0.5, it snaps onto the
		// destination and reports that it is not moving.
		float step = 5f * Speed * dt;
		if (sqrMagnitude > step * step)
		{
			float stepRatio = step / UnityEngine.Mathf.Sqrt(sqrMagnitude);
			Position = new UnityEngine.Vector3(Position.x + stepRatio * toDestination.x, 0f, Position.z + stepRatio * toDestination.z);
			return true;
		}
		Position = new UnityEngine.Vector3(Destination.x, 0f, Destination.z);
		return false;
	}

	public override bool SetDestination(UnityEngine.Vector3 destination)
	{
		PartGenericUnit.WantedDestination = destination;
		TheoryDestination = destination;
		bool pathFound = Unit.NavPathWrapper.CalculatePath(Position, destination, SoldiersManager.NavmeshPassableMask);
		if (pathFound)
		{
			UnityEngine.Vector3[] corners = Unit.NavPathWrapper.corners;
			if (corners.Length >= 2)
			{
				// Corner 0 is the start point and is dropped: corners A, B, C give waypoints B, C,
				// and only B becomes Destination here.
				m_waypoints = new UnityEngine.Vector3[corners.Length - 1];
				System.Array.Copy(corners, 1, m_waypoints, 0, corners.Length - 1);
				destination = m_waypoints[0];
			}
			else
			{
				// A path with fewer than two corners counts as not found. In both failure cases,
				// Destination becomes the requested point itself and the method returns false.
				m_waypoints = null;
				pathFound = false;
			}
		}
		else
		{
			m_waypoints = null;
		}
		Destination = destination;
		return pathFound;
	}

	public int WayPointCount()
	{
		// Returns 0 when no path has been set or the last one failed.
		if (m_waypoints == null)
		{
			return 0;
		}
		return m_waypoints.Length;
	}

	public override bool IsMoving()
	{
		return m_isMoving;
	}

	/// <summary>
	/// Stop requests are ignored.
	/// </summary>
	public override void Stop()
	{
	}

	private void UpdateScreenSound(float dt)
	{
		m_updateScreenTimer -= dt;
		if (m_updateScreenTimer < 0f)
		{
			// The viewport box is widened by 0.05 on the left, right and top and by 0.15 at the
			// bottom.
			UnityEngine.Vector3 viewportPos = UnityEngine.Camera.main.WorldToViewportPoint(Position);
			if (viewportPos.x > -0.05f && viewportPos.x < 1.05f && viewportPos.y < 1.05f && viewportPos.y > -0.15f)
			{
				// Volume changes only when the on-screen state flips, not on every check.
				if (!PartGenericUnit.OnScreen)
				{
					PartGenericUnit.OnScreen = true;
					MuteSounds(mute: false);
				}
			}
			else if (PartGenericUnit.OnScreen)
			{
				PartGenericUnit.OnScreen = false;
				MuteSounds(mute: true);
			}
			// The next check comes after 0.01*(1 + x % 2) seconds: x 0.5 gives 0.015, and because
			// C# % keeps the sign, x -0.03 gives 0.0097.
			m_updateScreenTimer = 0.01f * (1f + viewportPos.x % 2f);
		}
	}

	private void MuteSounds(bool mute)
	{
		foreach (RunningSound value in m_RunningSounds.Values)
		{
			// Unmuting restores the volume saved when the sound was registered.
			value.Item.volume = ((!mute) ? value.RestoredVolume : 0f);
		}
	}

	public void StopAllLoopingSounds()
	{
		for (int i = 0; i < LoopingSounds.Count; i++)
		{
			AudioController.Stop(LoopingSounds[i]);
		}
	}

	public override void StartEventFeedback(UnitEvent unitEvent)
	{
		if (unitEvent == null)
		{
			return;
		}
		for (int i = 0; i < unitEvent.Sounds.Count; i++)
		{
			AudioObject audioObject = unitEvent.Sounds[i];
			// Null audio objects and IDs already tracked are skipped, so the volume from the first
			// registration is kept.
			if (!(audioObject == null) && !m_RunningSounds.ContainsKey(audioObject.audioID))
			{
				RunningSound runningSound = new RunningSound();
				runningSound.Item = audioObject;
				runningSound.RestoredVolume = audioObject.volume;
				m_RunningSounds.Add(audioObject.audioID, runningSound);
			}
		}
	}

	public override void StopEventFeedback(UnitEvent unitevent)
	{
		for (int i = 0; i < unitevent.SoundsName.Count; i++)
		{
			string key = unitevent.SoundsName[i];
			// Only names that match a tracked audio ID are stopped and removed.
			if (m_RunningSounds.TryGetValue(key, out RunningSound value))
			{
				value.Item.Stop();
				m_RunningSounds.Remove(key);
			}
		}
	}

	private System.Collections.Generic.IEnumerator<float> TryDoRangeAttackWhenDead()
	{
		// Waits 1.7 s after death, then only ends the VanDeadAnimation event.
		yield return CorePlayManager.CoroutineMgr.WaitForSeconds(1.7f);
		UnitEventsManager.Instance.CallStopEvent("VanDeadAnimation", GameObject, AnimationRootName, this);
	}

	public override void RenderStateUpdate(float dt)
	{
		base.RenderStateUpdate(dt);
		// Sets the current logic samples that VanRender blends between.
		m_render.LogicPosition.Value = Position;
		m_render.LogicRotation.Value = UnityEngine.Quaternion.LookRotation(m_direction);
	}

	public void AddWarning(float sign)
	{
		m_render.AddWarning(sign);
	}

	public void DeleteWarning()
	{
		m_render.DeleteWarning();
	}

	public System.Collections.Generic.Dictionary<string, UnityEngine.Transform> GetReferencePositions()
	{
		return m_render.ReferencePositions;
	}
}
