/*
 * Drives a squad of turtles that follow the player and shoot from a rear line. Each update
 * rebuilds the list of alive units, advances the follow movement, and shares one target among the
 * shooters. It then runs the life-line check and steps each shooter through a door-open, shoot and
 * door-close cycle. The first update copies the public settings onto the two helpers and forces
 * unit kills on the squad. When the kill phase ends, every shooter is sent to close its door. The
 * node succeeds once no unit has a target and every door cycle is back at rest.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable()]
[CategorizeClass("Micro/SquadAction")]
public class SquadTurtleFollowShootAction : BehaviorNode, IInableBehavior
{
	#region Class UnitInfo
	/// <summary>
	/// Per-unit shooting state with a countdown timer. UpdateInternal lowers the timer by dt before
	/// the handler for the current state reads it.
	/// </summary>
	private class UnitInfo
	{
		public StateShoot	m_stateShoot;
		public float		m_stateTimer;

		public UnitInfo(StateShoot stateShoot)
		{
			m_stateShoot = stateShoot;
			m_stateTimer = 0f;
		}
	}
	#endregion

	#region Enum StateShoot
	/// <summary>
	/// The cycle runs OpenDoor, OpenDoorWait, Shoot, ShootWait, CloseDoor, CloseDoorWait and back
	/// to OpenDoor. Each wait state moves on once its timer drops below zero, and None ends the
	/// node with success.
	/// </summary>
	private enum StateShoot
	{
		None = 0,
		OpenDoor,
		OpenDoorWait,
		Shoot,
		ShootWait,
		CloseDoor,
		CloseDoorWait,
	}
	#endregion

	/// <summary>
	/// How many units at the end of the alive list form the shooting line; indexline starts at this
	/// value minus one.
	/// </summary>
	public int NumberUnitShooting;
	public bool IsBlockingAction;
	public bool Move1RotateAllSquad = true;
	public float Move2NormalSpeed = 10.0f;
	public float Move3FollowSpeed = 2.0f;
	public float Move4WaitDuration = 2.0f;
	public float Move5FollowDuration = 3.0f;
	public float Move6WaitDeathDuration = 1.5f;
	public float Move7LineRepositionSpeed = 0.2f;
	public float UnitDeathFrequency = 0.3f;
	public float Shoot1Duration = 5.0f;
	public float Shoot2WaitDuration = 2.0f;
	public float Shoot3OpenDoorWaitDuration = 5.0f;
	public float Shoot4CloseDoorWaitDuration = 2.0f;

	private bool m_initialized = false;
	/// <summary>
	/// Recomputed each update by FindTargetToShoot; OpenDoor and Shoot act only while it is true.
	/// </summary>
	private bool TargetLineFound = false;

	private List<Unit>					m_unitsAlive = new List<Unit>();
	private Dictionary<Unit, UnitInfo>	m_stateShootByUnit = new Dictionary<Unit, UnitInfo>();

	/// <summary>
	/// The line index that shooters must hold to take part in the shooting cycle.
	/// </summary>
	private int indexline = 0;

	private SquadTurtleFollowPlayerAction	m_squadFollowPlayerAction;
	private SquadTurtleCheckLifeLine		m_squadTurtleCheckLifeLine;

	public SquadTurtleFollowShootAction()
	{
		// Both helpers are built from the field defaults here. InitializeStateShootUnit copies the
		// configured values onto them on the first update, so values set on the public fields
		// after construction still take effect.
		m_squadTurtleCheckLifeLine = new SquadTurtleCheckLifeLine(NumberUnitShooting, UnitDeathFrequency);
		
		m_squadFollowPlayerAction = new SquadTurtleFollowPlayerAction(	IsBlockingAction, 
																		Move1RotateAllSquad,
																		Move2NormalSpeed, 
																		Move3FollowSpeed, 
																		Move4WaitDuration, 
																		Move5FollowDuration, 
																		Move7LineRepositionSpeed, 
																		Move6WaitDeathDuration);
	}
	
	public override Vector2 EditorSize
	{
		get { return new Vector2(280, 240); }
	}
	
	/// <summary>
	/// Runs once, on the first update, after m_unitsAlive has been filled. Every unit alive then
	/// gets an entry starting at OpenDoor; units without an entry are skipped by the shooting loop.
	/// </summary>
	private void InitializeStateShootUnit(Squad squad)
	{
		m_squadFollowPlayerAction.IsBlockingAction = this.IsBlockingAction;
		m_squadFollowPlayerAction.RotateAllSquad = this.Move1RotateAllSquad;
		m_squadFollowPlayerAction.NormalSpeed = this.Move2NormalSpeed;
		m_squadFollowPlayerAction.FollowSpeed = this.Move3FollowSpeed;
		m_squadFollowPlayerAction.WaitDuration = this.Move4WaitDuration;
		m_squadFollowPlayerAction.FollowDuration = this.Move5FollowDuration;
		m_squadFollowPlayerAction.WaitDeathDuration = this.Move6WaitDeathDuration;
		m_squadFollowPlayerAction.RepositionSpeed = this.Move7LineRepositionSpeed;
		m_squadTurtleCheckLifeLine.NumberUnitPerLine = this.NumberUnitShooting;
		m_squadTurtleCheckLifeLine.DeathFrequency = this.UnitDeathFrequency;

		foreach (Unit unit in m_unitsAlive)
		{
			m_stateShootByUnit.Add(unit, new UnitInfo(StateShoot.OpenDoor));
		}

		(BehaviorNode.CurrentOwner as Squad).ForceKillUnits = true;

		// Runs the life-line check once with zero elapsed time, right after ForceKillUnits has
		// been raised on the squad.
		m_squadTurtleCheckLifeLine.Update(squad, m_unitsAlive, 0f);
	}
	
	protected override NodeState UpdateInternal(float dt)
	{
		Squad squad = BehaviorNode.CurrentOwner as Squad;

		// The alive list is rebuilt every update from the squad, skipping inactive units, so the
		// indexes below refer to this update's order.
		m_unitsAlive.Clear();

		foreach (Unit unit in squad.Units)
		{
			if (!unit.Inactive)
				m_unitsAlive.Add(unit);
		}

		if (!m_initialized)
		{
			InitializeStateShootUnit(squad);
			m_initialized = true;
			indexline = NumberUnitShooting - 1;
		}

		m_squadFollowPlayerAction.Update(dt);

		FindTargetToShoot(squad);

		// Saved before the life-line check so that a change from true to false made during this
		// update can be detected below.
		bool forceKillUnitsBackup = squad.ForceKillUnits;

		m_squadTurtleCheckLifeLine.Update(squad, m_unitsAlive, dt);

		bool commandsToStopShooting = false;

		// When the life-line step has finished removing units, movement is reset and every shooter
		// is sent to close its door.
		if (forceKillUnitsBackup && !squad.ForceKillUnits)
		{
			m_squadFollowPlayerAction.SetStateMovement(SquadTurtleFollowPlayerAction.StateMovement.None);
			commandsToStopShooting = true;
		}
		
		int countLineOk = 0;

		for (int i = m_unitsAlive.Count - 1; i >= 0; i--)
		{
			// Only the last NumberUnitShooting alive units are handled, visited from the end. With
			// 6 alive and 2 shooting, these are indexes 5 and 4.
			if (i >= m_unitsAlive.Count - NumberUnitShooting)
			{
				Turtle turtle = m_unitsAlive[i] as Turtle;

				if (turtle == null)
					continue;

				if (indexline == turtle.Line.IndexLine)
				{
					countLineOk++;

					UnitInfo stateShootUnit;

					if (m_stateShootByUnit.TryGetValue(m_unitsAlive[i], out stateShootUnit))
					{
						// A forced follower has its door shut. A timer of -1 makes CloseDoor act
						// at once if the door is open. The state is then put back to OpenDoor with
						// a zero timer, overriding the CloseDoorWait that CloseDoor set.
						if (turtle.ForceFollower)
						{
							if (turtle.IsOpenDoor)
								stateShootUnit.m_stateTimer = -1f;

							CloseDoor(turtle);

							stateShootUnit.m_stateShoot = StateShoot.OpenDoor;
							stateShootUnit.m_stateTimer = 0;

							continue;
						}

						if (commandsToStopShooting)
						{
							stateShootUnit.m_stateShoot = StateShoot.CloseDoor;
							stateShootUnit.m_stateTimer = 0;
							continue;
						}

						// The timer is lowered before the switch, so a timer set to 0 by the
						// previous state goes below zero in the next update whenever dt is
						// positive.
						stateShootUnit.m_stateTimer -= dt;

						switch (stateShootUnit.m_stateShoot)
						{
						case StateShoot.OpenDoor:
							OpenDoor(turtle, squad);
							break;
						case StateShoot.OpenDoorWait:
							OpenDoorWait(turtle);
							break;
						case StateShoot.Shoot:
							Shoot(turtle);
							break;
						case StateShoot.ShootWait:
							ShootWait(turtle);
							break;
						case StateShoot.CloseDoor:
							CloseDoor(turtle);
							break;
						case StateShoot.CloseDoorWait:
							CloseDoorWait(turtle);
							break;
						case StateShoot.None:
						default:
							return NodeState.Success;
						}
					}
				}
				if (countLineOk == 0)
				{
					indexline--;
				}
			}
			
		}
		
		int gatesClosed = 0;

		foreach (var unitInfo in m_unitsAlive)
		{
			// The node succeeds once every alive unit is back at OpenDoor, or has no state entry,
			// with no target, meaning all doors have closed and nothing is left to shoot.
			UnitInfo info;
			bool doorAtRest = !m_stateShootByUnit.TryGetValue(unitInfo, out info) || info.m_stateShoot == StateShoot.OpenDoor;
			if (doorAtRest && unitInfo.Target == null)
				gatesClosed++;
		}
		
		// An empty alive list also gives success, since 0 >= 0.
		if (gatesClosed >= m_unitsAlive.Count)
		{
			return NodeState.Success;
		}

		return NodeState.Running;
	}

	/// <summary>
	/// The scan runs from the end toward the front, so unitTarget ends as the target of the
	/// frontmost shooter that has one. Every shooter is then given that same target.
	/// </summary>
	private void FindTargetToShoot(Squad squad)
	{
		TargetLineFound = false;

		Unit unitTarget = null;
		
		for (int i = m_unitsAlive.Count - 1; i >= 0; i--)
		{
			if (i >= m_unitsAlive.Count - NumberUnitShooting)
			{
				Turtle turtle = m_unitsAlive[i] as Turtle;

				if (turtle == null)
					continue;

				if (turtle.Target != null)
				{
					unitTarget = turtle.Target;
					TargetLineFound = true;
				}
			}
		}

		if (TargetLineFound)
		{
			for (int i = m_unitsAlive.Count - 1; i >= 0; i--)
			{
				if (i >= m_unitsAlive.Count - NumberUnitShooting)
				{
					Turtle turtle = m_unitsAlive[i] as Turtle;

					if (turtle == null)
						continue;

					turtle.Target = unitTarget;
				}
			}
		}
	}
		
	/// <summary>
	/// Without a shared target the unit stays in OpenDoor and tries again next update. The opening
	/// duration is drawn with LockStep.LSRandom between the TurtleMono minimum and maximum.
	/// </summary>
	private void OpenDoor(Turtle turtle, Squad squad)
	{
		if (TargetLineFound)
		{
			turtle.IsOpenDoor = true;
			turtle.Animations.Add(new TurtleDoorAnimation(true, 
				LockStep.LSRandom.Range(turtle.TurtleMono.TurtleDoorAnimationOpenDurationMin, turtle.TurtleMono.TurtleDoorAnimationOpenDurationMax),
				turtle.TurtleMono.TurtleDoorAnimationCurve));
			AudioController.Play("Fol_Veh_Turtle_Door_Opening");
			m_stateShootByUnit[turtle].m_stateShoot = StateShoot.OpenDoorWait;
			m_stateShootByUnit[turtle].m_stateTimer = Shoot3OpenDoorWaitDuration;
		}
		return;
	}

	/// <summary>
	/// Holds for Shoot3OpenDoorWaitDuration, then starts shooting with Shoot1Duration on the timer.
	/// </summary>
	private void OpenDoorWait(Turtle turtle)
	{
		var t = m_stateShootByUnit[turtle].m_stateTimer;

		if (t < 0)
		{
			m_stateShootByUnit[turtle].m_stateShoot = StateShoot.Shoot;
			m_stateShootByUnit[turtle].m_stateTimer = Shoot1Duration;
		}
	}

	/// <summary>
	/// Once the timer has gone below zero, or without a target, the unit moves to ShootWait, so Shoot
	/// fires while the timer is still running and a target exists.
	/// </summary>
	private void Shoot(Turtle turtle)
	{
		var t = m_stateShootByUnit[turtle].m_stateTimer;

		if (t >= 0 && TargetLineFound)
		{
			turtle.Shoot();
			return;
		}

		m_stateShootByUnit[turtle].m_stateShoot = StateShoot.ShootWait;
		m_stateShootByUnit[turtle].m_stateTimer = Shoot2WaitDuration;
	}

	/// <summary>
	/// Holds for Shoot2WaitDuration, then moves to CloseDoor with a zero timer, which the next
	/// update's decrement takes below zero.
	/// </summary>
	private void ShootWait(Turtle turtle)
	{
		var t = m_stateShootByUnit[turtle].m_stateTimer;

		if (t < 0)
		{
			m_stateShootByUnit[turtle].m_stateShoot = StateShoot.CloseDoor;
			m_stateShootByUnit[turtle].m_stateTimer = 0;
		}
	}

	/// <summary>
	/// Acts only once the timer is negative, which is why the forced-follower branch sets -1 before
	/// calling it.
	/// </summary>
	private void CloseDoor(Turtle turtle)
	{
		var t = m_stateShootByUnit[turtle].m_stateTimer;

		if (t < 0)
		{
			turtle.IsOpenDoor = false;
			turtle.Animations.Add(new TurtleDoorAnimation(false, turtle.TurtleMono.TurtleDoorAnimationCloseDuration, null));
			AudioController.Play("Fol_Veh_Turtle_Door_Closing");
			m_stateShootByUnit[turtle].m_stateShoot = StateShoot.CloseDoorWait;
			m_stateShootByUnit[turtle].m_stateTimer = Shoot4CloseDoorWaitDuration;
		}
	}

	/// <summary>
	/// Holds for Shoot4CloseDoorWaitDuration, then returns to OpenDoor, where the unit waits for a
	/// target again.
	/// </summary>
	private void CloseDoorWait(Turtle turtle)
	{
		var t = m_stateShootByUnit[turtle].m_stateTimer;

		if (t < 0)
		{
			m_stateShootByUnit[turtle].m_stateShoot = StateShoot.OpenDoor;
			m_stateShootByUnit[turtle].m_stateTimer = 0;
		}
	}

	public override void Reset()
	{
	}

	/// <summary>
	/// All settings, including Move2 to Move7, are copied to the new node.
	/// </summary>
	protected override BehaviorNode CopyInternal()
	{
		SquadTurtleFollowShootAction node = new SquadTurtleFollowShootAction();
		node.IsBlockingAction = this.IsBlockingAction;
		node.Move1RotateAllSquad = this.Move1RotateAllSquad;
		node.Move2NormalSpeed = this.Move2NormalSpeed;
		node.Move3FollowSpeed = this.Move3FollowSpeed;
		node.Move4WaitDuration = this.Move4WaitDuration;
		node.Move5FollowDuration = this.Move5FollowDuration;
		node.Move6WaitDeathDuration = this.Move6WaitDeathDuration;
		node.Move7LineRepositionSpeed = this.Move7LineRepositionSpeed;
		node.UnitDeathFrequency = UnitDeathFrequency;
		node.NumberUnitShooting = this.NumberUnitShooting;
		node.Shoot1Duration = this.Shoot1Duration;
		node.Shoot3OpenDoorWaitDuration = this.Shoot3OpenDoorWaitDuration;
		node.Shoot4CloseDoorWaitDuration = this.Shoot4CloseDoorWaitDuration;
		node.Shoot2WaitDuration = this.Shoot2WaitDuration;
		return node;
	}
}
