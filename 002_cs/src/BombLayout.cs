/*
 * Turns a placed marker into a live mine. On the first logic tick it spawns a mine unit at the
 * marker's position, using the faction from BattleDataCenter.GetOneCtrledPlayersEnemyId. It then
 * copies the marker's scale, hiding range, script asset and lifetime onto the mine's components
 * and destroys the marker.
 */
using System;
using UnityEngine;

public class BombLayout : UnitLayout
{
	[Header("地雷的战斗ID")]
	public int unitId = 2501;

	[Header("隐身范围")]
	public float hidingRange;

	[Header("生存时间，0位为无生存时间")]
	public float lifeTime;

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
			// The flag keeps the spawn to a single run, even if another tick reaches this
			// listener.
			this._initialize = true;
			this.OnInitialize();
		}
	}

	private void OnInitialize()
	{
		int factionId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
		Squad squad = Mine.Create(this.unitId, factionId, base.transform.position);
		MineFieldBehavior mineField = squad.FirstUnit.GameObject.GetComponent<MineFieldBehavior>();
		if (mineField != null)
		{
			mineField.transform.localScale = base.transform.localScale;
			mineField.HidingRange = this.hidingRange;
			mineField.script.ScriptAsset = this.scriptAsset;
			mineField.trigger.unit = squad.FirstUnit;
			mineField.trigger.lifeTime = FInt.Create((double)this.lifeTime);
		}
		else
		{
			// The marker is still destroyed on this path, and the created squad is left in place.
			Debug.LogError("Create unit error:" + this.unitId);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
