/*
 * Base for auras applied once to a squad. Begin starts the effect and binds each squad unit that
 * has a PartBuffDebuff and no effect of the same type. LogicUpdate does nothing, so there is no
 * expiry and units that join later are never bound.
 */
using System.Collections.Generic;

public abstract class SpecificEnhanceAura : BasicBuffDebuff
{
    protected float m_doEffectTimer;

    public SpecificEnhanceAura(Squad squad) : base(squad)
    {
    }

    public override void LogicUpdate(float dt)
    {
    }

    public void Begin()
    {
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
        // Reuses the manager's shared scratch list, cleared here. The result must be consumed
        // before any other aura asks for targets.
        List<PartBuffDebuff> results = CorePlayManager.Instance.BuffDebuffMgr.TempListContainer;
        results.Clear();

        // Requires a squad, because m_squad is used here without a null check.
        Squad squad = m_squad;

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
                // Matching is by type, not instance, so a unit already holding any effect of this
                // type is left out.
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

        return results;
    }
}
