/*
 * Defines engineer tuning, namely defense-break values and a large bullet, and an engineer
 * mercenary with fixed spacing, fixed radius and a custom render. DoShoot chooses between a
 * defence-ignoring base bullet, decided by a per-shot roll when skill tree two is on, and the big
 * bullet. With skill tree one on, LogicUpdate spawns one defender squad near the current capture
 * point each time defending starts. It also tells the render to remove its wheel whenever the
 * engineer is not defending. CurrentEngineerIndex is static and shared by all engineers, and it
 * alternates spawn offsets.
 */
using UnityEngine;

[System.Serializable]
public class MercenaryEngineerInfos : MercenaryBehaviourInfos
{
	[Header("AI Design")]
	public float BrokeDefensePercent;//造成目标防御降低的百分比
	public float BrokeDefenseTime;//减防时间

	[Header("大子弹属性")]
	public BulletParameter bigBullet = new BulletParameter() //飞行子弹参数
	{
		speed = 30.0f,
		size = 2.0f
	};
}

public class MercenaryEngineer : Mercenary
{
	//=============================================================================================
	//  Mono constructors
	//=============================================================================================
	public static int CurrentEngineerIndex = 0;

	public override float Spacing
	{
		get { return 4.0f; }
	}

	public override float Radius
	{
		get { return 4.5f; }
	}

	public override void Initialize()
	{
		base.Initialize();
		// Clearing the latch lets a fresh engineer spawn a defender on its first defending frame.
		m_isUsedSkillOne = false;
	}

	public override SoldierRender LoadRender()
	{
		return new MerceEngineerRender(Squad.FactionsId, TeamType, IsLeader);
	}

	public override void FindTarget(System.Collections.Generic.List<Squad> squadsInRange)
	{
		base.FindTarget(squadsInRange);
	}

	public override void DoShoot()
	{
		var diff = Target.GetHitPosition() - Position;
		// With y zeroed, the distance and direction are horizontal only, and shots leave from a
		// fixed height of 1.5.
		diff.y = 0;
		float distance = diff.magnitude;
		diff.Normalize();
		var shootPosition = Position;
		shootPosition.y = 1.5f;
		MercenaryEngineerInfos mercenaryEngineerInfos = MercenariesManager.Instance.EngineerInfo;

		// Skill tree two applies only when the lockstep random roll falls below SkillStartPercent.
		if ((mercenaryEngineerInfos.SkillTreeTwo) && (LockStep.LSRandom.Range(0, 100) < mercenaryEngineerInfos.SkillStartPercent))
		{
			// The groupType string is parsed into UnitGroupType, and Enum.Parse throws on a name
			// it does not recognise. Mecha targets get the GroundMecha hit type and all others get
			// Ground. Both bullets ignore defence.
			if (!string.IsNullOrEmpty(Target.PartBattleUnitInfo.UnitInfo.groupType) &&
				((UnitGroupType)System.Enum.Parse(typeof(UnitGroupType), Target.PartBattleUnitInfo.UnitInfo.groupType)) == UnitGroupType.Mecha)
			{
				var shoot = CorePlayManager.Instance.ShootMgr.AddShoot(
					mercenaryEngineerInfos.baseBullet, shootPosition, this, Target, (int)Shell.ShellHitType.GroundMecha, distance, diff, "shoot_star");
				shoot.Bullet.IgnoreDefence = true;
			}
			else
			{
				var shoot = CorePlayManager.Instance.ShootMgr.AddShoot(
					mercenaryEngineerInfos.baseBullet, shootPosition, this, Target, (int)Shell.ShellHitType.Ground, distance, diff, "shoot_star");
				shoot.Bullet.IgnoreDefence = true;
			}
		}
		else
		{
			// Without the skill roll, the big bullet is fired with the Plane hit type.
			var shoot = CorePlayManager.Instance.ShootMgr.AddShoot(mercenaryEngineerInfos.bigBullet,
				shootPosition, this, Target, (int)Shell.ShellHitType.Plane, distance, diff, "shootYellow");
		}
	}

	private bool m_isUsedSkillOne = false;

	public override void LogicUpdate(bool stopMove, float dt)
	{
		base.LogicUpdate(stopMove, dt);

		if (MercenariesManager.Instance.EngineerInfo.SkillTreeOne)
		{
			if (IsDefending())
			{
				// The latch allows only one spawn per defending period.
				if (!m_isUsedSkillOne)
				{
					m_isUsedSkillOne = true;
					SpawnCircleDefender();
				}
			}
			else
			{
				m_isUsedSkillOne = false;
				CurrentEngineerIndex = 0;
				(m_render as MerceEngineerRender).DestroyWheel();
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

		(m_render as MerceEngineerRender).OnKill();
	}

	public bool IsDefending()
	{
		// Any current capture point counts, whatever its distance from this engineer.
		return (CapturePoint.CurrentPoint != null);
	}

	public void SpawnCircleDefender()
	{
		CurrentEngineerIndex += 1;
		var pos = CapturePoint.CurrentPoint.transform.position;

		// Integer division staggers the x offsets. Index 1 gives 0, index 2 gives −2, index 3
		// gives +2 and index 4 gives −4.
		int side = (CurrentEngineerIndex % 2 == 0) ? -1 : 1;

		float x = pos.x + (CurrentEngineerIndex / 2) * side * 2;

		// The defender squad is created for the engineer's faction at the offset spot.
		SoldiersManager.Instance.CreateASquadOfVer2(3201, Squad.FactionsId, UnitTeamType.Manual,
			new Vector3(x, pos.y, pos.z), null, 0, true, string.Empty, false, false, true);
		(m_render as MerceEngineerRender).InstantiateWheel();
	}

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.EngineerInfo;
	}

	//=============================================================================================
	//  Disappear and destroy
	//=============================================================================================
	public override void DisappearAndDestroy()
	{
		base.DisappearAndDestroy();
	}
}
