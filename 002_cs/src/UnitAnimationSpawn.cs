using UnityEngine;

/// <summary>
/// Unit animation: Spawning of the units
/// </summary>
internal class UnitAnimationSpawn : UnitAnimation
{
	#region Field

	private readonly float m_speed;
	private readonly float m_timeEnd;

	private float m_timer;

	#endregion

	#region Methods

	/// <summary>
	/// Initializes a new instance of the <see cref="UnitAnimationSpawn" /> class.
	/// </summary>
	/// <param name="name">The animation name.</param>
	/// <param name="timeEnd">The animation time end.</param>
	/// <param name="speed">The spawning speed.</param>
	public UnitAnimationSpawn(string name, float timeEnd, float speed)
		: base(name)
	{
		m_timeEnd = timeEnd;
		m_speed = speed;
		m_timer = 0;
	}

	/// <summary>
	/// Updates the internal.
	/// </summary>
	/// <param name="objUpdate">The object to update.</param>
	protected override bool UpdateInternal(object objUpdate, float deltaTime)
	{
		var render = objUpdate as SoldierRender;
		Sprite sprite = render.Sprite;

		// Alpha reaches 1 at t = 1/(2·speed). Height reaches the full UnitSizeY at t = 1/(2·speed)
		// and then shrinks again if timeEnd is longer.
		sprite.SetColor(new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f + Mathf.Sin(m_timer * (Mathf.PI / 2) * m_speed * 2)));
		sprite.SetSizeXY(render.UnitSizeX, 0 + Mathf.Sin(m_timer * (Mathf.PI) * m_speed) * render.UnitSizeY);
		m_timer += deltaTime;
		if (m_timer > m_timeEnd)
		{
			// The end state uses the default sizes, not UnitSizeX and UnitSizeY, and shows the
			// flag held back during the spawn.
			sprite.SetColor(new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1));
			sprite.SetSizeXY(render.UnitDefaultSizeX, render.UnitDefaultSizeY);
			if (render.Flag != null)
			{
				render.Flag.IsShow = true;
			}
			return false;
		}
		return true;
	}

	#endregion
}
