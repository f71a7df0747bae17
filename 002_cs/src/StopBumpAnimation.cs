/*
 * Behavior-tree node that ends a scale bump on the scene object named by objName. It disables any
 * TweenScale on that object and snaps its local scale back to one. It returns Fail only when no
 * object with that name is found.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class StopBumpAnimation : BehaviorNode
{
    public string objName;
	
	public StopBumpAnimation() 
	{
	}

    public StopBumpAnimation(string iobjName)
    {
        objName = iobjName;
    }

	public override Vector2 EditorSize 
	{ 
		get 
		{ 
			return new Vector2(280, 80); 
		} 
	}

	protected override NodeState UpdateInternal(float dt)
	{
        // GameObject.Find runs on every update and matches only active objects, so an inactive or
        // renamed target gives Fail.
        GameObject gameobject = GameObject.Find(objName);
        if (gameobject == null)
            return NodeState.Fail;
        TweenScale tween = gameobject.GetComponent<TweenScale>();
        if (tween != null)
            tween.enabled = false;
        // Disabling the tween leaves the scale wherever it stopped, so it is reset to one here.
        gameobject.transform.localScale = Vector3.one;
        return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        return new StopBumpAnimation(objName);
    }
}
