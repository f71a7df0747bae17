using UnityEngine;

/// <summary>
/// A node that waits the aiming time of the owner's canon before returning success.
/// Note: This node does NOT take time scale into account.
/// </summary>
[System.Serializable]
[CategorizeClass("BattleUnit/Canon")]

public class WaitCanonAimingAction : BehaviorNode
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
            return "WaitCanonAimingAction";
        }
    }

    public WaitCanonAimingAction() {  }
  

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialized)
        {
            m_initialized = true;
            // The owner must be a Squad whose first unit is a Canon; otherwise a cast yields null
            // and the next access throws.
            Squad CurrentSquad = CurrentOwner as Squad;
            Canon CanonUnit = CurrentSquad.FirstUnit as Canon;
            // The aiming time is read once, when the wait starts, so stat changes during the wait
            // do not shorten or lengthen it.
            m_timeToWait = CanonUnit.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.AimingTime, CanonUnit.CanonMono.AimingTime).FloatValue;
        }

        // count down
        m_timeToWait -= dt;
        // A zero or negative aiming time succeeds on the first update.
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
        // Nothing is carried over, because the duration comes from the owner when the copy first
        // runs.
        return new WaitCanonAimingAction();
    }

}
