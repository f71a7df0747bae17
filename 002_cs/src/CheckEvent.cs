/*
 * Behavior-tree condition node that asks the unit events manager whether a named event is running
 * on the owning squad's first unit. It succeeds when that answer equals the Running flag and fails
 * otherwise. It finishes in one update and keeps no state between ticks.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class CheckEvent : BehaviorNode
{
    public string EventName;
    public string ChildName;
    public bool Running;

    public CheckEvent()
    {
    }


    private static Color s_orangeColor = new Color(1f, 0.6f, 0.25f);
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(310, 95);
        }
    }

    public CheckEvent(string eventName, string childName, bool running)
    {
        EventName = eventName;
        ChildName = childName;
        Running = running;
    }

    public override Color Color
    {
        // Blends 30% toward red, so (1, 0.6, 0.25) becomes about (1, 0.42, 0.175), a redder orange
        // than PlayEvent's.
        get { return Color.Lerp(s_orangeColor, Color.red, 0.3f); }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = CurrentOwner as Squad;
        Unit unit = squad.FirstUnit;
        // Setting Running to false turns this into a "not running" test: Success while the event
        // is idle, Fail while it plays.
        if (UnitEventsManager.Instance.CheckRunningEvent(EventName, unit.GameObject, ChildName) == Running)
        {
            return NodeState.Success;
        }
        return NodeState.Fail;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new CheckEvent(EventName, ChildName, Running);
    }
}
