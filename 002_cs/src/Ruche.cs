/*
 * Runs a hive unit that spawns a chain of helicopters and steers them along a looping Catmull-Rom
 * curve. The curve leaves the hive's In, Reload and Out anchors, passes around a chosen enemy unit
 * and comes back. LogicUpdate does nothing unless the game is Playing and some enemy squad is
 * inside guard range. It creates the helicopter squads, at once the first time and after
 * DeadSpawnTime later. It then refreshes the path until the lead helicopter is on screen, and
 * after that samples the target's movement for prediction. Helicopters join through AddHelicopter
 * and move by calling IncrementCurvePercent and GetCurvePosition. A static counter shared by every
 * hive turns the looping flight sound on and off. On death, a coroutine plays tweens and smoke,
 * then kills the helicopters one by one.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LockStep;

public class Ruche : Unit
{
	/// <summary>
	/// Scales the sideways offset of the curve corners in ComputeLeftPosition and
	/// ComputeRightPosition; DeadAnimation also uses it as a wait in seconds.
	/// </summary>
	public const float CorrectionAmplitude = 0.6f;
	public const float ProximityThresholdSqr = 0.25f;
	/// <summary>
	/// Seconds between target samples; GetPredictedDirection scales the last sampled displacement
	/// by the fraction of this period that has passed.
	/// </summary>
	public const float PredictionPeriod = 0.1f;

	private int m_rucheType;
	public float SpaceBetweenHelicoptersCoefficient = 1f;

	/// <summary>
	/// Control points handed to CatmullRom; ComputePath rebuilds the list on each call.
	/// </summary>
	private List<UnityEngine.Vector3> m_curveWaypoints;
	/// <summary>
	/// Sampled curve points that helicopters index by their CurvePercent.
	/// </summary>
	private List<UnityEngine.Vector3> m_curvePositionsArray;
	private float m_pathTimer = 0f;
	private Unit m_target;

	private float m_predictingTimer = 0f;

	public UnityEngine.Vector3 ShootDirection;

	public float CurveIncrement = 0;
	/// <summary>
	/// Fractions along the curve where a sample equals the target position or the fourth waypoint;
	/// they stay unchanged when no sample matches.
	/// </summary>
	public float PercentTargetPlayerOnCurve = 0f;
	public float PercentFirstCorner = 0f;

	public List<Helicopter> Helicopters = new List<Helicopter>();
	public Helicopter FirstHelicopter;
	public Helicopter LastHelicopter;
	public float CurvePercent = 0f;
	public bool WaitingToLaunch;

	public bool ReloadingTime;
	public bool StartShoot;
	public int UnitTargetedCount;

	public bool FirstOnScreen;
	public bool OnScreen;
	public bool RucheOnScreen;
	//PREDICTION
	private UnityEngine.Vector3 m_lastPosition;
	private UnityEngine.Vector3 m_predictedDirection;
	private float m_distanceFromPlayer;
	//LifeColor
	private float m_timeBetweenLifeColor = 0f;
	private float m_lifeColorTimer = 0f;
	private Color m_lifeColor;
	private FInt m_initialLife;
	/// <summary>
	/// Shared by all hives: the number of hives whose lead helicopter is on screen. The loop sound
	/// starts when it rises from 0 and stops when it falls back to 0 or below.
	/// </summary>
	private static int s_helicopterCountOnScreen = 0;
	private RucheMonoBehavior m_ruche;
	/// <summary>
	/// Picks the side on which the curve wraps around the target: -1 uses the Right anchor for the
	/// first corner, any other value uses the Left anchor.
	/// </summary>
	public int RotationSide = 1;
	private bool m_initialized;
	/// <summary>
	/// Set by ComputePath when the Out anchor is nearer the target than the In anchor; it adds a
	/// detour waypoint and changes the anchor of the second corner.
	/// </summary>
	private bool m_byPassNeeded;
	public bool IsInAttackArea;

	//Respawn

	public bool ComeBack = true;
	public UnityEngine.Vector3 LastTargetPosition;
	public int SideDirection;
	private bool m_squadsCreated = false;
	private bool m_attacking = true;
	private bool IsFirstCreateSquad = true;
	private bool m_helicopterCreateDelayStatus = false;

	private HpProgressNew m_hpPro;

	public bool WaveAttacked;

	/// <summary>
	/// Logs when no corps config exists and creates no squad.
	/// </summary>
	public static Squad Create(int factionsId, UnityEngine.Vector3 position, int itemType, int itemUpgrade)
	{
		// Returns null and logs the corps type and level when no config exists for this type and
		// upgrade.
		dataconfig.corpsConfig corpsCfg = ResBinData.Instance.GetCorpsConfig(itemType, itemUpgrade);
		if (corpsCfg == null) { UnityEngine.Logger.LogError(string.Format("defense {0},level {1} create error!!!", (cs.EnmCorpsType)itemType, itemUpgrade)); return null; }

		Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(corpsCfg.unitId, factionsId, UnitTeamType.Computer,
			UnityEngine.Vector3.zero, null, 0, true, string.Empty, false, false, true);
		return squad;
	}

	public float DistanceMaxTargetingPlayerSqr
	{
		get
		{
			// Squared, so it can be compared with sqrMagnitude without a square root; a guard
			// range of 10 gives 100.
			float guardRange = GetBattleStats(CorePlayStatsAttributeType.GuardRange);
			return guardRange * guardRange;
		}
	}

	public float DistanceMinimumFromPlayerSqr
	{
		get
		{
			return m_ruche.DistanceMinimumRecomputing *
				m_ruche.DistanceMinimumRecomputing;
		}
	}

	public int HelicopterSpawnCount
	{
		get { return m_ruche.HelicopterSpawnCount; }
	}

	public UnityEngine.Vector3 InPosition
	{
		get { return m_ruche.In.position; }
	}

	public UnityEngine.Vector3 OutPosition
	{
		get { return m_ruche.Out.position; }
	}

	public UnityEngine.Vector3 ReloadingPosition
	{
		get { return m_ruche.Reload.position; }
	}

	public UnityEngine.Vector3 RightPosition
	{
		get { return m_ruche.Right.position; }
	}

	public UnityEngine.Vector3 LeftPosition
	{
		get { return m_ruche.Left.position; }
	}

	public Transform[] ExitPositions
	{
		get { return m_ruche.ExitPositions; }
	}

	public float HighPositionReloading
	{
		get { return m_ruche.HeightMaxIn; }
	}

	public float LowPositionReloading
	{
		get { return m_ruche.HeightMinIn; }
	}

	public float MaxCurveAmplitude
	{
		get { return m_ruche.AmplitudeCurveMax; }
	}

	public float DelayBetweenHelicopters
	{
		get { return m_ruche.DelayBetweenHelicopters; }
	}

	public float DelayBetweenHelicoptersReloading
	{
		get { return m_ruche.DelayBetweenHelicoptersReloading; }
	}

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
		get { return false; }
	}

	/// <summary>
	/// Each helicopter calls this. Stage one waits for the first helicopter to enter the viewport,
	/// widened by 0.2 on every side (x = 1.1 still counts), and then counts this hive. Stage two
	/// marks OnScreen once the last helicopter is visible. The exit check below decrements the
	/// count once that last one leaves or ends its life.
	/// </summary>
	public void CheckLoopSound(Helicopter helicopter)
	{
		if (!FirstOnScreen)
		{
			if (helicopter.IsFirst)
			{
				UnityEngine.Vector3 viewPosition = Camera.main.WorldToViewportPoint(helicopter.Position);
				if (viewPosition.x > -0.2f && viewPosition.x < 1.2f && viewPosition.y < 1.2f && viewPosition.y > -0.2f)
				{
					if (s_helicopterCountOnScreen <= 0)
					{
						AudioController.Play("Fol_Veh_Hive_Fly_Lp");
					}
					s_helicopterCountOnScreen++;
					FirstOnScreen = true;
				}
			}
		}
		else
		{
			if (helicopter.IsLast)
			{
				UnityEngine.Vector3 viewPosition = Camera.main.WorldToViewportPoint(helicopter.Position);
				if (viewPosition.x > -0.2f && viewPosition.x < 1.2f && viewPosition.y < 1.2f && viewPosition.y > -0.2f)
				{
					OnScreen = true;
				}
			}
		}
		// Clearing both flags here lets the next pass start again at stage one.
		if (helicopter.IsLast && (OnScreen || helicopter.EndOfLife))
		{
			UnityEngine.Vector3 viewPosition = Camera.main.WorldToViewportPoint(helicopter.Position);
			if (helicopter.EndOfLife || viewPosition.x < -0.2f || viewPosition.x > 1.2f || viewPosition.y > 1.2f || viewPosition.y < -0.2f)
			{
				--s_helicopterCountOnScreen;
				if (s_helicopterCountOnScreen <= 0)
				{

					AudioController.Stop("Fol_Veh_Hive_Fly_Lp");
				}
				OnScreen = false;
				FirstOnScreen = false;
			}
		}

	}

	/// <summary>
	/// m_ruche must be fetched before InitHpProgress, which reads its transform. Resetting the
	/// static counter here clears counts left over from earlier hives.
	/// </summary>
	public override void Initialize()
	{
		m_ruche = GameObject.GetComponent<RucheMonoBehavior>();
		CylinderSize = 2.75f;
		Squad.DisableShoot = true;
		s_helicopterCountOnScreen = 0;
		InitHpProgress(PartBattleUnitInfo.UnitInfoId, Life.IntValue);
	}

	public void InitHpProgress(int unitId, int life)
	{
		var hpPos = m_ruche.transform.position;
		hpPos.y = 6.8f;
		m_hpPro = HpProgressNew.CreateHpPro(unitId);
		// Picks the friendly or the enemy bar style depending on whether the hive's faction is
		// hostile to the player's faction.
		if (!BattleDataCenter.Instance.IsEnemey(Squad.FactionsId, BattleDataCenter.Instance.CtrledPlayerFactionId))
		{
			m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOE);
		}
		else
		{
			m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOEEmy);
		}
		m_hpPro.SetLevel();
		// Starts full: fraction 1 with the starting life as the count.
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

	public override void InitializePosition(UnityEngine.Vector3 position)
	{
		GameObject.transform.position = position;
		Position = position;
		AreaToDefend = position;
	}

	/// <summary>
	/// Runs lazily from the first LogicUpdate during Playing, so the target is chosen from the
	/// squads that exist at that moment.
	/// </summary>
	void FinishInitialization()
	{
		if (m_target == null || m_target.IsDead)
		{
			FindTarget();
		}

		UpdatePath();

		m_ruche.VisualLow.renderer.material.SetFloat("_Cutoff", 0.4f);

		m_initialized = true;
	}

	/// <summary>
	/// The flag stops LogicUpdate from scheduling another coroutine while one is still waiting.
	/// </summary>
	private void DelayCreateSquad(float time)
	{
		m_helicopterCreateDelayStatus = true;
		CorePlayManager.CoroutineMgr.RunCoroutine(
			CreateSquadCoroutine(time));
	}

	IEnumerator<float> CreateSquadCoroutine(float delay = 0f)
	{
		yield return CorePlayManager.CoroutineMgr.WaitForSeconds(delay);
		m_helicopterCreateDelayStatus = false;
		CreateSquads();
	}

	/// <summary>
	/// Spawns HelicopterSpawnCount squads at the reload anchor. Each helicopter is tied to this
	/// hive through SetRuche.
	/// </summary>
	private void CreateSquads()
	{
		m_squadsCreated = true;
		for (int i = 0; i < m_ruche.HelicopterSpawnCount; ++i)
		{
			Squad squad = Helicopter.Create(
				Squad.FactionsId,
				ReloadingPosition,
				PartBattleUnitInfo.UnitSubType);

			Helicopter helicopter = squad.FirstUnit as Helicopter;
			helicopter.SetRuche(this);
		}
	}

	public override void RenderUpdate()
	{
		base.RenderUpdate();
		UpdateLifeColor();
		if (m_hpPro != null)
		{
			m_hpPro.SetPosition(new Vector3(Position.x, 7, Position.z));
		}
	}

	/// <summary>
	/// Returns true at the first unit in the guard group and false for a squad with no units.
	/// </summary>
	public bool IsInGuradUnitList(Squad playerSquad)
	{
		List<Unit> unit = playerSquad.Units;
		for (int j = 0; j < unit.Count; ++j)
		{
			Unit squadunit = unit[j];
			if (IsInGuardGroup(squadunit))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns early without updating flight when enemy squads exist but none is inside the guard
	/// range with a unit in the guard group.
	/// </summary>
	public override void LogicUpdate(Boolean stopMove, float dt)
	{
		if (ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing)
		{
			return;
		}
		if (!m_initialized)
		{
			FinishInitialization();
		}

		// The early return needs at least one enemy squad out of range and none in range. With no
		// enemy squads at all, both flags stay false and the update goes on.
		bool anyOutOfRange = false;
		bool anyInRange = false;
		for (int i = 0; i < SoldiersManager.Instance.Squads.Count; ++i)
		{
			Squad playerSquad = SoldiersManager.Instance.Squads[i];
			if (playerSquad.FactionsId == Squad.FactionsId)
			{
				continue;
			}
			m_distanceFromPlayer = (playerSquad.CenterOfMass - Position).sqrMagnitude;
			if (m_distanceFromPlayer > DistanceMaxTargetingPlayerSqr || !IsInGuradUnitList(playerSquad))
			{
				anyOutOfRange = true;
				continue;
			}
			anyInRange = true;
		}
		if (anyOutOfRange && !anyInRange)
		{
			ComeBack = true;
			return;
		}
		// Respawns once the squads are gone. Only the first creation is immediate; later ones wait
		// DeadSpawnTime through the coroutine.
		if (!m_squadsCreated || Helicopters.Count == 0)
		{
			if (!m_helicopterCreateDelayStatus)
			{
				if (IsFirstCreateSquad)
				{
					IsFirstCreateSquad = false;
					CreateSquads();
				}
				else
				{
					DelayCreateSquad(m_ruche.DeadSpawnTime);
				}
			}
		}
		if (ComeBack)
		{
			ComeBack = false;
		}
		// Two phases while attacking. Before the lead helicopter is on screen, the path is rebuilt
		// every 0.5 s or when the target is lost. Once it is visible, the target position is
		// latched once and prediction is sampled every PredictionPeriod.
		if (m_attacking && !FirstOnScreen)
		{
			IsInAttackArea = false;
			m_pathTimer += dt;
			if (m_pathTimer > 0.5f || m_target == null || m_target.IsDead)
			{
				UpdatePath();
			}
		}
		else if (m_attacking)
		{
			if (!IsInAttackArea)
			{
				IsInAttackArea = true;
				LastTargetPosition = m_target.Position;
			}
			m_predictingTimer += dt;
			if (m_predictingTimer > PredictionPeriod)
			{
				UpdatePredictedDirection();
			}
		}
	}

	/// <summary>
	/// SideDirection is -1 when the x offset to the target is smaller than the z offset, otherwise
	/// 1.
	/// </summary>
	public void CheckSideDirection()
	{
		if (m_target == null)
		{
			FindTarget();
		}
		UnityEngine.Vector3 direction = m_target.Position - Position;
		if (direction.x < direction.z)
		{
			SideDirection = -1;
		}
		else
		{
			SideDirection = 1;
		}
	}

	/// <summary>
	/// Flashes the meshes once life drops to 75% or less, using a flash period and a pause that
	/// depend on the life band. Above 0.6 it uses 0.25 s and a 1 s pause; above 0.4 it uses 0.25 s
	/// and 0.5 s; above 0.1 it uses 0.15 s and 0.25 s; at 0.1 or below it uses 0.15 s with no
	/// pause.
	/// </summary>
	private void UpdateLifeColor()
	{
		if (IsDead) { return; }
		float lifePercent = (float)Life / (float)m_initialLife;
		if (lifePercent > 0.75f)
		{
			return;
		}

		float timePeriod = 0.15f;
		float offsetTimePeriod = 0f;

		if (lifePercent > 0.6f)
		{
			timePeriod = 0.25f;
			offsetTimePeriod = 1f;
		}
		else if (lifePercent > 0.4f)
		{
			timePeriod = 0.25f;
			offsetTimePeriod = 0.5f;
		}
		else if (lifePercent > 0.1f)
		{
			timePeriod = 0.15f;
			offsetTimePeriod = 0.25f;
		}

		m_timeBetweenLifeColor += Time.deltaTime;
		if (m_timeBetweenLifeColor < offsetTimePeriod) { return; }

		m_lifeColorTimer += Time.deltaTime;
		// The sine term maps to [-1.5, 0.5]. C# % keeps the sign, so the grey level ends in
		// (-0.05, 0.45); for example sin = 1 gives 0.5, then 0.5 % 0.25 = 0, then 0.2.
		float value = (Mathf.Sin(m_lifeColorTimer * Mathf.PI / timePeriod) * 2f - 1) * 0.5f;
		value = value % 0.25f + 0.2f;
		m_lifeColor = new Color(value, value, value, m_ruche.Visual.color.a);
		MeshRenderer[] meshRenderer = GameObject.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer mesh in meshRenderer)
		{
			mesh.material.SetColor("_AddColor", m_lifeColor);
		}
		// After one flash period both timers reset and the add-colour returns to black, so the
		// next pause starts without a tint.
		if (m_lifeColorTimer > timePeriod)
		{
			m_lifeColorTimer = 0f;
			m_timeBetweenLifeColor = 0f;
			meshRenderer = GameObject.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer mesh in meshRenderer)
			{
				mesh.material.SetColor("_AddColor", Color.black);
			}
		}
	}

	public override void Stop()
	{

	}

	public void StartAttacking()
	{
		m_attacking = true;
	}

	public void EndAttacking()
	{
		m_attacking = false;
	}

	public void StartReloading()
	{

	}

	public void EndReloading()
	{

	}

	/// <summary>
	/// Picks a rotation side, normalising any result other than -1 to 1, then picks a new target
	/// and rebuilds the path.
	/// </summary>
	public void UpdateTarget()
	{
		RotationSide = LockStep.LSRandom.Range(-1, 1);
		if (RotationSide != -1)
		{
			RotationSide = 1;
		}
		FindTarget();
		UpdatePath();
	}

	public void IncrementCurvePercent(Helicopter helico)
	{

		// Moves one sample per call, because CurveIncrement is 1 / sample count; past 1 it wraps
		// to the start of the loop.
		helico.CurvePercent += CurveIncrement;
		if (helico.CurvePercent > 1f)
			helico.CurvePercent = 0f;
	}

	/// <summary>
	/// Finds the sample at floor(percent × count), clamped to the last index, then checks up to
	/// three following samples and returns the one nearest the helicopter. For example, with 40
	/// samples and 0.5 it starts at index 20 and checks 21 to 23.
	/// </summary>
	public UnityEngine.Vector3 GetCurvePosition(Helicopter helico, float offset = 0f)
	{
		int index = Mathf.FloorToInt(helico.CurvePercent * m_curvePositionsArray.Count);
		index = Mathf.Min(index, m_curvePositionsArray.Count - 1);

		UnityEngine.Vector3 position = m_curvePositionsArray[index];
		for (int i = index + 1; i < m_curvePositionsArray.Count && i < index + 4; ++i)
		{
			var dif = (helico.Position - position);
			if (dif.sqrMagnitude > (helico.Position - m_curvePositionsArray[i]).sqrMagnitude)
			{
				position = m_curvePositionsArray[i];
			}
		}

		if (helico.CurvePercent < 0f)
			helico.CurvePercent = 0f;
		return position;
	}

	/// <summary>
	/// Links helicopters into a Parent/Son chain in order of arrival. The one added when the count
	/// equals HelicopterSpawnCount - 1 becomes the last; with 5 to spawn, that is the fifth, at
	/// index 4.
	/// </summary>
	public int AddHelicopter(Helicopter helico)
	{
		int index = Helicopters.Count;
		if (Helicopters.Count == 0)
		{
			FirstHelicopter = helico;
			helico.IsFirst = true;
		}
		else
		{

			Helicopters[index - 1].Son = helico;
			helico.Parent = Helicopters[index - 1];
			if (Helicopters.Count == HelicopterSpawnCount - 1)
			{
				LastHelicopter = helico;
				helico.IsLast = true;
			}
		}
		Helicopters.Add(helico);
		return index;
	}

	/// <summary>
	/// Keeps the last position of a living target, so helicopters still have a point to aim at
	/// after the target dies.
	/// </summary>
	public UnityEngine.Vector3 GetTargetPosition()
	{
		if (m_target != null && !m_target.IsDead)
		{
			LastTargetPosition = m_target.Position;
		}
		return LastTargetPosition;
	}

	public UnityEngine.Vector3 GetPredictedDirection()
	{

		// For example, a sampled displacement of (2,0,0) with 0.05 s elapsed out of 0.1 gives
		// (1,0,0).
		return m_predictedDirection * m_predictingTimer / PredictionPeriod;
	}

	public UnityEngine.Vector3 UpdatePredictedDirection()
	{
		m_predictedDirection = m_target.Position - m_lastPosition;
		m_lastPosition = m_target.Position;
		m_predictingTimer = 0f;
		return LastTargetPosition;
	}

	/// <summary>
	/// Stops position updates and starts the death sequence as a Unity coroutine on the
	/// MonoBehaviour, then destroys the health bar.
	/// </summary>
	protected override void InternalKill()
	{
		base.InternalKill();
		m_ruche.UpdatePosition = false;
		ResetColorVehicle();
		m_ruche.StartCoroutine(DeadAnimation());

		if (m_hpPro != null) { UnityEngine.GameObject.Destroy(m_hpPro.gameObject); }
	}

	IEnumerator DeadAnimation()
	{
		AudioController.Play("Fol_Veh_Hive_Death");
		Squad.ComputeCenterOfMass();
		Squad.Remove(this);
		TweenScale ts = GameObject.GetComponent<TweenScale>();
		ts.enabled = true;
		// Unity's integer Random.Range excludes the maximum, so this returns -1, 0 or 1, and the
		// tilt is -6 only when it returns 0.
		float factor = UnityEngine.Random.Range(-1, 2) == 0 ? -6f : 6f;
		Quaternion curRotation = Quaternion.identity;
		Quaternion addRotation = Quaternion.Euler(Camera.main.transform.forward * factor);
		Quaternion newRotation = curRotation * addRotation;
		TweenRotation rot =
			TweenRotation.Begin(GameObject.transform.GetChild(0).gameObject, 0.35f, newRotation);
		// Holds the rotation until the scale tween has run for its duration.
		rot.delay = ts.duration;
		for (int i = Helicopters.Count - 1; i > -1; --i)
		{
			Helicopters[i].SetConfusion();
		}
		yield return new WaitForSeconds(CorrectionAmplitude);
		ShowSmoke(m_ruche.Smoke2);
		yield return new WaitForSeconds(0.15f);
		ShowSmoke(m_ruche.Smoke1);
		yield return new WaitForSeconds(CorrectionAmplitude);
		// Kills the helicopters from last to first, 0.2 s apart.
		for (int i = Helicopters.Count - 1; i > -1; --i)
		{
			yield return new WaitForSeconds(0.2f);
			Helicopters[i].Kill(true);
		}
	}

	private void ShowSmoke(Transform parent)
	{
		// Attaches a smoke effect at the parent's origin and grows it from zero to full scale over
		// 2 s.
		GameObject prefab = GameObjectExtension.Instantiate("Feedbacks/Smoke", Vector3.zero, Quaternion.identity);
		prefab.transform.parent = parent;
		prefab.transform.localPosition = Vector3.zero;
		prefab.transform.localScale = Vector3.one;
		TweenScale.Begin(prefab, 0f, Vector3.zero);
		TweenScale smoke = TweenScale.Begin(prefab, 2f, Vector3.one);

		// Swaps the tween's two default keys for a curve that reaches 0.3 at 10% of the time, then
		// grows more slowly to 1.
		smoke.animationCurve.RemoveKey(0);
		smoke.animationCurve.RemoveKey(0);
		smoke.animationCurve.AddKey(0f, 0f);
		smoke.animationCurve.AddKey(0.1f, 0.3f);
		smoke.animationCurve.AddKey(1f, 1f);

	}

	/// <summary>
	/// Does nothing without a target; otherwise it rebuilds the curve and restarts the 0.5 s
	/// refresh timer.
	/// </summary>
	public void UpdatePath()
	{
		if (m_target != null)
		{
			LastTargetPosition = m_target.Position;
			ComputePath(true);
			m_pathTimer = 0f;
		}
	}

	/// <summary>
	/// Gathers every unit of the other factions and starts from a random one. It then picks the
	/// unit with the smallest squared distance to any enemy squad's centre of mass below 1000. With
	/// no enemy units, m_target is left unchanged.
	/// </summary>
	private void FindTarget()
	{
		List<Unit> targets = new List<Unit>();
		List<Squad> playerSquads = SoldiersManager.Instance.Squads;
		for (int j = 0; j < playerSquads.Count; ++j)
		{
			Squad playerSquad = playerSquads[j];
			if (playerSquad.FactionsId == Squad.FactionsId)
			{
				continue;
			}
			targets.AddRange(playerSquad.Units);
		}
		if (targets.Count < 1)
		{
			return;
		}
		Unit target = targets[LockStep.LSRandom.Range(0, targets.Count)];
		float distance = 1000f;
		for (int i = 0; i < targets.Count; ++i)
		{
			Unit tempTarget = targets[i];
			for (int j = 0; j < playerSquads.Count; ++j)
			{
				Squad playerSquad = playerSquads[j];
				if (playerSquad.FactionsId == Squad.FactionsId)
				{
					continue;
				}
				float tempDistance = (tempTarget.Position - playerSquad.CenterOfMass)
					.sqrMagnitude;
				if (tempDistance < distance)
				{
					target = tempTarget;
					distance = tempDistance;
				}
			}

		}
		m_target = target;
	}

	/// <summary>
	/// Builds a corner point: the midpoint between the target and an anchor, plus that
	/// target-to-anchor vector rotated by QuaternionRotLeft and scaled by 0.6 × AmplitudeCurve. The
	/// offset is clamped to MaxCurveAmplitude; an anchor 10 away with AmplitudeCurve 1 gives 6,
	/// which a maximum of 4 cuts to 4.
	/// </summary>
	private Vector3 ComputeLeftPosition(bool lastCorner = false)
	{
		Vector3 playerToRuche;
		if (lastCorner && !m_byPassNeeded)
		{
			playerToRuche = InPosition - m_target.Position;
		}
		else if (RotationSide == -1)
		{
			playerToRuche = RightPosition - m_target.Position;
		}
		else
		{
			playerToRuche = OutPosition - m_target.Position;
		}
		Vector3 amplitude = GenericTool.QuaternionRotLeft * playerToRuche * CorrectionAmplitude * m_ruche.AmplitudeCurve;
		if (amplitude.sqrMagnitude > MaxCurveAmplitude * MaxCurveAmplitude)
		{
			amplitude = amplitude.normalized * MaxCurveAmplitude;
		}
		Vector3 position = m_target.Position + playerToRuche * 0.5f + amplitude;
		return position;
	}

	/// <summary>
	/// Mirror of ComputeLeftPosition, using QuaternionRotRight and the Left anchor when
	/// RotationSide is not -1.
	/// </summary>
	private Vector3 ComputeRightPosition(bool lastCorner = false)
	{
		Vector3 playerToRuche;
		if (lastCorner && !m_byPassNeeded)
		{
			playerToRuche = InPosition - m_target.Position;
		}
		else if (RotationSide != -1)
		{
			playerToRuche = LeftPosition - m_target.Position;
		}
		else
		{
			playerToRuche = OutPosition - m_target.Position;
		}
		Vector3 amplitude = GenericTool.QuaternionRotRight * playerToRuche * CorrectionAmplitude * m_ruche.AmplitudeCurve;
		if (amplitude.sqrMagnitude > MaxCurveAmplitude * MaxCurveAmplitude)
		{
			amplitude = amplitude.normalized * MaxCurveAmplitude;
		}
		Vector3 position = m_target.Position + playerToRuche * 0.5f + amplitude;
		return position;
	}

	private void ComputePath(bool updateCompute = false)
	{
		UnityEngine.Vector3 targetPosition = m_target.Position;

		if (m_curveWaypoints == null)
		{
			// The waypoint order is In, Reload and Out, then the first corner, the target, the
			// second corner, an optional detour anchor, and In, Reload and Out again.
			m_curveWaypoints = new List<UnityEngine.Vector3>()
			{
				InPosition,
				ReloadingPosition,
				OutPosition
			};
		}
		else
		{
			m_curveWaypoints.Clear();
			m_curveWaypoints.Add(InPosition);
			m_curveWaypoints.Add(ReloadingPosition);
			m_curveWaypoints.Add(OutPosition);
		}

		// True when the Out anchor is nearer the target than the In anchor. The second corner then
		// leans on the side anchor instead of In, and the opposite side anchor is added as a
		// detour.
		m_byPassNeeded = (OutPosition - targetPosition).sqrMagnitude < (InPosition - targetPosition).sqrMagnitude;

		if (RotationSide != -1)
		{
			m_curveWaypoints.Add(ComputeLeftPosition());
			m_curveWaypoints.Add(targetPosition);
			m_curveWaypoints.Add(ComputeRightPosition(true));
		}
		else
		{
			m_curveWaypoints.Add(ComputeRightPosition());
			m_curveWaypoints.Add(targetPosition);
			m_curveWaypoints.Add(ComputeLeftPosition(true));
		}
		if (m_byPassNeeded)
		{
			if (RotationSide != -1)
			{
				m_curveWaypoints.Add(RightPosition);
			}
			else
			{
				m_curveWaypoints.Add(LeftPosition);
			}
		}

		m_curveWaypoints.Add(InPosition);
		m_curveWaypoints.Add(ReloadingPosition);
		m_curveWaypoints.Add(OutPosition);
		if (m_curvePositionsArray == null)
		{
			m_curvePositionsArray = new List<UnityEngine.Vector3>();
		}
		else
		{
			m_curvePositionsArray.Clear();
		}
		CatMullRom.CatmullRom(m_curveWaypoints, m_curvePositionsArray, 5);

		// The curve fractions used by helicopters and by the percent markers below advance by this
		// amount for each sample.
		CurveIncrement = 1f / m_curvePositionsArray.Count;
		float percent = 0;
		for (int i = 0; i < m_curvePositionsArray.Count; ++i)
		{
			UnityEngine.Vector3 position = m_curvePositionsArray[i];
			// Unity's Vector3 == tolerates only a tiny difference, so this matches only when a
			// sample lands on the waypoint itself.
			if (position == targetPosition)
			{
				PercentTargetPlayerOnCurve = percent;
			}
			else if (position == m_curveWaypoints[3])
			{
				PercentFirstCorner = percent;
			}

			percent += CurveIncrement;
		}
		m_curveWaypoints.Add(InPosition);
	}

	/// <summary>
	/// Adds the hit animation only when none is running, then shows the remaining life fraction and
	/// count on the bar.
	/// </summary>
	protected override void InternalHit()
	{
		if (GetAnimation<UnitAnimationHit>() == null)
		{
			Animations.Add(new UnitAnimationHit("Hit", GameObject));
		}
		var hpProPercent = (float)Life / (float)InitialLife;
		UpdateHpProgress(hpProPercent, Life.IntValue);
	}

	public override void Shoot()
	{
	}
}
