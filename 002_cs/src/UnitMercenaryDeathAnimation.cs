/*
 * Plays a mercenary's death beam. On the first update it stores the soldier's current height and
 * spawns the "Mercenaries/MercenaryDeathBeam" prefab. Each later frame keeps the beam on the
 * soldier, shrinks and fades the sprite during the beam's out-window, and, when reviving, grows it
 * back during the in-window. It also triggers the revive animation once after StartReviveTime.
 * Both windows write the same m_alpha, which is applied as the sprite's color each frame. Because
 * the in-window runs after the out-window, it wins when the two windows overlap.
 */
using UnityEngine;

/// <summary>
/// Animation to play when a mercenary dies.
/// </summary>
internal class UnitMercenaryDeathAnimation : UnitAnimation
{
    /// <summary>
    /// The timer counting the animation duration.
    /// </summary>
    private float m_timer;
    private readonly float m_timeEnd = 2.6f;

    private bool m_initialized;

    private MercenaryDeathBeam m_beam;

    private SpritePartAnimable m_BeamOutPart;
    private SpritePartAnimable m_BeamInPart;

    /// <summary>
    /// Indicate the mercenary will revive at the end of the animation.
    /// </summary>
    private bool m_revive;

    /// <summary>
    /// Indicate the revive animation must be played.
    /// </summary>
    private bool m_NeedReviveAnimation;

    private float YDefaultSize;

    private bool m_ejection;

    private readonly bool m_addSplash;

    private bool m_reviveOnly;

    private bool m_disappeared;

    /// <summary>
    /// Starts at 1, so the sprite stays opaque until a window writes a new alpha.
    /// </summary>
    private float m_alpha = 1;

    public UnitMercenaryDeathAnimation(string name, bool revive, bool ejection = false)
        : base(name)
    {
        m_revive = revive;
        m_ejection = ejection;
        // Revive-only holds only when both ejection and revive are true; in that case the
        // out-window is skipped and only the return is shown.
        m_reviveOnly = m_ejection && m_revive == true;
        m_NeedReviveAnimation = revive;
    }

    protected override bool UpdateInternal(object soldierUpdate, float deltaTime)
    {
        var soldier = soldierUpdate as SoldierRender;
        if (!m_initialized)
        {
            m_initialized = true;
            // The height at the first update is the base for both curves and for the reset at the
            // end, so later changes to UnitSizeY are not picked up as the default.
            YDefaultSize = soldier.UnitSizeY;

            GameObject Prefab = GameObjectExtension.Instantiate("Mercenaries/MercenaryDeathBeam", soldier.Position + soldier.DrawingOffset + new Vector3(0, 0.2f, 0), Quaternion.identity);
            Prefab.SetActive(true);
            m_beam = Prefab.GetComponentInChildren<MercenaryDeathBeam>();
            m_beam.Revive = m_revive;

            m_BeamOutPart = m_beam.GetOutPart();
            m_BeamInPart = m_beam.GetInPart();

            // In revive-only mode the beam is told to play only its return, and the soldier is
            // marked as hidden so its drawing offset is reset when the in-window starts.
            if (m_reviveOnly)
            {
                m_beam.ReviveOnly = true;
                m_disappeared = true;
            }

            return true;
        }

        // When the beam reference compares equal to null, the animation ends with false and leaves
        // the sprite at its current size and color.
        if (m_beam != null)
        {
            m_beam.transform.position = soldier.Position;
        }
        else
            return false;

        if (!m_reviveOnly)
        {
            UpdateOutAnimation(soldier, deltaTime);
        }

        // Runs after the out-window update, so an in-window value overwrites the out-window's
        // alpha and height on the same frame.
        UpdateInAnimation(soldier, deltaTime);

        if (m_NeedReviveAnimation && m_timer > m_beam.StartReviveTime)
        {
            m_NeedReviveAnimation = false;
            m_beam.PlayReviveAnimation();
        }

        soldier.Sprite.SetColor(new Color(0, 0, 0, m_alpha));
        // The timer is advanced after all window checks, so those checks use the time before this
        // frame's delta.
        m_timer += deltaTime;

        if (m_timer > m_timeEnd)
        {
            // Past 2.6 seconds the height is reset to the stored default on each frame, while the
            // method keeps returning true.
            soldier.Sprite.SetSizeXY(soldier.UnitSizeX, YDefaultSize);

            return true;
        }
        return true;
    }

    private void UpdateOutAnimation(SoldierRender soldier, float deltaTime)
    {
        if (m_timer > m_beam.StartMercOutAnimation && m_timer < m_beam.StartMercOutAnimation + m_beam.MercOutAnimationDuration)
        {
            // With StartMercOutAnimation 0.5 and MercOutAnimationDuration 1, a timer of 0.75 gives
            // t = 0.25, and height becomes YDefaultSize times the out curve at 0.25.
            float t = (m_timer - m_beam.StartMercOutAnimation) / m_beam.MercOutAnimationDuration;
            soldier.UnitSizeY = YDefaultSize * m_BeamOutPart.CurveHeight.Curve.Evaluate(t);
            soldier.Sprite.SetSizeXY(soldier.UnitSizeX, soldier.UnitSizeY);
            m_alpha = m_BeamOutPart.Alpha.Curve.Evaluate(t);
        }
        else if (m_timer > m_beam.StartMercOutAnimation + m_beam.MercOutAnimationDuration
            && m_timer - deltaTime < m_beam.StartMercOutAnimation + m_beam.MercOutAnimationDuration)
        {
            soldier.UnitSizeY = YDefaultSize * m_BeamOutPart.CurveHeight.Curve.Evaluate(1);
            soldier.Sprite.SetSizeXY(soldier.UnitSizeX, soldier.UnitSizeY);
            m_alpha = m_BeamOutPart.Alpha.Curve.Evaluate(1);
        }
    }

    private void UpdateInAnimation(SoldierRender soldier, float deltaTime)
    {
        // Without revive the soldier is never grown back, and m_alpha keeps whatever the
        // out-window left.
        if (!m_revive)
            return;

        if (m_timer > m_beam.StartMercInAnimation && m_timer < m_beam.StartMercInAnimation + m_beam.MercInAnimationDuration)
        {
            if (m_disappeared)
            {
                m_disappeared = false;
                // On the first frame inside the in-window, a soldier marked as hidden gets its
                // initial drawing offset back.
                soldier.DrawingOffset = soldier.InitialDrawingOffset;
            }

            float t = (m_timer - m_beam.StartMercInAnimation) / m_beam.MercInAnimationDuration;
            soldier.UnitSizeY = YDefaultSize * m_BeamInPart.CurveHeight.Curve.Evaluate(t);
            soldier.Sprite.SetSizeXY(soldier.UnitSizeX, soldier.UnitSizeY);
            m_alpha = m_BeamInPart.Alpha.Curve.Evaluate(t);
        }
        else if (m_timer > m_beam.StartMercInAnimation + m_beam.MercInAnimationDuration
            && m_timer - deltaTime < m_beam.StartMercInAnimation + m_beam.MercInAnimationDuration)
        {
            soldier.UnitSizeY = YDefaultSize * m_BeamInPart.CurveHeight.Curve.Evaluate(1);
            soldier.Sprite.SetSizeXY(soldier.UnitSizeX, soldier.UnitSizeY);
            m_alpha = m_BeamInPart.Alpha.Curve.Evaluate(1);
        }
    }
}
