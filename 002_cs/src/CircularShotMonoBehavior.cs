/*
 * Inspector settings for the spiral volley. GetHandler builds a new CircularShot on each call, so
 * every handler keeps its own volley state while reading these values.
 */
using UnityEngine;

public class CircularShotMonoBehavior : MonoBehaviour, IShootBehavior
{
  public string IdentificationName;
  public float SpiralDistance;
  public float TankLoadScale = 1f;
  public float BulletSpeedMax = 100.0f;
  public int DamageRadius = 6;
  public float BulletScale = 1f;
  public float TargetScale = 1f;
  public float BulletCount = 8;
  public float AngleBetweenBullet = 10;
  public IShoot GetHandler() { return new CircularShot(this); }
  public string Name { get { return IdentificationName; } }
}
