/*
 * Drops a rocket strike on a target point clamped to range. Cast plays a sound, chooses
 * SkillCenterPos and shows or reuses the rocket warning marker, which sets WARNING. After
 * WarningTime, the PRECAST step attaches the rocket effect to that marker. In CASTING, each
 * scheduled tick attacks within damageRange of SkillCenterPos until overTime.
 */
using UnityEngine;

public class InitiativeSkillFireRocket : InitiativeSkillItem
{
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
            // The rocket effect needs m_warningObject, which ShowFireRocketWarningArea has just
            // set in Cast.
            drawFireRocketEffects();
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
                    if (castingTimer*1000 >= damageTime[i].damageTime)
                    {
                        damageTime[i].isDone = true;
                        // Each tick fires once, because isDone is set before the attack.
                        DoRangeAttack(SkillCenterPos);
                    }
                }
            }
        }
    }

    public override void Cast()
    {
        AudioController.Play("skill_nuclearbomb");
        SkillCenterPos = GetSkillDropPoint(SkillDropPointType.FindTarget);
        ShowFireRocketWarningArea();
    }
}
