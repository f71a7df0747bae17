/*
 * Holds for AnimationLenght seconds, 1.25 by default, without touching the unit. It returns true
 * until that time is reached and false from then on.
 */
using UnityEngine;

class TankPrepareShootAnimation : UnitAnimation
{
    public float AnimationLenght = 1.25f;
    private float m_startTimer;
    public TankPrepareShootAnimation()
        : base("TankPrepareShootAnimation", 0f)
    {
        m_startTimer = 0;
    }

    protected override bool UpdateInternal(object unit, float deltaTime)
    {
        m_startTimer += deltaTime;

        if (m_startTimer < AnimationLenght)
            return true;

        return false;
    }
}
