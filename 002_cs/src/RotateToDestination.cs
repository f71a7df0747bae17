/*
 * Works out a heading toward the first unit's wanted destination once. When blocking, it holds the
 * tree in Running until a named child transform's local yaw is within AnglePrecision degrees of
 * that heading. When not blocking, it succeeds at once. Reset clears the flag, so the heading is
 * worked out again on the next update.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class RotateToDestination : BehaviorNode {
    public string ChildrenName;
    public float Offset;
    public bool IsBlockingAction;
    public float AnglePrecision = 10f;

    private GenericUnit m_gUnit;
    private Transform m_transformToRotate;
    private float m_angleDestination;
    private bool m_initialized = false;

    public override Vector2 EditorSize {
        get {
            return new Vector2(260, 100);
        }
    }

    protected override NodeState UpdateInternal(float dt) {
        if (!m_initialized) {
            Initialize();
        }

        if (!IsBlockingAction || Mathf.Abs(Mathf.DeltaAngle(m_transformToRotate.localRotation.eulerAngles.y, m_angleDestination)) < AnglePrecision) {
            return NodeState.Success;
        }
        return NodeState.Running;
    }

    public override void Initialize() {
        m_initialized = true;

        var squad = CurrentOwner as Squad;
        m_gUnit = squad.FirstUnit as GenericUnit;
        m_transformToRotate = GenericTool.FindInChildren(m_gUnit.GameObject.transform, ChildrenName);

        var direction = m_gUnit.WantedDestination - m_gUnit.Position;
        // Offset is added before the conversion to degrees, so it is in radians. Example:
        // direction (0, 0, 1) gives Atan2 = π/2, or 90 degrees, then (180 - 90) % 360 = 90. C# %
        // keeps the sign, so negative results can occur, and DeltaAngle accepts them.
        m_angleDestination = Mathf.Atan2(direction.z, direction.x) + Offset;
        m_angleDestination *= Mathf.Rad2Deg;
        m_angleDestination = (180 - m_angleDestination) % 360;
    }

    public override void Reset() {
        m_initialized = false;
    }

    protected override BehaviorNode CopyInternal() {
        return new RotateToDestination() {
            ChildrenName = this.ChildrenName,
            IsBlockingAction = this.IsBlockingAction,
            Offset = this.Offset,
            AnglePrecision = this.AnglePrecision
        };
    }
}
