/*
 * Behavior-tree condition that reads a named timer from the squad's first unit, seen as a Van, and
 * compares it with TimerTestValue. With Over set it succeeds when the timer is strictly above the
 * test value, and otherwise when it is strictly below; equal values fail. A timer the unit doesn't
 * have counts as Success, both here and in Check.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class GetUnitTimer : BehaviorNode
{

    public string TimerName;
    public float TimerTestValue;
    public bool Over;

    public GetUnitTimer()
    {

    }

    void Start()
    {
    }
    public override Vector2 EditorSize { get { return new Vector2(310, 90); } }

    protected override NodeState UpdateInternal(float dt)
    {

        Squad squad = CurrentOwner as Squad;
        Van vanCenter = squad.FirstUnit as Van;
        if (vanCenter.Timers.ContainsKey(TimerName))
        {
            return Check(vanCenter);
        }
        return NodeState.Success;
    }

    NodeState Check(Van unit)
    {
        float timerValue = 0;
        if (unit.Timers.TryGetValue(TimerName, out timerValue))
        {
            if (Over)
            {
                // With TimerTestValue 5, a timer of 6 succeeds, while 5 or 4 fails.
                if (timerValue > TimerTestValue)
                {
                    return NodeState.Success;
                }
            }
            else
            {
                if (timerValue < TimerTestValue)
                {
                    return NodeState.Success;
                }
            }
            return NodeState.Fail;
        }
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new GetUnitTimer();

        copy.Over = Over;
        copy.TimerTestValue = TimerTestValue;
        copy.TimerName = TimerName;

        return copy;
    }
}
