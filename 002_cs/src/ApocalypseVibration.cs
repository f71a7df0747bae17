/*
 * Makes a tank vibrate along Y. Each update sets the height to refScale plus
 * cos(30·t)·sizeMax·refScale/5; for example, sizeMax 1 and refScale 1 give 0.8 to 1.2. It returns
 * true on every call, so it never ends by itself.
 */
using UnityEngine;

[UnitAnimator("ApocalypseVibration")]
class ApocalypseVibration : UnitAnimation
{
    readonly float m_sizeMax;
    readonly float m_refScale;
    float m_timer = 0;

    public ApocalypseVibration(float sizeMax, float refScale=1)
        : base("ApocalypseVibration", 0f)
    {
        m_sizeMax = sizeMax;
        m_refScale = refScale;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        ApocalypseRender r = objUpdate as ApocalypseRender;

        m_timer += deltaTime;
        r.m_tankMono.transform.localScale = new Vector3(m_refScale,
            m_refScale + Mathf.Cos(m_timer * 30) * m_sizeMax * m_refScale / 5f,m_refScale);
        return true;
    }

}
