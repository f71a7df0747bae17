/*
 * Tank-launch skill run as a phase machine. Cast creates the effect and enters WARNING.
 * LOGIC_UPDATE waits out the warning time, then PRECAST plays the bomb effect at the squad center
 * once. CASTING then fires scheduled range attacks until castingTimer reaches overTime.
 */
using UnityEngine;


public class InitiativeSkillTankLaunch : InitiativeSkillItem
{
    LaunchTankInvocationAnimation m_skillEffect;
    public InitiativeSkillTankLaunch()
    {
    }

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
            m_skillEffect.PlayBombEffect(GetSkillDropPoint(SkillDropPointType.PlayerSquadCenter));
        }
        else if (phase == SkillPhase.CASTING)
        {
            castingTimer += time;
            if (castingTimer >= overTime)
            {
                phase = SkillPhase.FINISH;
            }
            for (int i = 0;i < damageTime.Count;++i)
            {
                if(damageTime[i].isDone)continue;
                // damageTime entries are compared against castingTimer times 1000. A timer of 0.35
                // therefore reaches an entry of 300. Each entry fires only once and hits three
                // effect positions for index i.
                if (castingTimer * 1000.0f >= damageTime[i].damageTime)
                {
                    damageTime[i].isDone = true;
                    DoRangeAttack(m_skillEffect.GetPosition(i , 0));
                    DoRangeAttack(m_skillEffect.GetPosition(i , 1));
                    DoRangeAttack(m_skillEffect.GetPosition(i , 2));
                }
            }
        }

    }

    public override void Cast()
    {
        m_skillEffect = LaunchTankInvocationAnimation.Create();
        // The front effect is played only for the locally controlled faction.
        if (m_factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            m_skillEffect.PlayFrontEffect();
        }
        phase = SkillPhase.WARNING;
    }

}
