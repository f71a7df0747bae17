/*
 * Runs a mercenary that lobs an area-damage shell at its current target as its normal attack and,
 * on its own timer, hunts enemy turrets. Every 0.1 seconds LogicUpdate collects the attackable,
 * live turrets of enemy squads that are in range and off cooldown, makes the first of them the
 * Target and fires an anti-turret bullet at it. A dictionary of per-turret cooldowns is ticked
 * down each update, set after each anti-turret shot and emptied of a turret when it dies. The
 * turret scan runs before base.LogicUpdate, so the base logic already sees the turret as Target.
 */
using UnityEngine;
using System.Collections.Generic;

public class MercenaryVersion1CircleAoe : Mercenary
{
	private const float FindTurretRateTime = 0.1f;
	/// <summary>
	/// Seconds left until the next turret scan; starting at 0 makes the first LogicUpdate scan at
	/// once.
	/// </summary>
	private float TimeToFindTurret = 0;
	/// <summary>
	/// Remaining anti-turret cooldown per turret; a turret with a positive value is skipped by both
	/// FindTurret and ShootAntiTurret.
	/// </summary>
	private Dictionary<Turret,float> m_shootTimers = new Dictionary<Turret,float>();

	public MercenaryVersion1CircleAoe() { }

	public override void Initialize ()
	{
		base.Initialize ();
	}

	public override void FindTarget (List<Squad> squadsInRange)
	{
		base.FindTarget (squadsInRange);
	}

	/// <summary>
	/// Builds new lists on each call and returns the qualifying turrets ordered by descending
	/// integer part of SortWeight, which is set to the inverse of the squared distance.
	/// </summary>
	private List<Turret> FindTurret(){
		List<Turret> returnInfos = new List<Turret>(100);
		List<Unit> enemyUnits = new List<Unit>(100);
		MercenaryVersion1CircleAoeInfos infos = MercenariesManager.Instance.Version1CircleAoe;
		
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
			if(!enemyUnit.CanBeAttacked())continue;

			if(enemyUnit != null && enemyUnit is Turret && !enemyUnit.IsDead)
			{   
				if(m_shootTimers.ContainsKey(enemyUnit as Turret) && m_shootTimers[enemyUnit as Turret] > 0) continue;
				FInt sqrdist = (FInt)(this.Position - enemyUnit.Position).sqrMagnitude;
				// Compares squared values to avoid a square root: with AttackTurretRange 20 and
				// CylinderSize 2 a turret qualifies while its squared distance is at most 22*22 =
				// 484.
				if(sqrdist <=((FInt)infos.AttackTurretRange + enemyUnit.CylinderSize)*((FInt)infos.AttackTurretRange + enemyUnit.CylinderSize))
				{
					enemyUnit.SortWeight = sqrdist.Inverse ;
					returnInfos.Add(enemyUnit as Turret);
				}
			}
		}
		returnInfos.Sort((Turret a, Turret b) => -a.SortWeight.IntValue.CompareTo(b.SortWeight.IntValue));
		return returnInfos;
	}

	private void ShootAntiTurret(){
		if(Target == null || IsDead)return;
		Turret turret = Target as Turret;
		if(m_shootTimers.ContainsKey(turret) && m_shootTimers[turret] > 0)return;
		AudioController.Play("Fight_Merc_CrocTourelles_Shoot");
		Vector3 toTargetDir = Target.Position - Position;
		toTargetDir.Normalize();
		// The mercenary turns toward the turret only when it has no waypoints; the bullet still
		// spawns 2 units ahead along LookDirection.
		if(m_waypoints == null)LookAt(toTargetDir, false);
		LookDirection.Normalize();

		MercenaryVersion1CircleAoeInfos infos = MercenariesManager.Instance.Version1CircleAoe;
		GameObject antiTurretGo = GameObjectExtension.Instantiate("Soldiers/BulletAntiTurret",Position+LookDirection*2,Quaternion.identity);
		BulletAntiTurret antiTurretBullet = antiTurretGo.GetComponent<BulletAntiTurret>();
		antiTurretBullet.Initialize(this,Target);
		antiTurretBullet.transform.localScale *=2f;
		antiTurretBullet.CorkCooldown = infos.CorkCooldown;
		antiTurretBullet.Target = Target;
		antiTurretBullet.InitialDirection = LookDirection;
		m_shootTimers[turret] = infos.ShootCoolDown;

		turret.OnDeath +=(Turret t)=>
		{
			m_shootTimers.Remove(t);
		};
	}

	public override void DoShoot ()
	{
		ThrowBomb(Shell.ShellBombType.Normal);
	}

	//发射炮弹
	private void ThrowBomb (Shell.ShellBombType bomType)
	{
		Vector3 position = this.Position + new Vector3(0f, 3f, 0f);
		Shell shell = CorePlayManager.Instance.ShootMgr.ShootShell(position, Vector3.one, "MercenaryBombBullet");
		Vector3 targetPos = this.Target.Position;
		targetPos.y = 0f;
		shell.TargetPos = targetPos;
		Vector3 offset = targetPos - this.Position;
		offset.y = 0f;
		Shell.ShellPathInfos pathInfos = default(Shell.ShellPathInfos);
		pathInfos.PositionStart = position;
		pathInfos.AnchorStart = pathInfos.PositionStart + new Vector3(0f, 9f, 0f);
		pathInfos.PositionEnd = targetPos;
		pathInfos.AnchorEnd = pathInfos.PositionEnd + new Vector3(0f, 6f, 0f);
		MercenaryVersion1CircleAoeInfos infos = MercenariesManager.Instance.Version1CircleAoe;
		shell.PathInfos = pathInfos;
		// Flight time is the horizontal distance over bullet speed, e.g. 15 units at speed 30
		// gives 0.5 seconds.
		shell.LifeTime = offset.magnitude / infos.aoeNormalBullet.speed;
		shell.ExplosionType = "Explosion";
		shell.ShellType = bomType;
		shell.VisualSpriteName = "Munition_heli";
		if (bomType == Shell.ShellBombType.Normal)
		{
			shell.DamagingAreaRadius = infos.aoeNormalBullet.radius;
			shell.Initialize(this, null, 0);
		}
	}

	public override void LogicUpdate (bool stopMove, float dt)
	{
		// Keys are copied first because writing dictionary values while enumerating it would
		// invalidate the enumerator.
		List<Turret> ilist = new List<Turret>(m_shootTimers.Keys);
		for(int i=0;i < ilist.Count;++i){
			if(m_shootTimers[ilist[i]] > 0)//CD时间进行中
			{
				m_shootTimers[ilist[i]] -= dt;
			}
		}
		TimeToFindTurret -= dt;
		if(TimeToFindTurret <= 0)
		{
			TimeToFindTurret = FindTurretRateTime;
			List<Turret> turrets = FindTurret();
			if(turrets != null && turrets.Count > 0)
			{
				Target = turrets[0];	
				ShootAntiTurret();
			}
		} 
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
		return MercenariesManager.Instance.Version1CircleAoe;
	}
}
