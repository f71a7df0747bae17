/*
 * Holds the local player's data and keeps it up to date from server pushes. Initialize publishes
 * the object through the static Instance property and subscribes to the network modify message.
 * From each push, OnNetworkBaseInfoChanged applies the base info, the item list, the unit list and
 * the status list. SetBaseInfo copies only fields flagged as specified, so a partial update leaves
 * the other values alone. GameBusinessData is a small string key/value store that returns "0" for
 * missing keys.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Framework;
using cs;
using Network;
using System.Text;
using BaseInfoType = cs.BaseInfoType;



/// <summary>
/// 玩家数据中心
/// </summary>
public class DataCenter : IInitializeable
{
    /// <summary>
    /// Null before Initialize and again after UnInitialize.
    /// </summary>
    public static DataCenter Instance { get { return s_instance; } }

    private const string LOG_TAG = "DataCenter";

    //快速访问数据接口
    public VersionInfo version = new VersionInfo();
    public PlayerInfo player = new PlayerInfo();
    public AccountInfo account = new AccountInfo();
    public GameBusinessData businessData = new GameBusinessData();
    public ItemData itemData = new ItemData();


    /// <summary>
    /// Stays null until a push carries at least one unit; GetUnitCount checks for that.
    /// </summary>
    public List<PlayerUnit> unitData;
    /// <summary>
    /// Building ID to level, filled through SetBuilding.
    /// </summary>
    private Dictionary<int, int> buildings = new Dictionary<int, int>();

    //设防数据
    public List<PlayerUnit> DefenseData = new List<PlayerUnit>();

    public void Initialize()
    {
        s_instance = this;
        Messenger.AddListener<cs.CSPKGBody_S2C_Common>("MSG_DATACENTER_NETWORK_MODIFY", OnNetworkBaseInfoChanged);
    }

    public void UnInitialize()
    {
        Messenger.RemoveListener<cs.CSPKGBody_S2C_Common>("MSG_DATACENTER_NETWORK_MODIFY", OnNetworkBaseInfoChanged);
        s_instance = null;
    }

    /// <summary>
    /// Returns false for null info. Otherwise the result depends on logBuilder's length, and the
    /// player ID and alliance fields append nothing to it.
    /// </summary>
    public bool SetBaseInfo(BaseInfoType info)
    {
        if (info == null)
        {
            return false;
        }

        StringBuilder logBuilder = Utility.GetLogBuilder();
        // Unlike the other fields, the player ID is copied without a Specified check.
        player.playerID = info.PlayerID;
        if (info.AllianceSignetSpecified)
        {
            player.SingalIndex = info.AllianceSignet;
        }
        if (info.AllianceIdSpecified)
        {
            player.LegionID = info.AllianceId;
        }
        if (info.AllianceMemTypeSpecified)
        {
            player.LegionPosition = info.AllianceMemType;
        }
        if (info.NameSpecified)
        {
            player.playerName = info.Name;       
            logBuilder.Append("|name=").Append(player.playerName);
        }

        if (info.PlayerEloSpecified)
        {
            player.Elo = info.PlayerElo;
            logBuilder.Append("|Elo=").Append(player.Elo);
        }
        if (info.PlayerColorSpecified)
        {
            player.colorIndex = info.PlayerColor;
            logBuilder.Append("|colorIndex=").Append(player.colorIndex);
        }
        if (info.PlayerMoneySpecified)
        {
            itemData.Gold = info.PlayerMoney;
            logBuilder.Append("|Gold=").Append(itemData.Gold);
        }
        if (info.PlayerStoneSpecified)
        {
            itemData.Stone = info.PlayerStone;
            logBuilder.Append("|Stone=").Append(itemData.Stone);
        }
        if (info.PlayerSteelSpecified)
        {
            itemData.Steel = info.PlayerSteel;
            logBuilder.Append("|Steel=").Append(itemData.Steel);
        }
        if (info.PlayerHardCurrencySpecified)
        {
            itemData.Diamond = info.PlayerHardCurrency;
            logBuilder.Append("|Diamond=").Append(itemData.Diamond);
        }
        if (info.PlayerHoSpecified)
        {
            itemData.Honor = info.PlayerHo;
            logBuilder.Append("|Honor=").Append(itemData.Honor);
        }
        if (info.PlayerPowerSpecified)
        {
            // The whole part becomes Power and the fraction becomes PowerReduceTime. For example,
            // 12.4 gives Power 12 and PowerReduceTime about 0.4.
            float power = info.PlayerPower;
            player.Power = (int)info.PlayerPower;
            player.PowerReduceTime = power % 1f;
            logBuilder.Append("|Power=").Append(player.Power);
        }
        if (info.PlayerXpSpecified)
       {
            player.Xp = info.PlayerXp;
            logBuilder.Append("|Xp=").Append(player.Xp);
        }
        if (info.PlayerLevelSpecified)
		{
			player.level = info.PlayerLevel;
			logBuilder.Append("|level=").Append(player.level);
		}

        if (info.UnlockedTerritoryMaxIDSpecified)
        {
            // The unlocked territory ID is forwarded to TerritoriesMgr instead of being stored
            // here.
            GameKernel.Get<TerritoriesMgr>().UpdateInfo(info.UnlockedTerritoryMaxID);
            logBuilder.Append("|UnlockedTerritoryMaxID=").Append(info.UnlockedTerritoryMaxID);
        }
        if (info.RankSectionSpecified)
        {
			player.Rank = info.RankSection;
			logBuilder.Append("|Rank=").Append(player.Rank);
		}
        if (info.RankSubsectionSpecified)
       {
			player.Star = info.RankSubsection;
			logBuilder.Append("|Star=").Append(player.Star);
		}
        if (info.VipIDSpecified)
        {
			player.vipId = info.VipID;
			logBuilder.Append("|vipId=").Append(player.vipId);
		}
        if (info.VipTimeSpecified)
        {
			player.vipTime = info.VipTime;
			logBuilder.Append("|vipTime=").Append(player.vipTime);
		}

        if (logBuilder.Length > 0)
        {
            // The prefix is inserted only after something was logged.
            logBuilder.Insert(0, "SetBaseInfo:");
            Logger.Log(logBuilder.ToString(), LogLevel.Debug, LOG_TAG);

            return true;
        }

		return false;
    }

    private void OnNetworkBaseInfoChanged(CSPKGBody_S2C_Common commonData)
    {
        bool changed = SetBaseInfo(commonData.baseInfo);
        // The call comes first in the || so it runs even when changed is already true; reversing
        // the operands would skip item updates.
        changed = (itemData.Set(commonData.itemList)) || changed;

        // Only a non-empty unit list replaces unitData; an empty list keeps the previous units and
        // defence data.
        bool unitChanged = commonData.unitList.Count > 0;
        changed = unitChanged || changed;
        if (unitChanged)
        {
            unitData = commonData.unitList;

            // Defence data is rebuilt from scratch: units with a defence config are kept and
            // mapped to that config's itemTypeId, and the rest are dropped.
            DefenseData.Clear();
            for (int i = 0; i < unitData.Count; i++)
            {
                var item = ResBinData.Instance.GetDefenceItemsArray(unitData[i].Type);
                if (item != null)
                {
                    PlayerUnit unitInfo = new PlayerUnit();
                    unitInfo.Type = item.itemTypeId;
                    unitInfo.Num = unitData[i].Num;
                    DefenseData.Add(unitInfo);
                }
            }

            Messenger.Broadcast<List<PlayerUnit>>("MSG_DEFENCE_NEW", DefenseData);
        }

        if (commonData.statusList != null)
        {
            for (int i = 0; i < commonData.statusList.Count; i++)
            {
                var status = (EnmStatusType)commonData.statusList[i];
                // Each status is broadcast on its own, in list order.
                Messenger.BroadcastAsync<EnmStatusType>("MSG_DATACENTER_GAMESTATUS_CHANGED", status);
                Logger.Log("Status Changed: " + status, LogLevel.Debug, LOG_TAG);
            }
        }

        // changed is used only for this log line.
        if (changed)
        {
            Logger.Log("Network BaseInfo Changed", LogLevel.Debug, LOG_TAG);
        }
    }

    /// <summary>
    /// 建筑等级变化
    /// </summary>
    /// <param name="id">ID.</param>
    public void SetBuilding(int id, int level)
    {
        // Inserts or overwrites, so repeated calls keep the latest level.
        if (buildings.ContainsKey(id))
        {
            buildings[id] = level;
        }
        else
        {
            buildings.Add(id, level);
        }
    }

    /// <summary>
    /// 获取建筑等级
    /// </summary>
    /// <returns>建筑等级</returns>
    /// <param name="id">ID.</param>
    public int GetBuilding(int id)
    {
        int level = 0;
        // TryGetValue leaves 0 for unknown IDs.
        buildings.TryGetValue(id, out level);
        return level;
    }

    /// <summary>
    /// 获取某个type类型的单位数量
    /// </summary>
    /// <returns>数量</returns>
    /// <param name="type">类型</param>
    public int GetUnitCount(int type)
    {
        if (unitData != null)
        {
            for (int i = 0, imax = unitData.Count; i < imax; i++)
            {
                // Returns the first entry with a matching type, or 0 when none matches or no units
                // have arrived yet.
                if (unitData[i].Type == type)
                {
                    return unitData[i].Num;
                }
            }
        }

        return 0;
    }

    static DataCenter s_instance;   //单例
}


/// <summary>
/// 游戏逻辑运行时数据
/// </summary>
public class GameBusinessData
{
    /// <summary>
    /// Always reads -1, and the setter discards its value.
    /// </summary>
    public int TutorialStep { get { return -1; } set { } }
    
    public enum KEY_TYPE
    {
        IVNALIDE_KEY = 0,
        TUTORIAL_STEP = 1,
    };

    private Dictionary<KEY_TYPE, string> m_valueList = new Dictionary<KEY_TYPE, string>();

    /// <summary>
    /// Missing keys read as "0", so GetInt gives 0 for them.
    /// </summary>
    private string Get(KEY_TYPE nkey)
    {
        string result;
        if (m_valueList.TryGetValue(nkey, out result))
        {
            return result;
        }
        return "0";
    }

    private int GetInt(KEY_TYPE key)
    {
        // int.Parse throws if a stored value is not a valid integer.
        return int.Parse(Get(key));
    }
}
