/*
 * Drops a rain of fire on a target point clamped to range. Cast plays a sound, chooses
 * SkillCenterPos and shows the warning circle, which sets WARNING. After WarningTime, the PRECAST
 * step attaches the fire effect to that circle. In CASTING, each scheduled tick attacks everything
 * within damageRange of SkillCenterPos until overTime.
 */
using UnityEngine;

public class InitiativeSkillFireRain : InitiativeSkillItem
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
            // The fire effect is parented to the warning object, so the warning must be shown
            // first, as Cast does.
            drawDamageEffects();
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
                        // Uses damageRange as the radius around the fixed drop point.
                        DoRangeAttack(SkillCenterPos);
                    }
                }
            }
        }
    }

    public override void Cast()
    {
        AudioController.Play("skill_arrows");
        SkillCenterPos = GetSkillDropPoint(SkillDropPointType.FindTarget);
        ShowWarningArea();
    }
}
