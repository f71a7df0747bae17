/*
 * Holds inspector settings for a turret: its parts, cork and particles, plus warning-circle speed,
 * rotation speed, bullet speed and area, and the values handed to TurretDead on death. CreateUnit
 * pairs this component with a Turret logic unit.
 */
using UnityEngine;

public class TurretMonoBehavior : UnitMonoBehaviour
{
	[Header("其他")]
    public Material TurretVectorLineMaterial;
    public Transform Cog, Cog2;
    public GameObject Base;
    public GameObject Turret;
    public GameObject Canon;
    public GameObject Cork;
    public ParticleSystem boomParticle;
    public ParticleSystem tankBoomParticle;

    [Header("警示圈移动速度")]
    public float WarningSpeed = 15;
    [Header("旋转速度")]
    public float MaxRotationSpeed = 2;
    [Header("瞄准时间")]
    public float AimingTime = 1.5f;
    [Header("炮弹飞行速度")]
    public float BulletSpeed = 1000;
    [Header("炮弹伤害范围")]
    public float BulletArea = 7;
    [Header("加农炮炮弹弹射属性")]
    [Header("炮弹弹射伤害")]
    public float DeadDamage = 1000;
    [Header("炮弹弹射伤害范围")]
    public int AreaDamage = 3;
    [Header("炮弹弹射伤害持续时间")]
    public float LifeTime = 1f;
    [Header("炮弹弹射伤害间隔时间")]
    public float IntervalTime = 0.2f;

    protected override Unit CreateUnit()
    {
        return new Turret();
    }
}
