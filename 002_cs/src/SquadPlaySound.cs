/*
 * Plays a named sound from a behaviour tree, holding back combat sounds while the owner is off
 * screen. The owner's position is projected into viewport space to set IsOnScreen, and the node
 * always returns Success.
 */
using UnityEngine;

using System.Linq;
using System.Xml.Serialization;
using BehaviorDesigner.Runtime;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadPlaySound")]
public class SquadPlaySound : BehaviorNode
{
	public string SoundName;
	public bool PlayOnlyOnScreen;

	[HideInInspector]
	public bool IsOnScreen;

    [XmlIgnoreAttribute]
    public override UnityEngine.Vector2 EditorSize
    {
        get
        {
			return new UnityEngine.Vector2(260,90);
        }
    }

	protected override NodeState UpdateInternal (float dt)
	{
		MonoBehaviour owner = (CurrentOwner as MonoBehaviour);
		Squad ownerSquad = (CurrentOwner as Squad);

		if (ownerSquad != null || owner != null) 
		{
			Vector3 position = Vector3.zero;

			if (ownerSquad != null) {
				position = Camera.main.WorldToViewportPoint (ownerSquad.FirstUnit.Position);
			} else {
				position = Camera.main.WorldToViewportPoint (owner.transform.position);
			}

			// Viewport coordinates run from 0 to 1 across the screen, and a 0.1 margin on each
			// side still counts as on screen, so x = 1.05 is on screen and x = 1.2 is not.
			if (position.x < -0.1f || position.x >= 1.1f || position.y >= 1.1f || position.y < -0.1f) {
				IsOnScreen = false;
			} else {
				IsOnScreen = true;
			}
		}



		var item = AudioController.GetAudioItem (SoundName);
		// Because && binds tighter than ||, the sound plays when on screen, or off screen only
		// when the item belongs to neither the "fight" nor the "foleys" category.
		if (IsOnScreen 
			|| !AudioController.GetCategory ("fight").AudioItems.Contains (item)
			&& !AudioController.GetCategory ("foleys").AudioItems.Contains (item)) {
			AudioController.Play (SoundName);
		}

		if (PlayOnlyOnScreen && IsOnScreen) {
			return NodeState.Success;
		}
		return NodeState.Success;
	}

	public override void Reset ()
	{
	}

	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadPlaySound {
			SoundName = this.SoundName,
			PlayOnlyOnScreen = this.PlayOnlyOnScreen
		};
		return copy;
	}
}
