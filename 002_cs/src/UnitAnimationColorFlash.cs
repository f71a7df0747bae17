using UnityEngine;

/// <summary>
/// Unit animation: Color flashing
/// </summary>
internal class UnitAnimationColorFlash : UnitAnimation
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
	/// Constructor of the UnitAnimationColorFlash class
	/// </summary>
	/// <param name="name">Name of the animation</param>
	/// <param name="timeToWait">Time to wait</param>
	/// <param name="durability">Durability of the animation</param>
	/// <param name="value">Value of the flash.</param>
	public UnitAnimationColorFlash(string name, float timeToWait, float durability, float value, Color color)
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
		// The SoldierRender's sprite is cached on the first update. Later updates keep using it
		// whatever object is passed in.
		if (m_sprite == null)
		{
			if (unit is SoldierRender)
				m_sprite = (unit as SoldierRender).Sprite;
		}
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

		// (sin·0.5+1)/5 keeps the brightness between 0.1 and 0.3.
		float result = (Mathf.Sin(m_colorValue) * 0.5f + 1) / 5;
		m_spriteFlashColor = new Color(result, result, result, m_sprite.color.a);
		m_sprite.SetColor(m_spriteFlashColor);
		// The phase advances by the global Time.deltaTime, not the deltaTime passed to Update.
		m_colorValue += m_speedFlash * Time.deltaTime;

		// Two seconds before the powerup ends, extended by its percentage bonus, the flash speed
		// doubles to 100 as a warning. For example, Durability 10 with a 50% bonus gives 8 + 4 =
		// 12 s.
		float durability = PowerUpsManager.Instance.Durability - 2.0f;
		durability += durability * PowerUpsManager.Instance.PowerUpsAddDuration / 100;

		if ((durability - m_durabilityTimer) <= 0)
		{
			m_speedFlash = 100;
		}
		// The phase is shared through PowerUpsManager, so new flashes start in step with running
		// ones.
		PowerUpsManager.Instance.FlashValue = m_colorValue;
		if (m_durabilityTimer > Durability)
		{
			m_sprite.SetColor(new Color(0, 0, 0, m_sprite.color.a));
			return false;
		}

		return true;
	}

	#endregion
}
