/*
 * Inspector-serializable tuning data for bullet kinds: a base class with lifetime, explode flag,
 * speed and display size, and subclasses that add an area radius, a sector or angle spread with
 * density, a rectangle extent, a damage interval or an orbit radius.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletParameter
{

    [Header("子弹飞行时间，为0时则自动计算时间")]
    public float lifeTime = 0f;
    [Header("是否有子弹爆炸效果")]
    public bool hasExplodeEffect = false;
    [Header("子弹速度")]
    public float speed = 30;
    [Header("子弹显示大小")]
    public float size = 0.5f;

}


[Serializable]
public class AOEBulletParameter : BulletParameter
{
    [Header("伤害范围半径")]
    public float radius = 2;
}

[Serializable]
public class SectorBulletParameter : AOEBulletParameter
{
    [Header("扇形角度")]
    [Range(10f, 360f)]
    public float angle = 120f;
    [Header("子弹密度")]
    [Range(1, 36)]
    public int density = 13;


}

[Serializable]
public class AngleBulletParameter : AOEBulletParameter
{
    [Header("夹角角度")]
    [Range(10f, 360f)]
    public float angle = 30f;

}

[Serializable]
public class RectBulletParameter : BulletParameter
{
    [Header("范围宽度")]
    public float rectX = 1;
    [Header("范围长度")]
    public float rectY = 120;
}

[Serializable]
public class StormBulletParameter : AOEBulletParameter
{
    [Header("造成伤害时间间隔")]
    public float damageInterval = 1f;
}

[Serializable]
public class SurroundBulletParameter : AOEBulletParameter
{
    [Header("子弹环绕范围")]
    public float roundRadius = 10f;
}
