/*
 * Defines a computer-controlled ground vehicle unit that moves straight toward one navmesh
 * waypoint at a time and never shoots. Create builds the squad from config data. Initialize then
 * wires the MonoBehaviour, render, timers and AI, and InitializePosition makes the unit start at
 * rest. Each logic tick advances the timers and movement and checks whether the unit is on screen,
 * muting or restoring the sounds registered through StartEventFeedback. Hits tint the render by
 * remaining life; death removes the unit from its squad, stops sounds and plays the death
 * animation.
 */
using System.Collections.Generic;
using LockStep;
using UnityEngine;

public class RotoTank : Unit
{
	private RotoTankRender m_render;

	public RotoTankMonoBehavior m_monoBehaviour;

	/// <summary>
	/// Per-key elapsed seconds, increased by dt every logic tick.
	/// </summary>
	public Dictionary<string, float> Timers;

	public List<string> LoopingSounds;

	public List<string> RepetitiveIndexes = new List<string>();

	public List<string> RepetitiveIndexesNotSelected = new List<string>();

	/// <summary>
	/// Keyed by audio ID; each entry keeps the volume the sound had when registered, so unmuting
	/// can restore it.
	/// </summary>
	private Dictionary<string, RunningSound> m_RunningSounds = new Dictionary<string, RunningSound>();

	public Vector3 InitialPosition;

	public Vector3 TargetPoint;

	public float Speed = 1f;

	private Vector3[] m_waypoints;

	private bool m_isMoving;

	private PartGenericUnit m_partGenericUnit;

	/// <summary>
	/// Set once speed reaches its floor of 5, so the stop sound plays only once per approach.
	/// </summary>
	private bool m_deceleratingSoundPlayed;

	/// <summary>
	/// Counts down to the next on-screen check.
	/// </summary>
	private float m_updateScreenTimer;

	public override float Spacing => 2f;

	public override float Radius => 3f;

	public override bool HasDestination => false;

	public string AnimationRootName => "TW_ToupieA(Clone)";

	public PartGenericUnit PartGenericUnit
	{
		get
		{
			// Looks the part up once, adds it if absent, and caches it.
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

	public static Squad Create(int factionsId, Vector3 position, int itemType, int itemUpgrade)
	{
		global::dataconfig.corpsConfig corpsConfig = ResBinData.Instance.GetCorpsConfig(itemType, itemUpgrade);
		// A missing config is logged and no squad is created.
		if (corpsConfig == null)
		{
			Logger.LogError($"defense {(cs.EnmCorpsType)itemType},level {itemUpgrade} create error!!!");
			return null;
		}
		return SoldiersManager.Instance.CreateASquadOfVer2(corpsConfig.unitId, factionsId, UnitTeamType.Computer, position, null, 0, addLeader: true, string.Empty, latePresenceBuild: false, noSquadCollider: false, displayCross: true);
	}

	private void InitRender(RotoTankMonoBehavior obj)
	{
		m_render = new RotoTankRender(obj, Position, Squad.FactionsId);
	}

	public override UnitRender GetRender()
	{
		return m_render;
	}

	public override void Initialize()
	{
		// This must come first, because the render, the looping sound list and the level all read
		// from this component.
		m_monoBehaviour = GameObject.GetComponent<RotoTankMonoBehavior>();
		CylinderSize = FInt.Create(3.0);
		InitRender(m_monoBehaviour);
		Timers = new Dictionary<string, float>();
		// Copied, so later changes to the list leave the component's array untouched.
		LoopingSounds = new List<string>(m_monoBehaviour.AllLoppingSounds);
		Squad.DisableShoot = true;
		Squad.AddAI(PartBattleUnitInfo.UnitInfo.AIName, 0.2f);
		PartGenericUnit.Level = m_monoBehaviour.Level;
	}

	public override void InitializePosition(Vector3 position)
	{
		GameObject.transform.position = position;
		Position = position;
		Destination = position;
		TheoryDestination = position;
		AreaToDefend = position;
		InitialPosition = position;
		// Every destination field is set to the start point, so UpdateMovement sees zero distance
		// and the unit starts at rest.
		PartGenericUnit.WantedDestination = position;
	}

	protected override void InternalHit()
	{
		float percent = (Life / InitialLife).FloatValue;
		m_render.UpdateLifeColor(percent);
		// Only one hit animation runs at a time; hits while it plays only update the tint.
		if (m_render.GetAnimation<UnitAnimationHit>() == null)
		{
			m_render.Animations.Add(new UnitAnimationHit("Hit", GameObject));
		}
		base.InternalHit();
	}

	protected override void InternalKill()
	{
		Squad.AITree = null;
		Squad.ComputeCenterOfMass();
		Squad.Remove(this);
		StopAllLoopingSounds();
		UnitEventsManager.Instance.HardStopEvent(GameObject);
		ResetColorVehicle();
		UnitEventsManager.Instance.CallEvent("RotoTankDeath", GameObject, AnimationRootName, this);
		CorePlayManager.CoroutineMgr.RunCoroutine(m_render.DeadAnimation());
		base.InternalKill();
	}

	public override void LogicUpdate(bool stopMove, float dt)
	{
		UpdateScreenSound(dt);
		// Iterates a copy so that writes through the indexer do not touch the collection being
		// enumerated.
		foreach (KeyValuePair<string, float> item in new Dictionary<string, float>(Timers))
		{
			float value = item.Value + dt;
			Timers[item.Key] = value;
		}
		m_isMoving = UpdateMovement(dt);
		if (LSDeterminismTester.NeedLogLogicBehaviour)
		{
			LSDeterminismTester.LogLogicBehaviour($"RotoTank {Index} state hash {GetStateHash()} baseHash{base.GetStateHash()}");
		}
	}

	public bool UpdateMovement(float dt)
	{
		// Movement is flat: height is dropped from the direction, and the new position's y is
		// always 0.
		Vector3 toDestination = Destination - Position;
		toDestination.y = 0f;
		float sqrMagnitude = toDestination.sqrMagnitude;
		float distance = Mathf.Sqrt(sqrMagnitude);
		// Speed eases off near the target: twice the remaining distance, bounded by 5 and the
		// MoveSpeed stat. Example: with MoveSpeed 8, a distance of 10 gives 20, clamped to 8; a
		// distance of 1 gives 2, raised to 5.
		float speed = Mathf.Clamp(distance * 2f, 5f, GetBattleStats(CorePlayStatsAttributeType.MoveSpeed));
		// At the speed floor the level's stop sound plays once; level 2, for example, gives
		// Fol_Veh_Rototank02_StopRun. The flag resets only after speed is back at MoveSpeed.
		if (!m_deceleratingSoundPlayed && Mathf.Abs(speed - 5f) <= 0.01f)
		{
			m_deceleratingSoundPlayed = true;
			AudioController.Play("Fol_Veh_Rototank0" + m_monoBehaviour.Level + "_StopRun");
		}
		else if (m_deceleratingSoundPlayed && Mathf.Abs(speed - GetBattleStats(CorePlayStatsAttributeType.MoveSpeed)) <= 0.01f)
		{
			m_deceleratingSoundPlayed = false;
		}
		float step = speed * dt;
		// The comparison is squared to avoid a square root. When the remaining distance fits
		// inside this tick's step, the unit snaps onto the destination and reports that it is no
		// longer moving.
		if (sqrMagnitude > step * step)
		{
			float d = step / Mathf.Sqrt(sqrMagnitude);
			Position = new Vector3(Position.x + d * toDestination.x, 0f, Position.z + d * toDestination.z);
			return true;
		}
		Position = new Vector3(Destination.x, 0f, Destination.z);
		return false;
	}

	public override bool SetDestination(Vector3 destination)
	{
		PartGenericUnit.WantedDestination = destination;
		// TheoryDestination always keeps the requested target, while Destination becomes the first
		// path waypoint.
		bool hasPath = Unit.NavPathWrapper.CalculatePath(Position, destination, SoldiersManager.NavmeshPassableMask);
		TheoryDestination = destination;
		if (hasPath)
		{
			Vector3[] corners = Unit.NavPathWrapper.corners;
			// The first corner is skipped and the rest are stored as waypoints. A path with fewer
			// than two corners counts as no path, and Destination then falls back to the requested
			// point.
			if (corners.Length >= 2)
			{
				m_waypoints = new Vector3[corners.Length - 1];
				System.Array.Copy(corners, 1, m_waypoints, 0, corners.Length - 1);
				destination = m_waypoints[0];
			}
			else
			{
				m_waypoints = null;
				hasPath = false;
			}
		}
		else
		{
			m_waypoints = null;
		}
		Destination = destination;
		return hasPath;
	}

	public int WayPointCount()
	{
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

	public override void Stop()
	{
	}

	private void UpdateScreenSound(float dt)
	{
		// The check runs at short, varying intervals rather than on every tick.
		m_updateScreenTimer -= dt;
		if (m_updateScreenTimer < 0f)
		{
			Vector3 viewportPosition = Camera.main.WorldToViewportPoint(Position);
			// The viewport bounds have margins: 5% beyond the left, right and top edges and 15%
			// below the bottom. OnScreen changes, and sounds are muted or restored, only when the
			// state flips.
			if (viewportPosition.x > -0.05f && viewportPosition.x < 1.05f && viewportPosition.y < 1.05f && viewportPosition.y > -0.15f)
			{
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
			// Example: viewport x 0.5 gives 0.01 * 1.5 = 0.015 s. C# % keeps the sign, so x -0.04
			// gives 0.0096 s.
			m_updateScreenTimer = 0.01f * (1f + viewportPosition.x % 2f);
		}
	}

	private void MuteSounds(bool mute)
	{
		foreach (RunningSound value in m_RunningSounds.Values)
		{
			// Muting sets the volume to 0; unmuting restores the volume recorded in
			// StartEventFeedback.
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
		if (unitEvent != null)
		{
			for (int i = 0; i < unitEvent.Sounds.Count; i++)
			{
				AudioObject audioObject = unitEvent.Sounds[i];
				// Null sounds and audio IDs already registered are skipped, so the first recorded
				// volume is kept.
				if (!(audioObject == null) && !m_RunningSounds.ContainsKey(audioObject.audioID))
				{
					RunningSound runningSound = new RunningSound();
					runningSound.Item = audioObject;
					runningSound.RestoredVolume = audioObject.volume;
					m_RunningSounds.Add(audioObject.audioID, runningSound);
				}
			}
		}
	}

	public override void StopEventFeedback(UnitEvent unitevent)
	{
		for (int i = 0; i < unitevent.SoundsName.Count; i++)
		{
			string key = unitevent.SoundsName[i];
			// Names that were never registered are ignored. Found sounds are stopped and
			// forgotten, so they are no longer muted or restored.
			if (m_RunningSounds.TryGetValue(key, out var value))
			{
				value.Item.Stop();
				m_RunningSounds.Remove(key);
			}
		}
	}

	public override void RenderStateUpdate(float dt)
	{
		base.RenderStateUpdate(dt);
		// Hands the logic position to the render after the base update.
		m_render.LogicPosition.Value = Position;
	}

	public Dictionary<string, Transform> GetReferencePositions()
	{
		return m_render.ReferencePositions;
	}
}
