/*
 * Stops the tutorial hand's pointing motion in one update. It samples the hand's current sprite
 * animation at its present progress and adds that offset to the hand's local position. It then
 * clears the hand's target object and plays Idle, returning Fail only when HandTutoUI is not
 * found.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class StopHandAnimation : BehaviorNode
{
    public StopHandAnimation()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject tutoHand = GameObject.Find("HandTutoUI");
        if (tutoHand == null)
            return NodeState.Fail;

        TutorialHandManager scr = tutoHand.GetComponentInChildren<TutorialHandManager>();
        SpriteAnimable anim = tutoHand.GetComponentInChildren<SpriteAnimable>();

        GameObject root = GameObject.Find("SpriteRoot");
        
        SpritePartAnimable part = anim.GetCurrentAnimation().GetAnimablePart(root);

        // Timer divided by AnimDuration gives normalized progress; for example, 0.5 s into a 2 s
        // animation evaluates both curves at 0.25.
        float x = part.GetCurveEvaluation(anim.GetCurrentTimer() / anim.GetCurrentAnimation().AnimDuration, part.CurveX);
        float y = part.GetCurveEvaluation(anim.GetCurrentTimer() / anim.GetCurrentAnimation().AnimDuration, part.CurveY);

        scr.ObjectToPoint = null;
        // Adding the sampled offset keeps the hand where it was last drawn once Idle replaces the
        // moving animation.
        tutoHand.transform.localPosition += new Vector3(x, y, 0);
        
        anim.PlayAnimation("Idle");

        return NodeState.Success;
    }

    public override void Reset()
    {

    }

    protected override BehaviorNode CopyInternal()
    {
        return new StopHandAnimation();
    }
}
