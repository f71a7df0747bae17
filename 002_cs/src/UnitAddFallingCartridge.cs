/*
 * Plays a one-off falling sprite beside a unit, with a ground shadow, in the shared soldier sprite
 * batch. UpdateInternal drives it each frame. On the first frame past the wait it creates both
 * sprites. It then calls UpdateSprite before UpdateShadowSprite, so the shadow uses the position
 * the sprite has just moved to. Height and spin come from two PowerUpsManager curves, and at the
 * end both sprites fade and are removed. It returns true while running and false once finished or
 * when handed a Mercenary.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Unit animation: Falling cartridge
/// </summary>
internal class UnitAddFallingCartridge : UnitAnimation
{
	#region Field

	private float m_durability;
	private float m_rotation;
	private float m_timeToWait;
	private float m_timer;
	/// <summary>
	/// Time elapsed since the wait ended. It is the input to both curves and is compared with
	/// m_durability.
	/// </summary>
	private float m_durabilityTimer;

	/// <summary>
	/// Shared by both create methods and UpdateSprite. CreateShadowSprite runs second and leaves it
	/// black at alpha 0.4, so the sprite's fade-in shows 0.6, then 0.8, then 1.0.
	/// </summary>
	private Color m_color;

	private Vector3 m_position;
	private Vector3 m_shadowPosition;
	private Sprite m_sprite;
	private Sprite m_shadowSprite;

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
	public UnitAddFallingCartridge(string name, float timeToWait, float durability, float value, Color color)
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
		return false;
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
		if (unit is Mercenary)
		{
			return false;
		}
		if (m_timer > m_timeToWait)
		{
			m_durabilityTimer += deltaTime;

			if (m_sprite == null)
			{
				//Sprite
				CreateSprite(unit.Position);

				//Shadow sprite
				CreateShadowSprite(unit.Position);

				m_position.y = 1;
				m_position = unit.Position;
				m_shadowPosition = unit.Position;
				m_shadowPosition.y = 0.5f;
			}
			UpdateSprite(m_durabilityTimer, unit);
			UpdateShadowSprite(m_durabilityTimer, m_position);

			// Once the duration is used up, a living unit's sprites lose 0.01 alpha per frame
			// while this keeps returning true. When alpha reaches zero, or at once if the unit is
			// dead, both sprites are removed from the batch and false is returned.
			if (m_durabilityTimer > m_durability || unit.IsDead)
			{
				if (m_sprite.color.a > 0 && !unit.IsDead)
				{
					m_sprite.color.a -= 0.01f;
					m_sprite.SetColor(m_sprite.color);
					m_shadowSprite.color.a -= 0.01f;
					m_shadowSprite.SetColor(m_shadowSprite.color);
					return true;
				}
				else
				{
					SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.RemoveSprite(m_sprite);
					SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.RemoveSprite(m_shadowSprite);
				}
				return false;
			}
		}
		return true;
	}

	private void UpdateShadowSprite(float time, Vector3 position)
	{
		// Only x and z come from the sprite's position, and the height is fixed at 0.1, so the
		// shadow stays on the ground while the sprite's height follows the curve.
		Vector3 newPos = new Vector3(position.x + 0.17f, 0.1f, position.z + 0.72f);

		m_shadowSprite.SetPosition(newPos, false);

		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdatePositions();
		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdateBounds();
	}

	private void UpdateSprite(float time, Unit unit)
	{
		m_position.y = PowerUpsManager.Instance.FallingCartridgeCurve.Curve.Evaluate(time);

		float angle = 0;
		// Only during the first 0.35 seconds of the fall, and only while the unit has a target,
		// does the sprite fade in by 0.2 alpha per frame and drift 0.03 per frame on x and z.
		if (time < 0.35f && unit.Target != null)
		{
			if (m_color.a < 1)
			{
				m_color.a += 0.2f;

			}
			m_sprite.SetColor(m_color);
			Vector3 diff = unit.Target.Position - unit.Position;
			diff.y = 0;
			angle = Mathf.Atan2(diff.x, diff.z);


			if (angle < -Math.PI)
			{
				angle += 2 * (float)Math.PI;
			}
			// Shifts the heading by π/4. A target straight along +x gives atan2(1, 0) = π/2, which
			// becomes π/4, so the sprite moves -x and +z each frame. A target along +z gives -π/4,
			// so it moves +x and -z.
			angle -= 0.7853982f;

			if (angle >= 0)
			{
				m_position.z += 0.03f;
				m_position.x -= 0.03f;
			}
			else
			{
				m_position.z -= 0.03f;

				m_position.x += 0.03f;
			}
		}

		m_rotation = PowerUpsManager.Instance.FallingCartridgeRotationCurve.Curve.Evaluate(time);

		// The sign of the shifted angle also mirrors the rotation curve. After the first 0.35
		// seconds, or with no target, angle stays 0 and the curve value is used unmirrored.
		if (angle >= 0)
		{
			m_sprite.SetRotation(m_rotation);
		}
		else
		{
			m_sprite.SetRotation(m_rotation * -1);
		}




		m_sprite.SetPosition(m_position, false);
		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdatePositions();
		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdateBounds();
	}

	private void CreateSprite(Vector3 position)
	{
		m_sprite = SoldiersManager.Instance.SpriteBatchInfos.AddSprite(3.5f, 3.5f, "Machine_Gun_0001", position);
		m_sprite.Anchor = Sprite.EnumAnchor.Center;
		m_sprite.SetPosition(position, true);

		Vector3 drawLayerPosition = position;
		// The draw layer comes from a point pushed out on x and z by 10000 minus the seconds since
		// startup, so the offset is slightly smaller for sprites created later.
		drawLayerPosition.x += (10000 - Time.realtimeSinceStartup);
		drawLayerPosition.z += (10000 - Time.realtimeSinceStartup);

		m_sprite.SetDrawLayerFromPosition(drawLayerPosition);

		m_sprite.hidden = false;
		m_color = Color.black;
		m_color.a = 0;
		m_sprite.SetColor(m_color);
		// Created at 3.5 by 3.5 and then resized to 1.5. It starts fully transparent and is faded
		// in by UpdateSprite.
		m_sprite.SetSizeXY(1.5f, 1.5f);

		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdatePositions();
		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdateBounds();
	}

	private void CreateShadowSprite(Vector3 position)
	{

		m_shadowSprite = SoldiersManager.Instance.SpriteBatchInfos.AddSprite(3.5f, 3.5f, "shadow", position);
		m_shadowSprite.Anchor = Sprite.EnumAnchor.Center;

		Vector3 newPos = new Vector3(position.x, position.y, position.z);
		// This raised start position lasts only until the first UpdateShadowSprite call, which
		// happens in the same update.
		newPos.y += 5f;

		m_shadowSprite.SetPosition(newPos, true);

		Vector3 drawLayerPosition = position;
		drawLayerPosition.x += (20000 + Time.realtimeSinceStartup);
		drawLayerPosition.z += (20000 + Time.realtimeSinceStartup);

		m_shadowSprite.SetDrawLayerFromPosition(drawLayerPosition);

		m_shadowSprite.hidden = false;
		m_color = Color.black;
		m_color.a = 0.4f;
		m_shadowSprite.SetColor(m_color);
		m_shadowSprite.SetSizeXY(0.65f, 0.25f);

		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdatePositions();
		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdateBounds();
	}

	#endregion
}
