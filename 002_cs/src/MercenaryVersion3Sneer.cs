/*
 * Sets up a mercenary that raises its own life on start and fires a straight bullet at its target.
 * LoadRender supplies a MercenaryVersion3SneerRender, and LogicStart and InternalKill later cast
 * m_render to that type, so both rely on that render having been loaded. Hits passed to
 * TakeDirectShoot or TakeCollateralShoot play a bump animation, an explosion effect and a sound.
 */
using UnityEngine;
using LockStep;
using System.Collections.Generic;
[System.Serializable]
public class MercenaryVersion3SneerInfos : MercenaryBehaviourInfos
{
    [Header("血量加成")]
    public float LifeBuffPercent = 0.2f;

}

public class MercenaryVersion3Sneer : Mercenary
{


    public MercenaryVersion3Sneer() : base()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
    }

    public override SoldierRender LoadRender()
    {
        return new MercenaryVersion3SneerRender(Squad.FactionsId, TeamType, IsLeader);
    }

    public override void FindTarget(List<Squad> squadsInRange)
    {
        base.FindTarget(squadsInRange);
    }

    public override void DoShoot()
    {
        //发射一个子弹
        Vector3 startPositon = Target.GetHitPosition() - Position;
        startPositon.y = 0;
        float distance = startPositon.magnitude;
        startPositon.Normalize();

        LookAt(startPositon, false);

        Vector3 worldStartPos = Position;
        worldStartPos.y = 1.5f;
        MercenaryVersion3SneerInfos infos = MercenariesManager.Instance.Version3Sneer;
        CorePlayManager.Instance.ShootMgr.AddShoot(infos.baseBullet, worldStartPos, this, Target, 0, distance, startPositon, string.Empty);
    }

    public override void LogicStart()
    {
        base.LogicStart();
        // LifeBuffPercent, 0.2 by default, is converted to FInt before the buff manager applies it
        // to this unit.
        CorePlayManager.Instance.BuffDebuffMgr.CreatePercentLifeToUnit(this, (FInt)MercenariesManager.Instance.Version3Sneer.LifeBuffPercent);
        (this.m_render as MercenaryVersion3SneerRender).SneerUnit();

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

        (this.m_render as MercenaryVersion3SneerRender).OnKill();

    }

    public void TakeDirectShoot()
    {
        // A new bump starts only when no BumpSniper animation is running, so rapid hits don't
        // stack animations, effects or sounds.
        if (m_render.GetAllAnimationsCount("BumpSniper") == 0)
        {
            this.PlayBumpAnimation();
        }
    }
    public void TakeCollateralShoot()
    {
        if (m_render.GetAllAnimationsCount("BumpSniper") == 0)
        {
            this.PlayBumpAnimation();
        }
    }

    private void PlayBumpAnimation() //直接调用该动画
    {
        UnitBumpSniperXYAnimation Bump = new UnitBumpSniperXYAnimation("BumpSniper", 0.08f, 0.1f, Color.white);
        Bump.Initialise(this);
        m_render.Animations.Add(Bump);
        // The explosion feedback spawns 2 units above the unit with a fixed 30°/45° tilt, and its
        // SpriteColorSwitcher is switched on.
        var target = GameObjectExtension.Instantiate("Feedbacks/Explosion", this.Position + new Vector3(0, 2.0f, 0), Quaternion.Euler(30, 45, 0));
        target.GetComponent<SpriteColorSwitcher>().enabled = true;
        AudioController.Play("Fight_Merc_TargetMerc_Impact_Rnd");
    }
    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.Version3Sneer;
    }

}
