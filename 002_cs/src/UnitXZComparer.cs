/*
 * Sorts units by their projection onto Direction in the XZ plane, smallest first, ignoring height;
 * Direction is read on each comparison.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

internal class UnitXZComparer : IComparer<Unit>
{

    public Vector3 Direction;

    public UnitXZComparer()
    {
    }

    public int Compare(Unit x, Unit y)
    {
        float scalarX = Direction.x * x.Position.x + Direction.z * x.Position.z;
        float scalarY = Direction.x * y.Position.x + Direction.z * y.Position.z;
        return scalarX.CompareTo(scalarY);
    }
}
