/*
 * Mercenary that fires a normal straight bullet, or with skill tree one on a sector spread
 * whenever its cooldown is free. DoShoot checks the base-class cooldown status. When the cooldown
 * is free it starts a new CdTime cooldown and fires the sector; otherwise it falls back to the
 * normal bullet. Both shots start at height 1.5 along the flat aim direction, but the sector shot
 * carries no single target.
 */
using LockStep;
using UnityEngine;
using System.Collections.Generic;

public class MercenaryNoNameD : Mercenary
{
    public MercenaryNoNameD()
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
    public override  void FindTarget(List<Squad> squadsInRange)
    {
        base.FindTarget(squadsInRange);
    }

	public override void DoShoot()
	{
        if (!MercenariesManager.Instance.NoNameDInfos.SkillTreeOne)
        {
            ShootNormalBullet();
        }
        else
        {
            // A true cooldown status takes the normal shot. Because the cooldown starts before the
            // sector shot, calls within CdTime afterwards fire normally.
            if (GetIsCdStatus())
            {
                ShootNormalBullet();
            }
            else
            {
                StartCdTime(MercenariesManager.Instance.NoNameDInfos.CdTime);
                ShootSectorBullet();
            }
        }
	}

    /// <summary>
    /// Reads Target's hit position, so Target must be set.
    /// </summary>
    public void ShootNormalBullet()
    {
        Vector3 direction = Target.GetHitPosition()  - Position;
        direction.y = 0;
        float magnitude = direction.magnitude;
        direction.Normalize();

        Vector3 bulletStartPosition = Position;
        bulletStartPosition.y = 1.5f;
        MercenaryNoNameDInfos infos = MercenariesManager.Instance.NoNameDInfos;
        CorePlayManager.Instance.ShootMgr.AddShoot(infos.baseBullet, bulletStartPosition,
    this, Target, 0, magnitude, direction, "shoot_circle");
    }

    public void ShootSectorBullet()
    {
        Vector3 direction = Target.GetHitPosition() - Position;
        direction.y = 0;
        float magnitude = direction.magnitude;
        direction.Normalize();

        Vector3 bulletStartPosition = Position;
        bulletStartPosition.y = 1.5f;
        MercenaryNoNameDInfos infos = MercenariesManager.Instance.NoNameDInfos;
        // Passes a null target and the flat distance; the spread comes from infos.sectorBullet.
        CorePlayManager.Instance.ShootMgr.AddSectorShoot(infos.sectorBullet, bulletStartPosition,
    this, null, 1, magnitude, direction, "shoot_circle",true);
    }

    /// <summary>
    /// 逻辑帧更新
    /// </summary>
    public override  void LogicUpdate(bool stopMove, float dt)
    {
        base.LogicUpdate(stopMove, dt);
    }


    /// <summary>
    /// 设置目的地
    /// </summary>
    /// <param name="destination">目的地坐标</param>
    /// <returns>如果目的地改变返回真，否则返回假</returns>
    public override  bool SetDestination(Vector3 destination)
    {
        return base.SetDestination(destination);
    }

    protected override void InternalKill()
    {
        // Stops the two looping sounds after the base kill handling.
        base.InternalKill();

        AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");

    }

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.NoNameDInfos;
    }
}
