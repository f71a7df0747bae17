/*
 * Performs no action of its own. When non-blocking it succeeds on every update; when blocking it
 * reports Running on every update and never finishes by itself. Initialize only sets the flag that
 * Reset clears.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class SpawnShoot : BehaviorNode {
    public string SpecialActionName;
    public bool IsBlockingAction;

    private bool m_initialized = false;

    protected override NodeState UpdateInternal(float dt) {
        if (!m_initialized) {
            Initialize();
        }

        if (!IsBlockingAction) {
            return NodeState.Success;
        }
        return NodeState.Running;
    }

    public override void Initialize() {
        m_initialized = true;
    }

    public override void Reset() {
        m_initialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SpawnShoot() {
            SpecialActionName = SpecialActionName,
            IsBlockingAction = IsBlockingAction
        };
    }
}
