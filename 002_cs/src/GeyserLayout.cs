/*
 * Spawns a geyser unit on the first logic tick at this marker's position, for the faction from
 * BattleDataCenter.GetOneCtrledPlayersEnemyId. It hands the geyser the marker's scale, group ID,
 * start delay and script asset, then destroys the marker.
 */
using System;
using UnityEngine;

public class GeyserLayout : UnitLayout
{
	[Header("喷泉的战斗ID")]
	public int unitId = 2401;

	[Header("组ID，0表示个体")]
	public int groupId;

	[Header("开始喷发延迟时间")]
	public float delayTime;

	private bool _initialize;

	private void Awake()
	{
		Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
	}

	private void LogicUpdate(float dt)
	{
		if (!this._initialize)
		{
			Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
			this._initialize = true;
			// The flag keeps the spawn to a single run, even if another tick reaches this
			// listener.
			this.OnInitialize();
		}
	}

	private void OnInitialize()
	{
		int factionId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
		Squad squad = Geyser.Create(this.unitId, factionId, base.transform.position);
		GeyserFieldBehavior geyserBehavior = squad.FirstUnit.GameObject.GetComponent<GeyserFieldBehavior>();
		if (geyserBehavior != null)
		{
			geyserBehavior.transform.localScale = base.transform.localScale;
			geyserBehavior.groupId = this.groupId;
			geyserBehavior.delayTime = this.delayTime;
			geyserBehavior.script.ScriptAsset = this.scriptAsset;
		}
		else
		{
			// The marker is still destroyed after this error, and the created squad remains.
			Debug.LogError("Create unit error:" + this.unitId);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
