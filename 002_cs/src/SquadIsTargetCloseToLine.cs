/*
 * Condition node that succeeds when the Canon leading the squad reports a GetAngelToTarget value
 * no greater than Angle.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadIsTargetCloseToLine : BehaviorNode
{
    public float Angle;

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;
        // The first unit must be a Canon; otherwise canon is null and the next call throws.
        Canon canon = squad.FirstUnit as Canon;
        float dot = canon.GetAngelToTarget();
        if (dot <= Angle)
        {
            return NodeState.Success;
        }

        return NodeState.Fail;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        SquadIsTargetCloseToLine copy = new SquadIsTargetCloseToLine();
        copy.Angle = Angle;
        return copy;
    }
}
