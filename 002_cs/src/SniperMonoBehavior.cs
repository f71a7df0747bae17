/*
 * Inspector component holding sniper tuning values and visual references, and creating a Sniper
 * unit for its game object.
 */
using UnityEngine;

class SniperMonoBehavior : UnitMonoBehaviour
{
    [Header("射击频率")]
    public float ShootFrequency = 2;
    [Header("锁定后前摇时间")]
    public float ShootSafeTime = 0.5f;
    [Header("激光数量")]
    public int LaserCount = 1;
    [Header("攻击后摇时间")]
    public float ReloadTimer = 0.5f;
    [Header("瞄准速度")]
    public float AimSpeed = 0.25f;
    [Header("瞄准线的惯性")]
    public int Inertie = 20;
    [Header("狙击伤害范围")]
    public float LaserDamageRange = 3;
    [Header("Object References")]

    public string TextureName = "Bunker_0001_";    

    public exSprite Visual;

    protected override Unit CreateUnit()
    {
        return new Sniper();
    }
}
