/*
 * Tilts a tank before it moves. The first update tweens its pitch to minus TankMoveRotation over
 * 0.3 s. After AnimationLenght seconds a second 0.3 s tween brings the pitch back to zero, and the
 * update returns false. This tilt is opposite in sign to the half-angle tween used when a move
 * ends.
 */
using UnityEngine;

[UnitAnimator("ApocalypsePrepareMoveAnimation")]
class ApocalypsePrepareMoveAnimation : UnitAnimation
{
    /// <summary>
    /// Durée de l’animation
    /// </summary>
    public float AnimationLenght = 0.45f;

    float m_startTimer;

    bool m_isInitialized;

    public ApocalypsePrepareMoveAnimation()
        : base("ApocalypsePrepareMoveAnimation", 0f)
    {

        m_startTimer = 0;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        m_startTimer += deltaTime;
        ApocalypseRender r = objUpdate as ApocalypseRender;
        ApocalypseMonoBehavior tr = r.m_tankMono;

        if (!m_isInitialized)
        {
            m_isInitialized = true;

            TweenRotation.Begin(r.m_tankMono.gameObject, 0.3f, Quaternion.Euler(-tr.TankMoveRotation,
                                                    r.m_tankMono.transform.eulerAngles.y,
                                                    r.m_tankMono.transform.eulerAngles.z));
        }

        // With the default 0.45 s, the return tween starts 0.15 s after the first tween has
        // finished.
        if (m_startTimer >= AnimationLenght)
        {
            TweenRotation.Begin(r.m_tankMono.gameObject, 0.3f, Quaternion.Euler(0,
                                                    r.m_tankMono.transform.eulerAngles.y,
                                                    r.m_tankMono.transform.eulerAngles.z));
            return false;
        }

        return true;
    }
}
