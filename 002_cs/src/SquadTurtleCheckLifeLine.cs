/*
 * Watches the last line of a squad's unit list and starts a forced-kill phase once the
 * dead-but-active units there hold the same count across two calls. Update works in two modes,
 * chosen by squad.ForceKillUnits. While the flag is clear, it scans the line and collects those
 * units. While it is set, it kills one collected unit every DeathFrequency seconds. When none are
 * left, it waits about a second, switches the looping movement sound to suit the remaining unit
 * count, and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadTurtleCheckLifeLine
{
	public float DeathFrequency;
	public int NumberUnitPerLine = 2;

	private bool m_initTimerDeathFrequency;
	private int m_lastUnitToKillCount;
	private float m_timerAfterDeath;
	private float m_timerDeathFrequency;
	private List<Unit> m_multipleUnitsToDie = new List<Unit>();

	public SquadTurtleCheckLifeLine()
	{
	}

	public SquadTurtleCheckLifeLine(int numberUnitPerLine, float deathFrequency)
	{
		NumberUnitPerLine = numberUnitPerLine;
		DeathFrequency = deathFrequency;
	}

	public NodeState Update(Squad squad, List<Unit> unitsAlive, float dt)
	{
		m_timerAfterDeath -= dt;
		int deadMembers = 0;

		if (!squad.ForceKillUnits)
		{
			m_multipleUnitsToDie.Clear();
			for (int i = unitsAlive.Count - 1; i >= 0; i--)
			{
				// Only the last NumberUnitPerLine indices count: with 10 units and 2 per line,
				// indices 9 and 8 are checked.
				if (i >= unitsAlive.Count - NumberUnitPerLine)
				{
					if (unitsAlive[i].IsDead && !unitsAlive[i].Inactive)
					{
						deadMembers++;
						m_multipleUnitsToDie.Add(unitsAlive[i]);
					}
				}
			}
			// Two consecutive calls must see the same non-zero count before killing starts, so a
			// count of zero never triggers it.
			if (m_lastUnitToKillCount == deadMembers && deadMembers != 0)
			{
				squad.ForceKillUnits = true;
			}
			m_lastUnitToKillCount = deadMembers;
		}
		else
		{
			if (m_multipleUnitsToDie.Count > 0)
			{
				m_timerDeathFrequency += dt;
				bool isTimerInit = m_timerDeathFrequency >= DeathFrequency;
				// True while the accumulated time is still below DeathFrequency, which holds back
				// the kill below.
				m_initTimerDeathFrequency = !isTimerInit;
				int indexUnitToDie = LockStep.LSRandom.Range(0, m_multipleUnitsToDie.Count - 1);
				Unit unitToDie = m_multipleUnitsToDie[indexUnitToDie];

				// If the picked unit is no longer in unitsAlive, control falls through, clears
				// ForceKillUnits and returns Success.
				if (unitsAlive.Contains(unitToDie))
				{
					if (!m_initTimerDeathFrequency)
					{
						squad.ForceKillUnits = true;
						unitToDie.Invulnerable = false;
						unitToDie.Kill(true, 0, null, Int32.MinValue, UnitTeamType.Computer);
						m_multipleUnitsToDie.Remove(unitToDie);
						m_initTimerDeathFrequency = true;
						m_timerDeathFrequency = 0f;
					}

					// Every pass that finds the picked unit alive restarts this one-second delay,
					// which is counted down at the top of Update.
					m_timerAfterDeath = 1f;
					return NodeState.Running;
				}
			}
			else
			{
				// Once the list is empty, Running is returned until that delay has run out.
				if (m_timerAfterDeath >= 0)
				{
					return NodeState.Running;
				}

				if (unitsAlive.Count > 16)
				{
					AudioController.Stop("Fol_Veh_Turtle_Run03_Lp_Rnd");
					AudioController.Play("Fol_Veh_Turtle_Run03_Lp_Rnd");
				}
				else if (unitsAlive.Count > 9)
				{
					AudioController.Stop("Fol_Veh_Turtle_Run03_Lp_Rnd");
					AudioController.Stop("Fol_Veh_Turtle_Run02_Lp_Rnd");
					AudioController.Play("Fol_Veh_Turtle_Run02_Lp_Rnd");
				}
				else if (unitsAlive.Count > 1)
				{
					AudioController.Stop("Fol_Veh_Turtle_Run02_Lp_Rnd");
					AudioController.Stop("Fol_Veh_Turtle_Run01_Lp_Rnd");
					AudioController.Play("Fol_Veh_Turtle_Run01_Lp_Rnd");
				}
				else
				{
					// With one unit or none left, the sound stops and the squad's first unit is
					// told its line died, if that unit is a Turtle.
					AudioController.Stop("Fol_Veh_Turtle_Run01_Lp_Rnd");
					var unit = squad.FirstUnit as Turtle;
					if(unit != null) 
					{
						unit.OnLineDeath();
					}
				}
			}

			squad.ForceKillUnits = false;
		}

		return NodeState.Success;
	}
}
