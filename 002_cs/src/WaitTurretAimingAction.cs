using UnityEngine;

/// <summary>
/// A node that waits the aiming time of the owner's turret before returning success.
/// Note: This node does NOT take time scale into account.
/// </summary>
[System.Serializable]
[CategorizeClass("BattleUnit/Turret")]

public class WaitTurretAimingAction : BehaviorNode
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
            return "WaitTurretAimingAction";
        }
    }

    public WaitTurretAimingAction() {  }
  

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialized)
        {
            m_initialized = true;
            // The owner must be a Squad whose first unit is a Turret; otherwise a cast yields null
            // and the next access throws.
            Squad CurrentSquad = CurrentOwner as Squad;
            Turret CanonUnit = CurrentSquad.FirstUnit as Turret;
            // The aiming time is taken from the stats, based on TurretMono.AimingTime, once when
            // the wait starts.
            m_timeToWait = CanonUnit.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.AimingTime, CanonUnit.TurretMono.AimingTime).FloatValue;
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
        // Nothing is copied, because the duration comes from the owner when the copy first runs.
        return new WaitTurretAimingAction();
    }

}
