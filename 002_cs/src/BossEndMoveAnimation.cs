/*
 * Eases a boss out of a move. The first update tilts X to half of TankMoveRotation over 0.2
 * seconds. Once AnimationLenght (0.6 seconds by default) has elapsed, X is tweened back to zero
 * over 0.1 seconds and false is returned. The Y and Z angles are kept throughout.
 */
using UnityEngine;

class BossEndMoveAnimation : UnitAnimation
{
    public float AnimationLenght = 0.6f;
    private float m_startTimer;
    private bool m_isInitialized;

    public BossEndMoveAnimation()
        : base("BossEndMoveAnimation", 0f)
    {
        m_startTimer = 0;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        m_startTimer += deltaTime;

        Unit unit = objUpdate as Unit;
        BossMonoBehavior bossMono = unit.GameObject.GetComponent<BossMonoBehavior>();
        // The tilt tween is started once, on the first update only; for example, a
        // TankMoveRotation of 10 gives a 5-degree lean.
        if (!m_isInitialized)
        {
            m_isInitialized = true;
            TweenRotation.Begin(unit.GameObject, 0.2f,
                                    Quaternion.Euler(bossMono.TankMoveRotation / 2, unit.GameObject.transform.eulerAngles.y, unit.GameObject.transform.eulerAngles.z));
        }
        if (m_startTimer >= AnimationLenght)
        {
            TweenRotation.Begin(unit.GameObject, 0.1f,
                                    Quaternion.Euler(0, unit.GameObject.transform.eulerAngles.y, unit.GameObject.transform.eulerAngles.z));
            return false;
        }

        return true;
    }
}
