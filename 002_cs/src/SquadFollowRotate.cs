/*
 * Turns a squad's container to face the controlled player's squad. On the first update after a
 * reset, it records the direction from the squad's center of mass to that squad's first unit and
 * turns off position updates on every unit. Each update then changes the container's yaw by at
 * most dt * 180 degrees, since π radians per second is 180 degrees per second.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadFollowRotate : BehaviorNode
{
    public bool IsBlockingAction;

    private bool m_isInitialized = false;
    private Vector3 m_direction;

    public SquadFollowRotate() : base()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;
        if (!m_isInitialized)
        {
            m_direction = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit.Position - squad.CenterOfMass;
            m_isInitialized = true;
            foreach(var unit in squad.Units)
            {
                unit.ChangeUnitMonoBehaviorUpdatePosition(false);
            }
        }

        var forwardDir = squad.SquadContainer.transform.forward;
        float angle = GenericTool.AngleSigned(m_direction, forwardDir, Vector3.up);
        var rotateAngle = dt * Mathf.PI * Mathf.Rad2Deg;

        // Beyond one step, the yaw moves by a full step against the sign of the signed angle; for
        // example, dt = 0.05 allows 9 degrees. Within one step, the remaining angle is applied at
        // once and the node succeeds.
        if(Mathf.Abs(angle) > rotateAngle)
        {
            squad.SquadContainer.transform.localEulerAngles = new Vector3( squad.SquadContainer.transform.localEulerAngles.x, squad.SquadContainer.transform.localEulerAngles.y - Mathf.Sign(angle) * rotateAngle, squad.SquadContainer.transform.localEulerAngles.z);
            
        }
        else
        {
            squad.SquadContainer.transform.localEulerAngles = new Vector3( squad.SquadContainer.transform.localEulerAngles.x, squad.SquadContainer.transform.localEulerAngles.y - angle, squad.SquadContainer.transform.localEulerAngles.z);
            return NodeState.Success;
        }
        // Mid-turn, the node reports Running only when IsBlockingAction is set; otherwise it
        // succeeds right away, and the turn continues only if the node is updated again.
        return IsBlockingAction ? NodeState.Running : NodeState.Success;
    }

    float CalculateAngle(Squad squad)
    {
        Vector3 target = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit.Position;
        Vector3 dir = target - squad.CenterOfMass;
        return Mathf.Atan2(-dir.z, dir.x) * Mathf.Rad2Deg;
    }

    bool SquadFinishRotate(Squad squad, float angle)
    {
        Logger.LogError("Angle " + squad.SquadContainer.transform.eulerAngles.y + " destination " + angle, LogLevel.WARNING);
        float currentAngle = squad.SquadContainer.transform.eulerAngles.y;
        if(currentAngle > 180)
        {
            currentAngle -= 360f;
        }
        else if(currentAngle < 180)
        {
            currentAngle += 360f;
        }
        return Mathf.Abs(currentAngle - angle) < 5f;
    }

    /// <summary>
    /// Clearing the flag makes the next update recapture the target direction and turn off unit
    /// position updates again.
    /// </summary>
    public override void Reset()
    {
        m_isInitialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        var output = new SquadFollowRotate();
        output.IsBlockingAction = IsBlockingAction;
        return output;
    }
}
