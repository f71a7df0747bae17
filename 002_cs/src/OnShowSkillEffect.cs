/*
 * Plays a one-shot pop effect on its own GameObject and then destroys it: the attached TweenScale
 * grows it toward 1.2×, after 0.4 s it moves to FinalPosition over 0.3 s, pulses to 1.2× and back
 * in two 0.2 s steps, and is destroyed about 1.1 s after Start.
 */
using UnityEngine;
using System.Collections;

public class OnShowSkillEffect : MonoBehaviour {

	public Vector3 FinalPosition;
	public Vector3 startPostion;
	TweenScale TweenScaleComponent;
	void Start () {
		TweenScaleComponent = gameObject.GetComponent<TweenScale>();
		StartCoroutine (AnimationShow ());
	}
	
	IEnumerator AnimationShow() {
		TweenScaleComponent.enabled = true;
		TweenScaleComponent.to = Vector3.one*1.2f;
		TweenScaleComponent.from = Vector3.one;
		yield return new WaitForSeconds(0.4f);
		TweenPosition.Begin (gameObject, 0.3f, FinalPosition);
		yield return new WaitForSeconds(0.3f);
		TweenScale.Begin (gameObject, 0.2f, Vector3.one*1.2f);
		yield return new WaitForSeconds(0.2f);
		TweenScale.Begin (gameObject, 0.2f, Vector3.one);
		yield return new WaitForSeconds(0.2f);
		Object.Destroy(gameObject);
	}
}
