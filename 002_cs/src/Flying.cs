/*
 * Keeps a flying helicopter hovering and tilting toward one side. UpdateInternal is the per-tick
 * entry point: it lets the Ruche update the looping sound, optionally moves the FlyingParent
 * toward a bobbing target height, and then eases its rotation toward the tilt chosen by SetSide.
 * ResetRotation chooses a first side from the Ruche's SideDirection. UpMove and BackToZero let
 * callers add a temporary height gain, or send the tilt back to zero at a faster speed.
 * FlyingParent must be assigned before the first update.
 */
using UnityEngine;
using LockStep;

class Flying : HelicopterState
{
	private enum RotationSide
	{
		None,
		Left,
		Right
	}
	enum State
	{
		None,
		GoingDown,
		GoingUp
	}

	public Transform FlyingParent;

	public static UnityEngine.Vector3 InitialRotation = new UnityEngine.Vector3(30f, 45f, 0f);
	public static UnityEngine.Vector3 RotationRight = new UnityEngine.Vector3(0f, 0f, 45f);
	public static UnityEngine.Vector3 RotationLeft = new UnityEngine.Vector3(0f, 0f, -45f);

	private float m_flyingTimer = 0f;
	private float m_currentRandomMove = 0f;
	private Flying m_flyingState;
	private UnityEngine.Vector3 m_currentRotation = UnityEngine.Vector3.zero;
	private float m_speed = 1f;
	private float m_currentLightHeight = 0;
	/// <summary>
	/// Starts as None, so the first SetSide call uses the Ruche's SideDirection, and later calls
	/// alternate between Left and Right.
	/// </summary>
	private RotationSide m_rotationSide;
	/// <summary>
	/// When true, UpdateRotation asks for another side swap each time the current tilt is reached,
	/// so the helicopter keeps rocking from side to side.
	/// </summary>
	private bool m_repetitive;

	private Vector3 BonusAmplitudeRotation = Vector3.zero;
	/// <summary>
	/// Count of side swaps still pending. SetSide takes one each call while it is positive.
	/// </summary>
	public int ChangeSide;


	public Flying(Helicopter helicopter, Ruche ruche, HelicopterMonoBehavior helicopterBehavior) : base(helicopter, ruche, helicopterBehavior)
	{

	}

	public void Reset()
	{
	}

	/// <summary>
	/// Wraps the z angle into (-180, 180] so the lerp in UpdateRotation does not swing the long way
	/// round. For example, 350 degrees becomes -10. Only the z angle is read back; x and y are
	/// always taken from InitialRotation.
	/// </summary>
	private UnityEngine.Vector3 GetRotation()
	{
		float value = FlyingParent.transform.localRotation.eulerAngles.z;
		if (value > 180f)
		{
			value = value - 360f;
		}
		return new UnityEngine.Vector3(0f, 0f, value) + InitialRotation;
	}

	public void UpMove(float height)
	{
		m_currentLightHeight = height;
	}

	/// <summary>
	/// Sets the target tilt to zero and makes SelfRotationSpeed act 7.5 times faster. SetSide
	/// replaces the target again on its next swap.
	/// </summary>
	public void BackToZero()
	{
		m_currentRotation = UnityEngine.Vector3.zero;
		m_speed = 7.5f;
	}

	private static void Initialize(HelicopterMonoBehavior behavior)
	{
		RotationRight = new UnityEngine.Vector3(0f, 0f, behavior.SelfRotationAmplitude);
		RotationLeft = new UnityEngine.Vector3(0f, 0f, -behavior.SelfRotationAmplitude);
	}

	public bool UpdateInternal(float dt, bool updateHeight = true)
	{
		m_ruche.CheckLoopSound(m_helicopter);
		if (updateHeight)
		{
			UpdateHeight(dt);
		}

		UpdateRotation(dt);
		return false;
	}

	/// <summary>
	/// Refreshes the Ruche's SideDirection first, because clearing the side to None makes SetSide
	/// pick its side from that value.
	/// </summary>
	public void ResetRotation(bool repetitive = false)
	{
		m_ruche.CheckSideDirection();
		m_rotationSide = RotationSide.None;

		ChangeSide = 1;
		SetSide();
		m_repetitive = repetitive;
	}

	/// <summary>
	/// Target height is sin(realtime × frequency) × amplitude, plus a random offset, plus
	/// MaxFlyingHeight, plus the decaying extra height. The random offset is drawn again once per
	/// 1/frequency seconds; at a frequency of 0.5 that is every 2 seconds.
	/// </summary>
	private void UpdateHeight(float delta)
	{
		m_flyingTimer += delta;
		if (m_flyingTimer > 1f / m_helicopterBehavior.FlyingHeightVariationFrequency)
		{
			m_currentRandomMove = LSRandom.Range(-1f, 1f)
				* m_helicopterBehavior.RandomHeightAmplitude;
			m_flyingTimer = 0f;
		}
		// Extra height from UpMove falls back at SpeedComingBackToHeight per second. It can end
		// slightly below zero before it stops decreasing.
		if (m_currentLightHeight > 0f)
		{
			m_currentLightHeight -= delta * m_helicopterBehavior.SpeedComingBackToHeight;
		}
		// Lerping by delta closes only that fraction of the gap each tick, which smooths the
		// motion.
		FlyingParent.transform.localPosition = Vector3.Lerp(
			FlyingParent.transform.localPosition,
			new Vector3(0f, Mathf.Sin(Time.realtimeSinceStartup * m_helicopterBehavior.FlyingHeightVariationFrequency) *
				m_helicopterBehavior.RandomHeightAmplitude + m_currentRandomMove + m_helicopterBehavior.MaxFlyingHeight +
				m_currentLightHeight, 0f),
			delta);

	}


	/// <summary>
	/// An existing side flips and adds LaunchingHeightGain as extra height. A side picked fresh
	/// from None instead adds a bonus tilt in the side's direction.
	/// </summary>
	private void SetSide()
	{
		if (ChangeSide > 0)
		{
			ChangeSide--;
			if (m_rotationSide == RotationSide.Left)
			{
				m_rotationSide = RotationSide.Right;
				BonusAmplitudeRotation.z = 0f;
				UpMove(m_helicopterBehavior.LaunchingHeightGain);
			}
			else if (m_rotationSide == RotationSide.Right)
			{
				m_rotationSide = RotationSide.Left;
				BonusAmplitudeRotation.z = 0f;
				UpMove(m_helicopterBehavior.LaunchingHeightGain);
			}
			else if (m_ruche.SideDirection == -1)
			{
				m_rotationSide = RotationSide.Left;
				BonusAmplitudeRotation.z = -m_helicopterBehavior.BonusRotationAmplitudeLaunchingBomb;
			}
			else
			{
				m_rotationSide = RotationSide.Right;
				BonusAmplitudeRotation.z = m_helicopterBehavior.BonusRotationAmplitudeLaunchingBomb;
			}

			if (m_rotationSide == RotationSide.Right)
			{
				m_currentRotation = RotationRight + InitialRotation + BonusAmplitudeRotation;
			}
			else if (m_rotationSide == RotationSide.Left)
			{
				m_currentRotation = RotationLeft + InitialRotation + BonusAmplitudeRotation;
			}
		}
	}

	/// <summary>
	/// SetSide runs before the lerp so that a swap asked for in the previous tick takes effect in
	/// this one.
	/// </summary>
	private void UpdateRotation(float delta)
	{
		SetSide();
		FlyingParent.transform.localRotation = Quaternion.Euler(
			Vector3.Lerp(GetRotation(), m_currentRotation,
			delta * m_helicopterBehavior.SelfRotationSpeed * m_speed));

		// The rotation counts as reached once the squared x/z distance is under 1. The ChangeSide
		// check asks for only one pending swap at a time.
		if (GenericTool.GetDistanceWithoutYSq(GetRotation(), m_currentRotation) < 1f && ChangeSide <= 0 && m_repetitive)
		{
			ChangeSide++;
		}
	}
}
