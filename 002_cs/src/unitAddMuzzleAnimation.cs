/*
 * Shows a pulsing muzzle-flash sprite in front of a soldier unit that has a target, for a set
 * duration after a wait. UpdateInternal ends at once for units whose info is not marked as
 * soldiers, and creates the flash the first time a target exists. Each frame it then snaps the
 * look direction to one of eight directions with AngleToFixDirection, places the flash 1.1 out
 * along it and alternates its size. Dispose removes the sprite from the shared batch and also runs
 * when time runs out or the unit dies.
 */
using System;
using UnityEngine;

/// <summary>
/// Unit animation: Muzzle flash
/// </summary>
internal class unitAddMuzzleAnimation : UnitAnimation
{
	#region Field

	private float m_timeToWait;
	private float m_durability;
	private float m_timer;
	private float m_durabilityTimer;

	private bool m_init;
	private Sprite m_sprite;
	private Sprite m_spriteMuzzle;
	private const float FLASH_TIME = 0.1f;
	private Vector3 m_muzzleDirection;

	/// <summary>
	/// Runs through one flash period: size 4 below 0.05 seconds, size 3 after that, and reset once
	/// past FLASH_TIME.
	/// </summary>
	private float m_flashTimer;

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
	public unitAddMuzzleAnimation(string name, float timeToWait, float durability)
		: base(name)
	{
		m_timer = 0;
		m_durabilityTimer = 0;

		m_timeToWait = timeToWait;
		m_durability = durability;
	}

	public override bool Dispose()
	{
		if (m_spriteMuzzle != null)
		{
			SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.RemoveSprite(m_spriteMuzzle);
		}
		// Clearing the field makes a second Dispose call skip the removal.
		m_spriteMuzzle = null;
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
		if (unit.PartBattleUnitInfo.UnitInfo.isSoldier != "Yes")
		{
			return false;
		}
		Mercenary mercenary = unit as Mercenary;
		if (m_timer > m_timeToWait)
		{
			m_durabilityTimer += deltaTime;

			if (m_durabilityTimer > m_durability || unit.IsDead || unit == null)
			{
				Dispose();
				return false;
			}

			if (!m_init && mercenary.Target != null)
			{
				m_init = true;
				Vector3 direction = mercenary.LookDirection;
				direction.y = 0;
				CreateMuzzleFlash(direction, unit.Position);
			}
			if (m_spriteMuzzle != null)
			{
				if (mercenary.Target == null)
				{
					// Without a target the flash is hidden but the animation keeps running, so it
					// reappears when a target returns.
					m_spriteMuzzle.hidden = true;
					return true;
				}
				else
				{
					m_spriteMuzzle.hidden = false;
					Vector3 direction = mercenary.LookDirection;
					direction = AngleToFixDirection(Mathf.Atan2(direction.x, direction.z));
					m_muzzleDirection = direction.normalized;




					m_spriteMuzzle.SetPosition(unit.Position + new Vector3(0, 1.1f, 0) + m_muzzleDirection * 1.1f, false);
					// The draw layer uses the ground-level point, without the 1.1 lift.
					m_spriteMuzzle.SetDrawLayerFromPosition(unit.Position + m_muzzleDirection * 1.1f);

					m_flashTimer += deltaTime;
					// Example at 0.02-second frames: the timer reads 0.02 and 0.04 (size 4), then
					// 0.06 onward (size 3), and is reset once it passes 0.1.
					if (m_flashTimer < 0.05f)
					{
						m_spriteMuzzle.SetSizeXY(4.0f, 4.0f);
					}

					else
					{
						m_spriteMuzzle.SetSizeXY(3.0f, 3.0f);

						if (m_flashTimer > FLASH_TIME)
						{
							m_flashTimer = 0;

						}
					}
				}
			}
		}
		return true;
	}

	private void CreateMuzzleFlash(Vector3 direction, Vector3 position)
	{
		float offsetY = 0.9f;
		float offsetXZ = 1.1f;

		direction = AngleToFixDirection(Mathf.Atan2(direction.x, direction.z));
		m_muzzleDirection = direction.normalized;

		//Sprite Muzzle
		m_spriteMuzzle = SoldiersManager.Instance.SpriteBatchInfos.AddSprite(3.5f, 3.5f, "Machine_Gun_0002", position + new Vector3(0, offsetY, 0) + (m_muzzleDirection * offsetXZ));
		m_spriteMuzzle.Anchor = Sprite.EnumAnchor.Center;

		// Created 0.9 above the unit; from the next frame with a target, UpdateInternal places it
		// at 1.1.
		m_spriteMuzzle.SetPosition(position + new Vector3(0, offsetY, 0) + (m_muzzleDirection * offsetXZ), true);
		m_spriteMuzzle.SetDrawLayerFromPosition(position + (m_muzzleDirection * offsetXZ));

		m_spriteMuzzle.hidden = false;

		m_spriteMuzzle.SetColor(Color.black);
		m_spriteMuzzle.SetSizeXY(3.0f, 3.0f);

		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdatePositions();

		SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdateBounds();
	}

	/// <summary>
	/// Maps an atan2(x, z) heading to the nearest of eight axis or diagonal directions, 45 degrees
	/// apart. Diagonal results have length √2, which is why callers normalize.
	/// </summary>
	private Vector3 AngleToFixDirection(float angle)
	{

		// Shifting by π/4 and wrapping values below -π back into range puts the sector borders at
		// odd multiples of π/8. A heading along +x gives π/2 - π/4 = π/4, which lies between π/8
		// and 3π/8 and returns (1, 0, 0). A heading along +z gives -π/4 and returns (0, 0, 1).
		angle -= 0.7853982f;
		if (angle < -Math.PI)
		{
			angle += 2 * (float)Math.PI;
		}
		if (angle >= 0)
		{
			if (angle < 0.3926991f)
			{
				return new Vector3(1, 0, 1);
			}
			if (angle < 1.1780972f)
			{
				return new Vector3(1, 0, 0);
			}
			if (angle < 1.9634955f)
			{
				return new Vector3(1, 0, -1);
			}
			if (angle < 2.7488937f)
			{
				return new Vector3(0, 0, -1);
			}
			return new Vector3(-1, 0, -1);
		}
		else
		{
			if (angle > -0.3926991f)
			{
				return new Vector3(1, 0, 1);
			}
			if (angle > -1.1780972f)
			{
				return new Vector3(0, 0, 1);
			}
			if (angle > -1.9634955f)
			{
				return new Vector3(-1, 0, 1);
			}
			if (angle > -2.7488937f)
			{
				return new Vector3(-1, 0, 0);
			}
			return new Vector3(-1, 0, -1);
		}
	}
	#endregion
}
