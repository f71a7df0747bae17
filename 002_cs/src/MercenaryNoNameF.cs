/*
 * A mercenary type that mostly defers to the Mercenary base class. It adds three things: a shot
 * aimed flat along the ground, a shield buff on its squad at logic start when a skill flag is set,
 * and stopping two looping sounds when killed. Its tuning values come from MercenariesManager's
 * NoNameFInfos, which it also returns as its behaviour infos.
 */
using LockStep;
using UnityEngine;
using System.Collections.Generic;

public class MercenaryNoNameF : Mercenary
{
    public MercenaryNoNameF()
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
        Vector3 direction = Target.GetHitPosition() - Position;
        // Zeroing y before taking the magnitude makes the distance horizontal only. For example,
        // an offset of (3, 2, 4) gives a magnitude of 5.
        direction.y = 0;
        float magnitude = direction.magnitude;
        direction.Normalize();

        Vector3 bulletStartPosition = Position;
        // The bullet starts at a fixed height of 1.5, whatever this unit's own y is.
        bulletStartPosition.y = 1.5f;
        MercenaryNoNameFInfos infos = MercenariesManager.Instance.NoNameFInfos;
        CorePlayManager.Instance.ShootMgr.AddShoot(infos.baseBullet, bulletStartPosition,
            this, Target, 0, magnitude, direction, "shootYellow");
    }

    /// <summary>
    /// 在主逻辑帧循环之前的逻辑执行
    /// </summary>
    public override void LogicStart()
    {
        base.LogicStart();
        MercenaryNoNameFInfos infos = MercenariesManager.Instance.NoNameFInfos;
        // The shield is added only when SkillTreeOne is set. It goes on the whole Squad, after the
        // base start logic, with shieldHp wrapped by FInt.Create.
        if (infos.SkillTreeOne)
        {
            CorePlayManager.Instance.BuffDebuffMgr.CreateShieldBuff(Squad, FInt.Create(infos.shieldHp), infos.buffTime);
        }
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
        // The two looping clips are stopped after the base kill logic so they do not keep playing.
        AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
    }

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.NoNameFInfos;
    }
}
