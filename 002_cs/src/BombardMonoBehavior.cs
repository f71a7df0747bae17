/*
 * Inspector-set tuning values for a bombard attack. GetHandler returns a new Bombard bound to this
 * component on each call, and Name exposes IdentificationName.
 */
using LockStep;
using UnityEngine;

public class BombardMonoBehavior : MonoBehaviour, IShootBehavior
{
    public string IdentificationName;

    public int DamageRadius = 1;

    public float BulletScale = 1.0f;
    public float TargetScale = 1.0f;
    public int BulletCount = 10;
    public int MinDistance = 10;
    public int MaxDistance = 80;
    public float TimeBetweenAimingAndShooting = 2.0f;
    public float TimeBitweenRocket = 0.5f;
    /// <summary>
    /// Launch offset from the turret, rotated by the turret's rotation before use.
    /// </summary>
    public Vector3 ShootingTurretOffset = new Vector3(0f, 10f, 0.0f);
    public int ShootDamage = 300;
    public float TimeBeforeTargeting = 0.5f;

    public IShoot GetHandler()
    {
        return new Bombard(this);
    }

    public string Name
    {
        get { return this.IdentificationName; }
    }
}
