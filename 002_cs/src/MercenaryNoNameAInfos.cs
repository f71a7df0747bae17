/*
 * Inspector settings for the NoNameA mercenary, adding a summon count.
 */
using System;
using UnityEngine;


[Serializable]
public class MercenaryNoNameAInfos : MercenaryBehaviourInfos
{
   [Header("额外召唤数量")]
    public int  skillTreeOneSumNum;

}
