/*
 * Inspector settings for the ninja bomb: blast radius, damage, cooldown in seconds and loading
 * delay.
 */
using System;
using UnityEngine;

[Serializable]
public class MercenaryNinjaInfos : MercenaryBehaviourInfos
{

    [Header("AI Design")]
    public float AOERange = 4f;
    public int BombDamage = 11;
    public float BombCoolDown = 4f;
    public float LoadingBombTimer = 0.2f;
}
