/*
 * Squad action node that drives the owning squad's lead Van toward its TargetPoint and turns its
 * heading by at most a per-update cap. Each update aims at the destination from the squad center,
 * then moves Destination to a point ahead along the heading. It also sets or decays the speed and
 * plays VanRunLow and the VanRoulis turn events. A raycast against the Not Walkable layer along
 * the direction of travel stops the Van and its turn events instead of turning it. It reports
 * Success on every update.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadTruckManeuver : BehaviorNode
{
    public float TurnLimitSpeed = 0.1f;
    public float MoveSpeed = 10.0f;
    public float SlowdownFactor = 0.0f;
    public bool IsBlockingAction;

    private Van m_unit;
    private Squad m_squad;

    private bool m_isInitialized;

    private Vector3 m_direction;

    private float m_angleDestination;

    public SquadTruckManeuver() {}

    public override Vector2 EditorSize { get { return new Vector2(310, 120); } }

    protected override NodeState UpdateInternal(float dt)
    {

        // The first update caches the squad and its first unit as a Van; Reset clears the flag so
        // that they are looked up again.
        if (!m_isInitialized)
        {
            DoInitialize();
        }

        var destination = m_unit.TargetPoint;

        // The angle below uses the unit's Destination read after SetDestination, measured from the
        // squad center rather than from the unit's position.
        m_unit.SetDestination(destination);

        m_direction = m_unit.Destination - m_squad.CenterOfMass;

        m_angleDestination = GenericTool.AngleSigned(m_unit.m_direction, m_direction, Vector3.up);

        // The cap in degrees for AngleAxis is dt * 180 * TurnLimitSpeed, so dt 0.02 with 0.1
        // allows 0.36 per update.
        float turnLimiterRadians = dt * Mathf.PI * Mathf.Rad2Deg * TurnLimitSpeed;

        // After the angle is taken, Destination becomes a point 10 units ahead of the squad center
        // along the current heading.
        destination = m_squad.CenterOfMass + m_unit.m_direction * 10;
        m_unit.Destination = destination;

        // With SlowdownFactor 2 and speed 10, the speed reads 8, 6, and so on, then stays at 0;
        // MoveSpeed and VanRunLow are skipped in this mode.
        if (SlowdownFactor > 0)
        {
            m_unit.Speed -= SlowdownFactor;
            m_unit.Speed = Mathf.Max(m_unit.Speed, 0);
        }
        else
        {
            if (MoveSpeed != 0)
            {
                PlayEvent playRun = new PlayEvent("VanRunLow", m_unit.AnimationRootName);
                playRun.Update(dt);
            }
            m_unit.Speed = MoveSpeed;
        }

        // A negative MoveSpeed casts the 4.5-unit ray backwards; zero casts forward because
        // Mathf.Sign(0) is 1.
        if (ThrowRay(m_squad.CenterOfMass, m_unit.m_direction * Mathf.Sign(MoveSpeed)))
        {
            m_unit.Speed = 0;
            StopEvent(dt);
        }
        else
        {
            // The heading turns by the whole angle when it fits within the cap, otherwise by the
            // cap with the angle's sign; a ray hit skips turning altogether.
            if (Mathf.Abs(m_angleDestination) > turnLimiterRadians)
            {
                float rotationAngle = turnLimiterRadians * Mathf.Sign(m_angleDestination);
                m_unit.m_direction = Quaternion.AngleAxis(rotationAngle, Vector3.up)*m_unit.m_direction;
            }
            else
            {
                float rotationAngle = m_angleDestination;
                m_unit.m_direction = Quaternion.AngleAxis(rotationAngle, Vector3.up) * m_unit.m_direction;
            }

            if (TurnLimitSpeed > 0)
            {
                PlayTurnEvent(Mathf.Sign(m_angleDestination), dt);
            }

            // A Van with zero speed still turns, but its VanRoulis events are stopped right after
            // being played.
            if (MoveSpeed == 0)
            {
                StopEvent(dt);
            }
        }
        return NodeState.Success;
    }

    private void AddOutable(Vector3 currentDirection)
    {
        AddOutObject(m_unit.GameObject.transform);
        AddOutObject(Mathf.Sign(LockStep.LSRandom.value - 0.5f));
    }

    private void StopEvent(float dt)
    {
        StopEvent stopTauEvent = new StopEvent("VanRoulisLeft", m_unit.AnimationRootName);
        if (stopTauEvent != null)
            stopTauEvent.Update(dt);
        StopEvent stopRendEvent = new StopEvent("VanRoulisRight", m_unit.AnimationRootName);
        if (stopRendEvent != null)
            stopRendEvent.Update(dt);
    }

    private void PlayTurnEvent(float f, float dt)
    {
        PlayEvent turnEvent = null;
        // A negative sign plays VanRoulisLeft; a positive or zero sign plays VanRoulisRight, since
        // Mathf.Sign(0) is 1.
        if (f < 0)
        {
            turnEvent = new PlayEvent("VanRoulisLeft", m_unit.AnimationRootName);
         
        }
        else
        {
            turnEvent = new PlayEvent("VanRoulisRight", m_unit.AnimationRootName);
        }

        if (turnEvent != null)
            turnEvent.Update(dt);
    }

    bool ThrowRay(Vector3 position, Vector3 direction)
    {
        Vector3 directionTemp = direction;
        directionTemp.Normalize();

        RaycastHit rayCastHit;

        float distance = 4.5f;

        Ray ray = new Ray(position, directionTemp);

        Debug.DrawRay(ray.origin, distance * ray.direction, Color.green, 10.0f);

        if (Physics.Raycast(ray, out rayCastHit, distance, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            
            return true;
        }

        return false;
    }

    private void DoInitialize()
    {
        m_squad = (BehaviorNode.CurrentOwner as Squad);
        m_unit = m_squad.FirstUnit as Van;

        m_direction = m_unit.TargetPoint;

        m_isInitialized = true;
    }

    public override void Reset()
    {
        m_isInitialized = false;
    }

    /// <summary>
    /// The tunables and IsBlockingAction are copied; the copy looks up its squad and unit again on
    /// its first update.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        var node = new SquadTruckManeuver { IsBlockingAction = this.IsBlockingAction};
        node.MoveSpeed = this.MoveSpeed;
        node.TurnLimitSpeed = this.TurnLimitSpeed;
        node.SlowdownFactor = this.SlowdownFactor;
        return node;
    }
}
