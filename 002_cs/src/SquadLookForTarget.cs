/*
 * Action node that writes its LookForTarget setting onto the squad's lead unit every time it runs
 * and always succeeds; copies carry the setting over.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadLookForTarget : BehaviorNode, IInableBehavior
{
    public bool LookForTarget = false;
 
    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;
        squad.FirstUnit.LookForTarget = LookForTarget;
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadLookForTarget()
        {
            LookForTarget = LookForTarget
        };
    }
}
