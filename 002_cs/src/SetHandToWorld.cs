/*
 * Sets UseWorldTarget on the TutorialHandManager from the World field, failing when either the
 * "HandTutoUI" object or the component is missing.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class SetHandToWorld : BehaviorNode
{
    public bool World;
	
	public SetHandToWorld() 
	{
		
	}
	
	protected override NodeState UpdateInternal(float dt)
	{
        GameObject tutoHand = GameObject.Find("HandTutoUI");
        if (tutoHand == null)
            return NodeState.Fail;

        // This looks only on the object itself, not on its children, so a manager placed on a
        // child yields Fail.
        TutorialHandManager scr = tutoHand.GetComponent<TutorialHandManager>();
        if (scr == null)
            return NodeState.Fail;

        scr.UseWorldTarget = World;
		
		return NodeState.Success;
	}

    protected override BehaviorNode CopyInternal()
    {
        SetHandToWorld node = new SetHandToWorld();
        node.World = World;
        return node;
    }
}
