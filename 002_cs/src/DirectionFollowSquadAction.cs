/*
 * Behavior-tree action that keeps pushing the owning squad along a fixed direction. About once per
 * second it orders the squad, in its last formation, toward a point 20 units along m_direction
 * from its center of mass. It returns Running on every tick, and Reset restarts the timer.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[CategorizeClass("Micro/SquadAction")]
[Serializable]
public class DirectionFollowSquadAction : BehaviorNode
{
	
	public Vector3 m_direction;

	private bool m_initialized = false;
    private float m_nextTimer;
	
    public DirectionFollowSquadAction(Vector3 direction)
    {
		m_direction = direction;
    }

    public DirectionFollowSquadAction()
    {

    }
    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(260, 60); } }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialized)
        {
            m_initialized = true;
            m_nextTimer = 0f;
        }

        m_nextTimer += dt;

        // The test is strictly greater than one second, and the timer drops back to zero. With dt
        // 0.4 the totals run 0.4, 0.8, 1.2, so the first move comes on the third tick.
        if (m_nextTimer > 1f)
        {
            m_nextTimer = 0f;
            Squad squad = CurrentOwner as Squad;

            Vector3 center = squad.CenterOfMass;

            // m_direction isn't normalized here, so the target lies 20 times its length away.
            SoldiersManager.Instance.MoveSquadLastFormation(squad, center + m_direction * 20);
        }
        return NodeState.Running;
    }

    public override void Reset()
    {
        m_initialized = false;
        m_nextTimer = 0f;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new DirectionFollowSquadAction(m_direction);
    }
}
