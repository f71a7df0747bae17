/*
 * Action node that steers the AI squad toward its TargetSquad, which the range-check nodes fill
 * in. On each tick where the squad is not waiting to move, it takes the first leg of a navmesh
 * path and pushes it away from nearby "Not Walkable" geometry found by side raycasts. It blends
 * the result slowly into the persistent m_direction, sends a move command to a point 8 units along
 * that heading, and turns the squad through SquadFollowPlayerAction.ChangeDirection. m_direction
 * carries over from tick to tick.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class AIPursuitProcess : BehaviorNode
{
    private const float UpdateDelay = 0.1f;
    /// <summary>
    /// Length of the wall probes. A hit at distance d adds a push of (12 − d) × PushCoef along that
    /// side, so a hit at 4 gives (12 − 4) × −2 = −16, pointing away from the wall.
    /// </summary>
    private const float DistanceFromWalls = 12;
    private const float PushCoef = -2;
    private const float LerpMove = 0.15f;

    /// <summary>
    /// Persistent heading. Side probes are rotated from it, and each tick blends it toward the
    /// newly computed direction.
    /// </summary>
    private Vector3 m_direction;

    /// <summary>
    /// The four rotations are built on the first update and shared by every instance through static
    /// fields.
    /// </summary>
    private static bool s_quaternionInitialized = false;
    private static Quaternion s_right;
    private static Quaternion s_left;
    private static Quaternion s_right45;
    private static Quaternion s_left45;

    public AIPursuitProcess()
    { ;}

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 60f);
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!s_quaternionInitialized)
        {
            s_quaternionInitialized = true;
            s_right = Quaternion.AngleAxis(90, Vector3.up);
            s_left = Quaternion.AngleAxis(-90, Vector3.up);
            s_right45 = Quaternion.AngleAxis(45, Vector3.up);
            s_left45 = Quaternion.AngleAxis(-45, Vector3.up);
        }

        var Squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        if (Squad == null)
        {
            return NodeState.Fail;
        }
        // While WaitForMove is positive the node reports Running and sends no command.
        if (Squad.WaitForMove > 0)
        {
            return NodeState.Running;
        }

        // Success is returned even when there was no target and no command went out.
        bool result = PursuitProcess(Squad, Squad.TargetSquad);
        return NodeState.Success;
    }

    private bool PursuitProcess(Squad ownerSquad, Squad targetSquad)
    {
        Vector3 ownerPos = ownerSquad.CenterOfMass;

        if (targetSquad == null)
        {
            return false;
        }
        ComputeDirection(ownerPos, targetSquad.CenterOfMass);

        // m_direction is still zero if no path has been found yet, because ComputeDirection
        // returns before blending. The heading then falls back to the straight line to the target.
        if (m_direction.Equals(Vector3.zero))
        {
            m_direction = targetSquad.CenterOfMass - ownerPos;
        }
        m_direction.Normalize();

        // The move target sits 8 units along the unit heading from the squad's center, so the
        // squad advances in short hops that each tick refreshes.
        var cmd = CorePlayManager.Instance.CmdHelper.CreateCmdMoveSquadByPosition(ownerPos + m_direction * 8);
        CorePlayManager.Instance.ApplyCommand(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), cmd);

        SquadFollowPlayerAction.ChangeDirection(ownerSquad, m_direction, ownerPos);

        return true;

    }

    /// <summary>
    /// Uses the shared Unit.NavPathWrapper. The second corner is the first waypoint after the
    /// start, and a single corner is aimed at directly. With no complete path or no corners,
    /// m_direction is left unchanged.
    /// </summary>
    private void ComputeDirection(Vector3 position, Vector3 destination)
    {
        Vector3 tempDirection = Vector3.zero;
        bool findPath = Unit.NavPathWrapper.CalculatePath(position, destination, SoldiersManager.NavmeshPassableMask);
        if (findPath && Unit.NavPathWrapper.status == NavMeshPathStatus.PathComplete)
        {
            Vector3[] corners = Unit.NavPathWrapper.corners;
            int cornerCount = corners.Length;
            if (cornerCount >= 2)
            {
                tempDirection = corners[1] - position;
            }
            else if (cornerCount == 1)
            {
                tempDirection = corners[0] - position;
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }

        RaycastHit hit;
        float appliedDistance;

        // Side probes are rotated from the previous heading, not from the new path direction.
        Vector3 right = s_right * m_direction;
        right.Normalize();
        Vector3 left = s_left * m_direction;
        left.Normalize();

        // A wall straight to the right adds a push; only when none is found is the 45° diagonal
        // probed instead, and either hit adds its push along the right perpendicular.
        Ray ray = new Ray(position, right);
        if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            UnityEngine.Debug.DrawLine(position, position + right * DistanceFromWalls, Color.green, DistanceFromWalls);
            appliedDistance = DistanceFromWalls - hit.distance;
            appliedDistance *= PushCoef;
            UnityEngine.Debug.DrawLine(position, position + right * appliedDistance, Color.red, appliedDistance);
            tempDirection += right * appliedDistance;
        }
        else
        {
            Vector3 right45 = s_right45 * m_direction;
            right45.Normalize();
            ray = new Ray(position, right45);
            if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                UnityEngine.Debug.DrawLine(position, position + right45 * DistanceFromWalls, Color.green, DistanceFromWalls);
                appliedDistance = DistanceFromWalls - hit.distance;
                appliedDistance *= PushCoef;
                UnityEngine.Debug.DrawLine(position, position + right * appliedDistance, Color.red, appliedDistance);
                tempDirection += right * appliedDistance;
            }
            else
            {
                UnityEngine.Debug.DrawLine(position, position + right45 * DistanceFromWalls, Color.black, DistanceFromWalls);
            }
        }

        // The left side repeats the same two-probe scheme, so walls on both sides can add opposing
        // pushes in the same tick.
        ray = new Ray(position, left);
        if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            UnityEngine.Debug.DrawLine(position, position + left * DistanceFromWalls, Color.blue, DistanceFromWalls);
            appliedDistance = DistanceFromWalls - hit.distance;
            appliedDistance *= PushCoef;
            UnityEngine.Debug.DrawLine(position, position + left * appliedDistance, Color.cyan, appliedDistance);
            tempDirection += left * appliedDistance;
        }
        else
        {
            Vector3 left45 = s_left45 * m_direction;
            left45.Normalize();
            ray = new Ray(position, left45);
            if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                UnityEngine.Debug.DrawLine(position, position + left45 * DistanceFromWalls, Color.blue, DistanceFromWalls);
                appliedDistance = DistanceFromWalls - hit.distance;
                appliedDistance *= PushCoef;
                UnityEngine.Debug.DrawLine(position, position + left * appliedDistance, Color.cyan, appliedDistance);
                tempDirection += left * appliedDistance;
            }
            UnityEngine.Debug.DrawLine(position, position + left45 * DistanceFromWalls, Color.black, DistanceFromWalls);
        }

        // The factor is 0.15 × 0.1 = 0.015, so each tick moves m_direction only 1.5% of the way
        // toward tempDirection, which smooths turns. tempDirection is not normalized, so larger
        // pushes pull harder, and PursuitProcess normalizes the result afterwards.
        m_direction = Vector3.Lerp(m_direction, tempDirection, LerpMove * 0.1f);

        UnityEngine.Debug.DrawLine(position, position + m_direction);
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new AIPursuitProcess();
    }
}
