/*
 * Stops a named event on the squad's first unit through the unit events manager, passing the child
 * name along. It then gives the returned event to the unit's stop feedback and succeeds in one
 * update.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/Generic")]
public class StopEvent : BehaviorNode {
    public string EventName;
    public string ChildName;

    public override Vector2 EditorSize {
        get {
            return new Vector2(310, 65);
        }
    }
    public override Color Color
    {
        get {
            // The node colour is the orange defined below, moved 30 percent toward black.
            return Color.Lerp(s_orangeColor, Color.black, 0.3f);
        }
    }

    public StopEvent() {
    }

    public StopEvent(string eventName, string childName) {
        this.EventName = eventName;
        this.ChildName = childName;
    }

    static readonly Color s_orangeColor = new Color(1.0f, 0.6f, 0.25f);

    protected override NodeState UpdateInternal(float dt) {
        var squad = CurrentOwner as Squad;
        var unit = squad.FirstUnit;

        var eEvent = UnitEventsManager.Instance.CallStopEvent(EventName, unit.GameObject, ChildName);
        unit.StopEventFeedback(eEvent);

        return NodeState.Success;
    }

    public override void Reset() {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new StopEvent(EventName, ChildName);
    }
}
