/*
 * Drives a squad as a behavior-tree node. Each update does nothing while the squad's WaitForMove
 * is positive. Otherwise it looks for an enemy squad within WarningDistance; if one is found, it
 * stores it as TargetSquad, moves toward it and turns the formation to face it. With no such
 * enemy, the squad heads for the nearest enemy back-tower squad and stops ordering moves once its
 * center of mass is within 5 units. Every move goes through TryToMove, which allows at most one
 * order per MOVE_INTERVAL of logic time, and the node reports Running on every update.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadBarrackSpawnAIAction : BehaviorNode 
{
    /// <summary>
    /// The blend factor in ComputeDirection is UpdateDelay * LerpMove = 0.1 * 0.15 = 0.015 per
    /// call, a fixed step rather than one based on frame time.
    /// </summary>
    private const float UpdateDelay = 0.1f;
    private const float DistanceFromWalls = 12;
    /// <summary>
    /// Negative, so the push points away from the side that was hit: a wall 4 units away along the
    /// right ray gives (12 - 4) * -2 = -16, which is 16 units to the left.
    /// </summary>
    private const float PushCoef = -2;
    private const float LerpMove = 0.15f;
    private const float MOVE_INTERVAL = 1.0f;

    /// <summary>
    /// Static rotations about the up axis, shared by every instance and filled in by the first
    /// Initialise call.
    /// </summary>
    private static bool s_quaternionInitialized = false;
    private static Quaternion s_right;
    private static Quaternion s_left;
    private static Quaternion s_right45;
    private static Quaternion s_left45;

    private enum OnMapSoldierState
    {
        None,
        Follow,
        Patrol,
    }

    /// <summary>
    /// Set from PatrolDestination in Initialise, then overwritten with the nearest tower's position
    /// whenever a tower is found.
    /// </summary>
    private Vector3 m_destination;
    private bool m_initialized = false;
    private Vector3 m_direction;
    private float m_nextTimer;
    private OnMapSoldierState m_state = OnMapSoldierState.None;
    /// <summary>
    /// Logic time of the last accepted move order; because it starts at 0, the first order is
    /// accepted only once LogicTime reaches 1.0.
    /// </summary>
    private float m_moveTimer = 0f;

    /// <summary>
    /// Range passed to FindTarget; with the default 0, only an enemy whose center of mass coincides
    /// with the owner's passes the squared-distance test.
    /// </summary>
    public float WarningDistance = 0f;
    public float PursuitDistance = 0f;
    public bool IsGotoSpawnPoint = false;

    /// <summary>
    /// Scratch lists reused and cleared by each FindTarget call; m_sortWeight and m_squadToBeFind
    /// are parallel, so index i of one belongs to index i of the other.
    /// </summary>
    private List<Squad> m_squadEnemys = new List<Squad>();
    private List<int> m_sortWeight = new List<int>();
    private List<Squad> m_squadToBeFind = new List<Squad>();
    private int enemyFactionId;
    
    public SquadBarrackSpawnAIAction()
        : base()
    {
    }
    
    public override Vector2 EditorSize
    {
        get { return new Vector2(200, 100); }
    }

    /// <summary>
    /// Returns the computer-team back-tower squad of enemyFactionId nearest the owner's first unit
    /// by squared distance, or null when there are none; a finite distance to the first tower
    /// replaces the float.MaxValue start, so i is set by the loop.
    /// </summary>
    private Squad FindClosetTower()
    {
        var ownerSquad = CurrentOwner as Squad;
        var towers = SoldiersManager.Instance.GetPlayerSquadByFactionsId(enemyFactionId, UnitTeamType.Computer, (cs.EnmCorpsType)EnvironmentController.Instance.BackTowerType, (cs.EnmCorpsType)EnvironmentController.Instance.BackTowerType);
        if (towers.Count == 0) return null;
        float closetDistance = float.MaxValue;
        int i = -1;
        for (int j = 0; j < towers.Count; ++j)
        {
            var sqrDistance = (towers[j].FirstUnit.Position - ownerSquad.FirstUnit.Position).sqrMagnitude;
            if (sqrDistance < closetDistance)
            {
                i = j;
                closetDistance = sqrDistance;
            }
        }
        return towers[i];
    }

    /// <summary>
    /// Picks the in-range enemy squad with the highest weight: 1000000 for Player-team squads,
    /// 100000 for other non-tower squads and 10000 for front or back towers, each plus
    /// distance.Inverse.IntValue. Squads of the owner's faction, and squads whose first unit is
    /// missing or cannot be attacked, are skipped. Returns null when nothing is in range.
    /// </summary>
    private Squad FindTarget(FInt range)
    {
        var ownerSquad = CurrentOwner as Squad;

        m_squadEnemys.Clear();
        m_sortWeight.Clear();
        m_squadToBeFind.Clear();

        var squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; ++i)
        {
            var squad = squads[i];
            if (squad.FactionsId == ownerSquad.FactionsId)
            {
                continue;
            }
            else if (squad.FirstUnit == null || !squad.FirstUnit.CanBeAttacked())
            {
                continue;
            }
            m_squadEnemys.Add(squad);
        }

        for (int i = 0; i < m_squadEnemys.Count; ++i)
        {
            Squad squad = m_squadEnemys[i];
            // Squared distance, compared with range squared so no square root is needed; for
            // example, range 8 admits squads at a squared distance of at most 64.
            var distance = (FInt)(squad.CenterOfMass - ownerSquad.CenterOfMass).sqrMagnitude;
            if (distance <= range * range)
            {
                // A Player-team squad also falls into the if/else below, so it is listed twice:
                // once at the 1000000 tier and once at a lower tier.
                if (squad.TeamType == UnitTeamType.Player)
                {
                    m_sortWeight.Add(1000000 + distance.Inverse.IntValue);
                    m_squadToBeFind.Add(squad);
                }
                if ((int)squad.FirstUnit.PartBattleUnitInfo.UnitSubType != EnvironmentController.Instance.FrontTowerType && (int)squad.FirstUnit.PartBattleUnitInfo.UnitSubType != EnvironmentController.Instance.BackTowerType)
                {
                    m_sortWeight.Add(100000 + distance.Inverse.IntValue);
                    m_squadToBeFind.Add(squad);
                }
                else
                {
                    m_sortWeight.Add(10000 + distance.Inverse.IntValue);
                    m_squadToBeFind.Add(squad);
                }
            }
        }

        // Strict > keeps the earliest entry on ties, and because the maximum starts at 0, an entry
        // wins only with a positive weight.
        int maxWeight = 0;
        int maxWeightIndex = -1;
        for (int i = 0; i < m_sortWeight.Count; ++i)
        {
            if (m_sortWeight[i] > maxWeight)
            {
                maxWeightIndex = i;
                maxWeight = m_sortWeight[i];
            }
        }

        return maxWeightIndex == -1 ? null : m_squadToBeFind[maxWeightIndex];
    }

    /// <summary>
    /// Runs on the first update after construction or Reset. It marks the owner as a follower squad
    /// and picks the faction to attack: one of the controlled player's enemies when the owner
    /// belongs to the controlled player's faction, otherwise the controlled player's faction.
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
        m_state = OnMapSoldierState.None;

        var ownerSquad = CurrentOwner as Squad;
        ownerSquad.FollowerSquad = true;

        if (BattleDataCenter.Instance.CtrledPlayerFactionId == ownerSquad.FactionsId)
        {
            enemyFactionId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
        }
        else 
        {
            enemyFactionId = BattleDataCenter.Instance.CtrledPlayerFactionId;
        }
      
        m_destination = ownerSquad.PatrolDestination;
    }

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

        // IsInWarningRange writes the found enemy into ownerSquad.TargetSquad, which
        // PursuitProcess then reads.
        if (IsInWarningRange(ownerSquad))
        {
            PursuitProcess(ownerSquad, ownerSquad.TargetSquad);
            return NodeState.Running;
        }

        var towerSquad = FindClosetTower();
      

        if (towerSquad != null)
        {
            m_destination = towerSquad.FirstUnit.Position;
            // The 5-unit threshold stops new orders once the squad has reached the tower; outside
            // it, TryToMove may still refuse until the interval has passed.
            if (Vector3.Distance(ownerSquad.CenterOfMass, m_destination) > 5f)
            {
                TryToMove(ownerSquad, m_destination);
            }
            return NodeState.Running;
        }
     
        return NodeState.Running;
    }

    /// <summary>
    /// Points m_direction at the target and asks for a move to its center of mass. The formation is
    /// turned through ChangeDirectionPVP only when TryToMove accepted the order, so both happen at
    /// most once per MOVE_INTERVAL. Returns false only for a null target.
    /// </summary>
    private bool PursuitProcess(Squad ownerSquad, Squad targetSquad)
    {
        var currentPosition = ownerSquad.CenterOfMass;
        if (targetSquad == null)
        {
            return false;
        }

        m_direction = targetSquad.CenterOfMass - currentPosition;
        m_direction.Normalize();

        if (TryToMove(ownerSquad, targetSquad.CenterOfMass))
        {
            SquadFollowPlayerAction.ChangeDirectionPVP(ownerSquad, m_direction, currentPosition);
        }

        return true;
    }

    private bool IsInWarningRange(Squad squad)
    {
        var towerPosition = squad.FirstUnit.Position;
        var warningDistance = FInt.Create(this.WarningDistance);
        var targetSquad = FindTarget(warningDistance);
        if (targetSquad != null)
        {
            squad.TargetSquad = targetSquad;
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when TargetSquad has units and its center of mass is strictly closer than
    /// PursuitDistance; for example, 10 means a squared distance under 100.
    /// </summary>
    private bool IsInPursuitRange(Squad squad)
    {
        var towerPosition = squad.FirstUnit.Position;

        var targetSquad = squad.TargetSquad;
        if (targetSquad != null && targetSquad.Count > 0)
        {

            if ((targetSquad.CenterOfMass - squad.CenterOfMass).sqrMagnitude < this.PursuitDistance * this.PursuitDistance)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Steers m_direction toward the next navmesh path corner and away from nearby walls; if the
    /// path is invalid, incomplete or has no corners, it returns without touching m_direction.
    /// </summary>
    private void ComputeDirection(Vector3 position, Vector3 destination)
    {
        var direction = Vector3.zero;
        var valid = Unit.NavPathWrapper.CalculatePath(position, destination, SoldiersManager.NavmeshPassableMask);
        if (valid && (Unit.NavPathWrapper.status == NavMeshPathStatus.PathComplete))
        {
            var corners = Unit.NavPathWrapper.corners;
            if (corners.Length >= 2)
            {
                // corners[1] is the first waypoint after corners[0]; when there is a single
                // corner, that corner is used instead.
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

        // The side rays are built from the previous m_direction, not from the new path direction.
        var tmpRight = s_right * m_direction;
        tmpRight.Normalize();
        var tmpLeft = s_left * m_direction;
        tmpLeft.Normalize();

        RaycastHit hit;
        var ray = new Ray(position, tmpRight);
        // The 90-degree ray is tried first and the 45-degree ray only if it misses; a hit adds a
        // push scaled by how far inside DistanceFromWalls the wall is. The left side below follows
        // the same order.
        if (Physics.Raycast(ray, out hit, DistanceFromWalls, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            Debug.DrawLine(position, position + tmpRight * DistanceFromWalls, Color.green, DistanceFromWalls);
            intersectionDistance = DistanceFromWalls - hit.distance;
            intersectionDistance *= PushCoef;
            Debug.DrawLine(position, position + tmpRight * intersectionDistance, Color.red, intersectionDistance);
            direction += tmpRight * intersectionDistance;
        }
        else
        {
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

        m_direction = Vector3.Lerp(m_direction, direction, UpdateDelay * LerpMove);
        Debug.DrawLine(position, position + m_direction);
    }

    /// <summary>
    /// Accepts a move only if at least MOVE_INTERVAL of logic time has passed since the last
    /// accepted one; for example, last at 2.8 and now 3.4 gives 0.6 &lt; 1, so the call returns
    /// false without moving.
    /// </summary>
    private bool TryToMove(Squad squad, Vector3 destination)
    {
        if (CorePlayManager.Instance.LogicTime - m_moveTimer < MOVE_INTERVAL)
        {
            return false;
        }
        m_moveTimer = CorePlayManager.Instance.LogicTime;
        SoldiersManager.Instance.MoveSquadLastFormation(squad, destination);
        return true;
    }

    /// <summary>
    /// Clears only the initialization flag and the state; m_moveTimer, m_destination and
    /// m_direction keep their values, so the move interval still counts from the last order.
    /// </summary>
    public override void Reset()
    {
        m_initialized = false;
        m_state = OnMapSoldierState.None;
    }

    /// <summary>
    /// Copies only the three inspector settings; the copy starts uninitialized and with empty
    /// scratch lists.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        var output = new SquadBarrackSpawnAIAction();
        output.WarningDistance = this.WarningDistance;
        output.PursuitDistance = this.PursuitDistance;
        output.IsGotoSpawnPoint = this.IsGotoSpawnPoint;
        return output;
    }
}
