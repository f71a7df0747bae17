/*
 * Plays a unit's death as a timed sequence of scale changes on its tank object, then swaps in a
 * destroyed-tank effect. Each update counts m_timer down from 2.65 while m_step moves through four
 * stages: a cosine wobble of the height, a squash tween, a short wait, then a snap back to full
 * scale. When the timer passes zero the effect spawns, the turret parts are destroyed and the
 * update returns false to end the animation.
 */
using UnityEngine;

[UnitAnimator("ApocalypseDeath")]
class ApocalypseDeath : UnitAnimation
{
    readonly float m_refScale;
    float m_acceleration;
    /// <summary>
    /// Counts down by deltaTime; the stages switch at 0.35, 0.05, 0.025 and 0 seconds left.
    /// </summary>
    float m_timer = 2.65f;
    int m_step = 0;

    public ApocalypseDeath(float refScale = 5) : base("ApocalypseDeath", 0f)
    {
        m_refScale = refScale;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        ApocalypseRender r = objUpdate as ApocalypseRender;

        m_timer -= deltaTime;
        ApocalypseMonoBehavior u = r.m_tankMono;

        if (m_step == 0)
        {
            // Height wobbles around 1.2 times refScale by plus or minus 0.25; with refScale 5 the
            // Y scale swings between 5.75 and 6.25.
            u.transform.localScale = new Vector3(m_refScale,
                m_refScale + Mathf.Cos(m_timer * 90) * 0.25f + m_refScale / 5f, m_refScale);
            if (m_timer < 0.35f)
            {
                m_step = 1;
                u.transform.localScale = new Vector3(m_refScale,
                m_refScale, m_refScale);
                // Squashes Y to three fifths of refScale over 0.3 s, so 3 with refScale 5.
                TweenScale.Begin(u.gameObject, 0.3f, new Vector3(m_refScale, 3 * m_refScale / 5f, m_refScale));
            }
        }
        else if (m_step == 1)
        {
            if (m_timer < 0.05f)
            {
                m_step = 2;
            }
        }
        else if (m_step == 2)
        {
            if (m_timer < 0.025f)
            {
                m_step = 3;
                TweenScale.Begin(u.gameObject, 0.030f, new Vector3(m_refScale, m_refScale, m_refScale));
            }
        }
        else if (m_step == 3)
        {
            if (m_timer < 0)
            {
                u.Turret.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 1);
                GameObject go = GameObjectExtension.Instantiate("Feedbacks/TankDestroyed", r.Position, Quaternion.identity);
                go.transform.localScale = go.transform.localScale * u.TankLoadScale;
                // The effect height is offset from HeightShoot by TankLevel: +0.4 for level 1,
                // -1.8 for level 3, -1.1 for any other level.
                if (u.TankLevel == 1)
                    go.transform.position = r.Position + new Vector3(0, u.HeightShoot + 0.4f, 0);
                else if (u.TankLevel == 3)
                    go.transform.position = r.Position + new Vector3(0, u.HeightShoot - 1.8f, 0);
                else
                    go.transform.position = r.Position + new Vector3(0, u.HeightShoot - 1.1f, 0);

                GameObject.Destroy(u.Turret);
                GameObject.Destroy(u.Turret_Tube);
                return false;
            }
        }
        return true;
    }
}
