/*
 * Throttled energy check. It adds up dt, and once the total passes CheckTime it resets the timer
 * and succeeds if AIEnergy reaches EnergyValue. All other ticks fail, and so does a check tick
 * where energy falls short.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class CheckAISelection : BehaviorNode
{   
    public float CheckTime;

    public int EnergyValue;
    /// <summary>
    /// Per-instance timer. Reset leaves it alone, and copies start at 0.
    /// </summary>
    private float m_timer;

    public CheckAISelection()
    {
        m_timer = 0;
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
        m_timer += dt;
        // Strictly greater: with CheckTime 1 and dt 0.25, the fourth tick (1.0) does not check and
        // the fifth (1.25) does. The reset to 0 discards the overshoot.
        if (m_timer > CheckTime)
        {
            m_timer = 0;
            var validater = CurrentOwner as AIValidater;

            if (validater.AIEnergy >= EnergyValue)
            {
                return NodeState.Success;
            }
        }
        return NodeState.Fail;
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new CheckAISelection();
        copy.CheckTime = CheckTime;
        copy.EnergyValue = EnergyValue;
        return copy;
    }
}
