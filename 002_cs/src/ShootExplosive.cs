/*
 * Explosive projectile built on Shoot, created by its constructor or reused through AsNew. Each
 * logic tick moves its PartBullet straight along Velocity and runs a range attack until the
 * lifetime ends. Its sprite shrinks during the last DisparitionDuration seconds. CheckPathLifeTime
 * shortens the lifetime so the shot expires before reaching a Not Walkable obstacle.
 */
using UnityEngine;

public class ShootExplosive : Shoot
{
	public Vector3	Destination;
	public float	Speed;
	public bool		Disappear;
	public float	DisparitionDuration;
    public bool IsAttackDestroy;

	private float	m_initialLife;

	public ShootExplosive(Vector3 position, float damageRadius, float lifeTime, Unit source, Unit target, int attackIndex) :
		base(position, source, target, attackIndex)
	{
		Disappear = true;
		DisparitionDuration = 0.25f;
		Bullet.DamageRange = (FInt)damageRadius;
		LifeTime = lifeTime;
		m_initialLife = lifeTime;
	}

	/// <summary>
	/// Reinitializes a reused instance; m_initialLife must track LifeTime for CheckPathLifeTime.
	/// </summary>
	public void AsNew(Vector3 position, FInt damageRadius, float lifeTime, Unit source, Unit target, int attackIndex)
	{
		base.AsNew(position, source, target, attackIndex);
		Bullet.DamageRange = damageRadius;
		LifeTime = lifeTime;
		m_initialLife = lifeTime;
	}

	public override void Reset()
	{
		base.Reset();
		Destination = Vector3.zero;
		Speed = 0f;
		Disappear = true;
		DisparitionDuration = 0.25f;
	}

	public override void RenderStateUpdate(float dt)
	{
		base.RenderStateUpdate(dt);

		if (LifeTime < DisparitionDuration && Disappear)
		{
			// Example: LifeTime 0.125 with a duration of 0.25 scales the sprite to half size.
			Render.Sprite.SetSizeXY(LifeTime / DisparitionDuration, LifeTime / DisparitionDuration);
		}
	}

	public override void LogicUpdate(float dt)
	{
		LifeTime -= dt;
		Bullet.Position += Bullet.Velocity * dt;

		if (LifeTime < 0.0f)
		{
			DestroySelf();
		}
		else
        {
            // Ends early on a successful attack only when IsAttackDestroy is set; otherwise it
            // keeps attacking every tick.
            if (Bullet.DoRangeAttack(false) && IsAttackDestroy)
            {
                DestroySelf();
            }
		}
	}

	/// <summary>
	/// Example: initial life 2, Speed 10 and an obstacle hit 11 units from StartPosition give 1
	/// second, so LifeTime drops by 1. Speed must be nonzero.
	/// </summary>
	public void CheckPathLifeTime(Vector3 origin)
	{
		Vector3 direction = Destination - StartPosition;
		Ray ray = new Ray(origin, direction);
		Debug.DrawRay(ray.origin, direction, Color.green, 3.0f);

		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, direction.magnitude, 1 << LayerMask.NameToLayer("Not Walkable")))
		{
			float actualLength = (hit.point - StartPosition).magnitude;
			float actualDuration = (actualLength - 1.0f) / Speed;
			LifeTime -= m_initialLife - actualDuration;

			Debug.DrawRay(hit.point, Vector3.up, Color.red, 3.0f);
		}
	}

	public void SetRotation()
	{
		Vector3 velocity = Bullet.Velocity;
		// Adds a quarter turn (pi/4) to the heading in the XZ plane. Velocity along +x gives 45
		// degrees plus a full turn, so 405.
		float angle = Mathf.Atan2(velocity.z, velocity.x) - (-0.7853982f);
		angle += 2.0f * Mathf.PI;
		float angleDegree = angle * 180.0f / Mathf.PI;
		Render.Rotation = angleDegree;
	}
}
