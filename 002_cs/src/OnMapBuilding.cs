/*
 * Reparents the building onto a scene object named after it plus "_worldtag". A click plays its
 * tween, forwards the click, and marks the menu manager as used.
 */
using UnityEngine;

public class OnMapBuilding : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		GameObject worldTag = GameObject.Find(gameObject.name + "_worldtag");
		if (worldTag != null)
		{
			transform.parent = worldTag.transform;
			transform.localPosition = Vector3.zero;
		}
	}

	public void OnMouseDown()
	{
		UIPlayTween tween = gameObject.GetComponent<UIPlayTween>();
		if (tween != null)
		{
			tween.Play(true);
		}
		gameObject.GetComponent<CallBackHideTweens>().OnClick();

		MenusManager.Instance.IsUsed = true;
	}
    
    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            // Only the press-down edge acts, so releasing does nothing.
            OnMouseDown();
        }
    }
}
