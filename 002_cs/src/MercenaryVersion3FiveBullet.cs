/*
 * Fires ShootSurroundBullet projectiles from five reusable slots and keeps a PsychoShield object
 * in step with nearby enemy Canon units. Initialize reads the attack rate and spawns the shield.
 * LogicUpdate then counts time to launch at most one bullet per elapsed attack interval through
 * DoShootSurround, and on every update rebuilds the canon list with FindCanon to set the shield's
 * on-line flag. Each new bullet is angled relative to one already in flight, so the set stays
 * evenly spread. InternalKill removes the bullets, the shield object and two audio loops.
 */
using UnityEngine;
using System.Collections.Generic;
using LockStep;

public class MercenaryVersion3FiveBullet : Mercenary
{
    /// <summary>
    /// Number of bullet slots; 360 divided by it puts consecutive slots 72 degrees apart.
    /// </summary>
    private const int COUNT = 5;

    private float m_attackRate;
    /// <summary>
    /// Seconds accumulated since the last shot, compared against m_attackRate.
    /// </summary>
    private float m_time;

    public PsychoShield Shield;

    /// <summary>
    /// Slot i holds the bullet fired into it, and a slot is refilled only once its bullet no longer
    /// reports IsWorking.
    /// </summary>
    private ShootSurroundBullet[] m_lstBullet = new ShootSurroundBullet[COUNT];//持有子弹队列

    private List<Canon> m_canonList = new List<Canon>(); //炮队列

    public MercenaryVersion3FiveBullet() : base()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        this.m_attackRate = GetBattleStats(CorePlayStatsAttributeType.AttackRate);
        m_time = 0;
        CreateShield();
    }
    public override void FindTarget(List<Squad> squadsInRange)
    {
        base.FindTarget(squadsInRange);

    }

    /// <summary>
    /// Appends rather than replaces, so a caller clears m_canonList first, as LogicUpdate does.
    /// Only units of squads hostile to this mercenary's faction are kept, and of those only units
    /// that can be attacked, are Canon and are not dead.
    /// </summary>
    public void FindCanon()
    {
        List<Unit> enemyUnits = new List<Unit>();
        List<Squad> squadList = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squadList.Count; i++)
        {
            Squad squad = squadList[i];

            if (!BattleDataCenter.Instance.IsEnemey(squad.FactionsId, Squad.FactionsId))
            {
                continue;
            }

            for (int j = 0; j < squad.Units.Count; j++)
            {
                enemyUnits.Add(squad.Units[j]);
            }
        }

        for (int i = 0; i < enemyUnits.Count; i++)
        {
            Unit unit = enemyUnits[i];
            if (!unit.CanBeAttacked())
            {
                continue;
            }
            //判断是否是炮
            if (unit != null && unit is Canon && !unit.IsDead)
            {
                m_canonList.Add(unit as Canon);
            }
        }
    }
    //5个子弹轮流发射
    public void DoShootSurround()
    {
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            System.Text.StringBuilder builder = Utility.GetLogBuilder();
            builder.AppendFormat("Shooter:{0}  ", this.ToString());
            LSDeterminismTester.LogLogicBehaviour(builder.ToString());
        }

        //创建五个子弹
        Vector3 startPosition = this.Position;
        // Bullets spawn at a fixed height of 1.5 whatever the mercenary's own y is.
        startPosition.y = 1.5f;
        MercenaryVersion3FiveBulletInfos mercenaryVersion3FiveBulletInfos = MercenariesManager.Instance.Version3FiveBullet;
        Vector3 direction = this.Destination;
        float intervalAngle = 360f / COUNT;

        ShootSurroundBullet bullet;
        ShootSurroundBullet bulletWorking = null;
        for (int i = 0; i < COUNT; i++)
        {
            // Only the first free slot gets a bullet, and the break at the end means each call
            // fires at most one bullet, or none when all five are working.
            if (m_lstBullet[i] != null && m_lstBullet[i].IsWorking())
                continue;

            int index = 0;
            for (; index < COUNT; index++)
            {
                bulletWorking = m_lstBullet[index];
                if (bulletWorking != null && bulletWorking.IsWorking())
                {
                    break;
                }
            }


            if (bulletWorking != null && bulletWorking.IsWorking())
            {
                // The free slot's angle is measured from the first working bullet. For example,
                // free slot i=1 and working index=3 give (1+5-3)%5=3, so the velocity is turned
                // 216 degrees about the vertical axis. With no working bullet, direction stays
                // this.Destination.
                direction = Quaternion.Euler(0, (intervalAngle) * ((i + COUNT - index) % COUNT), 0) * bulletWorking.Bullet.Velocity;
            }

            bullet = CorePlayManager.Instance.ShootMgr.AddSurroundShoot(startPosition, Vector3.one, "SurroundBullet");
            bullet.Bullet.IgnoreDefence = true;
            bullet.Speed = mercenaryVersion3FiveBulletInfos.surroundBullet.speed;
            bullet.DamageRadius = mercenaryVersion3FiveBulletInfos.surroundBullet.radius;
            bullet.LifeTime = mercenaryVersion3FiveBulletInfos.surroundBullet.lifeTime;
            bullet.RoundRadius = mercenaryVersion3FiveBulletInfos.surroundBullet.roundRadius;
            bullet.Initialize(this, null, 0, direction);

            m_lstBullet[i] = bullet;

            break;
        }


    }

    private void DestroyAllBullet()
    {
        for (int i = 0, length = m_lstBullet.Length; i < length; i++)
        {
            ShootSurroundBullet bullet = m_lstBullet[i];
            if (bullet != null)
                bullet.DestroySelf();
        }
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        base.LogicUpdate(stopMove, dt);

        m_time += dt;

        // The test is strictly greater, and the reset to zero drops any overshoot. With attackRate
        // 1 and dt 0.4, time reaches 0.4, 0.8, then 1.2, so the third update fires.
        if (m_time > this.m_attackRate)
        {
            DoShootSurround();
            m_time = 0.0f;
        }


        // The list is emptied and searched again every update, so canons that die drop out and
        // new canons are picked up.
        m_canonList.Clear();
        FindCanon();

        bool isOnLine = false;
        // The shield is on line when any enemy canon's distance to its line, measured from this
        // position, is within ShieldRange.
        for (int i = 0; i < m_canonList.Count; i++)
        {
            if (m_canonList[i].GetDistanckToLine(Position) <= MercenariesManager.Instance.Version3FiveBullet.ShieldRange)
            {
                isOnLine = true;
            }
        }

        Shield.SetIsOnLine(isOnLine);
    }

    //生成盾牌
    private void CreateShield()
    {
        // LogicUpdate, PlayShield and InternalKill all dereference Shield, so Initialize has to
        // run before them.
        var shieldObject = GameObjectExtension.Instantiate("Soldiers/PsychoShield", Position, Quaternion.identity);
        // The visual scale uses VisualShieldRange, which is separate from the ShieldRange used for
        // the on-line test.
        shieldObject.transform.localScale = MercenariesManager.Instance.Version3FiveBullet.VisualShieldRange * Vector3.one;
        shieldObject.GetComponent<PsychoShield>().Owner = this;
        Shield = shieldObject.GetComponent<PsychoShield>();
    }
    public void PlayShield()
    {
        // The Bump animation plays only while the shield is on line.
        if (!Shield.IsOnLine())
        {
            return;
        }
        Shield.PlayAnimation("Bump");
    }

    public override bool SetDestination(Vector3 destination)
    {
        return base.SetDestination(destination);
    }

    protected override void InternalKill()
    {
        base.InternalKill();

        // The bullets and the shield are separate scene objects, so they are destroyed here along
        // with the mercenary.
        DestroyAllBullet();
        GameObject.Destroy(Shield.gameObject);


        AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
    }

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.Version3FiveBullet;
    }
}
