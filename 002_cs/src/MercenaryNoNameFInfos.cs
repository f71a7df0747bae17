/*
 * Inspector settings for NoNameF's shield buff: shield health and duration.
 */
using System;
using UnityEngine;

[Serializable]
public class MercenaryNoNameFInfos : MercenaryBehaviourInfos
{

    [Header("护盾血量")]
    public float shieldHp ;

    [Header("Buff时间")]
    public float buffTime;
}
