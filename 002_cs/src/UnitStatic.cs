/*
 * Static target selection shared by all units. GetTargetsOrderedByPriority scans the squads in
 * range and picks one unit by a weight built from the source's configured target-type order plus a
 * distance term. GetTopPriorTargetInRange wraps that search with the attack range and a wall
 * check, and GetTargetByRandom picks among the units in range using LSRandom. The priority and
 * random searches both filter first by CanBeAttacked and the source's guard group. FindClosestUnit
 * returns the nearest unit within a radius, without those filters.
 */
using System;
using UnityEngine;
using dataconfig;
using System.Collections.Generic;
using Assets.Code.Gameplay.AI;
using Assets.Code;

public partial class Unit
{
	public static Unit GetTopPriorTargetInRange(Unit source, bool ignoreWall = false)
	{
		// Uses the unit's own attack range at special index 0.
		FInt range = source.GetBattleStatsFInt(CorePlayStatsAttributeType.AttackRange);
	
		return GetTopPriorTargetInRange(source, range, ignoreWall);
	}

    public static Unit GetTopPriorTargetInRange(Unit source, FInt range, bool ignoreWall = false)
    {
        Unit topPriorTarget = null;

        Unit target = GetTargetsOrderedByPriority(source, source.Position, range, source.Squad.squadsInRange);
        if (target != null)
        {
            topPriorTarget = target;
        }

        // Only the chosen target is tested for walls; if it is blocked, the result is null and no
        // next-best target is tried.
        if (topPriorTarget != null && !ignoreWall)
        {
            float dist2 = (topPriorTarget.Position - source.Position).sqrMagnitude;
            Vector3 diff = topPriorTarget.Position - source.Position;
            diff.y = 0f;
            Ray rayINeed = new Ray(source.Position, diff);
            if (Physics.Raycast(rayINeed, Mathf.Sqrt(dist2), 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                topPriorTarget = null;
            }
        }

        return topPriorTarget;
    }

    /// <summary>
    /// Shared scratch list, cleared at the start of each call, so only one GetTargetByRandom call
    /// can use it at a time.
    /// </summary>
    private static readonly List<Unit> s_unitsCanBeShoot = new List<Unit>();
    public static Unit GetTargetByRandom(Unit source, Vector3 position, FInt range, List<Unit> targets)
    {
        s_unitsCanBeShoot.Clear();

        Unit target = null;
        for (int i = 0; i < targets.Count; i++)
        {
            Unit potentialTarget = targets[i];
            if (potentialTarget == null || !potentialTarget.CanBeAttacked())
            {
                continue;
            }

            if (!source.IsInGuardGroup(potentialTarget))
            {
                continue;
            }

            float preDistance = Vector3.SqrMagnitude(position - potentialTarget.Position);
            float radius = (float)range;
            float unitShapeRadius = (float)potentialTarget.CylinderSize;
            float outerRadius = radius + unitShapeRadius;
            // A cheap float pre-check with a margin of 10 on the squared radius runs first, then
            // the exact fixed-point test; both compare squared distances, with the target's
            // CylinderSize added to range.
            if (preDistance < outerRadius * outerRadius + 10) //Optional
            {
                FInt distance = (FInt)(position - potentialTarget.Position).sqrMagnitude;        //Slow?!
                if (distance <= (range + potentialTarget.CylinderSize) * (range + potentialTarget.CylinderSize))
                {
                    s_unitsCanBeShoot.Add(potentialTarget);
                }
            }
        }
        if (s_unitsCanBeShoot.Count > 0)
        {
            // Every unit that passed the filters has an equal chance, drawn from LSRandom.
            target = s_unitsCanBeShoot[LockStep.LSRandom.Range(0, s_unitsCanBeShoot.Count)];
        }

        return target;
    }

    /// <summary>
    /// Base weight 1000000 plus 100000 for each place from the end of targetType: with targetType
    /// [5, 3, 7], a subtype 3 target sits at index 1 and scores 1000000 + 2 * 100000 = 1200000,
    /// while an unlisted subtype scores 1000000.
    /// </summary>
    static int CalcShootWeightByConfig(Unit source, Unit target)
    {
        int weight = 1000000;

        PartBattleUnitInfo info = source.PartBattleUnitInfo;
        List<int> targetType = info.UnitInfo.targetType;

        int configWeight = 0;

        int targetSubType = target.PartBattleUnitInfo.UnitInfo.subType;

        int index = -1;
        for (int i = 0; i < targetType.Count; i++)
        {
            if (targetType[i] == targetSubType)
            {
                index = i;
                break;
            }
        }

        if (index != -1)
        {
            configWeight = targetType.Count - index;
        }

        weight = weight + configWeight * 100000;

        return weight;
    }

    //获得当前最优先的目标[射击]
    public static Unit GetTargetsOrderedByPriority(Unit source, Vector3 position, FInt range, List<Squad> squads)
    {
        int maxWeight = 0;
        FInt finalWeight = FInt.Create(0);
        Unit target = null;

        for (int j = 0; j < squads.Count; j++)
        {
            List<Unit> units = squads[j].Units;

            for (int i = 0; i < units.Count; i++)
            {
                Unit potentialTarget = units[i];
                if (potentialTarget == null || !potentialTarget.CanBeAttacked())
                {
                    continue;
                }

                if (!source.IsInGuardGroup(potentialTarget))
                {
                    continue;
                }

                float preDistance = Vector3.SqrMagnitude(position - potentialTarget.Position);
                float radius = (float)range;
                float unitShapeRadius = (float)potentialTarget.CylinderSize;
                float outerRadius = radius + unitShapeRadius;
                if (preDistance < outerRadius * outerRadius + 10) //Optional
                {
                    int weight = CalcShootWeightByConfig(source, potentialTarget);

                    // Skips candidates whose config weight is below the current best's weight, so
                    // a less preferred type never replaces a more preferred one.
                    if (weight < maxWeight)  //如果配置中索引小优先级低则优先级一定低
                    { 
                        continue;
                    }

                    FInt distance = (FInt)(position - potentialTarget.Position).sqrMagnitude;        //Slow?!
                    if (distance <= (range + potentialTarget.CylinderSize) * (range + potentialTarget.CylinderSize))
                    {
                        // Adds distance.Inverse to the config weight so that units of the same
                        // type are ranked by distance; the result is also stored on the target
                        // itself.
                        potentialTarget.SortWeight = (FInt)weight + distance.Inverse;
                        // The strict comparison keeps the earlier candidate on ties.
                        if (potentialTarget.SortWeight > finalWeight)
                        {
                            maxWeight = weight;
                            finalWeight = potentialTarget.SortWeight;
                            target = potentialTarget;
                        }
                    }
                }
            }

        }
        return target;
    }


    /// <summary>
    /// 得到范围内距离坐标最近的单位
    /// </summary>
    public static Unit FindClosestUnit(Vector3 position, List<Unit> units, float range)
    {
        float closestDistance = float.MaxValue;
        Unit target = null;
        // Squared distances are used throughout; a unit exactly at range is accepted, and on equal
        // distances the earlier unit in the list is kept.
        float sqrRange = range * range;
        for (int i = 0; i < units.Count; i++)
        {
            Unit unit = units[i];

            float distance = Vector3.SqrMagnitude(unit.Position - position);
            if (distance > sqrRange)
                continue;
            if (distance < closestDistance)
            {
                closestDistance = distance;
                target = unit;
            }
        }

        return target;
    }

}
