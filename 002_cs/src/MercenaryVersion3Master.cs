/*
 * Holds the tunable settings and the attack of a mercenary that lobs a ShootBeSheep projectile at
 * its target. DoShoot builds a path from above the unit down to the ground, derives the flight
 * time from horizontal distance, and copies the radius, transform time and selection cap from
 * MercenaryVersion3MasterInfos before initializing the projectile. The other overrides delegate to
 * the base class, and on death two audio loops are also stopped.
 */
using UnityEngine;
using LockStep;
using System.Collections.Generic;

[System.Serializable]

public class MercenaryVersion3MasterInfos : MercenaryBehaviourInfos
{
    [Header("法师AOE")]
    public AOEBulletParameter aoeNormalBullet = new AOEBulletParameter() { speed = 35f, lifeTime = 10, radius = 5 };

    [Header("变身持续时间")]
    public float transformTime = 10;

    [Header("最大选取数")]
    public int maxSelectNum = 2;
}

public class MercenaryVersion3Master : Mercenary
{


    public MercenaryVersion3Master() : base()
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
        //发射一个子弹
        Vector3 startPositon = Position + new Vector3(0, 3, 0);
        // The projectile starts 3 units above the unit and ends on the ground at the target's
        // position, with y forced to 0.
        ShootBeSheep bullet = CorePlayManager.Instance.ShootMgr.ShootBeSheep(startPositon, Vector3.one, "MercenaryVersion3Master");
        Vector3 targetPosition = Target.Position;
        targetPosition.y = 0;
        bullet.TargetPos = targetPosition;
        Vector3 direction = targetPosition - Position;
        direction.y = 0;

        ShootBeSheep.ShootBeSheepPathInfos pathInfos = new ShootBeSheep.ShootBeSheepPathInfos();
        pathInfos.PositionStart = startPositon;
        // Both anchors equal their endpoints, so no height offset is added to the path.
        pathInfos.AnchorStart = pathInfos.PositionStart + new Vector3(0, 0, 0);

        pathInfos.PositionEnd = targetPosition;
        pathInfos.AnchorEnd = pathInfos.PositionEnd + new Vector3(0, 0, 0);


        MercenaryVersion3MasterInfos infos = MercenariesManager.Instance.Version3Master;


        bullet.PathInfos = pathInfos;
        // The lifetime is horizontal distance divided by aoeNormalBullet.speed, not the configured
        // lifeTime field; a target 70 units away at the default speed 35 gives 2 seconds.
        bullet.LifeTime = (direction.magnitude / infos.aoeNormalBullet.speed);
        bullet.ExplosionType = "MasterExplosion";
        bullet.DamagingAreaRadius = infos.aoeNormalBullet.radius;
        bullet.TransformTime = infos.transformTime;
        bullet.MaxSelectNum = infos.maxSelectNum;
        bullet.Initialize(this, null, direction);
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        base.LogicUpdate(stopMove, dt);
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
        return MercenariesManager.Instance.Version3Master;
    }
}
