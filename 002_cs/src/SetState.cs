/*
 * Sets the first unit's state name only after this node has been updated more than Count times and
 * more than Delay seconds have built up. Until then each update reports Fail.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class SetState : BehaviorNode {
    public int Count;
    public float Delay;
    public string StateName;

    private int m_count;
    private float m_delay;

    public override Vector2 EditorSize {
        get {
            return new Vector2(310, 90);
        }
    }
    public override Color Color {
        get {
            return Color.green;
        }
    }

    protected override NodeState UpdateInternal(float dt) {
        var squad = CurrentOwner as Squad;
        var unit = squad.FirstUnit;
        m_delay += dt;
        m_count++;
        // Both limits must be passed: Count 2 and Delay 0.5 need at least a third call with over
        // 0.5 s summed. The counters restart only here, since Reset leaves them as they are.
        if (m_count > Count && m_delay > Delay) {
            m_count = 0;
            m_delay = 0;
            unit.State = StateName;
            return NodeState.Success;
        }
        return NodeState.Fail;
    }

    public override void Reset() {
    }

    protected override BehaviorNode CopyInternal() {
        return new SetState() {
            StateName = StateName,
            Count = Count,
            Delay = Delay
        };
    }
}
