/*
 * Once started, checks this object's movie clip every frame and destroys the object when its
 * current frame equals its total frame count.
 */
using UnityEngine;
using System.Collections;
using pumpkin.swf;

public class RankStartAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(StartAnimation(this.gameObject));
	}
	IEnumerator StartAnimation(GameObject star){
		while(star.GetComponent<MovieClipBehaviour>().movieClip.totalFrames != star.GetComponent<MovieClipBehaviour>().movieClip.currentFrame){
			yield return null;
		}
		Destroy(star);
	}

}
