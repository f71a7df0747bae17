/*
 * A flying mercenary that hunts geyser objects. When an untargeted geyser comes within detection
 * range, it stops normal targeting and shooting, becomes invulnerable, rises, and fires one
 * anti-geyser bullet at it from a coroutine. It then drops back and resumes combat. LogicUpdate
 * runs the cycle: m_isDemining gates FindTarget and Shoot, m_deminingTimer drives both the height
 * curve and the shot timing, and m_state is advanced by the coroutine so LogicUpdate can end the
 * cycle. The visual height is written into DrawingOffset by UpdateY, and a shadow follows on the
 * ground.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MercenaryAntiGeyser : Mercenary
{
	//=============================================================================================
	//  Mono constructors
	//=============================================================================================
	private enum AntiMineState
	{
		/// <summary>
		/// None means no shot has started in this cycle, Shooting means the coroutine is running,
		/// and ShootDone tells the next LogicUpdate to call EndDemining.
		/// </summary>
		None,
		Shooting,
		ShootDone
	}

	//=============================================================================================
	//  Private attributes
	//=============================================================================================
	private bool m_initialized = false;
	/// <summary>
	/// Holds the single pending target. While it is non-null, GetBombsInRange selects nothing else,
	/// and ShootEnumerator clears it whether or not it fires.
	/// </summary>
	private GameObject m_geysersToDestroy;
	private List<GameObject> m_geysers;
	/// <summary>
	/// Geysers already fired on are never removed from this list, so this instance shoots each
	/// geyser at most once.
	/// </summary>
	private List<GameObject> m_targetedBombs = new List<GameObject>();
	private bool m_isDemining = false;
	/// <summary>
	/// During demining this counts up at 5×dt until the shot starts after 0.5. After a cycle it is
	/// set back to 0.5 and decays, so it also drives a fading extra height.
	/// </summary>
	private float m_deminingTimer = 0.0f;
	private AntiMineState m_state = AntiMineState.None;
	/// <summary>
	/// Phase of the idle bob. Because the code uses sin(t·π), one full bob takes 2 seconds.
	/// </summary>
	private float m_flyingTimer = 0.0f;
	private GameObject m_shadow;
	private float m_targetY = 0;
	private float m_ySpeed = 5;
	private float m_currentY = 0;
	private GameObject m_preparingShoot;

	//=============================================================================================
	//  Public methods
	//=============================================================================================

	private void InitializeMercenary()
	{
		m_initialized = true;

		// Needs a scene object named terrainsParent. The geyser list is built only once, so
		// geysers created later are never scanned.
		var terrainsParent = GameObject.Find("terrainsParent");
		m_geysers = new List<GameObject>();
		ScriptBehavior[] scriptBehaviours = terrainsParent.GetComponentsInChildren<ScriptBehavior>();
		foreach (var b in scriptBehaviours)
		{
			if ((b.ScriptAsset != null) && (b.ScriptAsset.name == "GeyserIA"))
			{
				m_geysers.Add(b.gameObject);
			}
		}

		// The shadow is created once here, and RenderStateUpdate moves it every frame.
		m_shadow = GameObjectExtension.Instantiate("ShadowCircle", Position, Quaternion.Euler(30, 45, 0));
	}

	public override void FindTarget(List<Squad> squadsInRange)
	{
		if (m_isDemining) return;

		base.FindTarget(squadsInRange);
	}

	public override void Shoot()
	{
		if (m_isDemining) return;

		base.Shoot();
	}

	//=============================================================================================
	//  Logic update methods
	//=============================================================================================
	private void StartDemining()
	{
		m_isDemining = true;
		m_deminingTimer = 0;
		m_flyingTimer = 0;
		m_state = AntiMineState.None;
		// The mercenary stays invulnerable until EndDemining clears the flag.
		Invulnerable = true;
	}
	private void EndDemining()
	{
		Invulnerable = false;
		// Restarting the timer at 0.5 adds 3×0.5/0.5 = 3 units of height in the idle formula. The
		// timer then decays by 0.5 per second, so the mercenary glides down over about 1 second.
		m_deminingTimer = 0.5f;
		m_isDemining = false;
	}

	public override void LogicUpdate(bool stopMove, float dt)
	{
		var infos = MercenariesManager.Instance.AntiGeyserInfos;

		if (!m_initialized)
		{
			InitializeMercenary();
		}

		// A dead mercenary gets only the base update, with no hovering or demining.
		if (IsDead)
		{
			base.LogicUpdate(stopMove, dt);
			return;
		}

		m_flyingTimer += dt;

		if (m_isDemining == false)
		{
			if ((m_deminingTimer > 0) && (m_state != AntiMineState.Shooting))
			{
				m_deminingTimer -= dt * 0.5f;
			}

			// Height is HeightFromGround plus a ±0.5 bob, plus 6×m_deminingTimer left over from a
			// finished cycle.
			m_targetY = Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f + infos.HeightFromGround + (3 * m_deminingTimer) / 0.5f;
			UpdateY(dt);

			// The first untargeted geyser in range becomes the pending target before StartDemining
			// resets the timers. The shadow then fades to alpha 0.33 over 0.23 s.
			if (BombInRange())
			{
				GetBombsInRange();
				StartDemining();
				var tween = TweenAlpha.Begin(m_shadow, 0.23f, 0.33f);
			}
			base.LogicUpdate(stopMove, dt);
			return;
		}

		// This call only fills the pending target if it is empty, so a failed pick can still
		// succeed on a later frame.
		GetBombsInRange();

		// sin(timer·π)×3 lifts the mercenary from 0 to a peak of 3 units at timer 0.5. At 5×dt per
		// frame, that takes about 0.1 s.
		m_targetY = Mathf.Sin(m_deminingTimer * Mathf.PI) * 3 + infos.HeightFromGround + Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f;
		UpdateY(dt);

		Vector3 returnMove = Vector3.zero;
		if (m_deminingTimer > 0.4f)
		{
			if (m_state != AntiMineState.Shooting)
			{
				// Near the peak, the bob phase advances twice as fast except while shooting.
				m_flyingTimer += dt;
			}

			returnMove.y = Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f;
		}

		// The coroutine starts once, when the timer passes 0.5. The Shooting state then returns
		// early each frame, which freezes the timer and holds the mercenary near the peak.
		if ((m_deminingTimer > 0.5f) && (m_state == AntiMineState.None))
		{
			m_state = AntiMineState.Shooting;
			Framework.GameKernel.StartMonoCoroutine(ShootEnumerator());
			base.LogicUpdate(stopMove, dt);
			return;
		}

		if (m_state == AntiMineState.Shooting)
		{
			base.LogicUpdate(stopMove, dt);
			return;
		}
		// When the state is ShootDone, EndDemining overwrites this increment in the same frame.
		m_deminingTimer += dt * 5;

		if (m_state == AntiMineState.ShootDone)
		{
			EndDemining();
		}
		base.LogicUpdate(stopMove, dt);
	}

	private void UpdateY(float dt)
	{
		var yDiff = m_targetY - m_currentY;
		// Speed is |difference|×10, clamped to 5–15 units/s. For example, a 3-unit gap moves at
		// 15, and a 0.2-unit gap moves at 5.
		m_ySpeed = Mathf.Clamp(Mathf.Abs(yDiff * 10), 5, 15);
		float moveVal = (m_ySpeed) * dt;

		// If the step would overshoot, the height snaps to the target instead.
		if (Mathf.Abs(yDiff) > Mathf.Abs(moveVal))
		{
			m_currentY += Mathf.Sign(yDiff) * moveVal;
		}
		else
		{
			m_currentY = m_targetY;
		}

		DrawingOffset = new Vector3(DrawingOffset.x, m_currentY, DrawingOffset.z);
	}

	public override void RenderStateUpdate(float dt)
	{
		base.RenderStateUpdate(dt);

		if (m_shadow != null)
		{
			// The shadow stays at ground height 0.5 under the mercenary's x and z, whatever the
			// hover height.
			m_shadow.transform.position = new Vector3(Position.x, 0.5f, Position.z);
		}
	}

	private IEnumerator ShootEnumerator()
	{
		MercenaryAntiGeyserInfos Infos = MercenariesManager.Instance.AntiGeyserInfos;

		// With no pending target, the cycle ends at once and the shadow returns to full alpha.
		if (m_geysersToDestroy == null)
		{
			m_state = AntiMineState.ShootDone;
			TweenAlpha.Begin(m_shadow, 0.3f, 1);
			yield break;
		}

		AudioController.Play("Fight_Merc_AntiGeysers_Caster_Rnd");

		// Range is checked again because the mercenary may have moved since the target was picked.
		if ((m_geysersToDestroy.transform.position - Position).sqrMagnitude < Infos.MineDetectionRange * Infos.MineDetectionRange)
		{
			// The bullet spawns at the drawn hover position, not at ground Position.
			m_preparingShoot = GameObjectExtension.Instantiate("Soldiers/BulletAntiGeyser", Position + DrawingOffset, Quaternion.identity);
			m_preparingShoot.GetComponent<BulletAntiGeyser>().Owner = this;
			m_preparingShoot.GetComponent<BulletAntiGeyser>().TargetGeyser = m_geysersToDestroy;
			// The geyser is marked before the waits, and the pending slot is freed so a new target
			// can be picked.
			m_targetedBombs.Add(m_geysersToDestroy);
			m_geysersToDestroy = null;
			// Together these waits give 0.7 s before ShootDone.
			yield return new WaitForSeconds(0.2f);
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			// An out-of-range geyser is not marked, so it can be picked again later.
			Logger.Log("too far");
			m_geysersToDestroy = null;
		}

		m_state = AntiMineState.ShootDone;

		TweenAlpha.Begin(m_shadow, 0.3f, 1);
	}

	private bool BombInRange()
	{
		var infos = MercenariesManager.Instance.AntiGeyserInfos;
		foreach (GameObject b in m_geysers)
		{
			if (b == null) continue;
			if (m_targetedBombs.Contains(b)) continue;

			// Comparing squared distances avoids a square root.
			if ((b.transform.position - Position).sqrMagnitude < infos.MineDetectionRange * infos.MineDetectionRange)
			{
				return true;
			}
		}
		return false;
	}

	private void GetBombsInRange()
	{
		var infos = MercenariesManager.Instance.AntiGeyserInfos;
		foreach (GameObject b in m_geysers)
		{
			if (b == null) continue;
			// Once a target is pending, every remaining entry is skipped.
			if (m_geysersToDestroy != null) continue;
			if (m_targetedBombs.Contains(b)) continue;

			if ((b.transform.position - Position).sqrMagnitude < infos.MineDetectionRange * infos.MineDetectionRange)
			{
				m_geysersToDestroy = b;
				break;
			}
		}
	}

	protected override void InternalKill()
	{
		// The shadow is only hidden, not destroyed.
		m_shadow.SetActive(false);
		base.InternalKill();
	}

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.AntiGeyserInfos;
	}
}
