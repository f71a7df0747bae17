/*
 * Factory and per-tick driver for all buffs and debuffs. Each Create method builds one effect,
 * which binds its targets inside its own constructor, and files the effect in a numbered bucket.
 * Some kinds allow only one live instance and destroy the previous one. The defence debuff is
 * refreshed instead of duplicated. LogicUpdate ticks every effect and drops any whose state has
 * become Over.
 */
using System.Collections.Generic;

public class BuffDebuffManager
{
    /// <summary>
    /// Buckets keyed 0 to 11, one per effect kind as chosen by the Create methods (for example 10
    /// for protect and 11 for attack). A key missing from the constructor would throw on lookup.
    /// </summary>
    private Dictionary<int, List<BasicBuffDebuff>> m_buffDebuffMap;
    /// <summary>
    /// This single scratch list is shared by every aura. GetUneffectedTargets clears and refills it
    /// on each call, so a returned list is valid only until the next such call.
    /// </summary>
    private List<PartBuffDebuff> m_tempContainer;

    public BuffDebuffManager()
    {
        Dictionary<int, List<BasicBuffDebuff>> temp = new Dictionary<int, List<BasicBuffDebuff>>();

        temp.Add(0, new List<BasicBuffDebuff>());
        temp.Add(1, new List<BasicBuffDebuff>());
        temp.Add(2, new List<BasicBuffDebuff>());
        temp.Add(3, new List<BasicBuffDebuff>());
        temp.Add(4, new List<BasicBuffDebuff>());
        temp.Add(5, new List<BasicBuffDebuff>());
        temp.Add(6, new List<BasicBuffDebuff>());
        temp.Add(7, new List<BasicBuffDebuff>());
        temp.Add(8, new List<BasicBuffDebuff>());
        temp.Add(9, new List<BasicBuffDebuff>());
        temp.Add(10, new List<BasicBuffDebuff>());
        temp.Add(11,new List<BasicBuffDebuff>());

        m_buffDebuffMap = temp;
        
        m_tempContainer = new List<PartBuffDebuff>();
    }

    public List<PartBuffDebuff> TempListContainer
    {
        get { return m_tempContainer; }
    }

    public LifeAura CreateLifeAura(Squad squad, FInt life)
    {
        LifeAura aura = new LifeAura(squad, life);
        m_buffDebuffMap[0].Add(aura);
        return aura;
    }
    public ProtectAura CreateProtectAura(Squad squad, FInt defense, FInt tempLifePercent, float suatainTime)
    {
        // Only one protect aura may be live at a time. Destroying the old one unbinds its units
        // and zeroes their temporary life before the new aura binds.
        if (m_buffDebuffMap[10].Count > 0)
        {
            m_buffDebuffMap[10][0].Destroy();
            m_buffDebuffMap[10].Clear();
        }

        ProtectAura aura = new ProtectAura(squad, defense, tempLifePercent, suatainTime);
        m_buffDebuffMap[10].Add(aura);
        return aura;
    }

    public AttackAura CreateAttackAura(Squad squad,FInt percent,float sustainTime)
    {
        if (m_buffDebuffMap[11].Count > 0)
        {
            m_buffDebuffMap[11][0].Destroy();
            m_buffDebuffMap[11].Clear();
        }

        // An Invincibility power-up is consumed for the same duration before the aura is built.
        // The stimulate and rampage creators make the same call.
        PowerUpsManager.Instance.PowerUpConsumption(squad, PowerUpsManager.PowerUpsType.Invincibility, sustainTime, true);
        AttackAura aura = new AttackAura(squad, percent, sustainTime);
        m_buffDebuffMap[11].Add(aura);
        return aura;
    }

    public PercentLifeAura CreatePercentLifeAura(Squad squad, FInt percent)
    {
        // The squad is marked first. Destroy later calls RemoveBuffEffect with this same type.
        squad.AddBuffEffect(BuffDebuffType.PercentLifeAura);
        PercentLifeAura aura = new PercentLifeAura(squad, percent);
        m_buffDebuffMap[6].Add(aura);
        return aura;
    }

    public PercentLifeToUnit CreatePercentLifeToUnit(Unit unit, FInt percent)
    {
         PercentLifeToUnit aura = new PercentLifeToUnit(unit, percent);
         m_buffDebuffMap[9].Add(aura);
         return aura;
    }

    public MoveSpeedAura CreateMoveSpeedAura(Squad squad, FInt percent, float suatainTime)
    {
         MoveSpeedAura aura = new MoveSpeedAura(squad, percent, suatainTime);
         m_buffDebuffMap[7].Add(aura);
         return aura;
    }

    public UnDamagedAura CreateUnDamagedAura(Unit unit, FInt value, float suatainTime)
    {
        UnDamagedAura aura = new UnDamagedAura(unit, value, suatainTime);
        m_buffDebuffMap[8].Add(aura);
        return aura;
    }

    public StimulateAura CreateStimulateAura(Squad squad, FInt shootRateBonus, float sustainTime)
    {
        PowerUpsManager.Instance.PowerUpConsumption(squad, PowerUpsManager.PowerUpsType.Invincibility, sustainTime, true);
        squad.AddBuffEffect(BuffDebuffType.Stimulate);
        StimulateAura aura = new StimulateAura(squad, shootRateBonus, sustainTime);
        m_buffDebuffMap[1].Add(aura);
        return aura;
    }

    public ShieldBuff CreateShieldBuff(Squad squad, FInt shieldHp, float sustainTime)
    {
        if (m_buffDebuffMap[3].Count > 0)
        {
            m_buffDebuffMap[3][0].Destroy();
            m_buffDebuffMap[3].Clear();
        }
        squad.AddBuffEffect(BuffDebuffType.ShieldBuff);
        ShieldBuff aura = new ShieldBuff(squad, shieldHp, sustainTime);
        m_buffDebuffMap[3].Add(aura);
        return aura;
    }

    public DefenceDebuff CreateDefenceDebuff(FInt changePercent, float duration, Unit debuffUnit)
    {
        DefenceDebuff newAura = null;

        // If the unit already has a DefenceDebuff, only its timer restarts, and changePercent and
        // duration are ignored. So repeat hits restart the countdown instead of stacking. If
        // several are found, the last one in the list is used.
        List<BasicBuffDebuff> list = debuffUnit.PartBuffDebuff.BuffDebuffList;
        for (int i = 0; i < list.Count; ++i)
        {
            BasicBuffDebuff aura = list[i];
            if (aura is DefenceDebuff)
            {
                newAura = aura as DefenceDebuff;
            }
        }
        if (newAura == null)
        {
            newAura = new DefenceDebuff(debuffUnit.Squad, changePercent, duration, debuffUnit);
            m_buffDebuffMap[2].Add(newAura);
        }
        else
        {
            newAura.ResetTime();
        }

        return newAura;
    }

    public AttackDenfenceLifeAura CreatePvpTimeEnhanceAura(Squad squad, FInt attackBonus, FInt defenceBonus, FInt lifeBonus)
    {
        // A second call adds another aura to bucket 4. Its constructor skips units that already
        // carry a PVP enhancement, so it binds none of those.
        AttackDenfenceLifeAura aura = new AttackDenfenceLifeAura(squad, attackBonus, defenceBonus, lifeBonus);
        m_buffDebuffMap[4].Add(aura);
        return aura;
    }

    public RampageEnhanceAura CreatePvpRampageEnhanceAura(Squad squad, FInt attackSpeedBonus, FInt moveSpeedBonus, float sustainTime)
    {
        PowerUpsManager.Instance.PowerUpConsumption(squad, PowerUpsManager.PowerUpsType.Invincibility, sustainTime, true);
        // The new aura is built before the old one is destroyed. At construction, units still
        // holding the old rampage aura are skipped as same-type. They are bound on a later update,
        // once the old aura is gone and the rebind timer has reached its interval.
        RampageEnhanceAura aura = new RampageEnhanceAura(squad, attackSpeedBonus, moveSpeedBonus, sustainTime);
        if (m_buffDebuffMap[5].Count > 0)
        {
            m_buffDebuffMap[5][0].Destroy();
            m_buffDebuffMap[5].Clear();
        }
        m_buffDebuffMap[5].Add(aura);
        return aura;
    }

    public void LogicUpdate(float dt)
    {
        foreach(var kv in m_buffDebuffMap)
        {
            var list = kv.Value;
            BasicBuffDebuff auraEy;
            // Each bucket is walked backwards because an effect's own LogicUpdate may Destroy it.
            // The effect is then removed in the same pass.
            for(int i = list.Count - 1; i >= 0;i--)
            {
                auraEy = list[i];
                auraEy.LogicUpdate(dt);
                if (list[i].State == BasicBuffDebuff.BuffDebuffState.Over)
                {
                    list.Remove(auraEy);
                }
            }
        }
    }
}
