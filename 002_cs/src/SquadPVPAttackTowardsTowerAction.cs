/*
 * Drives a PvP squad toward its patrol destination, engages enemies within WarningDistance, and
 * after losing a target turns on the nearest computer-team tower. Movement orders are throttled by
 * TryToMove to one per MOVE_INTERVAL of CorePlayManager logic time. The first order is staggered
 * by a random offset from LSRandom. Patrol and Follow alternate, and Initialise sets Patrol again
 * after a Reset, so None is never handled. The node never succeeds or fails; it always returns
 * Running.
 */
using System;
using System.Collections.Generic;
using LockStep;
using UnityEngine;

#region Namespaces

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

#endregion Namespaces

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadPVPAttackTowardsTowerAction : BehaviorNode
{
    private enum OnMapSoldierState
    {
        None = 0,
        Follow,
        Patrol
    }

    private const float UpdateDelay = 0.1f;
    private const float DistanceFromWalls = 12;
    private const float PushCoef = -2;
    private const float LerpMove = 0.15f;

    /// <summary>
    /// Minimum logic time, in seconds, between two formation orders.
    /// </summary>
    private const float MOVE_INTERVAL = 1f;

    public float WarningDistance;
    public float PursuitDistance;
    public bool IsGotoSpawnPoint;

    /// <summary>
    /// Logic time of the last order. Initialised 0.3 to 0.8 in the past, so the first move waits
    /// 0.2 to 0.7 more.
    /// </summary>
    private float m_moveTimer;


    private static bool s_quaternionInitialized;
    private static Quaternion s_right;
    private static Quaternion s_left;
    private static Quaternion s_right45;
    private static Quaternion s_left45;
    private Vector3 m_destination;

    private bool m_initialized;
    private float m_nextTimer;

    private OnMapSoldierState m_state;

    public SquadPVPAttackTowardsTowerAction()
    {
    }

    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 100);
        }
    }

    /// <summary>
    /// Among enemy computer-team squads of the front or back tower type, returns the one whose
    /// first unit is nearest to the owner's first unit by squared distance. Returns null when none
    /// exist.
    /// </summary>
    private Squad FindClosetTower()
    {
        Squad squad = CurrentOwner as Squad;
        List<Squad> towerList = SoldiersManager.Instance.GetEnemySquadByFactionsId(squad.FactionsId, UnitTeamType.Computer, new cs.EnmCorpsType[] { (cs.EnmCorpsType)EnvironmentController.Instance.FrontTowerType, (cs.EnmCorpsType)EnvironmentController.Instance.BackTowerType });
        if (towerList.Count == 0) {
            return null;
        }
        float shortestDistance = float.MaxValue;
        int closetIndex = -1;
        for (int i = 0; i < towerList.Count; i++) {
            var t = towerList[i];
            float dist = (t.FirstUnit.Position - squad.FirstUnit.Position).sqrMagnitude;
            if (dist < shortestDistance) {
                closetIndex = i;
                shortestDistance = dist;
            }
        }
        return towerList[closetIndex];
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
        m_state = OnMapSoldierState.Patrol;
        Squad squad = BehaviorNode.CurrentOwner as Squad;
        squad.FollowerSquad = true;
        m_moveTimer = CorePlayManager.Instance.LogicTime - LSRandom.Range(0.3f,0.8f);
        m_destination = squad.PatrolDestination;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var squad = BehaviorNode.CurrentOwner as Squad;

        if (!m_initialized)
        {
            Initialise();
        }

        if (squad.WaitForMove > 0)
        {
            return NodeState.Running;
        }

        // Entering Follow issues no move this update. Outside Follow, the squad is re-ordered
        // toward the destination, throttled, while farther than 8 units (64 squared).
        switch (m_state)
        {
            case OnMapSoldierState.Patrol:
                {
                    if (IsInWarningRange(squad))
                    {
                        m_state = OnMapSoldierState.Follow;
                    }
                    else if ((squad.CenterOfMass - m_destination).sqrMagnitude > 8f *8f)
                    {
                        TryToMove(squad, m_destination);
                    }
                    break; 
                }
            case OnMapSoldierState.Follow:
                {
                    if (IsInPursuitRange(squad))
                    {
                        PursuitProcess(squad, squad.TargetSquad);
                    }
                    else
                    {
                        // IsInPursuitRange has just cleared TargetSquad, so a tower replaces it;
                        // with no tower the squad resumes its patrol point.
                        Squad closestTower = FindClosetTower();
                        if (closestTower != null) {
                            squad.TargetSquad = closestTower;
                            m_destination = closestTower.FirstUnit.Position;
                            PursuitProcess(squad,squad.TargetSquad);
                        }
                        else {
                            m_destination = squad.PatrolDestination;
                        }
                        m_state = OnMapSoldierState.Patrol;
                    }
                }
                break;
        }

        return NodeState.Running;
    }
    

    /// <summary>
    /// Returns false for a missing or empty target, and true without moving when within 8 units.
    /// Otherwise it orders a throttled move to the target's centre, and turns the squad with a
    /// fixed-point direction only if that order was actually issued.
    /// </summary>
    private bool PursuitProcess(Squad ownerSquad, Squad targetSquad) {
        if (targetSquad == null)
            return false;
        if (targetSquad.Count == 0) {
            return false;
        }
        var squadPosition = ownerSquad.CenterOfMass;
        
        if ((ownerSquad.CenterOfMass - targetSquad.CenterOfMass).sqrMagnitude < 8 * 8) {
            return true;
        }
        FVector3 direction = new FVector3(targetSquad.CenterOfMass) - new FVector3(squadPosition);
        direction.Normalize();
        if (TryToMove(ownerSquad, targetSquad.CenterOfMass)) {
            SquadFollowPlayerAction.ChangeDirectionPVP(ownerSquad, direction, squadPosition);
        }
        return true;
    }

    /// <summary>
    /// Measures from the first unit, not the centre of mass, and hands a fixed-point radius to the
    /// enemy search.
    /// </summary>
    private bool IsInWarningRange(Squad squad)
    {
        var squadPosition = squad.FirstUnit.Position;
        FInt dist = FInt.Create((double)WarningDistance);
        Squad enemySquad =
            SoldiersManager.Instance.GetEnemySquadByFactionsId(squad.FactionsId ,squadPosition, dist);

        if (enemySquad != null && enemySquad.Count > 0) {
            squad.TargetSquad = enemySquad;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares the target's first unit with the owner's centre of mass. On failure it clears
    /// TargetSquad, so callers must pick a new target.
    /// </summary>
    private bool IsInPursuitRange(Squad squad) {
        var squadPosition = squad.FirstUnit.Position;
        Squad targetSquad = squad.TargetSquad;
        if (targetSquad != null && targetSquad.Count > 0) {
            if ((targetSquad.FirstUnit.Position - squad.CenterOfMass).sqrMagnitude <
                PursuitDistance * PursuitDistance) {
                return true;
            }
        }
        squad.TargetSquad = null;
        return false;
    }
    /// <summary>
    /// Returns false and keeps the old timestamp when less than MOVE_INTERVAL has passed; e.g. last
    /// order at 10.0, a call at 10.6 is skipped and one at 11.0 moves.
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
    /// The next update runs Initialise again, which resets the destination and restarts the move
    /// stagger.
    /// </summary>
    public override void Reset()
    {
        m_initialized = false;
        m_state = OnMapSoldierState.None;
    }

    #region Serialisation

    protected override BehaviorNode CopyInternal()
    {
        var copy = new SquadPVPAttackTowardsTowerAction();
        copy.WarningDistance = WarningDistance;
        copy.PursuitDistance = PursuitDistance;
        copy.IsGotoSpawnPoint = IsGotoSpawnPoint;

        return copy;
    }

    #endregion Serialisation
}
