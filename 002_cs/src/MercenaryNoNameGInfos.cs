/*
 * Inspector settings for NoNameG's death aura: attack-speed rate and duration.
 */
using System;
using UnityEngine;

[Serializable]
public class MercenaryNoNameGInfos : MercenaryBehaviourInfos
{
    [Header("攻速增加比率")]
    public float ratePercent;

    [Header("buff时间")]
    public float buffTime;
}
