/*
 * Saves the current position of every living unit under SaveName for a chosen set of squads.
 * Targets come from this node's out objects in the current tree, with non-Squad entries dropped;
 * otherwise the owner is used when ApplyOnOwner is set. If that leaves no squad, every squad of
 * the controlled player's faction is used.
 */
using UnityEngine;
using System.Collections.Generic;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadSaveUnitPosition : BehaviorNode
{
	public string SaveName;

	public bool ApplyOnOwner;

	public SquadSaveUnitPosition ()
	{
	}

	protected override NodeState UpdateInternal (float dt)
	{
		List<Squad> squads = new List<Squad>();
		var outPoints = BehaviorTree.CurrentTree.GetOutObject(Guid);

		if (outPoints != null) {
			foreach(var o in outPoints)
			{
				if (o is Squad)
				{
					squads.Add((Squad)o);
				}
			}
		} else if (ApplyOnOwner) {
			Squad owner = (CurrentOwner as Squad);
			if (owner != null) {
				squads.Add(owner);
			}
		}

		// This fallback also runs when out objects exist but none of them is a Squad.
		if (squads.Count == 0) {
			var soldiers = SoldiersManager.Instance.Squads;
			for (int i = 0; i < soldiers.Count; ++i) {
				var squad = soldiers [i];
				if (squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
					squads.Add (squad);
			}
		}

		if (squads != null) {
			foreach (var owner in squads) {
				foreach (var u in owner.Units) {
					if (!u.IsDead)
						u.SavePosition (SaveName);
				}
			}
		}

		return NodeState.Success;
	}

	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadSaveUnitPosition {
			ApplyOnOwner = ApplyOnOwner,
			SaveName = this.SaveName
		};
		return copy;
	}
}
