/*
 * Laser shot settings for NoNameH: a 1 by 120 rectangle that lasts 0.3 s.
 */
using System;
using UnityEngine;


[Serializable]

public class MercenaryNoNameHInfos : MercenaryBehaviourInfos
{
    [Header("激光子弹伤害范围")]
    public RectBulletParameter rectBullet = new RectBulletParameter
    {
        lifeTime = 0.3f, rectX = 1.0f, rectY = 120.0f
    };

}
