using UnityEngine;

/// <summary>
/// Tweens the value of the UISlider (progress bar) on the object from one value to another.
/// </summary>
public class TweenProgressBar : UITweener
{
    public float from;
    public float to;

    UISlider mSlider;

    public float value
    {
        get { if (mSlider == null) mSlider = GetComponent<UISlider>(); return mSlider.value; }
        set { if (mSlider == null) mSlider = GetComponent<UISlider>(); mSlider.value = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenProgressBar Begin(GameObject go, float duration, float from, float to)
    {
        TweenProgressBar comp = UITweener.Begin<TweenProgressBar>(go, duration);
        comp.from = from;
        comp.to = to;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
