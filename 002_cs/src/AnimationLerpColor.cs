/*
 * Fades the renderer's material color to a target color over a set duration. It starts
 * immediately, because the base constructor it uses leaves StartTimer at 0.
 */
using UnityEngine;

public class AnimationLerpColor : AnimationBase
{
    private readonly Color m_destinationColor;
    private readonly float m_timer;
    private float m_endTimer;

    private bool m_isInitialized;
    private float m_progression;
    private Color m_startColor;

    public AnimationLerpColor(Color destinationColor, float timer)
    {
        m_destinationColor = destinationColor;
        m_timer = timer;
    }

    public override bool Update(Animable animable)
    {
        // The start color and end time are captured on the first run, not in the constructor, so
        // the fade begins from whatever color the object has at that moment.
        if (!m_isInitialized)
        {
            m_isInitialized = true;
            m_startColor = animable.GameObject.renderer.material.color;
            m_endTimer = Time.time + m_timer;
        }

        // Progress is applied before it is incremented, so the first frame shows the start color.
        // For a 2 s fade at 0.5 s frames, the values are 0, 0.25, 0.5, 0.75, and so on.
        animable.GameObject.renderer.material.color = Color.Lerp(m_startColor, m_destinationColor, m_progression);
        m_progression += Time.deltaTime / m_timer;

        return m_endTimer > Time.time;
    }

    public override AnimationBase Copy()
    {
        // Only the settings are copied, so the copy starts a fresh fade.
        return new AnimationLerpColor(m_destinationColor, m_timer);
    }
}
