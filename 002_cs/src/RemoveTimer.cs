/*
 * Counts Timer down on each logic-update message while the object is enabled. At zero it either
 * hides the object, despawns it to its PoolObject, or destroys it, then restarts the countdown.
 */
using UnityEngine;

public class RemoveTimer : MonoBehaviour
{
	public bool DisableOnly;

	public float Timer = 2f;

	private bool m_working;

	private PoolObject m_po;

	private float m_startTimer;

	private void Awake()
	{
		m_startTimer = Timer;
		m_po = GetComponent<PoolObject>();
		Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
	}

	private void OnEnable()
	{
		m_working = true;
	}

	private void OnDisable()
	{
		m_working = false;
	}

	private void LogicUpdate(float dt)
	{
		if (!m_working)
		{
			return;
		}
		if (Timer <= 0f)
		{
			if (DisableOnly)
			{
				base.gameObject.SetActive(value: false);
			}
			else if (m_po != null)
			{
				m_po.Despawn();
			}
			else
			{
				Object.Destroy(base.gameObject);
			}
			// The decrement below still runs after this reset. So with Timer 2 and dt 0.5, the
			// action fires on the fifth tick and the next cycle starts at 1.5.
			Timer = m_startTimer;
		}
		Timer -= dt;
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
	}
}
