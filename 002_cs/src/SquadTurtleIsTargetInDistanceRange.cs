/*
 * Behaviour-tree condition that finds an enemy squad within Distance of the owner squad and makes
 * it the owner's TargetSquad. When DistanceName and SquadName are both set, it reads a distance
 * and a squad from the tree's global variables. Otherwise it scans every unit of every squad
 * outside the owner's faction. On success it sets Distance to infinity, so every later range test
 * passes. It exposes a destination node guid for the tree's output wiring.
 */
using UnityEngine;
using System.Collections.Generic;
using System.ComponentModel;

[System.Serializable()]
[CategorizeClass("Micro/SquadAction")]
public class SquadTurtleIsTargetInDistanceRange : BehaviorNode, IOutableBehavior
{
	public string DistanceName;
	public string SquadName;

	public float Distance;

	private string m_nodeDestinationGuid;

	public SquadTurtleIsTargetInDistanceRange()
	{}

	public override Vector2 EditorSize
	{
		get { return new Vector2(250, 80); }
	}
	
	protected override NodeState UpdateInternal(float dt)
	{
		Squad squad = BehaviorNode.CurrentOwner as Squad;

		if (!string.IsNullOrEmpty (DistanceName) && !string.IsNullOrEmpty (SquadName))
		{
			// The global value is compared with Distance squared. Example: Distance 10 accepts
			// stored values below 100.
			var distance = (float)BehaviorTree.CurrentTree.GetGlobalVar(DistanceName);
			var enemySquad = BehaviorTree.CurrentTree.GetGlobalVar(SquadName) as Squad;

			if (distance < Distance * Distance && enemySquad != null)
			{
				squad.TargetSquad = enemySquad;
				
				// Setting Distance to infinity means that after the first hit, later ticks accept
				// any squad regardless of range.
				this.Distance = float.PositiveInfinity;

				return NodeState.Success;
			}
		}
		else
		{
			List<Squad> squads = SoldiersManager.Instance.Squads;

			for (int j = 0; j < squads.Count; ++j)
			{
				Squad s = squads[j];

				if (s.FactionsId == squad.FactionsId)
					continue;

				// Distance is measured from each enemy unit to the owner's first unit. The first
				// unit found in range decides the target squad.
				for (int i = 0; i < s.Units.Count; ++i)
				{
					Unit unit = s.Units[i];
					
					if ((unit.Position - squad.FirstUnit.Position).sqrMagnitude <
						this.Distance * this.Distance)
					{
						squad.TargetSquad = s;
						
						this.Distance = float.PositiveInfinity;
						
						return NodeState.Success;
					}
				}
			}
		}
		
		// Also reached when only one of the two names is set and its global check is skipped.
		return NodeState.Fail;
	}

	public override void Reset()
	{
	}

	protected override BehaviorNode CopyInternal()
	{
		SquadTurtleIsTargetInDistanceRange node = new SquadTurtleIsTargetInDistanceRange() { Distance = this.Distance };
		node.DistanceName = DistanceName;
		node.SquadName = SquadName;
		return node;
	}

	#region IOutableBehavior

	[Browsable(false)]
	public string NodeDestinationGuid
	{
		get
		{
			return m_nodeDestinationGuid; 
		}
		set
		{
			m_nodeDestinationGuid = value; 
		}
	}

	#endregion
}
