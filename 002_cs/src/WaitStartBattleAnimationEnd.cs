/*
 * Tutorial wait node that is polled each update and returns Running until the guide battle
 * gameplay singleton reports that its start-battle animation has ended, then Success.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class WaitStartBattleAnimationEnd : BehaviorNode
{
    public WaitStartBattleAnimationEnd() 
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
		if (GuideBattleGamePlay.Instance.IsStartBattleAnimationEnd())
		{
            return NodeState.Success;
		}
		
        return NodeState.Running;
	}
	
	/// <summary>
	/// The node holds no state between updates, so Reset has nothing to clear.
	/// </summary>
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        return new WaitStartBattleAnimationEnd();
    }
}
