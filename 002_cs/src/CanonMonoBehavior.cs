/*
 * Inspector settings for a canon: WarningSpeed is the base turn rate in degrees per second for
 * Cannon_VeerSpeed, ShootSpeed is bullet speed, ShootArea is area damage; CreateUnit makes the
 * Canon.
 */
using UnityEngine;

public class CanonMonoBehavior : UnitMonoBehaviour
{
    public GameObject Visual;
    public GameObject Top;
    public GameObject Canon;
    public GameObject Canon2;
    public GameObject Canon3;
    public Material CanonVectorLineMaterial;
    public int UpgradeLevel = 1;

    [Header("旋转速度")]
    public float WarningSpeed = 50;

    [Header("炮弹滚动速度")]
    public float ShootSpeed = 100;

    [Header("炮弹伤害范围")]
    public float ShootArea = 7;

    [Header("瞄准时间")]
    public float AimingTime = 1;

    protected override Unit CreateUnit()
    {
        return new Canon();
    }
}
