/*
 * Declares a translation animation that stores a destination object and a duration; Copy builds a
 * new instance from those two values.
 */
using UnityEngine;

public class AnimationTranslation : AnimationBase
{
    private readonly GameObject m_destination;
    private readonly float m_timer;
    private float m_endTimer;

    private bool m_isInitialized;
    private Vector3 m_velocity;

    public AnimationTranslation(GameObject destination, float timer)
    {
        m_destination = destination;
        m_timer = timer;
    }

    public override bool Update(Animable animable)
    {
        return false;
    }

    public override AnimationBase Copy()
    {
        return new AnimationTranslation(m_destination, m_timer);
    }
}
