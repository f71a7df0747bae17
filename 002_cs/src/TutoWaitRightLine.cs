/*
 * Waits until the line the player is drawing passes near five fixed points, then moves the
 * player's squad along a path through those points. Each tick needs a drawn point within
 * DistanceMax of each of PointA to PointE, in any order and in either drawing direction. Otherwise
 * it returns Running. The squad's path is built from the five fixed points in order A to E, so the
 * drawn shape only decides when the move happens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoWaitRightLine : BehaviorNode
{
    public Vector3 PointA;
    public Vector3 PointB;
    public Vector3 PointC;
    public Vector3 PointD;
    public Vector3 PointE;

    public float DistanceMax;
	
	public TutoWaitRightLine() 
	{
	}

    public override Vector2 EditorSize 
	{ 
		get 
		{ 
			return new Vector2(360, 230); 
		} 
	}
	
	protected override NodeState UpdateInternal(float dt)
	{
        // With no line in progress there is nothing to test, so the node waits.
        if (UI.Instance.DrawingLine == null)
        {
            return NodeState.Running;
        }

        List<Vector3> hardetPoints = new List<Vector3>();
        hardetPoints.Add(PointA);
        hardetPoints.Add(PointB);
        hardetPoints.Add(PointC);
        hardetPoints.Add(PointD);
        hardetPoints.Add(PointE);

        LineNormal line = UI.Instance.DrawingLine;
        // For each target point, the loop below scans all drawn points for the smallest distance.
        // With DistanceMax 2, a target whose nearest drawn point is 2.5 away keeps the node
        // Running.
        foreach (Vector3 point in hardetPoints)
        {
            float minDistance = float.MaxValue;

            for (int i = 0; i < line.PointCount; i++)
            {
                LineNormal.LinePointNormal pt = line.GetPoint(i);

                float distance = Vector3.Distance(pt.Position, point);
                if (distance < minDistance)
                    minDistance = distance;
            }

            if (minDistance > DistanceMax)
            {
                return NodeState.Running;
            }
        }

        // The points are added in A to E order, however the player drew them.
        LineNormal newline = new LineNormal();
        foreach (Vector3 point in hardetPoints)
            newline.AddPoint(point);

        Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);
        SoldiersManager.Instance.MoveSquad(squad, newline, false);

		return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        TutoWaitRightLine node = new TutoWaitRightLine();
        node.PointA = PointA;
        node.PointB = PointB;
        node.PointC = PointC;
        node.PointD = PointD;
        node.PointE = PointE;
        node.DistanceMax = DistanceMax;
        return node;
    }
}
