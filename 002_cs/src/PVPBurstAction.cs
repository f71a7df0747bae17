/*
 * Action node that makes the tree's owner explode. It may play the owner's geyser sprite
 * animation, then spawns a pooled PVPGeyserBurst at the owner's position and sets up its
 * PVPCanonBullet as a stationary area burst. It can also destroy the owner afterwards.
 * UpdateInternal passes the current tree's owner to the public Execute. Mines also get a countdown
 * sound, a detonation time from the owning unit's Mine_DetonateTime stat, and no contact burst.
 */
using BehaviorDesigner.Runtime;
using LockStep;
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class PVPBurstAction : BehaviorNode
{
    /// <summary>
    /// Area damage value given to the bullet, for mines and non-mines alike.
    /// </summary>
    public float Area;
    public bool DestroyAfterBurst;
    public float BurstDelay;
    public bool IsMine;

    public PVPBurstAction() { ;}
    public PVPBurstAction(float area, bool destroy, bool mine, float delay)
    {
        Area = area;
        DestroyAfterBurst = destroy;
        IsMine = mine;
        BurstDelay = delay;
    }

    public override Vector2 EditorSize
    {
        get
        {
            return base.EditorSize * 2;
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var script = BehaviorTree.CurrentTree.Owner as MonoBehaviour;
        return Execute(script);
    }

    public NodeState Execute(MonoBehaviour behavior)
    {
        GameObject go = behavior.gameObject;

        //安装爆炸动画
        if (behavior.GetComponentInChildren<exSpriteAnimation>() != null)
        {
            // Mines skip the animation even when the component exists.
            if (!IsMine)
            {
                behavior.GetComponentInChildren<exSpriteAnimation>().Play("GeyserAnim");
            }
        }

        Renderer geyserRenderer = go.renderer;
        if (geyserRenderer == null)
        {
            geyserRenderer = go.GetComponentInChildren<Renderer>();
        }

        BurstExplosion(behavior, BurstDelay, IsMine, DestroyAfterBurst);

        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new PVPBurstAction(Area, DestroyAfterBurst, IsMine, BurstDelay);
    }

    public void BurstExplosion(MonoBehaviour behavior, float burstDelay, bool isMine, bool destroyAfterBurst)
    {
        // Spawns a zero-velocity burst projectile at the owner's position, bursting 0.1 after the delay.
        GameObject detectBullet = PoolManager.Spawn(Resources.Load("Field/PVPGeyserBurst") as GameObject);
        // Determinism logging happens only when the tester's flag is on.
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("pvpmine Spawn bullet");
        }
        Vector3 targetPos = behavior.transform.position;
        detectBullet.transform.position = targetPos;
        detectBullet.SetActive(true);

        var controller = detectBullet.GetComponent<PVPCanonBullet>();
        controller.Target = behavior.transform.position;

        // A mine owner that is not a UnitMonoBehaviour is looked up as a PVPMineFieldBehavior.
        // For mines, parentObj must end up non-null.
        var parentObj = CurrentOwner as UnitMonoBehaviour;
        if (parentObj == null)
        {
            if (isMine)
            {
                var behaviour = CurrentOwner as MonoBehaviour;
                parentObj = behaviour.GetComponent<PVPMineFieldBehavior>();
            }
        }

        // For non-mines a missing unit is fine, because only the mine branch reads parentUnit.
        Unit parentUnit = parentObj != null ? parentObj.UnitInMono : null;

        controller.AreaDamage = Area;
        float detonateTime = burstDelay;
        if (isMine)
        {
            AudioController.Play("Fight_Veh_Mine_Countdown");
            // burstDelay is passed as the basic value for the stat lookup, and the FloatValue it
            // returns replaces detonateTime.
            detonateTime = parentUnit.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Mine_DetonateTime, burstDelay).FloatValue;
            controller.AreaDamage = Area;
            controller.burstOnContact = false;
            controller.SoundToPlay = "Fight_Veh_Mine_Explosion";
        }
        controller.LifeTime = detonateTime + 0.1f;
        controller.ShakeCam = false;
        controller.PlaySound = isMine;
        controller.Velocity = Vector3.zero;
        InitiativeSkillSummonMines skillParam = new InitiativeSkillSummonMines();
        controller.Initialize(skillParam);

        // The owner is destroyed only after the separate burst object is spawned and configured.
        if (destroyAfterBurst)
        {
            UnityEngine.Object.Destroy(behavior.gameObject);
        }
    }
}
