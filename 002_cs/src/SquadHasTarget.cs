/*
 * Condition node that succeeds when the squad's lead unit has a target and fails otherwise. When
 * the lead unit is a turret, its looping sound is also switched on or off to match.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadHasTarget : BehaviorNode
{
    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;

        bool hasTarget = squad.FirstUnit.Target != null;

        if (squad.FirstUnit as Turret != null)
        {
            (squad.FirstUnit as Turret).PlayingLoopingSound = hasTarget;
        }

        return hasTarget ? NodeState.Success : NodeState.Fail;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadHasTarget();
    }
}
