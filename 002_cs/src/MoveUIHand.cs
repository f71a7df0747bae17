/*
 * Behaviour-tree action that points the tutorial hand at a scene object found by name and
 * optionally queues an animation for the hand to play on arrival. It fails only when the hand or
 * its TutorialHandManager is missing. The pointing itself is left to the manager.
 */
using UnityEngine;

[System.Serializable()]
[CategorizeClass("Tuto")]
public class MoveUIHand : BehaviorNode
{
	public string GameObjectName;
	public string AnimOnReach;

    public MoveUIHand()
    {
    
    }

    protected override NodeState UpdateInternal(float dt)
    {
		GameObject handGo = GameObject.Find("HandTutoUI");

		if (handGo == null)
		{
			return NodeState.Fail;
		}

		TutorialHandManager thm = handGo.GetComponent<TutorialHandManager>();

		if (thm == null)
		{
			return NodeState.Fail;
		}
		
		// GameObject.Find returns null when no active object has this name, and that null is still
		// handed to the manager.
		GameObject go = GameObject.Find(GameObjectName);

		thm.ObjectToPoint = go;

		// An empty AnimOnReach leaves the manager's previous AnimAfterMove in place.
		if (!string.IsNullOrEmpty(AnimOnReach))
		{
			thm.AnimAfterMove = AnimOnReach;
		}
		// The three names "Victory", "Good" and "Good_2" all play the same completion jingle; any
		// other animation name plays no sound.
		if (AnimOnReach == "Victory")
		{
			AudioController.Play("Mus_Jingle_Tuto_Hand_Done");
		}
		else if (AnimOnReach == "Good")
		{
			AudioController.Play("Mus_Jingle_Tuto_Hand_Done");
		}
		else if (AnimOnReach == "Good_2")
		{
			AudioController.Play("Mus_Jingle_Tuto_Hand_Done");
		}

        return NodeState.Success;
    }

	public override void Reset()
	{
	}
	
	protected override BehaviorNode CopyInternal()
	{
		// Both public settings are carried over so the copy behaves the same.
		var node = new MoveUIHand() { GameObjectName = GameObjectName };
        node.AnimOnReach = AnimOnReach;
        return node;
	}
}
