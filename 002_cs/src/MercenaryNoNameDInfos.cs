/*
 * Sector shot settings for NoNameD: 120 degree angle, density 13, speed 30, lifetime 3 s.
 */
using System;
using UnityEngine;


[Serializable]
public class MercenaryNoNameDInfos : MercenaryBehaviourInfos
{
    [Header("扇形子弹属性")]
    public SectorBulletParameter sectorBullet = new SectorBulletParameter
    {
        speed = 30,lifeTime = 3.0f,size = 0.5f,radius = 2.0f,angle = 120.0f,density = 13
    };
}
