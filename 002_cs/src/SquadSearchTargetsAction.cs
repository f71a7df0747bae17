/*
 * Picks the nearest attackable enemy squad for a siege-engine squad and sets where its leader
 * should stand to fire. It stays Running while no enemy squad is listed and fails when none can be
 * attacked.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using cs;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadSearchTargetsAction : BehaviorNode
{
	public SquadSearchTargetsAction ()
	{
	}

	protected override NodeState UpdateInternal (float dt)
	{
		Squad ownerSquad = (CurrentOwner as Squad);

		var attackableSquads = SoldiersManager.Instance.GetEnemySquadByFactionsId (ownerSquad.FactionsId, UnitTeamType.Computer, 
            new EnmCorpsType[] {(EnmCorpsType)EnvironmentController.Instance.FrontTowerType, (EnmCorpsType)EnvironmentController.Instance.BackTowerType});

		if (attackableSquads.Count == 0) {
			return NodeState.Running;
		}

		float minDistance = float.MaxValue;
		int squadIndex = -1;
		// Distances are squared and measured between first units; squads whose first unit cannot
		// be attacked are skipped.
		for (int i = 0; i < attackableSquads.Count; ++i) {
			if (!attackableSquads [i].FirstUnit.CanBeAttacked ())
				continue;
			
			var distance = (attackableSquads [i].FirstUnit.Position - ownerSquad.FirstUnit.Position).sqrMagnitude;
			if (distance < minDistance) {
				squadIndex = i;
				minDistance = distance;
			}
		}

		if (squadIndex == -1) {
			return NodeState.Fail;
		}

		//Move to a correct position;
		Vector3 direction = attackableSquads [squadIndex].FirstUnit.Position - ownerSquad.FirstUnit.Position;
		direction.Normalize ();


		// The owner's first unit is taken as a SiegeEngine, and its skill's available range,
		// truncated to an int, sets the firing distance.
		var engine = (ownerSquad.FirstUnit as SiegeEngine);
		InitiativeSkillItem item = engine.skillitem;

		int shootRange = (int)item.m_skilldata.AvailableRange;

		// Out of range, the leader is sent to the point shootRange short of the target, e.g. a
		// target 50 away with range 20 compares 2500 to 400 and aims 30 units ahead; otherwise it
		// holds its own position.
		if (minDistance > shootRange * shootRange) {
			// configure correct position
			ownerSquad.FirstUnit.AreaToAttack = attackableSquads [squadIndex].FirstUnit.Position - shootRange * direction;
		} else {
			ownerSquad.FirstUnit.AreaToAttack = ownerSquad.FirstUnit.Position;
		}

		ownerSquad.TargetSquad = attackableSquads [squadIndex];
		ownerSquad.FirstUnit.Target = attackableSquads [squadIndex].FirstUnit;

		return NodeState.Success;
	}

	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadSearchTargetsAction {
		};
		return copy;
	}
}
