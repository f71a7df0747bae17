/*
 * Flies a helicopter around a horizontal circle of Radius about CenterPosition. The first update
 * after Reset takes the start angle from where the helicopter is. Each update then advances the
 * angle with elapsed time and sets Destination to the matching point on the circle. It finishes
 * once TimePerCircle seconds have passed.
 */
using System;
using UnityEngine;

public class TurningInAir : HelicopterState
{
	public Vector3 CenterPosition;

	public float Radius;

	public float TimePerCircle;

	private int m_turningIndex;

	private float m_turningAngle;

	private bool m_initialized;

	private float m_initialTurningAngle;

	private float m_turningTimer;

	public float RotationSpeed = 1f;

	public TurningInAir(Helicopter helicopter, Ruche ruche, HelicopterMonoBehavior helicopterBehavior)
		: base(helicopter, ruche, helicopterBehavior)
	{
	}

	public void Reset()
	{
		// Clearing this makes the next update re-derive the start angle from the helicopter's
		// current position.
		m_initialized = false;
		m_turningTimer = 0f;
	}

	public bool UpdateInternal(float dt)
	{
		if (!m_initialized)
		{
			Vector3 fromCenter = m_helicopter.Position - CenterPosition;
			// Start angle is the helicopter's angle from the centre, x toward z as the circle below
			// takes it, shifted by an eighth of a turn plus RotationSide eighths.
			m_initialTurningAngle = Mathf.Atan2(fromCenter.z, fromCenter.x) + (float)Math.PI / 4f + (float)m_ruche.RotationSide * (float)Math.PI / 4f;
			m_initialized = true;
		}
		m_turningTimer += dt * 1f;
		// With every scale factor at 1, one TimePerCircle covers 2π. Dividing by Radius keeps arc
		// distance per second independent of circle size.
		m_turningAngle = m_initialTurningAngle + RotationSpeed * (m_turningTimer / TimePerCircle * 2f * (float)Math.PI) * m_helicopter.FlyingSpeed / m_helicopter.GetBattleStats(CorePlayStatsAttributeType.MoveSpeed, 0) * m_helicopterBehavior.ProgressCircleSpeed / Radius;
		m_helicopter.Destination = CenterPosition + new Vector3(Mathf.Cos(m_turningAngle), 0f, Mathf.Sin(m_turningAngle)) * Radius;
		// Completion is by time, not angle, so the arc flown may differ from a full circle.
		if (m_turningTimer > TimePerCircle)
		{
			return true;
		}
		return false;
	}
}
