/*
 * Condition node that succeeds when the owning AIValidater's AIEnergy is at least EnergyValue and
 * fails otherwise. It keeps no state, so each tick gives a fresh answer.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class CheckAIEnergyValue : BehaviorNode
{
    /// <summary>
    /// Threshold compared with &gt;=, so energy equal to it passes. It defaults to 0, which any
    /// non-negative energy meets.
    /// </summary>
    public int EnergyValue;

    public CheckAIEnergyValue(int energyValue)
    {
        this.EnergyValue = energyValue;
    }

    public CheckAIEnergyValue()
    {
        ;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 60f);
        }
    }
    protected override NodeState UpdateInternal(float dt)
    {
        var validater = CurrentOwner as AIValidater;

        if (validater.AIEnergy >= EnergyValue)
        {
            return NodeState.Success;
        }
        else
        {
            return NodeState.Fail;
        }
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new CheckAIEnergyValue(EnergyValue);
    }
}
