/*
 * Runs a lightning skill whose effect and damage are both centred on the world origin, not on the
 * squad or a chosen target. Cast creates the effect and starts WARNING. After WarningTime the
 * skill passes through PRECAST into CASTING, and each scheduled tick attacks within damageRange of
 * the origin until overTime. Clean also releases the effect.
 */
using UnityEngine;

public class InitiativeSkillLighting : InitiativeSkillItem
{
    SkillLightingRender m_skillEffect;

    public override void LOGIC_UPDATE(float time)
    {
        if (phase == SkillPhase.WARNING)
        {
            WarningTimeCnt += time;
            if (WarningTimeCnt >= WarningTime)
            {
                WarningTimeCnt = 0;
                phase = SkillPhase.PRECAST;
            }
        }
        else if (phase == SkillPhase.PRECAST)
        {
            phase = SkillPhase.CASTING;
        }
        else if (phase == SkillPhase.CASTING)
        {
            castingTimer += time;
            if (castingTimer >= overTime)
            {
                phase = SkillPhase.FINISH;
            }
            for (int i = 0; i < damageTime.Count; ++i)
            {
                if (!damageTime[i].isDone)
                {
                    if (castingTimer * 1000 >= damageTime[i].damageTime)
                    {
                        damageTime[i].isDone = true;
                        // Hits enemies within damageRange of world point (0,0,0), whatever
                        // SkillCenterPos holds.
                        DoRangeAttack(Vector3.zero);
                    }
                }
            }
        }


    }

    public override void Cast()
    {
        m_skillEffect = SkillLightingRender.Create(Vector3.zero);
        phase = SkillPhase.WARNING;
    }

    public override void Clean()
    {
        base.Clean();
        // The check lets Clean run even when Cast never created the effect.
        if (m_skillEffect != null)
            m_skillEffect.Destroy();
    }

}
