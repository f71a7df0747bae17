/*
 * Defines a sniper mercenary and its settings, including a range for hitting helicopters. DoShoot
 * fires from height 4.5 and uses the big bullet, with its sound and effect, when the target's sub
 * type is in the unit's targetType list or the target is a Helicopter, otherwise the base bullet.
 * FindHelicopter gathers the units of all enemy squads and returns the highest-ranked live
 * helicopter within reach, or null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MercenaryVersion1SniperInfos : MercenaryBehaviourInfos
{
	/// <summary>
	/// 大子弹属性
	/// </summary>
	[Header("大子弹属性")]
	public BulletParameter bigBullet = new BulletParameter(){speed = 30f, size = 2f,hasExplodeEffect = true};
	/// <summary>
	/// 攻击蜜蜂的范围
	/// </summary>
	[Header("攻击蜜蜂的范围")]
	public float AttackHelicopterRange = 20f;
}


public class MercenaryVersion1Sniper : Mercenary
{
	public MercenaryVersion1Sniper ()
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

	/// <summary> 查找可攻击的蜜蜂 </summary>
	public Unit FindHelicopter(){
		List<Helicopter> enemisInRange = new List<Helicopter>();
		List<Unit> enemyUnits = new List<Unit>();
		// 获取士兵可见列表
		List<Squad> squads = SoldiersManager.Instance.Squads;
		for (int i = 0; i < squads.Count; ++i)
		{ 
			Squad squad = squads[i]; 
			if (!BattleDataCenter.Instance.IsEnemey(squad.FactionsId, Squad.FactionsId))
				continue;
			for (int j = 0; j < squad.Units.Count; ++j){
				enemyUnits.Add(squad.Units[j]);
			}
		}
		MercenaryVersion1SniperInfos infos = MercenariesManager.Instance.Version1Sniper;  
		FInt attackRangeInt = FInt.Create(infos.AttackHelicopterRange);
		for (int k = 0; k < enemyUnits.Count;++k){
			Unit enemyUnit = enemyUnits[k];
			if(enemyUnit != null && enemyUnit is Helicopter && !enemyUnit.IsDead)
			{
				FInt sqrdist = (FInt)(this.Position - enemyUnit.Position).sqrMagnitude;
				// Reach is AttackHelicopterRange plus the helicopter's CylinderSize, compared
				// squared: with the default 20 and a size of 1, squared distances up to 441
				// qualify.
				if(sqrdist <= (attackRangeInt + enemyUnit.CylinderSize)*(attackRangeInt + enemyUnit.CylinderSize))
				{
					enemyUnit.SortWeight = sqrdist.Inverse ;
					enemisInRange.Add(enemyUnit as Helicopter);
				}
			}
		}
		// Sorts by descending integer part of SortWeight, the inverse squared distance set above,
		// and returns the first entry, or null when none is in reach.
		enemisInRange.Sort((Helicopter a, Helicopter b) => -a.SortWeight.IntValue.CompareTo (b.SortWeight.IntValue));
		if (enemisInRange.Count > 0) return enemisInRange[0];
		return null;
	}

	public override void DoShoot()
	{
		Vector3 dir = Target.GetHitPosition() - Position;
		dir.y = 0f;
		float distance = dir.magnitude; //计算子弹射出的时间
		dir.Normalize();
		LookAt(dir, false);
		Vector3 pointFrom = Position;
		// The muzzle sits at height 4.5, above the 1.5 used by the other mercenaries here.
		pointFrom.y = 4.5f;
		MercenaryVersion1SniperInfos infos = MercenariesManager.Instance.Version1Sniper;
		var targetTypes = this.PartBattleUnitInfo.UnitInfo.targetType;
		if ((targetTypes != null &&targetTypes.Count > 0 && targetTypes.IndexOf((int)Target.PartBattleUnitInfo.UnitSubType) != -1) || Target is Helicopter)
		{
			AudioController.Play("sniper_attack2");
			CorePlayManager.Instance.ShootMgr.AddShoot(infos.bigBullet, pointFrom, this, this.Target, 0, distance, dir, "shoot_snipe");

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
		return MercenariesManager.Instance.Version1Sniper;
	}
}
