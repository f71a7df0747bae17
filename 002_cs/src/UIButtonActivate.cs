using System.Collections;
using UnityEngine;

/// <summary>
/// Detects Clicks on this Gameobject buttton and activates another game object
/// or sets its active property to false in the case UnderTargetAnimation is set
/// it will tween
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool SelfOnly;
	public GameObject UnderTargetAnimation = null;
	public bool state = true;

	void Start() 
	{
		
	}

	void OnClick()
	{
		if (!enabled) return;
		// A disabled UIButton on the same object blocks the toggle.
		if (GetComponent<UIButton>() != null && !GetComponent<UIButton>().isEnabled) return;

		StartCoroutine(Feedback());
	}

	IEnumerator Feedback()
	{
		// The target is toggled only after UnderTargetAnimation has faded out over 0.15 s of
		// scaled time.
		if(UnderTargetAnimation != null)
		{
			TweenAlpha.Begin(UnderTargetAnimation,0.15f,0.0f);
			yield return new WaitForSeconds(0.15f);
		}

		if(SelfOnly)
		{
			target.SetActive(state);
		}
		else if (target != null)
		{
			NGUITools.SetActive(target, state);
		}
	}
}
