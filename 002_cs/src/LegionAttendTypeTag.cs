/*
 * Shows the join-legion tab: recommended legions, or legions found by name, in a looping scroll
 * list. OnClic makes this tab's content the one active context and asks LegionSystemMgr for
 * recommendations. When a reply arrives, the generator reads it from LegionDictionaryCollection by
 * collect type, rebuilds the row list and hands it to LoopScrollView. LoopScrollView then calls
 * GenerateInitItem to fill each row. OnSearchLegion either sends a name search or goes back to
 * recommendations, and flagSearch records whether the list on screen came from a search.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 加入军团标签类
/// </summary>
public class LegionAttendTypeTag : LegionBaseTag
{
    public UILabel SearchLegionName;
    public GameObject SearchLegionButton;
    public UISprite SearchButtonBg;
    public GameObject GridContext;
    public UIScrollBar scrollBar;
    public GameObject LegionAttendContext;
    int num = 0;

    public LoopScrollView LoopScrollViewCollection; //申请列表项挂载该脚歩的赋值方块
    public bool JoinFlag = true; //加入按钮是否可用，用于显示灰色和底色
    /// <summary>
    /// Cached replies start as new objects, so OnSearchLegion has an instance to read and clear
    /// before any search reply exists.
    /// </summary>
    cs.CSAllianceRecommendRes LegionDirList = new cs.CSAllianceRecommendRes();
    cs.CSAllianceSearchByNameRes LegionDirSearchList = new cs.CSAllianceSearchByNameRes();
    bool flagSearch; //true表示搜索到后为空列表，false表示推荐出来的为空列表

    void Start()
    {
        // The search button is wired here rather than in the inspector, so clicks go to
        // OnSearchLegion.
        UIEventListener.Get(SearchLegionButton).onClick = OnSearchLegion;
        // The search button background takes the player's colour.
        SearchButtonBg.color = DataCenter.Instance.player.color;
    }

    /// <summary>
    /// 类型按钮被点击执行方法
    /// </summary>
    public override void OnClic()
    {
        // Hiding the previously shown context before recording this one keeps only one tab's
        // content visible at a time.
        if (LegionSystemMgr.Instance().ForwardGameObjectContext != null)
        {
            LegionSystemMgr.Instance().ForwardGameObjectContext.SetActive(false);
        }
        LegionAttendContext.SetActive(true);
        LegionSystemMgr.Instance().ForwardGameObjectContext = LegionAttendContext;
        // The list is built in the callback, after the reply is stored, not here.
        LegionSystemMgr.Instance().AllianceRecommendReq(GenerateRecommendLegionItem);
    }

    /// <summary>
    /// 推荐军团清单生成
    /// </summary>
    public void GenerateRecommendLegionItem()
    {
        int ArrayCount = 0;
        // The child count is read once, before the loop starts to destroy children.
        int childCount = LoopScrollViewCollection.itemParent.transform.childCount;
        LoopScrollViewCollection.ScrollView.gameObject.SetActive(true);
        for (int i = 0; i < childCount; i++)
        {
            // DestroyImmediate detaches the child at once, so the next one moves to index 0.
            // Always taking child 0 removes all of them, whereas GetChild(i) would skip every
            // other child.
            DestroyImmediate(LoopScrollViewCollection.itemParent.transform.GetChild(0).gameObject);
        }
        List<LoopItemData> objs = new List<LoopItemData>();
        // With no recommendation entry stored, objs stays empty and the scroll view is set up with
        // no rows.
        if (LegionSystemMgr.Instance().LegionDictionaryCollection.ContainsKey((uint)LegionSystemMgr.LegionCollectType.Recommend))
        {
            LegionDirList = LegionSystemMgr.Instance().LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Recommend] as cs.CSAllianceRecommendRes;
            ArrayCount = LegionDirList.AllianceInfo.Count;
            for (int i = 0; i < LegionDirList.AllianceInfo.Count; i++)
            {
                LegionCreationStruct legionItem = new LegionCreationStruct();
                legionItem.Elo = LegionDirList.AllianceInfo[i].AllianceElo;
                legionItem.LegionName = LegionDirList.AllianceInfo[i].AllianceName;
                legionItem.NoticeLegion = LegionDirList.AllianceInfo[i].AllianceIntro;
                legionItem.LegionSignal = LegionDirList.AllianceInfo[i].AllianceSignet;
                legionItem.RemberPeople = LegionDirList.AllianceInfo[i].AllianceMemNum;
                legionItem.LegionID = LegionDirList.AllianceInfo[i].AllianceId;
                // Join condition maps to AddtionIndex: CAN gives 0, APPLY gives 1, FORBID gives 2.
                // Any other value leaves AddtionIndex as LegionCreationStruct set it.
                // GenerateInitItem turns 0 to 2 into the LegionAddtion_1 to _3 texts.
                if (LegionDirList.AllianceInfo[i].AllianceJoinCond == cs.EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_CAN)
                {
                    legionItem.AddtionIndex = 0;
                }
                else if (LegionDirList.AllianceInfo[i].AllianceJoinCond == cs.EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_APPLY)
                {
                    legionItem.AddtionIndex = 1;
                }
                else if (LegionDirList.AllianceInfo[i].AllianceJoinCond == cs.EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_FORBID)
                {
                    legionItem.AddtionIndex = 2;
                }
                LoopItemData newItem = new LoopItemDataLegionJoinItem(legionItem);
                objs.Add(newItem);
            }
        }

        // InitData runs first, InitOnClick only when InitFlag is set, and Init last with
        // GenerateInitItem as the per-row filler.
        LoopScrollViewCollection.InitData(objs);
        if (LoopScrollViewCollection.InitFlag)
        {
            LoopScrollViewCollection.InitOnClick();
        }

        LoopScrollViewCollection.Init(objs, GenerateInitItem);
    }

    /// <summary>
    /// 搜索军团清单显示函数
    /// </summary>
    public void GenerateSearchLegionItem()
    {
            // Same steps as the recommendation list, but it reads the Search entry instead of the
            // Recommend entry.
            int childCount = LoopScrollViewCollection.itemParent.transform.childCount;
            LoopScrollViewCollection.ScrollView.gameObject.SetActive(true);
            for (int i = 0; i < childCount; i++)
            {
                DestroyImmediate(LoopScrollViewCollection.itemParent.transform.GetChild(0).gameObject);
            }
            int reEqual = 0;
            List<LoopItemData> objs = new List<LoopItemData>();
            if (LegionSystemMgr.Instance().LegionDictionaryCollection.ContainsKey((uint)LegionSystemMgr.LegionCollectType.Search))
            {
                LegionDirSearchList = LegionSystemMgr.Instance().LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Search] as cs.CSAllianceSearchByNameRes;
                reEqual = LegionDirSearchList.AllianceInfo.Count;
                for (int i = 0; i < LegionDirSearchList.AllianceInfo.Count; i++)
                {
                    LegionCreationStruct legionItem = new LegionCreationStruct();
                    legionItem.Elo = LegionDirSearchList.AllianceInfo[i].AllianceElo;
                    legionItem.LegionName = LegionDirSearchList.AllianceInfo[i].AllianceName;
                    legionItem.NoticeLegion = LegionDirSearchList.AllianceInfo[i].AllianceIntro;
                    legionItem.LegionSignal = LegionDirSearchList.AllianceInfo[i].AllianceSignet;
                    legionItem.RemberPeople = LegionDirSearchList.AllianceInfo[i].AllianceMemNum;
                    legionItem.LegionID = LegionDirSearchList.AllianceInfo[i].AllianceId;
                    if (LegionDirSearchList.AllianceInfo[i].AllianceJoinCond == cs.EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_CAN)
                    {
                        legionItem.AddtionIndex = 0;
                    }
                    else if (LegionDirSearchList.AllianceInfo[i].AllianceJoinCond == cs.EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_APPLY)
                    {
                        legionItem.AddtionIndex = 1;
                    }
                    else if (LegionDirSearchList.AllianceInfo[i].AllianceJoinCond == cs.EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_FORBID)
                    {
                        legionItem.AddtionIndex = 2;
                    }
                    LoopItemData newItem = new LoopItemDataLegionJoinItem(legionItem);
                    objs.Add(newItem);
                }
            }

            // Same set-up order as the recommendation list, so search rows are filled by the same
            // GenerateInitItem.
            LoopScrollViewCollection.InitData(objs);
            if (LoopScrollViewCollection.InitFlag)
            {
                LoopScrollViewCollection.InitOnClick();
            }

            LoopScrollViewCollection.Init(objs, GenerateInitItem);
    }

    /// <summary>
    /// 添加Item项
    /// </summary>
    /// <param name="item"></param>
    /// <param name="data"></param>
    private void GenerateInitItem(LoopItemObject item, LoopItemData data)
    {
        // The row object needs a LegionJoinItem component, and the data must be a
        // LoopItemDataLegionJoinItem, which both generators produce.
        LegionJoinItem joinitem = item.GetComponent<LegionJoinItem>();
        LoopItemDataLegionJoinItem legionJoinItem = data as LoopItemDataLegionJoinItem;
        joinitem.LegionID = legionJoinItem.LegionJoinItemData.LegionID;
        joinitem.LegionElo.text = legionJoinItem.LegionJoinItemData.Elo.ToString();
        joinitem.LegionName.text = legionJoinItem.LegionJoinItemData.LegionName.ToString();
        joinitem.SumPeople = GameTools.GetText("LegionTotalNum");
        // Shows current members over the manager's people limit, for example 12 members with a
        // limit of 30 gives "12/30".
        joinitem.RemberLabel.text = legionJoinItem.LegionJoinItemData.RemberPeople.ToString() + "/" + LegionSystemMgr.Instance().People_limit;
        joinitem.LegionSignalIndex = legionJoinItem.LegionJoinItemData.LegionSignal;
        // The signet index is 1-based and packs colour and logo together. For 23: (23-1)/10 = 2
        // picks colour 2, and (23-1)%10+1 = 3 gives "LegionLogo3". For 10: colour 0 and
        // "LegionLogo10".
        joinitem.InsignalColorSprite.color = ColorTool.GetColorFromIndex((joinitem.LegionSignalIndex - 1) / 10);
        joinitem.InsignalSprite.spriteName = "LegionLogo" + ((joinitem.LegionSignalIndex - 1) % 10 + 1).ToString();
        if (legionJoinItem.LegionJoinItemData.AddtionIndex == 0)
        {
            joinitem.LegionAddtion.text = GameTools.GetText("LegionAddtion_1");
        }
        else if (legionJoinItem.LegionJoinItemData.AddtionIndex == 1)
        {
            joinitem.LegionAddtion.text = GameTools.GetText("LegionAddtion_2");
        }
        else if (legionJoinItem.LegionJoinItemData.AddtionIndex == 2)
        {
            joinitem.LegionAddtion.text = GameTools.GetText("LegionAddtion_3");
        }

        // JoinFlag applies to every row built while it is set. It enables the join button's
        // collider with a white RewardRect, or disables it with a black one.
        if (JoinFlag)
        {
            joinitem.JoinButton.GetComponent<BoxCollider>().enabled = true;
            joinitem.JoinButton.transform.FindChild("RewardRect").GetComponent<UISprite>().color = Color.white;
        }
        else
        {
            joinitem.JoinButton.GetComponent<BoxCollider>().enabled = false;
            joinitem.JoinButton.transform.FindChild("RewardRect").GetComponent<UISprite>().color = Color.black;
        }

    }

    private void OnSearchLegion(GameObject go)
    {
            // An empty field, or one still holding the localised prompt text, counts as having no
            // search term.
            if (string.IsNullOrEmpty(SearchLegionName.text) || SearchLegionName.text == GameTools.GetText("LegionNameInput"))
            {
                // If the last list came from a search and was empty, the recommendation list is
                // requested again and the search mode flag is cleared.
                if (LegionDirSearchList.AllianceInfo.Count == 0 && flagSearch)
                {
                    LegionSystemMgr.Instance().AllianceRecommendReq(GenerateRecommendLegionItem);
                    this.flagSearch = false;
                }
                else
                {
                    // Otherwise cached search results are dropped and a tip says there is nothing
                    // to search for. The current rows stay on screen.
                    LegionDirSearchList.AllianceInfo.Clear();
                    int childCount = LoopScrollViewCollection.itemParent.transform.childCount;
                    MessageTips.CreateNormalTips(GameTools.GetText("LegionSearchEmpty"));
                }

            }
            else
            {
                // Old rows are destroyed right away so stale results don't show while the search
                // reply is pending.
                int childCount = LoopScrollViewCollection.itemParent.transform.childCount;
                LoopScrollViewCollection.ScrollView.gameObject.SetActive(true);
                for (int i = 0; i < childCount; i++)
                {
                    DestroyImmediate(LoopScrollViewCollection.itemParent.transform.GetChild(0).gameObject);
                }
                // Cached results are emptied before the request, so an empty reply leaves the
                // count at 0 for the next empty-field click.
                LegionDirSearchList.AllianceInfo.Clear();
                LegionSystemMgr.Instance().AllianceSearchByNameReq(SearchLegionName.text, GenerateSearchLegionItem);
                // Marks the list as search-sourced. A later empty-field click checks this to
                // decide whether to bring back recommendations.
                this.flagSearch = true;
            }
    }
}
