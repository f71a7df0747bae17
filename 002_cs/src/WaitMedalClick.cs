/*
 * Tutorial wait node that returns Running while Medal.GetMedalNum() is nonzero and Success once it
 * returns zero. Its editor box is 280 by 40.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class WaitMedalClick : BehaviorNode
{
    public WaitMedalClick()
    {
    }

    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(280, 40);
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // Only an exact zero ends the wait.
        if (Medal.GetMedalNum() == 0)
            return NodeState.Success;
        else
            return NodeState.Running;
    }

    public override void Reset()
    {

    }

    protected override BehaviorNode CopyInternal()
    {
        return new WaitMedalClick();
    }
}
