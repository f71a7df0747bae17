/*
 * A tutorial behavior node that finds the scene object named HandTutoUI and stops the current
 * animation of the first SpriteAnimable under it, failing when that object is absent.
 */
using UnityEngine;

[System.Serializable()]
[CategorizeClass("Tuto")]
public class DisposeHandAnimation : BehaviorNode
{
    public DisposeHandAnimation()
    {
        
    }

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject handGo = GameObject.Find("HandTutoUI");

        if (handGo == null)
        {
            return NodeState.Fail;
        }
        handGo.GetComponentInChildren<SpriteAnimable>().DisposeCurrentAnimation();

        return NodeState.Success;
    }
	
	public override void Reset()
	{
	}
	
	protected override BehaviorNode CopyInternal()
	{
		return new DisposeHandAnimation();
	}
}
