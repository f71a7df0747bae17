/*
 * Copies the enable flag into the PointPrisonnerEnable property of the TutorialHandManager under
 * the "HandTutoUI" object. It fails only when that object cannot be found and otherwise succeeds
 * in one tick.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class PointPrisonnerEnable : BehaviorNode
{
    public bool enable;
	
	public PointPrisonnerEnable() 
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
        GameObject tutoHand = GameObject.Find("HandTutoUI");
        if (tutoHand == null)
            return NodeState.Fail;

        // GetComponentInChildren also searches the object itself, so the manager may sit on
        // HandTutoUI or on any child.
        tutoHand.GetComponentInChildren<TutorialHandManager>().PointPrisonnerEnable = enable;

        return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        PointPrisonnerEnable node = new PointPrisonnerEnable();
        node.enable = enable;
        return node;
    }
}
