/*
 * Defines a mercenary whose every attack is a sector-shaped shot, with its settings defaulting to
 * a 120 degree sector of radius 2 and a 3 second lifetime.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MercenaryVersion1SectorAoeInfos : MercenaryBehaviourInfos
{
	/// <summary>
	/// 扇形子弹属性
	/// </summary>
	[Header("扇形子弹属性")]
	public SectorBulletParameter sectorBullet = new SectorBulletParameter(){speed = 30f, lifeTime = 3f,size = 0.5f, angle = 120, radius = 2f, density = 13};
}

public class MercenaryVersion1SectorAoe : Mercenary
{
	public MercenaryVersion1SectorAoe ()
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
		// Shots leave from height 1.5 regardless of the mercenary's own y.
		pointFrom.y = 1.5f;
		MercenaryVersion1SectorAoeInfos infos = MercenariesManager.Instance.Version1SectorAoe;
		// Target itself is passed as null; only the direction and flattened distance taken from it
		// reach the shot manager, and unlike the single-target mercenaries this one calls no
		// LookAt before firing.
		CorePlayManager.Instance.ShootMgr.AddSectorShoot(infos.sectorBullet, pointFrom, this, null, 0, distance, dir, "shoot_circle", true);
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
		return MercenariesManager.Instance.Version1SectorAoe;
	}
}
