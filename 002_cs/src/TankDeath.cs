/*
 * Plays a regular tank's death on its TankRender with the same stretch, squash, snap-back and
 * wreck steps as the boss death. Here the steps are gated by Tank.GetTankDeathTime() rather than
 * the local countdown. The last step whites the turret, places smoke by TankLevel and HeightShoot,
 * destroys the turret parts and returns false. No replacement turret is spawned.
 */
using UnityEngine;

class TankDeath : UnitAnimation
{
    private readonly float m_refScale;
    private float m_acceleration;
    private Tank m_tank;
    private int m_step;
    /// <summary>
    /// Counts down from 2.65 and only sets the phase of the step 0 wobble.
    /// </summary>
    private float m_timer = 2.65f;

    public TankDeath(Tank tank, float refScale = 5) : base("TankDeath", 0) { m_refScale = refScale; m_tank = tank; }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        TankRender tankRender = objUpdate as TankRender;
        m_timer -= deltaTime;

        TankMonoBehavior mono = tankRender.m_tankMono;

        if (m_step == 0)
        {
            // Y wobbles as cos(m_timer*90). With refScale 5 it swings between 5.75 and 6.25 around
            // a centre of 6.
            mono.transform.localScale = new Vector3(m_refScale,
                                             m_refScale + Mathf.Cos(m_timer * 90) * 0.25f +
                                             m_refScale / 5, m_refScale);

            // The thresholds 0.35, 0.05, 0.025 and 0 on the tank's death time are checked one step
            // per frame, so each step change needs its own update.
            if (m_tank.GetTankDeathTime() < 0.35f)
            {
                m_step = 1;
                mono.transform.localScale = new Vector3(m_refScale, m_refScale, m_refScale);
                TweenScale.Begin(mono.gameObject, 0.3f,
                                new Vector3(m_refScale, 3 * m_refScale / 5, m_refScale));

            }
        }
        else if (m_step == 1)
        {
            if (m_tank.GetTankDeathTime() < 0.05f)
                m_step = 2;
        }
        else if (m_step == 2)
        {
            if (m_tank.GetTankDeathTime() < 0.025f)
            {
                m_step = 3;
                TweenScale.Begin(mono.gameObject, 0.03f,
                                 new Vector3(m_refScale, m_refScale, m_refScale));

            }
        }
        else if (m_step == 3)
        {
            if (m_tank.GetTankDeathTime() < 0)
            {
                MeshRenderer renderer = mono.Turret.GetComponent<MeshRenderer>();
                renderer.material.color = new Color(1, 1, 1, 1);

                GameObject smokeGO = GameObjectExtension.Instantiate("Feedbacks/TankDestroyed", tankRender.Position, Quaternion.identity);
                // The smoke keeps its prefab scale multiplied by TankLoadScale, and the position
                // set below replaces the spawn point.
                smokeGO.transform.localScale *= mono.TankLoadScale;

                if (mono.TankLevel == 1)
                {
                    smokeGO.transform.position = tankRender.Position + new Vector3(0, mono.HeightShoot + 0.4f, 0);
                }
                else if (mono.TankLevel == 3)
                {
                    smokeGO.transform.position = tankRender.Position + new Vector3(0, mono.HeightShoot - 1.8f, 0);
                }
                else
                {
                    smokeGO.transform.position = tankRender.Position + new Vector3(0, mono.HeightShoot - 1.1f, 0);
                }
                Object.Destroy(mono.Turret);
                Object.Destroy(mono.Turret_Tube);

                return false;
            }
        }

        return true;
    }
}
