/*
 * A mercenary that fires plain bullets normally but, while its skill is active, launches anti-tank
 * missiles from a coroutine. Unlocking a tech at Initialize doubles the missiles per volley.
 * LogicUpdate counts m_timer down and stops the skill when it runs out.
 */
using System.Collections;
using cs;
using Framework;
using UnityEngine;

[System.Serializable]
public class MercenaryRobotInfos : MercenaryBehaviourInfos
{
    public float SkillSustainTime;
}

public class MercenaryRobot : Mercenary
{
    /// <summary>
    /// A tech-tree ID, looked up per player tag.
    /// </summary>
    private const int DOUBLE_SHOOT_TECH_ID = 12120505;
    public float m_timer;
    private int m_missleNumPerShoot = 1;

    public MercenaryRobot()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        CorePlayPlayerTag tag = GetPlayerTag();
        int level = BattleDataCenter.Instance.GetTechLevel(DOUBLE_SHOOT_TECH_ID, tag);
        // Any level above 0 gives two missiles per volley; otherwise there is one.
        if (level > 0)
        {
            m_missleNumPerShoot = 2;
        }
        else
        {
            m_missleNumPerShoot = 1;
        }
        // Logs whether the tech is unlocked, along with its ID.
        BattleInfoLogger.LogCustomBattleTechStatsInfo(this.PartBattleUnitInfo.UnitSubType, CorePlayStatsAttributeType.SkillUnlock,
            UnitState, level > 0,  0, DOUBLE_SHOOT_TECH_ID, "导弹连射");
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        // The skill timer is checked before the base update, so the skill ends on the same frame
        // its time runs out.
        if(IsReleasingSkill)
        {
            m_timer -= dt;
            if(m_timer <= 0)
            {
                StopReleaseSkill();
            }
        }
        base.LogicUpdate(stopMove, dt);
    }

    public override void DoShoot()
    {
        if (!IsReleasingSkill)
        {
            ShootBullet();            
        }
        else
        {
            // Run as a coroutine so that the missiles in a volley are spaced over time rather than
            // fired together.
            GameKernel.StartMonoCoroutine(ShootMissle());
        }
    }

    private void ShootBullet()
    {
        Vector3 delta = Target.GetHitPosition() - Position;
        delta.y = 0;
        float distance = delta.magnitude;
        delta.Normalize();
        Vector3 shootPos = Position;
        shootPos.y = 1.5f;
        MercenaryRobotInfos info = MercenariesManager.Instance.RobotInfos;
        CorePlayManager.Instance.ShootMgr.AddShoot(info.baseBullet, shootPos, this, Target, 0, distance, delta, "shootYellow");
    }

    private IEnumerator ShootMissle()
    {
        for (int i = 0; i < m_missleNumPerShoot; i++ )
        {
            AudioController.Play("Fight_Merc_Antitank_Shoot_Rnd");
            // LookDirection is normalized in place before each missile.
            LookDirection.Normalize();
            CorePlayManager.Instance.ShootMgr.ShootBulletAntiTank(Position, LookDirection, this, Target, 0);
            // With two missiles, the second fires 0.1 s after the first.
            yield return new WaitForSeconds(0.1f);
        }
    }
    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.RobotInfos;
    }
}
