/*
 * Shakes a tank by oscillating its Y scale every frame, and never returns false. Y is refScale
 * plus cos(30t) times sizeMax*refScale/5. With refScale 5 and sizeMax 0.2, it swings between 4.8
 * and 5.2.
 */
using UnityEngine;

class TankVibration : UnitAnimation
{
    private float m_sizeMax;
    private float m_refScale;
    private float m_timer;

    public TankVibration(float sizeMax, float refScale = 5) : base("TankVibration", 0)
    {
        m_sizeMax = sizeMax;
        m_refScale = refScale;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        TankRender tankRender = objUpdate as TankRender;

        m_timer += deltaTime;
        tankRender.m_tankMono.transform.localScale = new Vector3(m_refScale,
                                                 m_refScale + Mathf.Cos(m_timer * 30) * m_sizeMax * m_refScale / 5,
                                                 m_refScale);

        return true;
    }
}
