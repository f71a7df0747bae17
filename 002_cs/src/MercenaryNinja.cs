/*
 * Mercenary whose Shoot has two branches chosen by m_throwBomb: the base shot, or a bomb spawned
 * from the Soldiers/BulletAntiTriangle prefab and configured from the shared ninja infos.
 * FindTarget resets the flag and the target on each call. When a target is set, it clears it again
 * if a ray from the unit to it hits the Not Walkable layer. AppearBullet keeps a new bomb hidden
 * for 0.29 s. Both branches add the attack rate to ShootTimer and clear Target afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;


public class MercenaryNinja : Mercenary
{

    /// <summary>
    /// Set only together with Target in FindTarget; it selects the bomb branch of Shoot.
    /// </summary>
    bool m_throwBomb = false;
    /// <summary>
    /// Time.time of the last bomb choice, compared against BombCoolDown.
    /// </summary>
    float m_lastBomb = 0F;
    public override void FindTarget(List<Squad> squadsInRange)
    {
        MercenaryNinjaInfos infos = MercenariesManager.Instance.NinjaInfos;

        m_throwBomb = false;
        List<Squad> followers = new List<Squad>();

        List<Squad> tranks = new List<Squad>();
        List<Squad> squads = SoldiersManager.Instance.Squads;

        for (int i = 0; i < Squad.squadsInRange.Count; i++)
        {
            Squad squad = Squad.squadsInRange[i];
            // Follower Soldier squads are gathered only after the cooldown. For example, a last
            // bomb at 10 s with cooldown 4 admits them after 14 s.
            if (m_lastBomb + infos.BombCoolDown < Time.time)
            {
                if (squad.FirstUnit is Soldier && squad.FollowerSquad)
                {
                    followers.Add(squad);
                }
            }
            tranks.Add(squad);
        }
        Target = null;


        Logger.LogError("Wrong! Target is null");
        Unit target = null;
        if (target!=null)
        {
            m_lastBomb = Time.time;
            m_throwBomb = true;
            Target = target;
        }
        else
        {
            Target = null;
        }

        if (Target != null)
        {
            Vector3 direction = Target.Position - Position;

            Ray ray = new Ray(Position, direction);

            Debug.DrawLine(Position, Target.Position, Color.red, 1);
            // The ray is exactly as long as the distance to the target, so only Not Walkable
            // colliders between the two cancel it. The red debug line stays for 1 s.
            if (Physics.Raycast(ray, direction.magnitude, 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                Target = null;
            }
        }

    }
    
	public override void Shoot()
	{
		if (Target == null || IsDead) 
		{
			return;
		}
        if (!m_throwBomb)
        {
		    base.Shoot();
		    // The base shot also advances ShootTimer by the attack rate here.
		    ShootTimer += GetBattleStats(CorePlayStatsAttributeType.AttackRate);
        }
        else
        {
            AudioController.Play("Fight_Merc_Ninja_Shoot");
            PlayShootAnimation();
            Vector3 direction = Target.Position - Position; direction.Normalize();
            // Turns to face the target only when no waypoints are being followed.
            if (m_waypoints == null)
            {
                LookAt(direction, false);
            }
            LookDirection.Normalize();
            GameObject bulletObject = GameObjectExtension.Instantiate("Soldiers/BulletAntiTriangle", Position, Quaternion.identity);
            BulletAntiTriangle bullet = bulletObject.GetComponent<BulletAntiTriangle>();
            // Runs AppearBullet on the kernel's coroutine runner.
            Framework.GameKernel.StartMonoCoroutine(AppearBullet(bulletObject));
			MercenaryNinjaInfos infos = MercenariesManager.Instance.NinjaInfos;


            bullet.AOERange = infos.AOERange;
            bullet.Damage = infos.BombDamage;
            bullet.Target = Target;
            bullet.Mercenary = this;
            // Bomb parameters are read from the infos at fire time, so edits there apply to the
            // next bomb.
            bullet.WaitTimer = infos.LoadingBombTimer;

            ShootTimer += GetBattleStats(CorePlayStatsAttributeType.AttackRate);
        }
        // Cleared after every shot, so a new target must be found before the next one.
        Target = null;
	}

    /// <summary>
    /// Needs children named Shadow and TW_CannonBallA. Hides their renderers for 0.29 s of scaled
    /// game time, then shows them.
    /// </summary>
    System.Collections.IEnumerator AppearBullet(GameObject go)
    {
        go.transform.Find("Shadow").gameObject.renderer.enabled = false;
        go.transform.Find("TW_CannonBallA").gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.29f);
        go.transform.Find("Shadow").gameObject.renderer.enabled = true;
        go.transform.Find("TW_CannonBallA").gameObject.renderer.enabled = true;

    }

    void PlayShootAnimation()
    {
        UnitBumpXAnimation animation = new UnitBumpXAnimation("BumpShoot", 0.2f);
        animation.Initialise(this);
        Animations.Add(animation);
    }
    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.NinjaInfos;
    }
}
