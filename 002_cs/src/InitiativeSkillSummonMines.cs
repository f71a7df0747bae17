/*
 * Casting plays a sound and drops a formation of bomb men around the point from GetSkillDropPoint.
 * Each formation point gets one pooled BombMan, configured from the skill's summon data.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;
using LockStep;
public class InitiativeSkillSummonMines : InitiativeSkillItem
{
    public InitiativeSkillSummonMines() { }
    public override void LOGIC_UPDATE(float time)
    {

    }

    public override void Cast()
    {
        AudioController.Play("skill_mine");
        spawnBombman();
    }
    void spawnBombman()
    {
        ReleaseNommalBombMan();
    }

    void ReleaseNommalBombMan()
    {
        Vector3 skillPos = GetSkillDropPoint(SkillDropPointType.FindTarget);
        string fmt = m_skilldata.SummonFormation;
        List<Vector3> list = FormationsManager.GetFormation(fmt, skillPos, true);
        for (int i = 0, count = list.Count; i < count; ++i)
        {
            CreateOneBombMan(list[i], skillPos, 1);
        }
    }
  
    void CreateOneBombMan(Vector3 pos, Vector3 Position,int level)
    {
        // Each formation point is offset by the skill center and flattened to the ground.
        pos += Position;
        pos.y = 0;    
        Vector3 pos2 = pos + new Vector3(0f, 0.0f, 0f);
        GameObject go = PoolManager.Spawn(Resources.Load("Soldiers/BombMan") as GameObject);      
        BombManMonoBehaviour script = go.GetComponent<BombManMonoBehaviour>();
        // Every bomb man receives level 1 as passed in, and lastTime is converted from
        // milliseconds to seconds.
        script.Initial(m_factionId, m_skilldata.SummonType, m_skilldata.effectRange, level, m_skilldata.lastTime * 0.001f, pos2);
        Shell.ShellPathInfos shellPathInfos = default(Shell.ShellPathInfos);
        shellPathInfos.PositionStart = pos2;
        shellPathInfos.AnchorStart = shellPathInfos.PositionStart + new Vector3(0f, 5f, 0f);
        shellPathInfos.PositionEnd = pos;
        shellPathInfos.AnchorEnd = shellPathInfos.PositionEnd + new Vector3(0f, 6f, 0f);
        Vector3 dir = pos - Position;
        dir.y = 0.0f;  
        // Flight time grows with horizontal distance from the center at 35 units per second, so a
        // point 7 units out gets 0.2 s.
        script.ShootLifeTime = dir.magnitude / 35.0f; 
        script.PathInfos = shellPathInfos;
    }
}
