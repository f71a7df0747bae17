/*
 * Defines a mercenary that attacks with a laser: each shot spawns a laser bullet at height 1.5,
 * gives it a rectangular damage area and a lifetime from the settings, then initializes it toward
 * the flattened direction of the target.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MercenaryVersion2LineAoeInfos : MercenaryBehaviourInfos
{
	/// <summary>
	/// 激光子弹伤害范围
	/// </summary>
	[Header("激光子弹伤害范围")]
	public RectBulletParameter rectBullet = new RectBulletParameter(){lifeTime = 0.3f, rectX = 1f, rectY = 120f};
}

public class MercenaryVersion2LineAoe : Mercenary
{
	public MercenaryVersion2LineAoe ()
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
		// Aims at the target's hit position rather than its Position, with y then zeroed so the
		// beam direction is horizontal.
		Vector3 hitPosition = Target.GetHitPosition (); 
		Vector3 direction = (hitPosition - Position); // 击中的方向
		direction.y = 0;
		float distance = direction.magnitude; //计算子弹射出的时间
		direction.Normalize();
		Vector3 pointFrom = Position;
		pointFrom.y = 1.5f;
		MercenaryVersion2LineAoeInfos infos = MercenariesManager.Instance.Version2LineAoe;
		ShootLaserBullet laserBullet = CorePlayManager.Instance.ShootMgr.AddLaserBulletShoot(pointFrom, "laser");
		// Damage area and lifetime are set before Initialize; with the defaults the rectangle is 1
		// unit by 120 units and lasts 0.3 seconds.
		laserBullet.DamageX = infos.rectBullet.rectX;
		laserBullet.DamageY = infos.rectBullet.rectY;
		laserBullet.LifeTime = infos.rectBullet.lifeTime;
		laserBullet.Initialize(this, Target, 0, direction); 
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
		return MercenariesManager.Instance.Version2LineAoe;
	}
}
