/*
 * Eases a tank out of a move through its TankRender's TankMonoBehavior. The first update tilts X
 * to half of TankMoveRotation over 0.2 seconds. Once AnimationLenght (0.6 seconds by default) has
 * elapsed, X is tweened back to zero over 0.1 seconds and false is returned. The Y and Z angles
 * are kept.
 */
using UnityEngine;

class TankEndMoveAnimation : UnitAnimation
{
    public float AnimationLenght = 0.6f;
    private float m_startTimer;
    private bool m_isInitialized;

    public TankEndMoveAnimation()
        : base("TankEndMoveAnimation", 0f)
    {

        m_startTimer = 0;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        m_startTimer += deltaTime;

        TankRender tankRender = objUpdate as TankRender;
        TankMonoBehavior mono = tankRender.m_tankMono;
        if (!m_isInitialized)
        {
            m_isInitialized = true;
            TweenRotation.Begin(mono.gameObject, 0.2f,
                                    Quaternion.Euler(mono.TankMoveRotation / 2, mono.transform.eulerAngles.y, mono.transform.eulerAngles.z));
        }
        if (m_startTimer >= AnimationLenght)
        {
            TweenRotation.Begin(mono.gameObject, 0.1f,
                                    Quaternion.Euler(0, mono.transform.eulerAngles.y, mono.transform.eulerAngles.z));
            return false;
        }

        return true;
    }
}
