/*
 * Fades out a sniper in the same way as the bunker death, but faster and only on the renderers
 * under its Visual child. A ground-hit effect spawns on the first update, and a smaller 0.9-scale
 * one at ground level follows after 0.2 seconds. From 0.35 seconds the _AddColor alpha follows a
 * curve, and the unit is destroyed after 1.75 seconds. Every frame returns true.
 */
using UnityEngine;

class SniperDeathAnimation : UnitAnimation
{
    private AnimationCurve aCurve;

    private bool m_initialized;
    private float m_timer;
    private int m_step;

    private bool secondSmoke = true;

    public SniperDeathAnimation()
        : base("SniperDeath", 0f)
    {
        aCurve = new AnimationCurve(new Keyframe[]
                                    {
                                        new Keyframe(0,0,0,1), new Keyframe(1,1,1,0)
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
            GameObjectExtension.Instantiate("Feedbacks/SniperHitGround", unit.Position + new Vector3(-1.5f, 0.5f, -1.5f), Quaternion.identity);
            m_step = 1;
        }
        else
        {
            MeshRenderer[] renderers = unit.GameObject.transform.Find("Visual").GetComponentsInChildren<MeshRenderer>();

            if (m_timer > 0.35f)
            {
                foreach (MeshRenderer renderer in renderers)
                {
                    Color color = renderer.material.GetColor("_AddColor");
                    // The curve input spans 1.75 seconds. At m_timer 0.6125 the input is 0.15,
                    // giving alpha 0.25; the destroy at 1.75 seconds comes when the input is 0.8.
                    color.a = 1 - aCurve.Evaluate((m_timer - 0.35f) / 1.75f);
                    if (color.a < 0)
                        color.a = 0;
                    renderer.material.SetColor("_AddColor", color);

                    // _Cutoff is only ever lowered, never raised, so once alpha drops below it the
                    // two move down together.
                    if (color.a < renderer.material.GetFloat("_Cutoff"))
                    {
                        renderer.material.SetFloat("_Cutoff", color.a);
                    }
                }
            }

            if (m_timer > 0.2f && secondSmoke)
            {
                secondSmoke = false;
                GameObject explosion = GameObjectExtension.Instantiate("Feedbacks/SniperHitGround", unit.Position + new Vector3(-1.5f, 0f, -1.5f), Quaternion.identity);
                explosion.transform.localScale = Vector3.one * 0.9f;
            }

            if (m_timer > 1.75f)
            {
                unit.Destroy();
            }
        }

        return true;
    }
}
