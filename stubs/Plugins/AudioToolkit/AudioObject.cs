// Stand-in for the ClockStone Audio Toolkit: AudioObject, one playing sound (its time and volume run; no sound is made).
using UnityEngine;

/// <summary>
/// Each frame, unless paused, eases the volume linearly through any fade, waits out the delay, then
/// advances the clock; at the item's length it wraps when looping or destroys itself.
/// </summary>
public class AudioObject : MonoBehaviour
{
	public string audioID { get; private set; }
	internal AudioCategory category;
	internal float baseVolume = 1f;

	AudioItem mItem;
	float mTime;
	float mDelay;
	float mVolume = 1f;
	float mFadeFrom, mFadeTo, mFadeTime, mFadeLength;
	bool mPaused;

	/// Seconds played.
	public float audioTime { get { return mTime; } }
	public float volume { get { return mVolume; } set { mVolume = value; mFadeLength = 0f; } }
	internal bool IsPaused { get { return mPaused; } }

	internal void Init(string id, AudioItem item, AudioCategory cat, float vol, float delay, float startTime)
	{
		audioID = id;
		mItem = item;
		category = cat;
		baseVolume = vol * item.Volume;
		mVolume = baseVolume * (cat != null ? cat.Volume : 1f);
		mDelay = delay;
		mTime = startTime;
		mPaused = cat != null && cat.Paused;
	}

	internal void FadeTo(float target, float seconds)
	{
		if (seconds <= 0f) { volume = target; return; }
		mFadeFrom = mVolume;
		mFadeTo = target;
		mFadeTime = 0f;
		mFadeLength = seconds;
	}

	internal void Pause() { mPaused = true; }
	internal void Unpause() { mPaused = false; }

	public void Stop() { Destroy(gameObject); }

	void Update()
	{
		if (mPaused) return;
		float dt = Time.deltaTime;
		if (mFadeLength > 0f)
		{
			mFadeTime += dt;
			mVolume = Mathf.Lerp(mFadeFrom, mFadeTo, mFadeTime / mFadeLength);
			if (mFadeTime >= mFadeLength) mFadeLength = 0f;
		}
		if (mDelay > 0f) { mDelay -= dt; return; }
		mTime += dt;
		if (mItem.Length <= 0f || mTime < mItem.Length) return;
		if (mItem.Loop) mTime -= mItem.Length;
		else Stop();
	}
}
