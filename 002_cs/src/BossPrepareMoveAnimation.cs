/*
 * Leans a boss back before it moves. The first update tweens X to minus TankMoveRotation over 0.3
 * seconds. After AnimationLenght (0.45 seconds by default), it levels X again over 0.3 seconds and
 * returns false. The Y and Z angles are kept throughout.
 */
using UnityEngine;

public class BossPrepareMoveAnimation : UnitAnimation
{
    public float AnimationLenght = 0.45f;
    private float m_startTimer;
    private bool m_isInitialized;

    public BossPrepareMoveAnimation()
        : base("BossPrepareMoveAnimation", 0f)
    {
        m_startTimer = 0;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        m_startTimer += deltaTime;

        Unit unit = objUpdate as Unit;
        BossMonoBehavior bossMono = unit.GameObject.GetComponent<BossMonoBehavior>();
        if (!m_isInitialized)
        {
            m_isInitialized = true;
            TweenRotation.Begin(unit.GameObject, 0.3f,
                                   Quaternion.Euler(-bossMono.TankMoveRotation, unit.GameObject.transform.eulerAngles.y, unit.GameObject.transform.eulerAngles.z));
        }
        // For example, with TankMoveRotation 10 the boss reaches -10 degrees, then starts
        // returning to 0 at 0.45 seconds.
        if (m_startTimer >= AnimationLenght)
        {
            TweenRotation.Begin(unit.GameObject, 0.3f,
                                   Quaternion.Euler(0, unit.GameObject.transform.eulerAngles.y, unit.GameObject.transform.eulerAngles.z));
            return false;
        }

        return true;
    }
}
