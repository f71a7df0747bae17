/*
 * Plain data records for stat modifiers and corps tech entries, plus a comparer that lets
 * CorpsTechCache act as a dictionary or set key. Two entries count as equal when Attri_2, Attri_3,
 * SoldierState and CalPos all match; AttributeNum is ignored, so a lookup by those four fields
 * finds the stored number.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorePlayStats
{
    public CorePlayStatsAttributeType AttributeType;

    public CorePlayCalcType CalcType;

    public FInt Value;

    public CorePlayStats(CorePlayStatsAttributeType attributeType, CorePlayCalcType calcType, FInt value)
    {
        this.AttributeType = attributeType;
        this.CalcType = calcType;
        this.Value = value;
    }
}

public class CorpsTechCache
{
    public int Attri_2 { get; set; }

    public int Attri_3 { get; set; }

    public int SoldierState { get; set; }

    public int CalPos { get; set; }

    public float AttributeNum { get; set; }

    public CorpsTechCache(int attri_2, int attri_3, int soldierState, int calPos, float attributeNum)
    {
        this.Attri_2 = attri_2;
        this.Attri_3 = attri_3;
        this.SoldierState = soldierState;
        this.CalPos = calPos;
        this.AttributeNum = attributeNum;
    }
}

public sealed class CorpsTechCacheComparer : IEqualityComparer<CorpsTechCache>
{
    /// <summary>
    /// Both arguments are read without a null check, so neither may be null.
    /// </summary>
    public bool Equals(CorpsTechCache x, CorpsTechCache y)
    {
        if (x.Attri_2 != y.Attri_2)
            return false;

        if (x.Attri_3 != y.Attri_3)
            return false;

        if (x.SoldierState != y.SoldierState)
            return false;

        if (x.CalPos != y.CalPos)
            return false;

        return true;
    }

    public int GetHashCode(CorpsTechCache obj)
    {
        // Uses only the fields Equals compares, so equal entries always hash alike; e.g.
        // Attri_2=2, Attri_3=3, SoldierState=1, CalPos=4 gives 4+1+3+200000 = 200008.
        return obj.CalPos + obj.SoldierState + obj.Attri_3 + obj.Attri_2 * 100000;
    }
}
