/*
 * Makes a turtle bob and sway every frame without ever returning false. Height is the absolute
 * value of the amplitude times sin(8t), and the Y and Z angles both follow sin(t/period), each
 * scaled by its own maximum.
 */
using UnityEngine;

class TurtleWaveAnimation : UnitAnimation
{
    private float m_index;

    private float m_upDownAmplitudeY = 0.5f;
    private float m_omegaY = 8f;
    private float m_period = 0.3f;

    private float m_angleY = 5f;
    private float m_angleZ = 5f;

    public TurtleWaveAnimation(float mUpDownAmplitudeY, float mRightLeftAngleX, float mRightLeftAngleY, float mRightLeftAngleZ, float mRightLeftPhasePeriod)
        : base("TurtleWaveAnimation", 0f)
    {
        m_upDownAmplitudeY = mUpDownAmplitudeY;

        m_angleY = mRightLeftAngleY;
        m_angleZ = mRightLeftAngleZ;
        m_period = mRightLeftPhasePeriod;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        Unit unit = objUpdate as Unit;
        m_index += deltaTime;

        // Mathf.Abs folds the negative half of the sine upward. The unit never goes below local Y
        // zero and touches it every π/8 seconds, about 0.39 seconds.
        float y = Mathf.Abs(m_upDownAmplitudeY * Mathf.Sin(m_omegaY * m_index));
        unit.GameObject.transform.localPosition = new Vector3(unit.GameObject.transform.localPosition.x, y, unit.GameObject.transform.localPosition.z);

        // For example, with a period of 0.3 the sway completes a full cycle every 2π*0.3 seconds,
        // about 1.9 seconds.
        float sinus = Mathf.Sin(m_index / m_period);

        unit.GameObject.transform.localRotation = Quaternion.Euler(new Vector3(unit.GameObject.transform.localRotation.x, sinus * m_angleY, sinus * m_angleZ));

        return true;
    }
}
