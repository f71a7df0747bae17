/*
 * Combines the same move as SquadTankMoveToTarget with periodic cannon fire. The first update
 * chooses and orders the move and starts the run sound. Every later update fires a volley whenever
 * Delay has built up, then runs the same time-based speed curve, and succeeds when the squad stops
 * moving. Shooting is updated before moving, so the update that ends the move can still fire.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class TankMoveAndShoot : BehaviorNode {
    public float DistanceContinueMove;
    public float Speed;
    public float TimeAccelerating;
    public float TimeDecelerating;
    public int CannonCount;
    public float Delay;
    public string EventName;
    public string CutRef;
    public float BulletSpeedMin = 50f;
    public float DamageRadius = 2f;
    public float Distance;
    public Vector3 Offset;

    private Squad m_squad;
    private RotoTank m_unit;
    private float m_shootingTimer;

    private float m_timer;
    private float m_speed;
    private float m_deceleratingTime;
    private bool m_soundLoopLaunched = false;
    private bool m_isInitialized;
    private Vector3 m_destination;
    private string m_moveSoundName;

    public override Vector2 EditorSize {
        get {
            return new Vector2(310f, 280f);
        }
    }
    public override Color Color {
        get {
            return Color.Lerp(Color.black, Color.red, 0.5f);
        }
    }
    protected override NodeState UpdateInternal(float dt) {
        if (!m_isInitialized) {
            Initialise();
            // Both loops go into the unit's looping list once each. The shoot loop is only played
            // later, when the first volley fires.
            if (!m_unit.LoopingSounds.Contains("Fight_Veh_Rototank_RotoShoot_Lp")) {
                m_unit.LoopingSounds.Add("Fight_Veh_Rototank_RotoShoot_Lp");
            }
            if (!m_unit.LoopingSounds.Contains(m_moveSoundName)) {
                m_unit.LoopingSounds.Add(m_moveSoundName);
            }
            // This name is built the same way as m_moveSoundName.
            AudioController.Play("Fol_Veh_Rototank0" + m_unit.PartsContainer.GetPart<PartGenericUnit>().Level + "_Run_Lp");
            return NodeState.Running;
        }

        UpdateShoot(dt);
        return UpdateMove(dt);
    }

    private void UpdateShoot(float delta) {
        m_shootingTimer += delta;
        if (m_shootingTimer > Delay) {
            // m_soundLoopLaunched keeps the shoot loop from being started again on each volley.
            // Reset clears it so the next run starts it anew.
            if (!m_soundLoopLaunched) {
                m_soundLoopLaunched = true;
                AudioController.Play("Fight_Veh_Rototank_RotoShoot_Lp");
            }
            for (int i = 1; i < CannonCount + 1; i++) {
                // Cannon numbers are padded to two digits: CutRef "C" gives "C03" for 3 and "C12"
                // for 12.
                string cutRef = CutRef + (i >= 10 ? string.Empty : "0") + i;
                // Each cannon gets a new ThrowBullet node, ticked once, aimed along the unit's
                // current move direction and with its own sound turned off.
                var throwBullet = new ThrowBullet(BulletSpeedMin, m_unit, 0, Distance, Offset, cutRef, (m_unit.Destination - m_unit.Position).normalized, false);
                throwBullet.Update(delta);
            }
            // After all cannons fire, the shoot manager checks explosive shot paths from the unit
            // position in a coroutine. The timer then restarts from zero, so any time past Delay
            // is dropped.
            CorePlayManager.CoroutineMgr.RunCoroutine(CorePlayManager.Instance.ShootMgr.CheckExplosiveShootPath(m_unit.Position));
            m_shootingTimer = 0.0f;
        }
    }

    private NodeState UpdateMove(float delta) {
        m_timer += delta;
        // Same curve as the move-only node: ramp up over TimeAccelerating, hold full Speed, then
        // drop to 80 percent over TimeDecelerating, starting at the time worked out in Initialise.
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

        // Both loops are stopped here by name, since the move and the shooting end on the same
        // update.
        if (m_squad.CurrentlyMoving == 0) {
            AudioController.Stop("Fight_Veh_Rototank_RotoShoot_Lp");
            AudioController.Stop("Fol_Veh_Rototank0" + m_unit.PartsContainer.GetPart<PartGenericUnit>().Level + "_Run_Lp");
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
        // This is the time to arrive at full Speed minus TimeDecelerating: 40 units at Speed 8
        // with 1 s of braking gives 4 s.
        m_deceleratingTime = toTarget.magnitude / Speed - TimeDecelerating;

        m_destination += toTarget.normalized * DistanceContinueMove;

        // This is the distance from the unit, compared below with a distance also measured from
        // the unit.
        var originalLength = (m_destination - m_unit.Position).magnitude;

        var ray = new Ray(m_unit.Position, toTarget);
        // Same camera-bound clamp as the move-only node. Only the closest Camera-layer hit whose
        // CameraCollider faces along the hit normal can pull the destination back, to the hit
        // distance plus 1.2 times the orthographic size.
        var hits = Physics.SphereCastAll(ray, 0.2f, toTarget.magnitude, 1 << LayerMask.NameToLayer("Camera"));

        if (hits.Length > 0) {
            var hit = UI.GetClosestHit(hits);
            var cc = hit.transform.GetComponent<CameraCollider>();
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
        m_soundLoopLaunched = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new TankMoveAndShoot() {
            DistanceContinueMove = DistanceContinueMove,
            Speed = Speed,
            TimeAccelerating = TimeAccelerating,
            TimeDecelerating = TimeDecelerating,
            CannonCount = CannonCount,
            Delay = Delay,
            EventName = EventName,
            CutRef = CutRef,
            BulletSpeedMin = BulletSpeedMin,
            DamageRadius = DamageRadius,
            Distance = Distance,
            Offset = Offset
        };
    }
}
