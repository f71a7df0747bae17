/*
 * Defines tuning and a hovering deminer mercenary that clears mine fields. When any mine comes
 * within a range scaled by camera zoom, it stops combat, becomes invulnerable, and rises. A
 * coroutine then walks a queue of mines still in range and marks each one targeted. Once the
 * coroutine sets ShootDone, LogicUpdate calls EndDemining, which drops the targeted mines from the
 * scan list so normal combat can resume. The queue (m_bombsToDestroy) and the targeted list
 * persist across cycles. The flight and height logic mirrors the geyser variant, except that
 * UpdateY reads Time.deltaTime and the rise is five times slower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MercenaryAntiMineInfos : MercenaryBehaviourInfos
{
	[Header("AI Design")]
	public float MineDetectionRange = 100;    //  search for mines in this radius of the boat
	/// <summary>
	/// This range queues and confirms targets. MineDetectionRange only triggers the start of
	/// demining.
	/// </summary>
	public float MineDetectionRangeUp = 100;    //  search for mines in this radius of the boat
}


public class MercenaryAntiMine : Mercenary
{
	//=============================================================================================
	//  Mono constructors
	//=============================================================================================
	private enum AntiMineState
	{
		None,
		Shooting,
		ShootDone
	}

	//=============================================================================================
	//  Private attributes
	//=============================================================================================
	private bool m_initialized = false;
	/// <summary>
	/// Cursor into m_bombsToDestroy, used to step past mines that were skipped or already targeted.
	/// </summary>
	private int m_bombIndex = 0;
	private List<MineFieldBehavior> m_bombs;
	private List<MineFieldBehavior> m_targetedBombs = new List<MineFieldBehavior>();
	/// <summary>
	/// Handled mines stay in this queue and are skipped through m_targetedBombs. Entries are
	/// removed only when they are null or out of range.
	/// </summary>
	private List<MineFieldBehavior> m_bombsToDestroy = new List<MineFieldBehavior>();
	private bool m_isDemining = false;
	private float m_deminingTimer = 0.0f;
	private AntiMineState m_state = AntiMineState.None;
	private float m_flyingTimer = 0.0f;
	private GameObject m_shadow;
	private Camera m_MainCamera;
	/// <summary>
	/// Ranges are scaled by orthographicSize / 15. For example, a size of 30 doubles the squared
	/// range, which widens the radius by about 1.41.
	/// </summary>
	private float m_zoomInit;

	private float m_targetY = 0;
	private float m_ySpeed = 5;
	private float m_currentY = 0;

	//=============================================================================================
	//  Public methods
	//=============================================================================================

	private void InitializeMercenary()
	{
		m_initialized = true;

		var terrainsParent = GameObject.Find("terrainsParent");
		// Needs an object named "Main Camera" and reads its camera component.
		m_MainCamera = GameObject.Find("Main Camera").camera;
		m_zoomInit = 15.0f;
		m_bombs = new List<MineFieldBehavior>();
		// Every MineFieldBehavior under terrainsParent is collected once, at the first update.
		m_bombs.AddRange(terrainsParent.GetComponentsInChildren<MineFieldBehavior>());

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
		Invulnerable = true;
	}
	private void EndDemining()
	{
		Invulnerable = false;
		m_deminingTimer = 0.5f;
		// Removing targeted mines here stops BombInRange from starting a new cycle on them,
		// because that method does not check m_targetedBombs.
		foreach (var mines in m_targetedBombs)
		{
			m_bombs.Remove(mines);
		}
		m_isDemining = false;
	}

	public override void LogicUpdate(bool stopMove, float dt)
	{
		if (!m_initialized)
		{
			InitializeMercenary();
		}

		if (IsDead)
		{
			base.LogicUpdate(stopMove, dt);
			return;
		}

		m_flyingTimer += dt;

		if (m_isDemining == false)
		{
			if (m_deminingTimer > 0)
			{
				m_deminingTimer -= dt * 0.5f;
			}

			// The hover base is a fixed 0.5. Leftover timer adds 6×timer, up to 3 units.
			m_targetY = Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f + 0.5f + (3 * m_deminingTimer) / 0.5f;
			UpdateY();

			if (BombInRange())
			{
				GetBombsInRange();
				StartDemining();
				var tween = TweenAlpha.Begin(m_shadow, 0.23f, 0.33f);
			}
			base.LogicUpdate(stopMove, dt);
			return;
		}

		GetBombsInRange();

		// The timer grows at 1×dt here, so reaching the peak at 0.5 takes about 0.5 s.
		m_targetY = Mathf.Sin(m_deminingTimer * Mathf.PI) * 3 + 0.5f + Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f;
		UpdateY();

		Vector3 returnMove = Vector3.zero;
		if (m_deminingTimer > 0.5f)
		{
			m_flyingTimer += Time.deltaTime;
			returnMove.y = Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f;
		}

		// The coroutine starts once, and the Shooting state then holds the timer until it
		// finishes.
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
		m_deminingTimer += dt;

		if (m_state == AntiMineState.ShootDone)
		{
			EndDemining();
		}
		base.LogicUpdate(stopMove, dt);
	}

	private void UpdateY()
	{
		var yDiff = m_targetY - m_currentY;
		m_ySpeed = Mathf.Clamp(Mathf.Abs(yDiff * 10), 5, 15);
		float moveVal = (m_ySpeed) * Time.deltaTime;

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
			m_shadow.transform.position = new Vector3(Position.x, 0.5f, Position.z);
		}
	}

	private MineFieldBehavior GetBombToDestroy(int index = 0)
	{
		// An index past the end of the queue returns null.
		if (m_bombsToDestroy.Count > index)
		{
			if (m_bombsToDestroy[index] != null)
			{
				return m_bombsToDestroy[index];
			}
			// A destroyed entry is removed and the search restarts at 0, not at the index. For
			// example, with the queue [A, null, C] and index 1, the null is removed and A is
			// returned.
			m_bombsToDestroy.RemoveAt(index);
			return GetBombToDestroy();
		}
		return null;
	}

	private IEnumerator ShootEnumerator()
	{
		MercenaryAntiMineInfos Infos = MercenariesManager.Instance.AntiMines;
		// The cursor resets for each volley, because the queue keeps its old entries.
		m_bombIndex = 0;

		yield return new WaitForSeconds(0.5f);

		AudioController.Play("Fight_Merc_UFO_X_Beam_Lp");

		var bombToDestroy = GetBombToDestroy();

		while (bombToDestroy != null)
		{
			var dis = bombToDestroy.transform.position - Position;
			// Before each shot, the mine is checked against the zoom-scaled MineDetectionRangeUp.
			if (dis.sqrMagnitude < Infos.MineDetectionRangeUp * Infos.MineDetectionRangeUp * m_MainCamera.orthographicSize / m_zoomInit)
			{
				Framework.GameKernel.StartMonoCoroutine(ShootEnumeratorOne(bombToDestroy));
				m_targetedBombs.Add(bombToDestroy);
				// Mines are taken about 0.2 s apart.
				yield return new WaitForSeconds(0.2f);
			}
			else
			{
				// The out-of-range mine leaves the queue, and the next entry is read from the slot
				// it occupied.
				m_bombIndex = m_bombsToDestroy.IndexOf(bombToDestroy);
				m_bombsToDestroy.Remove(bombToDestroy);
				bombToDestroy = null;
				bombToDestroy = GetBombToDestroy(m_bombIndex++);
			}

			// This skips mines already marked. For example, after A at index 0 is marked, index 0
			// returns A again, so the cursor moves to 1 and returns B. The loop ends when
			// GetBombToDestroy runs past the end and returns null.
			while ((m_targetedBombs.IndexOf(bombToDestroy) != -1) && (bombToDestroy != null))
			{
				bombToDestroy = GetBombToDestroy(m_bombIndex++);
			}
		}

		// After the last shot, the beam loop plays for 0.5 s, then there is a further 0.5 s pause
		// before ShootDone.
		yield return new WaitForSeconds(0.5f);

		AudioController.Stop("Fight_Merc_UFO_X_Beam_Lp");

		yield return new WaitForSeconds(0.5f);
		m_state = AntiMineState.ShootDone;

		TweenAlpha.Begin(m_shadow, 0.3f, 1);
	}

	/// <summary>
	/// Shoots the enumerator one.
	/// </summary>
	/// <returns>The enumerator one.</returns>
	/// <param name="bombToDestroy">Bomb to destroy.</param>
	private IEnumerator ShootEnumeratorOne(MineFieldBehavior bombToDestroy)
	{
		yield break;
	}

	private IEnumerator DestroyMine(float timer, MineFieldBehavior bombToDestroy)
	{
		// The mine is checked only after the delay, because it may be destroyed or disabled in the
		// meantime.
		yield return new WaitForSeconds(timer);

		//Check if bomb (or terrain) hasn't been destroyed in the meantime, or disabled (in the animation)
		if ((m_bombsToDestroy == null) || (bombToDestroy == null))
		{
			yield break;
		}

		if (!bombToDestroy.GetComponent<TriggerBehavior>().Enabled)
		{
			yield break;
		}

		// The mine is disabled by turning off its collider, not by destroying it.
		bombToDestroy.collider.enabled = false;
	}

	private bool BombInRange()
	{
		var infos = MercenariesManager.Instance.AntiMines;
		foreach (MineFieldBehavior b in m_bombs)
		{
			if (b == null) continue;

			if ((b.transform.position - Position).sqrMagnitude < infos.MineDetectionRange * infos.MineDetectionRange * m_MainCamera.orthographicSize / m_zoomInit)
			{
				return true;
			}
		}
		return false;
	}

	private void GetBombsInRange()
	{
		var infos = MercenariesManager.Instance.AntiMines;
		foreach (MineFieldBehavior b in m_bombs)
		{
			if (b == null) continue;
			// Mines already queued or already targeted are not added twice.
			if (m_bombsToDestroy.IndexOf(b) != -1) continue;
			if (m_targetedBombs.IndexOf(b) != -1) continue;

			if ((b.transform.position - Position).sqrMagnitude < infos.MineDetectionRangeUp * infos.MineDetectionRangeUp * m_MainCamera.orthographicSize / m_zoomInit)
			{
				m_bombsToDestroy.Add(b);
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
		return MercenariesManager.Instance.AntiMines;
	}
}
