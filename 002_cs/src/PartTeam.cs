using UnityEngine;
using Framework;

public class PartTeam : Part
{
    public Squad Squad;
    public bool IsLeader;

    private Unit m_attacker = null;
    private bool m_beHit = false;

    private float m_beHitTime = 0f;

    public PartTeam()
    {

    }

    public Unit GetBeHitUnit()
    {
        if (m_attacker != null && !m_attacker.IsDead)
            return m_attacker;

        return null;
    }

    public bool BeHit { get { return m_beHit; } }

    /// <summary>
    /// Each hit replaces the previous attacker and restarts the 2-second hit window.
    /// </summary>
    public void Hit(Unit attacker)
    {
        m_attacker = attacker;
        m_beHitTime = 2f;
        m_beHit = true;
    }

    public override void Update(float dt)
    {
        if (m_beHit)
        {
            // A dead attacker is dropped; the hit flag still clears when its hit window ends, as
            // after a hit with no attacker.
            if (m_attacker != null && m_attacker.IsDead)
            {
                m_attacker = null;
            }
            else
            {
                m_beHitTime -= dt;
                // The hit flag clears about 2 seconds after the most recent hit.
                if (m_beHitTime < 0f)
                {
                    m_beHit = false;
                    m_attacker = null;
                }
            }
        }
    }
}
