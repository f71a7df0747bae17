/*
 * Waits until the line the player is drawing passes near a fixed circle, then sends the player's
 * squad along that circle. Each tick it builds 36 points on a circle of Radius around PointCenter
 * in the XZ plane. Every one of those points must have some drawn point within DistanceMax. While
 * no line is being drawn, or any circle point is too far away, it returns Running. On success the
 * squad follows the exact circle, not the drawn line.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoWaitRightCircle : BehaviorNode
{
    public Vector3 PointCenter;
    public float Radius;
    public float DistanceMax;
	
	public TutoWaitRightCircle() 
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
        if (UI.Instance.DrawingLine == null)
        {
            return NodeState.Running;
        }

        List<Vector3> circlepoint = new List<Vector3>();
        
        LineNormal line = UI.Instance.DrawingLine;
        for (int i = 0; i < 36; i++)
        {
            // The angle is i times 10 degrees, in radians. With Radius 5, i = 0 gives (0, 0, 5)
            // from the centre and i = 9 gives (5, 0, 0).
            Vector3 pos = new Vector3(Radius * Mathf.Sin(i * Mathf.PI * 10 / 180), 0, Radius * Mathf.Cos(i * Mathf.PI * 10 / 180));
            circlepoint.Add(pos + PointCenter);
        }

        foreach (Vector3 point in circlepoint)
        {
            float minDistance = float.MaxValue;
            for (int i = 0; i < line.PointCount; i++)
            {
                LineNormal.LinePointNormal pt = line.GetPoint(i);

                float distance = Vector3.Distance(pt.Position, point);
                if (distance < minDistance)
                    minDistance = distance;
            }

            // One uncovered circle point is enough to keep waiting. A drawn line with no points
            // leaves minDistance at float.MaxValue, so it never passes.
            if (minDistance > DistanceMax)
                return NodeState.Running;
        }

        // The path handed to the squad is the 36 circle points in the order they were generated.
        LineNormal newline = new LineNormal();
        foreach (Vector3 point in circlepoint)
            newline.AddPoint(point);

        Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);
        SoldiersManager.Instance.MoveSquad(squad, newline, false);

		return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        TutoWaitRightCircle node = new TutoWaitRightCircle();
        node.PointCenter = PointCenter;
        node.Radius = Radius;
        node.DistanceMax = DistanceMax;
        return node;
    }
}
