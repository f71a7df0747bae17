/*
 * Squad action node that steers the owning squad's first unit, a Van, into a sideways drift on
 * each update. On its first update it caches the squad and the unit. Each update builds a target
 * point ahead of the unit and to one side, scaled by a value read from this node's out-objects in
 * the tree. It then turns the heading toward that point by at most a per-update cap, sets the
 * speed, and plays or stops the VanRoulis events. A raycast against the Not Walkable layer halts
 * the van instead of turning it. It reports Success on every update.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadTruckDrift : BehaviorNode, IInableBehavior
{
    public float TurnSpeed = 0.1f;
    public float MoveSpeed = 10.0f;
    public float SlowdownFactor = 0.0f;

    private Van m_unit;
    private Squad m_squad;

    /// <summary>
    /// Set once the squad and unit are cached; Reset clears it so that they are looked up again.
    /// </summary>
    private bool m_isInitialized;

    private Vector3 m_direction;

    private Transform m_transformToRotate;

    private float m_angleDestination;

    public SquadTruckDrift() {}

    public override Vector2 EditorSize { get { return new Vector2(310, 90); } }

    protected override NodeState UpdateInternal(float dt)
    {

        if (!m_isInitialized)
        {
            DoInitialize();
        }

        // The out-objects stored under this node's Guid; element 1 must be a boxed float for the
        // direct unboxing cast below.
        var inputObject = BehaviorTree.CurrentTree.GetOutObject(Guid);

        Vector3 currentDirection = m_unit.m_direction;
        float offsetScale = (float)inputObject[1];
        // The target is 3 units ahead minus 2 units along the heading turned 90 degrees about Y,
        // scaled by offsetScale; a heading of (0,0,1) with offsetScale 1 gives Position +
        // (-2,0,3), and -1 gives Position + (2,0,3).
        m_unit.TargetPoint = m_unit.Position + currentDirection * 3.0f - (Quaternion.Euler(0, 90, 0) * currentDirection) * 2.0f * offsetScale;

        var destination = m_unit.TargetPoint;

        m_unit.SetDestination(destination);

        m_direction = m_unit.Destination - m_squad.CenterOfMass;

        m_angleDestination = GenericTool.AngleSigned(currentDirection, m_direction, Vector3.up);

        // PI * Rad2Deg is 180, so the cap is dt * 180 * TurnSpeed, which AngleAxis takes as
        // degrees; dt 0.02 and TurnSpeed 0.1 allow 0.36 per update.
        float turnLimiterRadians = dt * Mathf.PI * Mathf.Rad2Deg * TurnSpeed;

        // After the angle is taken, Destination is replaced by a point 10 units straight ahead of
        // the squad center along the current heading.
        destination = m_squad.CenterOfMass + currentDirection * 10;
        m_unit.Destination = destination;

        // A positive SlowdownFactor lowers the speed by that amount on each update, clamped at 0,
        // and MoveSpeed is not applied.
        if (SlowdownFactor > 0)
        {
            m_unit.Speed -= SlowdownFactor;
            m_unit.Speed = Mathf.Max(m_unit.Speed, 0);
        }
        else
        {
            m_unit.Speed = MoveSpeed;
        }

        // The 4.5-unit ray follows the heading and is reversed when MoveSpeed is negative;
        // Mathf.Sign(0) is 1, so a MoveSpeed of zero casts forward.
        if (ThrowRay(m_squad.CenterOfMass, currentDirection * Mathf.Sign(MoveSpeed)))
        {
            m_unit.Speed = 0;
            StopEvent stopTauEvent = new StopEvent("VanRoulisLeft", m_unit.AnimationRootName);
   
            stopTauEvent.Update(dt);
            StopEvent stopRendEvent = new StopEvent("VanRoulisRight", m_unit.AnimationRootName);

            stopRendEvent.Update(dt);
        }
        else
        {
            // The heading turns by the whole angle when it fits within the cap, otherwise by the
            // cap in the angle's direction.
            if (Mathf.Abs(m_angleDestination) > turnLimiterRadians)
            {
                float rotationAngle = turnLimiterRadians * Mathf.Sign(m_angleDestination);
                m_unit.m_direction = Quaternion.AngleAxis(rotationAngle, Vector3.up) * m_unit.m_direction;
            }
            else
            {
                float rotationAngle = m_angleDestination;
                m_unit.m_direction = Quaternion.AngleAxis(rotationAngle, Vector3.up) * m_unit.m_direction;
            }

            if (TurnSpeed > 0)
            {
                PlayTurnEvent(Mathf.Sign(m_angleDestination), dt);
            }

        }
        return NodeState.Success;
    }

    bool ThrowRay(Vector3 position, Vector3 direction)
    {
        Vector3 directionTemp = direction;
        directionTemp.Normalize();

        float distance = 4.5f;

        Ray ray = new Ray(position, directionTemp);

        Debug.DrawRay(ray.origin, distance * ray.direction, Color.green, 10.0f);

        RaycastHit rayCastHit;
        if (Physics.Raycast(ray, out rayCastHit, distance, 1 << LayerMask.NameToLayer("Not Walkable")))
        {

            return true;
        }

        return false;
    }

    private void PlayTurnEvent(float f, float dt)
    {
        // f comes from Mathf.Sign, which gives 1 for an angle of 0, so a zero or positive angle
        // plays VanRoulisLeft and a negative one plays VanRoulisRight.
        if (f > 0)
        {
            PlayEvent e = new PlayEvent("VanRoulisLeft", m_unit.AnimationRootName);
            e.Update(dt);
        }
        else
        {
            PlayEvent e = new PlayEvent("VanRoulisRight", m_unit.AnimationRootName);
            e.Update(dt);
        }
    }

    private void DoInitialize()
    {
        m_squad = (BehaviorNode.CurrentOwner as Squad);
        m_unit = m_squad.FirstUnit as Van;

        // Points toward the lead unit of the controlled player's squad, and is set only when that
        // squad and its first unit exist; UpdateInternal recomputes m_direction before reading it.
        if (SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId) != null
            && SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit != null)
            m_direction = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit.Position - m_squad.CenterOfMass;

        m_isInitialized = true;
    }

    public override void Reset()
    {
        m_isInitialized = false;
    }

    /// <summary>
    /// Only the tunables are copied; the copy looks up its squad and unit again on its first
    /// update.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        var node = new SquadTruckDrift();
        node.MoveSpeed = this.MoveSpeed;
        node.TurnSpeed = this.TurnSpeed;
        node.SlowdownFactor = this.SlowdownFactor;
        return node;
    }
}
