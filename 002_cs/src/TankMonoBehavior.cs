/*
 * Holds a tank prefab's parts and tuning values (cannon point, smoke anchors, speeds, shell
 * settings) that Tank reads, and creates its Tank logic object.
 */
using UnityEngine;

public class TankMonoBehavior : UnitMonoBehaviour
{
	public GameObject Turret;
    public GameObject Turret_Tube;
    public GameObject TankModel;
	public GameObject Tracks;

    public Transform Smoke1Offset;
    public Transform Smoke2Offset;

    public Transform CanonPosition;

    /// <summary>
    /// Appended to prefab and sound names, so 1 loads Feedbacks/TankTurret1.
    /// </summary>
    public int TankLevel = 1;

    public float HeightShoot = 1.1f;

    [Header("炮管伤害")]
    public float DeadDamage = 0f;

    public float TankMoveRotation = 30;

    public float TankLoadScale = 1;

    [Header("坦克移动最后一段距离减速速度")]
    public float SpeedSlow = 50;

    [Header("炮塔/车身旋转速度")]
    public float RotationSpeed = 300;

    [Header("炮弹飞行速度")]
    public float BulletSpeedMax = 65;

    [Header("炮弹伤害范围")]
    public float BulletDamageArea = 7;

    protected override Unit CreateUnit()
	{
		return new Tank();
	}
}
