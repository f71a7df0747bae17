// Stand-in for the ClockStone Audio Toolkit: AudioController, plays named audio items of volume categories (keeps the state; no sound is made).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AudioController finds items by name across its categories, gives each launched sound a child
/// AudioObject, and tracks those in a list that is pruned of destroyed objects before each lookup.
/// Delayed plays wait in a list that Update checks against Time.time. A missing item returns null
/// and is warned about only the first time its id is asked for.
/// </summary>
[System.Serializable]
public class AudioItem
{
	public string Name;
	public float Volume = 1f;
	/// Length of the clip in seconds; 0 plays until stopped.
	public float Length;
	public bool Loop;
}

[System.Serializable]
public class AudioCategory
{
	public string Name;
	public float Volume = 1f;
	public AudioItem[] AudioItems = new AudioItem[0];
	internal bool Paused;
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	public AudioCategory[] AudioCategories = new AudioCategory[0];
	/// When set, nothing plays.
	public bool DisableAudio;
	public string musicCategory = "musics";

	bool mPersistent;
	readonly List<AudioObject> mPlaying = new List<AudioObject>();
	readonly List<KeyValuePair<float, string>> mFuture = new List<KeyValuePair<float, string>>();
	readonly HashSet<string> mMissing = new HashSet<string>();

	/// Kept across scene loads when set.
	public bool Persistent { get { return mPersistent; } set { mPersistent = value; if (value) DontDestroyOnLoad(gameObject); } }

	/// Volume of the music category.
	public static float MusicsVolume
	{
		get
		{
			AudioController ac = Instance;
			AudioCategory c = ac != null ? ac.FindCategory(ac.musicCategory) : null;
			return c != null ? c.Volume : 1f;
		}
	}

	AudioCategory FindCategory(string name)
	{
		foreach (AudioCategory c in AudioCategories) if (c != null && c.Name == name) return c;
		return null;
	}

	AudioCategory CategoryOf(AudioItem item)
	{
		foreach (AudioCategory c in AudioCategories)
			if (c != null) foreach (AudioItem i in c.AudioItems) if (i == item) return c;
		return null;
	}

	AudioItem FindItem(string id)
	{
		foreach (AudioCategory c in AudioCategories)
			if (c != null) foreach (AudioItem i in c.AudioItems) if (i != null && i.Name == id) return i;
		return null;
	}

	AudioObject Launch(string audioID, float volume, float delay, float startTime)
	{
		if (DisableAudio) return null;
		AudioItem item = FindItem(audioID);
		if (item == null) { if (mMissing.Add(audioID ?? "")) Debug.LogWarning("Audio item not found: " + audioID); return null; }
		GameObject go = new GameObject("AudioObject " + audioID);
		go.transform.parent = transform;
		AudioObject ao = go.AddComponent<AudioObject>();
		ao.Init(audioID, item, CategoryOf(item), volume, delay, startTime);
		mPlaying.Add(ao);
		return ao;
	}

	List<AudioObject> Playing(string audioID, AudioCategory category)
	{
		mPlaying.RemoveAll(a => !a);
		return mPlaying.FindAll(a => (audioID == null || a.audioID == audioID) && (category == null || a.category == category));
	}

	void Update()
	{
		float now = Time.time;
		for (int i = mFuture.Count - 1; i >= 0; --i)
		{
			if (mFuture[i].Key > now) continue;
			string id = mFuture[i].Value;
			mFuture.RemoveAt(i);
			Play(id);
		}
	}

	public static AudioObject Play(string audioID)
	{
		AudioController ac = Instance;
		return ac != null ? ac.Launch(audioID, 1f, 0f, 0f) : null;
	}

	/// Plays the item after delay seconds.
	public static void PlayFutur(string audioID, float delay = 0f)
	{
		AudioController ac = Instance;
		if (ac == null) return;
		if (delay <= 0f) { Play(audioID); return; }
		ac.mFuture.Add(new KeyValuePair<float, string>(Time.time + delay, audioID));
	}

	/// Plays a music item in place of the music already playing.
	public static AudioObject PlayMusic(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f)
	{
		AudioController ac = Instance;
		if (ac == null) return null;
		AudioCategory music = ac.FindCategory(ac.musicCategory);
		if (music != null) foreach (AudioObject a in ac.Playing(null, music)) a.Stop();
		return ac.Launch(audioID, volume, delay, startTime);
	}

	public static bool Stop(string audioID)
	{
		AudioController ac = Instance;
		if (ac == null) return false;
		List<AudioObject> list = ac.Playing(audioID, null);
		foreach (AudioObject a in list) a.Stop();
		return list.Count > 0;
	}

	/// <summary>
	/// The fadeOut time is ignored in this stub and the sounds pause at once, unlike the toolkit,
	/// which fades them out first.
	/// </summary>
	public static void PauseSound(string audioID, float fadeOut)
	{
		AudioController ac = Instance;
		if (ac != null) foreach (AudioObject a in ac.Playing(audioID, null)) a.Pause();
	}

	public static void UnpauseSound(string audioID, float fadeIn)
	{
		AudioController ac = Instance;
		if (ac != null) foreach (AudioObject a in ac.Playing(audioID, null)) a.Unpause();
	}

	/// <summary>
	/// As in PauseSound, fadeOut is ignored and the category's sounds pause at once.
	/// </summary>
	public static void PauseCategory(string categoryName, float fadeOut)
	{
		AudioController ac = Instance;
		AudioCategory c = ac != null ? ac.FindCategory(categoryName) : null;
		if (c == null) return;
		c.Paused = true;
		foreach (AudioObject a in ac.Playing(null, c)) a.Pause();
	}

	public static void UnpauseCategory(string categoryName, float fadeIn)
	{
		AudioController ac = Instance;
		AudioCategory c = ac != null ? ac.FindCategory(categoryName) : null;
		if (c == null) return;
		c.Paused = false;
		foreach (AudioObject a in ac.Playing(null, c)) a.Unpause();
	}

	/// Stops every paused sound.
	public static void ClearPaused()
	{
		AudioController ac = Instance;
		if (ac == null) return;
		foreach (AudioObject a in ac.Playing(null, null)) if (a.IsPaused) a.Stop();
		foreach (AudioCategory c in ac.AudioCategories) if (c != null) c.Paused = false;
	}

	/// Sets a category's volume; with fade the sounds of the category reach it over fadeTime seconds.
	public static void SetCategoryVolume(string categoryName, float volume, float fadeTime, bool fade)
	{
		AudioController ac = Instance;
		AudioCategory c = ac != null ? ac.FindCategory(categoryName) : null;
		if (c == null) return;
		c.Volume = volume;
		foreach (AudioObject a in ac.Playing(null, c)) a.FadeTo(a.baseVolume * volume, fade ? fadeTime : 0f);
	}

	public static AudioCategory GetCategory(string name)
	{
		AudioController ac = Instance;
		return ac != null ? ac.FindCategory(name) : null;
	}

	public static AudioItem GetAudioItem(string audioID)
	{
		AudioController ac = Instance;
		return ac != null ? ac.FindItem(audioID) : null;
	}
}
