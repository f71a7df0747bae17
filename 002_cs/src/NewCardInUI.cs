/*
 * Holds references for a new-card marker in the collection UI. DestroyObject removes the whole
 * GameObject.
 */
using UnityEngine;

public class NewCardInUI : MonoBehaviour 
{
	public GameObject Background;
	public GameObject Shadow;
	public SpriteAnimable Animator;
	public CollectionPart Part;
	public CollectionBoard Parent;

	public void OnPress(bool pressed)
	{
		Debug.LogError ("old function has been deleted!!! please check!!!!!");
	}

	void StartVanishAnimation() 
	{ 
		Animator.PlayAnimation("Pressed");
		AudioController.Play ("Gui_Collection_CardAnim");
	}

	public void DestroyObject()
	{
		Destroy(gameObject);
	}
}
