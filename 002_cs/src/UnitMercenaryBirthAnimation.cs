/*
 * Plays a mercenary's spawn beam and fades the soldier's sprite in. The first update captures the
 * SoldierRender and spawns the "Mercenaries/MercenaryBirthBeam" prefab. Later updates keep the
 * beam on the soldier and, during the beam's in-window, scale the sprite's height and alpha by the
 * beam's in-part curves. They also trigger the revive animation once. RestoreSprite puts the
 * sprite back to opaque and default size when the beam is gone or the timer passes m_timeEnd.
 */
using UnityEngine;

/// <summary>
/// Animation to play when a mercenary spawn.
/// </summary>
public class UnitMercenaryBirthAnimation : UnitAnimation
{
    /// <summary>
    /// The timer counting the animation duration.
    /// </summary>
    private float m_timer;
    private readonly float m_timeEnd = 2.6f;

    /// <summary>
    /// Indicate the birth animation is for a revive.
    /// </summary>
    private bool m_NeedReviveAnimation;

    private bool m_initialized;

    private MercenaryDeathBeam m_beam;

    private SpritePartAnimable m_BeamInPart;

    private bool m_disappeared;

    private SoldierRender m_soldier;

    private readonly bool m_addSplash;

    private float m_alpha;

    /// <summary>
    /// Only revive is used; it decides whether the beam's revive animation is triggered once.
    /// </summary>
    public UnitMercenaryBirthAnimation(string name, bool revive, bool ejection = false)
        : base(name) {
        m_NeedReviveAnimation = revive;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        if (!m_initialized)
        {
            m_soldier = objUpdate as SoldierRender;
            m_initialized = true;

            // The spawn point adds the soldier's DrawingOffset and 0.2 units up. Later frames move
            // the beam to the soldier's Position alone.
            GameObject Prefab = GameObjectExtension.Instantiate("Mercenaries/MercenaryBirthBeam", m_soldier.Position + m_soldier.DrawingOffset + new Vector3(0, 0.2f, 0), Quaternion.identity);
            Prefab.SetActive(true);
            m_beam = Prefab.GetComponentInChildren<MercenaryDeathBeam>();
            m_beam.Revive = true;

            m_BeamInPart = m_beam.GetInPart();

            m_disappeared = true;
            return true;
        }

        if (m_beam != null)
        {
            m_beam.transform.position = m_soldier.Position;
        }
        else
        {
            // When the beam reference compares equal to null, the sprite is reset to opaque black
            // tint and default size, and false ends the animation.
            RestoreSprite();
            return false;
        }

        UpdateInAnimation(m_soldier, deltaTime);

        if (m_NeedReviveAnimation && m_timer > m_beam.StartReviveTime)
        {
            m_NeedReviveAnimation = false;
            m_beam.PlayReviveAnimation();
        }

        // m_alpha starts at 0, so the sprite is fully transparent every frame until the in-window
        // begins writing alpha.
        m_soldier.Sprite.SetColor(new Color(0, 0, 0, m_alpha));

        m_timer += deltaTime;

        if (m_timer > m_timeEnd)
        {
            // Past 2.6 seconds the sprite is reset on each frame, while the method keeps returning
            // true.
            RestoreSprite();

            return true;
        }
        return true;
    }

    private void RestoreSprite()
    {
        m_soldier.Sprite.SetColor(new Color(0, 0, 0, 1));
        m_soldier.Sprite.SetSizeXY(m_soldier.UnitDefaultSizeX, m_soldier.UnitDefaultSizeY);
    }

    private void UpdateInAnimation(SoldierRender soldier, float deltaTime)
    {
        if (m_timer > m_beam.StartMercInAnimation && m_timer < m_beam.StartMercInAnimation + m_beam.MercInAnimationDuration)
        {
            if (m_disappeared)
            {
                m_disappeared = false;
                // On the first frame inside the in-window, the soldier's drawing offset is put
                // back to its initial value.
                soldier.DrawingOffset = soldier.InitialDrawingOffset;
            }
            
            float t = (m_timer - m_beam.StartMercInAnimation) / m_beam.MercInAnimationDuration;
            // Only height follows the in-part curve; width stays at the current UnitSizeX. For
            // example, a curve value of 0.5 gives half the default height.
            soldier.UnitSizeY = soldier.UnitDefaultSizeY * m_BeamInPart.CurveHeight.Curve.Evaluate(t);
            soldier.Sprite.SetSizeXY(soldier.UnitSizeX, soldier.UnitSizeY);
            m_alpha = m_BeamInPart.Alpha.Curve.Evaluate(t);
        }
        else if (m_timer > m_beam.StartMercInAnimation + m_beam.MercInAnimationDuration
            && m_timer - deltaTime < m_beam.StartMercInAnimation + m_beam.MercInAnimationDuration)
        {
            // This is the single frame that crosses the window's end, judged by the timer minus
            // this frame's delta, so height and alpha settle on the curves' values at 1.
            soldier.UnitSizeY = soldier.UnitDefaultSizeY * m_BeamInPart.CurveHeight.Curve.Evaluate(1);
            soldier.Sprite.SetSizeXY(soldier.UnitSizeX, soldier.UnitSizeY);
            m_alpha = m_BeamInPart.Alpha.Curve.Evaluate(1);
        }
    }
}
