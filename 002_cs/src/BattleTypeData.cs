/*
 * Wraps one battle unit type for the player. It holds the type id, the current level and the
 * per-level corps config from ResBinData, plus either the attack shop entry or the defense shop
 * item it was built from. Both constructors set type and maxLevel, then call SetData, which loads
 * battleUnit for the current level and takes battleType from it; the getters and checks read that
 * config. DoUnlock and DoUpgrade send a request to the business server and, on success, reload
 * through SetData and broadcast the type id. On a resource shortage they offer a diamond payment
 * whose confirmation resends the request with cost flag 2.
 */
using dataconfig;
using UnityEngine;
using System;
using cs;

public class BattleTypeData : IComparable<BattleTypeData>
{
	public int type;//种类
	public int level;
	public BattleType battleType;
    /// <summary>
    /// Count of corps configs for this type; isMaxLevel is true only when level equals this count.
    /// </summary>
    public int maxLevel;
    public int order;

    /// <summary>
    /// Only one of attackConfig and defenseConfig is set, depending on the constructor used, while
    /// centerLevel, IsCanUnlock, IsUnlockRes and GetLockedCount choose between them by battleType,
    /// which comes from battleUnit.
    /// </summary>
    public BattleUnitShop attackConfig;
    public shopItemType defenseConfig;
    /// <summary>
    /// Config for the current level, replaced on every SetData call; it is null when the lookup
    /// finds nothing.
    /// </summary>
    public corpsConfig battleUnit;

    public BattleTypeData(BattleUnitShop unit, CSBattleUnitInfo info)
    {
        type = unit.subType;
        maxLevel = ResBinData.Instance.GetCorpsByType(type).Count;
        attackConfig = unit;
        SetData(info);
    }

    public BattleTypeData(shopItemType unit, CSBattleUnitInfo info)
    {
        type = unit.itemId;
        maxLevel = ResBinData.Instance.GetCorpsByType(type).Count;
        defenseConfig = unit;
        SetData(info);
    }

    public string explain
    {
        get { return battleUnit.baseDesc; }
    }

    public string description
    {
        get { return battleUnit.specialDesc; }
    }

    public int centerLevel
    {
        get{
            switch(battleType){
            case BattleType.Attack:
                return attackConfig.centerLevel;
            case BattleType.Defense:
                return defenseConfig.centerLevel;
            default:
                return 0;
            }
        }
    }

    public string name
    {
        get
        {
            // The raw name is used as the language key, and it is returned as is when the lookup
            // gives null or empty text.
            string localizedName = ResBinData.Instance.GetLanguage(battleUnit.name);
            if (!string.IsNullOrEmpty(localizedName))
            {
                return localizedName;
            }
            return battleUnit.name;
        }
    }

    public bool isMaxLevel
    {
        get
        {
            return level == maxLevel;
        }
    }

    public void SetData(CSBattleUnitInfo info)
    {
        // A null info keeps the current level, so a fresh object stays at level 0.
        if(info != null)
            level = info.Level;
        // Level 0 loads the level 1 config so a unit that is not yet owned still has descriptions
        // and costs; level 3 loads the level 3 config.
        battleUnit = ResBinData.Instance.GetCorpsConfig(type, level != 0?level:1);
        if (battleUnit != null)
        {
            // battleType changes only when a config is found; otherwise it keeps its previous
            // value.
            battleType = (BattleType)battleUnit.battleType;
            Logger.Log(ToString());
        }
        else
            Logger.LogError("Can not find unit:" + ToString());
    }

    public void DoUnlock(EnmCurrencyType consumeType, int costType = 1)
    {
        CSUnlockBattleUnitReq req = new CSUnlockBattleUnitReq();
        req.Type = type;
        req.payType = (int)consumeType;
        req.CostFlag = costType;
        var bus = Framework.GameKernel.Get<global::Network.BussicnessServer>();
        // The callback runs when the server answers; status codes other than success and the
        // handled shortage do nothing.
        bus.SendMsg((uint)cs.EnmCmdID.CS_UNLOCK_BATTLE_UNIT_REQ, req, (msg, seqId, result, recvs, sends) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                CSUnlockBattleUnitRes res = global::Network.PackCodec.Deserialize<CSUnlockBattleUnitRes>(recvs);
                SetData(res.unit);
                Messenger.Broadcast<int>("MSG_BATTLE_UNIT_UNLOCKED", this.type);
        		Messenger.Broadcast<int>("MSG_BATTLE_SOLDIER_UNLOCKED", this.type);
            }
            else if (result == EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS && consumeType == EnmCurrencyType.GOLD)
            {
                // Shortfall example: a cost of 500 with 300 gold held gives 200, which is
                // converted to a diamond amount for the dialog. Attack units use upNeedMoney;
                // otherwise the defense gold price is used, which is 0 when the item is not priced
                // in gold.
                int gold = (this.attackConfig != null ? this.attackConfig.upNeedMoney : GetDefenceUnlockMoney()) - DataCenter.Instance.itemData.Gold;
                int tip = EconomicConversionTool.SourceConversionDiamond(gold, EnmCurrencyType.GOLD);
                string info = GameTools.GetText("unit_unlock_res", tip);
                MessageValidationDlg.CreatePayValidation(string.Empty, info,MessageValidationDlg.PurchaseType.Diamond,tip, () =>
                {
                    // Retries with the same currency and cost flag 2 once the player confirms the
                    // diamond payment.
                    DoUnlock(consumeType, 2);
                });
            }
        });
    }

    public void DoUpgrade(int costType = 1)
    {
        CSUpgradeBattleUnitReq req = new CSUpgradeBattleUnitReq();
        req.type = type;
        req.CostFlag = costType;
        var bus = Framework.GameKernel.Get<global::Network.BussicnessServer>();
        bus.SendMsg((uint)cs.EnmCmdID.CS_UPGRADE_BATTLE_UNIT_REQ, req, (msg, seqId, result, recvs, sends) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                CSUpgradeBattleUnitRes res = global::Network.PackCodec.Deserialize<CSUpgradeBattleUnitRes>(recvs);
                // The returned unit raises the level and reloads battleUnit, so later cost checks
                // use the next level's costs.
                SetData(res.unit);
                Messenger.Broadcast<int>("MSG_BATTLE_UNIT_UPGRADED", this.type);
            }
            else if (result == EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS)
            {
                // Each shortfall is the cost minus the amount held, from the current level config;
                // needGold 1000 with 400 held gives 600, and a negative value means the player has
                // enough.
                int gold = this.battleUnit.needGold - DataCenter.Instance.itemData.Gold;
                int stone = this.battleUnit.needStone - DataCenter.Instance.itemData.Stone;
                int steel = this.battleUnit.needSteel - DataCenter.Instance.itemData.Steel;
                int tip = EconomicConversionTool.SourceAllConversionDiamond(gold, stone, steel);
                string info = GameTools.GetText("unit_upgrade_res", tip);
                MessageValidationDlg.CreatePayValidation(string.Empty, info,MessageValidationDlg.PurchaseType.Diamond,tip, () =>
                {
                    DoUpgrade(2);
                });
            }
        });
    }

    public int CompareTo(BattleTypeData other)
    {
        // A type counts as available when it can be unlocked or at least one is owned. Available
        // types sort before unavailable ones; if this is unavailable and other is owned, the
        // result is 1. Two types in the same group fall through to order.
        if (other.IsCanUnlock() || other.GetUnlockCount() > 0)
        {
            if (!IsCanUnlock() && GetUnlockCount() == 0)
                return 1;
        }

        if (!other.IsCanUnlock() && other.GetUnlockCount() == 0)
        {
            if (IsCanUnlock() || GetUnlockCount() > 0)
                return -1;
        }
        return order.CompareTo(other.order);
    }

    public override string ToString()
    {
        return string.Format("type:{0}, level:{1}, battleType:{2}", this.type, this.level, this.battleType);
    }

    public bool IsCanUpgrade()
    {
        // Upgrading needs the building chosen by GetBuildingUpgrade to be at least
        // battleUnit.buildingLevel.
        BuildConfig conflg = GetBuildingUpgrade();
        if (conflg.level < battleUnit.buildingLevel)
            return false;
        return true;
    }

    public bool IsUpgradeRes()
    {
        ItemData itemData = DataCenter.Instance.itemData;
        // A cost of zero or less counts as met whatever is held, so needStone 0 with 0 stone still
        // passes.
        bool gold = itemData.Gold >= battleUnit.needGold || !(battleUnit.needGold > 0);
        bool stone = itemData.Stone >= battleUnit.needStone || !(battleUnit.needStone > 0);
        bool steel = itemData.Steel >= battleUnit.needSteel || !(battleUnit.needSteel > 0);
        return gold && stone && steel;
    }

    public bool IsCanUnlock()
    {
        // Battle types other than Attack and Defense skip the building check and return true.
        switch(this.battleType){
        case BattleType.Attack:
            if(GetBuilding(1).level < attackConfig.centerLevel)
                return false;
            break;
        case BattleType.Defense:
            if(GetBuilding(1).level < defenseConfig.centerLevel)
                return false;
            break;
        }
        return true;
    }

    public bool IsUnlockRes()
    {
        ItemData itemData = DataCenter.Instance.itemData;
        switch (this.battleType)
        {
            case BattleType.Attack:
                // An attack unlock is affordable when either the gold cost or the diamond cost is
                // positive and covered; if both costs are zero it returns false.
                if (attackConfig.upNeedMoney > 0 && itemData.Gold >= attackConfig.upNeedMoney)
                    return true;
                if (attackConfig.upNeedDiamond > 0 && itemData.Diamond >= attackConfig.upNeedDiamond)
                    return true;
                break;
            case BattleType.Defense:
                // Only gold-priced defense items are checked, matched case-insensitively through
                // ToUpper; any other currency returns false.
                shopSencondCategory config = ResBinData.Instance.GetShopSencondCategory(type, defenseConfig.itemTypeId);
                if (config.currency.ToUpper() == "GOLD")
                {
                    return itemData.Gold >= config.price;
                }
                break;
        }
        return false;
    }

	public dataconfig.BuildConfig GetBuildingUpgrade()
	{
		// Building id 2 is checked for Attack and id 3 for Defense; any other type logs an error
		// and returns null.
		switch((BattleType)this.battleUnit.battleType){
        case BattleType.Attack:
            return GetBuilding(2);
        case BattleType.Defense:
            return GetBuilding(3);
        default:
            Logger.LogError("battleType config error:" + ToString());
			return null;
        }
	}

    public dataconfig.BuildConfig GetBuilding(int id = 1)
    {
        // The building's type comes from its static entry and its level from the player's data;
        // together they select the level config.
        var building = ResBinData.Instance.GetBuildingById(id);
        int level = DataCenter.Instance.GetBuilding(id);
        return ResBinData.Instance.GetBuildConfig(building.type, level);
    }

    public int GetUnlockCount()
    {
        return DataCenter.Instance.GetUnitCount(type);
    }

    public int GetLockedCount()
    {
        int count = 0;
        switch(battleType){
        case BattleType.Attack:
            // Locked count is the total shop entries for the type minus the owned count: 5 entries
            // with 2 owned gives 3. Other battle types start at 0.
            count = ResBinData.Instance.GetBattleUnitShopsByType(type).Count;
            break;
        case BattleType.Defense:
            count = ResBinData.Instance.GetShopItemTypeByItemId(type).Count;
            break;
        }
        return count - GetUnlockCount();
    }

    public int GetDefenceUnlockMoney()
    {
        // Gives the defense shop price when it is in gold, otherwise 0.
        shopSencondCategory config = ResBinData.Instance.GetShopSencondCategory(type, defenseConfig.itemTypeId);
        if (config.currency.ToUpper() == "GOLD")
        {
            return config.price;
        }
        return 0;
    }
}
