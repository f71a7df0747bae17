/*
 * Holds editable settings for an angled bullet and an AOE fire bomb, plus a mercenary that fires
 * plain bullets at its target. With the second skill tree, every SkillStartPercent-th shot becomes
 * a fire bomb instead. With the first skill tree, each shot also adds two explosive bullets fanned
 * either side of the aim. InternalKill stops two looping sounds.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;

[System.Serializable]
public class MercenaryTerminatorInfos : MercenaryBehaviourInfos
{	
    /// <summary>
    /// Default fan angle is 30 degrees, so the two extra bullets fly 30 degrees left and right of
    /// the aim.
    /// </summary>
    [Header("夹角子弹属性")]
    public AngleBulletParameter angleBullet = new AngleBulletParameter
	{
		speed = 5, 
		lifeTime = 5, 
		size = 1,
		radius = 2,
		angle = 30,
	};
	public AOEBulletParameter aoeBullet = new AOEBulletParameter
	{
		speed = 20, lifeTime = 10, radius = 2
	};
}

public class MercenaryTerminator : Mercenary
{
	private int m_shootCount;

	public MercenaryTerminator()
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
		Vector3 delta = Target.GetHitPosition() - Position;
		delta.y = 0;
		float distance = delta.magnitude;
		Vector3 lookDirection = delta;
		lookDirection.Normalize();
		Vector3 shootPos = Position;
		shootPos.y = 1.5f;
		MercenaryTerminatorInfos info = MercenariesManager.Instance.TerminatorInfos;
		// Without the second skill tree, every main shot is a plain bullet.
		if(!MercenariesManager.Instance.TerminatorInfos.SkillTreeTwo)
		{
			CorePlayManager.Instance.ShootMgr.AddShoot(info.baseBullet,shootPos,this,Target,0,distance,lookDirection,"shootYellow");
		}
		else
		{
			// The counter counts shots. With SkillStartPercent 4, shots 1 to 3 are plain and the
			// 4th is a fire bomb that resets the count; a value of 1 or less makes every shot a
			// fire bomb.
			m_shootCount ++;
			if(m_shootCount >= MercenariesManager.Instance.TerminatorInfos.SkillStartPercent)
			{
				m_shootCount = 0;
				ShootFireBomb fire = CorePlayManager.Instance.ShootMgr.AddFireBombShoot(shootPos, Vector3.one, "firebomb");
				// The fire bomb ignores defence and takes its speed, radius and lifetime from
				// aoeBullet before Initialize is called.
				fire.Bullet.IgnoreDefence = true;
				fire.Speed = info.aoeBullet.speed;
				fire.DamageRadius = info.aoeBullet.radius;
				fire.LifeTime = info.aoeBullet.lifeTime;
				fire.Initialize(this, null, 2, lookDirection);
			}
			else
			{
				CorePlayManager.Instance.ShootMgr.AddShoot(info.baseBullet,shootPos,this,Target,0,distance,lookDirection,"shootYellow");
			}
		}
		if(MercenariesManager.Instance.TerminatorInfos.SkillTreeOne)
		{
			// The unnormalized ground offset is rotated around the y axis, so each side bullet
			// keeps the target distance as its length.
			Quaternion rotation = Quaternion.Euler(0.0f, info.angleBullet.angle, 0.0f);
			Vector3 newDir = rotation * delta;
			ShootExplosive shoot = CorePlayManager.Instance.ShootMgr.AddExplosiveShoot(
				info.angleBullet, Position, 
				this, null, 1, distance, newDir, "shootBlack", true);
			// Each side bullet is set to be destroyed on attack, and its rotation is applied once
			// its direction is known.
			shoot.IsAttackDestroy = true;
			shoot.SetRotation();
			
			Quaternion rotationNew = Quaternion.Euler(0.0f, -info.angleBullet.angle, 0.0f);
			Vector3 newDirNew = rotationNew * delta;
			shoot = CorePlayManager.Instance.ShootMgr.AddExplosiveShoot(
				info.angleBullet, Position, 
				this, null, 1, distance, newDirNew, "shootBlack", true);
			shoot.IsAttackDestroy = true;
			shoot.SetRotation();
		}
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
		AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
		AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
    }

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.TerminatorInfos;
	}
}
