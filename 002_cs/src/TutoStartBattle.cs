/*
 * Starts the guided battle at the world position of the object named by startPoint. When no such
 * object exists it fails without starting anything.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoStartBattle : BehaviorNode
{
    public string startPoint;
	
	public TutoStartBattle() 
	{
	}

    public override Vector2 EditorSize 
	{ 
		get 
		{ 
			return new Vector2(360, 60); 
		} 
	}
	
	protected override NodeState UpdateInternal(float dt)
	{
        Vector3 pos;

        GameObject obj = GameObject.Find(startPoint);
        if (obj == null)
            return NodeState.Fail;
        pos = obj.transform.position;
		
		// Only the position is passed on, so the start-point object's rotation has no effect.
		GuideBattleGamePlay.Instance.StartBattle(pos);
		
		return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        TutoStartBattle node = new TutoStartBattle();
        node.startPoint = startPoint;
        return node;
    }
}
