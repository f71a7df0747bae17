using UnityEngine;

/// <summary>
/// A node that waits the attack rate of the owner's first unit before returning success.
/// Note: This node does NOT take time scale into account.
/// </summary>
[System.Serializable]
[CategorizeClass("BattleUnit/Common")]

public class WaitShootTime : BehaviorNode
{
    /// <summary>
    /// True if the node has grabbed the game clock and is waiting for the passage of time.
    /// </summary>
    private bool m_initialized = false;
    private float m_timeToWait;

    [System.Xml.Serialization.XmlIgnore]
    public override Color Color { get { return Color.yellow; } }

    public override string TypeName
    {
        get
        {
            return "WaitShootTime";
        }
    }

    public WaitShootTime() {  }
  

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialized)
        {
            m_initialized = true;
            // The owner must be a Squad; otherwise CurrentSquad is null and this line throws.
            Squad CurrentSquad = CurrentOwner as Squad;
            // The attack rate of the first unit, passed 0 as its second argument, is used directly
            // as the wait in seconds. It is read once per wait.
            m_timeToWait = CurrentSquad.FirstUnit.GetBattleStats(CorePlayStatsAttributeType.AttackRate, 0);
        }

        // count down
        m_timeToWait -= dt;
        // A zero or negative attack rate succeeds on the first update.
        if (m_timeToWait <= 0)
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
        m_initialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        // Nothing is copied, because the wait comes from the owner each time the node starts.
        return new WaitShootTime();
    }

}
