/*
 * Builds a coarse occupancy grid over the ground (x/z) area a squad covers, and answers whether a
 * world point lies in an occupied cell. Init sizes the grid from the units' bounding box, widened
 * by half the squad spacing, and uses the squad radius as the cell size. It then marks with -1
 * every cell that a unit's spacing square touches. IsFree reads those marks, and GetMinMaxStep
 * returns the same bounds and cell size so callers can map cells back to world space. Init must
 * run before IsFree, because Grid stays null until it does.
 */
using System;
using ProtoBuf;
using UnityEngine;

public class PresenceGrid
{
    /// <summary>
    /// Indexed [x cell, z cell]; 0 means free and -1 means a unit covers the cell.
    /// </summary>
    public int[,] Grid;

    private Vector3 m_min = new Vector3();

    private Vector3 m_max = new Vector3();

    private float m_step = 2f;

    public PresenceGrid()
    {
    }

    internal PresenceGrid(Squad squad)
    {
        this.Init(squad);
    }

    public void Init(Squad squad)
    {
        this.m_step = squad.Radius;
        // A zero step would divide by zero below, so Init logs and returns, leaving Grid and the
        // bounds as they were.
        if (this.m_step == 0f)
        {
            Logger.LogError("wtf?");
            return;
        }
        // Seeded with the largest float so the first unit sets the bounds; y stays 0 because only
        // x and z are tracked.
        this.m_min.Set(3.40282347E+38f, 0f, 3.40282347E+38f);
        this.m_max.Set(-3.40282347E+38f, 0f, -3.40282347E+38f);
        int count = squad.Units.Count;
        for (int i = 0; i < count; i++)
        {
            Unit unit = squad.Units[i];
            Vector3 position = unit.Position;
            if (this.m_min.x > position.x)
            {
                this.m_min.x = position.x;
            }
            if (this.m_max.x < position.x)
            {
                this.m_max.x = position.x;
            }
            if (this.m_min.z > position.z)
            {
                this.m_min.z = position.z;
            }
            if (this.m_max.z < position.z)
            {
                this.m_max.z = position.z;
            }
        }
        float halfSpacing = 0.5f * squad.Spacing;
        this.m_min.x = this.m_min.x - halfSpacing;
        this.m_min.z = this.m_min.z - halfSpacing;
        this.m_max.x = this.m_max.x + halfSpacing;
        this.m_max.z = this.m_max.z + halfSpacing;
        // Rounded to nearest. Example: units at x 0 and 10 with spacing 2 and radius 3 give bounds
        // -1..11 and (int)(0.5 + 12 / 3) = 4 columns.
        int cellCountX = (int)(0.5f + (this.m_max.x - this.m_min.x) / this.m_step);
        int cellCountZ = (int)(0.5f + (this.m_max.z - this.m_min.z) / this.m_step);
        this.Grid = new int[cellCountX, cellCountZ];
        count = squad.Units.Count;
        for (int j = 0; j < count; j++)
        {
            Unit unit2 = squad[j];
            Vector3 position2 = unit2.Position;
            position2.x = position2.x - halfSpacing;
            position2.z = position2.z - halfSpacing;
            int minCellX = Math.Max((int)((position2.x - this.m_min.x) / this.m_step), 0);
            int minCellZ = Math.Max((int)((position2.z - this.m_min.z) / this.m_step), 0);
            position2.x = position2.x + 2f * halfSpacing;
            position2.z = position2.z + 2f * halfSpacing;
            // The upper index is exclusive and capped at the grid size. In the example, the unit
            // at x 10 spans 9..11, so columns 3 to min(1 + 4, 4) = 4 give column 3 only.
            int maxCellX = Math.Min(1 + (int)((position2.x - this.m_min.x) / this.m_step), cellCountX);
            int maxCellZ = Math.Min(1 + (int)((position2.z - this.m_min.z) / this.m_step), cellCountZ);
            for (int k = minCellX; k < maxCellX; k++)
            {
                for (int l = minCellZ; l < maxCellZ; l++)
                {
                    this.Grid[k, l] = -1;
                }
            }
        }
    }

    internal bool IsFree(Vector3 position)
    {
        // Points outside the grid on either axis count as free. The cast truncates toward zero, so
        // a point less than one step below m_min maps to cell 0.
        int cellX = (int)((position.x - this.m_min.x) / this.m_step);
        if (cellX < 0 || cellX >= this.Grid.GetLength(0))
        {
            return true;
        }
        int cellZ = (int)((position.z - this.m_min.z) / this.m_step);
        return cellZ < 0 || cellZ >= this.Grid.GetLength(1) || this.Grid[cellX, cellZ] == 0;
    }

    internal void GetMinMaxStep(out Vector3 min, out Vector3 max, out float step)
    {
        min = this.m_min;
        max = this.m_max;
        step = this.m_step;
    }
}
