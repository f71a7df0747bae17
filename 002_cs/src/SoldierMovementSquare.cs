/*
 * Places a squad's units in a roughly square block behind the first point of a line, then swaps
 * non-soldier units toward the block's centre. MoveGroup walks the units in OrderId order and
 * fills rows slot by slot, skipping any slot that SetDestination or IsPositionAvailable rejects.
 * ResetUnitPosition moves one unit to the point matching its OrderId on an evenly spaced copy of
 * the line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoldierMovementSquare : SoldierMovement {
  private const float MIN_LENGTH = 0.001f;
  private const int MAX_TRIES = 20;
  private LineNormal m_helpLine = new LineNormal();

  public SoldierMovementSquare(SoldiersManager manager) : base(manager) { }

  public override bool ResetUnitPosition(Squad group, LineNormal line, Unit unitToReset) {
    if (!this.CouldUse(group, line)) {
      Logger.Log("can use = false", LogLevel.Info, "NONE");
      return false;
    }
    DebugShow = true;
    var resetedCount = 0;
    //new line to compute new position
    var space = line.Length / Mathf.Max(1, group.Count - 1);
    m_helpLine.Initialize(line, space);
    LineNormal.LinePointNormal pointNormal;
    Vector3 destination;
    pointNormal = m_helpLine.GetPoint(unitToReset.OrderId);
    destination = pointNormal.Position;
    //if unit destination is setted
    if (unitToReset.SetDestination(destination)) {
      if (this.IsPositionAvailable(destination, null, group.Spacing / 2f)) {
        resetedCount++;
      }
    }
    // Returns true once CouldUse passes, whatever SetDestination reports.
    return true;
  }

  public override bool MoveGroup(Squad group, LineNormal line) {
    List<Unit> orderedUnits = OrderByOrderId(group);
    var point = line.GetPoint(0);
    var destination = point.Position;
    var normal = point.Normal;
    // The normal is flattened onto the ground plane and normalised, with a near-zero result
    // falling back to world forward. The tangent below is this normal turned 90 degrees about y
    // and gives the row direction.
    normal.y = 0;
    var l = normal.magnitude;
    if (l <= MIN_LENGTH) 
      normal = Vector3.forward;
      else
      normal /= l;
    var tangent = new Vector3(normal.z, 0f, -normal.x);
    // Row width is the floor of the square root of the unit count. For example, 10 units give
    // width 3, which makes rows of 3, 3 and 3, then a centred last row of 1.
    int size = (int)Mathf.Sqrt(orderedUnits.Count);
    int halfSize = size / 2;
    int offset = 0;
    Vector3 origin = destination;
    // Counts consecutive rejected slots. After 20 failures in a row MoveGroup returns false, and
    // nothing here undoes the destinations already set.
    int notSettedCounter = MAX_TRIES;
    for (int i = 0, n = 0; i < orderedUnits.Count; ) {
      var unit = orderedUnits[i];
      // Renumbers OrderId to the sorted index, which ResetUnitPosition later uses to pick a point.
      unit.OrderId = i;
      // Each row lies offset spacing steps back along the normal. halfSize drops by one per slot,
      // so the slots run from +halfSize to -halfSize along the tangent around the origin.
      destination = origin - (group.Spacing * ((halfSize * tangent) + (offset * normal)));
      if (unit.SetDestination(destination) && this.IsPositionAvailable(destination, null, group.Spacing / 2)) {
        i++;
        notSettedCounter = MAX_TRIES;
      } else if (--notSettedCounter <= 0) {
        return false;
      }
      // The slot advances even after a rejection. A short last row gets halfSize of half the units
      // left, so it is roughly centred.
      if (n + 1 >= size) {
        var nextDif = orderedUnits.Count - i;
        n = 0;
        offset++;
        if (nextDif > size) {
          halfSize = size / 2;
        } else {
          halfSize = nextDif / 2;
        }
      } else {
        halfSize--;
        n++;
      }
    }
    //putting specail unit to a correct position
    SetSpecialUnitDestination(group);
    return true;
  }

  /// <summary>
  /// Each unit whose isSoldier is not "Yes" trades destinations with a soldier near the formation
  /// centre.
  /// </summary>
  private void SetSpecialUnitDestination(Squad squad) {
    //get all special unit
    List<Unit> specailUnit = new List<Unit>();
    for (int i = 0; i < squad.Units.Count; i++) {
      var unit = squad.Units[i];
      if (unit.PartBattleUnitInfo.UnitInfo.isSoldier != "Yes") {
        specailUnit.Add(unit);
      }
    }
    //find closest center unit
    var closestCenter = new List<Unit>();
    var minDist = new float[specailUnit.Count];
    for (int i = 0; i < specailUnit.Count; i++) {
      minDist[i] = float.MaxValue;
    }
    if (specailUnit.Count > 0) {
      var squarePos = squad.ComputeCenterOfDestination();
      // This is a greedy choice: each special unit in turn gets the unpicked unit nearest the
      // centre. A special unit can pick itself, and any pick that is not a soldier gets no swap.
      for (int i = 0; i < specailUnit.Count; i++) {
        for (int j = 0; j < squad.Units.Count; j++) {
          var unit = squad.Units[j];
          var dist = Vector3.Distance(unit.TheoryDestination, squarePos);
          if ((dist < minDist[i]) && !CheckUnitInList(closestCenter, unit)) {
            minDist[i] = dist;
            if (closestCenter.Count > i) {
              closestCenter[i] = unit;
            } else {
              closestCenter.Add(unit);
            }
          }
        }
      }
      //Set it position with special soldier
      for (int i = 0; i < closestCenter.Count; i++) {
        if (closestCenter[i].PartBattleUnitInfo.UnitInfo.isSoldier == "Yes") {
          var pos = closestCenter[i].TheoryDestination;
          closestCenter[i].SetDestination(specailUnit[i].TheoryDestination);
          specailUnit[i].SetDestination(pos);
        }
      }
    }
  }

  /// <summary>
  /// Matches by reference, using a linear scan of the units picked so far.
  /// </summary>
  private bool CheckUnitInList(List<Unit> closestCenter, Unit unit) {
    for (int i = 0; i < closestCenter.Count; i++) {
      var otherUnit = closestCenter[i];
      if (otherUnit == unit) {
        return true;
      }
    }
    return false;
  }
}
