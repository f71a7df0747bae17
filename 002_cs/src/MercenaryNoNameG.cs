/*
 * Mercenary with a plain straight shot whose skill tree one leaves an attack-speed aura on its
 * squad when it dies. InternalKill runs the base kill handling and stops the looping sounds before
 * it creates the aura from ratePercent and buffTime.
 */
using LockStep;
using UnityEngine;
using System.Collections.Generic;

public class MercenaryNoNameG : Mercenary
{
    public MercenaryNoNameG()
    {
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
    }


    /// <summary>
    /// 寻找攻击目标
    /// </summary>
    /// <param name="squadsInRange">攻击范围内的目标队伍列表</param>
    public override void FindTarget(List<Squad> squadsInRange)
    {
        base.FindTarget(squadsInRange);
    }


    public override void DoShoot()
    {
        // Flat aim: Y is dropped before measuring, and the bullet starts at height 1.5.
        Vector3 direction = Target.GetHitPosition() - Position;
        direction.y = 0;
        float magnitude = direction.magnitude;
        direction.Normalize();

        Vector3 bulletStartPosition = Position;
        bulletStartPosition.y = 1.5f;
        MercenaryNoNameGInfos infos = MercenariesManager.Instance.NoNameGInfos;
        CorePlayManager.Instance.ShootMgr.AddShoot(infos.baseBullet, bulletStartPosition,
            this, Target, 0, magnitude, direction, "shootYellow");
    }

    /// <summary>
    /// 逻辑帧更新
    /// </summary>
    public override void LogicUpdate(bool stopMove, float dt)
    {
        base.LogicUpdate(stopMove, dt);
    }


    /// <summary>
    /// 设置目的地
    /// </summary>
    /// <param name="destination">目的地坐标</param>
    /// <returns>如果目的地改变返回真，否则返回假</returns>
    public override bool SetDestination(Vector3 destination)
    {
        return base.SetDestination(destination);
    }

    protected override void InternalKill()
    {
        base.InternalKill();
        AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
        MercenaryNoNameGInfos info = MercenariesManager.Instance.NoNameGInfos;
        if (info.SkillTreeOne)
        {
            // The cast to long drops the fraction of ratePercent, so 12.7 becomes 12 before
            // FInt.Create.
            CorePlayManager.Instance.BuffDebuffMgr.CreateStimulateAura(Squad, FInt.Create((long)info.ratePercent,true), info.buffTime);
        }
    }
    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.NoNameGInfos;
    }
}
