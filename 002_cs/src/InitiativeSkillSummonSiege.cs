/*
 * Casting spawns a siege engine for the caster's faction near the player squad's center. There is
 * no per-frame logic, so all the work happens inside Cast.
 */
using UnityEngine;

public class InitiativeSkillSummonSiege : InitiativeSkillItem
{
    public InitiativeSkillSummonSiege()
    {
    }

    public override void LOGIC_UPDATE(float time)
    {
    }

    public override void Cast()
    {
        SkillCenterPos=GetSkillDropPoint(SkillDropPointType.PlayerSquadCenter);
        SpawnSiege(SkillCenterPos);
    }

    protected void SpawnSiege(Vector3 pos)
    {
        if (ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing)
        {
            return;
        }
        // Unless the skill data marks it as hand-released, the spawn point is moved ten units
        // along the squad's last direction before a walkable point is looked up.
        if (!ResBinData.Instance.GetPvpSkillInfoById(m_skillId).isHandRelease)
        {
            var dir = SoldiersManager.Instance.GetPlayerSquadByFactionsId(m_factionId).LastDirection;
            pos = dir * 10 + pos;
        }
        
        var targetPos = AstarPathWrapper.Instance.GetOneAvailablePoint(pos);

        SiegeEngine.Create(this.m_factionId, targetPos ,this, m_skillLevel);
    }

}
