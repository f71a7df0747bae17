/*
 * Keeps battle tallies fed by messages: summons per unit id, server timestamps of player summons,
 * opponent kills by id, own losses by subType, and the cost of the first non-player summon.
 * Initialize publishes the instance, creates the dictionaries and subscribes. UnInitialize undoes
 * all three, and resetRecord clears the tallies without unsubscribing.
 */
using UnityEngine;
using System.Collections.Generic;
using dataconfig;

public class SummonRecord : Framework.IInitializeable {
	private static SummonRecord s_instance = null;
	public static SummonRecord Instance{
		get{ return SummonRecord.s_instance; }
	}

	/// <summary>
	/// Set once per reset by the first non-player summon; it stays 0 if that type is missing from
	/// the summon table, since isFirstTime is already cleared.
	/// </summary>
	public float originSoldierCost = 0;
	public bool isFirstTime = true;
	private Dictionary<int, List<int>> summonRecordTimeDic;
	private Dictionary<int, int> summonRecordNumDic;
	private Dictionary<int, int> killRecordNumDic;
	private Dictionary<int, int> sacrificeRecordNumDic;
	public Dictionary<int, List<int>> SummonRecordTimeDic
	{
		get
		{
			return this.summonRecordTimeDic;
		}
	}
	public Dictionary<int, int> SummonRecordNumDic
	{
		get
		{
			return this.summonRecordNumDic;
		}
	}
	public Dictionary<int, int> KillRecordNumDic
	{
		get
		{
			return this.killRecordNumDic;
		}
	}
	public Dictionary<int, int> SacrificeRecordNumDic
	{
		get
		{
			return this.sacrificeRecordNumDic;
		}
	}
	/// <summary>
	/// Valid only between Initialize and UnInitialize, because the dictionaries are null outside
	/// that span.
	/// </summary>
	public void resetRecord()
	{
		this.SacrificeRecordNumDic.Clear ();
		this.killRecordNumDic.Clear ();
		this.summonRecordNumDic.Clear ();
		this.summonRecordTimeDic.Clear ();
		this.originSoldierCost = 0f;
		this.isFirstTime = true;
	}
	private void onBatleUnitKilled(UnitKilledMsg msg)
	{
		// Units tagged Opponent count as kills under UnitInfo.id; any other tag counts as a
		// sacrifice under UnitInfo.subType.
		if (msg.PlayerTag == CorePlayPlayerTag.Opponent) 
		{
			if (this.killRecordNumDic.ContainsKey (msg.UnitInfo.id)) {
				this.killRecordNumDic [msg.UnitInfo.id] += 1;
			} else {
				this.killRecordNumDic.Add (msg.UnitInfo.id, 1);
			}
		}
		else if (this.sacrificeRecordNumDic.ContainsKey (msg.UnitInfo.subType)) {
			this.sacrificeRecordNumDic [msg.UnitInfo.subType] += 1;
		} else {
			this.sacrificeRecordNumDic.Add (msg.UnitInfo.subType, 1);
		}
	}
	private void onSummonedHandler(int id, int count, bool isPlayerSummon)
	{
		if (this.summonRecordNumDic.ContainsKey (id))
		{
			this.summonRecordNumDic [id] += count;
		}
		else
		{
			this.summonRecordNumDic.Add (id, count);
		}
		if (!isPlayerSummon)
		{
			if (this.isFirstTime)
			{
				this.isFirstTime = false;
				summonArray summonArray = ResBinData.Instance.GetSummonArray ();
				Dictionary<int, float> costByType = new Dictionary<int, float> ();
				Dictionary<int, float> packSizeByType = new Dictionary<int, float> ();
				// Builds cost and pack-size lookups from the summon table for this one call; a
				// duplicated summonType makes Add throw.
				for (int i = 0; i < summonArray.items.Count; i++)
				{
					summon summon = summonArray.items [i];
					costByType.Add (summon.summonType, summon.summonCost);
					packSizeByType.Add (summon.summonType, summon.summonCount);
				}
				if (costByType.ContainsKey (id))
				{
					// Cost per unit times units summoned: cost 30 for a pack of 10 with count 4
					// gives 12.
					this.originSoldierCost = costByType [id] / packSizeByType [id] * (float)count;
				}
			}
		}
		else
		{
			// Only player summons are timestamped, with one GetServerTime entry per message
			// whatever the count.
			if (this.summonRecordTimeDic.ContainsKey (id))
			{
				this.summonRecordTimeDic [id].Add (GameTools.GetServerTime ());
			}
			else
			{
				List<int> times = new List<int> ();
				times.Add (GameTools.GetServerTime ());
				this.summonRecordTimeDic.Add (id, times);
			}
		}
	}
	public void Initialize()
	{
		SummonRecord.s_instance = this;
		this.summonRecordTimeDic = new Dictionary<int, List<int>> ();
		this.summonRecordNumDic = new Dictionary<int, int> ();
		this.killRecordNumDic = new Dictionary<int, int> ();
		this.sacrificeRecordNumDic = new Dictionary<int, int> ();
		Messenger.AddListener<int, int, bool> ("MSG_SOLIDER_SUMMONED", new Callback<int, int, bool> (this.onSummonedHandler));
		Messenger.AddListener<UnitKilledMsg> ("MSG_BATTLE_UNIT_KILLED", new Callback<UnitKilledMsg> (this.onBatleUnitKilled));
	}
	public void UnInitialize()
	{
		SummonRecord.s_instance = null;
		this.summonRecordTimeDic = null;
		this.summonRecordNumDic = null;
		this.killRecordNumDic = null;
		this.sacrificeRecordNumDic = null;
		// A new delegate with the same method and target compares equal, so this removes the
		// handler added in Initialize.
		Messenger.RemoveListener<int, int, bool> ("MSG_SOLIDER_SUMMONED", new Callback<int, int, bool> (this.onSummonedHandler));
		Messenger.RemoveListener<UnitKilledMsg> ("MSG_BATTLE_UNIT_KILLED", new Callback<UnitKilledMsg> (this.onBatleUnitKilled));
	}
}
