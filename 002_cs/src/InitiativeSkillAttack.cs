/*
 * Plays a sound, reads the attack value of skill data 13 as a percentage, and gives the caster's
 * squad an attack aura of that size for overTime seconds.
 */
using UnityEngine;

public class InitiativeSkillAttack : InitiativeSkillItem
{
    [HideInInspector]
    public float UnitAttackEnhace;

    public override void LOGIC_UPDATE(float time)
    {
    }

    public override void Cast()
    {
        AudioController.Play("skill_wildness");
        var skillInfo = ResBinData.Instance.GetPvpSkillDataById(13);
        // The stored value is a fraction, so an Attack of 20 becomes 0.2.
        UnitAttackEnhace = skillInfo.Attack / 100f;

        CorePlayManager.Instance.BuffDebuffMgr.CreateAttackAura(SoldiersManager.Instance.GetPlayerSquadByFactionsId(m_factionId), (FInt)UnitAttackEnhace, overTime);
    }
}
