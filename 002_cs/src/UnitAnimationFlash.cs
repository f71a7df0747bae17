using UnityEngine;

/// <summary>
/// Unit animation: Flashing
/// </summary>
internal class UnitAnimationFlash : UnitAnimation
{
	#region Field

	private float m_speedFlash = 50f;

	private float m_timeToWait;
	private float m_durability;
	private float m_timer;
	private float m_durabilityTimer;
	private Color m_spriteFlashColor;
	private float m_colorValue;
	private Sprite m_sprite;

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

	public float Durability
	{
		get
		{
			return m_durability;
		}
		set
		{
			m_durability = value;
		}
	}
	#endregion

	#region Methods

	/// <summary>
	/// Constructor of the UnitAnimationFlash class
	/// </summary>
	/// <param name="name">Name of the animation</param>
	/// <param name="timeToWait">Time to wait</param>
	/// <param name="durability">Durability of the animation</param>
	/// <param name="value">Value of the flash.</param>
	public UnitAnimationFlash(string name, float timeToWait, float durability, float value, Color color)
		: base(name)
	{
		m_timer = 0;
		m_spriteFlashColor = new Color(0, 0, 0, 1);
		m_timeToWait = timeToWait;
		Durability = durability;
		m_colorValue = PowerUpsManager.Instance.FlashValue;
	}

	public override bool Dispose()
	{
		m_durabilityTimer = m_durability + 1;
		m_timer = m_timeToWait + 1;
		return base.Dispose();
	}

	/// <summary>
	/// Updates the internal.
	/// </summary>
	/// <param name="unit">unit.</param>
	/// <param name="deltaTime">Delta time.</param>
	protected override bool UpdateInternal(object unit, float deltaTime)
	{
		m_timer += deltaTime;
		if (m_timer > m_timeToWait)
		{
			m_durabilityTimer += deltaTime;
			return ApplyEffect(unit);
		}
		return true;
	}

	/// <summary>
	/// Updates the effect.
	/// </summary>
	/// <param name="unit">unit.</param>
	public override bool ApplyEffect(object unit)
	{
		if (m_timer <= m_timeToWait)
		{
			return true;
		}

		// The render is looked up on every call, not cached.
		SoldierRender render = unit as SoldierRender;
		float result = (Mathf.Sin(m_colorValue) * 0.5f + 1) / 5;
		m_spriteFlashColor = new Color(result, result, result, render.Sprite.color.a);
		render.Sprite.SetColor(m_spriteFlashColor);
		m_colorValue += m_speedFlash * Time.deltaTime;

		// Unlike the colour flash, the warning threshold here ignores the PowerUpsAddDuration
		// bonus.
		float durability = PowerUpsManager.Instance.Durability - 2.0f;
		if ((durability - m_durabilityTimer) <= 0)
		{
			m_speedFlash = 100;
		}
		PowerUpsManager.Instance.FlashValue = m_colorValue;
		if (m_durabilityTimer > Durability)
		{
			render.Sprite.SetColor(new Color(0, 0, 0, render.Sprite.color.a));
			return false;
		}

		return true;
	}

	#endregion
}
