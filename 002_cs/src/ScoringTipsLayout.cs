/*
 * On start, forces every UILayoutGroup on this object and its children to lay out once.
 */
using UnityEngine;

public class ScoringTipsLayout : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UILayoutGroup[] layouts = this.transform.GetComponentsInChildren<UILayoutGroup>();
		foreach (UILayoutGroup item in layouts){
			item.UpdateLayout();
		}
	}
}
