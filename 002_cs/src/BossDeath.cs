/*
 * Plays a boss tank's death against a 2.65-second countdown. The sequence is a trembling stretch,
 * a squash, a quick snap back, and then the wreck. When the countdown passes zero, the turret
 * turns white and smoke appears at a height set by TankLevel and HeightShoot. The turret parts are
 * then swapped for a tinted turret prefab, and only that final frame returns false.
 */
using UnityEngine;

public class BossDeath : UnitAnimation
{
    private readonly float m_refScale;
    private float m_acceleration;
    private int m_step;
    /// <summary>
    /// Counts down from 2.65. The thresholds 0.35, 0.05, 0.025 and 0 mark the step changes, so step
    /// 0 lasts about 2.3 seconds.
    /// </summary>
    private float m_timer = 2.65f;

    public BossDeath(float refScale = 5) : base("TankDeath", 0) { m_refScale = refScale; }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        m_timer -= deltaTime;

        Unit unit = objUpdate as Unit;

        BossMonoBehavior bossMono = unit.GameObject.GetComponent<BossMonoBehavior>();

        if (m_step == 0)
        {
            // The Y scale jitters each frame from a random cosine. With refScale 5 it stays
            // between 5.75 and 6.25, always taller than the uniform scale.
            unit.GameObject.transform.localScale = new Vector3(m_refScale,
                                             m_refScale + Mathf.Cos(Random.Range(0.0f, 4) * 90) * 0.25f +
                                             m_refScale / 5, m_refScale);

            if (m_timer < 0.35f)
            {
                m_step = 1;
                unit.GameObject.transform.localScale = new Vector3(m_refScale, m_refScale, m_refScale);
                // After the direct reset to uniform scale, Y is squashed to three fifths of
                // refScale over 0.3 seconds, which is 3 with the default 5.
                TweenScale.Begin(unit.GameObject, 0.3f,
                                new Vector3(m_refScale, 3 * m_refScale / 5, m_refScale));

            }
        }
        else if (m_step == 1)
        {
            if (m_timer < 0.05f)
                m_step = 2;
        }
        else if (m_step == 2)
        {
            if (m_timer < 0.025f)
            {
                m_step = 3;
                // Step 2 is only checked on the frame after step 1 passes 0.05. Here the scale
                // snaps back to uniform in 0.03 seconds.
                TweenScale.Begin(unit.GameObject, 0.03f,
                                 new Vector3(m_refScale, m_refScale, m_refScale));
            }
        }
        else if (m_step == 3)
        {
            if (m_timer < 0)
            {
                MeshRenderer renderer = bossMono.Turret.GetComponent<MeshRenderer>();
                if (renderer != null)
                {
                    renderer.material.color = new Color(1, 1, 1, 1);
                }

                GameObject smokeGO = GameObjectExtension.Instantiate("Feedbacks/TankDestroyed", unit.Position, Quaternion.identity);
                smokeGO.transform.localScale *= bossMono.TankLoadScale;

                // Level 1 raises the smoke 0.4 above HeightShoot, level 3 lowers it 1.8 below, and
                // any other level lowers it 1.1.
                if (bossMono.TankLevel == 1)
                {
                    smokeGO.transform.position = unit.Position + new Vector3(0, bossMono.HeightShoot + 0.4f, 0);
                }
                else if (bossMono.TankLevel == 3)
                {
                    smokeGO.transform.position = unit.Position + new Vector3(0, bossMono.HeightShoot - 1.8f, 0);
                }
                else
                {
                    smokeGO.transform.position = unit.Position + new Vector3(0, bossMono.HeightShoot - 1.1f, 0);
                }

                Object.Destroy(bossMono.Turret);
                Object.Destroy(bossMono.Turret_Tube);

                // Destroy takes effect at the end of the frame, so the turret's transform can
                // still be read here to place the replacement.
                var sample = GameObjectExtension.Instantiate("Feedbacks/TankTurret" + bossMono.TankLevel, bossMono.Turret.transform.position, unit.GameObject.transform.rotation);
                sample.transform.GetChild(0).renderer.material.SetColor("_MyColor", DataCenter.Instance.player.color);
                sample.transform.GetChild(0).renderer.material.SetColor("_TheirColor", GameTools.EnemyColor);

                sample.transform.GetChild(0).renderer.material.SetTexture("_MaskTex", bossMono.TextureDamageMask3);
                return false;
            }
        }

        return true;
    }

}
