/*
 * Leans a tank back before it moves. The first update tweens X to minus TankMoveRotation over 0.3
 * seconds, keeping Y and Z. After AnimationLenght (0.45 seconds by default), it tweens X back to
 * zero over 0.3 seconds and returns false.
 */
using UnityEngine;

class TankPrepareMoveAnimation : UnitAnimation
{
    public float AnimationLenght = 0.45f;
    private float m_startTimer;
    private bool m_isInitialized;

    public TankPrepareMoveAnimation()
        : base("TankPrepareMoveAnimation", 0f)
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
            TweenRotation.Begin(tankRender.m_tankMono.gameObject, 0.3f,
                                   Quaternion.Euler(-mono.TankMoveRotation, tankRender.m_tankMono.transform.eulerAngles.y, tankRender.m_tankMono.transform.eulerAngles.z));
        }
        // For example, with TankMoveRotation 10 the tank reaches -10 degrees, then levels out over
        // 0.3 seconds starting at 0.45.
        if (m_startTimer >= AnimationLenght)
        {
            TweenRotation.Begin(tankRender.m_tankMono.gameObject, 0.3f,
                                   Quaternion.Euler(0, tankRender.m_tankMono.transform.eulerAngles.y, tankRender.m_tankMono.transform.eulerAngles.z));
            return false;
        }

        return true;
    }
}
