/*
 * Drives one tab of a ranking screen, chosen by ButtonIndex: 1 shows the player's tier, stars and
 * own ranking list, 2 shows the top world list, and 0 clears the rank label. OnClic toggles the
 * top area. It then either uses data already cached in RankingMgr.MyWorldRankingInfo (key 0 for
 * the player's list, key 1 for the world list), or draws with what is there and asks RankingMgr to
 * fetch and call SetMyRankGuidShow again. SetMyRankGuidShow picks the visible panel and rebuilds
 * the LoopScrollView from the cache, with initilize filling each row.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;

public class TyeRanking : MonoBehaviour
{
    /// <summary>
    /// OnClick shows TopPartShow and raises sprite depths; OutClick hides it and lowers them.
    /// </summary>
    public enum ButtonStat
    {
        OutClick,
        OnClick
    }

    public UIGrid RankGrid;
    public ButtonStat state;
    public int ButtonIndex;
    public GameObject ForwardSprite;
    public GameObject ForwardSpriteFlag;
    public GameObject BackGroundSprite;
    public GameObject PrefabsItem;

    public UILabel MyRanklabel;
    /// <summary>
    /// Star objects, shown in order up to the player's star count.
    /// </summary>
    public GameObject[] Stars;
    public GameObject TopPartShow;
    public GameObject RankDescriptButton;
    /// <summary>
    /// Only one of these is active at a time. Index 0 holds a Notice component, 1 and 2 are shown
    /// for tabs 1 and 2, and 5 for an empty world list.
    /// </summary>
    public GameObject[] ShowTypePanel;
    public GameObject RankNoPeople;
    public GameObject ScrollBar;

    public LoopScrollView LoopScrollViewCollection;

    /// <summary>
    /// Only tab 1 wires clicks on the rank description button.
    /// </summary>
    void Start()
    {
        SetTip();
        if (ButtonIndex == 1)
        {
            UIEventListener.Get(RankDescriptButton).onClick = RankDescript;
        }
    }

    /// <summary>
    /// Ranks 0 to 4 each pick a tier sprite, and rank 0 also hides the flag; any other rank leaves
    /// the sprites as they were. All stars are hidden, then the first Star of them shown, so Star
    /// must not exceed Stars.Length.
    /// </summary>
    public void SetTip()
    {
        if (ButtonIndex == 1)
        {
            if (DataCenter.Instance.player.Rank == 0)
            {
                ForwardSprite.GetComponent<UISprite>().spriteName = "NoRank_1";
                ForwardSpriteFlag.SetActive(false);
            }
            if (DataCenter.Instance.player.Rank == 1)
            {
                ForwardSprite.GetComponent<UISprite>().spriteName = "BronzeSociaty";
                ForwardSpriteFlag.SetActive(true);
                ForwardSpriteFlag.GetComponent<UISprite>().spriteName = "Bronzelogo";
            }
            if (DataCenter.Instance.player.Rank == 2)
            {
                ForwardSprite.GetComponent<UISprite>().spriteName = "Silver_and_sociaty";
                ForwardSpriteFlag.SetActive(true);
                ForwardSpriteFlag.GetComponent<UISprite>().spriteName = "Silverlogo";
            }
            if (DataCenter.Instance.player.Rank == 3)
            {
                ForwardSprite.GetComponent<UISprite>().spriteName = "Gold_Sociaty";
                ForwardSpriteFlag.SetActive(true);
                ForwardSpriteFlag.GetComponent<UISprite>().spriteName = "Goldlogo";
            }
            if (DataCenter.Instance.player.Rank == 4)
            {
                ForwardSprite.GetComponent<UISprite>().spriteName = "PlatinumSociaty";
                ForwardSpriteFlag.SetActive(true);
                ForwardSpriteFlag.GetComponent<UISprite>().spriteName = "Platinumlogo";
            }

            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i].SetActive(false);
            }

            for (int i = 0; i < DataCenter.Instance.player.Star; i++)
            {
                Stars[i].SetActive(true);

            }


            // MakePixelPerfect resizes the flag to its new sprite's native size, only while it is
            // visible.
            if (ForwardSpriteFlag.activeSelf)
            {
                ForwardSpriteFlag.GetComponent<UISprite>().MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// ClickBool on the button alternates views: one click shows description panel 0 with its star
    /// notice, the next returns to the tab's own panel.
    /// </summary>
    void RankDescript(GameObject go)
    {
        if (!go.GetComponent<ButtonItem>().ClickBool)
        {
            SetShowPanel(0);
            ShowTypePanel[0].GetComponent<Notice>().NoticeStar();
            go.GetComponent<ButtonItem>().ClickBool = true;
        }
        else
        {
            ShowNoticePanel();
            go.GetComponent<ButtonItem>().ClickBool = false;
        }

    }

    /// <summary>
    /// Tabs other than 1 and 2 leave the panels unchanged.
    /// </summary>
    void ShowNoticePanel()
    {
        if (ButtonIndex == 1)
        {
            SetShowPanel(1);
        }
        else if (ButtonIndex == 2)
        {
            SetShowPanel(2);
        }
    }

    public void OnClic()
    {
        if (state == ButtonStat.OnClick)
        {
            TopPartShow.SetActive(true);
        }
        else if (state == ButtonStat.OutClick)
        {
            TopPartShow.SetActive(false);
        }




        // With a nonzero rank, cached key 0 is drawn directly. Otherwise the current cache is
        // drawn at once and the player's list is requested, with SetMyRankGuidShow as the callback
        // that redraws.
        if (ButtonIndex == 1)
        {
            if (RankingMgr.Instance().m_playerInfo.player.Rank != 0)
            {
                RankDescriptButton.SetActive(true);
                RankDescriptButton.GetComponent<ButtonItem>().ClickBool = false;
                if (RankingMgr.Instance().MyWorldRankingInfo.ContainsKey(0))
                {
                    SetMyRankGuidShow();
                }
                else
                {
                    SetMyRankGuidShow();

                    RankingMgr.Instance().GetMyRankInfo(SetMyRankGuidShow);
                }
            }
            else//没又段位
            {
                // With no rank, description panel 0 is shown and the description button is left
                // hidden. The label text minus its last character is parsed as an Elo threshold:
                // an Elo at or above it picks Rank_List_008, otherwise Rank_List_004 formatted
                // with the threshold.
                SetShowPanel(0);
                RankNoPeople.SetActive(false);
                ShowTypePanel[0].GetComponent<Notice>().NoticeStar();
                RankDescriptButton.SetActive(true);
                RankDescriptButton.GetComponent<ButtonItem>().ClickBool = false;
                RankDescriptButton.SetActive(false);
                MyRanklabel.text = "Rank_List_011";
                string EloRank = MyRanklabel.text.Substring(0, MyRanklabel.text.Length - 1);
                if (RankingMgr.Instance().m_playerInfo.player.Elo >= int.Parse(EloRank))
                {
                    MyRanklabel.text = "Rank_List_008";
                }
                else
                {
                    MyRanklabel.text = "Rank_List_004";
                    MyRanklabel.text = string.Format(MyRanklabel.text, int.Parse(EloRank));
                }
            }
        }
        // Tab 2 follows the same cache-or-fetch pattern, with key 1 and GetWorldRankInfo.
        if (ButtonIndex == 2)
        {
            if (RankingMgr.Instance().MyWorldRankingInfo.ContainsKey(1))
            {
                SetMyRankGuidShow();
            }
            else
            {
                SetMyRankGuidShow();
                RankingMgr.Instance().GetWorldRankInfo(SetMyRankGuidShow);
            }
        }

        // Tab 0 only clears the rank label; the focus sound plays for every tab.
        if (ButtonIndex == 0)
        {
            MyRanklabel.text = string.Empty;
        }


        AudioController.Play("Gui_TechTree_Slot_Focus");

    }


    /// <summary>
    /// An index with no matching panel hides them all.
    /// </summary>
    void SetShowPanel(int index)
    {
        for (int i = 0; i < ShowTypePanel.Length; i++)
        {
            if (i == index)
            {
                ShowTypePanel[i].SetActive(true);
            }
            else
            {
                ShowTypePanel[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Selected state puts the tier sprite and visible stars at depths 2008 and 2009, otherwise
    /// 1000 and 1001, keeping stars one above the tier sprite. Hidden stars keep their old depth.
    /// </summary>
    public void SetButtonShow()
    {
        if (state == ButtonStat.OnClick)
        {
            ForwardSprite.GetComponent<UISprite>().depth = 2008;

            for (int i = 0; i < Stars.Length; i++)
            {
                if (Stars[i].activeSelf)
                {
                    Stars[i].GetComponent<UISprite>().depth = 2009;
                }
            }
        }
        else
        {
            ForwardSprite.GetComponent<UISprite>().depth = 1000;
            for (int i = 0; i < Stars.Length; i++)
            {
                if (Stars[i].activeSelf)
                {
                    Stars[i].GetComponent<UISprite>().depth = 1001;
                }
            }
        }
    }


    /// <summary>
    /// Called directly and as the RankingMgr callback, it redraws from whatever is cached at call
    /// time.
    /// </summary>
    public void SetMyRankGuidShow()
    {
        ShowNoticePanel();
        InitScrollview();
    }


    void InitScrollview()
    {
        List<LoopItemData> datas = new List<LoopItemData>();
        int count = 0;
        //重新刷新Scrollview
        int maxChildBeforeClear = LoopScrollViewCollection.itemParent.transform.childCount;
        for (int i = 0; i < maxChildBeforeClear; i++)
            GameObject.DestroyImmediate(LoopScrollViewCollection.itemParent.transform.GetChild(0).gameObject);

        if (ButtonIndex == 1)
        {
            if (RankingMgr.Instance().MyWorldRankingInfo.ContainsKey(0))
            {
                // The label becomes the Rank_List_007 text with the player's rank number appended.
                CSPullMyRankListRes myData = RankingMgr.Instance().MyWorldRankingInfo[0] as CSPullMyRankListRes;
                count = myData.RankList.Count;
                MyRanklabel.text = "Rank_List_007";
                MyRanklabel.text += myData.PlayerRank.Rank;

                for (int i = 0; i < myData.RankList.Count; i++)
                {
                    LoopItemData porpData = new LoopItemDataRank(myData.RankList[i]);
                    datas.Add(porpData);
                }


                // Dragging is enabled only when the list has more than five rows.
                if (myData.RankList.Count <= 5)
                {
                    RankGrid.transform.parent.GetComponent<UIDraggablePanel>().enabled = false;
                }
                else
                {
                    RankGrid.transform.parent.GetComponent<UIDraggablePanel>().enabled = true;
                }
            }
        }
        else if (ButtonIndex == 2)
        {
            if (RankingMgr.Instance().MyWorldRankingInfo.ContainsKey(1))
            {
                CSPullTopRankListRes worldData = RankingMgr.Instance().MyWorldRankingInfo[1] as CSPullTopRankListRes;
                count = worldData.RankList.Count;
                for (int i = 0; i < worldData.RankList.Count; i++)
                {
                    LoopItemData porpData = new LoopItemDataRank(worldData.RankList[i]);
                    datas.Add(porpData);
                }

                if (worldData.RankList.Count <= 5)
                {
                    RankGrid.transform.parent.GetComponent<UIDraggablePanel>().enabled = false;
                }
                else
                {
                    RankGrid.transform.parent.GetComponent<UIDraggablePanel>().enabled = true;
                }

            }
        }

        // With no rows, tab 2 shows panel 5 and RankNoPeople, and tab 1 hides RankNoPeople. The
        // scroll view stays empty because its children were destroyed above.
        if (count == 0)
        {
            if (RankNoPeople != null)
            {
                if (ButtonIndex == 2)
                {
                    SetShowPanel(5);
                    RankNoPeople.SetActive(true);
                }
                else
                {
                    RankNoPeople.SetActive(false);
                }
            }
        }
        else
        {
            if (RankNoPeople != null) RankNoPeople.SetActive(false);
            // If the scroll view was initialised before, InitOnClick runs first, then Init
            // rebuilds the rows from datas with initilize filling each one.
            if (LoopScrollViewCollection.InitFlag)
                LoopScrollViewCollection.InitOnClick();
            LoopScrollViewCollection.Init(datas, initilize);
        }
    }

    /// <summary>
    /// The local player's row gets the player's colour border, no search button, and the alternate
    /// reward area with its own Elo label. Other rows get a transparent border and the regular Elo
    /// label. playerID ends as info.PlayerID, and every row gets its rank colour, name and rank
    /// number.
    /// </summary>
    void initilize(LoopItemObject item, LoopItemData data)
    {
        RankItem rankItem = item as RankItem;
        rankItem.playerID = (data as LoopItemDataRank).Id;
        PlayerRankInfo info = (data as LoopItemDataRank).MyRanklist;
        int id = DataCenter.Instance.player.playerID;
        rankItem.playerID = info.PlayerID;
        if (id == info.PlayerID)
        {
            rankItem.Bordering.color = DataCenter.Instance.player.color;
            rankItem.SearchButton.SetActive(false);
            rankItem.RewardRect.SetActive(false);
            rankItem.RewardRect1.SetActive(true);
            rankItem.EloNum1.text = info.PlayerElo.ToString();
        }
        else
        {
            rankItem.SearchButton.SetActive(true);
            rankItem.RewardRect.SetActive(true);
            rankItem.RewardRect1.SetActive(false);
            rankItem.Bordering.color = new Color(0, 0, 0, 0);

            rankItem.EloNum.text = info.PlayerElo.ToString();

        }
        rankItem.RankSprite.color = ColorTool.GetColorFromIndex(info.PlayerColor);
        rankItem.PlayerName.text = info.Name;
        rankItem.RankNum.text = info.Rank.ToString();
    }
}
