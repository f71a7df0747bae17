/*
 * Gameplay node that sets a deadline two real-time seconds ahead on its first update. It stays
 * Running while PiecesCircle2 is positive and the deadline has not passed. After that it logs a
 * warning and returns Success.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class VictoryAction : BehaviorNode
{
    private bool m_initialized = false;
    private float m_timeToEnd = 0;
    private BehaviorTree m_bossScript;

    public VictoryAction()
	{
	}

    [XmlIgnore]
    public override Color Color { get { return new Color(0.7f, 1.0f, 0.0f); } }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialized)
        {
            m_initialized = true;
            // realtimeSinceStartup ignores Time.timeScale, so the two-second window lasts the same
            // even when game time is slowed or paused.
            m_timeToEnd = Time.realtimeSinceStartup + 2.0f;
        }

        if (MatchBattleComLoader.PiecesCircle2 > 0 && Time.realtimeSinceStartup < m_timeToEnd)
            return NodeState.Running;

        Debug.LogWarning("Wrong! Victory Acton is not supported now!");

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new VictoryAction();
    }
}
