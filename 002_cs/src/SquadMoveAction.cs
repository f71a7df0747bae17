/*
 * Behaviour-tree action that walks a squad to the spawn point named by DestinationStr and succeeds
 * once the squad's center of mass is within 1.5 units of it. Each update waits while WaitForMove
 * is positive, refreshes the center of mass, and reissues the formation move order. With
 * NeedChangeDirection set, it also steers the squad's facing using navmesh corners and wall-probe
 * blending, then passes that heading to SquadFollowPlayerAction.ChangeDirection. The rotation
 * quaternions are static state shared by all instances and created by the first one to initialise.
 */
using UnityEngine;
using cs;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadMoveAction : BehaviorNode
{
    /// <summary>
    /// Wall probe length; the push grows as a hit gets closer: a hit at 3 units gives (12 - 3) * -2
    /// = -18.
    /// </summary>
    const float DistanceFromWalls = 12f;
    const float PushCoef = -2f;
    /// <summary>
    /// Heading blend per unit of dt; with dt = 0.1 the heading moves 1.5% of the way toward the new
    /// direction.
    /// </summary>
    const float LerpMove = 0.15f;

    /// <summary>
    /// Name passed to GameplayHelper.GetSpawnPoint on every update; the returned position is the
    /// move target.
    /// </summary>
    public string DestinationStr;
    /// <summary>
    /// When false, the squad is only moved and its facing is left alone.
    /// </summary>
    public bool NeedChangeDirection = false;

    private static bool s_quaternionInitialized = false;
    private static Quaternion s_right;
    private static Quaternion s_left;
    private static Quaternion s_right45;
    private static Quaternion s_left45;
    private bool m_initialized = false;
    /// <summary>
    /// Smoothed heading carried between updates and used as the base for the side probes.
    /// </summary>
    private Vector3 m_direction;

    public override Vector2 EditorSize
    {
        get { return new Vector2(300 ,100); }
    }

    /// <summary>
    /// Called from the first update after construction or Reset; it flags the squad as a follower
    /// squad and, unlike the guard action, records no destination.
    /// </summary>
    void Initialise()
    {
        if (!s_quaternionInitialized)
        {
            s_quaternionInitialized = true;
            s_right = Quaternion.AngleAxis(90, Vector3.up);
            s_left = Quaternion.AngleAxis(-90, Vector3.up);
            s_right45 = Quaternion.AngleAxis(45, Vector3.up);
            s_left45 = Quaternion.AngleAxis(-45, Vector3.up);
        }

        m_initialized = true;
        var squad = CurrentOwner as Squad;
        squad.FollowerSquad = true;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;

        if (!m_initialized)
        {
            Initialise();
        }

        // A positive WaitForMove holds the node in Running without issuing any orders.
        if (squad.WaitForMove > 0)
        {
            return NodeState.Running;
        }

        squad.ComputeCenterOfMass();
        var position = squad.CenterOfMass;

        // The spawn point is looked up, and its position read, on every update.
        var t = GameplayHelper.GetSpawnPoint(DestinationStr);
        Vector3 destination = t.position;

        if (NeedChangeDirection)
        {
            ComputeDirection(position, destination, dt);

            // ComputeDirection leaves m_direction untouched on path failure; a zero heading falls
            // back to the straight line to the destination.
            if (m_direction.Equals(Vector3.zero))
            {
                m_direction = destination - position;
            }

            m_direction.Normalize();
            // The move order always targets the destination itself; only the facing is steered.
            SoldiersManager.Instance.MoveSquadLastFormation(squad, destination);
            SquadFollowPlayerAction.ChangeDirection(squad, m_direction, position);
        }
        else
        {
            SoldiersManager.Instance.MoveSquadLastFormation(squad, destination);
        }

        // Arrival is measured from the center of mass: with the destination 1.2 units away the
        // node succeeds, and at 2 units it keeps running.
        if (Vector3.Distance(position, destination) <= 1.5f)
        {
            return NodeState.Success;
        }

        return NodeState.Running;
    }

    /// <summary>
    /// Takes the first waypoint past the path start, adds negative pushes from 'Not Walkable' hits
    /// within DistanceFromWalls on each side, and tries a 45-degree probe when the straight side
    /// probe misses. It returns early, leaving m_direction unchanged, when no complete path with
    /// corners exists.
    /// </summary>
    private void ComputeDirection(Vector3 position, Vector3 destination, float dt)
    {
        Vector3 direction = Vector3.zero;

        if (Unit.NavPathWrapper.CalculatePath(position, destination, SoldiersManager.NavmeshPassableMask) && Unit.NavPathWrapper.status == NavMeshPathStatus.PathComplete)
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

        float distance;

        // The side probes rotate the previous heading about world up, so a zero heading gives zero
        // probe directions.
        Vector3 right = s_right * m_direction;
        right.Normalize();

        Vector3 left = s_left * m_direction;
        left.Normalize();

        {
            // Layer mask with only the 'Not Walkable' layer bit set.
            var mask = 1 << LayerMask.NameToLayer("Not Walkable");
            RaycastHit hit;
            var ray = new Ray(position, right);
            if (Physics.Raycast(ray, out hit, DistanceFromWalls, mask))
            {
                Debug.DrawLine(position, position + right * DistanceFromWalls, Color.green, DistanceFromWalls);
                distance = (DistanceFromWalls - hit.distance);
                distance *= PushCoef;
                Debug.DrawLine(position, position + right * distance, Color.red, distance);
                direction += right * distance;
            }
            else
            {
                Vector3 right45 = s_right45 * m_direction;
                right45.Normalize();

                ray = new Ray(position, right45);
                if (Physics.Raycast(ray, out hit, DistanceFromWalls, mask))
                {
                    Debug.DrawLine(position, position + right45 * DistanceFromWalls, Color.green, DistanceFromWalls);
                    distance = (DistanceFromWalls - hit.distance);
                    distance *= PushCoef;
                    Debug.DrawLine(position, position + right * distance, Color.red, distance);
                    direction += right * distance;
                }
                else
                {
                    Debug.DrawLine(position, position + right45 * DistanceFromWalls, Color.black, DistanceFromWalls);
                }
            }

            // The left probe runs whatever the right probe found, so both sides can contribute.
            ray = new Ray(position, left);
            if (Physics.Raycast(ray, out hit, DistanceFromWalls, mask))
            {
                Debug.DrawLine(position, position + left * DistanceFromWalls, Color.blue, DistanceFromWalls);
                distance = (DistanceFromWalls - hit.distance);
                distance *= PushCoef;
                Debug.DrawLine(position, position + left * distance, Color.cyan, distance);
                direction += left * distance;
            }
            else
            {
                Vector3 left45 = s_left45 * m_direction;
                left45.Normalize();

                ray = new Ray(position, left45);
                if (Physics.Raycast(ray, out hit, DistanceFromWalls, mask))
                {
                    Debug.DrawLine(position, position + left45 * DistanceFromWalls, Color.blue, DistanceFromWalls);
                    distance = (DistanceFromWalls - hit.distance);
                    distance *= PushCoef;
                    Debug.DrawLine(position, position + left * distance, Color.cyan, distance);
                    direction += left * distance;
                }
                Debug.DrawLine(position, position + left45 * DistanceFromWalls, Color.black, DistanceFromWalls);
            }
        }

        // Lerp clamps its factor to 0..1, so a dt of about 6.67 or more replaces the heading
        // outright.
        m_direction = Vector3.Lerp(m_direction, direction, dt * LerpMove);
        Debug.DrawLine(position, position + m_direction);
    }

    /// <summary>
    /// Clears only the initialized flag; the heading carries over into the next run.
    /// </summary>
    public override void Reset()
    {
        m_initialized = false;
    }

    /// <summary>
    /// Copies the two configured fields; the heading starts at zero in the copy.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        return new SquadMoveAction()
        {
            DestinationStr = DestinationStr,
            NeedChangeDirection = NeedChangeDirection,
        };
    }
}
