/*
 * Summons a barrack. Cast drops the skill at the player's squad center and spawns an effect plus a
 * barrack aimed at the tower on the opponent's side. It then waits one second in WARNING before
 * setting FINISH, which lets the manager clean it up and remove it.
 */
using UnityEngine;
public class InitiativeSkillSummonBarrack : InitiativeSkillItem
{
    public InitiativeSkillSummonBarrack() { }

    public override void LOGIC_UPDATE(float time)
    {
        if (phase == SkillPhase.WARNING)
        {
            // Each tick's time is added up. With 0.25 s ticks, the fourth tick reaches WarningTime
            // 1.0 and sets FINISH.
            WarningTimeCnt += time;
            if (WarningTimeCnt >= WarningTime)
            {
                phase = SkillPhase.FINISH;
            }
        }
    }

    public override void Cast()
    {
        SkillCenterPos = GetSkillDropPoint(SkillDropPointType.PlayerSquadCenter);
        SpawnBarrack(SkillCenterPos);
    }

    protected void SpawnBarrack(Vector3 pos)
    {
        // Nothing spawns and the phase is left unchanged unless the game is in the Playing state.
        if(ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing)
        {
            return;
        }

        m_damageEffects = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_zhaohuan_bingying", new Vector3(0, 0, 0), Quaternion.Euler(Vector3.zero));
        m_damageEffects.transform.localPosition = pos;
        GameObject rightTower = GameObject.Find("Right_Tower_2");
        GameObject leftTower = GameObject.Find("Left_Tower_2");
        PlayerSide targetSide = PlayerSide.Left;
        // The opponent side comes from TriVTriGamePlay when it exists, and from PVPGamePlay
        // otherwise.
        if(TriVTriGamePlay.Instance != null)
        {
            targetSide = TriVTriGamePlay.Instance.GetOppoSide(m_factionId);
        }else
        {
            targetSide = PVPGamePlay.Instance.GetOppoSide(m_factionId);
        }
        // For skills not released by hand, the barrack moves 10 times LastDirection back from the
        // effect position. For example, direction (1,0,0) and pos (5,0,0) give (-5,0,0).
        if (!ResBinData.Instance.GetPvpSkillInfoById(m_skillId).isHandRelease)
        {
            Vector3 dir = SoldiersManager.Instance.GetPlayerSquadByFactionsId(m_factionId).LastDirection;
            pos = dir * -10f + pos;
        }
        if (targetSide == PlayerSide.Left)
        {
            Barrack.Create(m_factionId, pos, leftTower.transform.position, m_skillLevel);
        }else
        {
            Barrack.Create(m_factionId, pos, rightTower.transform.position, m_skillLevel);
        }
        phase = SkillPhase.WARNING;
        WarningTime = 1.0f;
    }
}
