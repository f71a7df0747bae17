/*
 * Deals area damage on the core-play logic tick. It subscribes to the logic update message in
 * Awake and unsubscribes in OnDestroy. It stays idle until ThrowCanon supplies the source unit and
 * damage. After that, every DoDamageInterval it damages enemy units within AreaDamage of its
 * position, until LifeTime runs out.
 */
using UnityEngine;

public class TurretDead : MonoBehaviour
{
    public Vector3 Target;
    public Vector3 Velocity;
    /// <summary>
    /// A radius in world units, compared as a square against squared distances.
    /// </summary>
    public int AreaDamage = 1;
    public float LifeTime = 1f;
    public float DoDamageInterval = 0.2f;

    private Unit m_source;
    private bool m_isActive;
    private float m_doDamageTimer;
    private float m_lifeTimer;
    private float m_damage;

    private void Awake()
    {
        // Subscribes in Awake, before ThrowCanon; LogicUpdate ignores ticks until the component is
        // active.
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public void ThrowCanon(Unit source, float damage)
    {
        m_lifeTimer = LifeTime;
        m_source = source;
        m_damage = damage;
        m_isActive = true;
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    private void DoDamage()
    {
        if (SoldiersManager.Instance == null)
            return;
        if (m_source == null)
            return;
        var squads = SoldiersManager.Instance.Squads;
        if (squads == null)
        {
            Debug.Log("Can't find player squads");
            return;
        }
        for (var i = 0; i < squads.Count; i++)
        {
            var squad = squads[i];
            // A squad is skipped unless its faction is an enemy of the source unit's faction.
            if (!BattleDataCenter.Instance.IsEnemey(squad.FactionsId, m_source.Squad.FactionsId))
                continue;
            for (var j = 0; j < squad.Units.Count; j++)
            {
                var u = squad.Units[j];
                if (!u.CanBeAttacked())
                    continue;
                // Strictly inside the radius: with AreaDamage 1, only units closer than 1 unit are
                // hit.
                if ((u.Position - transform.position).sqrMagnitude < AreaDamage * AreaDamage)
                {
                    // The float damage is converted to FInt, and each target's own defence is
                    // passed in.
                    BattleCalculator.DoDamage(
                        (FInt)m_damage,
                        u.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence, 0),
                        m_source,
                        u,
                        AttackerStamp.TurretGunBarrel,
                        false);
                }
            }
        }
    }

    private void LogicUpdate(float dt)
    {
        if (!m_isActive)
            return;
        if (m_lifeTimer < 0)
        {
            // Destroy(this) removes only this component, not the GameObject, and takes effect at
            // the end of the frame, so the rest of this tick still runs.
            Destroy(this);
        }
        m_lifeTimer -= dt;
        // With an interval of 0.2 and dt 0.05, damage lands about every fourth tick; the timer is
        // reset to 0, so any overshoot is dropped.
        m_doDamageTimer += dt;
        if (m_doDamageTimer >= DoDamageInterval)
        {
            DoDamage();
            m_doDamageTimer = 0;
        }
    }
}
