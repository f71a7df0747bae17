/*
 * Reads and writes settings and per-player saved values through Unity's PlayerPrefs, one static
 * property per key. Login data, resource version and the Debug entries use fixed global keys. Most
 * other properties pass their name through UserKey, which puts the current player ID in front, so
 * each account on a device keeps its own values. Because UserKey reads DataCenter.Instance.player,
 * those properties work only once that player object exists, and switching player changes which
 * stored values they reach. Two list-style properties spread a list across numbered keys and
 * always read back four slots.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GamePref
{
    public static string Account
    {
        get
        {
            // An empty string is returned when the key has never been written.
            return PlayerPrefs.GetString("account", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("account", value);
        }
    }

    public static string Password
    {
        get
        {
            return PlayerPrefs.GetString("password", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("password", value);
        }
    }

    public static string ActivateCode
    {
        get
        {
            // No default is passed, so Unity returns an empty string for a missing key, as with
            // Account and Password.
            return PlayerPrefs.GetString("activateCode");
        }
        set
        {
            PlayerPrefs.SetString("activateCode", value);
        }
    }

    public static int ResVersion
    {
        get
        {
            // Returns -1 when no resource version has been stored yet, which keeps that case apart
            // from a stored version 0.
            return PlayerPrefs.GetInt("ResVersion", -1);
        }
        set
        {
            PlayerPrefs.SetInt("ResVersion", value);
        }
    }

    public static string QaUrl
    {
        get
        {
            // Scoped to the current player through UserKey, unlike the global login keys above.
            return PlayerPrefs.GetString(UserKey("QaUrl"), string.Empty);
        }

        set
        {
            PlayerPrefs.SetString(UserKey("QaUrl"), value);
        }
    }
	//**************每日任务 新开界面逻辑******************//
	
	public static string[] PreDailyTaskList
	{
		get
		{
            // Reading always covers four slots, and each missing slot comes back as the string
            // "0". For player 12 the keys read are 12PreDailyTaskList0 through
            // 12PreDailyTaskList3.
            string[] strarray = new string[4];
            for (int i = 0; i < 4; i++)
            {
               strarray[i] =  PlayerPrefs.GetString(UserKey("PreDailyTaskList") + i, "0");
            }
            return strarray;
		}
		set
		{
            // Writes only as many slots as the array holds. Writing two entries leaves slots 2 and
            // 3 at their earlier values, and entries past index 3 are stored but the getter never
            // reads them.
            for (int i = 0; i < value.Length; i++)
            {
                PlayerPrefs.SetString(UserKey("PreDailyTaskList") + i, value[i]);
            }
		}
	}
	//**************每日任务 新开界面逻辑******************//
    public static string TaskUpdateDataTime
    {
        get
        {
            // When nothing is stored, the getter returns a fixed default time string instead of an
            // empty one.
            return PlayerPrefs.GetString(UserKey("TaskUpdateDataTime"), "1/1/2016 AM 12:00:00");
        }
        set
        {
            PlayerPrefs.SetString(UserKey("TaskUpdateDataTime"), value);
        }
    }

    /// <summary>
    /// Joins player ID and key with no separator, so player 12 and "QaUrl" give "12QaUrl". Reading
    /// playerID throws if the player object is null, so every per-player property must run after
    /// the player is loaded.
    /// </summary>
    public static string UserKey(string key)
    {
        return string.Format("{0}{1}", DataCenter.Instance.player.playerID, key);
    }

    public static int SaveRankInfo
    {
        get
        {
            // Builds by hand the same key shape as UserKey("Rank"), and GetInt returns 0 when the
            // key is unset. The three properties below follow the same pattern.
            return PlayerPrefs.GetInt(DataCenter.Instance.player.playerID.ToString() + "Rank");
        }
        set
        {
            PlayerPrefs.SetInt(DataCenter.Instance.player.playerID.ToString() + "Rank", value);
        }
    }
    public static int SavePVPRankInfo
    {
        get
        {
            return PlayerPrefs.GetInt(DataCenter.Instance.player.playerID.ToString() + "PVPRank");
        }
        set
        {
            PlayerPrefs.SetInt(DataCenter.Instance.player.playerID.ToString() + "PVPRank", value);
        }
    }
    public static int SavePVPStarInfo
    {
        get
        {
            return PlayerPrefs.GetInt(DataCenter.Instance.player.playerID.ToString() + "PVPStar");
        }
        set
        {
            PlayerPrefs.SetInt(DataCenter.Instance.player.playerID.ToString() + "PVPStar", value);
        }
    }
    public static int SaveStarInfo
    {
        get
        {
            return PlayerPrefs.GetInt(DataCenter.Instance.player.playerID.ToString() + "Star");
        }
        set
        {
            PlayerPrefs.SetInt(DataCenter.Instance.player.playerID.ToString() + "Star", value);
        }
    }

    public static string CurrentTechUpgradingList
    {
        get
        {
            // Held as one string, and the callers that store and read it decide its format.
            return PlayerPrefs.GetString(UserKey("CurrentTechUpgradingList"), string.Empty);
        }

        set
        {
            PlayerPrefs.SetString(UserKey("CurrentTechUpgradingList"), value);
        }
    }

    public static string CurrentBuildUpgradingList
    {
        get
        {
            return PlayerPrefs.GetString(UserKey("CurrentBuildUpgradingList"), string.Empty);
        }

        set
        {
            PlayerPrefs.SetString(UserKey("CurrentBuildUpgradingList"), value);
        }
    }

    #region 退出游戏保存的数据
    /// <summary>
    /// This value and the LAST_ values below are per-player ints that read as 0 when the player has
    /// no saved entry.
    /// </summary>
    public static int UNLOCKED_TERRITORY
    {
        get
        {
            return PlayerPrefs.GetInt(UserKey("UNLOCKED_TERRITORY"), 0);
        }
        set
        {
            PlayerPrefs.SetInt(UserKey("UNLOCKED_TERRITORY"), value);
        }
    }

    public static int LAST_XP_NUM
    {
        get
        {
            return PlayerPrefs.GetInt(UserKey("LAST_XP_NUM"), 0);
        }
        set
        {
            PlayerPrefs.SetInt(UserKey("LAST_XP_NUM"), value);
        }
    }

    public static int LAST_GOLD_NUM
    {
        get
        {
            return PlayerPrefs.GetInt(UserKey("LAST_GOLD_NUM"), 0);
        }
        set
        {
            PlayerPrefs.SetInt(UserKey("LAST_GOLD_NUM"), value);
        }
    }

    public static int LAST_STONE_NUM
    {
        get
        {
            return PlayerPrefs.GetInt(UserKey("LAST_STONE_NUM"), 0);
        }
        set
        {
            PlayerPrefs.SetInt(UserKey("LAST_STONE_NUM"), value);
        }
    }

    public static int LAST_STEEL_NUM
    {
        get
        {
            return PlayerPrefs.GetInt(UserKey("LAST_STEEL_NUM"), 0);
        }
        set
        {
            PlayerPrefs.SetInt(UserKey("LAST_STEEL_NUM"), value);
        }
    }

    public static int LAST_DIAMOND_NUM
    {
        get
        {
            return PlayerPrefs.GetInt(UserKey("LAST_DIAMOND_NUM"), 0);
        }
        set
        {
            PlayerPrefs.SetInt(UserKey("LAST_DIAMOND_NUM"), value);
        }
    }

    #endregion




    public static string DebugServerName
    {
        get
        {
            // The Debug entries below use global keys shared by every account on the device, and
            // each reads as empty when unset.
            return PlayerPrefs.GetString("DebugServerName", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("DebugServerName", value);
        }
    }

    public static string DebugSkipTuto
    {
        get
        {
            return PlayerPrefs.GetString("DebugSkipTuto", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("DebugSkipTuto", value);
        }
    }
    public static string pvpguidetest
    {
        get
        {
            return PlayerPrefs.GetString("pvpguidetest", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("pvpguidetest", value);
        }
    }
    public static string DebugPrintPvpLog {
      get {
          return PlayerPrefs.GetString("DebugPrintPvpLog", string.Empty);
      }
      set {
          PlayerPrefs.SetString("DebugPrintPvpLog", value);
      }
    }
    public static string DebugPrintSummon {
      get {
          return PlayerPrefs.GetString("DebugPrintSummon", string.Empty);
      }
      set {
          PlayerPrefs.SetString("DebugPrintSummon", value);
      }
    }
    public static string DebugUseUDP {
      get {
          return PlayerPrefs.GetString("DebugUseUDP", string.Empty);
      }
      set {
          PlayerPrefs.SetString("DebugUseUDP", value);
      }
    }
    public static string DebugLogUI {
      get {
          return PlayerPrefs.GetString("DebugLogUI", string.Empty);
      }
      set {
          PlayerPrefs.SetString("DebugLogUI", value);
      }
    }
    public static string DebugLogFilter {
      get {
          return PlayerPrefs.GetString("DebugLogFilter", string.Empty);
      }
      set {
          PlayerPrefs.SetString("DebugLogFilter", value);
      }
    }

    public static string DebugHpPro
    {
        get
        {
            return PlayerPrefs.GetString("DebugHpPro", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("DebugHpPro", value);
        }
    }

    public static string BattleSceneCameraConfig
    {
        get
        {
            // Per-player; an empty string means no camera setup has been saved.
            return PlayerPrefs.GetString(UserKey("BattleSceneCameraConfig"), string.Empty);
        }
        set
        {
            PlayerPrefs.SetString(UserKey("BattleSceneCameraConfig"), value);
        }
    }

	//新新开界面 避免重复跑流程
    public static List<int> PreSaveSolderIdList
    {
        get
        {
            // Reads four numbered slots and drops any that hold 0, so stored 5, 0, 7, 0 comes back
            // as [5, 7] with shifted indexes. This means 0 cannot be kept as an ID.
            List<int> tList = new List<int>();
            for (int j = 0; j < 4; j++)
            {
                int solderId = PlayerPrefs.GetInt(UserKey("PreSaveSolder" + j), 0);
                if (solderId != 0)
                {
                    tList.Add(solderId);
                }
            }
            return tList;
        }
        set
        {
            // Writes value.Count slots starting at index 0, and slots beyond the list keep older
            // IDs. Saving [5] over a stored [5, 7] still reads back as [5, 7].
            for (int i = 0; i < value.Count; i++)
            {
                PlayerPrefs.SetInt(UserKey("PreSaveSolder" + i), value[i]);
            }
        }
    }
}
