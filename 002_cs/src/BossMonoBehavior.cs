/*
 * Inspector-set tuning values and scene references for a boss tank. CreateUnit returns a new Boss,
 * which fetches this component with GetComponent and reads these fields.
 */
using UnityEngine;

public class BossMonoBehavior : UnitMonoBehaviour
{
    public int ShootAreaDamage;
    public int ShootDamage;

    public float ShootRange;
    public float ShootRate;

    /// <summary>
    /// Hidden from the inspector; Boss uses SpeedSlow as the lower bound on its final-waypoint
    /// approach speed and TankLevel to build audio event names.
    /// </summary>
    [HideInInspector]
    public float Speed = 100;
    [HideInInspector]
    public float SpeedSlow = 50;
    [HideInInspector]
    public int TankLevel = 1;

    /// <summary>
    /// Degrees per second, shared by hull turning and turret straightening in Boss.
    /// </summary>
    public float RotationSpeed = 300;
   
    public float HeightShoot = 1.1f;

    public GameObject Turret;
    public GameObject Turret_Tube;
    public GameObject TankModel;
    public GameObject Tracks;

    public Transform Smoke1Offset;
    public Transform Smoke2Offset;
    public Transform CanonPosition;

    public float TankMoveRotation = 30;
    public string TextureDamage1;
    public string TextureDamage2;
    public string TextureDamage3;
    public Texture TextureDamageMask1;
    public Texture TextureDamageMask2;
    public Texture TextureDamageMask3;
    public Vector3 TankLoadOffset;
    public float TankLoadScale = 1.0f;
    public float CylinderSize = 4.0f;

    protected override Unit CreateUnit()
    {
        return new Boss();
    }
}
