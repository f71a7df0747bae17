/*
 * Tracks one daily quest's progress, built from a QuestList config row and a progress value passed
 * in. Advance skips progress that fails the vs-me or enemy-colour conditions, caps it at the
 * threshold, flags the system for update and writes it to PlayerPrefs. The PlayerPrefs key joins
 * the server date with the quest ID, so a cached value is read back only on the same date.
 */
using System.Collections.Generic;
using cs;
using dataconfig;
using Framework;
using UnityEngine;

public class DailyTask {

	public DailyTaskSystem.TastState State;
	public string ID;
	public string Localisation;
	public int TresholdValue;
	public int CurrentValue;
	public int IsVip;
	public List<int> rewardType;
	public List<int> rewardKey;
	public List<int> rewardNum;
	public int QuestColor;
	public int TaskLv;

	public bool IsExactlyVSMe;
	public EnmTaskMsgType msgType;
	public List<int> para;

	public DailyTask (QuestList config, int currentValue)
	{
		ID = config.quest_id;
		Localisation = config.quest_description;
		TresholdValue = config.quantity;

		rewardType = config.reward_type;
		rewardKey = config.reward_key;
		rewardNum = config.reward_count;
		msgType = (EnmTaskMsgType)config.quest_msg;
		para = config.quest_pararange;

		IsExactlyVSMe = (config.vsme_variable == 1);

		// The larger of the passed and cached values wins, e.g. passed 2 and cached 3 gives 3;
		// when they are equal, the cache is no longer needed and is deleted.
		CurrentValue = Mathf.Max (currentValue, GetCache());
		if( currentValue == GetCache())
		{
			DeleteCache();
		}
	}

	public void Advance (int amount)
	{
		if (IsExactlyVSMe && GameTools.IsVSMe())
		{
			return;
		}

		if (QuestColor != -1 && BattleDataCenter.Instance != null &&
			ColorTool.GetColorIndex (BattleDataCenter.Instance.GetEnemyColor (BattleDataCenter.Instance.CtrledPlayerFactionId)) != QuestColor)
		{
			return;
		}

		CurrentValue += amount;
		// The value is capped, e.g. threshold 5, current 4, amount 3 gives 5.
		if(CurrentValue > TresholdValue)
		{
			CurrentValue = TresholdValue;
		}
		Framework.GameKernel.Get<DailyTaskSystem>().m_isUpdate = true;

		SetCache();
	}

	public void SetCache ()
	{
		PlayerPrefs.SetInt (GamePref.UserKey(GameTools.GetServerTimeWithFormat().Date+ID), CurrentValue);
	}

	public int GetCache ()
	{
		return PlayerPrefs.GetInt (GamePref.UserKey(GameTools.GetServerTimeWithFormat().Date+ID), 0);
	}
	public void DeleteCache ()
	{
		PlayerPrefs.DeleteKey (GamePref.UserKey(GameTools.GetServerTimeWithFormat().Date+ID));
	}

	public void Reset ()
	{
		// Only the in-memory value is cleared; the PlayerPrefs entry stays.
		CurrentValue = 0;
		
		Framework.GameKernel.Get<DailyTaskSystem>().m_isUpdate = true;
	}
	
}
