/*
 * Handler for one bombard attack, built by BombardMonoBehavior from its tuning values. After
 * Initialize supplies the firing unit and boss object, setting ShootTarget starts a salvo. Each
 * Update then fires missiles one at a time from alternating sides of the boss turret, each aimed
 * at a newly spawned ground marker. Update returns true once BulletCount missiles are out.
 */
using LockStep;
using UnityEngine;

public class Bombard : IShoot
{
    public enum AnimationState
    {
        None,
        Aiming,
        Waiting,
        Shooting
    }

    float m_nextMissileTime;        // The time before the actual shooting of the next bullet.

    Unit m_unitTarget;              // The unit targeted by the bombardment when he starts shooting

    readonly BombardMonoBehavior m_bombardMonoBehavior;

    private AnimationState m_animationState;
    private Unit m_unit;        // BombardUnit
    private BossMonoBehavior m_bossMonoBehavior;
    private bool m_initialized;
    private int m_currentBulletIndex;
    /// <summary>
    /// Side of the next launch; it flips after every missile.
    /// </summary>
    private int m_side = -1;

    public Bombard(BombardMonoBehavior bombardMonoBehavior)
    {
        m_bombardMonoBehavior = bombardMonoBehavior;
        m_animationState = AnimationState.None;
    }

    public string Name
    {
        get { return m_bombardMonoBehavior.Name; }
    }

    public Unit ShootTarget
    {
        // Setting a target restarts the salvo with the timer at zero, so the first missile fires
        // on the next Update.
        set
        {
            m_unitTarget = value;
            m_animationState = AnimationState.Shooting;
            m_currentBulletIndex = 0;
            m_nextMissileTime = 0.0f;
        }
    }

    public void Initialize(Unit unit, BossMonoBehavior bossMonoBehavior)
    {
        m_unit = unit;
        m_bossMonoBehavior = bossMonoBehavior;
        m_initialized = true;
    }

    public bool Update(float dt)
    {
        // Without Initialize, the handler logs an error and reports itself finished.
        if (m_initialized == false)
        {
            Logger.LogError("Bombard not initialized");
            return true;
        }
        if (m_animationState == AnimationState.Shooting)
        {
            ShootingUpdate(dt);
        }
        return m_animationState == AnimationState.None;
    }

    private GameObject CreateTarget()
    {
        Vector3 direction;
        Vector2 insideUnitCircle;
        Vector3 unitDirection;

        // Redraws random points in the unit circle until the direction no longer points away from
        // the target. This keeps markers on the target's side of the firing unit.
        do
        {
            insideUnitCircle = Random.insideUnitCircle;
            direction = new Vector3(insideUnitCircle.x, 0, insideUnitCircle.y);
            unitDirection = m_unitTarget.Position - m_unit.Position;
        }
        while (Vector3.Dot(direction, unitDirection) < 0);

        // The distance from the firing unit grows from MinDistance to MaxDistance with the random
        // point's length. With 10 and 80, a point of length 0.5 lands 10 + 35 = 45 away.
        Vector3 position = (direction.normalized * m_bombardMonoBehavior.MinDistance) + (direction * (m_bombardMonoBehavior.MaxDistance - m_bombardMonoBehavior.MinDistance)) + m_unit.Position;
        GameObject shootTarget = GameObjectExtension.Instantiate("TargetTank", position + new Vector3(0f, 0.1f, 0f), Quaternion.identity);
        shootTarget.AddComponent<DestroyDelay>();
        // The marker removes itself after the summed durations of its first and third animations.
        shootTarget.GetComponent<DestroyDelay>().TimeToLive_s = shootTarget.GetComponentInChildren<SpriteAnimable>().Animations[0].AnimDuration + shootTarget.GetComponentInChildren<SpriteAnimable>().Animations[2].AnimDuration;
        shootTarget.GetComponentInChildren<SpriteAnimable>().DefaultAnimation = "TankShoot";
        shootTarget.GetComponentInChildren<SpriteAnimable>().enabled = true;
        return shootTarget;
    }

    private void ShootingUpdate(float dt)
    {

        m_nextMissileTime -= dt;
        // The timer is reset to TimeBitweenRocket instead of carried over, so at most one missile
        // leaves per Update.
        if (m_nextMissileTime < 0.0f)
        {
            GameObject target = CreateTarget();

            GameObject bombingObject = GameObjectExtension.Instantiate("Soldiers/Missile", m_bossMonoBehavior.Turret.transform.position + m_bossMonoBehavior.Turret.transform.rotation *
                                                m_bombardMonoBehavior.ShootingTurretOffset +
                                                m_bossMonoBehavior.Turret.transform.rotation * Vector3.left * 1.5f * m_side, Quaternion.identity);
            Missile missile = bombingObject.GetComponent<Missile>();
            missile.TargetGameObject = target;
            missile.Damage = m_bombardMonoBehavior.ShootDamage;
            missile.DamagingAreaRadius = m_bombardMonoBehavior.DamageRadius;
            missile.TimeBeforeTargeting = m_bombardMonoBehavior.TimeBeforeTargeting;
            missile.InitialDirection = Vector3.up;

            m_side *= -1;

            m_currentBulletIndex += 1;

            m_nextMissileTime = m_bombardMonoBehavior.TimeBitweenRocket;
        }

        // Once BulletCount missiles have fired, Update reports completion. Ten missiles 0.5 s
        // apart finish about 4.5 s after the first.
        if (m_currentBulletIndex >= m_bombardMonoBehavior.BulletCount)
        {
            m_animationState = AnimationState.None;
        }
    }
}
