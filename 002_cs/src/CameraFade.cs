using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen colour fade drawn over everything. One hidden object, made on first use, keeps the
/// fade across scene loads. Alpha 1 is a covered screen, 0 a clear one.
/// </summary>
public class CameraFade : MonoBehaviour
{
    /// <summary>
    /// The *Micro types reveal a battle scene (Lava and Rain also switch on that weather).
    /// </summary>
    public enum AnimationType
    {
        DefaultMicro,
        LavaMicro,
        RainMicro,
        UnFadeMicro,
        Fade,
        FadeSlower,
        UnFade,
    }

    private static CameraFade s_instance;

    private Texture2D m_texture;
    private Color m_color = Color.black;
    private float m_from;
    private float m_to;
    private float m_alpha;
    private float m_duration;
    private float m_delay;
    private float m_timer;
    private bool m_running;
    private Action m_onFinish;

    private static CameraFade Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("CameraFade");
                DontDestroyOnLoad(go);
                s_instance = go.AddComponent<CameraFade>();
            }
            return s_instance;
        }
    }

    public static bool IsFading { get { return s_instance != null && s_instance.m_running; } }

    /// <summary>
    /// Fades in (to a covered screen) or out (to a clear one) after delay seconds, then calls onFinish.
    /// </summary>
    public static void StartAlphaFade(Color color, bool isFadeIn, float duration, float delay = 0f, Action onFinish = null)
    {
        CameraFade fade = Instance;
        fade.m_color = color;
        fade.m_from = isFadeIn ? 0f : 1f;
        fade.m_to = isFadeIn ? 1f : 0f;
        fade.m_alpha = fade.m_from;
        fade.m_duration = duration;
        fade.m_delay = delay;
        fade.m_timer = 0f;
        fade.m_onFinish = onFinish;
        fade.m_running = true;
    }

    public static void SetBlackScreen()
    {
        CameraFade fade = Instance;
        fade.m_running = false;
        fade.m_color = Color.black;
        fade.m_alpha = 1f;
    }

    public static void ShowFade(AnimationType type)
    {
        switch (type)
        {
            case AnimationType.Fade:
                StartAlphaFade(Color.black, true, 0.5f);
                break;
            case AnimationType.FadeSlower:
                StartAlphaFade(Color.black, true, 1.5f);
                break;
            case AnimationType.UnFade:
                StartAlphaFade(Color.black, false, 0.5f);
                break;
            default:
                StartAlphaFade(Color.black, false, 1f);
                break;
        }
    }

    /// <summary>
    /// ShowFade as a coroutine that ends with the fade.
    /// </summary>
    public static IEnumerator ShowFadeE(AnimationType type)
    {
        ShowFade(type);
        while (IsFading)
            yield return null;
    }

    void Update()
    {
        if (!m_running)
            return;

        m_timer += Time.deltaTime;
        if (m_timer < m_delay)
            return;

        float t = m_duration > 0f ? Mathf.Clamp01((m_timer - m_delay) / m_duration) : 1f;
        m_alpha = Mathf.Lerp(m_from, m_to, t);
        if (t >= 1f)
        {
            m_running = false;
            if (m_onFinish != null)
                m_onFinish();
        }
    }

    void OnGUI()
    {
        if (m_alpha <= 0f)
            return;

        if (m_texture == null)
        {
            m_texture = new Texture2D(1, 1, TextureFormat.ARGB32, false, true);
            m_texture.SetPixel(0, 0, Color.white);
            m_texture.Apply();
        }

        GUI.color = new Color(m_color.r, m_color.g, m_color.b, m_alpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_texture);
    }
}
