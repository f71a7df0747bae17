/*
 * Tuning values, serialized for the inspector, for a mercenary's ground detection range and hover
 * height.
 */
using System;
using UnityEngine;


using Framework;

[System.Serializable]
public class MercenaryAntiGeyserInfos : MercenaryBehaviourInfos
{
    [Header("AI Design")]
    public float MineDetectionRange = 100;
    public float HeightFromGround = 2;
}
