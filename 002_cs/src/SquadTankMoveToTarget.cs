/*
 * Moves the squad toward its target squad's first unit along a tank speed curve. The first update
 * picks a destination past the target, cut short by camera bounds, orders the squad to move,
 * starts the looping run sound and returns Running. Later updates set the unit's speed from
 * elapsed time and succeed once the squad reports no unit moving.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadTankMoveToTarget : BehaviorNode {
    public float DistanceContinueMove;
    public float Speed;
    public float TimeAccelerating;
    public float TimeDecelerating;

    private Squad m_squad;
    private RotoTank m_unit;
    private float m_timer;
    private float m_speed;
    private float m_deceleratingTime;
    private string m_moveSoundName;
    private bool m_isInitialized;
    private Vector3 m_destination;

    public override Vector2 EditorSize {
        get {
            return new Vector2(240, 100);
        }
    }
    public override Color Color {
        get {
            return Color.red;
        }
    }
    protected override NodeState UpdateInternal(float dt) {
        if (!m_isInitialized) {
            Initialise();
            // The sound name is added to the unit's looping list only once, so repeated runs do
            // not add duplicates.
            if (!m_unit.LoopingSounds.Contains(m_moveSoundName)) {
                m_unit.LoopingSounds.Add(m_moveSoundName);
            }
            AudioController.Play(m_moveSoundName);
            return NodeState.Running;
        }

        m_timer += dt;
        // Example with distance 30, Speed 10, TimeAccelerating 0.5 and TimeDecelerating 1:
        // deceleration starts at 30/10 - 1 = 2 s. Speed ramps from 0 to 10 over 0.5 s, stays at 10
        // until 2 s, then falls to 8 by 3 s and stays there because Lerp clamps. The acceleration
        // test comes first, so it wins if deceleration would start earlier.
        if (m_timer < TimeAccelerating) {
            m_speed = Mathf.Lerp(0, Speed, m_timer / TimeAccelerating);
        }
        else if (m_timer > m_deceleratingTime) {
            m_speed = Mathf.Lerp(Speed, Speed * 0.8f, (m_timer - m_deceleratingTime) / TimeDecelerating);
        }
        else {
            m_speed = Speed;
        }

        m_unit.Speed = m_speed;

        if (m_squad.CurrentlyMoving == 0) {
            AudioController.Stop(m_moveSoundName);
            return NodeState.Success;
        }
        return NodeState.Running;
    }

    private void Initialise() {
        m_squad = CurrentOwner as Squad;
        m_unit = m_squad.FirstUnit as RotoTank;
        m_moveSoundName = "Fol_Veh_Rototank0" + m_unit.PartsContainer.GetPart<PartGenericUnit>().Level + "_Run_Lp";

        m_destination = m_squad.TargetSquad.FirstUnit.Position;

        var toTarget = m_destination - m_unit.Position;
        m_deceleratingTime = toTarget.magnitude / Speed - TimeDecelerating;

        m_destination += toTarget.normalized * DistanceContinueMove;

        // This is the distance from the unit to the extended destination, and it is compared below
        // with a distance measured from the unit.
        var originalLength = (m_destination - m_unit.Position).magnitude;

        var ray = new Ray(m_unit.Position, toTarget);
        // The sphere cast, radius 0.2, spans only the unit-to-target distance, not the extension,
        // and hits only the Camera layer.
        var hits = Physics.SphereCastAll(ray, 0.2f, toTarget.magnitude, 1 << LayerMask.NameToLayer("Camera"));

        if (hits.Length > 0) {
            var hit = UI.GetClosestHit(hits);
            var cc = hit.transform.GetComponent<CameraCollider>();
            // Only a CameraCollider whose NormalDirection points the same way as the hit normal
            // limits the move. Example: a hit 12 units away with orthographic size 5 gives a limit
            // of 12 + 6 = 18, so an extended length of 35 is cut to 18 along the same direction.
            if (cc != null && Vector3.Dot(cc.NormalDirection, hit.normal) > 0) {
                var point = hit.point;
                var magnitude = (point - m_unit.Position).magnitude + Camera.main.orthographicSize * 1.2f;
                if (originalLength > magnitude) {
                    m_destination = m_unit.Position + toTarget.normalized * magnitude;
                }
                Debug.DrawRay(m_destination, Vector3.up, Color.green, 5f);
            }
        }

        SoldiersManager.Instance.MoveSquadLastFormation(m_squad, m_destination);

        m_isInitialized = true;
    }

    public override void Reset() {
        m_isInitialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadTankMoveToTarget() {
            DistanceContinueMove = DistanceContinueMove,
            Speed = Speed,
            TimeAccelerating = TimeAccelerating,
            TimeDecelerating = TimeDecelerating
        };
    }
}
