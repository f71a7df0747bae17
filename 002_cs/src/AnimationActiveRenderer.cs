/*
 * A one-shot animation that switches the object's renderer on once its start delay has passed.
 */
using UnityEngine;

public class AnimationActiveRenderer : AnimationBase
{
    public AnimationActiveRenderer(float startTimer) : base(startTimer)
    {
    }

    public override bool Update(Animable animable)
    {
        // Returning false on both paths removes the animation after a single run.
        if (animable.GameObject == null)
            return false;        

		animable.GameObject.renderer.enabled = true;

        return false;
    }

    public override AnimationBase Copy()
    {
        return new AnimationActiveRenderer(StartTimer);
    }
}
