/*
 * Squad action node that moves the owning squad toward its lead Van's TargetPoint and turns the
 * Van's heading toward the resulting destination. Each update sets the speed, asks SoldiersManager
 * to move the squad in its last formation, and turns the heading by at most a per-update cap. It
 * returns Fail while the path is blocked or the turn is unfinished, and Success on the update in
 * which the remaining angle fits within the cap.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadTruckFollowRotate : BehaviorNode
{
	public float TurnLimitSpeed = 0.1f;
    public float MoveSpeed = 10.0f;
    public bool IsBlockingAction;

    private Van m_unit;
    private Squad m_squad;

    private bool m_isInitialized;

    private Vector3 m_direction;

    private float m_angleDestination;

    public SquadTruckFollowRotate() {}

    public override Vector2 EditorSize { get { return new Vector2(310, 90); } }

    protected override NodeState UpdateInternal(float dt)
    {

        // The first update caches the squad and its first unit as a Van; Reset clears the flag.
        if (!m_isInitialized)
        {
            DoInitialize();
        }

        m_unit.Speed = MoveSpeed;

        Vector3 currentDirection = m_unit.m_direction;

        var destination = m_unit.TargetPoint;

        SoldiersManager.Instance.MoveSquadLastFormation(m_squad, destination);
        // The angle is measured from the squad center to the unit's Destination, read after the
        // formation move.
        m_direction = m_unit.Destination - m_squad.CenterOfMass;

        m_angleDestination = GenericTool.AngleSigned(currentDirection, m_direction, Vector3.up);

        // The cap is dt * 180 * TurnLimitSpeed degrees, so dt 0.02 with 0.1 gives 0.36.
        float turnLimiterRadians = dt * Mathf.PI * Mathf.Rad2Deg * TurnLimitSpeed;

        // This 5-unit ray follows the direction to the destination, not the heading; a Not
        // Walkable hit fails before any turn or event.
        if (ThrowRay(m_squad.CenterOfMass, m_direction))
        {
            return NodeState.Fail;
        }

        PlayEvents(dt);

        // A larger turn advances by the cap and returns Fail so that the node runs again; a
        // remaining angle of 10 with a 0.36 cap finishes after about 28 updates.
        if (Mathf.Abs(m_angleDestination) > turnLimiterRadians)
        {
            float rotationAngle = turnLimiterRadians * Mathf.Sign(m_angleDestination);
            m_unit.m_direction = Quaternion.AngleAxis(rotationAngle, Vector3.up) * m_unit.m_direction;
            return NodeState.Fail;
        }
        else
        {
            float rotationAngle = m_angleDestination;
            m_unit.m_direction = Quaternion.AngleAxis(rotationAngle, Vector3.up) * m_unit.m_direction;
        }
        return NodeState.Success;
    }

    /// <summary>
    /// Stops VanRoulisLeft and VanRoulisRight and plays VanTangage on every update that passes the
    /// ray check.
    /// </summary>
    private void PlayEvents(float dt)
    {
        StopEvent stopTauEvent = new StopEvent("VanRoulisLeft", m_unit.AnimationRootName);
        stopTauEvent.Update(dt);
        StopEvent stopRendEvent = new StopEvent("VanRoulisRight", m_unit.AnimationRootName);
        stopRendEvent.Update(dt);
        PlayEvent playTangage = new PlayEvent("VanTangage", m_unit.AnimationRootName);
        playTangage.Update(dt);
    }

    bool ThrowRay(Vector3 position, Vector3 direction)
    {
        Vector3 directionTemp = direction;
        directionTemp.Normalize();

        RaycastHit rayCastHit;

        Ray ray = new Ray(position, directionTemp);

        float distance = 5.0f;

        if (Physics.Raycast(ray, out rayCastHit, distance, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            Debug.Log("BING follow");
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
    /// Copies the tunables; the copy looks up its squad and unit again on its first update.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        var node = new SquadTruckFollowRotate { IsBlockingAction = IsBlockingAction};
        node.MoveSpeed = this.MoveSpeed;
        node.TurnLimitSpeed = this.TurnLimitSpeed;
        return node;
    }
}
