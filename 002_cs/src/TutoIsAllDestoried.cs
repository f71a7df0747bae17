/*
 * Tutorial wait node that is polled each update and returns Running until the battle data reports
 * the main building's destroy animation is over, then Success.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoIsAllDestoried : BehaviorNode
{
    public TutoIsAllDestoried()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // There is no timeout, so the node stays Running for as long as this check is false.
        if (BattleDataCenter.Instance.IsMainBuildingDestroyAnimationOver())
        {
            return NodeState.Success;
        }
        else
        {
            return NodeState.Running;
        }
    }

    public override void Reset()
    {

    }

    protected override BehaviorNode CopyInternal()
    {
        return new TutoIsAllDestoried();
    }
}
