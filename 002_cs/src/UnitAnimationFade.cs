using UnityEngine;

/// <summary>
/// Unit animation: Fading of the units
/// </summary>
internal class UnitAnimationFade : UnitAnimation
{
	#region Fields

	private string m_splashName;

	private Color m_color;

	private readonly bool m_addSplash;
	private readonly float m_speed;
	private readonly float m_timeEnd;
	private bool m_initialized;

	private float m_timer;

	#endregion

	#region Methods

	/// <summary>
	/// Initializes a new instance of the <see cref="UnitAnimationFade" /> class.
	/// </summary>
	/// <param name="name">The animation name.</param>
	/// <param name="timeEnd">The animation time end.</param>
	/// <param name="speed">The fading speed.</param>
	/// <param name="addSplash"><c>true</c> if a splash is to be added at the end of the animation.</param>
	public UnitAnimationFade(string name, float timeEnd, float speed, bool addSplash, Color color, string splashname = "DeadRed")
		: base(name)
	{
		m_timeEnd = timeEnd;
		m_speed = speed;
		m_addSplash = addSplash;
		m_splashName = splashname;
		m_color = color;
	}

	/// <summary>
	/// Updates the internal.
	/// </summary>
	/// <param name="objUpdate">The object to update.</param>
	protected override bool UpdateInternal(object objUpdate, float deltaTime)
	{
		SoldierRender render = objUpdate as SoldierRender;

		// Hiding the soldier and spawning the splash happen once, on the first update.
		if (!m_initialized)
		{
			m_initialized = true;
			render.Hide();
			if (m_addSplash)
			{
				GameObject obj = null;
				if (render.IsBlack)
				{

					obj = PoolManager.Spawn("DeadRedBlack", render.Position + new Vector3(0, 0, 0), Quaternion.Euler(30, 45, 0));

				}
				else
				{

					obj = PoolManager.Spawn(m_splashName, render.Position + new Vector3(0, 0, 0), Quaternion.Euler(30, 45, 0));
				}

				// Soldiers marked black always get the dark grey tint and the "DeadRedBlack"
				// splash, whatever colour and splash name were given.
				Color blackshadow = new Color(0.15f, 0.15f, 0.15f);
				if (render.IsBlack)
				{
					m_color = blackshadow;
				}
				float angle = 0.0f;
				DeadSplash deadSplash = obj.GetComponent<DeadSplash>();
				deadSplash.Initialize(m_color, angle);
				deadSplash.BigExplosion = render.IsLeader;
				if (render.IsBlack)
				{
					obj.GetComponent<exSprite>().color = new Color(0.5f, 0.5f, 0.5f);
				}
				else
				{
					obj.GetComponent<exSprite>().color = Color.white;
				}
				// A leader's splash renderer is disabled and BigExplosion is set instead.
				if (render.IsLeader)
				{
					obj.renderer.enabled = false;
				}
			}
		}

		// Alpha is 1−sin(t·π/2·speed), so it reaches 0 at t = 1/speed. The colour is set on the
		// field directly, without SetColor.
		render.Sprite.color = new Color(1f, 1f, 1f, 1f - Mathf.Sin(m_timer * Mathf.PI / 2.0f * m_speed));
		m_timer += deltaTime;
		if (m_timer > m_timeEnd)
		{
			return false;
		}
		return true;
	}

	#endregion
}
