/*
 * Starts a turtle's door rotation and finishes in a single call. The first update fetches the
 * TurtleMonoBehavior and tweens its TurtleDoorPivot to the open or closed rotation, using the
 * given duration and easing curve. UpdateInternal returns false on every call, so the tween
 * carries on by itself afterwards.
 */
using UnityEngine;

class TurtleDoorAnimation : UnitAnimation
{
    private TurtleMonoBehavior m_turtleMonoBehavior;
    private bool m_isInitialized;
    private bool m_open;
    private AnimationCurve m_animationCurve;
    private float m_animationDuration;

    public TurtleDoorAnimation(bool open, float animationDuration, AnimationCurve animationCurve)
        : base("TurtleDoorAnimation", 0f)
    {
        m_open = open;
        m_animationCurve = animationCurve;
        m_animationDuration = animationDuration;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        if (!m_isInitialized)
        {
            Unit unit = objUpdate as Unit;
            m_turtleMonoBehavior = unit.GameObject.GetComponent<TurtleMonoBehavior>();
            m_isInitialized = true;
            if (m_open)
            {
                TweenRotation tRotation = TweenRotation.Begin(m_turtleMonoBehavior.TurtleDoorPivot, m_animationDuration, Quaternion.Euler(35, 180, 180));
                // The caller's curve object is assigned as the tween's easing, in place of its
                // own.
                tRotation.animationCurve = m_animationCurve;
            }
            else
            {
                TweenRotation tRotation = TweenRotation.Begin(m_turtleMonoBehavior.TurtleDoorPivot, m_animationDuration, Quaternion.Euler(270, 0, 0));
                tRotation.animationCurve = m_animationCurve;
            }
        }

        return false;
    }
}
