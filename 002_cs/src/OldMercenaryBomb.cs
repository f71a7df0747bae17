/*
 * Implements a mercenary whose normal attack throws a pooled shell along an arc and whose skill
 * drops bomb men around it. DoShoot goes straight to ThrowBomb. ReleaseBombMan rolls a tech-based
 * chance for a single level 2 bomb man; if the roll fails it runs ReleaseNommalBombMan to
 * completion, and either way it then ends the skill. Both paths place units through
 * CreateOneBombMan, which spawns a pooled BombMan and sets its flight path and time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LockStep;
using Framework;

[Serializable]
public class OldMercenaryBombInfos : MercenaryBehaviourInfos
{
    [UnityEngine.HeaderAttribute("AI Design")]
    public float BombAttackRange;
    public float BombDetonateRange;
    public float SuperBombAttackRangeScale;
    public int BombManNum;
}

/// <summary>
/// 飞机的投弹战士 到达指定位置后会自动攻击
/// </summary>
public class OldMercenaryBomb : Mercenary
{
    public float m_bombShootSpeed = 35f;
    public float m_bombManShootSpeed = 35f;
    public float m_bombManShootDis = 10f;

    public OldMercenaryBomb() : base()
    {
    }

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.OldBombInfos;
    }

    public override void DoShoot()
    {
        ThrowBomb();
    }

    IEnumerator ReleaseBombMan()
    {
        //超级地雷科技
        bool isSuperBomb = false;
        // The chance is the tech table's attri_realnum for the player's level; with no level it
        // stays 0 and no roll is made.
        int superBombTechId = 12120405;
        CorePlayPlayerTag playerTag = GetPlayerTag();
        int techLevel = BattleDataCenter.Instance.GetTechLevel(superBombTechId, playerTag);
        float posiibility = 0;
        if (techLevel > 0)
        {
            //超级地雷科技效果为概率生成超级地雷人，实际数值表示概率（attri_realnum 字段）
            var techInfo = ResBinData.Instance.GetBaseTTByIdAndLv(superBombTechId, techLevel);
            posiibility = techInfo.attri_realnum;
            if (LSRandom.Range(0, 1f) <= posiibility)
            {
                isSuperBomb = true;
            }
        }
        BattleInfoLogger.LogCustomBattleTechStatsInfo(PartBattleUnitInfo.UnitSubType, CorePlayStatsAttributeType.SkillUnlock, UnitState, techLevel > 0, posiibility, superBombTechId, "巨型地雷");

        if (isSuperBomb)
        {
            ReleaseSuperBombMan();
        }
        else
        {
            // Yielding the started coroutine makes StopReleaseSkill wait until every normal bomb
            // man has been launched.
            yield return GameKernel.StartMonoCoroutine(ReleaseNommalBombMan());
        }
        StopReleaseSkill();
        yield return null;
    }

    IEnumerator ReleaseNommalBombMan()
    {
        int finalBombManNum = MercenariesManager.Instance.OldBombInfos.BombManNum;
        int sum = finalBombManNum;
        // Bomb men are spread π/6 (30°) apart around a centre offset computed with integer
        // division; with 3 men the offset is -1, giving angles m_lastAngle + 45° + (-30°, 0°,
        // 30°).
        float startAngelOffeset = -(finalBombManNum - 1) / 2;
        for (int i = 0; i < sum; i++)
        {
            float angel = m_lastAngle + ((startAngelOffeset + i) * UnityEngine.Mathf.PI / 6) + UnityEngine.Mathf.PI / 4;
            UnityEngine.Vector3 dir = new UnityEngine.Vector3(UnityEngine.Mathf.Sin(angel), 0, UnityEngine.Mathf.Cos(angel));
            UnityEngine.Vector3 pos = m_bombManShootDis * dir;

            CreateOneBombMan(pos + Position, 1);
            // Each bomb man launches 0.2 s after the previous one.
            yield return new UnityEngine.WaitForSeconds(0.2f);
        }
    }

    void ReleaseSuperBombMan()
    {
        // The single super bomb man takes the central direction, m_lastAngle + 45°, at the same
        // m_bombManShootDis distance.
        float angel = m_lastAngle + UnityEngine.Mathf.PI / 4;
        UnityEngine.Vector3 dir = new UnityEngine.Vector3(UnityEngine.Mathf.Sin(angel), 0, UnityEngine.Mathf.Cos(angel));
        UnityEngine.Vector3 pos = m_bombManShootDis * dir;

        CreateOneBombMan(pos + Position, 2);
    }

    void ThrowBomb()
    {
        //发射一个子弹
        Vector3 startPositon = Position + new Vector3(0, 3, 0);
        GameObject shellObj = PoolManager.Spawn(UnityEngine.Resources.Load("Soldiers/Shell1") as GameObject);
        shellObj.transform.position = startPositon;
        shellObj.SetActive(true);
        shellObj.name = "MercenaryBombBullet";
        shellObj.GetComponentInChildren<UnityEngine.Renderer>().enabled = true;
        Vector3 targetPosition = Target.Position;
        targetPosition.y = 0;
        Shell bullet = shellObj.GetComponent<Shell>();
        bullet.TargetPos = targetPosition;
        Vector3 direction = targetPosition - Position;
        direction.y = 0;

        Shell.ShellPathInfos pathInfos = new Shell.ShellPathInfos();
        pathInfos.PositionStart = startPositon;
        // Anchors 9 units above the start and 6 units above the ground target give the shell its
        // arc.
        pathInfos.AnchorStart = pathInfos.PositionStart + new Vector3(0, 9, 0);


        pathInfos.PositionEnd = targetPosition;
        pathInfos.AnchorEnd = pathInfos.PositionEnd + new Vector3(0, 6, 0);


        bullet.PathInfos = pathInfos;
        // Flight time is horizontal distance over m_bombShootSpeed, so a target 35 units away at
        // speed 35 takes 1 second.
        bullet.LifeTime = (direction.magnitude / m_bombShootSpeed);
        bullet.ExplosionType = "Explosion";
        bullet.VisualSpriteName = "Munition_heli";
        bullet.Initialize(this, null, 0);
    }

    void CreateOneBombMan(Vector3 pos, int level)
    {
        // The landing point is flattened to ground level before it goes to Initial and the path.
        pos.y = 0;
        GameObject robot = PoolManager.Spawn(UnityEngine.Resources.Load("Soldiers/BombMan") as GameObject);
        BombManMonoBehaviour robotMe = robot.GetComponent<BombManMonoBehaviour>();
        OldMercenaryBombInfos mercenaryBombInfos = MercenariesManager.Instance.OldBombInfos;
        //装载机器人
        robotMe.Initial(Squad.FactionsId, 2701, mercenaryBombInfos.BombDetonateRange, level, 100f, pos);
        Vector3 startPosition = Position + new Vector3(0, 2, 0);
        robot.transform.position = startPosition;
        Shell.ShellPathInfos pathInfos = new Shell.ShellPathInfos();
        pathInfos.PositionStart = startPosition;
        pathInfos.AnchorStart = pathInfos.PositionStart + new Vector3(0, 5, 0);
        pathInfos.PositionEnd = pos;
        pathInfos.AnchorEnd = pathInfos.PositionEnd + new Vector3(0, 6, 0);

        Vector3 direction = pos - Position;
        direction.y = 0;
        // At the default throw distance of 10 and speed 35, the bomb man flies for about 0.29 s.
        robotMe.ShootLifeTime = (direction.magnitude / m_bombManShootSpeed);
        robotMe.PathInfos = pathInfos;
    }
}
