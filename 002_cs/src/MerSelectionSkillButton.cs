/*
 * Toggles a sliding board on each click: opening tweens BoardHolder to x −420 and turns and shifts
 * the arrow, closing reverses both, all over 0.5 seconds with an ease-in-out curve.
 */
using UnityEngine;

public class MerSelectionSkillButton : MonoBehaviour
{
	public GameObject BoardHolder;

	public GameObject BoardArrow;

	private bool isClosed;

	private void Awake()
	{
		// The board starts closed, so the first click opens it.
		isClosed = true;
	}

	public void OnClickSwitch()
	{
		if (isClosed)
		{
			TweenPosition boardTween = TweenPosition.Begin(BoardHolder, 0.5f, new Vector3(-420f, 0f, 0f));
			boardTween.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
			TweenRotation arrowRotation = TweenRotation.Begin(BoardArrow, 0.5f, Quaternion.Euler(new Vector3(0f, 0f, 180f)));
			arrowRotation.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
			// Along with its 180° turn the arrow moves to x −28 when opening and back to −34 when
			// closing.
			TweenPosition arrowTween = TweenPosition.Begin(BoardArrow, 0.5f, new Vector3(-28f, 0f, 0f));
			arrowTween.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		}
		else
		{
			TweenPosition boardTween = TweenPosition.Begin(BoardHolder, 0.5f, new Vector3(0f, 0f, 0f));
			boardTween.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
			TweenRotation arrowRotation = TweenRotation.Begin(BoardArrow, 0.5f, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			arrowRotation.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
			TweenPosition arrowTween = TweenPosition.Begin(BoardArrow, 0.5f, new Vector3(-34f, 0f, 0f));
			arrowTween.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		}
		// The state flips as soon as the tweens start, so a second click mid-tween already aims at
		// the opposite targets.
		isClosed = !isClosed;
	}
}
