/*
 * Steers a squad of turtle units as one formation. On each logic-update message it moves the squad
 * container toward a steered target point, turns this object toward that heading, and sends every
 * unit to the world position of its own marker under the container. A small state machine
 * (Waiting, Moving, DoorOpen, DestroyingLine, BackToDefense) decides when the front line opens and
 * closes its doors, when a line with no live units is removed, and when the squad walks back to
 * its defend point. The target point comes from the target squad, a squad to follow, or the defend
 * point. It is then bent along a navmesh path and pushed away from walls found by raycasts.
 * Initialize must run before any tick arrives, and OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

public class TurtleSquad : MonoBehaviour
{
    public enum TurtleSquadState
    {
        Waiting,
        Moving,
        DoorOpen,
        DestroyingLine,
        BackToDefense,
    }

    /// <summary>
    /// Unit info of the first unit. It is reported in the kill message once the last line is gone.
    /// </summary>
    dataconfig.BattleUnit m_unitId;

    const float UpdateDelay = 0.02f;
    /// <summary>
    /// Length of each wall probe ray. A wall hit at distance d pushes the heading (12 - d) *
    /// PushCoef along the side probe, so with a coefficient of -1 a wall 4 units away pushes 8
    /// units back from it.
    /// </summary>
    const float DistanceFromWalls = 12f;
    const float PushCoef = -1f;

    /// <summary>
    /// Squared distance from this squad's first unit to the player's first unit, written by the
    /// manager and used only to sort squads.
    /// </summary>
    public float DistanceToPlayer;
    /// <summary>
    /// Set by the manager. When not null, the squad heads for the followed squad's center of mass
    /// at m_speed times FollowSpeedFactor, and stands still while within 20 units of it.
    /// </summary>
    public TurtleSquad SquadToFollow;
    public float FollowSpeedFactor;

    /// <summary>
    /// Taken from the first unit's AreaToDefend. It is the target in BackToDefense, and the squad
    /// switches to Waiting once within 5 units of it.
    /// </summary>
    private Vector3 m_positionToDefend;

    /// <summary>
    /// Yaw rotations of ±90 and ±45 degrees about the up axis. They are built once, on the first
    /// Initialize of any instance, and shared by all squads to turn a heading into side probe
    /// directions.
    /// </summary>
    static bool s_quaternionInitialized = false;
    static Quaternion s_right;
    static Quaternion s_left;
    static Quaternion s_right45;
    static Quaternion s_left45;
    const float LerpMove = 0.15f;

    /// <summary>
    /// Index of the line whose units open doors and whose deaths are checked. It starts at
    /// floor(sqrt(unit count)) - 1, so 9 units give 2. It drops by one per destroyed line, and
    /// below 0 the squad is removed.
    /// </summary>
    private int m_currentLine;
    /// <summary>
    /// Set from each unit in turn during Initialize, so the last unit's move speed is the one kept.
    /// </summary>
    private float m_speed;
    private Squad m_squad;
    /// <summary>
    /// Steered point the container moves toward. It is recomputed each tick by
    /// UpdateTargetPosition.
    /// </summary>
    private Vector3 m_targetPosition;
    /// <summary>
    /// Heading from the previous tick. It is added back in scaled by smooth, which is set to 0
    /// before use.
    /// </summary>
    private Vector3 m_oldDirection;
    /// <summary>
    /// One marker per unit, in the same order as Units. They are parented to the container so they
    /// move with it.
    /// </summary>
    private readonly List<GameObject> m_fakeTurtles = new List<GameObject>();
    TurtleSquadState m_state = TurtleSquadState.Waiting;
    /// <summary>
    /// Seconds since the last SetState. All state timeouts compare against it.
    /// </summary>
    float m_stateTime = 0f;
    /// <summary>
    /// Door and behavior settings copied from the units' TurtleMono. As with m_speed, the last
    /// unit's values are kept.
    /// </summary>
    float m_timeToCloseDoor;
    bool m_canBackToDefense;
    bool m_stopToShoot;

    public Squad Squad
    {
        get
        {
            return m_squad;
        }
    }

    public TurtleSquadState State
    {
        get
        {
            return m_state;
        }
    }

    /// <summary>
    /// Places the container at position and spawns one marker per unit at the offset positions[i].
    /// positions must therefore hold at least as many entries as there are units. The method then
    /// records the first unit's info and defend area and subscribes to the logic tick.
    /// </summary>
    public void Initialize(Vector3 position, Squad squad, List<Vector3> positions)
    {
        if(!s_quaternionInitialized)
        {
            s_quaternionInitialized = true;
            s_right = Quaternion.AngleAxis(90, Vector3.up);
            s_left = Quaternion.AngleAxis(-90, Vector3.up);
            s_right45 = Quaternion.AngleAxis(45, Vector3.up);
            s_left45 = Quaternion.AngleAxis(-45, Vector3.up);
        }

        m_squad = squad;

        m_squad.SquadContainer.transform.position = position;

        int index = 0;
        for (int i = 0; i < m_squad.Units.Count; ++i)
        {
            var unit = m_squad.Units[i];
            m_speed = unit.GetBattleStats(CorePlayStatsAttributeType.MoveSpeed, 0) * 1;

            m_timeToCloseDoor = ((Turtle)unit).TurtleMono.TimeToCloseDoor;
            m_canBackToDefense = ((Turtle)unit).TurtleMono.CanBackToDefense;
            m_stopToShoot = ((Turtle)unit).TurtleMono.StopToShoot;

            var fakeTurtle = GameObjectExtension.Instantiate("FakeTurtle", squad.SquadContainer.transform.position + positions[index++], Quaternion.identity);
            fakeTurtle.transform.parent = squad.SquadContainer.transform;
            m_fakeTurtles.Add(fakeTurtle);
        }

        m_targetPosition = squad.SquadContainer.transform.position;

        m_currentLine = (int)Mathf.Sqrt(m_squad.Units.Count) - 1;

        m_unitId = m_squad.FirstUnit.PartBattleUnitInfo.UnitInfo;

        m_positionToDefend = m_squad.FirstUnit.AreaToDefend;

        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    /// <summary>
    /// Runs the state machine, then, outside Waiting and DestroyingLine, checks the front line,
    /// refreshes the steered target, moves the container, updates unit destinations and turns
    /// toward the heading.
    /// </summary>
    private void LogicUpdate(float dt)
    {
        // Squads that cannot return to defense always fall back to the player's squad as their
        // target.
        if (!m_canBackToDefense && m_squad.TargetSquad == null)
        {
            m_squad.TargetSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }

        // Of the states not listed here, only Moving remains, so a defender that loses its target
        // turns back only while moving.
        if (m_canBackToDefense && m_squad.TargetSquad == null && State != TurtleSquadState.BackToDefense && State != TurtleSquadState.Waiting && State != TurtleSquadState.DoorOpen && State != TurtleSquadState.DestroyingLine)
        {
            SetState(TurtleSquadState.BackToDefense);
        }

        {
            m_stateTime += dt;

            UpdateStates();

            if (State == TurtleSquadState.DestroyingLine || State == TurtleSquadState.Waiting)
            {
                return;
            }

            // CheckLife may switch to DestroyingLine here. Movement still completes for this tick.
            CheckLife();

            UpdateTargetPosition(dt);

            var target = m_targetPosition;
            var targetDirection = target - transform.position;
            targetDirection.y = 0;


            var currentAngle = transform.localRotation.eulerAngles.y * Mathf.Deg2Rad;

            // Converts a planar direction to yaw in radians. For example, (0,0,1) gives
            // atan2(-1,0) + π/2 = 0, facing +z, and (1,0,0) gives π/2, facing +x.
            var targetAngle = Mathf.Atan2(-targetDirection.z, targetDirection.x) + Mathf.PI / 2;
            var distanceAngle = GenericTool.GetDistanceAngle(currentAngle, targetAngle);

            var smooth = 1f;

            smooth = 0;

            var distance = targetDirection.magnitude;
            
            // Scales the heading to unit length so the smoothing blend is by direction only, then
            // scales it back to the original distance.
            targetDirection /= distance;

            targetDirection += m_oldDirection * smooth;
            targetDirection.Normalize();
            targetDirection *= distance;

            if (distance >= 0.001f)
            {
                var speed = m_speed;

                if (SquadToFollow != null)
                {
                    speed = speed * FollowSpeedFactor;

                    if (Vector3.Distance(transform.position, SquadToFollow.transform.position) < 20)
                    {
                        speed = 0;
                    }
                }

                var currentSpeed = speed * dt;

                // Compares squared planar distance with the squared step. For example, speed 10
                // and dt 0.02 give a 0.2 step: a target 0.15 away is snapped to, while a farther
                // one is approached by step/distance times the full heading. The container's y is
                // always forced to 0.
                if (GenericTool.GetDistanceWithoutYSq(target, transform.position) > currentSpeed * currentSpeed)
                {
                    var multiplier = currentSpeed / distance;

                    m_squad.SquadContainer.transform.position = new Vector3(
                        m_squad.SquadContainer.transform.position.x + multiplier * targetDirection.x,
                        0,
                        m_squad.SquadContainer.transform.position.z + multiplier * targetDirection.z);
                }
                else
                {
                    m_squad.SquadContainer.transform.position = new Vector3(target.x, 0, target.z);
                }
            }

            // Units and markers share indexes, so each unit walks to its own slot in the
            // formation.
            int turtleIndex = 0;
            for (int i = 0; i < m_squad.Units.Count; ++i)
            {
                var unit = m_squad.Units[i];

                var fakeTurtle = m_fakeTurtles[turtleIndex++];
                var position = fakeTurtle.transform.position;

                unit.SetDestination(position);
            }

            // With doors open and StopToShoot set, the squad aims at the player's first unit
            // instead of its travel heading.
            if (State == TurtleSquadState.DoorOpen && m_stopToShoot)
            {
                var playerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);

                if (playerSquad.FirstUnit != null)
                {
                    targetDirection = playerSquad.FirstUnit.Position - transform.position;
                    targetDirection.y = 0;

                    targetAngle = Mathf.Atan2(-targetDirection.z, targetDirection.x) + Mathf.PI / 2;
                    distanceAngle = GenericTool.GetDistanceAngle(currentAngle, targetAngle);
                }
            }

            // Base turn rate in radians per second, lowered while doors are open. It is passed
            // through the first unit's stats as the basic value of Turtle_VeerSpeed.
            var veerSpeed = 2.5f;

            if (State == TurtleSquadState.DoorOpen)
            {
                veerSpeed = 0.8f;
            }

            var turtleSpeed = ((Turtle)Squad.FirstUnit).GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Turtle_VeerSpeed, veerSpeed).FloatValue;

            var currentTurtleSpeed = turtleSpeed * dt;

            // Snaps to the target yaw if this tick's turn covers the remaining angle. Otherwise it
            // turns one step against the sign of distanceAngle. For example, 2.5 rad/s at dt 0.02
            // turns 0.05 rad per tick.
            if (Mathf.Abs(distanceAngle) <= currentTurtleSpeed)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, targetAngle * Mathf.Rad2Deg, transform.eulerAngles.z);
            }
            else
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, (currentAngle + currentTurtleSpeed * -Mathf.Sign(distanceAngle)) * Mathf.Rad2Deg, transform.eulerAngles.z);
            }

            m_oldDirection = targetDirection;
        }
    }

    /// <summary>
    /// Moving opens the current line's doors after 6 seconds, when not following and within 30
    /// units of the target's center of mass. DoorOpen closes them after TimeToCloseDoor.
    /// DestroyingLine waits 0.8 seconds and then resumes Moving or removes the whole squad.
    /// BackToDefense and Waiting hand over based on distance and on having a target.
    /// </summary>
    private void UpdateStates()
    {
        if (State == TurtleSquadState.Moving)
        {
            if (SquadToFollow == null && m_stateTime >= 6)
            {
                // The state stays Moving, so the check runs again next tick.
                if (m_squad.TargetSquad == null)
                    return;
                if (Vector3.Distance(m_squad.TargetSquad.CenterOfMass, transform.position) < 30)
                {
                    SetState(TurtleSquadState.DoorOpen);
                    for (int i = 0; i < Squad.Units.Count; ++i)
                    {
                        Turtle unit = Squad.Units[i] as Turtle;
                        if (unit.Line.IndexLine == m_currentLine)
                        {
                            unit.OpenDoor();
                        }
                    }
                }
            }
        }
        else if (State == TurtleSquadState.DoorOpen)
        {
            if (m_stateTime >= m_timeToCloseDoor)
            {
                SetState(TurtleSquadState.Moving);
                for (int i = 0; i < Squad.Units.Count; ++i)
                {
                    Turtle unit = Squad.Units[i] as Turtle;
                    if (unit.Line.IndexLine == m_currentLine)
                    {
                        unit.CloseDoor();
                    }
                }
            }
        }
        else if (State == TurtleSquadState.DestroyingLine)
        {
            if (m_stateTime >= 0.8f)
            {
                // No lines remain. The method broadcasts an opponent kill with the stored unit
                // info, empties the unit list and destroys this object, whose OnDestroy
                // unsubscribes from ticks.
                if (m_currentLine < 0)
                {
                    var killMsg = new UnitKilledMsg();
                    killMsg.UnitInfo = m_unitId;
                    killMsg.IsLeader = false;
                    killMsg.PlayerTag = CorePlayPlayerTag.Opponent;
                    Messenger.Broadcast("MSG_BATTLE_UNIT_KILLED", killMsg);
                    Squad.Units.Clear();

                    GameObject.Destroy(gameObject);
                }
                else
                {
                    SetState(TurtleSquadState.Moving);
                }
            }
        }
        else if (State == TurtleSquadState.BackToDefense)
        {
            if(Vector3.Distance(m_positionToDefend, transform.position) < 5)
            {
                SetState(TurtleSquadState.Waiting);
            }
        }
        else if (State == TurtleSquadState.Waiting)
        {
            if (m_squad.TargetSquad != null)
            {
                SetState(TurtleSquadState.Moving);
            }
        }
    }

    private void CheckLife()
    {
        for (int i = 0; i < m_squad.Units.Count; ++i)
        {
            Turtle unit = m_squad.Units[i] as Turtle;
            if (unit.Line.IndexLine == m_currentLine && unit.Life > 0)
            {
                return;
            }
        }

        for (int i = 0; i < m_squad.Units.Count; ++i)
        {
            Turtle unit = m_squad.Units[i] as Turtle;
            if (unit.Line.IndexLine == m_currentLine)
            {
                unit.WaitLineKilled = false;
                unit.DoReallyKill();
            }
            else
            {
                unit.SurpriseAnimation();
            }
            unit.Stop();
        }

        --m_currentLine;
        SetState(TurtleSquadState.DestroyingLine);
    }

    /// <summary>
    /// Picks the raw target by priority: the target squad's first unit, then the followed squad's
    /// center, then the squad's own position while stopped to shoot, then the defend point. It
    /// advances the steered point one step toward it, follows the navmesh path, and pushes the
    /// heading away from nearby walls.
    /// </summary>
    private void UpdateTargetPosition(float dt)
    {
        var targetSquad = m_squad.TargetSquad;

        // Stays at the origin when no rule below supplies a target.
        var targetPosition = Vector3.zero;

        if (targetSquad != null && targetSquad.Count > 0)
        {
            targetPosition = targetSquad.FirstUnit.Position;
        }

        if (SquadToFollow != null)
        {
            targetPosition = SquadToFollow.Squad.CenterOfMass;
        }

        if (State == TurtleSquadState.DoorOpen && m_stopToShoot)
        {
            targetPosition = transform.position;
        }

        if (State == TurtleSquadState.BackToDefense)
        {
            targetPosition = m_positionToDefend;
        }

        var direction = targetPosition - transform.position;
        direction.y = 0;

        var distance = direction.magnitude;

        var speed = m_speed * 1;

        if (SquadToFollow != null)
        {
            speed = speed * FollowSpeedFactor;

            if (Vector3.Distance(transform.position, SquadToFollow.transform.position) < 20)
            {
                speed = 0;
            }
        }

        var currentSpeed = speed * dt;

        if (GenericTool.GetDistanceWithoutYSq(targetPosition, transform.position) > currentSpeed * currentSpeed)
        {
            var multiplier = currentSpeed / distance;

            m_targetPosition = new Vector3(m_targetPosition.x + multiplier * direction.x, 0, m_targetPosition.z + multiplier * direction.z);
        }
        else
        {
            m_targetPosition = new Vector3(targetPosition.x, 0, targetPosition.z);
        }

        // A complete path with a false result returns here, skipping wall steering for this tick.
        var inRange = Unit.NavPathWrapper.CalculatePath(transform.position, targetPosition, SoldiersManager.NavmeshPassableMask);

        if (Unit.NavPathWrapper.status == NavMeshPathStatus.PathComplete && !inRange)
        {
            return;
        }

        if (inRange)
        {
            var corners = Unit.NavPathWrapper.corners;

            // Corner 0 is the start, so corner 1 is the next waypoint to head for.
            if (corners.Length >= 2)
            {
                m_targetPosition = corners[1];
            }
        }

        direction = m_targetPosition - transform.position;

        var originalDirection = direction;

        var rightBlocked = false;
        var leftBlocked = false;

        var actualDistance = direction.magnitude;

        // Each side is probed at 90 degrees and, only if that misses, at 45 degrees. A hit on
        // either probe pushes along the 90 degree direction. For example, a wall 3 units to the
        // right pushes the heading 9 units to the left.
        Vector3 rightProbe = s_right * direction;
        rightProbe.Normalize();

        Vector3 leftProbe = s_left * direction;
        leftProbe.Normalize();

        RaycastHit hit;
        var start = transform.position;

        float distanceToDecrease;
        Ray ray = new Ray(start, rightProbe);
        if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            rightBlocked = true;

            Debug.DrawLine(start, start + rightProbe * DistanceFromWalls, Color.green, DistanceFromWalls);

            distanceToDecrease = DistanceFromWalls - hit.distance;

            distanceToDecrease *= PushCoef;

            Debug.DrawLine(start, start + rightProbe * distanceToDecrease, Color.red, distanceToDecrease);

            direction += rightProbe * distanceToDecrease;
            direction.y = 0;
        }
        else
        {
            var rightDiagonalProbe = s_right45 * direction;
            rightDiagonalProbe.Normalize();

            ray = new Ray(start, rightDiagonalProbe);
            if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                rightBlocked = true;

                Debug.DrawLine(start, start + rightDiagonalProbe * DistanceFromWalls, Color.green, DistanceFromWalls);

                distanceToDecrease = DistanceFromWalls - hit.distance;

                distanceToDecrease *= PushCoef;

                Debug.DrawLine(start, start + rightProbe * distanceToDecrease, Color.red, distanceToDecrease);

                direction += rightProbe * distanceToDecrease;
                direction.y = 0;
            }
            else
            {
                Debug.DrawLine(start, start + rightDiagonalProbe * DistanceFromWalls, Color.black, DistanceFromWalls);
            }
        }

        ray = new Ray(start, leftProbe);
        if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            leftBlocked = true;

            Debug.DrawLine(start, start + leftProbe * DistanceFromWalls, Color.blue, DistanceFromWalls);

            distanceToDecrease = DistanceFromWalls - hit.distance;

            distanceToDecrease *= PushCoef;

            Debug.DrawLine(start, start + leftProbe * distanceToDecrease, Color.cyan, distanceToDecrease);

            direction += leftProbe * distanceToDecrease;
            direction.y = 0;
        }
        else
        {
            var leftDiagonalProbe = s_left45 * direction;
            leftDiagonalProbe.Normalize();

            ray = new Ray(start, leftDiagonalProbe);
            if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                leftBlocked = true;

                Debug.DrawLine(start, start + leftDiagonalProbe * DistanceFromWalls, Color.blue, DistanceFromWalls);

                distanceToDecrease = DistanceFromWalls - hit.distance;

                distanceToDecrease *= PushCoef;

                Debug.DrawLine(start, start + leftProbe * distanceToDecrease, Color.cyan, distanceToDecrease);

                direction += leftProbe * distanceToDecrease;
                direction.y = 0;
            }

            Debug.DrawLine(start, start + leftDiagonalProbe * DistanceFromWalls, Color.black, DistanceFromWalls);
        }

        direction = Vector3.Lerp(direction, direction, 0.003f);

        Debug.DrawLine(start, start + direction);

        // In a corridor blocked on both sides the pushes would fight each other, so the unsteered
        // heading is kept.
        if (rightBlocked && leftBlocked)
        {
            direction = originalDirection;
        }

        // Keeps the original distance but uses the steered heading.
        direction.Normalize();
        m_targetPosition = transform.position + direction * actualDistance;
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    /// <summary>
    /// Resets the timer so each state's timeout counts from its entry.
    /// </summary>
    private void SetState(TurtleSquadState state)
    {
        m_state = state;
        m_stateTime = 0;
    }
}
