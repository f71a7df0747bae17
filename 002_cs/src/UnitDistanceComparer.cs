/*
 * Sorts units by squared distance from StartPosition, nearest first; StartPosition must be set
 * before sorting, and the square root is skipped because it does not change the order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

internal class UnitDistanceComparer : IComparer<Unit>
{

    public Vector3 StartPosition;

    public UnitDistanceComparer()
    {
    }

    public int Compare(Unit x, Unit y)
    {
        float distanceX = (x.Position - StartPosition).sqrMagnitude;
        float distanceY = (y.Position - StartPosition).sqrMagnitude;
        return distanceX.CompareTo(distanceY);
    }
}
