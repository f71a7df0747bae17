/*
 * Holds the shot for AnimationLenght seconds without touching the unit. Each update adds
 * deltaTime, and the animation keeps running while the total stays below the length, which is 1.25
 * s by default.
 */
using UnityEngine;

[UnitAnimator("ApocalypsePrepareShootAnimation")]
class ApocalypsePrepareShootAnimation : UnitAnimation
{

    /// <summary>
    /// Durée de l’animation
    /// </summary>
    public float AnimationLenght = 1.25f;

    float m_startTimer;

    public ApocalypsePrepareShootAnimation()
        : base("ApocalypsePrepareShootAnimation", 0f)
    {
        m_startTimer = 0;
    }

    protected override bool UpdateInternal(object unit, float deltaTime)
    {
        m_startTimer += deltaTime;
        return m_startTimer < AnimationLenght;
    }

}
