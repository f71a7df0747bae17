/*
 * Shell settings for NoNameB. The normal and skill shots share speed 35 and lifetime 10; the skill
 * shell has the wider 2.5 radius.
 */
using System;
using UnityEngine;


[Serializable]
public class MercenaryNoNameBInfos : MercenaryBehaviourInfos
{
    [Header("普攻AOE")]
    public AOEBulletParameter aoeNormalBullet = new AOEBulletParameter { speed = 35, lifeTime = 10, radius = 2 };

    [Header("技能AOE")] 
    public AOEBulletParameter aoeBigBullet = new AOEBulletParameter{speed = 35, lifeTime = 10, radius = 2.5f};
}
