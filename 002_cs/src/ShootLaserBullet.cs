/*
 * Instant laser shot. Initialize subscribes to logic ticks, builds a rectangle DamageX wide and
 * DamageY long from the muzzle along the fire direction, and tints the model. The first logic tick
 * applies one range attack over that rectangle. The object then lingers until LifeTime runs out
 * and returns itself to the pool through DestroySelf.
 */
using UnityEngine;

public class ShootLaserBullet : MonoBehaviour, IBullet, IPartsContainerHolder
{
	private Color m_myColor;
	private Color m_theirColor;
	/// <summary>
	/// Last applied colors, so a reused pooled instance repaints its hierarchy only when the colors
	/// change.
	/// </summary>
	private Color m_cacheMyColor;
	private Color m_cacheTheirColor;

	public float DamageX = 1;
	public float DamageY = 120;
	/// <summary>
	/// World-space corners of the hit rectangle, in drawing order.
	/// </summary>
	private Vector3[] m_range = new Vector3[4];
	public float LifeTime = 0.3f;

	private bool m_isWorking = true;

	private IPartsContainer m_partsContainer = new PartsContainer();
	public IPartsContainer PartsContainer
	{
		get { return m_partsContainer; }
	}
	public PartBullet Bullet { get { return this.PartsContainer.GetPart<PartBullet>(); } }

	void Awake()
	{
		this.PartsContainer.AddPart<PartBullet>();
		// A fresh instance has no pending hit until Initialize.
		m_isWorking = false;
	}

	public void Initialize(Unit source, Unit target, int attackIndex, Vector3 direction)
	{
		// Subscribed on each use rather than in Awake because DestroySelf unsubscribes and
		// despawns to the pool, so every Initialize needs a matching DestroySelf.
		Messenger.AddListener<float>(MSG_DEFINE.MSG_COREPLAY_LOGIC_UPDATE, LogicUpdate);
		Bullet.Initial(transform.position, source, target, attackIndex, this);
		// Here Velocity is only a unit direction, used for facing and for the rectangle.
		Bullet.Velocity = direction.normalized;
		transform.rotation = Quaternion.LookRotation(-Bullet.Velocity);
		Vector3 crossDirection = Quaternion.Euler(0, 90, 0) * Bullet.Velocity;
		Vector3 forwardDirection = Bullet.Velocity;
		Vector3 pos = transform.position;
		// Example with DamageX 1 and DamageY 120: corners at 0.5 to one side, then 120 ahead, then
		// 0.5 to the other side ahead, then back beside the muzzle.
		m_range[0] = pos + crossDirection * DamageX * 0.5f;
		m_range[1] = m_range[0] + forwardDirection * DamageY;
		m_range[2] = m_range[1] + -crossDirection * DamageX;
		m_range[3] = m_range[2] + -forwardDirection * DamageY;
		m_isWorking = true;
		// Reset on each use because the countdown from a previous use may have gone negative.
		LifeTime = 0.3f;

		if (source.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
		{
			m_myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
			m_theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		}
		else
		{
			m_myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
			m_theirColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		}
		if (m_cacheMyColor != m_myColor || m_cacheTheirColor != m_theirColor)
		{
			SetColor(transform);
			m_cacheMyColor = m_myColor;
			m_cacheTheirColor = m_theirColor;
		} 
	}

	void SetColor(Transform parent)
	{
		int childCount = parent.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform child = parent.GetChild(i);
			MeshRendererColor meshColor = child.GetComponent<MeshRendererColor>();
			if (meshColor != null)
			{
				meshColor.SetColor(m_myColor, m_theirColor);
			}
			SetColor(child);
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.black;
		Gizmos.DrawLine(m_range[0], m_range[1]);
		Gizmos.DrawLine(m_range[1], m_range[2]);
		Gizmos.DrawLine(m_range[2], m_range[3]);
		Gizmos.DrawLine(m_range[3], m_range[0]);
	}

	private void LogicUpdate(float dt)
	{
		LifeTime -= dt;

		if (LifeTime < 0.0f)
		{
			DestroySelf();
		}
		else
		{
			// m_isWorking marks the single pending hit; clearing it makes IsWorking report false
			// while the beam is still shown.
			if (m_isWorking)
			{
				Bullet.DoRangeAttack(m_range);
				m_isWorking = false;
			}
		}
	}

	public void DestroySelf()
	{
		m_isWorking = false;
		PoolManager.Despawn(gameObject);
		Messenger.RemoveListener<float>(MSG_DEFINE.MSG_COREPLAY_LOGIC_UPDATE, LogicUpdate);
	}

	public bool IsWorking()
	{
		return m_isWorking;
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<float>(MSG_DEFINE.MSG_COREPLAY_LOGIC_UPDATE, LogicUpdate);
	}
}
