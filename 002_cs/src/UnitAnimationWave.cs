using UnityEngine;

/// <summary>
/// Unit animation: Wave characters
/// </summary>
internal class UnitAnimationWave : UnitAnimation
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
	public UnitAnimationWave(string name, float timeEnd, float range, float speed, float offset = 0, float speedCoef = 1.0f)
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
		m_timer += deltaTime;
		if (objUpdate is SoldierRender)
		{
			SoldierRender render = objUpdate as SoldierRender;
			if (render != null && render.Flag != null)
			{
				render.FlagOffset = new Vector3(0, 0.75f * Mathf.Sin(m_timer * m_speedCoef * Mathf.PI * m_speed + m_offset) * m_range, 0);
			}
			return UpdateSprite(render.Sprite, render.UnitSizeX, render.UnitSizeY);
		}
		else if (objUpdate is Turtle)
		{
			Logger.LogError("Wrong!", LogLevel.Error, "NONE");
			Turtle turtle = objUpdate as Turtle;
			return UpdateSprite(turtle.Sprite, turtle.UnitSizeX, turtle.UnitSizeY);
		}
		return false;
	}

	/// <summary>
	/// Restarts the wave from phase zero with a new length. Call this instead of adding a second
	/// wave animation.
	/// </summary>
	public void ResetTimer(float duration)
	{
		m_timer = 0;
		m_timeEnd = duration;
	}

	private bool UpdateSprite(Sprite sprite, float scaleX, float scaleY)
	{
		if (m_timer > m_timeEnd)
		{
			sprite.SetSizeXY(scaleX, scaleY);
			return false;
		}
		// Only the height pulses, by ±m_range. Sign keeps the change in step with a mirrored size.
		sprite.SetSizeXY(scaleX, scaleY + Mathf.Sign(scaleY) * Mathf.Sin(m_timer * m_speedCoef * Mathf.PI * m_speed + m_offset) * m_range);
		return true;
	}

	#endregion
}
