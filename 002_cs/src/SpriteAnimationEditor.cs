/*
 * Runs sprite animations on a target GameObject from ScriptableObject data.
 * SpriteAnimableContainer ticks each SpriteAnimableInternal in its own Update. Each internal
 * player evaluates its current SpriteAnimableAnimation at a running timer and picks what plays
 * next when that animation ends, as SpriteAnimable does, but it animates its GameObject field
 * rather than its own object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpriteAnimableContainer : MonoBehaviour
{
	public List<SpriteAnimableInternal> SpritesSpriteAnimables = new List<SpriteAnimableInternal>();

	void Start()
	{
	}

	/// <summary>
	/// Only Update is forwarded, and a ScriptableObject gets no Start call from the engine, so each
	/// item's Start must be called separately to initialize its animations and play the default.
	/// </summary>
	void Update()
	{
		foreach (var subAnim in SpritesSpriteAnimables)
		{
			subAnim.Update();
		}
	}
}

[Serializable]
public class SpriteAnimableInternal : ScriptableObject
{
	public GameObject GameObject;
	public List<SpriteAnimableAnimation> Animations;
	public bool IgnoreTimeScale;

	public string DefaultAnimation;

	private SpriteAnimableAnimation m_currentAnimation;
	private float m_currentTimer;

	public void Start()
	{
		foreach (var anim in Animations)
		{
			anim.Initialize(GameObject);
		}
		if (!string.IsNullOrEmpty(DefaultAnimation))
		{
			PlayAnimation(DefaultAnimation);
		}
	}

	public void Update()
	{
		if (m_currentAnimation == null)
		{
			return;
		}

		// Evaluation happens before the end check, so the last pose shown is at the timer that
		// crossed AnimDuration.
		m_currentAnimation.Update(m_currentTimer);
		m_currentAnimation.UpdateFrame(m_currentTimer);

		if (m_currentAnimation.AnimationEnded(m_currentTimer))
		{
			// On end the forced next animation comes first, then looping the same one, then
			// NextAnimationName; otherwise playback stops with m_currentAnimation null.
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
			// Skips the timer step because PlayAnimation already reset the timer to zero.
			return;
		}

		if (IgnoreTimeScale)
		{
			// Adds a fixed 0.016 per update, independent of Time.deltaTime and timeScale.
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
			// Clears a pending forced animation on the one being replaced; if the lookup then
			// fails, the current animation keeps playing without it.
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

		m_currentAnimation.Update(0.0f);
		m_currentAnimation.UpdateFrame(0.0f);

		// Sends StopSounds to the target and its ancestors; no receiver is required.
		GameObject.SendMessageUpwards("StopSounds", SendMessageOptions.DontRequireReceiver);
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
public class SpriteKeyFrame<T>
{
	public int FrameIndex;
	public T Info;
}

/// <summary>
/// Fixes T to string so there is a concrete type to declare as a serialized field.
/// </summary>
[Serializable]
public class SpriteKeyFrameString : SpriteKeyFrame<string>
{

}
