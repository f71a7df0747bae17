/*
 * Waits on the CapturePoint of the "Defense" child of the "Triggers" object until that point is
 * held by the side chosen in type. IsMyTeamCapture returning true satisfies MyCapture, and
 * returning false satisfies EnemyCapture. The other pairing returns Running, so the node never
 * fails.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoIsEnemyCapture : BehaviorNode
{
    public enum CaptureType
    {
        MyCapture = 0,
        EnemyCapture = 1
    }

    public CaptureType type;
	
	public TutoIsEnemyCapture() 
	{
		
	}

    public TutoIsEnemyCapture(CaptureType itype)
    {
        type = itype;
    }

	
	protected override NodeState UpdateInternal(float dt)
	{
        GameObject obj = GameObject.Find("Triggers");

        CapturePoint point = obj.transform.Find("Defense").GetComponent<CapturePoint>();

        // Any result other than true counts as an enemy capture here. A point held by nobody would
        // therefore satisfy EnemyCapture if IsMyTeamCapture returns false for it.
        bool wedef = point.IsMyTeamCapture();

        if (wedef)
        {
            if (type == CaptureType.MyCapture)
                return NodeState.Success;
            else
                return NodeState.Running;
        }
        else
        {
            if (type == CaptureType.EnemyCapture)
                return NodeState.Success;
            else
                return NodeState.Running;
        }
		
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        TutoIsEnemyCapture node = new TutoIsEnemyCapture();
        node.type = type;
        return node;
    }
}
