// Stand-in for ex2D: exSpriteAnimation, plays clips of atlas frames on the exSprite of its object.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class exSpriteAnimClip
{
	[System.Serializable]
	public class FrameInfo
	{
		public exAtlas atlas;
		public int index;
		/// Seconds the frame is shown.
		public float length = 1f / 60f;
	}

	public string name;
	public WrapMode wrapMode = WrapMode.Once;
	public float speed = 1f;
	public List<FrameInfo> frameInfos = new List<FrameInfo>();

	public float length { get { float l = 0f; foreach (FrameInfo f in frameInfos) l += f.length; return l; } }
}

/// The clip being played and how far it is.
public class exSpriteAnimState
{
	public exSpriteAnimClip clip;
	public string name;
	public float speed;
	public float length;
	public float time;

	public exSpriteAnimState(exSpriteAnimClip clip)
	{
		this.clip = clip;
		name = clip.name;
		speed = clip.speed;
		length = clip.length;
	}
}

public class exSpriteAnimation : MonoBehaviour
{
	public exSpriteAnimClip defaultAnimation;
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
	public bool playAutomatically;

	exSpriteAnimState mCurrent;
	exSprite mSprite;

	void Awake() { mSprite = GetComponent<exSprite>(); }

	void Start() { if (playAutomatically) PlayDefault(); }

	public exSpriteAnimState GetCurrentAnimation() { return mCurrent; }

	public void PlayDefault() { if (defaultAnimation != null) Play(defaultAnimation); }

	public void Play(string name)
	{
		if (defaultAnimation != null && defaultAnimation.name == name) { Play(defaultAnimation); return; }
		foreach (exSpriteAnimClip c in animations) if (c != null && c.name == name) { Play(c); return; }
	}

	void Play(exSpriteAnimClip clip)
	{
		mCurrent = new exSpriteAnimState(clip);
		enabled = true;
		ShowFrame();
	}

	public void Stop() { mCurrent = null; }

	void ShowFrame()
	{
		if (mCurrent == null || mSprite == null) return;
		float t = 0f;
		foreach (exSpriteAnimClip.FrameInfo f in mCurrent.clip.frameInfos)
		{
			t += f.length;
			if (mCurrent.time < t) { mSprite.SetSprite(f.atlas, f.index); return; }
		}
	}

	void Update()
	{
		if (mCurrent == null) return;
		mCurrent.time += Time.deltaTime * mCurrent.speed;
		if (mCurrent.time >= mCurrent.length)
		{
			// Only Loop wraps here; every other wrap mode, including PingPong and ClampForever,
			// clears the clip at its end, whereas ex2D's own player keeps playing those modes.
			if (mCurrent.clip.wrapMode == WrapMode.Loop && mCurrent.length > 0f) mCurrent.time %= mCurrent.length;
			else { mCurrent = null; return; }
		}
		ShowFrame();
	}
}
