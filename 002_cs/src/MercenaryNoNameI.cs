/*
 * Fires an arcing area bomb at the current target on every attack. On the first LogicUpdate it can
 * also give its squad a percent-health aura, if the first skill-tree option is enabled. ThrowBomb
 * builds the arc from a point 3 units above the unit down to the target's ground position, and
 * times the flight from horizontal distance and the configured bomb speed. Tuning is read from the
 * shared infos object held by MercenariesManager on each call. Killing the unit stops two looping
 * sounds.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;

[System.Serializable]
public class MercenaryNoNameIInfos : MercenaryBehaviourInfos
{
	[Header("生命值生命上限增加比率")]
	public float HpPercent;
	[Header("普攻AOE")]
	public AOEBulletParameter aoeNormalBullet = new AOEBulletParameter
	{
		speed = 35, lifeTime = 10, radius = 1.5f
	};
}

public class MercenaryNoNameI : Mercenary
{
    /// <summary>
    /// Set on the first LogicUpdate and never cleared here, so the aura check runs once per
    /// instance whether or not the skill is enabled.
    /// </summary>
    bool IsRealeaseSkill;
	
	public MercenaryNoNameI()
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
		ThrowBomb(Shell.ShellBombType.Normal);
	}
	
	void ThrowBomb(Shell.ShellBombType bomType)
	{
		// Get starting and ending position, apply some height offset
		Vector3 startPos = Position + new Vector3(0.0f, 3.0f, 0.0f);
		
		Shell newShell = CorePlayManager.Instance.ShootMgr.ShootShell(startPos, Vector3.one, "MercenaryBombBullet");
		
		// The target's height is dropped so the bomb lands on the ground plane rather than at the
		// target's body height.
		Vector3 targetPos = Target.Position;
		targetPos.y = 0;
		newShell.TargetPos = targetPos;
		
		Vector3 deltaPos = targetPos - Position;
		deltaPos.y = 0;
		
		Shell.ShellPathInfos pathInfos = new Shell.ShellPathInfos();
		pathInfos.PositionStart = startPos;
		// Control anchors sit 9 units above the start and 6 above the end, which lifts the path
		// into an arc between the two points.
		pathInfos.AnchorStart = pathInfos.PositionStart + new Vector3(0.0f, 9.0f, 0.0f);
		pathInfos.PositionEnd = targetPos;
		pathInfos.AnchorEnd = pathInfos.PositionEnd + new Vector3(0.0f, 6.0f, 0.0f);
		MercenaryNoNameIInfos info = MercenariesManager.Instance.NoNameIInfos;
		newShell.PathInfos = pathInfos;
		// Uses horizontal distance only. With the default speed of 35, a target 70 units away
		// gives a lifetime of 2 and one 35 away gives 1.
		newShell.LifeTime = deltaPos.magnitude / info.aoeNormalBullet.speed; // LifeTime can be seen as flying speed
		
		newShell.ExplosionType = "Explosion";
		newShell.ShellType = bomType;
		newShell.VisualSpriteName = "Munition_heli";
		
		if(bomType == Shell.ShellBombType.Normal)
		{
			// Only the Normal branch assigns a radius and initializes the shell; DoShoot only ever
			// passes Normal.
			newShell.DamagingAreaRadius = info.aoeNormalBullet.radius;
			newShell.Initialize(this, null, 0);
		}
	}
	
	
	public override void LogicUpdate(bool stopMove, float dt)
	{
		base.LogicUpdate(stopMove, dt);
        if(!IsRealeaseSkill)
        {
            IsRealeaseSkill = true;
            MercenaryNoNameIInfos info = MercenariesManager.Instance.NoNameIInfos;
            if(info.SkillTreeOne)
            {
                // FInt.Create turns the float percentage into the fixed-point value the buff
                // manager takes.
                CorePlayManager.Instance.BuffDebuffMgr.CreatePercentLifeAura(Squad, FInt.Create(info.HpPercent));
            }
        }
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
		return MercenariesManager.Instance.NoNameIInfos;
	}
}
