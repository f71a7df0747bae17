/*
 * Holds BattleTypeData for attack and defense units, keyed by type id, and opens the unit shop.
 * InitUnitData either asks the server and rebuilds on a successful reply, broadcasting a
 * completion message, or converts the player's cached units locally without broadcasting.
 * Rebuilding merges shop configs with the player's unit records. For defense items it picks the
 * shop entry that matches how many units the player owns.
 */
using UnityEngine;
using System.Collections.Generic;

using Framework;
using Network;

public class UIBattleUnitManager : IInitializeable {
	
	/// <summary>
	/// Created on the first ShowBattleUnitShop call and reused afterwards.
	/// </summary>
	private UIBattleUnitShop _unitDialog;				// 对话框
	
	// 攻击与防御兵种数据
	private Dictionary<int, BattleTypeData> _dicBattleDatas = new Dictionary<int, BattleTypeData>();
	
	public void Initialize()
	{
		
	}

	public void UnInitialize()
	{
		
	}

	/// <summary>
	/// 初始化兵种数据
	/// </summary>
	public void InitUnitData(bool fromServer = true){
		if(fromServer){
			cs.CSGetBattleUnitInfoReq request = new cs.CSGetBattleUnitInfoReq();
			// The reply arrives later in OnBattleUnitDataResult; a failed status leaves the
			// existing data untouched.
			GameKernel.Get<BussicnessServer>().SendMsg(10509u, request, OnBattleUnitDataResult, string.Empty);				
		}
		// 玩家初始直接用已有数据
		else {
			// 取得数据
			List<cs.PlayerUnit> playerUnits = DataCenter.Instance.unitData;
			List<cs.CSBattleUnitInfo> playerBattleUnits = new List<cs.CSBattleUnitInfo>();
			
			// A null unit list is treated as empty, so every type gets built with no player
			// record.
			int count = playerUnits == null ? 0 : playerUnits.Count;
			for(int i = 0; i < count; ++i){
				cs.PlayerUnit unit = playerUnits[i];
				
				// 数据格式转换
				playerBattleUnits.Add(new cs.CSBattleUnitInfo(){ Type = unit.Type, Level = unit.Level });			
			}
			
			// 设置数据
			SetBattleUnitData(playerBattleUnits);
		}
	}	
	
	/// <summary>
	/// 接受兵种初始数据
	/// </summary>
	private void OnBattleUnitDataResult(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg){
		if(result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC){
			cs.CSGetBattleUnitInfoRes response = PackCodec.Deserialize<cs.CSGetBattleUnitInfoRes>(RecvMsg);
						
			SetBattleUnitData(response.info);
			Messenger.Broadcast("MSG_BATTLE_UNIT_DATA_COMPLETE");
		}
	}
	
	/// <summary>
	/// 设置兵种数据
	/// </summary>
	private void SetBattleUnitData(List<cs.CSBattleUnitInfo> playerUnit){
		// 清空数据
		_dicBattleDatas.Clear();
		
		// 装入配置数据
		List<dataconfig.BattleUnitShop> units = ResBinData.Instance.GetBattleUnitShops();
		int count = units.Count; BattleTypeData data;
		for(int i = 0; i < count; ++i){
			dataconfig.BattleUnitShop unit = units[i];
			// The first config entry per subType is kept and later duplicates are skipped; Find
			// yields null when the player has no record of that type.
			if(!_dicBattleDatas.ContainsKey(unit.subType)){	
				// 建立数据
				data = new BattleTypeData(unit
					, playerUnit.Find(delegate(cs.CSBattleUnitInfo info) {
						return info.Type == unit.subType;
					})
				);
				
				// order is the index within its own list, so attack and defense entries both
				// number from 0.
				data.order = i;
				_dicBattleDatas.Add(unit.subType, data);
			}
		}
		
		// 装入配置数据
		List<dataconfig.shopItemType> items = ResBinData.Instance.GetShopItemTypeByType("DEFENCE");
		count = items.Count;
		for(int i = 0; i < count; ++i){
			dataconfig.shopItemType item = items[i];
			
			// Defense item ids already present, whether from the unit shop list or an earlier
			// item, are skipped.
			if(!_dicBattleDatas.ContainsKey(item.itemId)){	
				// 建立数据
				dataconfig.shopItemType defenceItem = GetLockShopItemType(item.itemId);
				data = new BattleTypeData(defenceItem
					, playerUnit.Find(delegate(cs.CSBattleUnitInfo info) {
						return info.Type == item.itemId;
					})
					);
				
				data.order = i;
				_dicBattleDatas.Add(item.itemId, data);
			}			
		}
	}
	
	/// <summary>
	/// 获得没有解锁的防御类型物品
	/// </summary>
	public dataconfig.shopItemType GetLockShopItemType(int type){
		List<dataconfig.shopItemType> shopItemType = ResBinData.Instance.GetShopItemTypeByItemId(type);
		int unitCount = DataCenter.Instance.GetUnitCount(type);
		
		dataconfig.shopItemType tempShopItemType = null;
		
		// Walks the entries in order and stops at the one whose index equals the owned count.
		// Owning 2 of 5 entries returns the third, owning 5 or more returns the last, and no
		// entries returns null.
		foreach(dataconfig.shopItemType itemType in shopItemType){
			tempShopItemType = itemType;
			if(--unitCount < 0){
				break;
			}
		}
		return tempShopItemType;
	}
	
	/// <summary>
	/// 更改防御数据
	/// </summary>
	public void UpdateDefenceData(int type){
		// Refreshes the defense entry after the owned count changes; unknown types are ignored.
		if(_dicBattleDatas.ContainsKey(type)){
			_dicBattleDatas[type].defenseConfig = GetLockShopItemType(type);
		}
	}
	
	/// <summary>
	/// 获得指定兵种已排序的数据
	/// </summary>
	public List<BattleTypeData> GetBattleUnitBySort(){
		List<BattleTypeData> arrResult = new List<BattleTypeData>(_dicBattleDatas.Values);
		// Sorts using BattleTypeData's own default comparison, returning a new list each call.
		arrResult.Sort();
		
		return arrResult;
	}

	/// <summary>
	/// 是否有兵种需要操作
	/// </summary>
	public bool HasUnitNeedUpdate(BattleType battleType){		
		foreach (KeyValuePair<int, BattleTypeData> item in _dicBattleDatas) {
			if (item.Value.battleType == battleType) {
				// True when any unit of the given type can be unlocked with enough resources, or
				// is below max level and can be upgraded with enough resources.
				if ((item.Value.GetLockedCount() > 0		// 有解锁兵种
						&& item.Value.IsCanUnlock()			// 满足解锁条件	
						&& item.Value.IsUnlockRes()			// 满足资源条件
					) || (!item.Value.isMaxLevel			// 兵种可升级条件
						&& item.Value.IsCanUpgrade()		
						&& item.Value.IsUpgradeRes()
					)
				) {
					return true;
				}
			}
		}		
		
		return false;
	}
	
	/// <summary>
	/// 显示兵种面板
	/// </summary>
	public void ShowBattleUnitShop(BattleType type){
		if (_unitDialog == null) {
			_unitDialog = UIBattleUnitShop.Create();
		}
		// OnCreate runs on every call, so the reused shop is reopened with the requested type.
		_unitDialog.OnCreate(type);
	}
}
