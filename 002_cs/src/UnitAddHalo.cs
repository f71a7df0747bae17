/*
 * Shows a tinted halo sprite on a soldier's render for a set time, starting after a delay.
 * UpdateInternal adds each frame's delta to the timer and, once it passes the wait time plus 0.3
 * seconds, also advances the duration timer and calls ApplyEffect. ApplyEffect adds the sprite to
 * the shared sprite batch on its first call past the delay. After that it makes the sprite follow
 * the render until the duration runs out or the render is destroyed, then removes it and returns
 * false.
 */
using UnityEngine;

/// <summary>
/// Unit animation: Halo
/// </summary>
internal class UnitAddHalo : UnitAnimation
{
	#region Field

	private float m_timeToWait;
	private float m_durability;
	private float m_timer;
	private float m_durabilityTimer;

	private Color m_color;

	private bool m_init;
	private Sprite m_sprite;

	private static Vector3 m_spriteOffset = new Vector3(0.2f, 0.0f, 0.1f);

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

	#endregion

	#region Methods

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="name">Name</param>
	/// <param name="timeToWait">Time to wait</param>
	/// <param name="durability">Duration</param>
	/// <param name="value">Value</param>
	/// <param name="color">Color</param>
	public UnitAddHalo(string name, float timeToWait, float durability, float value, Color color)
		: base(name)
	{
		m_timer = 0;
		m_durabilityTimer = 0;

		m_color = color;
		m_timeToWait = timeToWait;
		m_durability = durability;
	}

	public override bool Dispose()
	{
		// Pushing both timers past their limits means the next ApplyEffect call passes the start
		// check and fails the duration check, so the sprite is removed.
		m_durabilityTimer = m_durability + 1;
		m_timer = m_timeToWait + 1;
		return false;
	}

	/// <summary>
	/// Updates the internal.
	/// </summary>
	/// <param name="unit">Obj update.</param>
	/// <param name="deltaTime">Delta time.</param>
	protected override bool UpdateInternal(object unit, float deltaTime)
	{
		m_timer += deltaTime;
		// Mercenary units never get a halo and report the animation as finished.
		if (unit is Mercenary)
		{
			return false;
		}
		// With timeToWait 1, the halo starts once the timer exceeds 1.3, and the duration is
		// counted only from then.
		if (m_timer > m_timeToWait + 0.3f)
		{
			m_durabilityTimer += deltaTime;
			return ApplyEffect(unit);
		}

		// Reports itself active while waiting for the halo to start.
		return true;
	}

	/// <summary>
	/// Updates the effect.
	/// </summary>
	/// <param name="objUpdate">Obj update.</param>
	public override bool ApplyEffect(object objUpdate)
	{
		// Repeats the start check so a direct call before the delay creates nothing and reports
		// the effect as still active.
		if (m_timer <= m_timeToWait + 0.3f)
		{
			return true;
		}

		SoldierRender render = objUpdate as SoldierRender;
		if (!m_init)
		{
			m_init = true;

			//Sprite
			m_sprite = SoldiersManager.Instance.SpriteBatchInfos.AddSprite(render.Sprite.Width, render.Sprite.Height, "POW_0001", render.Position);
			m_sprite.Anchor = Sprite.EnumAnchor.Bottom;
			// Depth is the position plus the drawing offset: (x+z)·1000 plus (x−z), negated and
			// lowered by 100000. With x+z=2 and x−z=0 this gives −102000.
			m_sprite.SetDrawLayer(-(int)((render.Position.x + render.Position.z + render.DrawingOffset.x + render.DrawingOffset.z) * 1000 + (render.Position.x - render.Position.z + render.DrawingOffset.x - render.DrawingOffset.z)) - 100000);

			int index = SoldiersManager.Instance.SpriteBatchInfos.Atlas.GetIndexByName("POW_0001");
			m_sprite.SetUV(SoldiersManager.Instance.SpriteBatchInfos.Elements[index]);
			m_sprite.hidden = false;
			m_sprite.SetColor(m_color);

			SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdateBounds();
		}

		// Ends the halo once its duration has elapsed or the render is gone.
		if (m_durabilityTimer > m_durability || render == null || render.IsDestroyied)
		{
			SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.RemoveSprite(m_sprite);
			return false;
		}

		// Each call moves the sprite to the render with a fixed offset and sizes it 10% larger
		// than the render's sprite.
		m_sprite.SetPosition(render.Position + m_spriteOffset, false);
		m_sprite.SetSizeXY(render.Sprite.Width * 1.1f, render.Sprite.Height * 1.1f);

		// Recomputed on every call because the unit's position changes.
		m_sprite.SetDrawLayer(-(int)((render.Position.x + render.Position.z + render.DrawingOffset.x + render.DrawingOffset.z) * 1000 + (render.Position.x - render.Position.z + render.DrawingOffset.x - render.DrawingOffset.z)) - 100000);

		return true;
	}

	#endregion
}
