/*
 * Action node that moves the AI squad either to a leave point or, while retreating, to a buff
 * point or a patrol circuit of named scene objects. CheckAITroopsEnergyValue's static IsRetreat
 * picks the branch. Without a retreat, the squad heads to the object named LeavePoint. During a
 * retreat it uses SpawnController's buff point, and when that is Vector3.zero it cycles through
 * RetreatPoint's objects around the AI faction's living tower. A move command is sent while the
 * squad is more than 5 units from the chosen spot; once within that, the static IsBack flag is
 * cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class AIRetreatToPoint : BehaviorNode
{
    /// <summary>
    /// Must name an existing scene object, because its transform is read directly whenever the
    /// squad is not retreating.
    /// </summary>
    [Order(1)]
    public string LeavePoint;
    /// <summary>
    /// Comma-separated object names, split without trimming, so names must match exactly. Names not
    /// found in the scene are skipped, which can leave the patrol list short or empty.
    /// </summary>
    [Order(2)]
    public string RetreatPoint;
    /// <summary>
    /// Radius around the tower within which the squad keeps cycling points in order instead of
    /// jumping to the nearest one. It is stored squared in m_patrolRangeSqr.
    /// </summary>
    [Order(3)]
    public float PatrolRange;

    List<Vector3> m_patrolPoints;
    float m_patrolRangeSqr;
    bool m_initialize;
    /// <summary>
    /// −1 means no point has been chosen yet, which forces the nearest-point pick on first use.
    /// </summary>
    int m_patrolIndex = -1;

    public AIRetreatToPoint()
    {
        ;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(300, 60f);
        }
    }

    /// <summary>
    /// Runs once, on the first update. Point positions are captured then and never refreshed.
    /// </summary>
    void Initialize()
    {
        m_initialize = true;
        string[] retreatPoints = RetreatPoint.Split(',');
        var pointSize = retreatPoints.Length;
        m_patrolPoints = new List<Vector3>();
        for (int i = 0; i < pointSize; ++i)
        {
            var point = GameObject.Find(retreatPoints[i]);
            if (point != null)
            {
                m_patrolPoints.Add(point.transform.position);
            }
        }
        m_patrolRangeSqr = PatrolRange * PatrolRange;
    }


    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialize)
        {
            Initialize();
        }

        var squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());

        if (squad == null || squad.Count == 0)
        {
            return NodeState.Fail;
        }

        Vector3 position;
        if (CheckAITroopsEnergyValue.IsRetreat)
        {
            position = SpawnController.Instance.GetBuffPoint(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
            if (position == Vector3.zero)
            {
                var retreat = GameObject.Find(RetreatPoint);
                position = GetNextPoint(squad.CenterOfMass);
            }
        }
        else
        {
            var leave = GameObject.Find(LeavePoint);
            position = leave.transform.position;
        }

        if (Vector3.Distance(squad.CenterOfMass, position) > 5)
        {
            var cmd = CorePlayManager.Instance.CmdHelper.CreateCmdMoveLastFormation(position);
            CorePlayManager.Instance.ApplyCommand(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), cmd);
        }
        else
        {
            // Arrival clears IsBack, which CheckAITroopsEnergyValue checks before it can succeed.
            CheckAITroopsEnergyValue.IsBack = false;
        }

        return NodeState.Success;
    }

    /// <summary>
    /// Inside PatrolRange of the tower, with a point already chosen, it moves to the next point
    /// (wrapping) once the squad is close to the current one. Otherwise it jumps to the nearest
    /// point. For example, with 3 points and index 2 reached, (2+1)%3 = 0.
    /// </summary>
    private Vector3 GetNextPoint(Vector3 curPos)
    {
        var centerSquad = PVPComLoader.Instance.GetAliveTower(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        if (centerSquad == null || centerSquad.Count == 0 || m_patrolPoints.Count == 0)
        {
            return curPos;
        }

        if (true)
        {
            Vector3 dis = curPos - centerSquad.FirstUnit.Position;
            if (m_patrolIndex != -1 && dis.sqrMagnitude <= m_patrolRangeSqr)
            {
                // The squared distance must be under 5, which means within about 2.24 units.
                if ((curPos - m_patrolPoints[m_patrolIndex]).sqrMagnitude < 5)
                {
                    m_patrolIndex = (m_patrolIndex + 1) % m_patrolPoints.Count;
                }
            }
            else
            {
                m_patrolIndex = GetNearbyPointIndex(curPos, m_patrolPoints);
            }
        }

        // At least one patrol point exists here; with none, the squad's own position was returned above.
        return m_patrolPoints[m_patrolIndex];
    }

    /// <summary>
    /// Linear scan that returns the first index with the smallest squared distance. An empty list
    /// returns 0.
    /// </summary>
    private int GetNearbyPointIndex(Vector3 thePos, List<Vector3> points)
    {
        int pointsCount = points.Count;

        int nearestIndex = 0;
        float nearestSqrDis = float.MaxValue;
        for (int i = 0; i < pointsCount; i++)
        {
            var pos = points[i];
            var sqrDis = (pos - thePos).sqrMagnitude;
            if (sqrDis < nearestSqrDis)
            {
                nearestIndex = i;
                nearestSqrDis = sqrDis;
            }
        }
        return nearestIndex;
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new AIRetreatToPoint();
        copy.LeavePoint = LeavePoint;
        copy.RetreatPoint = RetreatPoint;
        copy.PatrolRange = PatrolRange;
        return copy;
    }
}
