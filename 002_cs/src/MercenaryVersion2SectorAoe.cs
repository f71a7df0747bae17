/*
 * Defines a mercenary that fires a sector bullet object: it spawns a SectorBullet at height 1.5,
 * makes it ignore defence, copies angle, radius and lifetime from its settings, and initializes it
 * with no target along the flattened direction to the target.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MercenaryVersion2SectorAoeInfos : MercenaryBehaviourInfos
{
	/// <summary>
	/// 扇形子弹属性
	/// </summary>
	[Header("扇形子弹属性")]
	public SectorBulletParameter sectorBullet = new SectorBulletParameter(){speed = 30f, lifeTime = 3f,size = 0.5f, angle = 120, radius = 2f, density = 13};
}

public class MercenaryVersion2SectorAoe2 : Mercenary
{
	public MercenaryVersion2SectorAoe2 ()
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
		ShootSectorBullet();
	}

	public void ShootSectorBullet()
	{
		Vector3 dir = Target.GetHitPosition() - Position;
		dir.y = 0f;
		float distance = dir.magnitude; //计算子弹射出的时间
		dir.Normalize();
		Vector3 pointFrom = Position;
		pointFrom.y = 1.5f;
		MercenaryVersion2SectorAoeInfos infos = MercenariesManager.Instance.Version2SectorAoe;
		var sectorBullet = CorePlayManager.Instance.ShootMgr.AddSectorBulletShoot(pointFrom, Vector3.one, "SectorBullet");
		// IgnoreDefence is set on the inner Bullet before Initialize; with the defaults the sector
		// spans 120 degrees with radius 2 and lasts 3 seconds.
		sectorBullet.Bullet.IgnoreDefence = true;
		sectorBullet.DamageAngle = infos.sectorBullet.angle;
		sectorBullet.DamageRadius = infos.sectorBullet.radius;
		sectorBullet.LifeTime = infos.sectorBullet.lifeTime;
		// dir was already normalized above, so dir.normalized passes the same vector.
		sectorBullet.Initialize(this, null,0 ,dir.normalized);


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
		return MercenariesManager.Instance.Version2SectorAoe;
	}
}
