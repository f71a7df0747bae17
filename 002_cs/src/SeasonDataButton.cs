/*
 * Slides a season data panel between a collapsed spot at x -102 and an expanded spot at x 133,
 * turning an arrow sprite to match. popedout records which side the panel is on. The open, hide
 * and close methods do nothing when the panel is already there, and arrowclick toggles it. Moves
 * take 0.2 seconds, and the panel's own move eases in and out.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class SeasonDataButton : MonoBehaviour {
    public UISprite ArrowSprite;
    /// <summary>
    /// False means collapsed, with the arrow rotated 180 degrees at (2, 3); true means expanded,
    /// with the arrow at 0 degrees at (-3, 4).
    /// </summary>
    private bool popedout=false;

	// Use this for initialization
	void Awake () {
	    // Snaps without tweening to the layout for the current flag, which starts false, so the
	    // panel begins collapsed.
	    if (!popedout)
	    {
	        gameObject.transform.localPosition = new Vector3(-102, 180, 0);
            ArrowSprite.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
            ArrowSprite.gameObject.transform.localPosition = new Vector3(2, 3);
	    }
	    else
	    {
            gameObject.transform.localPosition = new Vector3(133, 180, 0);
            ArrowSprite.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            ArrowSprite.gameObject.transform.localPosition = new Vector3(-3, 4);
        }
    }

    public void OpenSessionView()
    {
        if (popedout)
        {
            return;
        }
        TweenPosition _tp  = TweenPosition.Begin(gameObject, 0.2f, new Vector3(133, 180, 0));
        _tp.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        TweenRotation.Begin(ArrowSprite.gameObject, 0.2f,Quaternion.Euler(new Vector3(0,0,0)));
        TweenPosition.Begin(ArrowSprite.gameObject, 0.2f, new Vector3(-3, 4));
        // The flag flips as soon as the tweens start, not when they finish, so a second call
        // during the move is already ignored.
        popedout = true;
    }

    public void HideSessionView()
    {
        if (!popedout)
        {
            return;
        }
        TweenPosition _tp = TweenPosition.Begin(gameObject, 0.2f, new Vector3(-102, 180, 0));
        _tp.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        TweenRotation.Begin(ArrowSprite.gameObject, 0.2f, Quaternion.Euler(new Vector3(0, 0, 180)));
        TweenPosition.Begin(ArrowSprite.gameObject, 0.2f, new Vector3(2, 3));
        popedout = false;
    }

    /// <summary>
    /// Same collapse as HideSessionView, with the same guard.
    /// </summary>
    public void CloseSessionViewa()
    {
        if (!popedout)
        {
            return;
        }
        TweenPosition _tp = TweenPosition.Begin(gameObject, 0.2f, new Vector3(-102, 180, 0));
        _tp.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        TweenRotation.Begin(ArrowSprite.gameObject, 0.2f, Quaternion.Euler(new Vector3(0, 0, 180)));
        TweenPosition.Begin(ArrowSprite.gameObject, 0.2f, new Vector3(2, 3));
        popedout = false;
    }

    /// <summary>
    /// No guard here: each click starts the tween opposite to the current flag and then flips it.
    /// </summary>
    public void arrowclick()
    {
        if (popedout)
        {
            TweenPosition _tp = TweenPosition.Begin(gameObject, 0.2f, new Vector3(-102, 180, 0));
            _tp.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            TweenRotation.Begin(ArrowSprite.gameObject, 0.2f, Quaternion.Euler(new Vector3(0, 0, 180)));
            TweenPosition.Begin(ArrowSprite.gameObject, 0.2f, new Vector3(2, 3));
        }
        else
        {
            TweenPosition _tp = TweenPosition.Begin(gameObject, 0.2f, new Vector3(133, 180, 0));
            _tp.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            TweenRotation.Begin(ArrowSprite.gameObject, 0.2f, Quaternion.Euler(new Vector3(0, 0, 0)));
            TweenPosition.Begin(ArrowSprite.gameObject, 0.2f, new Vector3(-3, 4));
        }
        popedout = !popedout;
    }
}
