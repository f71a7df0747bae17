/*
 * Clears the owning squad's TargetSquad and succeeds immediately; the owner must be a Squad, as
 * the cast result is used without a null check.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadResetTarget : BehaviorNode
{
	public SquadResetTarget ()
	{
	}

	protected override NodeState UpdateInternal (float dt)
	{
		Squad ownerSquad = (CurrentOwner as Squad);
		ownerSquad.TargetSquad = null;

		return NodeState.Success;
	}

	public override void Reset ()
	{
	}

	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadResetTarget {
		};
		return copy;
	}
}
