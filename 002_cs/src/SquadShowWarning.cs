/*
 * Asks the owning squad's first unit to show its warning and succeeds at once; the owner must be a
 * Squad with a first unit, as neither is null-checked.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

using cs;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadShowWarning : BehaviorNode
{
    public SquadShowWarning()
    {

    }

    protected override NodeState UpdateInternal(float dt)
    {
		Squad ownerSquad = (CurrentOwner as Squad);

		ownerSquad.FirstUnit.ShowWarning ();

		return NodeState.Success;
    }

	public override void Reset ()
	{
	}

    protected override BehaviorNode CopyInternal()
    {
		var copy = new SquadShowWarning ();
		return copy;
    }
}
