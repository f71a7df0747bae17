using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unit animation: Hit
/// </summary>
internal class UnitAnimationHit : UnitAnimation
{
	#region Field

	private bool m_initialized;

	private GameObject m_targetObj;

	private float m_timer;

	private readonly List<MeshRenderer> m_renderersToColor = new List<MeshRenderer>();

	#endregion

	#region Methods

	/// <summary>
	/// Constructor of the UnitAnimationHit class
	/// </summary>
	/// <param name="name">Name of the animation</param>
	/// <param name="obj">Target object that will produce the flash</param>
	public UnitAnimationHit(string name, GameObject obj) : base(name)
	{
		m_targetObj = obj;
	}

	/// <summary>
	/// Updates the internal.
	/// </summary>
	/// <param name="objUpdate">Update an object.</param>
	/// <param name="deltaTime">Delta time.</param>
	protected override bool UpdateInternal(object objUpdate, float deltaTime)
	{
		if (!m_initialized)
		{
			Initialize();
			m_initialized = true;
		}

		// The white tint starts at 0.8 and drops 32 per second, reaching 0 after 0.025 s. The
		// effect ends at −1, after about 0.056 s.
		float color = 0.8f - (m_timer * 32);

		if (m_renderersToColor != null)
		{
			for (int i = 0; i < m_renderersToColor.Count; i++)
			{
				MeshRenderer mesh = m_renderersToColor[i];
				if (mesh == null)
				{
					continue;
				}

				if (color <= 0)
				{
					mesh.material.SetColor("_AddColor", new Color(0, 0, 0, 1));
				}
				else
				{
					mesh.material.SetColor("_AddColor", new Color(color, color, color, 1));
				}
			}
		}
		m_timer += deltaTime;
		return color > -1;
	}

	/// <summary>
	/// Clears the additive tint so a hit cut short leaves no white on the meshes.
	/// </summary>
	public override bool Dispose()
	{
		if (m_renderersToColor != null)
		{
			for (int i = 0; i < m_renderersToColor.Count; i++)
			{
				MeshRenderer mesh = m_renderersToColor[i];
				if (mesh == null)
				{
					continue;
				}

				mesh.material.SetColor("_AddColor", new Color(0, 0, 0, 1));
			}
		}

		return base.Dispose();
	}

	/// <summary>
	/// Initializes the animation
	/// </summary>
	private void Initialize()
	{
		// Renderers named "Shadow" are skipped so the shadow is not tinted. The list is filled
		// once, on the first update.
		foreach (var mesh in m_targetObj.GetComponentsInChildren<MeshRenderer>())
		{
			if (mesh.name.Equals("Shadow") || mesh == null)
			{
				continue;
			}

			m_renderersToColor.Add(mesh);
		}
	}

	#endregion
}
