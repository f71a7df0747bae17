/*
 * Wraps one PvP skill's config rows together with the player's ownership and level of it, and
 * answers whether the player can unlock or upgrade it now. The constructor pulls the skill's level
 * list, shop entry and unlock row from ResBinData. It then calls SetData, which loads the current
 * level row and sets instituteType; RankLevel, StarLevel, IsCanUnlockRank, IsUnlockRes and
 * GetLockedCount all switch on that value. DoUnlock and DoUpgrade send requests to
 * BussicnessServer, and on success their callbacks update Possession or the level and broadcast
 * Messenger events. The affordability checks compare DataCenter's item counts with the cost
 * strings and prices from config.
 */
using System;
using UnityEngine;
using Framework;
using Network;
using cs;
using dataconfig;

public class SkillTypeData : IComparable<SkillTypeData>
{
    /// <summary>
    /// Skill id taken from PvpSkillInfo.id; it is the key for every ResBinData lookup and every
    /// server request made here.
    /// </summary>
    public int type;
    public int level;
    public bool Possession;
    public InstituteType instituteType;
    /// <summary>
    /// Number of level rows configured for this skill; isMaxLevel is true only when level equals
    /// this count.
    /// </summary>
    public int maxLevel;

    public PvpSkillData skillUnit;
    public PvpSkillInfo pvpSkillInfo;
    public shopPvp pvpSkillShop;
    public PvpSkillUnlock pvpSkillUnlock;//解锁需要的等级



    /// <summary>
    /// Possession defaults to true, and the manager passes false for skills the server has not
    /// reported. info.level is read at once, so a null info throws NullReferenceException.
    /// </summary>
    public SkillTypeData(PvpSkillInfo unit, PvpSkillData info, bool possession = true)
    {
        type = unit.id;
        maxLevel = ResBinData.Instance.GetPvpSkillDataListById(type).Count;
        pvpSkillInfo = unit;
        Possession = possession;
        pvpSkillShop = ResBinData.Instance.GetShopPvp(type);
        pvpSkillUnlock = ResBinData.Instance.GetPvpSkillUnlockByIdLv(type);
        // SetData runs last because it looks rows up by type and logs ToString, so type and the
        // config fields must already be set.
        SetData(info.level);
    }


    public string skillIcon
    {
        get
        {
            return pvpSkillInfo.skillIcon1;
        }
    }

    public string description
    {
        get
        {
            return pvpSkillInfo.description;
        }
    }
    /// <summary>
    /// rank is read as "R-S", so "3-2" gives RankLevel 3 and StarLevel 2. Both properties return 0
    /// for an empty rank and for any instituteType other than Skill.
    /// </summary>
    public int RankLevel
    {
        get
        {
            switch (instituteType)
            {
                case InstituteType.Skill:
                    
                        string[] rankParts = pvpSkillUnlock.rank.Split('-');
                        if (string.IsNullOrEmpty(pvpSkillUnlock.rank))
                            return 0;
                        return int.Parse(rankParts[0]);
                    
                default: break;
            }
            return 0;
        }
    }
    public int StarLevel
    {
        get
        {
            switch (instituteType)
            {
                case InstituteType.Skill:
                    
                        string[] rankParts = pvpSkillUnlock.rank.Split('-');
                        if (string.IsNullOrEmpty(pvpSkillUnlock.rank))
                            return 0;
                        // A rank without a '-' has no second part, and indexing rankParts[1] then
                        // throws IndexOutOfRangeException.
                        return int.Parse(rankParts[1]);
                    
                default: break;
            }
            return 0;
        }
    }

    public string name
    {
        get
        {
            string ret = pvpSkillInfo.name;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return pvpSkillInfo.name;
        }
    }

    public bool isMaxLevel
    {
        get { return level == maxLevel; }
    }
	

	/// <summary>
	/// Level 0 (not owned) still loads the level-1 row so skillUnit has data to show. instituteType
	/// becomes Skill only when that row exists; otherwise it keeps its previous value and an error
	/// is logged.
	/// </summary>
	public void SetData(int SkillLevel)
	{
		this.level = SkillLevel;
		this.skillUnit = ResBinData.Instance.GetPvpSkillDataByIdLv(this.type, (this.level != 0) ? this.level : 1);
		if (this.skillUnit != null)
		{
			this.instituteType = InstituteType.Skill;
			Logger.Log(this.ToString());
		}
		else
		{
			Logger.LogError("Can not find unit:" + this.ToString());
		}
	}
    /// <summary>
    /// consumeType picks which of the shop entry's two currency fields goes into the request. HO
    /// sends currency, DIAMOND sends currency2, and any other value leaves Currency unset.
    /// </summary>
    public void DoUnlock(EnmCurrencyType consumeType)
    {
        CSShoppvpBuyReq req = new CSShoppvpBuyReq();
        req.GoodsId = pvpSkillShop.goodsId;
        if (consumeType == EnmCurrencyType.HO)
            req.Currency = this.pvpSkillShop.currency;
        else if (consumeType == EnmCurrencyType.DIAMOND)
            req.Currency = this.pvpSkillShop.currency2;
        BussicnessServer sock = Framework.GameKernel.Get<BussicnessServer>();
        // The callback runs when the server answers. On a non-success status nothing changes and
        // no event is sent. On success the unlock event is broadcast twice, once plain and once
        // with the skill id, so listeners of either signature hear it.
        sock.SendMsg((uint)cs.EnmCmdID.CS_SHOPPVP_BUY_REQ, req, (uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                CSShoppvpBuyRes rsp = PackCodec.Deserialize<CSShoppvpBuyRes>(RecvMsg);
                Possession = true;
                Messenger.Broadcast(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UNLOCKED);
                Messenger.Broadcast(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UNLOCKED, this.type);
            }
        });
    }
    /// <summary>
    /// flag is passed to the server unchanged. On success the level from the response goes through
    /// SetData, so skillUnit matches the new level before the upgrade events fire.
    /// </summary>
    public void DoUpgrade(int flag)
    {
        CSUpgradePVPSkillReq req = new CSUpgradePVPSkillReq();
        req.Id = this.type;
        req.Flag = flag;
        BussicnessServer sock = Framework.GameKernel.Get<BussicnessServer>();
        sock.SendMsg((uint)cs.EnmCmdID.CS_UPGRADE_PVP_SKILL_REQ, req, (uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                CSUpgradePVPSkillRes rsp = PackCodec.Deserialize<CSUpgradePVPSkillRes>(RecvMsg);
               this.SetData(rsp.Skill.Level);
                Messenger.Broadcast(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UPGRADED, this.type);
                Messenger.Broadcast(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UPGRADED);
            }
        });
    }
    /// <summary>
    /// Orders skills by id, for example when a List of them is sorted.
    /// </summary>
    public int CompareTo(SkillTypeData other)
    {
        return this.type.CompareTo(other.type);
    }
    /// <summary>
    /// Each upgradeMode entry splits on '_' into fields. The second field is a currency code (1
    /// diamond, 2 gold, 3 steel, 4 stone, 5 honor) and the third is the amount. For example, fields
    /// [a, "2", "500"] set the gold flag true when Gold is at least 500. An amount of zero or less
    /// always passes, and other codes are ignored.
    /// </summary>
    public bool IsUpgradeRes()
    {
        
        ItemData itemData = DataCenter.Instance.itemData;
        // Every flag starts true, so a currency that a mode does not list counts as affordable. If
        // a code appears more than once in a mode, the last entry decides.
        bool res = true;
        bool res1 = true;
        bool res2 = true;
        bool res3 = true;
        bool res4 = true;
        bool res5 = true;
        bool res6 = true;
        bool res7 = true;
        bool res8 = true;
        bool res9 = true;
        if (skillUnit.upgradeMode1.Count != 0)
        {
            for (int i = 0; i < skillUnit.upgradeMode1.Count; i++)
            {
                string[] Currency;
                Currency = skillUnit.upgradeMode1[i].Split('_');
                if (Currency.Length != 0)
                {
                    if (Currency[1] == "1")
                        res3 = (itemData.Diamond >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                    else if (Currency[1] == "2")
                        res = (itemData.Gold >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                    else if (Currency[1] == "3")
                        res2 = (itemData.Steel >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                    else if (Currency[1] == "4")
                        res1 = (itemData.Stone >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                    else if (Currency[1] == "5")
                        res4 = (itemData.Honor >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                }
            }
        }
        if (skillUnit.upgradeMode2.Count != 0)
        {
            for (int i = 0; i < skillUnit.upgradeMode2.Count; i++)
            {
                string[] Currency;
                Currency = skillUnit.upgradeMode2[i].Split('_');
                if (Currency.Length != 0)
                {
                    if (Currency[1] == "1")
                        res8 = (itemData.Diamond >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                    else if (Currency[1] == "2")
                        res5 = (itemData.Gold >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                    else if (Currency[1] == "3")
                        res7 = (itemData.Steel >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                    else if (Currency[1] == "4")
                        res6 = (itemData.Stone >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                    else if (Currency[1] == "5")
                        res9 = (itemData.Honor >= int.Parse(Currency[2])) || int.Parse(Currency[2]) <= 0;
                }
            }
        }
        // Mode 1 wins when all five of its checks pass, and it passes trivially when upgradeMode1
        // is empty. Mode 2 is tried only if it has entries, and then all five of its checks must
        // pass.
        if (res == true && res1 != false && res2 != false && res3 != false && res4 != false)
        {
            return true;
        }
        else if (skillUnit.upgradeMode2.Count != 0 && res5 != false && res6 != false && res7 != false && res8 != false)
        {
            return res9;
        }
        else
        {
            return false;
        }

    }
    //职阶解锁条件
    public bool IsCanUnlockRank()
    {
        // A higher PVP rank always qualifies, and an equal rank needs at least as many stars. For
        // example, a player at 3-1 fails against 3-2, while a player at 4-0 passes.
        switch (this.instituteType)
        {
            case InstituteType.Skill:
                if (DataCenter.Instance.player.PVPRank > this.RankLevel)
                {
                    return true;
                }
                if (DataCenter.Instance.player.PVPRank == this.RankLevel && DataCenter.Instance.player.PVPStar >= this.StarLevel)
                {
                    return true;
                }
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// The shop entry's two price slots are checked independently: currency "HO" is compared with
    /// Honor and "HD" with Diamond. The skill is affordable if either slot passes. A negative price
    /// or any other currency string fails that slot, and any instituteType other than Skill returns
    /// false.
    /// </summary>
    public bool IsUnlockRes()
    {
         
        ItemData itemData = DataCenter.Instance.itemData;
        bool res = false;
        bool res1 = false;
        switch (this.instituteType)
        {
            case InstituteType.Skill:
			
                if (this.pvpSkillShop.currency.Length != 0)
                {
                    if (this.pvpSkillShop.currency == "HO" && this.pvpSkillShop.price >= 0 && itemData.Honor >= this.pvpSkillShop.price)
                    {
                        res = true;
                    }
                    if (this.pvpSkillShop.currency == "HD" && this.pvpSkillShop.price >= 0 && itemData.Diamond >= this.pvpSkillShop.price)
                    {
                        res = true;
                    }
                }
                if (this.pvpSkillShop.currency2.Length != 0)
                {
                    if (this.pvpSkillShop.currency2 == "HO" && this.pvpSkillShop.price2 >= 0 && itemData.Honor >= this.pvpSkillShop.price2)
                    {
                        res1 = true;
                    }
                    if (this.pvpSkillShop.currency2 == "HD" && this.pvpSkillShop.price2 >= 0 && itemData.Diamond >= this.pvpSkillShop.price2)
                    {
                        res1 = true;
                    }
                }
			
                break;
            default:
                break;
        }
		
        return res || res1;
    }

    /// <summary>
    /// Only Skill maps to building id 14. Any other type logs an error and returns null.
    /// </summary>
    public BuildConfig GetBuildingUpgrade()
    {
        switch (this.instituteType)
        {
            case InstituteType.Skill:
			
                return this.GetBuilding(14);
            default:
			
                Logger.LogError("battleType config error:" + this.ToString());
                
                break;
        }
		
        return null;
    }

    /// <summary>
    /// Looks up the building's type in config and the player's current level of that building in
    /// DataCenter, then returns the config row for that type and level.
    /// </summary>
    public BuildConfig GetBuilding(int id = 1)
    {
        Building building = ResBinData.Instance.GetBuildingById(id);
        int buildLevel = DataCenter.Instance.GetBuilding(id);
        return ResBinData.Instance.GetBuildConfig(building.type, buildLevel);
    }

    public int GetUnlockCount()
    {
        return DataCenter.Instance.GetUnitCount(this.type);
    }

    /// <summary>
    /// Configured entries for this id minus the count the player has; for example, 5 configured and
    /// 2 owned gives 3. For a type other than Skill the total is 0, so the result is minus the
    /// unlocked count.
    /// </summary>
    public int GetLockedCount()
    {
        int count = 0;
        switch (this.instituteType)
        {
            case InstituteType.Skill:
                count = ResBinData.Instance.GetPvpSkillInfoListById(this.type).Count;
                break;
            default:
                break;
        }
        return count - this.GetUnlockCount();
    }
}
