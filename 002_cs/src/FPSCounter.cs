using System.Collections;
using UnityEngine;

/// <summary>
/// FPSCounter: averages the frame rate over an update interval when run as a coroutine.
/// </summary>
public class FPSCounter
{

	public float Current;
	
	// Update interval in seconds
	public float UpdateInterval = 0.5f;
	
	private float m_accum;
	private int m_frames = 1;
	private float m_timeleft;
	private float m_delta = 0;

	public FPSCounter()
	{
		m_timeleft = UpdateInterval;
	}

	// Update is called once per frame
	public IEnumerator Update()
	{
		// This skips the frame in which the coroutine starts.
		yield return null;
		while(true)
		{
			m_delta = Time.deltaTime;
			m_timeleft -= m_delta;
			// Adds the instant frame rate, so at timeScale 1 and a 0.02 s frame it adds 50.
			// Current is the mean over the interval.
			m_accum += Time.timeScale / m_delta;
			++m_frames;
			
			// Interval ended - store the average and start new interval
			if( m_timeleft <= 0.0 )
			{
				Current = m_accum / m_frames;
				m_timeleft = UpdateInterval;
				m_accum = 0.0f;
				m_frames = 0;
			}

			yield return null;
		}
	}
}
