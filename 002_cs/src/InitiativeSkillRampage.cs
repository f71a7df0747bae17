/*
 * Casting plays a sound and gives the casting faction's squad a rampage aura lasting overTime,
 * with attack and move speed bonuses from the level's PvpSkillData for skill id 7.
 */
using UnityEngine;

public class InitiativeSkillRampage : InitiativeSkillItem
{
    [HideInInspector]
    public float UnitAttackSpeedEnhace = 0;
    [HideInInspector]
    public float UnitMoveSpeedEnhace = 0;

    public InitiativeSkillRampage() { }
    public override void LOGIC_UPDATE(float time)
    {

    }

    public override void Cast()
    {
        AudioController.Play("skill_speed");
        dataconfig.PvpSkillData data = ResBinData.Instance.GetPvpSkillDataByIdLv(7, m_skillLevel);
        // Percentages become fractions, e.g. AttackSpeed 30 gives 0.3.
        UnitAttackSpeedEnhace = data.AttackSpeed / 100.0f;
        UnitMoveSpeedEnhace = data.MoveSpeed / 100.0f;

        CorePlayManager.Instance.BuffDebuffMgr.CreatePvpRampageEnhanceAura(SoldiersManager.Instance.GetPlayerSquadByFactionsId(m_factionId), (FInt)UnitAttackSpeedEnhace, (FInt)UnitMoveSpeedEnhace, overTime);
    }
}
