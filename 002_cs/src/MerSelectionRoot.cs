/*
 * Runs a selection screen with a fixed number of slots and a list of unlocked cards. Initialise
 * fills m_selecteMercenaries with selNum entries, taken from selectedMercenary where present and
 * padded with blank cards whose Id is 0, then builds one view per slot and one per unlocked card.
 * Clicks change only the slot list, and the two Refresh methods push it back to the views by
 * index; an unlocked card shows as selected when its Id is in any slot. SelectionOver ends the
 * screen, from the start button or when the optional countdown expires, and hands the slot list,
 * blanks included, to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MerSelectionRoot : MonoBehaviour
{
	public UILabel m_lbTime;

	public GameObject m_goItem;

	public UIGrid m_itemGrid;

	public GameObject m_selectItem;

	public UIGrid m_selectItemGrid;

	public GameObject m_unlockSkill;

	public UIGrid m_unlockSkillGrid;

	public SelectedSkills skill1;

	public SelectedSkills skill2;

	public SelectedSkills skill3;

	public UILabel skillName;

	public UILabel skillDescription;

	private TimeProgress SelectTime;

	/// <summary>
	/// Slot list where Id 0 marks an empty slot; after Initialise entries are only replaced or
	/// edited, so its length stays at selNum.
	/// </summary>
	private List<cs.CSBattleCard> m_selecteMercenaries;

	private Action<List<cs.CSBattleCard>> OverFun;

	private void UpdateTime()
	{
		m_lbTime.text = SelectTime.ToStringWithFormat1();
	}

	private void SelectionOver()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		TimeProgress.Destroy(ref SelectTime);
		OverFun(m_selecteMercenaries);
	}

	public void Initialise(Action<List<cs.CSBattleCard>> overFun, List<cs.CSBattleCard> unlockedMercenary, List<cs.CSBattleCard> selectedMercenary, int selNum, int time)
	{
		OverFun = overFun;
		// A time of zero or less hides the timer's parent object and creates no countdown, so only
		// OnStartClicked can end the selection.
		if (time > 0)
		{
			SelectTime = TimeProgress.Create(time, time, SelectionOver, false, true);
			// Refreshes the label once a second starting immediately, until the object is
			// destroyed.
			InvokeRepeating("UpdateTime", 0f, 1f);
		}
		else
		{
			m_lbTime.transform.parent.gameObject.SetActive(false);
		}
		skillName.text = string.Empty;
		skillDescription.text = string.Empty;
		m_selecteMercenaries = new List<cs.CSBattleCard>();
		for (int i = 0; i < selNum; i++)
		{
			if (selectedMercenary != null && selectedMercenary.Count > i)
			{
				m_selecteMercenaries.Add(selectedMercenary[i]);
			}
			else
			{
				m_selecteMercenaries.Add(new cs.CSBattleCard());
			}
		}
		CreateSelectItemList(m_selecteMercenaries);
		CreateUnlockItemList(unlockedMercenary);
		RefreshSelectItemList();
		RefreshUnlockItemList();
	}

	private void CreateSelectItemList(List<cs.CSBattleCard> selecteMercenaries)
	{
		for (int i = 0; i < selecteMercenaries.Count; i++)
		{
			GameObject itemObject = UnityEngine.Object.Instantiate(m_selectItem) as GameObject;
			itemObject.SetActive(true);
			itemObject.transform.parent = m_selectItemGrid.transform;
			itemObject.transform.localPosition = Vector3.zero;
			itemObject.transform.localRotation = Quaternion.identity;
			itemObject.transform.localScale = Vector3.one;
			SelectedMercenary selectedItem = itemObject.GetComponent<SelectedMercenary>();
			selectedItem.Set(selecteMercenaries[i]);
		}
		Vector3 localPosition = m_selectItemGrid.transform.localPosition;
		// Shifts the grid so the row centres on x 0: with 5 slots and a cellWidth of 100, x = 100
		// × (−2.5 + 0.5) = −200, so cells stepping 100 apart sit at −200 to 200. The two-argument
		// Vector3 sets z to 0.
		m_selectItemGrid.transform.localPosition = new Vector3(m_selectItemGrid.cellWidth * ((float)(-selecteMercenaries.Count) / 2f + 0.5f), localPosition.y);
		m_selectItemGrid.repositionNow = true;
	}

	private void RefreshSelectItemList()
	{
		SelectedMercenary[] selectedItems = m_selectItemGrid.GetComponentsInChildren<SelectedMercenary>();
		for (int i = 0; i < selectedItems.Length; i++)
		{
			// Assumes the child views come back in slot order, one per slot.
			selectedItems[i].Set(m_selecteMercenaries[i]);
		}
	}

	private void CreateUnlockItemList(List<cs.CSBattleCard> unlockMercenary)
	{
		for (int i = 0; i < unlockMercenary.Count; i++)
		{
			GameObject itemObject = UnityEngine.Object.Instantiate(m_goItem) as GameObject;
			itemObject.SetActive(true);
			itemObject.transform.parent = m_itemGrid.transform;
			itemObject.transform.localPosition = Vector3.zero;
			itemObject.transform.localRotation = Quaternion.identity;
			itemObject.transform.localScale = Vector3.one;
			UnlockedMercenary unlockedItem = itemObject.GetComponent<UnlockedMercenary>();
			unlockedItem.Initialise(unlockMercenary[i]);
		}
		m_itemGrid.repositionNow = true;
	}

	private void RefreshUnlockItemList()
	{
		UnlockedMercenary[] unlockedItems = m_itemGrid.GetComponentsInChildren<UnlockedMercenary>();
		for (int i = 0; i < unlockedItems.Length; i++)
		{
			bool isSelected = IsAlreadySelected(unlockedItems[i].m_card.Id);
			unlockedItems[i].SetState(isSelected);
		}
	}

	public void OnStartClicked()
	{
		SelectionOver();
	}

	public void OnSelMercenaryClicked(int copId)
	{
		// Id 0 means an empty slot was clicked, which only shows a warning.
		if (copId == 0)
		{
			MessageTips.CreateWarningTips("MercenarySelTips2");
		}
		else
		{
			int indexByValue = GetIndexByValue(copId);
			if (indexByValue >= 0)
			{
				// Zeroing Id is what marks the slot empty for IsAlreadySelected and
				// GetFirstNullIndex.
				m_selecteMercenaries[indexByValue].Id = 0;
			}
		}
		RefreshSelectItemList();
		RefreshUnlockItemList();
	}

	public void OnUnlockMercenaryClicked(cs.CSBattleCard card)
	{
		if (IsAlreadySelected(card.Id))
		{
			int indexByValue = GetIndexByValue(card.Id);
			if (indexByValue >= 0)
			{
				m_selecteMercenaries[indexByValue].Id = 0;
				m_selecteMercenaries[indexByValue].Level = 0;
			}
		}
		else
		{
			// When every slot is full this returns the last index, so the new card replaces the
			// last slot; e.g. with 3 full slots it goes into slot 2.
			int firstNullIndex = GetFirstNullIndex();
			// A fresh copy keeps the slot from sharing the card object held by the unlocked view.
			cs.CSBattleCard cSBattleCard = new cs.CSBattleCard();
			cSBattleCard.Id = card.Id;
			cSBattleCard.Level = card.Level;
			cSBattleCard.CardType = card.CardType;
			m_selecteMercenaries[firstNullIndex] = cSBattleCard;
		}
		RefreshSelectItemList();
		RefreshUnlockItemList();
	}

	private bool IsAlreadySelected(int copId)
	{
		// Called with 0 this also matches any empty slot.
		for (int i = 0; i < m_selecteMercenaries.Count; i++)
		{
			if (copId == m_selecteMercenaries[i].Id)
			{
				return true;
			}
		}
		return false;
	}

	private int GetIndexByValue(int copId)
	{
		for (int i = 0; i < m_selecteMercenaries.Count; i++)
		{
			if (copId == m_selecteMercenaries[i].Id)
			{
				return i;
			}
		}
		Logger.LogError("cop id is error", LogLevel.ERROR, "NONE");
		return -1;
	}

	private int GetFirstNullIndex()
	{
		for (int i = 0; i < m_selecteMercenaries.Count; i++)
		{
			if (m_selecteMercenaries[i].Id == 0)
			{
				return i;
			}
		}
		// Fallback for a full list, used by OnUnlockMercenaryClicked to overwrite the last slot.
		return m_selecteMercenaries.Count - 1;
	}
}
