/*
 * Defines a missile mercenary and its settings: against targets whose sub type is listed in the
 * unit's targetType list it fires an anti-tank shot through the shoot manager, otherwise a plain
 * base bullet.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MercenaryVersion1MissleInfos : MercenaryBehaviourInfos
{
	/// <summary>
	/// 大子弹属性
	/// </summary>
	[Header("大子弹属性")]
	public BulletParameter bigBullet = new BulletParameter(){speed = 30f, size = 2f,hasExplodeEffect = true};
}

public class MercenaryVersion1Missle : Mercenary
{
	public MercenaryVersion1Missle ()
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
		// Horizontal distance only, since y was zeroed; it goes to the shot manager along with the
		// normalized direction.
		float distance = dir.magnitude; //计算子弹射出的时间
		dir.Normalize();
		LookAt(dir, false);
		Vector3 pointFrom = Position;
		pointFrom.y = 1.5f;
		MercenaryVersion1MissleInfos infos = MercenariesManager.Instance.Version1Missle;
		var targetTypes = this.PartBattleUnitInfo.UnitInfo.targetType;
		// The anti-tank shot starts from the unraised Position along LookDirection after the
		// LookAt call above, while the base bullet starts at height 1.5 and uses the flattened
		// direction and distance.
		if (targetTypes != null &&targetTypes.Count > 0 && targetTypes.IndexOf((int)Target.PartBattleUnitInfo.UnitSubType) != -1)
		{
			CorePlayManager.Instance.ShootMgr.ShootBulletAntiTank(Position, LookDirection, this, Target, 0);
		}
		else
		{
			CorePlayManager.Instance.ShootMgr.AddShoot(infos.baseBullet, pointFrom, this, this.Target, 0, distance, dir, string.Empty);
		}
	}

	public override void LogicUpdate (bool stopMove, float dt)
	{
		base.LogicUpdate (stopMove, dt);
	}

	public override bool SetDestination (Vector3 destination)
	{
		return base.SetDestination(destination);
	}

	protected override void InternalKill ()
	{
		base.InternalKill ();
		AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
		AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
	}

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.Version1Missle;
	}
}
