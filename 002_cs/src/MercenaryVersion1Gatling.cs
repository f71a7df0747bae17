/*
 * Defines the tunable settings and behaviour of a gatling mercenary that shoots its Target and
 * also clears enemy mines on its own. DoShoot fires the big bullet with sound and effect when the
 * target's sub type is in this unit's targetType list, otherwise the base bullet. After
 * base.LogicUpdate, if no mine attack is running, FindMine picks an enemy mine in range that is
 * not in the static s_destroyMines list, the mine is added to that list, and the ShootMine
 * coroutine fires a stream of special shots at it. A DestroyMine coroutine timed to the first shot
 * clears the attacking flag and bursts the mine unless it is gone or already triggered.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MercenaryVersion1GatlingInfos : MercenaryBehaviourInfos
{
	/// <summary>
	/// 大子弹属性
	/// </summary>
	[Header("大子弹属性")]
	public BulletParameter bigBullet = new BulletParameter(){speed = 30f, size = 2f,hasExplodeEffect = true};
	/// <summary>
	/// 攻击地雷的范围
	/// </summary>
	[Header("攻击地雷的范围")]
	public float AttackMineRange = 20f;
	/// <summary>
	/// 攻击动画的后摇
	/// </summary>
	[Header("攻击地雷的攻击后摇")]
	public float AttackMineRate = 1f;
}

/// <summary>英雄 机枪兵</summary>
public class MercenaryVersion1Gatling : Mercenary
{
	public MercenaryVersion1Gatling ()
	{ 
	}

	/// <summary>
	/// True while a mine attack is in progress; set by ShootMine and cleared by DestroyMine, and
	/// while it is true UpdateAttackMine looks for no new mine.
	/// </summary>
	private bool m_isAttackingToMine;
	/// <summary>
	/// Reused by FindMine and returned from it, so its contents are overwritten by the next call.
	/// </summary>
	private List<Mine> canAttackMines = new List<Mine>(50);
	private List<Unit> enemyUnits = new List<Unit>(50);
	// 记录被攻击的地雷
	public static List<Mine> s_destroyMines= new List<Mine>();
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
		pointFrom.y = 1.5f;
		MercenaryVersion1GatlingInfos infos = MercenariesManager.Instance.Version1Gatling;
		var targetTypes = this.PartBattleUnitInfo.UnitInfo.targetType;
		if (targetTypes != null &&targetTypes.Count > 0 && targetTypes.IndexOf((int)Target.PartBattleUnitInfo.UnitSubType) != -1)
		{
			AudioController.Play("gatlin_attack2");
			CorePlayManager.Instance.ShootMgr.AddShoot(infos.bigBullet, pointFrom, this, this.Target, 0, distance, dir, "shoot_gatlin");
		}
		else
		{
			CorePlayManager.Instance.ShootMgr.AddShoot(infos.baseBullet, pointFrom, this, this.Target, 0, distance, dir, string.Empty);
		}
	}
	
	public override void LogicUpdate (bool stopMove, float dt)
	{
		base.LogicUpdate (stopMove, dt);
		UpdateAttackMine();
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

	#region 攻击地雷
	private void UpdateAttackMine()
	{
		if(!m_isAttackingToMine)
		{  
			List<Mine> mines = FindMine(); 
			Mine target = null; 
			if(mines.Count > 0)
			{
				target = mines[0];
			}  
			if(target != null)
			{ 	
				s_destroyMines.Add(target);
				CorePlayManager.CoroutineMgr.RunCoroutine(ShootMine(target));
			}
		}
	}

	/// <summary>
	/// Fires one special shot per whole unit of distance, recomputed each pass as the mercenary
	/// moves, waiting 0.45 divided by that distance between shots; at a steady distance of 9 that
	/// is 9 shots 0.05 seconds apart, about 0.45 seconds in all. It then waits AttackMineRate
	/// seconds before ending.
	/// </summary>
	private IEnumerator<float> ShootMine(Mine target)
	{
		m_isAttackingToMine = true;
		Vector3 targetPosition = target.Position;
		Vector3 startPosition = Position;
		startPosition.y = 1.5f;
		Vector3 direction = targetPosition - startPosition;
		MercenaryVersion1GatlingInfos infos = MercenariesManager.Instance.Version1Gatling;
		// 英雄身上的雷电总数
		FInt thunderCount = (FInt)Vector3.Distance(targetPosition, startPosition);
		for (int i= 0; i < thunderCount.IntValue; i ++) 
		{	
			startPosition = Position;
			startPosition.y = 1.5f;
			direction = targetPosition - startPosition;
			thunderCount = (FInt)Vector3.Distance(targetPosition, startPosition);
			ShootSpecial shootItem = CorePlayManager.Instance.ShootMgr.AddSpecialShoot(infos.bigBullet, startPosition, this, null, 0, direction.magnitude, direction, "Shoot_0006_0002", 2f, false);
			// Only the first shot schedules DestroyMine, so the burst happens after that shot's
			// LifeTime.
			if(i == 0) CorePlayManager.CoroutineMgr.RunCoroutine(DestroyMine(shootItem.LifeTime,target));
			yield return CorePlayManager.CoroutineMgr.WaitForSeconds((FInt.Create(0.45f) / thunderCount).FloatValue);
		}
		yield return CorePlayManager.CoroutineMgr.WaitForSeconds(FInt.Create(infos.AttackMineRate).FloatValue);
	}

	private IEnumerator<float> DestroyMine(float delay,Mine target)
	{
		yield return CorePlayManager.CoroutineMgr.WaitForSeconds(delay);
		m_isAttackingToMine = false;
		// 目标已被炸毁
		if(target == null ||target.GameObject == null || target.GameObject.GetComponent<MineFieldBehavior>().m_triggered) yield break;  
		BurstAction action = new BurstAction(3f, true, true, 0.6f, 0f);
		action.Execute(target.GameObject.GetComponent<ScriptBehavior>()); 
	}

	// 查找可攻击的地雷	
	private List<Mine> FindMine(){
		canAttackMines.Clear();
		enemyUnits.Clear();
		MercenaryVersion1GatlingInfos infos = MercenariesManager.Instance.Version1Gatling;  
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
		for (int k = 0; k < enemyUnits.Count;++k){
			Unit enemyUnit = enemyUnits[k];
			if(enemyUnit != null && enemyUnit is Mine && !enemyUnit.IsDead)
			{  
				// 地雷已被索敌
				if(s_destroyMines.IndexOf(enemyUnit as Mine) != -1) continue;
				FInt sqrdist = (FInt)(this.Position - enemyUnit.Position).sqrMagnitude;
				if(sqrdist <= ((FInt)infos.AttackMineRange + enemyUnit.CylinderSize)*((FInt)infos.AttackMineRange + enemyUnit.CylinderSize))
				{
					enemyUnit.SortWeight = sqrdist.Inverse ;
					canAttackMines.Add(enemyUnit as Mine);
				}
			}
		}
		canAttackMines.Sort((Mine a, Mine b) => -a.SortWeight.IntValue.CompareTo (b.SortWeight.IntValue));
		return canAttackMines;
	}
	#endregion

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.Version1Gatling;
	}
}
