using System;
using System.Xml.Serialization;
using UnityEngine;

////////////////////////////////////
/// This file contains the conditions and actions available for AI of Units.

/// <summary>
/// Wait until every unit of the squad is in a certain state
/// </summary>
[Serializable]
[CategorizeClass("Common")]
public class WaitAllUnitInState : BehaviorNode
{
    public string StateToWait;

    bool m_initialized = false;

    public WaitAllUnitInState() { }
    public WaitAllUnitInState(string stateToWait)
    {
        StateToWait = stateToWait;
    }

    
	[XmlIgnore]
    public override Color Color { get { return Color.yellow; } }

    /// <summary>
    /// The owner must be a Squad; any other owner gives null and throws.
    /// </summary>
    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = BehaviorNode.CurrentOwner as Squad;

        // An empty squad succeeds at once.
        foreach (Unit t in squad.Units)
        {
            if (!t.GetCurrentState().Equals(StateToWait))
            {
                return NodeState.Running;
            }
        }
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new WaitAllUnitInState(StateToWait);
    }
}
