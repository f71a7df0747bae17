/*
 * Base class for squad formation strategies. Subclasses override MoveGroup, ResetUnitPosition and
 * CouldUse; the defaults here report failure and usability. Shared helpers translate a squad's
 * layout to a new destination, test a candidate spot against used positions and the manager's
 * occupancy, and sort units.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoldierMovement
{
    private readonly SoldiersManager m_unitManager;

    /// <summary>
    /// Protected, so only subclasses can build one.
    /// </summary>
    protected SoldierMovement(SoldiersManager manager)
    {
        m_unitManager = manager;
    }

    public bool DebugShow { get; set; }

    public virtual bool ResetUnitPosition (Squad group, LineNormal line, Unit unitToReset)
    {
        return false;
    }

    public virtual bool MoveGroup(Squad group, LineNormal line)
    {
        return false;
    }

    public virtual bool CouldUse(Squad group, LineNormal line)
    {
        return true;
    }

    /// <summary>
    /// Each living unit keeps its offset from the squad's current center of mass: destination +
    /// (TheoryDestination − center) + OffsetFromWantedPosition. Example: center (0,0,0), theory
    /// (2,0,1), destination (10,0,10) and a zero offset give (12,0,11).
    /// </summary>
    public void MoveGroupCurrentFormation(Squad squad, Vector3 destination)
    {
        var centerOfMass = squad.CenterOfMass;

        for (int index = 0; index < squad.Units.Count; ++index)
        {
            Unit entityAgent = squad.Units[index];

            if (entityAgent.IsDead)
            {
                continue;
            }


            var diff = new FVector3(entityAgent.TheoryDestination) - new FVector3(centerOfMass);

            var wantedPosition = new FVector3(destination) + diff + new FVector3(entityAgent.OffsetFromWantedPosition);


            entityAgent.SetDestination(wantedPosition.ToVector3());
        }
    }

    /// <summary>
    /// Same as above, but offsets are measured from the center of the units' destinations from
    /// ComputeCenterOfDestination.
    /// </summary>
    public void MoveGroupLastFormation(Squad squad, Vector3 destination)
    {
        var centerOfMass = squad.ComputeCenterOfDestination();

        for (int index = 0; index < squad.Units.Count; ++index)
        {
            Unit unit = squad.Units[index];

            if (unit.IsDead)
            {
                continue;
            }

            var diff = new FVector3(unit.TheoryDestination) - new FVector3(centerOfMass);

            var wantedPosition = new FVector3(destination) + diff + new FVector3(unit.OffsetFromWantedPosition);

            unit.SetDestination(wantedPosition.ToVector3());
        }
    }




    /// <summary>
    /// A spot is rejected within 0.75 × radius of any used position, compared squared. Example:
    /// radius 2 rejects anything closer than 1.5. A null list skips straight to the manager's
    /// check.
    /// </summary>
    protected bool IsPositionAvailable(Vector3 position, List<Vector3> usedPositions, float radius)
    {
        if (usedPositions != null)
        {
            for (int index = 0; index < usedPositions.Count; index++)
            {
                var usedPosition = usedPositions[index];

                if ((usedPosition - position).sqrMagnitude < radius*0.75f*(radius*0.75f))
                    return false;
            }
        }

        var free = m_unitManager.IsPositionFree(position);
        if (DebugShow)
        {
            ShowDebug(position, free);
        }
        return free;
    }

    /// <summary>
    /// Sorts a copy using the units' own comparison, leaving the squad's list untouched.
    /// </summary>
    public static List<Unit> OrderByOrderId(Squad group)
    {
        var order = new List<Unit>(group.Units);
        order.Sort();
        return order;
    }

    /// <summary>
    /// Draws three 2-unit rays crossing at the position for 10 seconds, red when occupied and green
    /// when free.
    /// </summary>
    private static Vector3 ShowDebug(Vector3 position, bool isPositionFree)
    {
        var color = !isPositionFree ? Color.red : Color.green;
        Debug.DrawRay(position - Vector3.up, 2 * Vector3.up, color, 10);
        Debug.DrawRay(position - Vector3.left, 2 * Vector3.left, color, 10);
        Debug.DrawRay(position - Vector3.forward, 2 * Vector3.forward, color, 10);
        return position;
    }
}
