// Stand-in for NGUI: UITweener, the base of the tweens: moves a factor from 0 to 1 over the duration, driven by Update.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// Once: play and stop. Loop: start again. PingPong: go back and forth. PingPongOnce: forth, back, then stop.
	public enum Style { Once, Loop, PingPong, PingPongOnce }

	public static UITweener current;

	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	/// When set, the tween runs on unscaled time and goes on while the game is paused.
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	/// Tweens of one group are played together by UIPlayTween.
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mDelayLeft;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;

	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	/// How far the tween is, from 0 (from) to 1 (to).
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
			delta = 0f;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		if (duration <= 0f) mFactor = amountPerDelta > 0f ? 1f : 0f;
		else mFactor += amountPerDelta * delta;
		bool finished = false;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong || style == Style.PingPongOnce)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
				if (style == Style.PingPongOnce) { mFactor = 0f; finished = true; }
			}
		}
		else if (mAmountPerDelta > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			finished = true;
		}

		Sample(mFactor, finished);
		if (!finished) return;
		enabled = false;
		UITweener old = current;
		current = this;
		EventDelegate.Execute(onFinished);
		current = old;
	}

	/// Applies the tween at factor, passed through the animation curve.
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(Mathf.Clamp01(factor)) : Mathf.Clamp01(factor), isFinished);
	}

	/// Plays towards to (forward) or back towards from.
	public void Play(bool forward = true)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	/// Back to the start of the current direction; the delay counts again.
	public void Reset()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// Sets the tweened value for factor (0 = from, 1 = to).
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// The T on go (added when missing), set to play forward from the start over duration.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}
