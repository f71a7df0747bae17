/*
 * Moves an AI squad toward a named spawn point until a unit of another faction comes within
 * Distance, then chases the controlled player's squad instead. Each update refreshes the centre of
 * mass, takes one of the two branches, issues a move through SoldiersManager and turns the squad
 * with SquadFollowPlayerAction.ChangeDirection. In the chase branch, ComputeDirection blends the
 * next navmesh corner with pushes away from "Not Walkable" walls into m_direction, which persists
 * between updates. Initialise must run before ComputeDirection, because it builds the shared
 * rotations that ComputeDirection uses.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.Xml.Serialization;

using LockStep;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadPatrolAction : BehaviorNode
{
	public string DestinationStr;

	/// <summary>
	/// Detection radius for IsRange, which compares squared distances, so a value of 8 matches
	/// units closer than 8 (squared, 64).
	/// </summary>
	public float Distance;

	/// <summary>
	/// HasLife is true only when strictly more units than this are alive.
	/// </summary>
	public int LifeCount;

	public float Rate;

	private const float UpdateDelay = 0.1f;

	private const float DistanceFromWalls = 12f;
	private const float PushCoef = -2f;
	private const float LerpMove = 0.15f;

	/// <summary>
	/// The rotations are static and shared by every instance; this flag lets the first Initialise
	/// call build them once.
	/// </summary>
	private static bool s_quaternionInitialized;

	private static Quaternion s_right;
	private static Quaternion s_left;
	private static Quaternion s_right45;
	private static Quaternion s_left45;

	private bool m_initialized;

	private Vector3 m_direction;

	public override UnityEngine.Vector2 EditorSize {
		get {
			return new UnityEngine.Vector2 (200, 100);
		}
	}

	private void Initialise ()
	{
		if (!s_quaternionInitialized) {
			s_quaternionInitialized = true;
			s_right = Quaternion.AngleAxis (90f, Vector3.up);
			s_left = Quaternion.AngleAxis (-90f, Vector3.up);
			s_right45 = Quaternion.AngleAxis (45f, Vector3.up);
			s_left45 = Quaternion.AngleAxis (-45f, Vector3.up);
		}

		m_initialized = true;

		Squad ownerSquad = (CurrentOwner as Squad);
		ownerSquad.FollowerSquad = true;
	}

	protected override NodeState UpdateInternal (float dt)
	{
		Squad ownerSquad = (CurrentOwner as Squad);
		if (!m_initialized) {
			Initialise ();
		}

		// While the squad still waits to move, the node stays Running without issuing moves.
		if (ownerSquad.WaitForMove > 0f) {
			return NodeState.Running;
		}

		// Failing here needs both an unhealthy squad and a roll below Rate; with LifeCount 2 and
		// three units alive, HasLife is true and this branch never fails.
		if (!HasLife(ownerSquad) && LSRandom.Frand2() < Rate) {
			return NodeState.Fail;
		}

		ownerSquad.ComputeCenterOfMass ();
		Vector3 position = ownerSquad.CenterOfMass;

		// Besides testing range, IsRange sets TargetSquad when it finds a nearby enemy unit.
		bool isRange = IsRange(ownerSquad);
		if (!isRange) 
		{
			Transform dest = GameplayHelper.GetSpawnPoint (DestinationStr);
			var destination = dest.position;

			// compute the direction to destination
			m_direction = destination - position;
			m_direction.Normalize ();

			// The move is reissued on every update, and Success comes only once the centre is
			// within 1.5 units of the point.
			SoldiersManager.Instance.MoveSquadLastFormation (ownerSquad, destination);

			if (Vector3.Distance (position, destination) <= 1.5f) {
				return NodeState.Success;
			}
		} 
		else 
		{
			var playerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId (BattleDataCenter.Instance.CtrledPlayerFactionId, position);

			if (playerSquad == null) {
				return NodeState.Fail;
			}

			ComputeDirection (position, playerSquad.CenterOfMass, dt);

			// If m_direction was never set and ComputeDirection returned early, fall back to the
			// straight line to the player squad.
			if (m_direction.Equals (Vector3.zero)) {
				m_direction = playerSquad.CenterOfMass - position;
			}
			m_direction.Normalize ();

			// Sends the squad 10 units along the heading, e.g. from (0,0,0) with heading (0,0,1)
			// to (0,0,10).
			SoldiersManager.Instance.MoveSquadLastFormation (ownerSquad, position + m_direction * 10f);
		}

		SquadFollowPlayerAction.ChangeDirection (ownerSquad, m_direction, position);

		return NodeState.Running;
	}

	/// <summary>
	/// Stops at the first unit, in list order, of any other-faction squad within Distance; that
	/// squad becomes TargetSquad, and a GenericUnit leader gets its first unit's position as
	/// WantedDestination.
	/// </summary>
	private bool IsRange(Squad squad)
	{
		// find a player entity in range
		Vector3 position = squad.CenterOfMass;
		var squads = SoldiersManager.Instance.Squads;
		for (int i = 0; i < squads.Count; ++i) {
			var otherSquad = squads [i];
			if (otherSquad.FactionsId == squad.FactionsId)
				continue;

			for (int iu = 0; iu < otherSquad.Units.Count; ++iu) {
				Unit u = otherSquad.Units [iu];
				if ((u.Position - position).sqrMagnitude < Distance * Distance) {
					squad.TargetSquad = otherSquad;
					if(squad.FirstUnit is GenericUnit)
						(squad.FirstUnit as GenericUnit).WantedDestination = squad.TargetSquad.FirstUnit.Position;
					return true;
				}
			}
		}

		return false;
	}

	private bool HasLife(Squad squad)
	{
		var count = squad.Units.Count;
		var unitAlive = 0;
		for (int i = 0; i < count; ++i) {
			if (!squad.Units [i].IsDead) {
				unitAlive++;
			}
		}
		return unitAlive > LifeCount;
	}

	private void ComputeDirection (Vector3 position, Vector3 destination, float dt)
	{
		Vector3 newDirection = Vector3.zero;

		bool success = Unit.NavPathWrapper.CalculatePath (position, destination, SoldiersManager.NavmeshPassableMask);
		if (success && Unit.NavPathWrapper.status == NavMeshPathStatus.PathComplete) {
			var corners = Unit.NavPathWrapper.corners;
			// Corner 0 is the path start, so corner 1 is the next waypoint; a one-corner path uses
			// that point, and an empty path leaves m_direction unchanged.
			if (corners.Length >= 2) {
				newDirection = corners [1] - position;
			} else if (corners.Length == 1) {
				newDirection = corners [0] - position;
			} else {
				return;
			}
		} else {
			return;
		}
		{
			float distance;
			Vector3 right = s_right * m_direction;
			right.Normalize ();
			Vector3 left = s_left * m_direction;
			left.Normalize ();

			Ray ray = new Ray (position, right);
			RaycastHit hit;

			// A wall within 12 units pushes by (12 - hitDistance) * -2 along that side, e.g. a
			// wall 4 units to the right gives -16, steering 16 units left; the probes are
			// perpendicular to the previous heading.
			if (Physics.Raycast (ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer ("Not Walkable"))) {
				Debug.DrawLine (position, position + right * DistanceFromWalls, Color.green, DistanceFromWalls);
				distance = DistanceFromWalls - hit.distance;
				distance *= PushCoef;

				Debug.DrawLine (position, position + right * distance, Color.red, distance);

				newDirection += right * distance;
			} else {
				// The diagonal ray is tried only when the perpendicular one misses; a diagonal hit
				// still pushes along the perpendicular.
				Vector3 right45 = s_right45 * m_direction;
				right45.Normalize ();

				ray = new Ray (position, right45);

				if (Physics.Raycast (ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer ("Not Walkable"))) {
					Debug.DrawLine (position, position + right45 * DistanceFromWalls, Color.green, DistanceFromWalls);
					distance = DistanceFromWalls - hit.distance;
					distance *= PushCoef;

					Debug.DrawLine (position, position + right * distance, Color.red, distance);

					newDirection += right * distance;
				} else {
					Debug.DrawLine (position, position + right45 * DistanceFromWalls, Color.black, DistanceFromWalls);
				}
			}

			ray = new Ray (position, left);

			if (Physics.Raycast (ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer ("Not Walkable"))) {
				Debug.DrawLine (position, position + left * DistanceFromWalls, Color.blue, DistanceFromWalls);
				distance = DistanceFromWalls - hit.distance;
				distance *= PushCoef;

				Debug.DrawLine (position, position + left * distance, Color.cyan, distance);

				newDirection += left * distance;
			} else {
				Vector3 left45 = s_left45 * m_direction;
				left45.Normalize ();

				ray = new Ray (position, left45);

				if (Physics.Raycast (ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer ("Not Walkable"))) {
					Debug.DrawLine (position, position + left45 * DistanceFromWalls, Color.blue, DistanceFromWalls);
					distance = DistanceFromWalls - hit.distance;
					distance *= PushCoef;

					Debug.DrawLine (position, position + left * distance, Color.cyan, distance);

					newDirection += left * distance;
				}
				Debug.DrawLine (position, position + left45 * DistanceFromWalls, Color.black, DistanceFromWalls);
			}

			// Blends by dt * 0.15, e.g. dt 0.1 moves the heading 1.5% toward newDirection, whose
			// length includes the wall pushes.
			m_direction = Vector3.Lerp(m_direction, newDirection, dt * LerpMove);
			Debug.DrawLine (position, position + m_direction);
		}

	}

	public override void Reset ()
	{
		m_initialized = false;
	}

	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadPatrolAction {
			Distance = this.Distance,
			DestinationStr = this.DestinationStr,
			LifeCount = this.LifeCount,
			Rate = this.Rate,
		};
		return copy;
	}
}
