/*
 * Counts how many of each item a level may use. inventoryTotalCount holds the available amount per
 * ItemInfos and usedItem holds the amount already used. Counts are read from the player's unitData
 * and matched by item Index to unit Type, or built as all-zero or all-equal tables.
 * GetRemainingItem subtracts used from total for the UI.
 */
using System;
using System.Collections.Generic;
using cs;
using UnityEngine;


//物体出入兵兵营的库存管理
/// <summary>
/// 关卡中可使用物体的清单 防御塔也会用到
/// Key 选物体的种类，int：剩余防御塔的数量
/// </summary>
public class Inventory
{
	//物品总量
	public Dictionary<ItemInfos, int> inventoryTotalCount = new Dictionary<ItemInfos, int> ();
	//已使用物品
	public Dictionary<ItemInfos, int> usedItem = new Dictionary<ItemInfos, int> ();
	
	
	public Inventory ()
	{
		ReadInventory ();
	}
	
	/// <summary>
	///  每次添加新兵，请从防御塔商城返回后刷新可用单位个数
	/// </summary>
	public Inventory (int update)
	{
		// Fills only inventoryTotalCount; usedItem stays empty, and GetRemainingItem treats a
		// missing used entry as 0.
		UpdateInventory();
	}

	private static bool s_sendAnalytic = true;
	
	/// <summary>
	/// Updates the inventor.
	/// </summary>
	private void UpdateInventory ()
	{
		List<ItemInfos> sortedList = new List<ItemInfos> (MacroLevelCommon.Instance.Items);
		sortedList.Sort ();

		List<PlayerUnit> unitData = DataCenter.Instance.unitData;
		
		if (unitData != null) {
			// Items with no matching unit type get no entry. Dictionary.Add throws if a key is
			// already present, for example if an item matches two unit entries.
			foreach(ItemInfos item in sortedList) {
				for(int i=0; i<unitData.Count; i++) {
					if(item.Index == unitData[i].Type) {
						inventoryTotalCount.Add (item, unitData[i].Num);
					}
				}
			}
		}
	}

	public void CreateDefaultInventory() {
		List<ItemInfos> items = new List<ItemInfos>(MacroLevelCommon.Instance.Items);
		
		items.Sort();
		// Both tables are replaced, so counts from earlier reads are discarded.
		usedItem = new Dictionary<ItemInfos, int>();
		inventoryTotalCount = new Dictionary<ItemInfos, int>();
		foreach(ItemInfos item in items) {
			inventoryTotalCount.Add(item, 0);
		}
	}
	
	public void CreateFullInventory(int itemCount) {
		List<ItemInfos> items = new List<ItemInfos>(MacroLevelCommon.Instance.Items);
		items.Sort();
		usedItem = new Dictionary<ItemInfos, int>();
		inventoryTotalCount = new Dictionary<ItemInfos, int>();
		foreach(ItemInfos item in items) {
			inventoryTotalCount.Add(item, itemCount);
		}
	}
	/// <summary>
	/// 从玩家数据读库存信息
	/// </summary>
	public void ReadInventory ()
	{
		List<ItemInfos> sortedList = new List<ItemInfos> (MacroLevelCommon.Instance.Items);
		sortedList.Sort ();
	
		List<PlayerUnit> unitData = DataCenter.Instance.unitData;
		
		if (unitData != null) {
			foreach(ItemInfos item in sortedList) {
				for(int i=0; i<unitData.Count; i++) {
					if(item.Index == unitData[i].Type) {
						inventoryTotalCount.Add (item, unitData[i].Num);
						usedItem.Add (item, 0);
					}
				}
			}
		}
	}
	
	public int GetItemTotalCount (ItemInfos itemInfos)
	{
		// The dictionary indexer throws KeyNotFoundException when the item has no entry;
		// GetRemainingItem checks for the key first.
		return inventoryTotalCount [itemInfos];
	}

	public int GetRemainingItem(ItemInfos key) {
		if (!inventoryTotalCount.ContainsKey(key)) {
			return 0;
		}
		
		int used = 0;
		if (usedItem.ContainsKey(key)) {
			used = usedItem[key];
		}
		// For example, a total of 5 with 2 used leaves 3. The result can be negative if used
		// exceeds total.
		int left = inventoryTotalCount[key] - used;
		return left;

	}
	
	public void AddItem(ItemInfos info) {
		inventoryTotalCount[info]++;
	}
	
	public void UpdateItem(ItemInfos info, int num) {
		inventoryTotalCount[info] = num;	
	}
	
	public ItemInfos GetItemInfos(int index) {
		// Searches the unsorted level item list and returns the first item whose Index matches, or
		// null when none does.
		foreach(ItemInfos item in MacroLevelCommon.Instance.Items) {
			if(item.Index == index) {
				return item;
			}
		}
		return null;
	}
}
