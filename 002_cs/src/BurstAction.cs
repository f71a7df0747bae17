/*
 * Spawns a pooled burst projectile at the tree owner's position, set up as a geyser blast or a
 * mine explosion, and keeps the node Running until AttackTime seconds have passed. UpdateInternal
 * adds up time and hands the owner to Execute. Execute skips everything if the owner is off
 * screen, and otherwise calls BurstExplosion only while no bullet is stored yet. BurstExplosion
 * finds the owning Unit, sets the bullet's damage area, lifetime and sound, and can schedule the
 * owner object for destruction.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class BurstAction : BehaviorNode
{
    public float Area;
    public bool DestroyAfterBurst;
    public float BurstDelay;
    public float AttackTime;
    public bool IsMine;
    /// <summary>
    /// Set by the first BurstExplosion call. While it is set, Execute spawns no further bursts for
    /// this instance, and Reset does not clear it.
    /// </summary>
    CanonBullet BulletComponent;

    private float m_time;

    public BurstAction() { }

    public BurstAction(float area, bool destroy, bool mine, float delay, float attackTime)
    {
        Area = area;
        DestroyAfterBurst = destroy;
        IsMine = mine;
        BurstDelay = delay;
        AttackTime = attackTime;
        m_time = 0f;
    }

    public override Vector2 EditorSize
    {
        get { return base.EditorSize * 2; }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // Example: AttackTime 2 and dt 0.5 give m_time 0.5, 1 and 1.5 (Running), then 2, which is
        // not below AttackTime, so the node returns Success.
        m_time += dt;
        MonoBehaviour behavior = (BehaviorTree.CurrentTree.Owner as MonoBehaviour);
        return Execute(behavior );
    }

    public NodeState Execute(MonoBehaviour behavior)
    {
        // Mines skip the geyser animation.
        if (behavior.GetComponentInChildren<exSpriteAnimation>() != null && !IsMine)
        {
            behavior.GetComponentInChildren<exSpriteAnimation>().Play("GeyserAnim");
        }

        Renderer renderer = behavior.gameObject.renderer;

        // Falls back to the first renderer among the children when the owner has none on itself.
        if (renderer == null)
        {
            renderer = behavior.gameObject.GetComponentInChildren<Renderer>();
        }
        // An invisible owner ends the node at once with Success and spawns no burst. With
        // DestroyAfterBurst set, the owner is removed after 0.1 seconds.
        if (!renderer.isVisible)
        {
            if (DestroyAfterBurst)
            {
                Object.Destroy(behavior.gameObject, 0.1f);
            }
            return NodeState.Success;
        }
        if (BulletComponent == null)
        {
            BurstExplosion(behavior, BurstDelay, IsMine, DestroyAfterBurst);
        }

        if (m_time < AttackTime)
        {
            return NodeState.Running;
        }

        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new BurstAction(Area, DestroyAfterBurst, IsMine, BurstDelay, AttackTime);
    }


    public void BurstExplosion(MonoBehaviour behavior, float burstDelay, bool isMine, bool destroyAfterBurst)
    {
        GameObject go = PoolManager.Spawn(Resources.Load("Field/GeyserBurst") as GameObject);
        Vector3 position = behavior.transform.position;
        go.transform.position = position;
        go.SetActive(true);
        BulletComponent = go.GetComponent<CanonBullet>();
        // The target is the spawn position and Velocity is set to zero below, so the projectile
        // stays where it appears.
        BulletComponent.Target = behavior.transform.position;
        // The unit normally comes from the current node owner. For mines, when that owner is not a
        // UnitMonoBehaviour, the MineFieldBehavior component on the owner object is used instead.
        UnitMonoBehaviour unitMono = BehaviorNode.CurrentOwner as UnitMonoBehaviour;
        if (unitMono == null)
        {
            if (isMine)
            {
                unitMono = behavior.GetComponent<MineFieldBehavior>();
            }
        }
        Unit unit = unitMono.UnitInMono;
        BulletComponent.AreaDamage = Area;
        float lifeTime = burstDelay;
        if (isMine)
        {
            AudioController.Play("Fight_Veh_Mine_Countdown");
            // For mines, the fuse is the unit's Mine_DetonateTime stat with BurstDelay as its
            // basic value, and bursting on contact is turned off.
            lifeTime = unit.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Mine_DetonateTime, burstDelay).FloatValue;
            BulletComponent.AreaDamage = Area;
            BulletComponent.burstOnContact = false;
            BulletComponent.SoundToPlay = "Fight_Veh_Mine_Explosion";
        }
        // Example: a geyser with BurstDelay 3 gets a bullet lifetime of 3.1 seconds.
        BulletComponent.LifeTime = lifeTime + 0.1f;
        // Only geyser units pass their AttackTime on to the bullet.
        if (unit.PartBattleUnitInfo.UnitSubType == cs.EnmCorpsType.GEYSER)
        {
            BulletComponent.AttackTime = AttackTime;
        }
        BulletComponent.ShakeCam = false;
        BulletComponent.PlaySound = isMine;
        BulletComponent.Velocity = Vector3.zero;
        BulletComponent.Initialize(unit, null);
        BulletComponent.Bullet.AtkerStamp = AttackerStamp.Trap;
        if (destroyAfterBurst)
        {
            Object.Destroy(behavior.gameObject, lifeTime + 0.1f); // so bullet will have the time to hit target
        }
    }

    public override void Reset()
    {
        // Only the timer is reset.
        m_time = 0;
    }



}
