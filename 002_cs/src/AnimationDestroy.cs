/*
 * A one-shot animation that removes its object once the delay is over, returning it to its pool if
 * it has one and destroying it otherwise.
 */
using UnityEngine;

public class AnimationDestroy : AnimationBase
{
    public AnimationDestroy(float startTimer) : base(startTimer)
    {
    }

    public override bool Update(Animable animable)
    {
        var poolObject = animable.GameObject.GetComponent<PoolObject>();
        if (poolObject != null)
        {
            poolObject.Despawn();
        }
        else
        {
            Object.Destroy(animable.GameObject);
        }

        // Returning false drops the animation after this single run.
        return false;
    }

    public override AnimationBase Copy()
    {
        return new AnimationDestroy(StartTimer);
    }
}
