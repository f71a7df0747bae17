/*
 * A mercenary whose attack switches between a plain bullet and a laser. The choice depends on a
 * skill-tree flag and a cooldown, both read from the shared settings at
 * MercenariesManager.Instance.NoNameHInfos. DoShoot picks the shot, and both shot methods aim at
 * Target along the ground from a fixed muzzle height.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;

public class MercenaryNoNameH : Mercenary
{	
	public MercenaryNoNameH()
	{
	}
	
	public override void Initialize()
	{
		base.Initialize();
	}

	public override void FindTarget(List<Squad> squadsInRange)
	{
		base.FindTarget(squadsInRange);
	}
	
	public override void DoShoot()
	{
		// Without the first skill tree, every shot is a normal bullet.
		if(!MercenariesManager.Instance.NoNameHInfos.SkillTreeOne)
		{
			ShootNormalBullet();
		}
		else
		{
			// While the cooldown is active, a normal bullet is fired. Once it is over, the
			// cooldown restarts with CdTime before the laser goes out.
			if(GetIsCdStatus())
			{
				ShootNormalBullet();
			}
			else
			{
				StartCdTime(MercenariesManager.Instance.NoNameHInfos.CdTime);
				ShootLaserBullet();
			}
		}
	}
	public void ShootNormalBullet()
	{
		Vector3 delta = Target.GetHitPosition() - Position;
		// Zeroing y keeps the aim horizontal, so distance is ground distance: an offset of (3, 2,
		// 4) becomes (3, 0, 4), giving a distance of 5.
		delta.y = 0;
		float distance = delta.magnitude;
		delta.Normalize();
		Vector3 shootPos = Position;
		// The muzzle height is fixed at 1.5 whatever the unit's own height.
		shootPos.y = 1.5f;
		MercenaryNoNameHInfos info = MercenariesManager.Instance.NoNameHInfos;
		CorePlayManager.Instance.ShootMgr.AddShoot(info.baseBullet,shootPos,this,Target,0,distance,delta,"shootYellow");
	}
	public void ShootLaserBullet()
	{
		Vector3 delta = Target.GetHitPosition() - Position;
		delta.y = 0;
		float distance = delta.magnitude;
		delta.Normalize();
		Vector3 shootPos = Position;
		shootPos.y = 1.5f;
		MercenaryNoNameHInfos info = MercenariesManager.Instance.NoNameHInfos;
		ShootLaserBullet shootBullet = CorePlayManager.Instance.ShootMgr.AddLaserBulletShoot(shootPos, "laser");
		// The laser's damage rectangle and lifetime must be set before Initialize is called on it.
		shootBullet.DamageX = info.rectBullet.rectX;
		shootBullet.DamageY = info.rectBullet.rectY;
		shootBullet.LifeTime = info.rectBullet.lifeTime;
		shootBullet.Initialize(this, Target, 1, delta);
	}
	
	public override void LogicUpdate(bool stopMove, float dt)
	{
		base.LogicUpdate(stopMove, dt);
	}
	
	public override bool SetDestination(Vector3 destination)
	{
		return base.SetDestination(destination);
	}
	
	protected override void InternalKill()
    {
      	base.InternalKill();
		// Both looping sounds are stopped after the base kill has run.
		AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
		AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
    }

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.NoNameHInfos;
	}
}
