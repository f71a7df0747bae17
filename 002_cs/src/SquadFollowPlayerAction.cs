/*
 * A behaviour-tree action that keeps an AI squad following the player's squad and turns its
 * formation to face the way it moves. Each update finds the controlled player's squad, then blends
 * a stored heading toward the next navmesh path corner, with pushes away from walls found by side
 * raycasts. The squad is sent 10 units along that heading, and its unit offsets are re-rotated to
 * face it. The heading persists in the instance between updates, and the quarter and eighth turn
 * rotations are shared statics built by the first instance to initialise.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadFollowPlayerAction : BehaviorNode
{
    /// <summary>
    /// Length of each side raycast; a wall closer than this pushes the heading away in proportion
    /// to how far inside it lies.
    /// </summary>
    private const float DistanceFromWalls = 12;
    /// <summary>
    /// Negative so the push runs opposite the ray that hit the wall, doubled; a wall 4 units away
    /// gives (12 - 4) * -2 = -16.
    /// </summary>
    private const float PushCoef = -2;
    /// <summary>
    /// Multiplied by dt to give the blend factor toward the new heading; at dt = 0.02 only 0.003 of
    /// the gap is closed per update.
    /// </summary>
    private const float LerpMove = 0.15f;

    /// <summary>
    /// Shared by every instance, so the four yaw rotations below are built once by whichever
    /// instance initialises first.
    /// </summary>
    private static bool s_quaternionInitialized = false;
    private static Quaternion s_right;
    private static Quaternion s_left;
    private static Quaternion s_right45;
    private static Quaternion s_left45;

    private bool m_initialized = false;
    /// <summary>
    /// Smoothed heading kept across updates; starts as zero and is normalised after each update.
    /// </summary>
    private Vector3 m_direction;

    public SquadFollowPlayerAction()
        : base()
    {
    }

    /// <summary>
    /// Runs lazily on the first update, or the first after Reset, and flags the owning squad as a
    /// follower.
    /// </summary>
    private void Initialise()
    {
        if (!s_quaternionInitialized)
        {
            s_quaternionInitialized = true;
            s_right = Quaternion.AngleAxis(90f, Vector3.up);
            s_left = Quaternion.AngleAxis(-90f, Vector3.up);
            s_right45 = Quaternion.AngleAxis(45f, Vector3.up);
            s_left45 = Quaternion.AngleAxis(-45f, Vector3.up);
        }

        m_initialized = true;

        var ownerSquad =  CurrentOwner as Squad;
        ownerSquad.FollowerSquad = true;
    }

    /// <summary>
    /// Returns Running while following, including while the squad still waits on a move, and Fail
    /// only when no player squad is found.
    /// </summary>
    protected override NodeState UpdateInternal(float dt)
    {
        var ownerSquad = CurrentOwner as Squad;
        if (!m_initialized)
        {
            Initialise();
        }

        if (ownerSquad.WaitForMove > 0f)
        {
            return NodeState.Running;
        }

        // Refreshes CenterOfMass before it is read as the starting point for pathing and the
        // destination.
        ownerSquad.ComputeCenterOfMass();

        var currentPosition = ownerSquad.CenterOfMass;
        var playerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId, currentPosition);

        var DefaultFollowDistance = 10f;
        if (playerSquad == null)
        {
            return NodeState.Fail;
        }

        ComputeDirection(currentPosition, playerSquad.CenterOfMass, dt);
        // The heading stays zero when the path query fails before any heading exists, so the
        // straight line to the player is used instead.
        if (m_direction.Equals(Vector3.zero))
        {
            m_direction = playerSquad.CenterOfMass - currentPosition;
        }
        m_direction.Normalize();
        // Normalising first makes the destination exactly DefaultFollowDistance from the centre,
        // whatever the blended heading's length.
        var destination = m_direction * DefaultFollowDistance + currentPosition;
        SoldiersManager.Instance.MoveSquadLastFormation(ownerSquad, destination);

        ChangeDirection(ownerSquad, m_direction, currentPosition);
        return NodeState.Running;
    }

    public static void ChangeDirection( Squad squad, Vector3 direction, Vector3 current)
    {
        ChangeDirection(squad, new FVector3(direction), current);
    }

    /// <summary>
    /// Places each unit at the centre of the current target positions plus its OriginalOffset
    /// turned by the facing rotation, then rebases offsets on the new centre. The new centre is
    /// recomputed after the targets move, and the inverse rotation turns offsets back into the
    /// unrotated frame, so the next call pivots around where the units were actually sent.
    /// </summary>
    public static void ChangeDirection(Squad squad, FVector3 direction, Vector3 current)
    {
        squad.ComputeCenterOfTargetPosition();
        var centerOfSquad = new FVector3(squad.CenterOfTargetPosition);

        var reversDirection = direction;
        // Composes the look rotation for the heading with a fixed Euler turn of -225 on the y
        // component.
        var turnAround = new FQuaternion(Quaternion.LookRotation(direction.ToVector3())) * FQuaternion.Euler(new FVector3(0, -225, 0));

        for (var i = 0; i < squad.Units.Count; ++i)
        {
            var unit = squad.Units[i];
            var targetPositionFVec = centerOfSquad + (turnAround * new FVector3(unit.OriginalOffset));
            var targetPosition = targetPositionFVec.ToVector3();
            unit.Destination = targetPosition;
            unit.TargetPosition = targetPosition;
        }
        squad.ComputeCenterOfTargetPosition();
        var newCenterOfSquad = new FVector3(squad.CenterOfTargetPosition);
        turnAround = FQuaternion.Inverse(turnAround);
        for (var i = 0; i < squad.Units.Count; ++i)
        {
            var unit = squad.Units[i];
            unit.OriginalOffset = (turnAround * (new FVector3(unit.TargetPosition) - newCenterOfSquad)).ToVector3();
        }
    }

    public static void ChangeDirectionPVP(Squad squad, Vector3 direction, Vector3 current)
    {
        ChangeDirectionPVP(squad, new FVector3(direction), current);
    }

    /// <summary>
    /// Same placement and rebasing as ChangeDirection, except every stored destination, target
    /// position and offset is passed through Simplify first.
    /// </summary>
    public static void ChangeDirectionPVP(Squad squad, FVector3 direction, Vector3 current)
    {
        squad.ComputeCenterOfTargetPosition();
        var centerOfSquad = new FVector3(squad.CenterOfTargetPosition);
        FVector3 reversDirection = direction;
        var turnAround = new FQuaternion(Quaternion.LookRotation(direction.ToVector3())) * FQuaternion.Euler(new FVector3(0, -225, 0));

        for (var i = 0; i < squad.Units.Count; ++i)
        {
            var unit = squad.Units[i];
            var targetPositionFVec = centerOfSquad + (turnAround * new FVector3(unit.OriginalOffset));
            var targetPosition = targetPositionFVec.ToVector3();
            unit.Destination = targetPosition.Simplify();
            unit.TargetPosition = targetPosition.Simplify();
        }
        squad.ComputeCenterOfTargetPosition();
        var newCenterOfSquad = new FVector3(squad.CenterOfTargetPosition);
        turnAround = FQuaternion.Inverse(turnAround);
        for (var i = 0; i < squad.Units.Count; ++i)
        {
            var unit = squad.Units[i];
            unit.OriginalOffset = ((turnAround * (new FVector3(unit.TargetPosition) - newCenterOfSquad)).ToVector3()).Simplify();
        }
    }

    /// <summary>
    /// Leaves m_direction unchanged when the path is invalid or incomplete, or has no corners.
    /// Otherwise it aims at the second corner, since the first is normally the start, or at the
    /// only corner when just one exists.
    /// </summary>
    private void ComputeDirection(Vector3 position, Vector3 destination, float dt)
    {
        var direction = Vector3.zero;
        var valid = Unit.NavPathWrapper.CalculatePath(position, destination, SoldiersManager.NavmeshPassableMask);
        if (valid && (Unit.NavPathWrapper.status == NavMeshPathStatus.PathComplete))
        {
            var corners = Unit.NavPathWrapper.corners;
            if (corners.Length >= 2)
            {
                direction = corners[1] - position;
            }
            else if (corners.Length == 1)
            {
                direction = corners[0] - position;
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

        float intersectionDistance;

        // Side rays are built from the previous heading, not the new path direction, so wall
        // avoidance follows where the squad has been going.
        var tmpRight = s_right * m_direction;
        tmpRight.Normalize();
        var tmpLeft = s_left * m_direction;
        tmpLeft.Normalize();

        RaycastHit hit;
        var ray = new Ray(position, tmpRight);
        if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            Debug.DrawLine(position, position + tmpRight * DistanceFromWalls, Color.green, DistanceFromWalls);
            intersectionDistance = DistanceFromWalls - hit.distance;
            intersectionDistance *= PushCoef;
            Debug.DrawLine(position, position + tmpRight * intersectionDistance, Color.red, intersectionDistance);
            // Adding the negative scaled right vector shifts the target heading to the left, away
            // from the wall on the right.
            direction += tmpRight * intersectionDistance;
        }
        else
        {
            // The diagonal ray is cast only when the right ray finds nothing. Even then, the push
            // still uses the full right vector, not the diagonal.
            var tmp45Right = s_right45 * m_direction;
            tmp45Right.Normalize();
            ray = new Ray(position, tmp45Right);
            if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                Debug.DrawLine(position, position + tmp45Right * DistanceFromWalls, Color.green, DistanceFromWalls);
                intersectionDistance = DistanceFromWalls - hit.distance;
                intersectionDistance *= PushCoef;
                Debug.DrawLine(position, position + tmpRight * intersectionDistance, Color.red, intersectionDistance);
                direction += tmpRight * intersectionDistance;
            }
            else
            {
                Debug.DrawLine(position, position + tmp45Right * DistanceFromWalls, Color.black, DistanceFromWalls);
            }
        }

        ray = new Ray(position, tmpLeft);
        if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            Debug.DrawLine(position, position + tmpLeft * DistanceFromWalls, Color.blue, DistanceFromWalls);
            intersectionDistance = DistanceFromWalls - hit.distance;
            intersectionDistance *= PushCoef;
            Debug.DrawLine(position, position + tmpLeft * intersectionDistance, Color.cyan, intersectionDistance);
            // Adding the negative scaled left vector pushes the target heading toward the right.
            direction += tmpLeft * intersectionDistance;
        }
        else
        {
            var tmp45Left = s_left45 * m_direction;
            tmp45Left.Normalize();
            ray = new Ray(position, tmp45Left);
            if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                Debug.DrawLine(position, position + tmp45Left * DistanceFromWalls, Color.blue, DistanceFromWalls);
                intersectionDistance = DistanceFromWalls - hit.distance;
                intersectionDistance *= PushCoef;
                Debug.DrawLine(position, position + tmpLeft * intersectionDistance, Color.cyan, intersectionDistance);
                direction += tmpLeft * intersectionDistance;
            }
            Debug.DrawLine(position, position + tmp45Left * DistanceFromWalls, Color.black, DistanceFromWalls);
        }

        // Vector3.Lerp clamps its factor to 0..1, so a long frame can at most jump straight to the
        // raw direction.
        m_direction = Vector3.Lerp(m_direction, direction, dt * LerpMove);
        Debug.DrawLine(position, position + m_direction);
    }

    /// <summary>
    /// Only clears the flag, so FollowerSquad is set again on the next update while m_direction
    /// keeps its last value.
    /// </summary>
    public override void Reset()
    {
        m_initialized = false;
    }

    /// <summary>
    /// Returns a fresh node, so a copy starts uninitialised with a zero heading.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        return new SquadFollowPlayerAction();
    }
}
