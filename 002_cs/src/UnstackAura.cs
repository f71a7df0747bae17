/*
 * Base for most auras and debuffs here. The four Begin overloads choose a target mode and a
 * lifetime. Unit modes bind one unit's PartBuffDebuff. Squad modes bind each squad unit not
 * already holding an effect of the same type, and LogicUpdate repeats that binding so later
 * arrivals join. Timed modes destroy the effect once accumulated time exceeds the sustain time.
 */
using System.Collections.Generic;

public abstract class UnstackAura : BasicBuffDebuff
{
    /// <summary>
    /// Minimum accumulated time before squad rebinding starts. m_doEffectTimer is never reset, so
    /// once 0.2 s has passed, DoEffect runs on every update.
    /// </summary>
    protected const float UPDATE_INTERCAL = 0.2f;
    protected float m_doEffectTimer;
    protected float m_timer;
    protected float m_sustainTime;
    protected bool m_isDestroyByTime;
    protected bool m_isDoEffectToSquad;

    public UnstackAura(Squad squad) : base(squad)
    {
    }

    public override void LogicUpdate(float dt)
    {
        // Nothing runs before Start or after Destroy.
        if (State != BuffDebuffState.Working)
        {
            return;
        }
        if (m_isDestroyByTime)
        {
            m_timer += dt;
            // The comparison is strict. With a sustain time of 5 and steps of 0.5 s, the update
            // reaching exactly 5.0 keeps the effect, and the next one destroys it.
            if (m_timer > m_sustainTime)
            {
                Destroy();
                return;
            }
        }
        m_doEffectTimer += dt;
        if (m_doEffectTimer < UPDATE_INTERCAL)
        {
            return;
        }
        if (m_isDoEffectToSquad)
        {
            DoEffect();
        }
    }

    /// <summary>
    /// Restarts the sustain countdown without touching the rebind timer. The manager uses it to
    /// refresh an existing defence debuff.
    /// </summary>
    public void ResetTime()
    {
        m_timer = 0.0f;
    }
    /// <summary>
    /// Permanent single-unit mode: no rebinding and no expiry.
    /// </summary>
    public void Begin(Unit unit)
    {
        m_isDoEffectToSquad = false;
        m_isDestroyByTime = false;
        Start();
        BindTarget(unit.PartBuffDebuff);
    }

    public void Begin(Unit unit, float sustainTime)
    {
        m_isDoEffectToSquad = false;
        m_isDestroyByTime = true;
        m_sustainTime = sustainTime;

        Start();

        BindTarget(unit.PartBuffDebuff);
    }

    /// <summary>
    /// Timed squad mode: binds the squad now, rebinds on updates, and expires after sustainTime.
    /// </summary>
    public void Begin(float sustainTime)
    {
        m_isDoEffectToSquad = true;
        m_isDestroyByTime = true;
        m_sustainTime = sustainTime;
        Start();
        DoEffect();
    }

    public void Begin()
    {
        m_isDoEffectToSquad = true;
        m_isDestroyByTime = false;
        Start();
        DoEffect();
    }

    public void DoEffect()
    {
        List<PartBuffDebuff> partBuffDebuffs = GetUneffectedTargets();

        for (int i = 0; i < partBuffDebuffs.Count; i++)
        {
            BindTarget(partBuffDebuffs[i]);
        }
    }

    public List<PartBuffDebuff> GetUneffectedTargets()
    {
        // Reuses the manager's shared scratch list, cleared here. A null squad yields an empty
        // list, so unit-bound auras never rebind.
        List<PartBuffDebuff> results = CorePlayManager.Instance.BuffDebuffMgr.TempListContainer;
        results.Clear();

        Squad squad = m_squad;

        if (squad != null)
        {
            for (int j = 0; j < squad.Units.Count; j++)
            {
                Unit unit = squad.Units[j];
                PartBuffDebuff partBuffDebuff = unit.PartBuffDebuff;
                if (partBuffDebuff == null)
                {
                    continue;
                }
                bool isManaged = false;
                List<BasicBuffDebuff> buffDebuffList = partBuffDebuff.BuffDebuffList;
                for (int k = 0; k < buffDebuffList.Count; k++)
                {
                    BasicBuffDebuff buffDebuff = buffDebuffList[k];
                    // The duplicate check is by type, not instance, so a second aura of the same
                    // type binds nothing on units the first one holds.
                    if (buffDebuff.GetBuffDebuffType() == GetBuffDebuffType())
                    {
                        isManaged = true;
                        break;
                    }
                }
                if (!isManaged)
                {
                    results.Add(partBuffDebuff);
                }
            }
        }
        return results;
    }
}
