/*
 * Plays an animation on the owning squad's first unit and reports success at once, even when no
 * Animation component is found.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadPlayAnimation : BehaviorNode
{
	public string AnimationName;

	protected override NodeState UpdateInternal (float dt)
	{
		Squad ownerSquad = (CurrentOwner as Squad);
		// Searches the unit's children first, then the unit object itself.
		Animation animation = ownerSquad.FirstUnit.GameObject.GetComponentInChildren<Animation> ();
		if (animation == null)
			animation = ownerSquad.FirstUnit.GameObject.GetComponent<Animation> ();

		if (animation != null) {
            // A null or empty name plays the component's default clip instead of a named one.
            if (string.IsNullOrEmpty(AnimationName))
            {
                animation.Play();
            }
            else
            {
                animation.Play(AnimationName);
            }
		}
		return NodeState.Success;
	}

	public override void Reset ()
	{
	}

	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadPlayAnimation {
			AnimationName = this.AnimationName
		};
		return copy;
	}
}
