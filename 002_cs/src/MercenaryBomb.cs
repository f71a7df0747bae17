/*
 * Bomber mercenary whose every shot throws a shell along a curved path to the target's ground
 * position, with the shell type chosen from the skill tree. With neither skill unlocked each shot
 * is normal. Otherwise a random roll below SkillStartPercent gives a Shockwave shell when skill
 * two is on, or a Big shell when only skill one is. ThrowBomb sets the path anchors, a flight time
 * from horizontal distance and the damage radius that matches the chosen type.
 */
using UnityEngine;

[System.Serializable]
public class MercenaryBombInfos : MercenaryBehaviourInfos
{
	[Header("AI Design")]
	public float DefaultAttckRange;
	public float FirstSkillAttackRange;
	public float SecondSkillAttackRange;
}

public class MercenaryBomb : Mercenary
{
	//=============================================================================================
	//  Public attributes
	//=============================================================================================

	public enum BombType
	{
		NormalBomb,
		BigBomb,
		ShockwaveBomb
	}

	//=============================================================================================
	//  Private attributes
	//=============================================================================================
	public float m_bombShootSpeed = 35.0f;

	//=============================================================================================
	//  Public methods
	//=============================================================================================
	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.BombInfos;
	}

	public override void DoShoot()
	{
		// no skill
		if (MercenariesManager.Instance.BombInfos.SkillTreeOne == false && MercenariesManager.Instance.BombInfos.SkillTreeTwo == false)
		{
			ThrowBomb(Shell.ShellBombType.Normal);
		}
		else
		{
			// A roll below SkillStartPercent fires the skill shell, and skill two takes priority
			// over skill one.
			var rand = LockStep.LSRandom.Range(0, 100);
			if (rand < MercenariesManager.Instance.BombInfos.SkillStartPercent)
			{
				if (MercenariesManager.Instance.BombInfos.SkillTreeTwo == true)
				{
					ThrowBomb(Shell.ShellBombType.Shockwave);
				}
				else
				{
					ThrowBomb(Shell.ShellBombType.Big);
				}
			}
			else
			{
				ThrowBomb(Shell.ShellBombType.Normal);
			}
		}
	}

	private void ThrowBomb(Shell.ShellBombType bomType)
	{
		// The shell starts 3 units above the unit.
		var shootPos = Position + new Vector3(0, 3, 0);
		Shell newShell = CorePlayManager.Instance.ShootMgr.ShootShell(shootPos, Vector3.one, "MercenaryBombBullet");

		var targetPos = Target.Position;
		// The target is flattened to ground level, which is where the shell path ends.
		targetPos.y = 0;
		newShell.TargetPos = targetPos;

		var diff = targetPos - Position;
		diff.y = 0;

		Shell.ShellPathInfos pathInfos = new Shell.ShellPathInfos();
		pathInfos.PositionStart = shootPos;
		// Anchors 9 units above the start and 6 above the end shape the arc.
		pathInfos.AnchorStart = pathInfos.PositionStart + new Vector3(0, 9, 0);
		pathInfos.PositionEnd = targetPos;
		pathInfos.AnchorEnd = pathInfos.PositionEnd + new Vector3(0, 6, 0);
		newShell.PathInfos = pathInfos;
		// Flight time comes from horizontal distance: 70 units at 35 per second gives 2 s.
		newShell.LifeTime = diff.magnitude / m_bombShootSpeed;
		newShell.ExplosionType = "Explosion";
		newShell.ShellType = bomType;
		newShell.VisualSpriteName = "Munition_heli";

		// Each type gets its own radius and a matching value of 0, 1 or 2 passed to Initialize.
		if (bomType == Shell.ShellBombType.Normal)
		{
			newShell.DamagingAreaRadius = MercenariesManager.Instance.BombInfos.DefaultAttckRange;
			newShell.Initialize(this, null, 0);
		}
		else if (bomType == Shell.ShellBombType.Big)
		{
			newShell.DamagingAreaRadius = MercenariesManager.Instance.BombInfos.FirstSkillAttackRange;
			newShell.Initialize(this, null, 1);
		}
		else
		{
			newShell.DamagingAreaRadius = MercenariesManager.Instance.BombInfos.SecondSkillAttackRange;
			newShell.Initialize(this, null, 2);
		}
	}
}
