/*
 * Tuning type that adds no fields to MercenaryBehaviourInfos.
 */
using UnityEngine;

[System.Serializable]
public class MercenaryMedalsCollectorInfos : MercenaryBehaviourInfos
{
}
