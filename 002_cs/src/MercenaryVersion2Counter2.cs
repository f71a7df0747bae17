/*
 * Defines a mercenary that counters listed unit types: when the target's sub type appears in this
 * unit's targetType list it fires the big bullet with the shoot_circle effect, otherwise the base
 * bullet.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MercenaryVersion2Counter2Infos : MercenaryBehaviourInfos
{
	/// <summary>
	/// 大子弹属性
	/// </summary>
	[Header("大子弹属性")]
	public BulletParameter bigBullet = new BulletParameter(){speed = 30f, size = 2f};
}

public class MercenaryVersion2Counter2 : Mercenary
{
	public MercenaryVersion2Counter2 ()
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
		// The muzzle height is fixed at 1.5 whatever the mercenary's own y.
		pointFrom.y = 1.5f;
		MercenaryVersion2Counter2Infos infos = MercenariesManager.Instance.Version2Counter2;
		var targetTypes = this.PartBattleUnitInfo.UnitInfo.targetType;
		// The null and count checks keep a missing or empty targetType list on the base bullet
		// path; IndexOf returns -1 when the sub type, cast to int, is not listed.
		if (targetTypes != null &&targetTypes.Count > 0 && targetTypes.IndexOf((int)Target.PartBattleUnitInfo.UnitSubType) != -1)
		{
			CorePlayManager.Instance.ShootMgr.AddShoot(infos.bigBullet, pointFrom, this, this.Target, 0, distance, dir, "shoot_circle");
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
		return MercenariesManager.Instance.Version2Counter2;
	}
}
