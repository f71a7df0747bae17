using UnityEngine;

/// <summary>
/// A node that waits a number (TimeToWait) of seconds before returning success.
/// Note: This node does NOT take time scale into account.
/// </summary>
[System.Serializable]
[CategorizeClass("Common")]
public class WaitAction : BehaviorNode
{
    public float TimeToWait;

    /// <summary>
    /// True if the node has grabbed the game clock and is waiting for the passage of time.
    /// </summary>
    private bool m_initialized = false;

    /// <summary>
    /// Remaining time to wait, in seconds.
    /// </summary>
    private float m_timer;

    [System.Xml.Serialization.XmlIgnore]
    public override Color Color { get { return Color.yellow; } }

    public override string TypeName
    {
        get
        {
            return "Wait Action " + TimeToWait;
        }
    }

    public WaitAction() { }
    public WaitAction(float timeToWait) { TimeToWait = timeToWait; }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialized)
        {
            m_initialized = true;
            // The timer is loaded only on the first update after construction or Reset, so the
            // duration is read once per wait.
            m_timer = TimeToWait;
        }

        // count down
        m_timer -= dt;
        // With TimeToWait of 0 or less, the first update already succeeds. Example: TimeToWait 1
        // and dt 0.4 gives Running, Running, then Success on the third tick at -0.2.
        if (m_timer <= 0)
        {
            return NodeState.Success;
        }
        else
        {
            return NodeState.Running;
        }
    }

    /// <summary>
    /// Only the flag is cleared; the next update reloads the timer from TimeToWait.
    /// </summary>
    public override void Reset()
    {
        m_initialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new WaitAction(TimeToWait);
    }

}
