/*
 * Gives this sprite and all its child sprites one depth derived from vertical positions, and shows
 * a level-creation tip when pressed.
 */
using UnityEngine;

public class CostSprite : MonoBehaviour {
	// Use this for initialization
	void Start () {
		SetDepth ();
	}
	void SetDepth () {
		int maxDepth, compareDepth;
		UISprite[] Renders;
		// Subtracting both y values from 4096 makes lower objects draw above higher ones; parent y
		// 100 and own y 20 give depth 3976.
		maxDepth = -(int)transform.parent.transform.localPosition.y + 4096;//最低的对象与他的子对象具有最近的层级
		compareDepth = maxDepth - (int)this.transform.localPosition.y ;
		Renders = GetComponentsInChildren<UISprite>();
		foreach (UISprite renter in Renders) {
			renter.depth = compareDepth;
		}
		this.GetComponent<UISprite> ().depth = compareDepth;
	}
	public void OnPress(bool pressed)
	{
		if(LevelCreation.Instance != null)
		{
			if (pressed) {
				LevelCreation.Instance.DrawTips ("CostPastilleRoot", 1, 0.2f, new string[] { "Tuto_52" });
			}
		}
	}
}
