/*
 * Turns each child of this marker into a Tesla for the faction from
 * BattleDataCenter.GetOneCtrledPlayersEnemyId. Each Tesla takes the child's position, name and
 * scale plus the shared damage and timing settings. The Teslas are then linked into one chain and
 * one TeslaManager group before the marker is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeslaLayout : MonoBehaviour
{
	[Header("特斯拉的战斗ID")]
	public int unitId = 2301;

	[Header("电弧的伤害范围")]
	public float damageRadius = 2.5f;

	[Header("通电时间")]
	public float lightingSustainTime = 3.5f;

	[Header("通电间隔")]
	public float lightingChargingTime = 3.5f;

	[Header("添加描述:"), Multiline(9)]
	public string strDesc;

	public static Dictionary<int, TeslaFieldBehavior> dicTesla = new Dictionary<int, TeslaFieldBehavior>();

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
		int childCount = base.transform.childCount;
		TeslaFieldBehavior teslaFieldBehavior = null;
		Transform child = null;
		List<TeslaFieldBehavior> teslas = new List<TeslaFieldBehavior>();
		for (int i = 0; i < childCount; i++)
		{
			child = base.transform.GetChild(i);
			teslaFieldBehavior = Tesla.CreateTesla(this.unitId, factionId, child.position);
			teslaFieldBehavior.name = child.name;
			teslaFieldBehavior.transform.localScale = child.localScale;
			teslaFieldBehavior.DamageRadius = this.damageRadius;
			teslaFieldBehavior.LightingSustainTime = this.lightingSustainTime;
			teslaFieldBehavior.LightingChargingTime = this.lightingChargingTime;
			teslas.Add(teslaFieldBehavior);
			TeslaManager.Instance.AddTesla(teslaFieldBehavior);
		}
		for (int j = 0; j < childCount; j++)
		{
			TeslaFieldBehavior nextFieldBehavior = null;
			// Each Tesla gets its index and the next one in child order, and the last gets null;
			// with three children, 0 links to 1, 1 to 2 and 2 to none.
			if (j < teslas.Count - 1)
			{
				nextFieldBehavior = teslas[j + 1];
			}
			teslas[j].Initialize(j, nextFieldBehavior);
		}
		// All Teslas made by this marker form one group; with no children, the list passed here is
		// empty.
		TeslaManager.Instance.BuildOneNewGroup(teslas);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
