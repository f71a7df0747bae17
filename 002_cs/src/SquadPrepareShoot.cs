/*
 * Sets every unit of the owning squad to the shoot handler named by ShootType, then succeeds in
 * the same update.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadPrepareShoot : BehaviorNode
{
	public string ShootType;
	public string TargetFinderType;

	public SquadPrepareShoot ()
	{
	}

	public SquadPrepareShoot(string shootType, string targetFinderType)
	{
		ShootType = shootType;
		TargetFinderType = targetFinderType;
	}

	protected override NodeState UpdateInternal (float dt)
	{
		Squad ownerSquad = (CurrentOwner as Squad);

		foreach(Unit u in ownerSquad.Units)
		{
			u.SetCurrentShootHandler(ShootType);
		}
		return NodeState.Success;
	}

	protected override BehaviorNode CopyInternal ()
	{
		// Copies through the two-argument constructor so that both settings carry over.
		return new SquadPrepareShoot (ShootType, TargetFinderType);
	}
}
