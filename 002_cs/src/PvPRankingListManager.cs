/*
 * Turns one ranking reply into LoopScrollView rows for the tab named by CurRankType.
 * InitScrollview is called from the controller's reply callbacks. It first works out each player's
 * rank change against the controller's cached previous load, then replaces that cache with the new
 * list, starts the scroll view with initilize as the per-row callback, and sets the local player's
 * rank label. initilize fills each row's labels, medal, change arrow and type icon, and writes the
 * row's info back into the cache.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using cs;

public class PvPRankingListManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Each tab panel carries its own manager, so this holds whichever manager woke
    /// last.
    /// </summary>
    private static PvPRankingListManager _Instance;

    public static PvPRankingListManager Instance
    {
        get { return _Instance; }
        set { _Instance = value; }
    }

	public UIDraggablePanel mPanel;
    public LoopScrollView mScrollView;

    private int list_counter;

    private List<GameObject> item_list;

    /// <summary>
    /// Maps PlayerID to a RankChangeType stored as int. It is filled in InitScrollview before the
    /// cache is replaced and is never cleared, so entries stay until a newer load overwrites that
    /// player.
    /// </summary>
    private Dictionary<int, int> rank_change_index = new Dictionary<int, int>();

    /// <summary>
    /// Chooses which response type InitScrollview casts net_data to and which cache it uses. With a
    /// mismatched response, the as cast gives null.
    /// </summary>
    public PvPRankingController.ListType CurRankType = PvPRankingController.ListType.POINT_LIST;

    public UILabel					userRanklb;

    /// <summary>
    /// The order matches each row's RankChangeSps, which initilize indexes with these values.
    /// </summary>
    public enum RankChangeType
    {
        Down = 0,
        NoChange,
        Up,
    }

    void Awake()
    {
        _Instance = this;
    }
    
    void Start()
    {
        item_list = new List<GameObject>();
        list_counter = 5;
    }

    /// <summary>
    /// When isClearn is true, the existing item objects are destroyed before loading. When the
    /// count is 0, it records the count and returns without calling Init.
    /// </summary>
    public void InitScrollview(bool isClearn, System.Object net_data)
    {
        List<LoopItemData> listData = new List<LoopItemData>();
        int data_count = 0;

        //删除原有对象，加载新的
        int childCount = mScrollView.itemParent.transform.childCount;
        if (isClearn)
        {
            for (int i = 0; i < childCount; i++)
            {
                // DestroyImmediate removes the child at once, so index 0 holds the next remaining
                // child on each pass; childCount is read before the loop.
                GameObject.DestroyImmediate(mScrollView.itemParent.transform.GetChild(0).gameObject);
            }
        }

        switch ((int)CurRankType)
        {
            case 0:
                //加载点数
                CSPullPvPPointsListRes point_data = net_data as CSPullPvPPointsListRes;

                for (int i = 0; i < point_data.PvPPointsInfo.Count; i++)
                {
                    PvPPointsInfo tempData = point_data.PvPPointsInfo[i];
                    // Must run before the cache is cleared below, because the comparison reads the
                    // previous load. Example: cached rank 4 and new rank 2 gives Up.
                    rank_change_index[tempData.PlayerID] = (int)GetRankChangeTypeOfPlayer(tempData.PlayerID, tempData.Rank);
                    LoopItemDataPVPPointRank data = new LoopItemDataPVPPointRank(tempData);
                    listData.Add(data);
                }
                data_count = point_data.PvPPointsInfo.Count;
                PvPRankingController.Instance.point_data.Clear();
                // Assigning through the indexer means a duplicate PlayerID keeps its last entry
                // instead of throwing.
                point_data.PvPPointsInfo.ForEach(info => PvPRankingController.Instance.point_data[info.PlayerID] = info);
                break;

            case 1:
                //加载胜率
                CSPullWinPercentListRes percent_data = net_data as CSPullWinPercentListRes;

                for (int i = 0; i < percent_data.PvPWinPercentInfo.Count; i++)
                {
                    PvPWinPercentInfo tempData = percent_data.PvPWinPercentInfo[i];
                    rank_change_index[tempData.PlayerID] = (int)GetRankChangeTypeOfPlayer(tempData.PlayerID, tempData.Rank);
                    LoopItemDataPVPWinPercentRank data = new LoopItemDataPVPWinPercentRank(tempData);
                    listData.Add(data);
                }
                data_count = percent_data.PvPWinPercentInfo.Count;
                PvPRankingController.Instance.winpercent_data.Clear();
                percent_data.PvPWinPercentInfo.ForEach(info => PvPRankingController.Instance.winpercent_data[info.PlayerID] = info);
                break;

            case 2:
                //加载连胜
                CSPullWinStreakListRes streak_data = net_data as CSPullWinStreakListRes;

                for (int i = 0; i < streak_data.PvPWinStreakInfo.Count; i++)
                {
                    PvPWinStreakInfo tempData = streak_data.PvPWinStreakInfo[i];
                    rank_change_index[tempData.PlayerID] = (int)GetRankChangeTypeOfPlayer(tempData.PlayerID, tempData.Rank);
                    LoopItemDataPVPWinStreakRank data = new LoopItemDataPVPWinStreakRank(tempData);
                    listData.Add(data);
                }
                data_count = streak_data.PvPWinStreakInfo.Count;
                PvPRankingController.Instance.winstreak_data.Clear();
                streak_data.PvPWinStreakInfo.ForEach(info => PvPRankingController.Instance.winstreak_data[info.PlayerID] = info);
                break;
        }



        // Replaces the count the reply callback stored with the number of rows actually loaded.
        PvPRankingController.Instance.data_count_list[(int)CurRankType] = data_count;

        if (data_count == 0)
        {
            return;
        }

        if (mScrollView.InitFlag)
        {
            mScrollView.InitOnClick();
        }

        // The controller's caches now hold this load alone (the changes above were taken against the
        // previous load); the self-rank lookup below reads them.
        mScrollView.Init(listData, initilize, null);

        int playerID = DataCenter.Instance.player.playerID;

        // Reads the refilled cache. A listed player gets the formatted own-rank text; anyone else
        // gets the tab's in-rank condition text.
        switch ((int)CurRankType)
        {
            case 0:
                if (PvPRankingController.Instance.point_data != null && PvPRankingController.Instance.point_data.ContainsKey(playerID))
                {
                    userRanklb.text = string.Format(GameTools.GetText("pvpRankSelfRank"), PvPRankingController.Instance.point_data[playerID].Rank);
                }
                else
                {
                    userRanklb.text = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("pointInRankDesc"));
                }
                break;
            case 1:
                if (PvPRankingController.Instance.winpercent_data != null && PvPRankingController.Instance.winpercent_data.ContainsKey(playerID))
                {
                    userRanklb.text = string.Format(GameTools.GetText("pvpRankSelfRank"), PvPRankingController.Instance.winpercent_data[playerID].Rank);
                }
                else
                {
                    userRanklb.text = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("winPercentInRankDesc"));
                }
                break;
            case 2:
                if (PvPRankingController.Instance.winstreak_data != null && PvPRankingController.Instance.winstreak_data.ContainsKey(playerID))
                {
                    userRanklb.text = string.Format(GameTools.GetText("pvpRankSelfRank"), PvPRankingController.Instance.winstreak_data[playerID].Rank);
                }
                else
                {
                    userRanklb.text = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("winStreakInRankDesc"));
                }
                break;
        }
    }

	#region scrollview里每一项显示的是什么数据
    /// <summary>
    /// Per-row callback from the scroll view. If rank_change_index lacks the player, it compares
    /// against the cache, which by then holds this load, so a player found there with the same rank
    /// gives NoChange.
    /// </summary>
    private void initilize(LoopItemObject item, LoopItemData data)
    {
        PVPRankItem pvpItem = item as PVPRankItem;

        pvpItem.ShowAnimation();

        int myId = DataCenter.Instance.player.playerID;
		int playerid;
		int ranknum;
		int colorIndex;
		int changeIndex;
        string playerName = string.Empty;


        switch ((int)CurRankType)
        {
            case 0:
                pvpItem.playerID = (data as LoopItemDataPVPPointRank).Id;
                PvPPointsInfo mylist_point = (data as LoopItemDataPVPPointRank).MyRanklist;

                pvpItem.EloNum.text = string.Empty + mylist_point.Points;

                playerid	= mylist_point.PlayerID;
                playerName	= mylist_point.Name;
                ranknum		= mylist_point.Rank;
                colorIndex	= mylist_point.Color;
				// The change is computed when the load arrives, before this load replaces the cache,
				// so it compares against the previous load's rank for this player.
				changeIndex = rank_change_index.ContainsKey(playerid) ? rank_change_index[playerid] : (int)GetRankChangeTypeOfPlayer(playerid, ranknum);

                // Writes the row's info into the cache and adds the player if absent, so later
                // lookups match what is displayed.
                if (PvPRankingController.Instance.point_data.ContainsKey(playerid))
                {
                    PvPRankingController.Instance.point_data[playerid] = mylist_point;
                }
                else
                {
                    PvPRankingController.Instance.point_data.Add(playerid, mylist_point);
                }
                break;

            case 1:
                pvpItem.playerID = (data as LoopItemDataPVPWinPercentRank).Id;
                PvPWinPercentInfo mylist_percent = (data as LoopItemDataPVPWinPercentRank).MyRanklist;
                
                float my_percent = mylist_percent.WinPercent;
                string my_percent_string = String.Empty;

                my_percent = my_percent - (int)my_percent * 100 % 1 / 100f;
                my_percent_string = my_percent + "%";

                pvpItem.EloNum.text = my_percent_string;

                playerid	= mylist_percent.PlayerID;
                playerName	= mylist_percent.Name;
                ranknum		= mylist_percent.Rank; 
                colorIndex	= mylist_percent.Color;
				changeIndex = rank_change_index.ContainsKey(playerid) ? rank_change_index[playerid] : (int)GetRankChangeTypeOfPlayer(playerid, ranknum);

                if (PvPRankingController.Instance.winpercent_data.ContainsKey(playerid))
                {
                    PvPRankingController.Instance.winpercent_data[playerid] = mylist_percent;
                }
                else
                {
                    PvPRankingController.Instance.winpercent_data.Add(playerid, mylist_percent);
                }
                break;

            default:
                pvpItem.playerID = (data as LoopItemDataPVPWinStreakRank).Id;
                PvPWinStreakInfo mylist_streak = (data as LoopItemDataPVPWinStreakRank).MyRanklist;

                pvpItem.EloNum.text = string.Empty + mylist_streak.WinStreak;

                playerid	= mylist_streak.PlayerID;
                playerName	= mylist_streak.Name;
                ranknum		= mylist_streak.Rank;
                colorIndex	= mylist_streak.Color;
				changeIndex = rank_change_index.ContainsKey(playerid) ? rank_change_index[playerid] : (int)GetRankChangeTypeOfPlayer(playerid, ranknum);
				
                if (PvPRankingController.Instance.winstreak_data.ContainsKey(playerid))
                {
                    PvPRankingController.Instance.winstreak_data[playerid] = mylist_streak;
                }
                else
                {
                    PvPRankingController.Instance.winstreak_data.Add(playerid, mylist_streak);
                }
                break;
        }


        pvpItem.playerID = playerid;
        // The local player's row gets the player colour as its border and refreshes userRanklb
        // with its rank. Other rows get a transparent border and show RewardRect.
        if (myId == playerid)
        {
            pvpItem.Bordering.color = DataCenter.Instance.player.color;
            userRanklb.text = string.Format(GameTools.GetText("pvpRankSelfRank"), ranknum);
        }
        else
        {
            pvpItem.RewardRect.SetActive(true);
            pvpItem.Bordering.color = new Color(0, 0, 0, 0);
        }

        pvpItem.RankSprite.color = ColorTool.GetColorFromIndex(colorIndex);
        pvpItem.PlayerName.text = playerName;

        for (int i = 0; i < pvpItem.ranksps.Count; i++)
        {
            pvpItem.ranksps[i].SetActive(false);
        }

        // Ranks 1 to 3 show a medal instead of a number. Rank 2 activates ranksps[1] and blanks
        // the label; rank 10 shows "10".
        if (ranknum <= 3)
        {
            pvpItem.ranksps[ranknum - 1].SetActive(true);
            pvpItem.RankNum.text = string.Empty;
        }
        else
        {
            pvpItem.RankNum.text = ranknum.ToString();
        }

        for (int i = 0; i < pvpItem.RankChangeSps.Count; i++)
        {
            pvpItem.RankChangeSps[i].SetActive(false);
        }

        // The arrow is chosen by enum value: Down 0, NoChange 1, Up 2.
        pvpItem.RankChangeSps[changeIndex].SetActive(true);

        for (int i = 0; i < pvpItem.RankTypeIcons.Count; i++)
        {
            pvpItem.RankTypeIcons[i].SetActive(false);
        }
        // The type icon is picked by the tab's ListType value.
        pvpItem.RankTypeIcons[(int)CurRankType].SetActive(true);
    }

    /// <summary>
    /// 获取名次变化是升，降还是不变
    /// </summary>
    /// <param name="playerId"></param>
    /// <param name="ranknum"></param>
    /// <returns></returns>
    public RankChangeType GetRankChangeTypeOfPlayer(int playerId, int ranknum)
    {
        System.Object oldObject = IfLastDataContainPlayer(playerId);
        int lastRank = 0;
        
        if (oldObject != null)
        {
            switch (PvPRankingController.Current_list_type)
            {
                case PvPRankingController.ListType.POINT_LIST:
                    lastRank = (oldObject as PvPPointsInfo).Rank;
                    break;
                case PvPRankingController.ListType.WIN_PERCENT:
                    lastRank = (oldObject as PvPWinPercentInfo).Rank;
                    break;
                case PvPRankingController.ListType.WIN_STREAK:
                    lastRank = (oldObject as PvPWinStreakInfo).Rank;
                    break;
            }

            if (lastRank < ranknum)
            {
                return RankChangeType.Down;
            }
            else if (lastRank == ranknum)
            {
                return RankChangeType.NoChange;
            }
            else
            {
                return RankChangeType.Up;
            }
        }
        else
        {
            return RankChangeType.Up;
        }
    }

    /// <summary>
    /// Returns the player's cached info object from the current tab's cache, or null when the
    /// player is absent.
    /// </summary>
    private System.Object IfLastDataContainPlayer(int playerId)
    {
        System.Object lastData = null;

        switch (PvPRankingController.Current_list_type)
        {
            case PvPRankingController.ListType.POINT_LIST:
                
                if (PvPRankingController.Instance.point_data.ContainsKey(playerId))
                {
                    lastData = PvPRankingController.Instance.point_data[playerId];
                }

                break;
            case PvPRankingController.ListType.WIN_PERCENT:

                if (PvPRankingController.Instance.winpercent_data.ContainsKey(playerId))
                {
                    lastData = PvPRankingController.Instance.winpercent_data[playerId];
                }

                break;
            case PvPRankingController.ListType.WIN_STREAK:

                if (PvPRankingController.Instance.winstreak_data.ContainsKey(playerId))
                {
                    lastData = PvPRankingController.Instance.winstreak_data[playerId];
                }

                break;
        }
        return lastData;
    }
	#endregion

    void Destroy()
    {
        item_list.Clear();
    }
}
