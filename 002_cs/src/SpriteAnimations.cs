/*
 * SpriteAnimable plays a list of SpriteAnimableAnimation entries on its own object. Each frame it
 * evaluates the current animation at its timer, switches to a forced, looped or next animation
 * once the timer passes AnimDuration, and otherwise advances the timer. SpriteAnimableAnimation
 * turns the timer into a fraction of its duration for its parts, and fires SpriteAnimableEvent
 * messages as that fraction crosses each event's point. Initialize must run on each animation
 * before playback so its events know which object to message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpriteAnimable : MonoBehaviour
{
	// Properties
	public List<SpriteAnimableAnimation> Animations;

	public bool LateAnimation;
	public bool IgnoreTimeScale;

	public string DefaultAnimation;

	private SpriteAnimableAnimation m_currentAnimation;
	private float m_currentTimer;

	public void Start()
	{
		foreach (var anim in Animations)
		{
			anim.Initialize(gameObject);
		}
		if (!string.IsNullOrEmpty(DefaultAnimation))
		{
			PlayAnimation(DefaultAnimation);
		}
		// When the object is pooled, every spawn replays the default animation through Restart.
		if (GetComponent<PoolObject>() != null) {
			GetComponent<PoolObject>().Spawned += new EventHandler(Restart);
		}
	}

	//Use to restart the animation when the game object is spawned by PoolManager
	public void Restart(System.Object sender, EventArgs e)
	{
		if (!string.IsNullOrEmpty(DefaultAnimation))
		{
			PlayAnimation(DefaultAnimation);
		}
	}

	void LateUpdate()
	{
		// LateAnimation selects whether the animation advances in LateUpdate or in Update, never
		// both.
		if (LateAnimation)
		{
			UpdateAnimation();
		}
	}

	public void Update()
	{
		if (!LateAnimation)
		{
			UpdateAnimation();
		}
	}

	public void UpdateAnimation()
	{
		if (m_currentAnimation == null)
		{
			return;
		}
		
		m_currentAnimation.Update(m_currentTimer);
		m_currentAnimation.UpdateFrame(m_currentTimer);

		// On end the order is forced next, then loop, then NextAnimationName, else stop, and the
		// timer does not advance on that frame.
		if (m_currentAnimation.AnimationEnded(m_currentTimer))
		{
			if (!string.IsNullOrEmpty(m_currentAnimation.OverridedNextAnim))
			{
				var animToPlay = m_currentAnimation.OverridedNextAnim;
				m_currentAnimation.OverridedNextAnim = null;
				PlayAnimation(animToPlay);
			}
			else if (m_currentAnimation.Loop == SpriteAnimableAnimation.LoopMode.Loop)
			{
				PlayAnimation(m_currentAnimation);
			}
			else if (!string.IsNullOrEmpty(m_currentAnimation.NextAnimationName))
			{
				PlayAnimation(m_currentAnimation.NextAnimationName);
			}
			else
			{
				m_currentAnimation = null;
			}
			return;
		}

		if (IgnoreTimeScale)
		{
			// A fixed step, so timeScale changes do not slow this animation.
			m_currentTimer += 0.016f;
		}
		else
		{
			m_currentTimer += Time.deltaTime;
		}
	}

	public void PlayAnimation(string animationName)
	{
		if (m_currentAnimation != null)
		{
			m_currentAnimation.OverridedNextAnim = null;
		}

		var findAnim = GetAnimation(animationName);
		
		if (findAnim != null)
		{
			PlayAnimation(findAnim);
		}
		else
		{
			Logger.LogError("can't find animation " + animationName);
		}
	}

	public void ForceNextAnim(string animName)
	{
		m_currentAnimation.OverridedNextAnim = animName;
	}

	public void DisposeCurrentAnimation()
	{
		if (m_currentAnimation != null)
		{
			// Evaluating at the full duration shows the final pose, and can also fire events whose
			// point the timer had not yet passed.
			m_currentAnimation.Update(m_currentAnimation.AnimDuration);
			m_currentAnimation.UpdateFrame(m_currentAnimation.AnimDuration);
			m_currentAnimation = null;
		}
	}

	public SpriteAnimableAnimation GetCurrentAnimation()
	{
		return m_currentAnimation;
	}

	public float GetCurrentTimer()
	{
		return m_currentTimer;
	}

	public void PlayAnimation(SpriteAnimableAnimation anim)
	{
		m_currentAnimation = anim;
		m_currentTimer = 0.0f;

		// Frame zero is shown at once instead of on the next update.
		m_currentAnimation.Update(0.0f);
		m_currentAnimation.UpdateFrame(0.0f);

		// Messages this object and its ancestors; no receiver is required.
		gameObject.SendMessageUpwards("StopSounds", SendMessageOptions.DontRequireReceiver);
	}

	public SpritePartAnimable GetAnimationPart(string animName, int i) {
		return GetAnimation(animName).GetAnimablePart(i);
	}

	public SpriteAnimableAnimation GetAnimation(string animationName)
	{
		foreach (var anim in Animations)
		{
			if (anim.Name == animationName)
			{
				return anim;
			}
		}
		return null;
	}
}

[Serializable]
public class SpriteAnimableAnimation
{
	public string Name;
	public float AnimDuration = 1.0f;

	public string NextAnimationName;
	
	/// <summary>
	/// Excluded from XML serialization and hidden in the inspector; ForceNextAnim sets it.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore][HideInInspector] public string OverridedNextAnim;
	public LoopMode Loop;

	public List<SpriteAnimableEvent> Events;
	public List<SpritePartAnimable> AnimableParts;

	private GameObject Parent;

	public bool AnimationEnded(float timer)
	{
		// Strictly greater, so a timer equal to AnimDuration still counts as playing.
		return timer > AnimDuration;
	}

	public void Initialize(GameObject parent)
	{
		Parent = parent;
		foreach (var part in AnimableParts)
		{
			part.Initialize();
		}
	}

	public void Start()
	{
		foreach (var part in AnimableParts)
		{
			part.Initialize();
			part.Update(0.0f);
			// Besides initializing each part, this evaluates every part at time zero; Parent is
			// left unset here.
			part.UpdateFrame(0.0f, 1.0f);
		}
	}

	public void Update(float timer)
	{
		// Parts get a 0..1 fraction here, while UpdateFrame passes them the raw timer and
		// AnimDuration.
		var percent = timer / AnimDuration;

		foreach (var parts in AnimableParts)
		{
			parts.Update(percent);
		}

		foreach (var evt in Events)
		{
			// A drop in percent means the animation restarted; LastTimer is then lowered by
			// AnimDuration before the crossing test.
			if (evt.LastTimer > percent)
			{
				evt.LastTimer -= AnimDuration;
			}

			// Fires once when percent moves from at or below the event point to above it: with
			// point 0.5, last 0.45 and now 0.52 it fires, and the next frame compares from 0.52.
			if (evt.LastTimer <= evt.PercentAnimTime && percent > evt.PercentAnimTime)
			{
				evt.TriggerEvent(Parent);
			}
			evt.LastTimer = percent;
		}
	}

	public void UpdateFrame(float currentTimer)
	{
		foreach (var parts in AnimableParts)
		{
			parts.UpdateFrame(currentTimer, AnimDuration);
		}
	}

	public SpritePartAnimable GetAnimablePart(int i) {
		// Throws for an index outside AnimableParts.
		return AnimableParts [i];
	}

	public SpritePartAnimable GetAnimablePart(GameObject objectAnimable)
	{
		foreach (var animable in AnimableParts)
		{
			// Returns the first part on that object, or null.
			if (animable.GameObject == objectAnimable)
			{
				return animable;
			}
		}
		return null;
	}

	public enum LoopMode
	{
		None = 0,
		Loop = 1
	}
}

[Serializable]
public class SpriteAnimableEvent
{
	public float PercentAnimTime;
	public string EventName;

	/// <summary>
	/// Not serialized; holds the last fraction that Update saw.
	/// </summary>
	[NonSerialized][HideInInspector] public float LastTimer;

	public void TriggerEvent(GameObject TriggerParent)
	{
		// Uses the default options, so an event with no receiver up the hierarchy logs an error.
		TriggerParent.SendMessageUpwards(EventName);
	}
}
