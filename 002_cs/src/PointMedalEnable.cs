/*
 * Passes the node's enable flag to Medal.SetMedalDispear and succeeds in the same tick, leaving
 * what the flag means to Medal.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class PointMedalEnable : BehaviorNode
{
    public bool enable;
	
	public PointMedalEnable() 
	{
	}

	public override Vector2 EditorSize 
	{ 
		get 
		{ 
			return new Vector2(280, 60); 
		} 
	}
	
	protected override NodeState UpdateInternal(float dt)
	{
        Medal.SetMedalDispear(enable);

		return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        PointMedalEnable node = new PointMedalEnable();
        node.enable = enable;
        return node;
    }
}
