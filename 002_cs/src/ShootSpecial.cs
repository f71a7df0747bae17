/*
 * A pooled Shoot with two movement modes. By default it flies straight for LifeTime, optionally
 * running a range attack every tick when KillUnits is set, and then damages its bound target. With
 * IsMercShieldShoot set, it homes back to its source's drawing point and damages on arrival. Reset
 * clears the extra fields so ShootManager can reuse the instance.
 */
using UnityEngine;

public class ShootSpecial : Shoot
{
    public float Speed;
    public bool KillUnits;
    public bool IsMercShieldShoot;

    public ShootSpecial(Vector3 position, Unit source, Unit target, int attackIndex)
        : base(position, source, target, attackIndex)
    {

    }

    public override void Reset()
    {
        // base.Reset runs first so that the Shoot state is cleared before the subtype fields.
        base.Reset();
        Speed = 0f;
        KillUnits = false;
        IsMercShieldShoot = false;
    }

    public override void LogicUpdate(float dt)
    {
        if (!IsMercShieldShoot)
        {
            UpdateNormal(dt);
        }
        else
        {
            UpdateFollow(dt);
        }
    }

    private void UpdateNormal(float dt)
    {
        LifeTime -= dt;
        Bullet.Position += Bullet.Velocity * dt;
        // Expiry damages only the bound target. The per-tick range attack below runs only while
        // LifeTime is still at or above zero.
        if (LifeTime < 0)
        {
            Bullet.DoDamageToBindedTarget();
            DestroySelf();
        }
        else {
            if (!KillUnits) {
                return;
            }
            Bullet.DoRangeAttack(false);
        }
    }

    private void UpdateFollow(float dt)
    {
        if (Bullet.Source == null || Bullet.Source.IsDead)
        {
            DestroySelf();
            return;
        }

        // The target point is the source position plus its SoldierRender DrawingOffset, so the
        // bullet heads for where the unit is drawn.
        Vector3 dir = (Bullet.Source.Position - Bullet.Position + (Bullet.Source.GetRender() as SoldierRender).DrawingOffset);
        Bullet.Velocity = Speed * dir.normalized;

        Bullet.Position += Bullet.Velocity * dt;

        // Arrival means within about 1.22 units, since the squared distance is at most 1.5. dir
        // was measured before this tick's move.
        if (dir.sqrMagnitude <= 1.5f)
        {
            Bullet.DoDamageToBindedTarget();
            DestroySelf();    
        }
                     
    }
}
