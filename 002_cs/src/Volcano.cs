/*
 * Animates the child sprites of this object as falling, fading particles that drift with random
 * gusts of wind, and switches a looping volcano ambiance sound on and off. It exists only during a
 * battle whose transition type is LavaMicro. Each frame runs the wind, moves every particle along
 * a timed cycle, and re-rolls at intervals which particles are held back.
 */
using UnityEngine;
using System.Collections.Generic;

public class Volcano : MonoBehaviour
{
	public const int WidthParticleCount = 6;
	public const int HeightParticleCount = 3;
	public const float SpaceWidthCoeff = 175f;
	public const float SpaceHeightCoeff = 40f;
    public const float RandomRangitudeX = 60f;
    public const float RandomRangitudeY = 60f;
	public const float TimeOffsetPerParticle = 0.45f;
    public const float FallingSpeed = 0.75f;
	public const float MoveSpeed = 50f;
	public const float WindDuration = 2f;
	public const float WindAmplitude = 100f;
	public const float MiddleLowAlpha = 2.5132742f;
	public const float MiddleHighAlpha = 3.7699115f;
	public static Volcano Instance;

	#region wind
	/// <summary>
	/// Horizontal drift per unit of particle time; eased toward m_windSpeedTarget each frame.
	/// </summary>
	private float m_windSpeed = 100.25f;
	private float m_windSpeedTarget;
	private float m_nextWind;
	private float m_nextWindEnd;
	private float m_windTimer;
	private float m_offsetX;
	#endregion

	private float[] m_timers;
	private int m_totalParticleCount;
	private Vector3[] m_randomPosition;
	private int m_positionIndex;
	/// <summary>
	/// Starts negative so the first re-roll of disabled particles happens after about three
	/// seconds.
	/// </summary>
	private float m_particleCountTimer = -3f;
	private List<int> m_disabledParticleIndexes;

	private Transform[] m_particleTransforms;
	private UISprite[] m_particleSprites;
	private Vector3[] m_initialPositions;

	private bool m_playingAmbiance;

	#region AUDIO

	public void StopLava()
	{
		AudioController.Stop("Amb_Volcano_Lp");
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Updates the lava ambiance.
	/// </summary>
	/// <param name="totalLavasVisible">Total lavas visible.</param>
	public void UpdateLavaAmbiance(int totalLavasVisible)
	{
		if (!m_playingAmbiance && totalLavasVisible > 0)
		{
			AudioController.Play("Amb_Volcano_Lp");
			m_playingAmbiance = true;
		}
		else if (m_playingAmbiance && totalLavasVisible <= 0)
		{
			AudioController.Stop("Amb_Volcano_Lp");
			m_playingAmbiance = false;
		}
	}
	#endregion

	private void Awake()
	{
		if (MatchBattleComLoader.Instance == null)
		{
			Object.Destroy(this.gameObject);
			return;
		}

		if (MatchBattleComLoader.Instance.TransitionType != CameraFade.AnimationType.LavaMicro)
		{
			Object.Destroy(this.gameObject);
			return;
		}

		Instance = this;
		// Every child is treated as one particle and needs a UISprite.
		m_totalParticleCount = (transform.childCount);

		m_randomPosition = new Vector3[m_totalParticleCount];

		m_initialPositions = new Vector3[m_totalParticleCount];
		m_particleTransforms = new Transform[m_totalParticleCount];
		m_particleSprites= new UISprite[m_totalParticleCount];
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			m_randomPosition[i] = child.localPosition;

			m_particleTransforms[i] = child;
			m_particleSprites[i] = child.GetComponent<UISprite>();
			m_initialPositions[i] = child.localPosition;
		}




		m_timers = new float[m_totalParticleCount];
		for (int i = 0; i < m_totalParticleCount; i++)
		{
			// Staggered starts: particle i begins 0.45 time units after particle i-1.
			m_timers[i] = i * TimeOffsetPerParticle;
		}

		m_disabledParticleIndexes = new List<int>();
	}

	private void Update()
	{
		m_windTimer += Time.deltaTime;
		UpdateWind();

		m_windSpeed = Mathf.Lerp(m_windSpeed, m_windSpeedTarget, Time.deltaTime * 0.3f);
		float delta = Time.deltaTime * 3f;

		UpdateParticles(delta);
		m_particleCountTimer += Time.deltaTime;
		UpdateCount();
	}

	private void UpdateCount()
	{
		// The re-roll interval is half the current disabled count in whole seconds, using integer
		// division.
		if (m_particleCountTimer > m_disabledParticleIndexes.Count / 2)
		{
			m_particleCountTimer = 0f;
			// Example with 12 particles and a random draw of 0.25: (1 - 0.5) * 3 * 12 / 4 = 4.5,
			// so max = 4. The loop then collects max distinct values from [0, max), which is every
			// index from 0 to max - 1. With max 0 the list stays empty.
			int max = (int) ((1f - Mathf.Sqrt(Random.Range(0f, 1f))) * 3f * m_totalParticleCount / 4f);
			int rnd = Random.Range(0, max);
			m_disabledParticleIndexes = new List<int>();
			for (int i = 0; i < max; i++)
			{
				while (m_disabledParticleIndexes.Contains(rnd))
				{
					rnd = Random.Range(0, max);
				}
				m_disabledParticleIndexes.Add(rnd);
			}
		}
	}

	private void UpdateWind()
	{
		// m_nextWind starts at 0, so the first frame starts a gust. Each gust lasts 2 s, with
		// offset and target wind on opposite sides of 100 and -100, and the next gust comes 2 to 6
		// s after this one starts.
		if (m_windTimer > m_nextWind)
		{
			m_nextWind = Random.Range(2f, 6f);
			m_nextWindEnd = 2;
			m_windTimer = 0;
			if (Random.Range(0f, 2f) > 1f)
			{
				m_offsetX = -100;
				m_windSpeedTarget = WindAmplitude;
			}
			else
			{
				m_offsetX = WindAmplitude;
				m_windSpeedTarget = -100;
			}
		}
		else if (m_windTimer > m_nextWindEnd)
		{
			m_offsetX = 0;
			m_windSpeedTarget = 0;
		}
	}

	private void UpdateParticles(float delta)
	{
		for (int i = 0; i < m_totalParticleCount; i++)
		{
			m_timers[i] += delta;

			// A disabled particle that has finished its cycle is held at the end of the cycle,
			// invisible, until it is re-enabled.
			if (m_disabledParticleIndexes.Contains(i) && m_timers[i] > Mathf.PI * 2f)
			{
				m_timers[i] -= delta;
				continue;
			}

			// Respawn waits an extra 0.45 * i past the cycle end. Meanwhile UpdateParticle clamps
			// the timer, so the particle stays hidden at alpha 0.
			if (m_timers[i] > Mathf.PI * 2f + TimeOffsetPerParticle * i)
			{
				// Takes the next spawn slot in round-robin order and jitters it by up to 60 units
				// on each axis plus the current gust offset.
				m_initialPositions[i] = m_randomPosition[m_positionIndex++] + new Vector3(Random.Range(-RandomRangitudeX, RandomRangitudeX) + m_offsetX, Random.Range(-RandomRangitudeY, RandomRangitudeY), 0f);
				if (m_positionIndex >= m_totalParticleCount)
				{
					m_positionIndex %= m_totalParticleCount;
				}
				m_timers[i] = 0f;
			}

			UpdateParticle(i, m_timers[i]);
		}
	}

	private float GetParticleX(int particleChildIndex, float timer)
	{
		return m_initialPositions[particleChildIndex].x + Mathf.Sin(timer) * MoveSpeed + timer * m_windSpeed;
	}

	/// <summary>
	/// Falls 0.75 * 50 = 37.5 units per unit of timer, about 236 units over a full cycle.
	/// </summary>
	private float GetParticleY(int particleChildIndex, float timer)
	{
		return m_initialPositions[particleChildIndex].y - FallingSpeed * timer * MoveSpeed;
	}

	/// <summary>
	/// Fade in from 0 to 1 as timer goes from 0 to 2.513, hold at 1 until 3.770, then fade out.
	/// Example: at about 6.283, 1 - (6.283 - 3.770) / 2.513 is about 0.
	/// </summary>
	private float UpdateParticleAlpha(int particleChildIndex, float timer)
	{

		timer %= Mathf.PI * 2f;
		float newAlpha = 1f;
		if (timer < MiddleLowAlpha)
		{
			newAlpha = timer / MiddleLowAlpha;
		}
		else if (timer > MiddleHighAlpha)
		{
			newAlpha = (1f - (timer - MiddleHighAlpha) / MiddleLowAlpha);
		}
		return newAlpha;
	}

	private void UpdateParticle(int particleChildIndex, float timer)
	{
		timer = Mathf.Min(timer, Mathf.PI * 2f);
		m_particleSprites[particleChildIndex].alpha = UpdateParticleAlpha(particleChildIndex, timer);

		m_particleTransforms[particleChildIndex].localPosition = new Vector3(GetParticleX(particleChildIndex, timer),
		                                                                     GetParticleY(particleChildIndex, timer), 0f);
	}
}
