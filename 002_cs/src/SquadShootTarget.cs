/*
 * Writes this node's ShootParameter to the owning squad's first unit and fires once, succeeding in
 * the same update.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadShootTarget : BehaviorNode, IInableBehavior
{
	/// <summary>
	/// Value copied onto the first unit's ShootParameter on every update.
	/// </summary>
	public int ShootParameter;

	public SquadShootTarget ()
	{
	}

	protected override NodeState UpdateInternal (float dt)
	{
        Squad ownerSquad = (CurrentOwner as Squad);

        var trees = BehaviorTree.CurrentTree.GetOutObject(Guid);

        ownerSquad.FirstUnit.ShootParameter = ShootParameter;
        ownerSquad.FirstUnit.Shoot();
		return NodeState.Success;
	}

	public override void Reset ()
	{
	}

	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadShootTarget {
            ShootParameter = this.ShootParameter
		};
		return copy;
	}
}
