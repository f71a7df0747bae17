/*
 * Pulses a soldier's sprite size and bobs its flag along a sine wave until a set end time, then
 * restores the base size. UpdateInternal advances the timer and passes the sprite and the unit's
 * size to UpdateSprite. The result is true while running and false when time is up or when the
 * object is neither a SoldierRender nor a Turtle.
 */
using UnityEngine;

/// <summary>
/// Unit animation: Expulsion characters
/// </summary>
internal class UnitAnimationExpulse : UnitAnimation
{
	#region Field

	private readonly float m_offset;
	private readonly float m_range;
	private readonly float m_speed;
	private readonly float m_speedCoef;
	private float m_timeEnd;
	private float m_timer;
	private bool m_updateNow;

	#endregion

	#region Properties

	public float Timer
	{
		get
		{
			return m_timer;
		}
		set
		{
			m_timer = value;
		}
	}

	public float TimeEnd
	{
		get
		{
			return m_timeEnd;
		}
		set
		{
			m_timeEnd = value;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="name">Animation name.</param>
	/// <param name="timeEnd">Time of the animation.</param>
	/// <param name="range">Amplitude of the movement.</param>
	/// <param name="speed">Speed of the movement.</param>
	/// <param name="offset">Determines which stage will be jumping.</param>
	public UnitAnimationExpulse(string name, float timeEnd, float range, float speed, float offset = 0, float speedCoef = 1.0f)
		: base(name)
	{
		m_timeEnd = timeEnd;
		m_range = range;
		m_speed = speed;
		m_speedCoef = speedCoef;
		m_offset = offset;
	}

	/// <summary>
	/// Updates the internal.
	/// </summary>
	/// <param name="objUpdate">Obj update.</param>
	/// <param name="deltaTime">Delta time.</param>
	protected override bool UpdateInternal(object objUpdate, float deltaTime)
	{
		var unit = objUpdate as Unit;
		m_timer += deltaTime;
		if (objUpdate is SoldierRender)
		{
			SoldierRender render = objUpdate as SoldierRender;
			if (render.Flag != null)
			{
				// The flag bob uses the same phase as the size pulse, at 0.75 of its amplitude.
				render.FlagOffset = new Vector3(0, 0.75f * Mathf.Sin(m_timer * m_speedCoef * Mathf.PI * m_speed + m_offset) * m_range, 0);
			}
			return UpdateSprite(render.Sprite, unit.UnitSizeX, unit.UnitSizeY);
		}
		else if (unit is Turtle)
		{
			Turtle turtle = unit as Turtle;

			// After the error is logged, the Turtle is still animated.
			Logger.LogError("Wrong animation!", LogLevel.Error, "NONE");

			return UpdateSprite(turtle.Sprite, unit.UnitSizeX, unit.UnitSizeY);
		}
		return false;
	}

	private bool UpdateSprite(Sprite sprite, float scaleX, float scaleY)
	{
		if (m_timer > m_timeEnd)
		{
			sprite.SetSizeXY(scaleX, scaleY);
			return false;
		}
		// Mathf.Sign makes the pulse grow the size's magnitude even for mirrored, negative sizes.
		// With scaleX -2, range 0.1 and a sine of 1, the width becomes -2.1. With speed and
		// speedCoef at 1, the phase advances π per second, giving a two-second period.
		sprite.SetSizeXY(scaleX + Mathf.Sign(scaleX) * Mathf.Sin(m_timer * m_speedCoef * Mathf.PI * m_speed + m_offset) * m_range, scaleY + Mathf.Sign(scaleY) * Mathf.Sin(m_timer * m_speedCoef * Mathf.PI * m_speed + m_offset) * m_range);
		return true;
	}

	#endregion
}
