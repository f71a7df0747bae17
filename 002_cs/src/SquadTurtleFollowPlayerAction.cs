/*
 * Behaviour-tree node that moves a squad of turtle units relative to the controlled player's
 * squad. Each update ranks every same-faction turtle squad by squared distance to the player. The
 * nearest squad leads and steers toward the player along a navmesh path that is bent away from
 * nearby walls. The others cycle through timed Wait and Follow states and mark their turtles as
 * followers. While squad.ForceKillUnits is set, the leader pauses in WaitDeath, which ties it to
 * the forced-kill phase. After the state step, the squad container turns toward m_direction at a
 * capped rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadTurtleFollowPlayerAction : BehaviorNode
{
	public bool IsBlockingAction;
	public bool RotateAllSquad = true;
	public float NormalSpeed = 10;
	public float FollowSpeed = 2f;
	public float WaitDuration = 2f;
	public float FollowDuration = 3f;
	public float WaitDeathDuration = 1.5f;
	public float RepositionSpeed = 0.2f;
	public int NumberUnitPerLine = 3;

	/// <summary>
	/// Used only to scale the lerp in ComputeDirection: 0.15 × 0.1 gives a factor of 0.015 per
	/// call.
	/// </summary>
	private const float UpdateDelay = 0.1f;
	private const float DistanceFromWalls = 12f;
	/// <summary>
	/// Negative so the push points away from the wall that was hit: a wall 4 units off gives (12 −
	/// 4) × −2 = −16.
	/// </summary>
	private const float PushCoef = -2f;
	private const float LerpMove = 0.15f;

	private bool m_initialized;
	private Vector3 m_direction;
	private float m_speed;
	private StateMovement m_stateMovement;
	/// <summary>
	/// Countdown shared by Wait and WaitDeath; it is decremented every update, so it goes negative
	/// when no state is using it.
	/// </summary>
	private float m_stateTimer;
	/// <summary>
	/// These rotations are static and built on the first Initialise of any instance, so all
	/// instances share them.
	/// </summary>
	private static bool s_quaternionInitialized;
	private static Quaternion s_right;
	private static Quaternion s_left;
	private static Quaternion s_right45;
	private static Quaternion s_left45;

	/// <summary>
	/// Keyed by squared distance, so two squads at exactly the same distance share one entry and
	/// the later one wins.
	/// </summary>
	private SortedDictionary<float, Squad> TurtleSquadByPlayerDistance = new SortedDictionary<float, Squad>();
	private bool m_killingUnits;
	private List<Vector3> m_presentUnitsPosition = new List<Vector3>();

	public enum StateMovement
	{
		None,
		Wait,
		Follow,
		Move,
		WaitDeath,
		RepositionAfterDeath,
	}

	public SquadTurtleFollowPlayerAction()
	{
	}

	public SquadTurtleFollowPlayerAction(bool isBlockingAction, bool rotateAllSquad, float normalSpeed,
		float followSpeed, float waitDuration, float followDuration, float repositionSpeed, float waitDeathDuration)
	{
		IsBlockingAction = isBlockingAction;
		RotateAllSquad = rotateAllSquad;
		NormalSpeed = normalSpeed;
		FollowSpeed = followSpeed;
		WaitDuration = waitDuration;
		FollowDuration = followDuration;
		RepositionSpeed = repositionSpeed;
		WaitDeathDuration = waitDeathDuration;
	}

	/// <summary>
	/// Runs on first activation and again after Reset. It calls
	/// ChangeUnitMonoBehaviorUpdatePosition(false) on each unit and targets the first listed squad
	/// whose FactionsId differs; if no squad differs, TargetSquad is left as it was.
	/// </summary>
	private void Initialise()
	{
		m_initialized = true;
		Squad squad = CurrentOwner as Squad;

		if (s_quaternionInitialized == false)
		{
			s_quaternionInitialized = true;
			s_right = Quaternion.AngleAxis(90, Vector3.up);
			s_left = Quaternion.AngleAxis(-90, Vector3.up);
			s_right45 = Quaternion.AngleAxis(45, Vector3.up);
			s_left45 = Quaternion.AngleAxis(-45, Vector3.up);
		}

		for (int i = 0; i < squad.Units.Count; i++)
		{
			squad.Units[i].ChangeUnitMonoBehaviorUpdatePosition(false);
		}
		for (int i = 0; i < SoldiersManager.Instance.Squads.Count; i++)
		{
			Squad otherSquad = SoldiersManager.Instance.Squads[i];
			if (otherSquad.FactionsId != squad.FactionsId)
			{
				squad.TargetSquad = otherSquad;
				break;
			}
		}
	}

	/// <summary>
	/// Returns Fail when no player squad is found for the controlled faction. Otherwise it returns
	/// Success, or Running when IsBlockingAction is set.
	/// </summary>
	protected override NodeState UpdateInternal(float dt)
	{
		Squad squad = CurrentOwner as Squad;

		if (!m_initialized)
		{
			// called when the node in the tree is first activated - done here rather than the Awake(root) to get past references not existing at Awake
			Initialise();
			squad.ComputeCenterOfMass();
		}

		m_stateTimer -= dt;

		Vector3 position = squad.CenterOfMass;

		var player = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId, position);
		if (player == null)
		{
			return NodeState.Fail;
		}

		bool isFollower = false;
		// The turtle squads of this faction, ranked by distance to the player: the first leads and
		// moves toward the player; every later squad follows.
		TurtleSquadByPlayerDistance.Clear();
		foreach (Squad turtleSquad in SoldiersManager.Instance.Squads.Where(s => s.FactionsId == squad.FactionsId && s.FirstUnit is Turtle))
		{
			TurtleSquadByPlayerDistance[(turtleSquad.CenterOfMass - player.CenterOfMass).sqrMagnitude] = turtleSquad;
		}
		// The nearest entry leads. A leader already in WaitDeath or RepositionAfterDeath keeps
		// that state so it can finish. Otherwise the leader moves, or enters WaitDeath for
		// WaitDeathDuration while ForceKillUnits is set.
		Squad me = TurtleSquadByPlayerDistance.Values.ElementAt(0);
		if (me == squad)
		{
			if (m_stateMovement != StateMovement.WaitDeath && m_stateMovement != StateMovement.RepositionAfterDeath)
			{
				isFollower = false;
				m_stateMovement = StateMovement.Move;
				if (squad.ForceKillUnits)
				{
					m_stateTimer = WaitDeathDuration;
					m_stateMovement = StateMovement.WaitDeath;
				}
			}
		}
		else
		{
			// Follower transitions: from None the timer starts at FollowDuration; a squad that was
			// moving drops to Wait for WaitDuration; Wait is left to run out; anything else
			// becomes Follow.
			for (int i = 1; i < TurtleSquadByPlayerDistance.Count; i++)
			{
				if (TurtleSquadByPlayerDistance.Values.ElementAt(i) == squad)
				{
					isFollower = true;
					if (m_stateMovement == StateMovement.None)
					{
						m_stateTimer = FollowDuration;
					}
					if (m_stateMovement == StateMovement.Move)
					{
						m_stateMovement = StateMovement.Wait;
						m_stateTimer = WaitDuration;
					}
					else if (m_stateMovement != StateMovement.Wait)
					{
						m_stateMovement = StateMovement.Follow;
					}
					break;
				}
			}
		}

		// Runs every update, so a squad that swaps between leading and following updates its
		// turtles' ForceFollower flag at once.
		ForceSquadUnitsToFollow(squad, isFollower);



		// The first time ForceKillUnits is seen set, each unit's local position, shifted 1.25
		// along z, is recorded; m_killingUnits keeps this from repeating.
		if (!m_killingUnits && squad.ForceKillUnits)
		{
			m_killingUnits = true;
			m_presentUnitsPosition.Clear();
			foreach (var unit in squad.Units)
			{
				var unitPosition = unit.GameObject.transform.localPosition;
				var unitPositionToAdd = new Vector3(unitPosition.x, unit.GameObject.transform.localPosition.y, unit.GameObject.transform.localPosition.z + 1.25f);
				m_presentUnitsPosition.Add(unitPositionToAdd);
			}
		}

		// Follow and None have no case here, so this node does not move a following squad.
		switch (m_stateMovement)
		{
			case StateMovement.Wait:
				Wait();
				break;
			case StateMovement.Move:
				Move(position, player, squad);
				break;
			case StateMovement.WaitDeath:
				WaitDeath(position, player, squad);
				break;
			case StateMovement.RepositionAfterDeath:
				RepositionAfterDeath(squad);
				break;
		}



		if (RotateAllSquad)
		{
			Vector3 dir = m_direction;
			Vector3 fwd = squad.SquadContainer.transform.forward;
			float angle = GenericTool.AngleSigned(dir, fwd, Vector3.up);
			// PI × Rad2Deg is 180, so the cap is 2700 degrees per second. At dt = 0.02 the
			// container turns at most 54 degrees, and a smaller remaining angle is applied in
			// full.
			float rotAngle = dt * Mathf.PI * Mathf.Rad2Deg * 15;
			if (Mathf.Abs(angle) > rotAngle)
			{
				squad.SquadContainer.transform.localEulerAngles = new Vector3(squad.SquadContainer.transform.localEulerAngles.x, squad.SquadContainer.transform.localEulerAngles.y - (Mathf.Sign(angle) * rotAngle), squad.SquadContainer.transform.localEulerAngles.z);
			}
			else
			{
				squad.SquadContainer.transform.localEulerAngles = new Vector3(squad.SquadContainer.transform.localEulerAngles.x, squad.SquadContainer.transform.localEulerAngles.y - angle, squad.SquadContainer.transform.localEulerAngles.z);
			}
		}

		if (!IsBlockingAction)
		{
			return NodeState.Success;
		}

		return NodeState.Running;
	}

	/// <summary>
	/// Only returns the state to None; on the next update a leader is set back to Move.
	/// </summary>
	private void RepositionAfterDeath(Squad squad)
	{
		m_stateMovement = StateMovement.None;
	}

	/// <summary>
	/// Once the timer passes zero, the leader resumes Move at NormalSpeed. If ForceKillUnits is
	/// still set, the next update puts it back into WaitDeath with a fresh timer.
	/// </summary>
	private void WaitDeath(Vector3 current, Squad playerSquad, Squad turtleSquad)
	{
		if (m_stateTimer < 0)
		{
			m_stateMovement = StateMovement.Move;
			m_stateTimer = 0;
			m_speed = NormalSpeed;
		}
	}

	/// <summary>
	/// Aims at a point NormalSpeed units along the normalised direction (10 by default). If
	/// m_direction is still zero, for example when no path was found yet, the straight vector to
	/// the player is used instead.
	/// </summary>
	private void Move(Vector3 current, Squad playerSquad, Squad turtleSquad)
	{
		m_speed = NormalSpeed;
		ComputeDirection(current, playerSquad.CenterOfMass);
		if (m_direction.Equals(Vector3.zero))
		{
			m_direction = playerSquad.CenterOfMass - current;
		}
		m_direction.Normalize();
		SoldiersManager.Instance.MoveSquadLastFormation(turtleSquad, current + m_direction * m_speed);
	}

	/// <summary>
	/// Switches to Follow once WaitDuration has run out, rearming the timer with FollowDuration.
	/// </summary>
	private void Wait()
	{
		if (m_stateTimer < 0)
		{
			m_stateMovement = StateMovement.Follow;
			m_stateTimer = FollowDuration;
		}
	}

	private void ForceSquadUnitsToFollow(Squad squad, bool follower)
	{
		foreach (var unit in squad.Units)
		{
			var turtle = unit as Turtle;
			if (turtle == null)
			{
				continue;
			}

			turtle.ForceFollower = follower;
		}
	}

	/// <summary>
	/// On a complete navmesh path, the target is the vector to the first corner after the start, or
	/// to the only corner when there is just one. With no path or no corners, m_direction is left
	/// untouched.
	/// </summary>
	private void ComputeDirection(Vector3 position, Vector3 destination)
	{
		Vector3[] navCorners;
		Vector3 backtogo = Vector3.zero;

		bool pathFound = Unit.NavPathWrapper.CalculatePath(position, destination, SoldiersManager.NavmeshPassableMask);

		if (pathFound && Unit.NavPathWrapper.status == NavMeshPathStatus.PathComplete)
		{
			navCorners = Unit.NavPathWrapper.corners;
			// Keep it on the xz-plane. Nothing has height, just make sure they all get there
			if (navCorners.Length >= 2)
			{
				navCorners = navCorners.Where((val, idx) => idx != 0).ToArray();
				backtogo = navCorners[0] - position;
			}
			else if (navCorners.Length == 1)
			{
				navCorners = navCorners.Where((val, idx) => idx != 1).ToArray();
				backtogo = navCorners[0] - position;
			}
			else
			{
				navCorners = null;
				return;
			}
		}
		else
		{
			navCorners = null;
			return;
		}

		// Account for walls pushing us back. Since Cylinder colliders is flat
		// on the xz-plane and all walls are straght up on y, just see how close we are
		float distance;

		// Side probes are cast at 90 and 45 degrees from the current m_direction, not from the
		// path. The 45-degree ray is tried only when the 90-degree ray misses, and a hit on it
		// still pushes along the 90-degree side vector.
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
			distance = DistanceFromWalls - hitInfo.distance;
			distance *= PushCoef;
			Debug.DrawLine(position, position + norandVector * distance, Color.red, distance);
			backtogo += norandVector * distance;
		}
		else
		{
			Vector3 right45 = s_right45 * m_direction;
			right45.Normalize();
			ray = new Ray(position, right45);
			if (Physics.Raycast(
				ray,
				out hitInfo,
				DistanceFromWalls,
				1 << LayerMask.NameToLayer("Not Walkable")))
			{
				Debug.DrawLine(position, position + right45 * DistanceFromWalls, Color.green, DistanceFromWalls);
				distance = DistanceFromWalls - hitInfo.distance;
				distance *= PushCoef;
				Debug.DrawLine(position, position + norandVector * distance, Color.red, distance);
				backtogo += norandVector * distance;
			}
			else
			{
				Debug.DrawLine(position, position + right45 * DistanceFromWalls, Color.black, DistanceFromWalls);
			}
		}

		ray = new Ray(position, noleftVector);
		if (Physics.Raycast(
			ray,
			out hitInfo,
			DistanceFromWalls,
			1 << LayerMask.NameToLayer("Not Walkable")))
		{
			Debug.DrawLine(position, position + noleftVector * DistanceFromWalls, Color.blue, DistanceFromWalls);
			distance = DistanceFromWalls - hitInfo.distance;
			distance *= PushCoef;
			Debug.DrawLine(position, position + noleftVector * distance, Color.cyan, distance);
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
				Debug.DrawLine(position, position + left45 * DistanceFromWalls, Color.blue, DistanceFromWalls);
				distance = DistanceFromWalls - hitInfo.distance;
				distance *= PushCoef;
				Debug.DrawLine(position, position + noleftVector * distance, Color.cyan, distance);
				backtogo += noleftVector * distance;
			}
			Debug.DrawLine(position, position + left45 * DistanceFromWalls, Color.black, DistanceFromWalls);
		}



		// The 0.015 factor makes the heading drift toward the push-adjusted target over many
		// updates instead of snapping to it. Because backtogo is not normalised, farther corners
		// and stronger pushes pull harder.
		m_direction = Vector3.Lerp(m_direction, backtogo, LerpMove * UpdateDelay);
		Debug.DrawLine(position, position + m_direction);
	}

	public override void Reset()
	{
		// Only clears m_initialized, so the next update reruns Initialise and recomputes the
		// center of mass; the movement state and timers are kept.
		m_initialized = false;
	}

	/// <summary>
	/// We want to perform a deep copy of the node
	/// Unless we want specific data to be shared, e.g. a reference to a Unity object
	/// Each new node must be added to NodeFactory (NodeFactory.cs)
	/// </summary>
	/// <returns>Copy of this node and all children nodes</returns>
	protected override BehaviorNode CopyInternal()
	{
		// The tunables are set by the constructor and again by the initializer. Runtime state such
		// as m_stateMovement and the timers starts fresh in the copy.
		return new SquadTurtleFollowPlayerAction(IsBlockingAction, RotateAllSquad, NormalSpeed,
			FollowSpeed, WaitDuration, FollowDuration, RepositionSpeed, WaitDeathDuration)
		{
			IsBlockingAction = this.IsBlockingAction,
			RotateAllSquad = this.RotateAllSquad,
			NormalSpeed = this.NormalSpeed,
			FollowSpeed = this.FollowSpeed,
			WaitDuration = this.WaitDuration,
			FollowDuration = this.FollowDuration,
			RepositionSpeed = this.RepositionSpeed,
			WaitDeathDuration = this.WaitDeathDuration
		};
	}

	/// <summary>
	/// Lets outside code force a state, though the ranking in the next update can overwrite it.
	/// </summary>
	public void SetStateMovement(StateMovement movement)
	{
		m_stateMovement = movement;
	}
}
