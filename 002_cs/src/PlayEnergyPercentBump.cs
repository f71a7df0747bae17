/*
 * Starts or stops a looping pulse on the "Reserve2" fill sprite and on the scale of the
 * "reserveLabel" object, as one tutorial step. With active true it stores the sprite's current
 * fill in a static field and starts both tweens. With active false it writes that stored fill back
 * and disables both tweens. An activating node must run before a deactivating one, because the
 * restore reads whatever the last activation stored.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class PlayEnergyPercentBump : BehaviorNode
{
    /// <summary>
    /// Static, so every instance shares it. It stays 0 until some active node has run, so a
    /// deactivation with no earlier activation sets the fill to 0.
    /// </summary>
    private static float savedvalue;
    public bool active = false;
	
	public PlayEnergyPercentBump() 
	{
	}

    public PlayEnergyPercentBump(bool iactive)
    {
        active = iactive;
    }

	public override Vector2 EditorSize 
	{ 
		get 
		{ 
			return new Vector2(280, 80); 
		} 
	}

	protected override NodeState UpdateInternal(float dt)
    {
        if (active)
        {
            GameObject energy = GameObject.Find("Reserve2");

            UISprite sprite = energy.GetComponent<UISprite>();

            float v = sprite.fillAmount;
            savedvalue = v;
            // The fill range is centred on the current value: a fill of 0.5 tweens between 0.42
            // and 0.58.
            TweenUISpritePercent tween = TweenUISpritePercent.Begin(energy, 0.8f, v);
            tween.from = v - 0.08f;
            tween.to = v + 0.08f;
            // Removing the first key and adding keys at times 0, 0.25 and 0.75 with values 1, 1.5
            // and 0.7 makes the curve pass beyond both ends of the from/to range, so the pulse
            // overshoots before it loops.
            tween.animationCurve.RemoveKey(0);
            tween.animationCurve.AddKey(0.25f, 1.5f);
            tween.animationCurve.AddKey(0.75f, 0.7f);
            tween.animationCurve.AddKey(0f, 1f);
            tween.style = UITweener.Style.Loop;

            GameObject label = GameObject.Find("reserveLabel");
            Vector3 scale = label.transform.localScale;

			TweenScale tweenscale = TweenScale.Begin (label, 0.5f, scale);
			// The label grows from 60% of its x and y scale to full size. The from value has z 0.
			tweenscale.from = new Vector3 (scale.x * 0.6f, scale.y * 0.6f, 0f);
			tweenscale.to = scale;
			tweenscale.animationCurve.RemoveKey(0);
            tweenscale.animationCurve.AddKey(0.25f, 1.5f);
            tweenscale.animationCurve.AddKey(0.75f, 0.7f);
            tweenscale.animationCurve.AddKey(0f, 1f);
			tweenscale.style = UITweener.Style.Loop;

            return NodeState.Success;
        }
        else
        {
            GameObject energy = GameObject.Find("Reserve2");
            GameObject label = GameObject.Find("reserveLabel");

            UISprite sprite = energy.GetComponent<UISprite>();

            sprite.fillAmount = savedvalue;


            // Disabling the tween components stops the looping. The fill is restored above, but
            // the label's scale is left wherever the tween stopped.
            TweenUISpritePercent twen = energy.GetComponent<TweenUISpritePercent>();
            if (twen != null)
                twen.enabled = false;

            TweenScale twensc = label.GetComponent<TweenScale>();
            if (twensc != null)
                twensc.enabled = false;
        }
        return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        PlayEnergyPercentBump node = new PlayEnergyPercentBump(active);
        node.active = active;
        return node;
    }
}
