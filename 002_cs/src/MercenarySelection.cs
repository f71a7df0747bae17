/*
 * Starts a mercenary selection screen and reports the chosen cards. StartSelection stores the
 * callback and unlocked list, and CreateDialog instantiates the selection prefab and gives its
 * PVPMercenarySelection OnSelectionOver as the finish handler. That handler drops empty slots
 * before calling the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MercenarySelection : object
{
	public List<cs.CSBattleCard> m_unlockedMercenaries;

	public Action<List<cs.CSBattleCard>> m_overCallBack;

	/// <summary>
	/// limitTime is passed on to CreateDialog, which uses it for the countdown.
	/// </summary>
	public void StartSelection(Action<List<cs.CSBattleCard>> callBack, List<cs.CSBattleCard> unlockedSolders, List<cs.CSBattleCard> selectedSolders, int selectionNum = 5, int limitTime = 60)
	{
		m_overCallBack = callBack;
		m_unlockedMercenaries = unlockedSolders;
		// Both the unlocked list and the callback are required; with either null only an error is
		// logged and no screen opens.
		if (m_unlockedMercenaries == null || m_overCallBack == null)
		{
			Logger.LogError("the playersoldiers is null", LogLevel.ERROR, "NONE");
		}
		else
		{
			CreateDialog(m_unlockedMercenaries, selectedSolders, selectionNum, limitTime);
		}
	}

	private void CreateDialog(List<cs.CSBattleCard> unlockedSolders, List<cs.CSBattleCard> selectedSolders, int selectionNum, int limitTime = 0)
	{
		// Proceeds when no PVPMercenaryContainer exists or it is not tweening; otherwise nothing
		// is created and the callback never runs for this call.
		if (!(PVPMercenaryContainer.Instance != null) || !PVPMercenaryContainer.Instance.InTweening)
		{
			// Spawned at x −10000, outside the view.
			GameObject selectionRoot = UnityEngine.Object.Instantiate(Resources.Load("Prefab/MercenarySelection/MercenarySelectionRoot"), new Vector3(-10000f, 0f, 0f), Quaternion.identity) as GameObject;
			AudioController.Play("openmanu_embattle");
			PVPMercenarySelection selection = selectionRoot.GetComponent<PVPMercenarySelection>();
			selection.ShowViews(OnSelectionOver, unlockedSolders, selectedSolders, limitTime);
		}
	}

	private void OnSelectionOver(List<cs.CSBattleCard> tempMercenaries)
	{
		List<cs.CSBattleCard> list = new List<cs.CSBattleCard>();
		for (int i = 0; i < tempMercenaries.Count; i++)
		{
			// Id 0 marks an empty slot, e.g. slot ids [12, 0, 7] yield cards 12 and 7.
			if (tempMercenaries[i].Id != 0)
			{
				list.Add(tempMercenaries[i]);
			}
		}
		m_overCallBack(list);
	}
}
