/*
 * Moves an AI squad directly away from the controlled player's squad and never finishes on its
 * own: it stays Running, or fails when no player squad is found. Each update refreshes the centre
 * of mass, computes a heading away from the player squad, sends the squad 10 units along it and
 * turns it with SquadFollowPlayerAction.ChangeDirection. Initialise must run first; it fills the
 * static rotations used by ComputeDirection's wall probes and marks the owner as a follower squad.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using LockStep;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadRunawayAction : BehaviorNode
{
	private bool m_initialized;

	private Vector3 m_direction;

	private const float DistanceFromWalls = 12f;

	private const float PushCoef = -2f;
	private const float LerpMove = 0.15f;

	/// <summary>
	/// Shared by all instances; the first Initialise call builds the four yaw rotations once.
	/// </summary>
	private static bool s_quaternionInitialized;

	private static Quaternion s_right;
	private static Quaternion s_left;
	private static Quaternion s_right45;
	private static Quaternion s_left45;

	public SquadRunawayAction ()
	{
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

		// No movement is issued while the squad is still waiting to move.
		if (ownerSquad.WaitForMove > 0f) {
			return NodeState.Running;
		}

		ownerSquad.ComputeCenterOfMass ();
		Vector3 position = ownerSquad.CenterOfMass;

		var playerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId (BattleDataCenter.Instance.CtrledPlayerFactionId, position);

		if (playerSquad == null) {
			return NodeState.Fail;
		}
		ComputeDirection (position, playerSquad.CenterOfMass, dt);

		// The heading points from the player squad's centre to this squad's, e.g. a player at
		// (0,0,0) and a squad at (4,0,3) give (0.8,0,0.6) and a move target of (12,0,9).
		m_direction = position - playerSquad.CenterOfMass;
		m_direction.Normalize ();

		SoldiersManager.Instance.MoveSquadLastFormation (ownerSquad, position + m_direction * 10f);

		SquadFollowPlayerAction.ChangeDirection (ownerSquad, m_direction, position);

		return NodeState.Running;
	}

	private void ComputeDirection (Vector3 position, Vector3 destination, float dt)
	{
		Vector3 newDirection = Vector3.zero;

		// Uses the static path shared through Unit; a failed or incomplete path leaves m_direction
		// unchanged.
		bool success = Unit.NavPathWrapper.CalculatePath (position, destination, SoldiersManager.NavmeshPassableMask);
		if (success && Unit.NavPathWrapper.status == NavMeshPathStatus.PathComplete) {
			var corners = Unit.NavPathWrapper.corners;
			// Corner 0 is the path start, so corner 1 is the next waypoint.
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

			// A wall within 12 units gives a push of (12 - hitDistance) * -2 along that side, e.g.
			// a wall 9 units away gives -6, steering 6 units toward the other side.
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

			// Blends by dt * 0.15, so dt 0.1 moves the stored heading 1.5% toward newDirection.
			m_direction = Vector3.Lerp(m_direction, newDirection, dt * LerpMove);

			Debug.DrawLine (position, position + m_direction);
		}
	}

	/// <summary>
	/// Clearing the flag makes the next update run Initialise again, which marks the squad as a
	/// follower once more.
	/// </summary>
	public override void Reset ()
	{
		m_initialized = false;
	}

	/// <summary>
	/// The node has no configurable fields, so the copy starts from default state.
	/// </summary>
	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadRunawayAction {
		};
		return copy;
	}
}
