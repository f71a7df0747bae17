/*
 * Defines a mercenary that turns toward its target and fires one bullet at it, with an optional
 * keep-formation flag read from MercenariesManager.SoldierInfo. When the flag is set, each target
 * this unit finds is copied to its squad's TargetUnit. On every logic update, the squad is held
 * with WaitForMove at float.MaxValue while it has a target, and released to 0 otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region --------------MercenaryInfo--------------
[Serializable]
public class MercenarySoldierInfos : MercenaryBehaviourInfos
{
    [Header("是否保持阵型")]
    public bool isKeepFormation;
}
#endregion --------------MercenaryInfo--------------

public class Soldier : Mercenary
{
    const float MAX_FINDING_TARGET_DELAY = 0.5f;

    bool b_keepFormation;

    public override void Initialize()
    {
        base.Initialize();
        // The flag is copied once at initialization, so later changes to SoldierInfo do not affect
        // units already initialized.
        b_keepFormation = MercenariesManager.Instance.SoldierInfo.isKeepFormation;
    }


    public override void FindTarget(List<Squad> squadsInRange)
    {
        base.FindTarget(squadsInRange);
        // if target not null , squad change target
        if (b_keepFormation)
        {
            // Every squad member assigns here, so the squad ends up with the target of whichever
            // member searched last.
            Squad.TargetUnit = Target;
        }
    }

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
        MercenarySoldierInfos info = MercenariesManager.Instance.SoldierInfo;
        
        CorePlayManager.Instance.ShootMgr.AddShoot(info.baseBullet, position, this, Target, 0, dist, bulletDirection);
    }


    public override void LogicUpdate(bool stopMove, float dt)
    {
        // Set before base.LogicUpdate runs, so the base logic sees the updated wait value in the
        // same tick.
        if (Squad.TargetUnit != null)
            Squad.WaitForMove = float.MaxValue;
        else
            Squad.WaitForMove = 0;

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

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.SoldierInfo ;
    }

 
}
