using UnityEngine;

/// <summary>
/// Unit animation: Change color flashing
/// </summary>
internal class UnitAnimationChange : UnitAnimation
{
	#region Field

	private float m_durability;
	private float m_timer;
	private float m_speedFlash = 0.5f;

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
	/// Constructor of the UnitAnimationChange class
	/// </summary>
	/// <param name="name">Name of the animation</param>
	/// <param name="durability">Durability of the animation</param>
	public UnitAnimationChange(string name, float durability)
		: base(name)
	{
		m_timer = 0;
		Durability = durability;
	}

	public override bool Dispose()
	{
		m_timer = 0;
		return base.Dispose();
	}

	/// <summary>
	/// Updates the internal.
	/// </summary>
	/// <param name="unit">Unit.</param>
	/// <param name="deltaTime">Delta time.</param>
	protected override bool UpdateInternal(object unit, float deltaTime)
	{
		m_timer += deltaTime;
		return ApplyEffect(unit);
	}

	/// <summary>
	/// Updates the effect.
	/// </summary>
	/// <param name="unit">Unit.</param>
	public override bool ApplyEffect(object unit)
	{
		var render = unit as SoldierRender;
		// (sin·2−1)·0.5 ranges from −1.5 to 0.5, so the colour swings between dark and mid-grey
		// with a period of 2·m_speedFlash = 1 s.
		float result = (Mathf.Sin(m_timer * Mathf.PI / m_speedFlash) * 2 - 1) * 0.5f;
		Color colorFlash = new Color(result, result, result, render.Sprite.color.a);
		render.Sprite.SetColor(colorFlash);
		// The flash colour is set before the end check. On the last frame it is then replaced with
		// black, keeping the sprite's alpha.
		if (m_timer > Durability)
		{
			render.Sprite.SetColor(new Color(0, 0, 0, render.Sprite.color.a));
			return false;
		}

		return true;
	}

	#endregion
}
