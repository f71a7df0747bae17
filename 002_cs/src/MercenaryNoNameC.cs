/*
 * Mercenary that fires a straight bullet on each shot and, with skill tree one on, periodically
 * adds two explosive side shots. m_shootCount persists across calls. When it reaches
 * SkillStartPercent it resets and the side shots leave at plus and minus angleBullet.angle around
 * the flat aim direction. The side shots have no target and are marked to be destroyed on attack.
 */
using LockStep;
using UnityEngine;
using System.Collections.Generic;

public class MercenaryNoNameC : Mercenary
{
    /// <summary>
    /// Counts DoShoot calls since the last side volley and resets only when a volley fires.
    /// </summary>
    private int m_shootCount;

    public MercenaryNoNameC()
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
        direction.y = 0;
        float magnitude = direction.magnitude;
        // The normalised copy is for the main bullet. The unnormalised direction is kept and
        // rotated for the side shots.
        Vector3 directionD = direction;
        directionD.Normalize();
        Vector3 bulletStartPosition = Position;
        bulletStartPosition.y = 1.5f;
        MercenaryNoNameCInfos infos = MercenariesManager.Instance.NoNameCInfos;
        CorePlayManager.Instance.ShootMgr.AddShoot(infos.baseBullet, bulletStartPosition,
            this, Target, 0, magnitude, directionD, "shoot_snow");
        
        
        m_shootCount++;
        // SkillStartPercent acts as a shot count here: with 5, every fifth shot also fires the
        // volley. While the skill is off the count keeps rising, so turning it on fires at the
        // next shot.
        if (infos.SkillTreeOne && m_shootCount >= infos.SkillStartPercent)
        {
            m_shootCount = 0;
            // With the default 30 degrees, the side shots go 30 degrees either side about the
            // vertical axis. They start at Position, not at height 1.5.
            Quaternion rotation = Quaternion.Euler(0f, infos.angleBullet.angle, 0f);
            Vector3 directionA = rotation * direction;
            ShootExplosive shoot = CorePlayManager.Instance.ShootMgr.AddExplosiveShoot(infos.angleBullet, Position,
                this, null, 1, magnitude, directionA, "shoot_jiatelin",true);
            shoot.IsAttackDestroy = true;
            shoot.SetRotation();

            Quaternion rotationB = Quaternion.Euler(0f,-1f * infos.angleBullet.angle, 0f);
            Vector3 directionB = rotationB * direction;
            shoot = CorePlayManager.Instance.ShootMgr.AddExplosiveShoot(infos.angleBullet, Position,
                this, null, 1, magnitude, directionB, "shoot_jiatelin", true);
            shoot.IsAttackDestroy = true;
            shoot.SetRotation();
        }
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
		return MercenariesManager.Instance.NoNameCInfos;
	}

}
