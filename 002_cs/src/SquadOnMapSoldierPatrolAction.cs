/*
 * Runs a None, Patrol and Follow state machine that sends a squad to a patrol point or spawn point
 * and steers it after the player's squad when enemies come near. Initialise picks the destination
 * once per run and marks the squad as FollowerSquad. Each update waits while WaitForMove is
 * positive, refreshes the centre of mass, and fails when no player squad is returned. Patrol
 * switches to Follow when any other-faction unit is within WarningDistance, and succeeds within 5
 * units of the destination. Follow falls back to None when nothing is in pursuit range. Otherwise
 * it steers toward the player's squad using a navmesh path blended with wall-avoidance raycasts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region Namespaces

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

#endregion Namespaces

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadOnMapSoldierPatrolAction : BehaviorNode
{
    private enum OnMapSoldierState
    {
        None = 0,
        Follow,
        Patrol
    }

    /// <summary>
    /// DistanceFromWalls is the raycast length. PushCoef is negative, so the unused clearance
    /// pushes away from the hit side. The blend factor is LerpMove * UpdateDelay = 0.015 per
    /// steering update.
    /// </summary>
    private const float UpdateDelay = 0.1f;
    private const float DistanceFromWalls = 12;
    private const float PushCoef = -2;
    private const float LerpMove = 0.15f;

    /// <summary>
    /// PursuitDistance replaces WarningDistance for leaving Follow only when the squad's IsPursuit
    /// is set.
    /// </summary>
    public float WarningDistance;
    public float PursuitDistance;
    public bool IsGotoSpawnPoint;

    /// <summary>
    /// These rotations about the up axis (±90 and ±45 degrees) are shared by all instances and
    /// built once by the first Initialise.
    /// </summary>
    private static bool s_quaternionInitialized;
    private static Quaternion s_right;
    private static Quaternion s_left;
    private static Quaternion s_right45;
    private static Quaternion s_left45;
    private Vector3 m_destination;

    private bool m_initialized;
    /// <summary>
    /// The steering heading persists across updates. ComputeDirection only blends it and leaves it
    /// untouched when no usable path is found.
    /// </summary>
    private Vector3 m_direction;
    private float m_nextTimer;

    private OnMapSoldierState m_state;

    public SquadOnMapSoldierPatrolAction()
    {
    }

    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 100);
        }
    }

    private void Initialise()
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
        m_state = OnMapSoldierState.None;
        Squad squad = BehaviorNode.CurrentOwner as Squad;
        squad.FollowerSquad = true;

        // Patrol squads go to PatrolDestination unless IsGotoSpawnPoint is set; non-patrol squads
        // always return to SpawnPoint.
        if (squad.IsPatrol)
        {
            if (IsGotoSpawnPoint)
            {
                m_destination = squad.SpawnPoint;
            }
            else
            {
                m_destination = squad.PatrolDestination;
            }
        }
        else
        {
            m_destination = squad.SpawnPoint;
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = BehaviorNode.CurrentOwner as Squad;

        if (!m_initialized)
        {
            Initialise();
        }

        // While a move is pending, the state machine is frozen and nothing is recomputed.
        if (squad.WaitForMove > 0)
        {
            return NodeState.Running;
        }

        squad.ComputeCenterOfMass();
        var squadPosition = squad.CenterOfMass;

        Squad playerSquad =
            SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId, squadPosition);

        if (playerSquad == null)
        {
            return NodeState.Fail;
        }

        switch (m_state)
        {
            case OnMapSoldierState.None:
                {
                    // None always advances to Patrol. The 5-unit check avoids issuing a move when
                    // the squad is already at the destination.
                    m_state = OnMapSoldierState.Patrol;

                    if (Vector3.Distance(squad.CenterOfMass, m_destination) > 5)
                    {
                        SoldiersManager.Instance.MoveSquadLastFormation(squad, m_destination);
                    }

                    return NodeState.Running;
                }
            case OnMapSoldierState.Patrol:
                {
                    if (IsInWarningRange(squad))
                    {
                        m_state = OnMapSoldierState.Follow;

                        return NodeState.Running;
                    }

                    if (Vector3.Distance(squad.CenterOfMass, m_destination) > 5)
                    {
                        return NodeState.Running;
                    }

                    return NodeState.Success;
                }
            case OnMapSoldierState.Follow:
                {
                    // When a target is still in range, the switch falls through to the steering
                    // code below.
                    if (!IsInPursuitRange(squad))
                    {
                        m_state = OnMapSoldierState.None;

                        return NodeState.Running;
                    }
                }
                break;
        }

        // This steers toward the player's squad centre, not TargetSquad. A zero heading, e.g. on
        // the first follow with no path, falls back to the straight vector.
        ComputeDirection(squadPosition, playerSquad.CenterOfMass);
        if (m_direction.Equals(Vector3.zero))
        {
            m_direction = playerSquad.CenterOfMass - squadPosition;
        }
        m_direction.Normalize();

        // The order aims 10 units ahead and is reissued every update, so the squad keeps chasing a
        // moving point.
        SoldiersManager.Instance.MoveSquadLastFormation(squad, squadPosition + m_direction * 10);
        SquadFollowPlayerAction.ChangeDirection(squad, m_direction, squadPosition);

        return NodeState.Running;
    }

    /// <summary>
    /// Scans every squad of another faction unit by unit. The first unit found within
    /// WarningDistance (squared compare) makes its squad TargetSquad, so list order decides ties.
    /// </summary>
    private bool IsInWarningRange(Squad squad)
    {
        var squadPosition = squad.CenterOfMass;

        List<Squad> squads = SoldiersManager.Instance.Squads;

        for (int iSquad = 0; iSquad < squads.Count; iSquad++)
        {
            Squad otherSquad = squads[iSquad];

            if (otherSquad.FactionsId == squad.FactionsId)
            {
                continue;
            }

            for (int iUnit = 0; iUnit < otherSquad.Units.Count; iUnit++)
            {
                Unit unit = otherSquad.Units[iUnit];

                if ((unit.Position - squadPosition).sqrMagnitude < WarningDistance * WarningDistance)
                {
                    squad.TargetSquad = otherSquad;

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same scan as IsInWarningRange with the pursuit radius. On success it also overwrites
    /// TargetSquad with whichever enemy squad is found first.
    /// </summary>
    private bool IsInPursuitRange(Squad squad)
    {
        float dist = PursuitDistance;
        if (!squad.IsPursuit)
        {
            dist = WarningDistance;
        }

        var squadPosition = squad.CenterOfMass;

        List<Squad> squads = SoldiersManager.Instance.Squads;

        for (int iSquad = 0; iSquad < squads.Count; iSquad++)
        {
            Squad otherSquad = squads[iSquad];

            if (otherSquad.FactionsId == squad.FactionsId)
            {
                continue;
            }

            for (int iUnit = 0; iUnit < otherSquad.Units.Count; iUnit++)
            {
                Unit unit = otherSquad.Units[iUnit];

                if ((unit.Position - squadPosition).sqrMagnitude < dist * dist)
                {
                    squad.TargetSquad = otherSquad;

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Sets the base vector from the next path corner (corners[1]; corners[0] is the start) or from
    /// the only corner. Side rays are cast relative to the previous heading, not the new base
    /// vector. Each side tries 90 degrees, then 45 degrees. A wall hit at distance 4 gives (12 - 4)
    /// * -2 = -16, i.e. 16 units away from that side. A 45-degree hit still pushes along the
    /// 90-degree ray.
    /// </summary>
    private void ComputeDirection(Vector3 position, Vector3 destination)
    {
        var dir = Vector3.zero;

        var calculated = Unit.NavPathWrapper.CalculatePath(position, destination,
            SoldiersManager.NavmeshPassableMask);

        if (calculated && Unit.NavPathWrapper.status == UnityEngine.NavMeshPathStatus.PathComplete)
        {
            var points = Unit.NavPathWrapper.corners;

            if (points.Length >= 2)
            {
                dir = points[1] - position;
            }
            else if (points.Length == 1)
            {
                dir = points[0] - position;
            }
            else
            {
                return; // do not overwrite value of m_direction if we are on the destination
            }
        }
        else
        {
            return; // do not overwrite value of m_direction if we do not find a path
        }

        var rayDirRight = s_right * m_direction;
        rayDirRight.Normalize();
        var rayDirLeft = s_left * m_direction;
        rayDirLeft.Normalize();

        RaycastHit hit;
        Ray lRay = new Ray(position, rayDirRight);

        if (Physics.Raycast(lRay, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            Debug.DrawLine(position, position + rayDirRight * DistanceFromWalls, Color.green, DistanceFromWalls);

            float magnitude = DistanceFromWalls - hit.distance;
            magnitude = magnitude * PushCoef;

            Debug.DrawLine(position, position + rayDirRight * magnitude, Color.red, magnitude);

            dir += rayDirRight * magnitude;
        }
        else
        {
            var rayDirRight45 = s_right45 * m_direction;
            rayDirRight45.Normalize();
            lRay = new Ray(position, rayDirRight45);

            if (Physics.Raycast(lRay, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                Debug.DrawLine(position, position + rayDirRight45 * DistanceFromWalls, Color.green, DistanceFromWalls);

                float magnitude = DistanceFromWalls - hit.distance;
                magnitude = magnitude * PushCoef;

                Debug.DrawLine(position, position + rayDirRight * magnitude, Color.red, magnitude);

                dir += rayDirRight * magnitude;
            }
            else
            {
                Debug.DrawLine(position, position + rayDirRight45 * DistanceFromWalls, Color.black, DistanceFromWalls);
            }
        }

        lRay = new Ray(position, rayDirLeft);

        if (Physics.Raycast(lRay, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            Debug.DrawLine(position, position + rayDirLeft * DistanceFromWalls, Color.blue, DistanceFromWalls);

            float magnitude = DistanceFromWalls - hit.distance;
            magnitude = magnitude * PushCoef;

            Debug.DrawLine(position, position + rayDirLeft * magnitude, Color.cyan, magnitude);

            dir += rayDirLeft * magnitude;
        }
        else
        {
            var rayDirLeft45 = s_left45 * m_direction;
            rayDirLeft45.Normalize();
            lRay = new Ray(position, rayDirLeft45);

            if (Physics.Raycast(lRay, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                Debug.DrawLine(position, position + rayDirLeft45 * DistanceFromWalls, Color.blue, DistanceFromWalls);

                float magnitude = DistanceFromWalls - hit.distance;
                magnitude = magnitude * PushCoef;

                Debug.DrawLine(position, position + rayDirLeft * magnitude, Color.cyan, magnitude);

                dir += rayDirLeft * magnitude;
            }

            Debug.DrawLine(position, position + rayDirLeft45 * DistanceFromWalls, Color.black, DistanceFromWalls);
        }

        // At 0.015 per update, the heading turns slowly toward the new vector; UpdateInternal
        // normalises it afterwards.
        m_direction = Vector3.Lerp(m_direction, dir, LerpMove * UpdateDelay);
        Debug.DrawLine(position, position + m_direction);
    }

    /// <summary>
    /// The next run calls Initialise again, so the destination is chosen anew; the static rotations
    /// are kept.
    /// </summary>
    public override void Reset()
    {
        m_initialized = false;
        m_state = OnMapSoldierState.None;
    }

    #region Serialisation

    /// <summary>
    /// Only the inspector settings are copied; heading, state and destination start fresh in the
    /// copy.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        var copy = new SquadOnMapSoldierPatrolAction();
        copy.WarningDistance = WarningDistance;
        copy.PursuitDistance = PursuitDistance;
        copy.IsGotoSpawnPoint = IsGotoSpawnPoint;

        return copy;
    }

    #endregion Serialisation
}
