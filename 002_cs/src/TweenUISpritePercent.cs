/*
 * Animates a sprite's fill amount from its current value to a target. The sprite is looked up once
 * on first access and then cached. Begin with a zero or negative duration applies the target
 * immediately.
 */
using UnityEngine;

/// <summary>
/// Tweens the fill amount of the UISprite on the object.
/// </summary>
public class TweenUISpritePercent : UITweener
{
    public float from;
    public float to;

    UISprite mSprite;

    public float percent
    {
        get { if (mSprite == null) mSprite = GetComponent<UISprite>(); return mSprite.fillAmount; }
        set { if (mSprite == null) mSprite = GetComponent<UISprite>(); mSprite.fillAmount = value; }
    }

    /// <summary>
    /// Mathf.Lerp clamps factor to 0..1, so from 0.2 to 0.8 at factor 0.5 gives 0.5.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished) { percent = Mathf.Lerp(from, to, factor); }

    public static TweenUISpritePercent Begin(GameObject go, float duration, float percent)
    {
        TweenUISpritePercent comp = UITweener.Begin<TweenUISpritePercent>(go, duration);
        comp.from = comp.percent;
        comp.to = percent;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
