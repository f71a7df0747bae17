/*
 * Shell settings for NoNameE. Both shots have speed 35 and lifetime 10; the normal radius is 3 and
 * the skill radius 4.
 */
using System;
using UnityEngine;


[Serializable]
public class MercenaryNoNameEInfos : MercenaryBehaviourInfos
{
    [Header("普攻AOE")]
    public AOEBulletParameter aoeNormalBullet = new AOEBulletParameter { speed = 35, lifeTime = 10, radius = 3 };

    [Header("技能AOE")]
    public AOEBulletParameter aoeBigBullet = new AOEBulletParameter { speed = 35, lifeTime = 10, radius = 4f };
}
