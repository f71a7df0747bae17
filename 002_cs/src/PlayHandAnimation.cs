/*
 * Plays a named animation on the SpriteAnimable under the "HandTutoUI" object. When the name is
 * "Good" or "Good_2" it also plays the "Mus_Jingle_Tuto_Hand_Done" audio. It fails when that
 * object is missing and otherwise succeeds in one tick.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class PlayHandAnimation : BehaviorNode
{
    public string AnimationName;

    public bool FinishCycle; // A la fin du cycle idle just busy ou good

	public PlayHandAnimation() 
	{
	}
	
    protected override NodeState UpdateInternal(float dt)
	{
        GameObject tutoHand = GameObject.Find("HandTutoUI");
        if (tutoHand == null)
            return NodeState.Fail;

        // With FinishCycle set the name goes to ForceNextAnim. Without it, PlayAnimation is
        // called.
        if (FinishCycle)
            tutoHand.GetComponentInChildren<SpriteAnimable>().ForceNextAnim(AnimationName);
        else
            tutoHand.GetComponentInChildren<SpriteAnimable>().PlayAnimation(AnimationName);

        // Both success names play the same jingle. Any other name plays no sound.
        if (AnimationName == "Good")
        {
            AudioController.Play("Mus_Jingle_Tuto_Hand_Done");
        }
        else if (AnimationName == "Good_2")
        {
            AudioController.Play("Mus_Jingle_Tuto_Hand_Done");
        }

		return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        PlayHandAnimation node = new PlayHandAnimation();
        node.AnimationName = AnimationName;
        node.FinishCycle = FinishCycle;
        return node;
    }
}
