/*
 * Plays a spawn beam at a fixed position. On the first update it creates the
 * "Mercenaries/MercenaryBirthBeam" prefab. Every later update holds the beam at the stored
 * position and moves a private alpha value along the beam's in-part alpha curve, using the timing
 * windows read from the beam. Once the timer passes the beam's StartReviveTime, it triggers the
 * beam's revive animation one time. The animation stops, returning false, only when the beam
 * reference compares equal to null.
 */
using UnityEngine;

/// <summary>
/// Animation to play when a mechanical spawn.
/// </summary>
public class UnitMechanicalBirthAnimation : UnitAnimation
{
    /// <summary>
    /// The timer counting the animation duration.
    /// </summary>
    private float m_timer;
    /// <summary>
    /// Seconds of elapsed timer after which the end branch in UpdateInternal is reached.
    /// </summary>
    private readonly float m_timeEnd = 2.6f;

    /// <summary>
    /// Indicate the birth animation is for a revive.
    /// </summary>
    private bool m_NeedReviveAnimation;

    private bool m_initialized;

    private MercenaryDeathBeam m_beam;
    private Vector3 m_beamPosition;

    private SpritePartAnimable m_BeamInPart;

    private bool m_disappeared;

    private UnitRender m_soldier;

    private readonly bool m_addSplash;

    private float m_alpha;

    /// <summary>
    /// revive sets whether the beam's revive animation is played once; positon is where the beam is
    /// spawned and held each frame.
    /// </summary>
    public UnitMechanicalBirthAnimation(string name, bool revive, Vector3 positon)
        : base(name) {
        m_NeedReviveAnimation = revive;
        m_beamPosition = positon;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        // The first call only does setup and returns without adding deltaTime, so the timer starts
        // counting from the second frame.
        if (!m_initialized)
        {
            m_soldier = objUpdate as SoldierRender;
            m_initialized = true;

            // The beam spawns 0.2 units above the stored position and at twice its prefab scale,
            // but from the next frame on it is moved to the stored position itself.
            GameObject Prefab = GameObjectExtension.Instantiate("Mercenaries/MercenaryBirthBeam", m_beamPosition + new Vector3(0, 0.2f, 0), Quaternion.identity);
            Prefab.SetActive(true);
            Prefab.transform.localScale *= 2;
            m_beam = Prefab.GetComponentInChildren<MercenaryDeathBeam>();
            m_beam.Revive = true;

            m_BeamInPart = m_beam.GetInPart();

            m_disappeared = true;
            return true;
        }

        if (m_beam != null)
        {
            m_beam.transform.position = m_beamPosition;
        }
        else
            return false;

        // Runs before the timer is advanced, so the in-window checks see the time as it stood
        // before this frame's delta.
        UpdateInAnimation(m_soldier, deltaTime);

        if (m_NeedReviveAnimation && m_timer > m_beam.StartReviveTime)
        {
            m_NeedReviveAnimation = false;
            m_beam.PlayReviveAnimation();
        }

        m_timer += deltaTime;

        if (m_timer > m_timeEnd)
        {
            return true;
        }
        return true;
    }

    private void UpdateInAnimation(UnitRender soldier, float deltaTime)
    {
        // t goes from 0 to 1 across the window: with StartMercInAnimation 1 and
        // MercInAnimationDuration 0.5, a timer of 1.2 gives t = 0.4.
        if (m_timer > m_beam.StartMercInAnimation && m_timer < m_beam.StartMercInAnimation + m_beam.MercInAnimationDuration)
        {
            if (m_disappeared)
            {
                m_disappeared = false;
            }

            float t = (m_timer - m_beam.StartMercInAnimation) / m_beam.MercInAnimationDuration;
            m_alpha = m_BeamInPart.Alpha.Curve.Evaluate(t);
        }
        else if (m_timer > m_beam.StartMercInAnimation + m_beam.MercInAnimationDuration
            && m_timer - deltaTime < m_beam.StartMercInAnimation + m_beam.MercInAnimationDuration)
        {
            // Reached on the one frame where the timer has passed the window's end but the timer
            // minus this frame's delta has not, so alpha lands exactly on the curve's end value
            // even when a frame skips past the window.
            m_alpha = m_BeamInPart.Alpha.Curve.Evaluate(1);
        }
    }
}
