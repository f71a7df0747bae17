/*
 * Settles a tank after a move. On the first update it tweens the pitch to half of TankMoveRotation
 * over 0.2 s. Once AnimationLenght seconds have built up, it tweens the pitch back to zero over
 * 0.1 s and returns false to end. Yaw and roll are read from the current transform each time, so
 * only the X angle changes.
 */
using UnityEngine;

[UnitAnimator("ApocalypseEndMoveAnimation")]
class ApocalypseEndMoveAnimation : UnitAnimation
{
    /// <summary>
    /// Temps de déclenchement de la rotation horizontale du véhicule
    /// </summary>
    public float AnimationLenght = 0.6f;

    float m_startTimer;

    /// <summary>
    /// Makes sure the first tween starts only once for each instance.
    /// </summary>
    bool m_isInitialized;

    public ApocalypseEndMoveAnimation()
        : base("ApocalypseEndMoveAnimation",
                0.0f)
    {

        m_startTimer = 0.0f;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        m_startTimer += deltaTime;

        ApocalypseRender r = objUpdate as ApocalypseRender;

        ApocalypseMonoBehavior tr = r.m_tankMono;

        if (!m_isInitialized)
        {
            m_isInitialized = true;

            Quaternion transformRotation = Quaternion.Euler(tr.TankMoveRotation / 2,
                                                    tr.transform.eulerAngles.y,
                                                    tr.transform.eulerAngles.z);
            TweenRotation.Begin(tr.gameObject, 0.2f, transformRotation);
        }

        if (m_startTimer >= AnimationLenght)
        {
            Quaternion transformRotation = Quaternion.Euler(0,
                                                    tr.transform.eulerAngles.y,
                                                    tr.transform.eulerAngles.z);
            TweenRotation.Begin(tr.gameObject, 0.1f, transformRotation);
            return false;
        }
        return true;
    }

}
