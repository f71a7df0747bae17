/*
 * Drives a squad as a behaviour-tree node. It walks to the squad's patrol destination and switches
 * to chasing any enemy squad that comes within WarningDistance. Once it arrives, or after it loses
 * the chase, it retargets the nearest enemy tower on its assigned lane. UpdateInternal runs a
 * three-state machine: None issues the move order, Patrol watches for enemies and arrival, and
 * Follow pursues. It returns Success only from Patrol once a tower has been picked. Pursuit
 * steering comes from ComputeDirection, which blends a navmesh heading with side-wall pushes into
 * m_direction, a value kept between ticks.
 */
using System;
using System.Linq;
using UnityEngine;
using cs;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadTVTAttackTowardsTowerAction : BehaviorNode
{
	/// <summary>
	/// Radius passed as an FInt to the enemy lookup in IsInWarningRange; an enemy found inside it
	/// moves the node from Patrol to Follow.
	/// </summary>
	public float WarningDistance;
	/// <summary>
	/// Squared before it is compared with the squared distance from the target's first unit to this
	/// squad's centre of mass, so a value of 20 gives a threshold of 400.
	/// </summary>
	public float PursuitDistance;
	public bool IsGotoSpawnPoint;

	private enum OnMapSoldierState
	{
		None,
		Follow,
		Patrol,
	}

	public enum SoldierLineType
	{
		Up,
		Down,
	}

	/// <summary>
	/// Chooses which towers FindClosetTower may pick: Up skips towers at the two Down positions,
	/// and Down skips those at the two Up positions.
	/// </summary>
	public SoldierLineType Cur_Line_Type;

	/// <summary>
	/// Where the squad is heading; Initialise seeds it from PatrolDestination, and it is later
	/// replaced by a tower position.
	/// </summary>
	private Vector3 m_destination;
	private bool m_initialized;
	/// <summary>
	/// Smoothed steering heading, carried across ticks and nudged only slightly on each
	/// ComputeDirection call.
	/// </summary>
	private Vector3 m_direction;
	private float m_nextTimer;
	private OnMapSoldierState m_state;

	private const float UpdateDelay = 0.1f;
	private const float DistanceFromWalls = 12f;
	private const float PushCoef = -2f;
	/// <summary>
	/// Multiplied by UpdateDelay in ComputeDirection, which gives a lerp factor of 0.015 per call.
	/// </summary>
	private const float LerpMove = 0.15f;

	/// <summary>
	/// Static, so the rotations are built once and shared by every instance of this node.
	/// </summary>
	private static bool s_quaternionInitialized;
	private static Quaternion s_right;
	private static Quaternion s_left;
	private static Quaternion s_right45;
	private static Quaternion s_left45;

	public override Vector2 EditorSize
	{
		get
		{
			return new Vector2(200, 100);
		}
	}

	public SquadTVTAttackTowardsTowerAction()
	{
	}

	/// <summary>
	/// Returns the lane-allowed enemy tower squad that is nearest, by squared distance, to this
	/// squad's first unit. Returns null when the lookup is empty or when every tower is filtered
	/// out and closetIndex stays -1.
	/// </summary>
	private Squad FindClosetTower()
	{
		Squad squad = CurrentOwner as Squad;
		// Asks only for enemy squads whose corps type is the front or back tower type reported by
		// the environment.
		var enemySquads = SoldiersManager.Instance.GetEnemySquadByFactionsId(squad.FactionsId, UnitTeamType.Computer, new EnmCorpsType[] {(EnmCorpsType)EnvironmentController.Instance.FrontTowerType, (EnmCorpsType)EnvironmentController.Instance.BackTowerType });
		if (enemySquads.Count == 0)
		{
			return null;
		}
		float closetDistance = float.MaxValue;
		int closetIndex = -1;
		for (int i = 0; i < enemySquads.Count; i++)
		{
			if (Cur_Line_Type == SoldierLineType.Up)
			{
				var towerpos = TriVTriComLoader.Instance.GetTowerPos(enemySquads[i].FirstUnit.Index);
				if (towerpos == TriVTriComLoader.TowerPos.RightDown || towerpos == TriVTriComLoader.TowerPos.LeftDown)
					continue;
			}
			else 
			{
				var towerpos2 = TriVTriComLoader.Instance.GetTowerPos(enemySquads[i].FirstUnit.Index);
				if (towerpos2 == TriVTriComLoader.TowerPos.RightUp || towerpos2 == TriVTriComLoader.TowerPos.LeftUp)
					continue;
			}
			// Squared distance is enough for ranking and avoids a square root.
			float distance = (enemySquads[i].FirstUnit.Position - squad.FirstUnit.Position).sqrMagnitude;
			if (distance < closetDistance)
			{
				closetIndex = i;
				closetDistance = distance;
			}
		}
		if (closetIndex < 0)
		{
			return null;
		}
		return enemySquads[closetIndex];
	}

	/// <summary>
	/// Builds the shared quaternions on first use, clears the state machine, marks the squad as a
	/// follower squad and copies its patrol destination.
	/// </summary>
	private void Initialise()
	{
		// First called when the node is executed - used listed so the data is only initialised the first time
		if (s_quaternionInitialized == false)
		{
			s_quaternionInitialized = true;
			s_right = Quaternion.AngleAxis(90, Vector3.up);
			s_left = Quaternion.AngleAxis(-90, Vector3.up);
			s_right45 = Quaternion.AngleAxis(45, Vector3.up);
			s_left45 = Quaternion.AngleAxis(-45, Vector3.up);
		}
		m_initialized = true;
		m_state = OnMapSoldierState.None;
		Squad squad = CurrentOwner as Squad;
		squad.FollowerSquad = true;
		m_destination = squad.PatrolDestination;
	}

	/// <summary>
	/// Each tick runs the lazy setup, then does nothing while the squad has a pending move
	/// (WaitForMove &gt; 0), then advances the state machine one step. This node never returns
	/// Fail.
	/// </summary>
	protected override NodeState UpdateInternal(float dt)
	{
		Squad squad = CurrentOwner as Squad;

		if (!m_initialized)
		{
			// called when the node in the tree is first activated - done here rather than the Awake(root) to get past references not existing at Awake
			Initialise();
		}

		if (squad.WaitForMove > 0)
		{
			return NodeState.Running;
		}

		switch (m_state)
		{
			// Switches to Patrol and orders a move only if the centre of mass is more than 5 units
			// from m_destination, so a squad that is already there gets no new order.
			case OnMapSoldierState.None:
				m_state = OnMapSoldierState.Patrol;
				if (Vector3.Distance(squad.CenterOfMass, m_destination) > 5)
				{
					SoldiersManager.Instance.MoveSquadLastFormation(squad, m_destination);
				}
				return NodeState.Running;
			case OnMapSoldierState.Patrol:
				// Enemies are checked before arrival, so an enemy in range interrupts the walk
				// even mid-route.
				if (IsInWarningRange(squad))
				{
					m_state = OnMapSoldierState.Follow;
					return NodeState.Running;
				}
				if (Vector3.Distance(squad.CenterOfMass, m_destination) > 5)
				{
					return NodeState.Running;
				}
				else
				{
					// Within 5 units of the destination: the lane's nearest tower becomes the new
					// destination and the node reports Success. With no tower it keeps running and
					// tries again next tick.
					var enemyTower = FindClosetTower();
					if (enemyTower != null)
					{
						m_destination = enemyTower.FirstUnit.Position;
						return NodeState.Success;
					}
					return NodeState.Running;
				}
			case OnMapSoldierState.Follow:
				// Succeeds only while the TargetSquad stored by IsInWarningRange still has units
				// and is close enough.
				if (IsInPursuitRange(squad))
				{
					PursuitProcess(squad, squad.TargetSquad);
					return NodeState.Running;
				}
				else
				{
					// Chase lost: the node aims at the nearest tower and returns to None so the
					// next tick issues the move order. With no tower the squad stays in Follow.
					var enemyTower = FindClosetTower();
					if (enemyTower != null)
					{
						m_destination = enemyTower.FirstUnit.Position;
						m_state = OnMapSoldierState.None;
						return NodeState.Running;
					}
				}
				return NodeState.Running;
		}
		return NodeState.Running;
	}

	/// <summary>
	/// Steers toward the target's centre of mass by ordering a move to a point 10 units along the
	/// smoothed heading. Returns false without moving when there is no target.
	/// </summary>
	private bool PursuitProcess(Squad ownerSquad, Squad targetSquad)
	{
		Vector3 destination = ownerSquad.CenterOfMass;
		if (targetSquad == null)
		{
			return false;
		}
		ComputeDirection(destination, targetSquad.CenterOfMass);
		// On a fresh node m_direction stays zero if ComputeDirection returns early because no
		// complete path exists, so the straight line to the target is used instead.
		if (m_direction.Equals(Vector3.zero))
		{
			m_direction = targetSquad.CenterOfMass - destination;
		}
		m_direction.Normalize();
		SoldiersManager.Instance.MoveSquadLastFormation(ownerSquad, destination + m_direction * 10f);
		SquadFollowPlayerAction.ChangeDirection(ownerSquad, m_destination, destination);

		return true;
	}

	/// <summary>
	/// Stores any enemy squad found within WarningDistance of the first unit as TargetSquad; when
	/// none is found, the previous target is left in place.
	/// </summary>
	private bool IsInWarningRange(Squad squad)
	{
		Vector3 position = squad.FirstUnit.Position;
		var range = FInt.Create(WarningDistance);
		Squad squadToAttack = SoldiersManager.Instance.GetEnemySquadByFactionsId(squad.FactionsId, position, range);
		if (squadToAttack != null)
		{
			squad.TargetSquad = squadToAttack;
			return true;
		}
		return false;
	}

	private bool IsInPursuitRange(Squad squad)
	{
		Vector3 position = squad.FirstUnit.Position;
		Squad targetSquad = squad.TargetSquad;
		if (targetSquad != null && targetSquad.Count > 0)
		{
			if ((targetSquad.FirstUnit.Position - squad.CenterOfMass).sqrMagnitude < PursuitDistance * PursuitDistance)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Blends m_direction toward a heading made of the first navmesh step plus pushes away from
	/// nearby "Not Walkable" walls. Leaves m_direction untouched when there is no complete path or
	/// the path has no corners.
	/// </summary>
	private void ComputeDirection(Vector3 position, Vector3 destination)
	{
		Vector3 backtogo = Vector3.zero;

		//从Navmesh寻路获得的初步行走方向
		bool pathFound = Unit.NavPathWrapper.CalculatePath(position, destination, SoldiersManager.NavmeshPassableMask);
		Vector3[] navCorners;
		if (pathFound && Unit.NavPathWrapper.status == UnityEngine.NavMeshPathStatus.PathComplete)
		{
			navCorners = Unit.NavPathWrapper.corners;
			// Keep it on the xz-plane. Nothing has height, just make sure they all get there
			if (navCorners.Length >= 2)
			{
				// In a Unity NavMeshPath, corners[0] is the start point, so corner 1 is the first
				// real waypoint; a lone corner is used directly.
				backtogo = navCorners[1] - position;
			}
			else if (navCorners.Length == 1)
			{
				backtogo = navCorners[0] - position;
			}
			else
			{
				return;
			}
		}
		else
		{
			return;
		}

		// Account for walls pushing us back. Since Cylinder colliders is flat
		// on the xz-plane and all walls are straght up on y, just see how close we are
		float distance;

		// The side probes are taken at right angles to the current heading, not to the path step.
		Vector3 norandVector = s_right * m_direction;
		norandVector.Normalize();
		Vector3 noleftVector = s_left * m_direction;
		noleftVector.Normalize();

		Ray ray = new Ray(position, norandVector);
		RaycastHit hitInfo;
		if (Physics.Raycast(
			ray,
			out hitInfo,
			DistanceFromWalls,
			1 << LayerMask.NameToLayer("Not Walkable")))
		{
			Debug.DrawLine(position, position + norandVector * DistanceFromWalls, Color.green, DistanceFromWalls);
			// The push grows as the wall gets closer. A hit at 4 units gives (12 - 4) * -2 = -16,
			// which is 16 units directed away from that side.
			distance = DistanceFromWalls - hitInfo.distance;
			distance *= PushCoef;
			Debug.DrawLine(position, position + norandVector * distance, Color.red, distance);
			backtogo += norandVector * distance;
		}
		else
		{
			// The diagonal probe runs only when the side probe missed, and its push is still
			// applied along the perpendicular.
			Vector3 right45 = s_right45 * m_direction;
			right45.Normalize();
			ray = new Ray(position, right45);
			if (Physics.Raycast(
				ray,
				out hitInfo,
				DistanceFromWalls,
				1 << LayerMask.NameToLayer("Not Walkable")))
			{
				distance = DistanceFromWalls - hitInfo.distance;
				distance *= PushCoef;
				backtogo += norandVector * distance;
			}
		}

		ray = new Ray(position, noleftVector);
		if (Physics.Raycast(
			ray,
			out hitInfo,
			DistanceFromWalls,
			1 << LayerMask.NameToLayer("Not Walkable")))
		{
			distance = DistanceFromWalls - hitInfo.distance;
			distance *= PushCoef;
			backtogo += noleftVector * distance;
		}
		else
		{
			Vector3 left45 = s_left45 * m_direction;
			left45.Normalize();
			ray = new Ray(position, left45);
			if (Physics.Raycast(
				ray,
				out hitInfo,
				DistanceFromWalls,
				1 << LayerMask.NameToLayer("Not Walkable")))
			{
				distance = DistanceFromWalls - hitInfo.distance;
				distance *= PushCoef;
				backtogo += noleftVector * distance;
			}
		}

		// With t = 0.015 the heading moves 1.5% of the way to backtogo per call. Because backtogo
		// is not normalised, a strong wall push outweighs a short path step.
		m_direction = Vector3.Lerp(m_direction, backtogo, LerpMove * UpdateDelay);
	}

	/// <summary>
	/// Clears setup and state so the next update re-reads PatrolDestination and starts again from
	/// None.
	/// </summary>
	public override void Reset()
	{
		m_initialized = false;
		m_state = OnMapSoldierState.None;
	}

	/// <summary>
	/// We want to perform a deep copy of the node
	/// Unless we want specific data to be shared, e.g. a reference to a Unity object
	/// Each new node must be added to NodeFactory (NodeFactory.cs)
	/// </summary>
	/// <returns>Copy of this node and all children nodes</returns>
	protected override BehaviorNode CopyInternal()
	{
		// Only the inspector settings are copied; the clone starts with fresh runtime state and
		// sets itself up on its first update.
		SquadTVTAttackTowardsTowerAction clone = new SquadTVTAttackTowardsTowerAction();

		clone.WarningDistance = this.WarningDistance;
		clone.PursuitDistance = this.PursuitDistance;
		clone.IsGotoSpawnPoint = this.IsGotoSpawnPoint;
		clone.Cur_Line_Type = this.Cur_Line_Type;

		return clone;
	}
}
