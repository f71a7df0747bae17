/*
 * Inspector settings for a single shot. GetHandler builds a new SingleShot on each call, giving
 * each handler its own aiming state.
 */
using UnityEngine;

public class SingleShotMonoBehavior : MonoBehaviour, IShootBehavior
{
  public string IdentificationName;
  public float TankLoadScale = 1f;
  public float BulletSpeedMax = 65.0f;
  public int DamageRadius = 1;
  public float BulletScale = 1f;
  public float TargetScale = 1f;

  public IShoot GetHandler() { return new SingleShot(this); }
  public string Name { get { return IdentificationName; } }
}
