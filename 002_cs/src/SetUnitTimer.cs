/*
 * Keeps a named entry in the first unit's Timers dictionary. The first update adds it with
 * TimerDefaultValue, and later updates put it back to that default once it passes Treshold. The
 * node itself never changes the value between those writes.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class SetUnitTimer : BehaviorNode {
    public string TimerName;
    public float TimerDefaultValue;
    public bool Crescent;
    public float Treshold;

    void Start() {
    }

    public override Vector2 EditorSize {
        get {
            return new Vector2(310, 90);
        }
    }

    protected override NodeState UpdateInternal(float dt) {
        var squad = CurrentOwner as Squad;
        var unit = squad.FirstUnit as Van;
        if (unit.Timers.ContainsKey(TimerName)) {
            UpdateTimer(unit);
        }
        else {
            unit.Timers.Add(TimerName, TimerDefaultValue);
        }
        return NodeState.Success;
    }

    void UpdateTimer(Van unit) {
        var value = 0f;
        if (!unit.Timers.TryGetValue(TimerName, out value)) {
            return;
        }
        // Crescent means the value is treated as counting up: with default 0 and Treshold 5, a
        // value of 5.2 is put back to 0. Otherwise a value below Treshold is put back.
        if (Crescent) {
            if (value > Treshold) {
                unit.Timers[TimerName] = TimerDefaultValue;
            }
        }
        else {
            if (value < Treshold) {
                unit.Timers[TimerName] = TimerDefaultValue;
            }
        }
    }

    protected override BehaviorNode CopyInternal() {
        return new SetUnitTimer()
        {
            Crescent = Crescent,
            Treshold = Treshold,
            TimerName = TimerName,
            TimerDefaultValue = TimerDefaultValue
        };
    }
}
