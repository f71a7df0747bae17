/*
 * Makes a soldier sprite hop after a delay. Once m_timeToWait has passed, the sprite is lifted
 * along a curve peaking at m_value and tilted up to 25 degrees toward its facing side and back. On
 * landing, its height is squashed for 0.2 seconds. UpdateInternal advances both clocks and hands
 * drawing to ApplyEffect, which callers may also invoke directly. Dispose pushes both clocks past
 * their ends, so a later ApplyEffect restores the default size and zero rotation.
 */
using UnityEngine;

public class SoldierJumpAnimation : UnitAnimation
{
    private float m_timeToWait;
    private float m_durability;
    private float m_timer;
    private float m_durabilityTimer;
    private float m_value;
    private Sprite m_sprite;

    private AnimationCurve m_animationCurve;
    private AnimationCurve m_landingAnimation;

    public SoldierJumpAnimation(string name, float timeToWait, float durability, float value, Color color)
        : base(name, 0f)
    {
        m_timer = 0f;
        m_durabilityTimer = 0f;
        m_timeToWait = timeToWait;
        m_durability = durability;
        m_value = value;
        // The height curve goes 0, then m_value at half time, then 0, with flat tangents at every
        // key.
        m_animationCurve = new AnimationCurve();

        m_animationCurve.AddKey(0.0f, 0.0f);
        m_animationCurve.AddKey(0.5f, m_value);
        m_animationCurve.AddKey(1.0f, 0.0f);

        m_animationCurve.SmoothTangents(0, 0.0f);
        m_animationCurve.SmoothTangents(1, 0.0f);
        m_animationCurve.SmoothTangents(2, 0.0f);

        // The landing curve scales height 1, 0.7, 1, a dip to 70 percent at mid-landing.
        m_landingAnimation = new AnimationCurve();

        m_landingAnimation.AddKey(0.0f, 1.0f);
        m_landingAnimation.AddKey(0.5f, 0.7f);
        m_landingAnimation.AddKey(1.0f, 1.0f);

        m_landingAnimation.SmoothTangents(0, 0.0f);
        m_landingAnimation.SmoothTangents(1, 0.0f);
        m_landingAnimation.SmoothTangents(2, 0.0f);

    }

    public float Timer
    {
        get
        {
            return m_timer;
        }

        set
        {
            m_timer = value;
        }
    }

    protected override bool UpdateInternal(object unit, float deltaTime)
    {
        m_timer += deltaTime;

        if (m_timer > m_timeToWait)
        {
            // m_durabilityTimer only advances after the wait, so it measures time spent in the
            // jump itself.
            m_durabilityTimer += deltaTime;

            return ApplyEffect(unit);
        }

        return true;
    }

    public override bool ApplyEffect(object objUpdate)
    {
        if (m_timer <= m_timeToWait)
            return true;

        SoldierRender unit = objUpdate as SoldierRender;

        if (m_durabilityTimer < m_durability)
        {
            float animationTime = Mathf.Clamp(m_durabilityTimer / m_durability, 0.0f, 1.0f);
            unit.DrawingOffset = new Vector3(0, m_animationCurve.Evaluate(animationTime), 0);
            float lookingSign = Mathf.Sign(unit.LookDirection.x);

            if (m_durabilityTimer < (m_durability / 2.0f))
            {
                // Rotation rises linearly to 25 at mid-jump. For example, with durability 0.4, at
                // 0.1 seconds it is 25*0.2/0.4 = 12.5. Mathf.Sign returns 1 for a zero x, so a
                // sprite with no direction tilts positive.
                float rotation = lookingSign * (25 * m_durabilityTimer * 2.0f / m_durability);
                unit.Sprite.SetRotation(rotation);
            }
            else
            {
                // Rotation falls linearly from 25 at mid-jump to 0 at the end of the durability.
                float rotation = lookingSign * ((-25 * ((2 * m_durabilityTimer) - m_durability) / m_durability) + 25);
                unit.Sprite.SetRotation(rotation);
            }
        }
        else
        {
            // The landing lasts a fixed 0.2 seconds after the jump, whatever the durability.
            float animationTime = Mathf.Clamp((m_durabilityTimer - m_durability) / 0.2f, 0.0f, 1.0f);
            unit.UnitSizeX = unit.UnitDefaultSizeX;
            unit.UnitSizeY = unit.UnitDefaultSizeY * m_landingAnimation.Evaluate(animationTime);
            unit.Sprite.SetSizeXY(unit.UnitSizeX, unit.UnitSizeY);
        }

        if (m_durabilityTimer >= m_durability + 0.2)
        {
            unit.Sprite.SetSizeXY(unit.UnitSizeX, unit.UnitSizeY);
            unit.Sprite.SetRotation(0);
            return false;
        }

        return true;
    }

    public override bool Dispose()
    {
        // With m_durabilityTimer at durability plus 1, the landing input clamps to 1, giving full
        // default height, and the finish check passes.
        m_durabilityTimer = m_durability + 1.0f;
        m_timer = m_timeToWait + 10.0f;

        return base.Dispose();
    }
}
