/*
 * Makes the colour-tinting button's enabled state drive its collider and tint, and lets a
 * press-down on an enabled button broadcast the object's name and run the onClick delegates.
 * OnEnable and OnDisable switch the collider first, so isEnabled (which needs both the component
 * and its collider) is already up to date when UpdateColor picks defaultColor or disabledColor.
 * While onClick runs, the static current points at the pressed button. A static flag shared by all
 * buttons can block presses, and Reset clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor 
{
    static public UIButton current;
    public Color disabledColor = Color.grey;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public float BumpScaleMin = 0.9f;
    public float Delay = 0.0f;

    bool m_isDelaying = false;
    float m_disableTimer = 0.0f;
    bool m_disabled = false;
    static bool s_alreadyUsed = false;
    
    protected override void OnEnable() 
    {
        Collider coll = collider;

        // The collider is switched on before isEnabled is read, because isEnabled returns false
        // without an enabled collider.
        if (coll != null) coll.enabled = true;

        if (isEnabled)
        {
            // Before Start has run no tint is applied; afterwards a highlighted button lets the
            // base restore its hover state, otherwise it tweens back to defaultColor.
            if (mStarted)
            {
                if (mHighlighted) base.OnEnable();
                else UpdateColor(true, false);
            }
        }
        else 
        {
            // A disabled button gets disabledColor at once, with no tween.
            UpdateColor(false, true);
        }
    }

    protected override void OnDisable() 
    {
        Collider coll = collider;

        if (coll != null) coll.enabled = false;

        // Tweens to disabledColor, but only once the button has started.
        if (mStarted) UpdateColor(false, false);
    }

    public override void OnHover(bool isOver)
    {
        if (isEnabled) base.OnHover(isOver);
    }

    public override void OnPress(bool isPressed)
    {
        if (!enabled) return;

        // This static flag is shared by every UIButton, so while it is set all of them ignore
        // presses.
        if (s_alreadyUsed) return;

        Execute(isPressed);
    }

    void Execute(bool isPressed)
    {
        if (isEnabled)
            base.OnPress(isPressed);

        // A release only reaches the base for its visual state; click handlers run on press-down.
        if (!isPressed) return;

        if (isEnabled)
        {
            //Message this to the Button Clicked Observer to convert it into a global input
            Messenger.Broadcast<string> ("MSG_GUIDE_BUTTON_CLICKED", gameObject.name);
            // current is non-null only while the onClick delegates run, so a handler can find the
            // button that sent it.
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }

    IEnumerator AnimationClick()
    {
        m_isDelaying = true;

        //Remove any tween that might have been added just to intercept the click
        TweenScale scale = gameObject.GetComponent<TweenScale>();
        
        if (scale != null)
        {
            UnityEngine.Object.DestroyImmediate(scale);
        }
        
        //Go back to normal size
        GenericTool.TweenBumpBounce(gameObject, 0.15f, 1.0f, BumpScaleMin, true);

        //Wait for animation to finish
        if (Math.Abs(Time.timeScale) > 0.0001f)
            yield return new WaitForSeconds(Delay);
        else
        {
            float startTime = Time.realtimeSinceStartup;

            while (Time.realtimeSinceStartup - startTime < Delay)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        m_disabled = true;
        
        Execute(true);
        
        m_isDelaying = false;
        
        //Wait for any popup menu transition to finish before allowing any other input
        if (Math.Abs(Time.timeScale) > 0.001f)
            yield return new WaitForSeconds(0.3f);
        else
        {
            float startTime = Time.realtimeSinceStartup;
            
            while (Time.realtimeSinceStartup - startTime < 0.3f)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        s_alreadyUsed = false;

        m_disabled = false;
    }
#region Properties

    /// <summary>
    /// Whether the collider is enabled and the button can be clicked.
    /// </summary>

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider coll = collider;
            // Unity's object truth test treats a missing or destroyed collider as disabled.
            return coll && coll.enabled;
        }
        // The setter only changes the component; the collider follows through OnEnable and
        // OnDisable.
        set { enabled = value; }
    }

#endregion

    /// <summary>
    /// Update the button's state.
    /// </summary>

    public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		// When DisableColor is set, no tinting happens at all.
		if (DisableColor) return;

		if (tweenTarget)
		{
			// Runs Init once if a colour is applied before Start has marked the button as started.
			if (!mStarted)
			{
				mStarted = true;
				Init();
			}
			
			Color c = shouldBeEnabled ? defaultColor : disabledColor;

			if (ApplyOnChildren)
			{
				// Each UIWidget under tweenTarget gets its own tween; with immediate, the final
				// colour is set and the tween is turned off, so nothing animates.
				foreach (UIWidget w in tweenTarget.GetComponentsInChildren<UIWidget>())
				{
					TweenColor tc = TweenColor.Begin(w.gameObject, 0.15f, c);

					if (immediate)
					{
						tc.color = c;
						tc.enabled = false;
					}
				}
			}
			else
			{
				TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);

				if (immediate)
				{
					tc.color = c;
					tc.enabled = false;
				}
			}
		}
	}
	#region Helper methods

        internal void Reset()
        {
            // Clears the shared press-blocking flag along with this button's own disabled flag.
            s_alreadyUsed = false;
            m_disabled = false;
        }
#endregion
}
