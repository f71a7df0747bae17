/*
 * Spreads a squad's units evenly along a drawn line. MoveGroup resamples the line into points one
 * step apart, orients the unit order toward the nearer end and gives each unit a point. If any
 * unit fails, it falls back to resampling at squad spacing and trying further points per unit,
 * then moves mercenaries to the middle of the used positions. ResetUnitPosition re-targets a
 * single unit at the point whose index equals its OrderId, which MoveGroup assigns. The helper
 * line and lists are fields reused and overwritten on every call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using cs;
using dataconfig;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 均匀的部队移动止方式
/// </summary>
public class SoldierMovementEven : SoldierMovement
{
    private LineNormal m_helpLine = new LineNormal();
    private List<Vector3> m_helpUsedVec3List = new List<Vector3>();       
    private List<Vector3> m_helpUsedPointsList = new List<Vector3> ();
    private List<Unit> m_mercenaryList = new List<Unit>();
    private List<Unit> m_soldierList = new List<Unit>();

    const float LineLengthFactor = 10; // 与线段相乘不能小于总间隔
    const int LineCountMinimum = 2; // 至少2条线才能完成目的位置生成

    public SoldierMovementEven (SoldiersManager manager) : base(manager)
    {
    }

    public override bool CouldUse(Squad group, LineNormal line)
    {
        // Example: 5 units at spacing 2 need a line longer than 1, since Length × 10 must exceed
        // 10.
        return group != null && (line.Length * LineLengthFactor > group.Count * group.Spacing);
    }

    /// <summary>
    /// 只重新设置部队中处于中间位置的兵坐标
    /// </summary>
    public override bool ResetUnitPosition(Squad group, LineNormal line, Unit unitToReset)
    {
        if (line.PointCount < LineCountMinimum)
        {
            return false;
        }
        if (!CouldUse(group, line))
        {
            Debug.Log("can use = false");
            return false;
        }

        DebugShow = true;

        int wantedPositionsCount = 0;

        // Example: length 8 with 5 units gives step 2; a single unit is clamped to divisor 1, so
        // step is the whole length.
        var step = line.Length / Mathf.Max(1, (group.Count - 1));

        m_helpLine.Initialize(line, step);
        var simplified = m_helpLine;

        if (simplified.PointCount < LineCountMinimum)
        {
            Debug.Log("simplified.PointCount < LineCountMinimum " + simplified.PointCount + " + " + LineCountMinimum + " step " + step);
            return false;
        }


        // Relies on OrderId from a previous MoveGroup over the same resampled line.
        var point = simplified.GetPoint(unitToReset.OrderId);

        var wantedPosition = point.Position;

        if (IsPositionWalkable(wantedPosition))
        {
            var result = unitToReset.SetDestination(wantedPosition);

            //显示调试线
            if (result && IsPositionAvailable(wantedPosition, null, group.Spacing/2))
            {
                wantedPositionsCount++;
            }
        }
        // Returns true whenever the line is usable, even if the point was not walkable or
        // SetDestination failed.
        return true;
    }

    public override bool MoveGroup (Squad group, LineNormal line)
    {
        if (line.PointCount < LineCountMinimum)
        {
            return false;
        }
        if (!CouldUse (group, line))
        {
            Debug.Log ("can use = false");
            return false;
        }

        DebugShow = true;

        var step = line.Length / Mathf.Max (1, (group.Count - 1));
        m_helpLine.Initialize (line, step);
        var simplified = m_helpLine;

        if (simplified.PointCount < LineCountMinimum)
        {
            Debug.Log ("simplified.PointCount < LineCountMinimum " + simplified.PointCount + " + " + LineCountMinimum + " step " + step);
            return false;
        }

        var order = OrderByOrderId (group);

        var first = order[0];
        var last = order[order.Count - 1];


        //交换兵下标如果第一个离终点比较近就反过来
        var first1 = simplified.GetPosition (0);
        var first2 = simplified.GetPosition (simplified.PointCount - 1);
        var distanceFirst1 = Vector3.Distance (first.Position, first1);
        var distanceFirst2 = Vector3.Distance (first.Position, first2);
        var distanceLast1 = Vector3.Distance (last.Position, first1);
        var distanceLast2 = Vector3.Distance (last.Position, first2);

        // Example: first unit 9 from the start and 1 from the end, last unit 1 from the start and
        // 9 from the end: 9+9 > 1+1, so the order is reversed and each end unit takes the point
        // nearer to it.
        if (distanceFirst1 + distanceLast2 > distanceFirst2 + distanceLast1)
        {
            order.Reverse ();
        }

        m_helpUsedVec3List.Clear ();
        List<Vector3> usedPositions = m_helpUsedVec3List;

        int wantedPositionsCount = 0;

        //点太多
        if (step > group.Spacing)
        {
            if (simplified.PointCount < group.Count)//点平均间隔小于兵之间的间隔
            {
                Debug.LogWarning (simplified.PointCount + " points generated " + group.Count + " needed");
                return false;
            }
            int index = 0;
            for (int i = 0; i < order.Count; i++)//遍历每个士兵
            {
                var entity = order[i];

                var point = simplified.GetPoint (index);

                // OrderId records the point index even if placement fails, for ResetUnitPosition.
                entity.OrderId = index;

                ++index;
                var wantedPosition = point.Position;

                if (IsPositionWalkable (wantedPosition))
                {
                    var result = entity.SetDestination (wantedPosition);
                    if (result && IsPositionAvailable (wantedPosition, null, group.Spacing/2))
                    {
                        usedPositions.Add (wantedPosition);
                        wantedPositionsCount++; // 对于集结在一定范围内起效果
                    }
                }
            }
        }

        //位置太少
        if (wantedPositionsCount != order.Count)
        {
            wantedPositionsCount = 0;
            usedPositions.Clear ();
            m_helpUsedPointsList.Clear ();
            var usedPoints = m_helpUsedPointsList;
            float newStep = 0;
            // At most order.Count + 1 passes; each pass resamples with the second argument 0,
            // -Spacing, -2×Spacing and so on, keeping units already placed.
            for (int i = order.Count; i >= 0; i--)
            {
                m_helpLine.Initialize (line, newStep, group.Spacing);
                var line1 = m_helpLine;

                int length = line1.PointCount;
                for (int index = 0; index < length; index++)//遍历每条线段
                {
                    // wantedPositionsCount is both the placed count and the index of the next
                    // unplaced unit, so a failing unit keeps trying later points and its OrderId
                    // ends at the last point tried.
                    var entity = order[wantedPositionsCount];

                    entity.OrderId = index;//order id to maintain initial order in the column/row

                    var point = line1.GetPoint (index);
                    var wantedPosition = point.Position;

                    //看位置是否树障碍物，是否被占用，判定士兵设置目的地时间也会设置目的地point
                    if (IsPositionWalkable (wantedPosition) && entity.SetDestination (wantedPosition) && IsPositionAvailable (wantedPosition, usedPoints, group.Spacing/2))
                    {
                        wantedPositionsCount++;
                        usedPoints.Add(point.Position);
                        usedPositions.Add (wantedPosition);
                    }

                    if (wantedPositionsCount == order.Count)
                    {
                        break;
                    }
                }
                if (wantedPositionsCount == order.Count)
                {
                    break;
                }

                newStep = newStep - group.Spacing;
            }
        }

        // 对士兵和佣兵特异性调整
        BattleUnitSort(usedPositions, order);

        if (wantedPositionsCount != group.Count)
        {
            Debug.LogWarning("Failed to distribute");
        }

        return wantedPositionsCount == group.Count;
    }


    // 部队中士兵和佣兵数量的排序
    private void BattleUnitSort(List<Vector3> unitPosVec, List<Unit> ordereUnits)
    {
        m_mercenaryList.Clear();
        m_soldierList.Clear();
        
        // 区分佣兵和士兵并给临时队列
        for (int i = 0; i < ordereUnits.Count;++i)
        {
            var orderedUnit = ordereUnits[i];
            // Anything other than the exact string Yes counts as a mercenary.
            if (orderedUnit.PartBattleUnitInfo.UnitInfo.isSoldier != "Yes") // 佣兵
            {
                m_mercenaryList.Add(orderedUnit);
            }
            else // 士兵
            {
                m_soldierList.Add(orderedUnit);
            }
        }

        if (m_mercenaryList.Count > 0) // 如果是混合兵团就要调整
        {
            // 计算佣兵的站位
            var begin = (unitPosVec.Count - m_mercenaryList.Count) / 2;
            var end = begin + m_mercenaryList.Count;

            // 指定佣兵和士兵的站位枚索引
            int index1 = 0;
            int index2 = 0;

            for(int i = 0; i < ordereUnits.Count; ++i)
            {
                // 佣兵傍中间的位置站位
                if (index1 < m_mercenaryList.Count && i >= begin && i < end)
                {
                    Unit unit = m_mercenaryList[index1];
                    // Past the last accepted position nobody is moved and neither index advances.
                    if (unit != null && i < unitPosVec.Count)
                    {
                        m_mercenaryList[index1++].SetDestination(unitPosVec[i]);
                    }
                }
                else if (index2 < m_soldierList.Count) // 士兵的站位
                {
                    Unit unit = m_soldierList[index2];
                    if (unit != null && i < unitPosVec.Count)
                    {
                        m_soldierList[index2++].SetDestination(unitPosVec[i]);
                    }
                }          
            }
        }
    }

    /// <summary>
    /// 是否树阻碍物测试
    /// </summary>
    private bool IsPositionWalkable(Vector3 position)
    {
        RaycastHit hit;
        // Casts straight down from 10 units above the point (the same constant as the length
        // factor) over 15 units against the Not Walkable layer. A hit means blocked and is drawn
        // red, otherwise green, each for 5 seconds.
        var ray = new Ray(position + new Vector3(0, LineLengthFactor, 0), -Vector3.up);
        if (Physics.Raycast(ray, out hit, 15, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            Debug.DrawLine(ray.origin, ray.origin + ray.direction * 15, Color.red, 5);

            return false;
        }

        Debug.DrawLine(ray.origin, ray.origin + ray.direction * 15, Color.green, 5);
        return true;
    }
}
