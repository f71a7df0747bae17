/*
 * Spawns one catapult plate on the first logic tick at this marker's position, for the faction
 * from BattleDataCenter.GetOneCtrledPlayersEnemyId. It copies the marker's scale and tuning values
 * onto the plate's DalleTrapFieldBehavior, then destroys the marker.
 */
using System;
using UnityEngine;

public class DalleTrapLayout : MonoBehaviour
{
	[Header("添加描述:"), Multiline(9)]
	public string strDesc;

	[Header("弹射版的战斗ID")]
	public int unitId = 2801;

	[Header("隐身范围")]
	public float hidingRange;

	[Header("弹射范围")]
	public float catapultRange = 2f;

	[Header("触发后反应时间")]
	public float triggerReactTime = 0.5f;

	[Header("小兵弹起到空中的最小时间")]
	public float minStayAirDelay = 0.3f;

	[Header("小兵弹起到空中的最大时间")]
	public float maxStayAirDelay = 0.6f;

	[Header("重置时间")]
	public float resetDelay = 5f;

	private bool _initialize;

	private void Awake()
	{
		Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
	}

	private void LogicUpdate(float dt)
	{
		if (!this._initialize)
		{
			// The flag keeps the spawn to a single run, even if another tick reaches this
			// listener.
			Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
			this._initialize = true;
			this.OnInitialize();
		}
	}

	private void OnInitialize()
	{
		int factionId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
		Squad squad = DalleTrap.Create(this.unitId, factionId, base.transform.position);
		DalleTrapFieldBehavior trapBehavior = squad.FirstUnit.GameObject.GetComponent<DalleTrapFieldBehavior>();
		trapBehavior.transform.localScale = base.transform.localScale;
		trapBehavior.HidingRange = this.hidingRange;
		trapBehavior.CatapultRange = this.catapultRange;
		trapBehavior.TriggerReactTime = this.triggerReactTime;
		// These two reach SoldierEjectionAction only if this plate is the one that fills the
		// static ejection settings.
		trapBehavior.WaitingInAirDelayMin = this.minStayAirDelay;
		trapBehavior.WaitingInAirDelayMax = this.maxStayAirDelay;
		// resetDelay becomes the wait in WaitToRecover.
		trapBehavior.ReactiveDelay = this.resetDelay;
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
