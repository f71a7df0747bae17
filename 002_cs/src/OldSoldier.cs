/*
 * Defines a mercenary that turns toward its current target and fires one bullet at it. Bullet
 * settings come from the shared OldSoldierInfo held by MercenariesManager. Every other override
 * only defers to Mercenary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region --------------MercenaryInfo--------------
[Serializable]
public class OldMercenarySoldierInfos : MercenaryBehaviourInfos
{


}
#endregion --------------MercenaryInfo--------------

public class OldSoldier : Mercenary
{
    const float MAX_FINDING_TARGET_DELAY = 0.5f;

    public override void Initialize()
    {
        base.Initialize();
    }


    public override void FindTarget(List<Squad> squadsInRange)
    {
        base.FindTarget(squadsInRange);
    }

    /// <summary>
    /// The aim vector is flattened to the ground plane, so facing and range ignore height. dist is
    /// taken before normalizing, so AddShoot gets the full horizontal distance.
    /// </summary>
    public override void DoShoot()
    {
        //Shoots                           
        Vector3 bulletDirection = Target.GetHitPosition() - Position;
        bulletDirection.y = 0;
        float dist = bulletDirection.magnitude;
        bulletDirection.Normalize();

        LookAt(bulletDirection, false);

        Vector3 position = Position;
        position.y = 1.5f; //Hauteur de tir
        OldMercenarySoldierInfos info = MercenariesManager.Instance.OldSoldierInfo;

        CorePlayManager.Instance.ShootMgr.AddShoot(info.baseBullet, position, this, Target, 0, dist, bulletDirection);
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
    }

    /// <summary>
    /// Returns the same shared info object that DoShoot reads, so both use one configuration.
    /// </summary>
    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.OldSoldierInfo;
    }
}
