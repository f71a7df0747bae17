/*
 * While the squad's ForceKillUnits flag is raised, records each unit's local position pushed 1.25
 * forward on z. Once the flag drops, the unit count is a multiple of NumberUnitPerLine and there
 * is one recorded position per unit, units are lerped toward those positions. m_killingUnits
 * tracks whether this phase is active, and the node returns Success on every update.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable()]
[CategorizeClass("Micro/SquadAction")]
public class SquadTurtleReposition : BehaviorNode
{
	private bool						m_killingUnits = false;
	private float						m_timer;
	private List<Vector3>				m_presentUnitsPosition = new List<Vector3>();

	public int NumberUnitPerLine = 2;
	public float SpeedReposition = 0.2f;

	public SquadTurtleReposition()
	{}

	public SquadTurtleReposition(int numberUnit, float speedReposition)
	{
		this.NumberUnitPerLine = numberUnit;
		this.SpeedReposition = speedReposition;
	}

	protected override NodeState UpdateInternal(float dt)
	{
		Squad squad = BehaviorNode.CurrentOwner as Squad;

		if (!m_killingUnits)
		{
			if (squad.ForceKillUnits)
			{
				m_killingUnits = true;
				m_timer = 0f;
			}
		}
		else
		{
			m_timer += dt;

			if (!squad.ForceKillUnits && squad.Units.Count % NumberUnitPerLine == 0 && m_presentUnitsPosition.Count == squad.Units.Count)
			{
				// The index advances by two, so only units at even indexes are moved, and
				// m_killingUnits ends up set by the last of them.
				for (int i = 0; i < squad.Units.Count; i++, i++)
				{
					var unit = squad.Units[i];

					var posUnitGameObject = unit.GameObject.transform.localPosition;
					var posUnitPresent = m_presentUnitsPosition[i];

					// Unity's Lerp clamps its factor at 1, and m_timer counts from when
					// ForceKillUnits was first seen. With SpeedReposition 0.2, units land exactly
					// after 5 seconds.
					unit.GameObject.transform.localPosition = Vector3.Lerp(posUnitGameObject, posUnitPresent, m_timer * SpeedReposition);

					if (unit.GameObject.transform.localPosition == posUnitPresent)
						m_killingUnits = false;
					else
						m_killingUnits = true;
				}
			}
			else
			{
				// Positions are recorded again on every update until the conditions above hold, so
				// they follow the units as they move.
				m_presentUnitsPosition.Clear();
				
				foreach (Unit unit in squad.Units)
				{
					Vector3 posToAdd;
					var pos = unit.GameObject.transform.localPosition;

					posToAdd = new Vector3(pos.x, unit.GameObject.transform.localPosition.y, unit.GameObject.transform.localPosition.z + 1.25f);

					m_presentUnitsPosition.Add(posToAdd);
				}
			}
		}
	

		return NodeState.Success;
	}

	public override void Reset()
	{
	}
	
	protected override BehaviorNode CopyInternal()
	{
		SquadTurtleReposition node = new SquadTurtleReposition(NumberUnitPerLine, SpeedReposition);
		node.NumberUnitPerLine = NumberUnitPerLine;
		node.SpeedReposition = SpeedReposition; 
		return node;
	}
}
