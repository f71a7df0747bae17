/*
 * Casting plays a sound and gives the casting faction's squad a protection aura lasting overTime,
 * built from the level's PvpSkillData for skill id 9.
 */
using UnityEngine;

public class InitiativeSkillProtect : InitiativeSkillItem
{
    [HideInInspector]
    public float UnitTempLiftEnhace = 0;
    [HideInInspector]
    public float UnitDefenseEnhace = 0;

    public InitiativeSkillProtect() { }
    public override void LOGIC_UPDATE(float time)
    {

    }

    public override void Cast()
    {
        AudioController.Play("skill_defence");
        dataconfig.PvpSkillData data = ResBinData.Instance.GetPvpSkillDataByIdLv(9, m_skillLevel);
        // Percent values become fractions before the FInt conversion, e.g. Defense 25 gives 0.25.
        UnitTempLiftEnhace = data.TempLife / 100.0f;
        UnitDefenseEnhace = data.Defense / 100.0f;

        CorePlayManager.Instance.BuffDebuffMgr.CreateProtectAura(SoldiersManager.Instance.GetPlayerSquadByFactionsId(m_factionId), (FInt)UnitDefenseEnhace, (FInt)UnitTempLiftEnhace, overTime);
    }
}
