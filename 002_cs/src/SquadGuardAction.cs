/*
 * Behaviour-tree action that keeps a squad guarding a point. While no enemy unit is within
 * Distance of the squad's center of mass, it sends the squad back toward the point recorded on the
 * first update. Once an enemy is near, it steers toward the controlled player's squad instead.
 * Each update waits while the squad's WaitForMove is positive, recomputes the center of mass,
 * picks a heading and hands it to SquadFollowPlayerAction.ChangeDirection. When steering,
 * ComputeDirection takes the first navmesh path corner, adds pushes away from nearby 'Not
 * Walkable' geometry, and blends the stored heading toward that result.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadGuardAction : BehaviorNode
{
    /// <summary>
    /// Length of the wall-probing raycasts; a hit closer than this produces a push proportional to
    /// the remaining gap.
    /// </summary>
    const float DistanceFromWalls = 12f;
    /// <summary>
    /// The negative scale makes the push point opposite the ray that hit: a wall 4 units away on
    /// the right gives (12 - 4) * -2 = -16 along the right vector, which is 16 units to the left.
    /// </summary>
    const float PushCoef = -2f;
    /// <summary>
    /// Blend rate per unit of dt: with dt = 0.02 the stored heading moves 0.003 of the way toward
    /// the new direction each update.
    /// </summary>
    const float LerpMove = 0.15f;

    /// <summary>
    /// Trigger radius, compared squared against each enemy unit's distance from the squad center;
    /// at the default 0 no unit can be closer, so IsRange never reports a contact.
    /// </summary>
    public float Distance = 0f;

    /// <summary>
    /// Guards the one-time creation of the static rotation quaternions below, which all instances
    /// share.
    /// </summary>
    private static bool s_quaternionInitialized = false;
    /// <summary>
    /// Rotations about world up by +90, -90, +45 and -45 degrees, used to turn the current heading
    /// into side probe directions.
    /// </summary>
    private static Quaternion s_right;
    private static Quaternion s_left;
    private static Quaternion s_right45;
    private static Quaternion s_left45;
    /// <summary>
    /// Guard point, captured as the squad's center of mass on the first update after construction
    /// or Reset.
    /// </summary>
    private Vector3 m_destination;
    private bool m_initialized = false;
    /// <summary>
    /// Smoothed heading kept across updates; ComputeDirection rotates it for the wall probes and
    /// blends it toward the new path direction.
    /// </summary>
    private Vector3 m_direction;

    /// <summary>
    /// Runs from the first update, since it reads the squad from CurrentOwner; it flags the squad
    /// as a follower squad and records the guard point.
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
        m_destination = squad.CenterOfMass;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = CurrentOwner as Squad;

        if (!m_initialized)
        {
            Initialise();
        }

        // While the squad has a positive move wait, the node keeps running without touching
        // movement or heading.
        if (squad.WaitForMove > 0)
        {
            return NodeState.Running;
        }

        // Refreshes the center of mass so the range check and steering use current unit positions.
        squad.ComputeCenterOfMass();
        var position = squad.CenterOfMass;

        // IsRange also sets TargetSquad and the lead unit's wanted destination when it finds a
        // contact.
        bool inRange = IsRange(squad);

        if (!inRange)
        {
            // No enemy nearby: the heading points from the current center to the guard point, and
            // the formation is ordered back there.
            m_direction = m_destination - position;
            (m_direction).Normalize();
            SoldiersManager.Instance.MoveSquadLastFormation(squad, m_destination);
        }
        else
        {
            // Enemy nearby: looks up the controlled player's squad for that faction id near the
            // current center; the node fails when there is none.
            var playerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId, position);
            if (playerSquad == null)
            {
                return NodeState.Fail;
            }
            
            // ComputeDirection can leave m_direction unchanged when no complete path exists, and a
            // zero heading is then replaced by the straight line to the player squad.
            ComputeDirection(position, playerSquad.CenterOfMass, dt);
            
            if (m_direction.Equals(Vector3.zero))
            {
                m_direction = playerSquad.CenterOfMass - position;
            }

            (m_direction).Normalize();
            // The order targets a point 10 units ahead along the heading, not the player squad's
            // position.
            SoldiersManager.Instance.MoveSquadLastFormation(squad, position + (m_direction) * 10);
        }

        // Runs on both branches, so the squad is turned on every update in which it is not
        // waiting.
        SquadFollowPlayerAction.ChangeDirection(squad, m_direction, position);

        // This action never returns Success; it ends only through Fail or when the tree stops
        // running it.
        return NodeState.Running;
    }

    /// <summary>
    /// Scans every squad of another faction unit by unit and returns true at the first unit within
    /// Distance of the squad center, storing that squad as TargetSquad. When the lead unit is a
    /// GenericUnit, its wanted destination is also set to the target squad's first unit position.
    /// </summary>
    bool IsRange(Squad squad)
    {
        var position = squad.CenterOfMass;

        for (int i = 0; i < SoldiersManager.Instance.Squads.Count; i++)
        {
            var sqd = SoldiersManager.Instance.Squads[i];
            if (sqd.FactionsId == squad.FactionsId)
            {
                continue;
            }

            for (int j = 0; j < sqd.Units.Count; j++)
            {
                var unit = sqd.Units[j];
                if ((unit.Position - position).sqrMagnitude < Distance * Distance)
                {
                    squad.TargetSquad = sqd;

                    if (squad.FirstUnit as GenericUnit != null)
                    {
                        (squad.FirstUnit as GenericUnit).WantedDestination = squad.TargetSquad.FirstUnit.Position;
                    }
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Builds a desired heading from the navmesh path toward destination plus wall pushes, then
    /// blends m_direction toward it. It returns without changing m_direction when the path
    /// calculation fails, the path is incomplete, or the path has no corners.
    /// </summary>
    private void ComputeDirection(Vector3 position, Vector3 destination, float dt)
    {
        Vector3 direction = Vector3.zero;


        if (Unit.NavPathWrapper.CalculatePath(position, destination, SoldiersManager.NavmeshPassableMask) && Unit.NavPathWrapper.status == NavMeshPathStatus.PathComplete)
        {
            var corners = Unit.NavPathWrapper.corners;
            if (corners.Length >= 2)
            {
                // corners[0] is the path start, so the second corner is the first real waypoint;
                // with a single corner, that corner is used.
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

        // The side probes are built from the smoothed heading, not from the new path direction.
        Vector3 right = s_right * m_direction;
        right.Normalize();

        Vector3 left = s_left * m_direction;
        left.Normalize();

        {
            // Only colliders on the 'Not Walkable' layer are probed.
            var mask = 1 << LayerMask.NameToLayer("Not Walkable");
            RaycastHit hit;
            var ray = new Ray(position, right);
            // A right-side hit pushes the heading left; the 45-degree probe is tried only when the
            // straight side probe misses.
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

            // The left side follows the same pattern whatever the right side found, so walls on
            // both sides add opposing pushes.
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
    /// Clears only the initialized flag; the next update re-captures the guard point, while
    /// m_direction keeps its last value.
    /// </summary>
    public override void Reset()
    {
        m_initialized = false;
    }

    /// <summary>
    /// Only the configurable Distance is carried over; runtime state starts fresh in the copy.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        return new SquadGuardAction()
        {
            Distance = Distance
        };
    }
}
