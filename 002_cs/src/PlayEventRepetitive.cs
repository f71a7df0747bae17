/*
 * Action node that calls EventName on every child named ChildNameCut plus an index taken from the
 * first RotoTank's RepetitiveIndexes. It then calls EventNameNotSelected on the children from
 * RepetitiveIndexesNotSelected and succeeds at once.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class PlayEventRepetitive : BehaviorNode
{
    public string EventName;
    public string EventNameNotSelected;
    public string ChildNameCut;
    

    public PlayEventRepetitive()
    {
    }

    private static Color s_orangeColor = new Color(0.6f, 0.6f, 0.25f);
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(310, 90);
        }
    }

    public override Color Color
    {
        get { return s_orangeColor; }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = CurrentOwner as Squad;
        RotoTank unit = squad.FirstUnit as RotoTank;

        // A null or empty event name skips its loop, so either group can be left without an event.
        if (!String.IsNullOrEmpty(EventName))
        {
            foreach (var index in unit.RepetitiveIndexes)
            {
                // Child names are built by concatenation, so a ChildNameCut of "Barrel" with an
                // index of 3 targets "Barrel3".
                UnitEventsManager.Instance.CallEvent(EventName, unit.GameObject, ChildNameCut + index, unit);
            }
        }

        if (!String.IsNullOrEmpty(EventNameNotSelected))
        {
            foreach (var index in unit.RepetitiveIndexesNotSelected)
            {
                // Both loops use the same name prefix; only the event and the index list differ.
                UnitEventsManager.Instance.CallEvent(EventNameNotSelected, unit.GameObject, ChildNameCut + index, unit);
            }
        }
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        PlayEventRepetitive copy = new PlayEventRepetitive();
        copy.EventName = EventName;
        copy.EventNameNotSelected = EventNameNotSelected;
        copy.ChildNameCut = ChildNameCut;
        return copy;
    }
}
