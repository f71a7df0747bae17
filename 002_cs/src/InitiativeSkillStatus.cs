/*
 * Tracks cooldown and cast eligibility for one skill level of one faction. The constructor loads
 * the cooldown, pre-cooldown and energy cost from PvpSkillInfo. LOGIC_UPDATE counts the timer down
 * each logic tick and moves the record to READY. TryToCastSkill checks phase and energy, asks
 * InitiativeSkillManage to cast, then restarts the cooldown. The CdPhase setter keeps the timer
 * and the optional button's cooldown mask in step with the phase.
 */
using UnityEngine;

public class InitiativeSkillStatus
{
    public enum skillCDPhase
    {
        PRECOOLINGDOWN,
        COOLINGDOWN,
        READY
    }
    public int m_factionId = 0;
    public int m_Skillid = 0;
    public int m_SkillLevel = 0;
    public float m_CdTimeMax;
    public float m_preCdTimeMax;
    public float m_CdTimer;
    public int m_EnergyCost;

    /// <summary>
    /// Optional UI button; while it is null, phase changes and ticks skip all UI work.
    /// </summary>
    public PvpSkillCard button = null;
    skillCDPhase m_cdPhase;

    public InitiativeSkillStatus(int factionid, int skillid, int level)
    {
        dataconfig.PvpSkillInfo skilldata = ResBinData.Instance.GetPvpSkillInfoById(skillid);
        this.m_factionId = factionid;
        this.m_Skillid = skillid;
        this.m_SkillLevel = level;
        // Milliseconds become seconds, e.g. 15000 gives 15.
        this.m_CdTimeMax = skilldata.cooldown / 1000.0f;
        this.m_EnergyCost = skilldata.energyCost;
        this.m_preCdTimeMax = skilldata.precooldown / 1000.0f;
        // m_cdPhase already defaults to PRECOOLINGDOWN, the first enum value, so this setter call
        // changes nothing. The next line is what loads the pre-cooldown into the timer.
        this.CdPhase = skillCDPhase.PRECOOLINGDOWN;
        this.m_CdTimer = this.m_preCdTimeMax;
    }

    public skillCDPhase CdPhase
    {
        get
        {
            return m_cdPhase;
        }
        set
        {
            // Assigning the current phase is ignored. Entering COOLINGDOWN loads the full cooldown
            // and shows the mask and label. Entering READY or PRECOOLINGDOWN zeroes the timer and
            // hides them.
            if (m_cdPhase != value)
            {
                if (value == skillCDPhase.COOLINGDOWN)
                {
                    this.m_CdTimer = this.m_CdTimeMax;
                    if (button != null)
                    {
                        button.CoolDownMask.gameObject.SetActive(true);
                        button.CoolDownLabel.gameObject.SetActive(true);
                    }
                }
                else
                {
                    this.m_CdTimer = 0;
                    if (button != null)
                    {
                        button.CoolDownMask.gameObject.SetActive(false);
                        button.CoolDownLabel.gameObject.SetActive(false);
                    }
                }
                m_cdPhase = value;
            }
        }
    }

    public void LOGIC_UPDATE(float deltatime)
    {
        if (CdPhase == skillCDPhase.COOLINGDOWN || CdPhase == skillCDPhase.PRECOOLINGDOWN)
        {
            // Any overshoot below zero is discarded, because entering READY zeroes the timer. With
            // a 2 s cooldown and 0.5 s steps, READY arrives on the fourth tick.
            this.m_CdTimer -= deltatime;
            if (m_CdTimer <= 0)
            {
                this.CdPhase =skillCDPhase.READY;
            }
        }
        if (button == null)
        {
            return;
        }

        button.Refresh();
    }

    public bool TryToCastSkill(Vector3 direction)
    {
        // Rejects while either cooldown phase runs. Only the controlled player sees a warning;
        // other factions are rejected silently, apart from the optional determinism log.
        if (CdPhase == skillCDPhase.COOLINGDOWN || CdPhase == skillCDPhase.PRECOOLINGDOWN)
        {
            if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
            {
                LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Skill Rejected Cooling Down, faction:{0}",m_factionId), 0);
            }
            if (m_factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            {
                MessageTips.CreateWarningTips("PVP_skill_warning_1", null);
            }
            return false;
        }

        // The controlled faction's energy is checked with PvpEnergyDataManager and other factions'
        // with OppoValidater. In 3v3 mode each check also takes the faction id.
        if(m_factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            if (TriVTriComLoader.Instance != null)
            {
                if (!PvpEnergyDataManager.Instance.EnergyMatch(m_factionId, m_EnergyCost))
                {
                    if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
                    {
                        LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Skill Rejected Not Enough Energy, faction:{0}", m_factionId), 0);
                    }
                    MessageTips.CreateWarningTips("PVP_skill_warning_2", null);
                    return false;
                }
            }
            else if (!PvpEnergyDataManager.Instance.EnergyMatch(m_EnergyCost))
            {
                if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Skill Rejected Not Enough Energy, faction:{0}", m_factionId), 0);
                }
                MessageTips.CreateWarningTips("PVP_skill_warning_2", null);
                return false;
            }
        }else
        {
            if (TriVTriComLoader.Instance != null)
            {
                if (!OppoValidater.Instance.EnergyMatch(m_factionId,m_EnergyCost))
                {
                    if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
                    {
                        LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Skill Rejected Not Enough Energy, faction:{0}", m_factionId), 0);
                    }
                    return false;
                }
            }
            else if (!OppoValidater.Instance.EnergyMatch(m_EnergyCost))
            {
                if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Skill Rejected Not Enough Energy, faction:{0}", m_factionId), 0);
                }
                return false;
            }
        }
        
        // The cooldown starts after the cast request, whether or not the manager had a skill class
        // for this id.
        InitiativeSkillManage.Instance.CastInitiativeSkill(m_factionId, m_Skillid, m_SkillLevel, direction);
        CdPhase = skillCDPhase.COOLINGDOWN;
        return true;
    }
}
