/*
 * Defines the plainest mercenary: its settings add nothing to MercenaryBehaviourInfos, and each
 * attack turns toward the target and fires the base bullet from height 1.5 along the flattened
 * direction.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MercenaryVersion1SoldierInfos : MercenaryBehaviourInfos
{

}

public class MercenaryVersion1Soldier : Mercenary
{
 
	private const float MAX_FINDING_TARGET_DELAY = 0.5f;
	public MercenaryVersion1Soldier ()
	{
	}
	public override void Initialize ()
	{
		base.Initialize ();
	}

	public override void FindTarget (List<Squad> squadsInRange)
	{
		base.FindTarget(squadsInRange);
	}
	
	public override void DoShoot()
	{
		Vector3 dir = Target.GetHitPosition() - Position;
		dir.y = 0f;
		float distance = dir.magnitude; //计算子弹射出的时间
		dir.Normalize();
		LookAt(dir, false);
		Vector3 pointFrom = Position;
		pointFrom.y = 1.5f;
		MercenaryVersion1SoldierInfos infos = MercenariesManager.Instance.Version1Soldier;
		// The horizontal distance and direction both come from the flattened vector above.
		CorePlayManager.Instance.ShootMgr.AddShoot(infos.baseBullet, pointFrom, this, this.Target, 0, distance, dir, string.Empty);
	}
	
	public override void LogicUpdate (bool stopMove, float dt)
	{
		base.LogicUpdate (stopMove, dt);
	}
	
	public override bool SetDestination (Vector3 destination)
	{
		return base.SetDestination(destination);
	}
	
	/// <summary>
	/// Only the base kill logic runs; this type stops no audio loops, unlike the other mercenaries
	/// here.
	/// </summary>
	protected override void InternalKill ()
	{
		base.InternalKill ();
	}

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.Version1Soldier;
	}
}
