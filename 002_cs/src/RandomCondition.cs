/*
 * Condition node that succeeds with about Percent chance, drawing from the lockstep random source.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Common")]
public class RandomCondition : BehaviorNode
{
    public float Percent;

    public RandomCondition() { }


    protected override NodeState UpdateInternal(float dt)
    {
        // A roll between 0 and 100 that is below Percent succeeds, so Percent 25 passes about one
        // roll in four and Percent 0 never passes.
        if (LockStep.LSRandom.Range(0.0f, 100.0f) < Percent)
        {
            return NodeState.Success;
            
        }
        else
        {
            return NodeState.Fail;
        }
    }

    protected override BehaviorNode CopyInternal()
    {
        var node = new RandomCondition();
        node.Percent = Percent;
        return node;
    }
}
