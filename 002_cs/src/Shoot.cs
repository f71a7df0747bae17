using UnityEngine;
using LockStep;

/// <summary>
/// The shoot is a replacement of bullet. It use no transform info. It is aimed to achive most robust performance/
/// As soon as when bullet fly out or hit, it has no need to continue logic tick or rendering render(position, etc.)
/// </summary>
public class Shoot : BaseBullet
{
    #region Attributes
    /// <summary>
    /// default value should be the LifeTime of bullet
    /// </summary>
    public float LifeTime;

    /// <summary>
    /// record recycled position
    /// </summary>
    public Vector3 StartPosition;

    public bool HasExplodeEffect = false;

    ShootRender m_render;

    public Shoot(Vector3 position, Unit source, Unit target, int attackIndex)
        : base()
    {
        m_render = new ShootRender();
        StartPosition = position;
        // Base construction must already have created the PartBullet, because Bullet is used here.
        Bullet.Initial(position, source, target, attackIndex, this);
    }

    public ShootRender Render {
        get{
            return m_render;
        }
    }

    public virtual void AsNew(Vector3 position, Unit source, Unit target, int attackIndex)
    {
        StartPosition = position;
        Bullet.Initial(position, source, target, attackIndex, this);
    }

    public virtual void Reset()
    {
        m_render.Reset();
        LifeTime = 0f;
        m_isWorking = true;
        HasExplodeEffect = false;
        Bullet.Reset();
    }
    #endregion

    #region Logic&Render Update
    public override void RenderStateUpdate(float dt){
        m_render.LogicPosition.Value = Bullet.Position;
    }

    public override void LogicUpdate(float dt)
    {
        LifeTime -= dt;
        // Straight-line movement in the logic tick; damage is only checked once LifeTime drops
        // below zero.
        Bullet.Position = Bullet.Position + Bullet.Velocity * dt;

        // time up
        // no target
        if (LifeTime < 0)
        {
            // Damage goes only to the bound target, and only when time runs out; it is not a
            // radius hit.
            Bullet.DoDamageToBindedTarget();
            DestroySelf();
            return;
        }
    }
    #endregion

    public override void DestroySelf()
    {
        if(HasExplodeEffect){
            HasExplodeEffect = false;
            BulletExplodeEffect.Create(Bullet.Position, Bullet.Source.Squad.FactionsId );
        }
        base.DestroySelf();
    }

    public void SetRotation()
    {
        Vector3 bulletVelocity = Bullet.Velocity;
        // The added 45 degrees lines the sprite up with the view; the extra full turn keeps the
        // angle positive.
        float angle = Mathf.Atan2(bulletVelocity.z, bulletVelocity.x) + Mathf.PI / 4;
        angle += 2 * Mathf.PI;
        float degree = angle * 180f / Mathf.PI;
        Render.Rotation = degree;
    }
}
