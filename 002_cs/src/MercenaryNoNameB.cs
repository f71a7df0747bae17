/*
 * Mercenary that lobs a curved shell instead of a straight bullet. DoShoot picks the shell type:
 * always Normal without skill tree one, otherwise Big when a lockstep random roll from 0 to 100
 * falls below SkillStartPercent. ThrowBomb spawns the shell 3 units above the unit and aims it at
 * the target's ground point. It sets curve anchors above both ends and takes the damage radius
 * from the matching infos entry.
 */
using LockStep;
using UnityEngine;
using System.Collections.Generic;

public class MercenaryNoNameB : Mercenary
{

    public MercenaryNoNameB()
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
        if (!MercenariesManager.Instance.NoNameBInfos.SkillTreeOne)
        {
            ThrowBomb(Shell.ShellBombType.Normal);
        }
        else
        {
            // For example, with SkillStartPercent 30, a roll of 12 throws a Big shell and a roll
            // of 45 a Normal one.
            if (LSRandom.Range(0, 100) < MercenariesManager.Instance.NoNameBInfos.SkillStartPercent)
            {
                ThrowBomb(Shell.ShellBombType.Big);
            }
            else
            {
                ThrowBomb(Shell.ShellBombType.Normal);
            }
        }
	}

    private void ThrowBomb(Shell.ShellBombType bomType)
    {
        Vector3 startPos = Position + new Vector3(0, 3, 0);
        Shell shell = CorePlayManager.Instance.ShootMgr.ShootShell(startPos, Vector3.one, "MercenaryBombBullet");
        Vector3 targetPos = Target.Position;
        // The shell lands on the target's ground point, whatever the target's height.
        targetPos.y = 0f;
        shell.TargetPos = targetPos;
        Vector3 xzTargetPosDistance = targetPos - Position;
        xzTargetPosDistance.y = 0f;
                
        Shell.ShellPathInfos pathInfos = new Shell.ShellPathInfos();
        pathInfos.PositionStart = startPos;
        // Anchors 9 above the start and 6 above the end bend the path into an arc.
        pathInfos.AnchorStart = pathInfos.PositionStart + new Vector3(0, 9, 0);

        pathInfos.PositionEnd = targetPos;
        pathInfos.AnchorEnd = pathInfos.PositionEnd + new Vector3(0, 6, 0);
                
        MercenaryNoNameBInfos info = MercenariesManager.Instance.NoNameBInfos;
        shell.PathInfos = pathInfos;
        // Flight time is the flat distance over the normal bullet's speed, for both types. For
        // example, 70 units at speed 35 lands after 2 s.
        shell.LifeTime = xzTargetPosDistance.magnitude/info.aoeNormalBullet.speed;
        shell.ExplosionType = "Explosion";
        shell.ShellType = bomType;
        shell.VisualSpriteName = "Munition_heli";
        // The types differ only in damage radius and in the last Initialize argument, 0 for Normal
        // and 1 for Big.
        if (bomType == Shell.ShellBombType.Normal)
        {
            shell.DamagingAreaRadius = info.aoeNormalBullet.radius;
            shell.Initialize(this, null, 0);
        }
        else if (bomType == Shell.ShellBombType.Big)
        {
            shell.DamagingAreaRadius = info.aoeBigBullet.radius;
            shell.Initialize(this, null, 1);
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
        // Stops the two looping sounds after the base kill handling.
        base.InternalKill();

        AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
    }

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.NoNameBInfos;
    }
}
