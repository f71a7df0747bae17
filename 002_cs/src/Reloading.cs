/*
 * Runs a helicopter's reload step each frame. UpdateInternal moves the flying transform toward the
 * ruche's low reloading height. After a time limit, or once near the ruche's exit, it calls
 * GetBomb and climbs back up, returning true when done. Reset must come before each new run.
 */
using cs;
using UnityEngine;

internal class Reloading : HelicopterState
{
	private enum State
	{
		GoingInsideDown,
		GoingInFrontOut
	}

	/// <summary>
	/// 49 is 7 squared, so the switch happens within 7 units of OutPosition, ignoring height.
	/// </summary>
	public const float ProximityThresholdSqr = 49f;

	public const float LimitTimeReloading = 1.5f;

	public Transform FlyingParent;

	public float Speed;

	private float m_timer;

	private State m_state;

	public Reloading(Helicopter helicopter, Ruche ruche, HelicopterMonoBehavior helicopterBehavior)
		: base(helicopter, ruche, helicopterBehavior)
	{
	}

	public void Reset()
	{
		m_state = State.GoingInsideDown;
		m_timer = 0f;
	}

	public bool UpdateInternal(float dt)
	{
		m_timer += dt;
		// With no launched bomb there is nothing to reload, so the state reports done at once.
		if (m_helicopter.BombLaunched)
		{
			if (m_timer > LimitTimeReloading || GenericTool.GetDistanceWithoutYSq(m_ruche.OutPosition, m_helicopter.Position) < ProximityThresholdSqr)
			{
				// The timer keeps growing, so from here GetBomb runs every frame while
				// BombLaunched stays true.
				m_helicopter.GetBomb(dt);
				m_state = State.GoingInFrontOut;
			}
		}
		else
		{
			return true;
		}
		switch (m_state)
		{
		case State.GoingInsideDown:
			FlyingParent.transform.localPosition = Vector3.Lerp(FlyingParent.transform.localPosition, new Vector3(0f, m_ruche.LowPositionReloading - 0.5f, 0f), dt * Speed);
			break;
		case State.GoingInFrontOut:
			// Lerp only approaches its target, so aiming 0.5 above MaxFlyingHeight lets y actually
			// cross the height checked next.
			FlyingParent.transform.localPosition = Vector3.Lerp(FlyingParent.transform.localPosition, new Vector3(0f, m_helicopterBehavior.MaxFlyingHeight + 0.5f, 0f), dt * Speed);
			if (FlyingParent.transform.localPosition.y > m_helicopterBehavior.MaxFlyingHeight)
			{
				return true;
			}
			break;
		}
		return false;
	}
}
