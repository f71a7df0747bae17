/*
 * Shows the level timer label, refreshing it every 0.2 seconds once MSG_LEVELTIME_START_TICK
 * arrives, and stays hidden while a battle guide is active.
 */
using UnityEngine;

public class PVPLevelTime : MonoBehaviour
{

	public UILabel LTime;
	void Awake()
	{
		if (BattleGuideManage.Instance != null)
		{
			this.gameObject.SetActive(false);
			return;
		}
		Messenger.AddListener("MSG_LEVELTIME_START_TICK", StartTick);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("MSG_LEVELTIME_START_TICK", StartTick);
	}

	void StartTick()
	{
		transform.Find("LevelTime").gameObject.SetActive(true);
		this.InvokeRepeating("UpdateLevelTime", 0f, 0.2f);
	}

	void UpdateLevelTime()
	{
		if(PVPGamePlay.Instance!=null)
		LTime.text=PVPGamePlay.Instance.ToStringWithFormat1();

		// When both gameplay singletons exist, this second write wins.
		if (TriVTriGamePlay.Instance != null)
			LTime.text = TriVTriGamePlay.Instance.ToStringWithFormat1();
	}
}
