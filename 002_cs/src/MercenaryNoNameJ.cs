/*
 * Throws arcing area bombs at its target. With the first skill-tree option enabled, each attack
 * made off cooldown gives the squad a timed move-speed aura, restarts the cooldown and spawns one
 * storm bullet near the unit. The storm bullet uses the lifetime, radius and damage-interval
 * settings. The stored storm reference decides two things: whether ThrowStormBomb spawns another,
 * and whether DoShoot still throws a normal bomb. Tuning comes from the infos object that
 * MercenariesManager shares. On kill, any held storm bullet is destroyed and two looping sounds
 * are stopped.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;

[System.Serializable]
public class MercenaryNoNameJInfos : MercenaryBehaviourInfos
{
    [Header("移动速度buff效果")]
	public float MoveSpeedPercent;
	[Header("移动速度buff时间")]
	public float BuffTime;
	[Header("新攻击形态维持时间")]
	public float NewAttackTime;
	[Header("普攻AOE")]
	public AOEBulletParameter aoeNormalBullet = new AOEBulletParameter
	{
		speed = 35, lifeTime = 10, radius = 2
	};
	[Header("技能AOE")]
	public AOEBulletParameter aoeBigBullet = new AOEBulletParameter
	{
		speed = 35, lifeTime = 10, radius = 5
	};
	[Header("围绕单位旋转的子弹")]
	public StormBulletParameter stormParameter = new StormBulletParameter
	{
		lifeTime = 10, radius = 3 , damageInterval = 1
	};
}

public class MercenaryNoNameJ : Mercenary
{
    private float m_curNewAttackTime = 0f;
    private ShootStormBullet m_stormBullet;
	public MercenaryNoNameJ()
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
		MercenaryNoNameJInfos info = MercenariesManager.Instance.NoNameJInfos;
		// Without the skill, every attack is a plain normal bomb.
		if(!info.SkillTreeOne)
		{
			ThrowNormalBomb(Shell.ShellBombType.Normal);
		}
		else
		{
			// The aura, the cooldown restart and the storm spawn happen together, only when the
			// cooldown has run out.
			if(!GetIsCdStatus())
			{
				CorePlayManager.Instance.BuffDebuffMgr.CreateMoveSpeedAura(this.Squad,FInt.Create(info.MoveSpeedPercent),info.BuffTime);
				StartCdTime(MercenariesManager.Instance.NoNameJInfos.CdTime);
				ThrowStormBomb();
			}
			// This is checked after ThrowStormBomb, so on the attack that spawns a storm no normal
			// bomb is thrown. Normal bombs are skipped for as long as the storm reference is held.
			if(m_stormBullet == null)
			{
				ThrowNormalBomb(Shell.ShellBombType.Normal);
			}
		}
	}
	
	void ThrowNormalBomb(Shell.ShellBombType bomType)
	{
		// Get starting and ending position, apply some height offset
		Vector3 startPos = Position + new Vector3(0.0f, 3.0f, 0.0f);
		
		Shell newShell = CorePlayManager.Instance.ShootMgr.ShootShell(startPos, Vector3.one, "MercenaryBombBullet");
		
		Vector3 targetPos = Vector3.zero;
		// A Normal bomb targets the current Target. Any other type lands at the unit's own
		// position, where the horizontal distance below is zero and so is the lifetime.
		if(bomType == Shell.ShellBombType.Normal)
		{
			targetPos = Target.Position;
		}
		else
		{
			targetPos = Position;
		}
		targetPos.y = 0;
		newShell.TargetPos = targetPos;
		
		Vector3 deltaPos = targetPos - Position;
		deltaPos.y = 0;
		
		Shell.ShellPathInfos pathInfos = new Shell.ShellPathInfos();
		pathInfos.PositionStart = startPos;
		pathInfos.AnchorStart = pathInfos.PositionStart + new Vector3(0.0f, 9.0f, 0.0f);
		pathInfos.PositionEnd = targetPos;
		pathInfos.AnchorEnd = pathInfos.PositionEnd + new Vector3(0.0f, 6.0f, 0.0f);
		MercenaryNoNameJInfos info = MercenariesManager.Instance.NoNameJInfos;
		newShell.PathInfos = pathInfos;
		// Both bomb types take their flight speed from aoeNormalBullet. For example, 70 units at
		// speed 35 gives a lifetime of 2.
		newShell.LifeTime = deltaPos.magnitude / info.aoeNormalBullet.speed; // LifeTime can be seen as flying speed
		
		newShell.ExplosionType = "Explosion";
		newShell.ShellType = bomType;
		newShell.VisualSpriteName = "Munition_heli";
		if(bomType == Shell.ShellBombType.Normal)
		{
			newShell.DamagingAreaRadius = info.aoeNormalBullet.radius;
			newShell.Initialize(this, null, 0);
		}
		else if(bomType == Shell.ShellBombType.Shockwave)
		{
			newShell.DamagingAreaRadius = info.aoeBigBullet.radius;
			newShell.Initialize(this, null, 1);
		}
	}
	
	public void ThrowStormBomb()
	{
		// The guard keeps this mercenary to at most one storm bullet.
		if(m_stormBullet != null)
		{
			return;
		}
		MercenaryNoNameJInfos info = MercenariesManager.Instance.NoNameJInfos;
		Vector3 startPos = Position + new Vector3(0.0f, 3.0f, 0.0f);
		m_stormBullet = CorePlayManager.Instance.ShootMgr.AddStormBulletShoot(startPos, "StormBullet");
		// All three storm values come from stormParameter. The shell is spawned 3 units above the
		// unit, like the bombs.
		m_stormBullet.LifeTime = info.stormParameter.lifeTime;
		m_stormBullet.DamageRadius = info.stormParameter.radius;
		m_stormBullet.DamageInterval = info.stormParameter.damageInterval;
		m_stormBullet.Initialize(this, null, 1);
	}
	
	public override void LogicUpdate(bool stopMove, float dt)
	{
		base.LogicUpdate(stopMove, dt);
		m_curNewAttackTime -= dt;
	}
	
	public override bool SetDestination(Vector3 destination)
	{
		return base.SetDestination(destination);
	}
	
	protected override void InternalKill()
    {
      	base.InternalKill();
		// The storm bullet is destroyed with its owner so it is removed along with it.
		if(m_stormBullet != null)
		{
			m_stormBullet.DestroySelf();
		}
		AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
		AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
    }

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.NoNameJInfos;
	}
}
