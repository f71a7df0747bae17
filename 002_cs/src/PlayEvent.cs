/*
 * Action node that fires a named event, passing ChildName, through the unit events manager on the
 * owning squad's first unit. It then hands the call's result to that unit's StartEventFeedback. It
 * succeeds on the same tick and keeps no state, so each visit fires the event again.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class PlayEvent : BehaviorNode
{
    public string EventName;
    public string ChildName;

    public PlayEvent()
    {
    }

    private static Color s_orangeColor = new Color(1f, 0.6f, 0.25f);
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(310, 65);
        }
    }

    public PlayEvent(string eventName, string childName)
    {
        EventName = eventName;
        ChildName = childName;
    }

    public override Color Color
    {
        // The plain orange sets this node apart from CheckEvent's red-shifted blend.
        get { return s_orangeColor; }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = CurrentOwner as Squad;
        Unit unit = squad.FirstUnit;
        unit.StartEventFeedback(UnitEventsManager.Instance.CallEvent(EventName, unit.GameObject, ChildName, unit));

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new PlayEvent(EventName, ChildName);
    }
}
