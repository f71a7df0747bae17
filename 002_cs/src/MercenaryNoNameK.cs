/*
 * Fires direct shots at its target. From LogicStart it runs an invulnerability window: it applies
 * an un-damaged aura to itself lasting UnDamageTime, and starts a countdown of the same length.
 * While the countdown is above zero, the public m_isSneering flag is true. Other code can read
 * that flag.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;

[System.Serializable]
public class MercenaryNoNameKInfos : MercenaryBehaviourInfos
{
	[Header("嘲讽和无敌时间")]
    public float UnDamageTime;
	[Header("嘲讽单位ID")]
    public List<int> SneerUnits;
}

public class MercenaryNoNameK : Mercenary
{
    private float m_curSkillTime = 0f;
    /// <summary>
    /// Public, and rewritten on every LogicUpdate from the countdown.
    /// </summary>
    public bool m_isSneering = false;
    public GameObject UnDamagedGo;

	public MercenaryNoNameK()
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
		// The offset is flattened to the horizontal plane, so both the shot distance and the
		// normalized direction ignore height.
		Vector3 delta = Target.GetHitPosition() - Position;
		delta.y = 0;
		float distance = delta.magnitude;
		Vector3 lookDirection = delta;
		lookDirection.Normalize();
		Vector3 shootPos = Position;
		// Shots always start at a fixed height of 1.5, whatever the unit's own height.
		shootPos.y = 1.5f;
		MercenaryNoNameKInfos info = MercenariesManager.Instance.NoNameKInfos;
		CorePlayManager.Instance.ShootMgr.AddShoot(info.baseBullet,shootPos,this,Target,0,distance,lookDirection,"shoot_snow");
	}

    public override void LogicStart()
    {
        base.LogicStart();
        // The countdown and the aura share one duration, so the flag tracks the aura's window.
        m_curSkillTime = MercenariesManager.Instance.NoNameKInfos.UnDamageTime;
        CorePlayManager.Instance.BuffDebuffMgr.CreateUnDamagedAura(this, FInt.Create(10000),
            MercenariesManager.Instance.NoNameKInfos.UnDamageTime);
    }
    public override void LogicUpdate(bool stopMove, float dt)
    {
        base.LogicUpdate(stopMove, dt);
        m_curSkillTime -= dt;
        // Example: with UnDamageTime 3 and dt 0.5, the sixth update brings the countdown to 0 and
        // the flag turns false. It stays false afterwards because the countdown only falls.
        if (m_curSkillTime <= 0)
        {
            m_isSneering = false;
        }
        else
        {
            m_isSneering = true;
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
		return MercenariesManager.Instance.NoNameKInfos;
	}
}
