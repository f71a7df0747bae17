/*
 * Destroys a bunker with two ground-hit effects and a fade. The first update spawns a 1.2-scale
 * effect, and a 1.1-scale one follows after 0.2 seconds. From 0.35 seconds, the _AddColor alpha of
 * every child mesh is driven down along a curve. The unit is destroyed after 2 seconds. Every
 * frame returns true, so the sequence ends only through unit.Destroy.
 */
using UnityEngine;

class BunkerDeathAnimation : UnitAnimation
{
    private AnimationCurve aCurve;

    private bool m_initialized;
    private float m_timer;
    private int m_step;

    private bool secondSmoke = true;

    public BunkerDeathAnimation()
        : base("BunkerDeath", 0f)
    {
        // The curve keys (0,0), (0.15,0.75) and (1,1) make the fade fast at first and slow toward
        // the end.
        aCurve = new AnimationCurve(new Keyframe[]
                                    {
                                        new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0)
                                    });
        aCurve.AddKey(0.15f, 0.75f);
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        Unit unit = objUpdate as Unit;
        m_timer += deltaTime;

        if (!m_initialized)
        {
            m_initialized = true;
        }

        if (m_step == 0)
        {
            GameObject explosion = GameObjectExtension.Instantiate("Feedbacks/SniperHitGround", unit.Position + new Vector3(-1.5f, 0.5f, -1.5f), Quaternion.identity);
            explosion.transform.localScale = Vector3.one * 1.2f;
            m_step = 1;
        }
        else
        {
            MeshRenderer[] renderers = unit.GameObject.GetComponentsInChildren<MeshRenderer>();

            if (m_timer > 0.35f)
            {
                foreach (MeshRenderer renderer in renderers)
                {
                    Color color = renderer.material.GetColor("_AddColor");
                    // The curve input spans 2 seconds. At m_timer 0.65 the input is 0.15, the
                    // curve gives 0.75, and alpha becomes 0.25.
                    color.a = 1 - aCurve.Evaluate((m_timer - 0.35f) / 2);
                    if (color.a < 0)
                        color.a = 0;
                    renderer.material.SetColor("_AddColor", color);
                }
            }

            if (m_timer > 0.2f && secondSmoke)
            {
                secondSmoke = false;
                GameObject explosion = GameObjectExtension.Instantiate("Feedbacks/SniperHitGround", unit.Position + new Vector3(-1.5f, 0.5f, -1.5f), Quaternion.identity);
                explosion.transform.localScale = Vector3.one * 1.1f;
            }

            if (m_timer > 2f)
            {
                unit.Destroy();
            }
        }

        return true;
    }
}
