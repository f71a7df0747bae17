/*
 * Mercenary that leaves targeting, movement, updates and death to the base class and only
 * customises its shot. DoShoot faces the target on the ground plane and hands one bullet,
 * described by the shared NoNameA infos, to the shoot manager.
 */
using LockStep;
using UnityEngine;
using System.Collections.Generic;

public class MercenaryNoNameA : Mercenary
{
    #region Const values

    /// <summary>
    /// 重新寻找destination的间隔时间，逻辑帧时间，此时间内不重寻找destination
    /// </summary>
    private const float MAX_FINDING_TARGET_DELAY = 0.5f;

    #endregion //Const values

    public MercenaryNoNameA()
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


    /// <summary>
    /// Target must already be set. Y is zeroed before taking the length, so a target 3 across and 4
    /// ahead, at any height, gives magnitude 5. The bullet starts at height 1.5 along that flat
    /// direction.
    /// </summary>
    public override  void DoShoot()
    {
        Vector3 direction = Target.GetHitPosition() - Position;
        direction.y = 0;
        float magnitude = direction.magnitude;
        direction.Normalize();
        LookAt(direction,false);
        
		Vector3 bulletStartPosition = Position;
		bulletStartPosition.y = 1.5f;
        MercenaryNoNameAInfos infos = MercenariesManager.Instance.NoNameAInfos;
		CorePlayManager.Instance.ShootMgr.AddShoot(infos.baseBullet, bulletStartPosition,
			this, Target, 0, magnitude, direction);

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
        

        base.InternalKill();
    }

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.NoNameAInfos;
	}

}
