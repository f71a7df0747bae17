using UnityEngine;
using LockStep;
/// <summary>
/// A node that waits a number (TimeToWait plus a random part up to RangeRandom) of seconds before returning success.
/// Note: This node does NOT take time scale into account.
/// </summary>
[System.Serializable]
[CategorizeClass("Common")]
public class WaitRandomAction : BehaviorNode
{
    public float TimeToWait;
    public float RangeRandom;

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
            return "WaitRandomAction " + TimeToWait;
        }
    }

    public WaitRandomAction() { }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialized)
        {
            m_initialized = true;
            // LSRandom from LockStep draws the random part, once per wait, between 0 and
            // RangeRandom. Example: TimeToWait 2 and RangeRandom 1 gives a wait between 2 and 3
            // seconds.
            m_timer = TimeToWait + LSRandom.Range(0f, RangeRandom);
        }

        // count down
        m_timer -= dt;
        // A zero or negative total succeeds on the first update.
        if (m_timer <= 0)
        {
            return NodeState.Success;
        }
        else
        {
            return NodeState.Running;
        }
    }

    public override void Reset()
    {
        // A new random wait is drawn on the first update after Reset.
        m_initialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        WaitRandomAction copy = new WaitRandomAction();
        // Only the settings are copied; the copy draws its own random wait when it first runs.
        copy.TimeToWait = TimeToWait;
        copy.RangeRandom = RangeRandom;

        return copy;
    }
}
