/*
 * Fills a looped scroll list with battle report rows when one of two report tabs is selected.
 * GenerateCombatReportItem runs only when state is OnClick and ButtonIndex is 1 or 2; otherwise
 * the list is left empty. It clears the old rows, shows the grid panel for the tab and reads that
 * tab's report set from CombatReportMgr under key ButtonIndex minus one. Each entry is wrapped in
 * LoopItemDataDebrief and handed to LoopScrollView, which calls AddDebriefItemChild to create rows
 * and initilize to fill them. initilize fills the name, time, legion mark, medal, rank, stars and
 * progress path. ButtonIndex also decides which side of each row takes the local player's colour
 * and which takes the enemy's.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombatReportType : MonoBehaviour
{
    /// <summary>
    /// OnClick marks the selected tab; SetButtonShow and GenerateCombatReportItem both branch on
    /// it.
    /// </summary>
    public enum ButtonStat
    {
        OutClick,
        OnClick
    }

    /// <summary>
    /// Neither method here changes state, so it must be set before SetButtonShow or OnClic is
    /// called.
    /// </summary>
    public ButtonStat state;
    public UISprite BgSprite;
    public UISprite ForwardSprite;

    /// <summary>
    /// 1 or 2. It picks the GridContext panel and the report key (both ButtonIndex minus one), the
    /// side that gets the player's colour, and the colour of each flag in SetUnLockCriclePosition.
    /// Any other value, or OutClick, leaves the list empty and shows BgCombatReport.
    /// </summary>
    public int ButtonIndex;

    /// <summary>
    /// SetShowPanel activates element ButtonIndex minus one and hides all the others.
    /// </summary>
    public GameObject[] GridContext;

    public GameObject PrefabItem;

    public GameObject BorderIcon;
    public GameObject ProgrocessSprite;

    public int Interval;

    public GameObject ScrollBar;

    public GameObject BgCombatReport;


    /// <summary>
    /// Holds the report set last read for the selected tab. Its BRRelevantInfo, BRPlayerInfo,
    /// BRAward and BRSD lists are read in parallel at the same index.
    /// </summary>
    private cs.CSBattleReportRes CombatDirList = new cs.CSBattleReportRes();

    private UIPanel panelTransform ;
    private Vector3 panelLoalPosition = new Vector3();

    public UILabel TabNameLabel;
    /// <summary>
    /// Rows are created as children of itemParent, and GenerateCombatReportItem destroys them all
    /// before each rebuild.
    /// </summary>
    public LoopScrollView LoopScrollViewCollection;

    void Start()
    {
    }
    /// <summary>
    /// Moves the panel back to the stored local position.
    /// </summary>
    void SetPanel()
    {
        panelTransform.gameObject.transform.localPosition = panelLoalPosition;
    }
    /// <summary>
    /// The selected tab's sprites are placed in the 1500 range and the unselected ones in the 1000
    /// range, so a selected tab draws above unselected ones. Within each tab the stacking is the
    /// same: forward sprite lowest, then the progress sprite, the tab's own sprite, and the border
    /// on top (1500 &lt; 1509 &lt; 1510 &lt; 1511, and 1004 &lt; 1005 &lt; 1007 &lt; 1009). The
    /// label is white when selected and grey (184/255 on each channel) when not.
    /// </summary>
    public void SetButtonShow()
    {
        if (state == ButtonStat.OnClick)
        {
            ForwardSprite.gameObject.GetComponent<UISprite>().depth = 1500;
            this.gameObject.GetComponent<UISprite>().depth = 1510;
            BorderIcon.GetComponent<UISprite>().depth = 1511;
            ProgrocessSprite.GetComponent<UISprite>().depth = 1509;
            TabNameLabel.color = Color.white;
        }
        else
        {
            ForwardSprite.gameObject.GetComponent<UISprite>().depth = 1004;
            this.gameObject.GetComponent<UISprite>().depth = 1007;
            BorderIcon.GetComponent<UISprite>().depth = 1009;
            ProgrocessSprite.GetComponent<UISprite>().depth = 1005;
            TabNameLabel.color = new Color(184/255f,184/255f,184/255f);
        }
        // The border takes the local player's colour in both states.
        BorderIcon.GetComponent<UISprite>().color = DataCenter.Instance.player.color;
    }
    /// <summary>
    /// Only rebuilds the list. If state is still OutClick, the result is an empty list with
    /// BgCombatReport showing.
    /// </summary>
    public void OnClic()
    {
        GenerateCombatReportItem();

    }

    /// <summary>
    /// index is 1-based, so index 1 shows GridContext[0]. An index outside 1..Length hides every
    /// panel.
    /// </summary>
    private void SetShowPanel(int index)
    {
        for (int i = 0; i < GridContext.Length;i++ )
        {
            if (i == (index - 1))
            {
                GridContext[i].SetActive(true);
            }
            else
            {
                GridContext[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole list from the stored report sets. Old rows are destroyed first, then the
    /// tab's data is copied into itemDatas, and the empty-state background is decided. Finally the
    /// scroll view is re-initialised with the new list and the two callbacks below.
    /// </summary>
    public void GenerateCombatReportItem()
    {
        int count = 0;
        // The child count is captured before the loop, and child 0 is destroyed on each pass.
        // Because DestroyImmediate removes the child at once, the next remaining child becomes
        // child 0. With a deferred Destroy the same child would be fetched again each time, and
        // old rows would stay under itemParent.
        int CountChild = LoopScrollViewCollection.itemParent.transform.childCount;
        for (int i = 0; i < CountChild; i++)
        {
            GameObject.DestroyImmediate(LoopScrollViewCollection.itemParent.transform.GetChild(0).gameObject);
        }
        //定义预制列表
        List<LoopItemData> itemDatas = new List<LoopItemData>();
        // If no report set is stored for this tab, itemDatas stays empty and count stays 0. The
        // empty-state background is then shown below.
        if (ButtonIndex == 1 && state == ButtonStat.OnClick)
        {

            SetShowPanel(1);
            // Key 0 holds the set for tab 1 and key 1 the set for tab 2. The background is hidden
            // as soon as a set exists. If that set has no entries, count stays 0 and the check
            // below shows it again.
            if (CombatReportMgr.Instance().CombatDefenseInfo.ContainsKey(0))
            {
                BgCombatReport.SetActive(false);
                CombatDirList = CombatReportMgr.Instance().CombatDefenseInfo[0] as cs.CSBattleReportRes;
                count = CombatDirList.BRRelevantInfo.Count;

                // BRPlayerInfo, BRAward and BRSD are indexed with the same i, so each must be at
                // least as long as BRRelevantInfo.
                for (int i = 0; i < CombatDirList.BRRelevantInfo.Count; i++)
                {
                    LoopItemData dataitem = new LoopItemDataDebrief(CombatDirList.BRRelevantInfo[i],
                        CombatDirList.BRPlayerInfo[i],CombatDirList.BRAward[i],CombatDirList.BRSD[i]);
                    itemDatas.Add(dataitem);
                }
            }
            
        }
        else if (ButtonIndex == 2 && state == ButtonStat.OnClick)
        {
            SetShowPanel(2);
            if (CombatReportMgr.Instance().CombatDefenseInfo.ContainsKey(1))
            {
                BgCombatReport.SetActive(false);
                CombatDirList = CombatReportMgr.Instance().CombatDefenseInfo[1]as cs.CSBattleReportRes;
                count = CombatDirList.BRRelevantInfo.Count;

                for (int i = 0; i < CombatDirList.BRRelevantInfo.Count; i++)
                {
                    LoopItemData dataitem = new LoopItemDataDebrief(CombatDirList.BRRelevantInfo[i],
                        CombatDirList.BRPlayerInfo[i],CombatDirList.BRAward[i],CombatDirList.BRSD[i]);
                    itemDatas.Add(dataitem);
                }
            }
        }
        // Reached with count 0 when there is no stored set, when the set is empty, or when no tab
        // branch ran.
        if (count == 0)
        {
            BgCombatReport.SetActive(true);
        }
        // InitOnClick is called only on a view that has InitFlag set, and it runs before Init
        // receives the new list.
        if (LoopScrollViewCollection.InitFlag)
        {
            LoopScrollViewCollection.InitOnClick();
        }
        // An empty itemDatas is passed as well. initilize fills each row, and AddDebriefItemChild
        // creates each row from the prefab.
        LoopScrollViewCollection.Init(itemDatas, initilize, AddDebriefItemChild);
    }

    /// <summary>
    /// Clones prefab under parent with zero local position, identity rotation and half scale on x
    /// and y (z stays 1). It copies parent's layer so the row renders with its parent. If parent is
    /// null, the clone is still returned but is left unparented and untouched.
    /// </summary>
    public GameObject AddDebriefItemChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Instantiate(prefab) as GameObject;  //添加一个子结点到parent
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = new Vector3(0.5f, 0.5f, 1f);
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// BRTime is handled as elapsed seconds. For example, 90000 gives days 1 and "1天前"; 7300 gives
    /// days 0, hours 2 and "2时前"; 1800 gives hours 0 and the within-an-hour text.
    /// </summary>
    private string SetTime(int BRTime)
    {
        int days = BRTime / 86400;
        // Takes the full days out before dividing by 3600, so the result is only the leftover
        // hours. It is used only when days is 0.
        int hours = (BRTime - days * 24 * 60 * 60) / 3600;
        string HourLabel = string.Empty;
        if (days>0)
        {
            HourLabel = days.ToString() + "天前";
        }
        else if (hours>=1)
        {
            HourLabel = hours.ToString() + "时前";
        }
        else
        {
            HourLabel = "1小时内";
        }
        return HourLabel;
    }

    /// <summary>
    /// Called by the scroll view for each row. ResetCircle is called before any field is set, and
    /// data must be a LoopItemDataDebrief. The steps after it set each visual part of the row from
    /// the report, player, award and source data.
    /// </summary>
    private void initilize(LoopItemObject item, LoopItemData data)
    {
        DebriefItem itemData = item.GetComponent<DebriefItem>();
        itemData.ResetCircle();
        LoopItemDataDebrief dataitem = data as LoopItemDataDebrief;
        itemData.PlayerID = dataitem.CombatReportPlayerItem.PlayerID;
        itemData.LabelPseudo.text = dataitem.CombatReportPlayerItem.PlayerName;
        itemData.LabelDate.text = SetTime(dataitem.CombatReportItem.BRTime);
        itemData.RevengeId = dataitem.CombatReportItem.BattleId;
        itemData.LegionIndex = dataitem.CombatReportPlayerItem.PlayerSignet;

        // PlayerSignet is 1-based and packs two values: minus one, then divided by 10 gives the
        // colour index, and the remainder gives the logo. For example, 23 becomes 22, which gives
        // colour 2 and "LegionLogo3". 0 hides the logo and colours the square with the player's
        // own colour index.
        if (itemData.LegionIndex != 0)
        {
            itemData.LegionSpriteIndex.gameObject.SetActive(true);
            itemData.LegionColorIndex.gameObject.SetActive(true);
            int colorindex = (itemData.LegionIndex - 1) / 10;
            int spriteindex = (itemData.LegionIndex - 1) % 10;
            itemData.LegionSpriteIndex.spriteName = "LegionLogo" + (spriteindex + 1).ToString();
            itemData.LegionColorIndex.color = ColorTool.GetColorFromIndex(colorindex);
        }
        else
        {
            itemData.LegionSpriteIndex.gameObject.SetActive(false);
            itemData.LegionColorIndex.gameObject.SetActive(true);
            int colorindex = dataitem.CombatReportPlayerItem.PlayerColor;
            itemData.LegionColorIndex.color = ColorTool.GetColorFromIndex(colorindex);
        }
        

        itemData.SetDisplaySource(dataitem.CombatReportAward);
        //0失败，1成功
        if (dataitem.CombatReportItem.BRResult == 0)
        {
            itemData.Defeat.SetActive(true);
            itemData.Victory.SetActive(false);
            SetEvaluation(dataitem.CombatReportItem.BRRank,itemData);
        }
        else if (dataitem.CombatReportItem.BRResult == 1)
        {
            itemData.Defeat.SetActive(false);
            itemData.Victory.SetActive(true);
            // On a win, the first SpritesPlayer sprite also takes the local player's colour.
            itemData.SpritesPlayer[0].GetComponent<UISprite>().color = DataCenter.Instance.player.color;
            SetEvaluation(dataitem.CombatReportItem.BRRank,itemData);
        }
        else
        {
            // Any BRResult other than 0 or 1 hides both markers and skips SetEvaluation, so the
            // medal keeps the sprite it already had.
            itemData.Defeat.SetActive(false);
            itemData.Victory.SetActive(false);
        }

        itemData.GetComponent<DebriefItem>().SetViewButton(ButtonIndex, dataitem.CombatReportItem.RevengeStatus);
        SetColorBg(dataitem.CombatReportPlayerItem,itemData);
        SetRankSprite(dataitem.CombatReportPlayerItem.PlayerRank,dataitem.CombatReportPlayerItem.PlayerColor,itemData);
        SetStarSprite(dataitem.CombatReportPlayerItem.PlayerStar,dataitem.CombatReportPlayerItem.PlayerColor,itemData);
        // UnlockLevel goes in as index, HqPosition as BaseCamp, BRResult as Fault and
        // FinalPosition as MaxPosition.
        SetUnLockCriclePosition((dataitem.CombatReportSourceData.UnlockLevel),dataitem.CombatReportPlayerItem.PlayerColor,dataitem.CombatReportSourceData.HqPosition,dataitem.CombatReportItem.BRResult,dataitem.CombatReportSourceData.FinalPosition,itemData);
      
    }

    /// <summary>
    /// Tab 1 puts the enemy colour on ForwardBg and the player colour on BackBg; tab 2 swaps them.
    /// SetUnLockCriclePosition later sets ForwardBg's fillAmount, so the forward colour covers only
    /// the filled part. Other ButtonIndex values leave both colours unchanged.
    /// </summary>
    private void SetColorBg(cs.CSBRPlayerInfo enemyInfo,DebriefItem itemData )
    {
        if (ButtonIndex == 1)
        {
            itemData.ForwardBg.GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(enemyInfo.PlayerColor);
            itemData.BackBg.GetComponent<UISprite>().color = DataCenter.Instance.player.color;
        }
        else if (ButtonIndex == 2)
        {
            itemData.BackBg.GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(enemyInfo.PlayerColor);
            itemData.ForwardBg.GetComponent<UISprite>().color = DataCenter.Instance.player.color;
        }
    }

    /// <summary>
    /// The grade is compared case-insensitively: s through d map to medals 1 through 5. Any other
    /// grade also gets medal 5.
    /// </summary>
    private void SetEvaluation(string evaluation,DebriefItem itemData)
    {
        if (evaluation.ToLower() == "s")
        {
            itemData.Medal.spriteName = "Scoring_Medal_1";
        }
        else if (evaluation.ToLower() == "a")
        {
            itemData.Medal.spriteName = "Scoring_Medal_2";
        }
        else if (evaluation.ToLower() == "b")
        {
            itemData.Medal.spriteName = "Scoring_Medal_3";
        }
        else if (evaluation.ToLower() == "c")
        {
            itemData.Medal.spriteName = "Scoring_Medal_4";
        }
        else if (evaluation.ToLower() == "d")
        {
            itemData.Medal.spriteName = "Scoring_Medal_5";
        }
        else
        {
            itemData.Medal.spriteName = "Scoring_Medal_5";
        }
    }

    /// <summary>
    /// Rank 0 shows the no-rank plate and ranks 1 to 4 show plates 1 to 4. Any other rank leaves
    /// the plate the row already had.
    /// </summary>
    private void SetRankSprite(int rank,int color,DebriefItem itemData)
    {
        if (rank == 0)
        {
            itemData.SpriteLeague.GetComponent<UISprite>().spriteName = "NoRank_1";
        }
        else if (rank == 1)
        {
            itemData.SpriteLeague.GetComponent<UISprite>().spriteName = "Ranking_Plate1";
        }
        else if (rank == 2)
        {
            itemData.SpriteLeague.GetComponent<UISprite>().spriteName = "Ranking_Plate2";
        }
        else if (rank == 3)
        {
            itemData.SpriteLeague.GetComponent<UISprite>().spriteName = "Ranking_Plate3";

        }
        else if (rank == 4)
        {
            itemData.SpriteLeague.GetComponent<UISprite>().spriteName = "Ranking_Plate4";
        }
    }

    /// <summary>
    /// Always sets exactly three stars, all tinted with the colour index. A star is visible when
    /// star is greater than its index. For example, star 2 shows stars 0 and 1 and hides star 2; 3
    /// or more shows all three, and 0 shows none. Stars needs at least three elements.
    /// </summary>
    private void SetStarSprite(int star, int color, DebriefItem itemData)
    {
        for (int i = 0; i < 3; i++)
        {
            itemData.Stars[i].GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(color);
            itemData.Stars[i].GetComponent<UISprite>().alpha = star > i ? 1 : 0;
        }
    }

    /// <summary>
    /// Turns every element off, then turns on those whose index appears in index1. The indices are
    /// matched in one forward pass, so they must be ascending: (1, 3) turns on elements 1 and 3,
    /// but (3, 1) turns on only 3. An index not below item.Length matches nothing, so passing it
    /// turns every element off.
    /// </summary>
    private void SetCircleAndLineFaultFlagActive(GameObject[] item, params int[] index1)
    {
        int countnumber = index1.Length;
        int number = 0;
        for (int i = 0; i < item.Length; i++)
        {
            item[i].SetActive(false);
            if (number < countnumber)
            {
                if (index1[number] == i)
                {
                    item[i].SetActive(true);
                    number++;
                }
            }
        }
    }

    /// <summary>
    /// Toggles each element's parent rather than the element itself, leaving only the parent of
    /// item[index1] active. An out-of-range index1 turns every parent off.
    /// </summary>
    private void SetGameObjectFlag(GameObject[] item, int index1)
    {
        for (int i = 0; i < item.Length; i++)
        {
            if (index1 == i)
            {
                item[i].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                item[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    private void SetColorFlag(UISprite flagSprite, Color colorflag)
    {
        flagSprite.color = colorflag;
    }

    private int CalculateBgColor(int index)
    {
        return index = index + 1;
    }

    /// <summary>
    /// Draws the progress path on a row. index (unlock level 1 to 4) picks which Circle and
    /// LinePath elements are shown. ButtonIndex and Fault together pick which flag is shown and
    /// whose colour it takes. MaxPosition sets FaultCircle, the flag slot and ForwardBg's fill.
    /// BaseCamp marks one circle as the base. An index outside 1..4, or a Fault other than 0 or 1,
    /// leaves the circles, flags and fill unchanged.
    /// </summary>
    private void SetUnLockCriclePosition(int index, int colorIndex,int BaseCamp,int Fault,int MaxPosition,DebriefItem itemData)
    {
        bool reachedEnd = false;
        // A MaxPosition of 4 is treated as 3 for indexing, since Flag and the positions only go up
        // to 3, and reachedEnd records that the end was reached. In that case every fill below is forced
        // to 1.
        if (MaxPosition == 4)
        {
            MaxPosition--;
            reachedEnd = true;
        }

        // FlagIndex is lowered only where flag MaxPosition minus one is shown, so SetColorFlag
        // always tints the flag that SetGameObjectFlag just made visible.
        int FlagIndex = MaxPosition;
        //解锁1状态下,到据点1（0）
        if (index == 1)
        {
            //圆点设置
            SetCircleAndLineFaultFlagActive(itemData.Circle, 3);
            //线段设置
            SetCircleAndLineFaultFlagActive(itemData.LinePath, 0);
            //左边玩家状态
            if (ButtonIndex == 1)
            {
                // On tab 1, Fault 1 shows flag 3 in the player's colour and a fill with 0.05
                // added. Fault 0 shows the flag one before MaxPosition in the enemy colour with a
                // plain fill. For example, MaxPosition 2 gives a fill of 0.55 in the first case,
                // or flag 1 and a fill of 0.5 in the second. reachedEnd forces the fill to 1.
                if (Fault == 1)
                {
                    // In this branch reachedEnd passes 4 to FaultCircle, while the matching
                    // branches for the other unlock levels pass MaxPosition.
                    if (reachedEnd)
                    {
                        SetCircleAndLineFaultFlagActive(itemData.FaultCircle, 4);
                    }
                    else
                    {
                        SetCircleAndLineFaultFlagActive(itemData.FaultCircle, MaxPosition);
                    }
                    SetGameObjectFlag(itemData.Flag, 3);
                    SetColorFlag(itemData.Flag[3].GetComponent<UISprite>(), DataCenter.Instance.player.color);
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f+0.05f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
                else if (Fault == 0)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, 4);
                    if (reachedEnd)
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition);
                    }
                    else
                    {
                        // Flag[MaxPosition - 1] is read on this path, so MaxPosition must be at
                        // least 1 when the end was not reached.
                        SetGameObjectFlag(itemData.Flag, MaxPosition -1);
                        FlagIndex = MaxPosition-1;
                    }
                    SetColorFlag(itemData.Flag[FlagIndex].GetComponent<UISprite>(),ColorTool.GetColorFromIndex(colorIndex));
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }

                }
            }
            else if (ButtonIndex == 2)
            {
                //右边玩家状态
                if (Fault == 0)
                {
                    // Tab 2 swaps the Fault cases relative to tab 1: Fault 0 shows flag 3 in the
                    // enemy colour with the extra 0.05 fill, and Fault 1 shows the flag one before
                    // MaxPosition in the player's colour.
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, MaxPosition);
                    SetGameObjectFlag(itemData.Flag, 3);
                    SetColorFlag(itemData.Flag[3].GetComponent<UISprite>(), ColorTool.GetColorFromIndex(colorIndex));
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f+0.05f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
                else if (Fault == 1)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle,4);
                    if (reachedEnd)
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition);
                    }
                    else
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition -1);
                        FlagIndex = MaxPosition - 1;
                    }
                    SetColorFlag(itemData.Flag[FlagIndex].GetComponent<UISprite>(), DataCenter.Instance.player.color);
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
            }
        }
            //解锁二状态下,到据点二（1）
        else if (index == 2)
        {
            //圆点设置
            SetCircleAndLineFaultFlagActive(itemData.Circle, 1, 3);
            //线段设置
            SetCircleAndLineFaultFlagActive(itemData.LinePath, 1);
            // Same tab and Fault handling as unlock level 1. The calls above show circles 1 and 3,
            // and LinePath element 1.
            if (ButtonIndex == 1)
            {
                //左边玩家状态
                if (Fault == 1)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, MaxPosition);
                    SetGameObjectFlag(itemData.Flag, 3);
                    SetColorFlag(itemData.Flag[3].GetComponent<UISprite>(), DataCenter.Instance.player.color);
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f+0.05f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
                else if (Fault == 0)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, 4);
                    if (reachedEnd)
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition);
                    }
                    else
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition -1);
                        FlagIndex = MaxPosition - 1;
                    }                    
                    SetColorFlag(itemData.Flag[FlagIndex].GetComponent<UISprite>(), ColorTool.GetColorFromIndex(colorIndex));
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
            }
                //右边玩家状态
            else if (ButtonIndex == 2)
            {
                if (Fault == 0)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, MaxPosition);
                    SetGameObjectFlag(itemData.Flag, 3);
                    SetColorFlag(itemData.Flag[3].GetComponent<UISprite>(), ColorTool.GetColorFromIndex(colorIndex));
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f + 0.05f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
                else if (Fault == 1)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, 4);
                    if (reachedEnd)
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition);
                    }
                    else
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition -1);
                        FlagIndex = MaxPosition - 1;
                    }    
                    SetColorFlag(itemData.Flag[FlagIndex].GetComponent<UISprite>(), DataCenter.Instance.player.color);
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
            }
        }
            //解锁3状态下,到据点3（2）
        else if (index == 3)
        {
            //圆点设置
            SetCircleAndLineFaultFlagActive(itemData.Circle, 1, 2, 3);
            //线段设置
            SetCircleAndLineFaultFlagActive(itemData.LinePath, 2);
            //左边玩家状态
            if (ButtonIndex == 1)
            {
                // Unlock level 3 shows circles 1, 2 and 3, and LinePath element 2. The rest
                // mirrors the earlier levels.
                if (Fault == 1)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, MaxPosition);
                    SetGameObjectFlag(itemData.Flag, 3);
                    SetColorFlag(itemData.Flag[3].GetComponent<UISprite>(), DataCenter.Instance.player.color);
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f + 0.05f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
                else if (Fault == 0)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, 4);
                    if (reachedEnd)
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition);
                    }
                    else
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition -1);
                        FlagIndex = MaxPosition - 1;
                    }   
                    SetColorFlag(itemData.Flag[FlagIndex].GetComponent<UISprite>(), ColorTool.GetColorFromIndex(colorIndex));
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
            }
            else if (ButtonIndex == 2)
            //右边玩家状态
            {
                if (Fault == 0)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, MaxPosition);
                    SetGameObjectFlag(itemData.Flag, 3);
                    SetColorFlag(itemData.Flag[3].GetComponent<UISprite>(), ColorTool.GetColorFromIndex(colorIndex));
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f + 0.05f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
                else if (Fault == 1)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, 4);
                    if (reachedEnd)
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition);
                    }
                    else
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition -1);
                        FlagIndex = MaxPosition - 1;
                    }   
                    SetColorFlag(itemData.Flag[FlagIndex].GetComponent<UISprite>(), DataCenter.Instance.player.color);
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
            }
        }
            //解锁4状态下,到据点4(3)
        else if (index == 4)
        {
            //圆点设置
            SetCircleAndLineFaultFlagActive(itemData.Circle, 0, 1, 2, 3);
            //线段设置
            SetCircleAndLineFaultFlagActive(itemData.LinePath, 3);
            //左边玩家状态
            if (ButtonIndex == 1)
            {
                // Unlock level 4 shows all four circles (0 to 3) and LinePath element 3. Each
                // LinePath index here equals the unlock level minus one.
                if (Fault == 1)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, MaxPosition);
                    SetGameObjectFlag(itemData.Flag, 3);
                    SetColorFlag(itemData.Flag[3].GetComponent<UISprite>(), DataCenter.Instance.player.color);
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f+0.05f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
                else if (Fault == 0)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, 4);
                    if (reachedEnd)
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition);
                    }
                    else
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition - 1);
                        FlagIndex = MaxPosition - 1;
                    }  
                    SetColorFlag(itemData.Flag[FlagIndex].GetComponent<UISprite>(), ColorTool.GetColorFromIndex(colorIndex));
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
            }
            //右边玩家状态
            else if (ButtonIndex == 2)
            {
                if (Fault == 0)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, MaxPosition);
                    SetGameObjectFlag(itemData.Flag, 3);
                    SetColorFlag(itemData.Flag[3].GetComponent<UISprite>(), ColorTool.GetColorFromIndex(colorIndex));
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f + 0.05f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
                else if (Fault == 1)
                {
                    SetCircleAndLineFaultFlagActive(itemData.FaultCircle, 4);
                    if (reachedEnd)
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition);
                    }
                    else
                    {
                        SetGameObjectFlag(itemData.Flag, MaxPosition - 1);
                        FlagIndex = MaxPosition - 1;
                    }   
                    SetColorFlag(itemData.Flag[FlagIndex].GetComponent<UISprite>(), DataCenter.Instance.player.color);
                    itemData.ForwardBg.GetComponent<UISprite>().fillAmount = MaxPosition / 4f;
                    if (reachedEnd)
                    {
                        itemData.ForwardBg.GetComponent<UISprite>().fillAmount = 1f;
                    }
                }
            }
        }


        // HqPosition is 1-based, so subtracting one gives the circle index that gets the square
        // mask. This step must come after the circle selection above, because it checks
        // activeSelf. For example, HqPosition 2 at unlock level 1 points to circle 1, which level
        // 1 turned off, so only the error is logged. Values outside 1..4 change nothing.
        BaseCamp = BaseCamp - 1;
        //防守设备设置
        if (BaseCamp == 0)
        {
            if (itemData.Circle[0].activeSelf)
            {
                itemData.Circle[0].GetComponent<UISprite>().spriteName = "Scoring_path_mask_square";
            }
            else
            {
                // The base circle stays hidden, and the row is still shown.
                Debug.LogError("Scevice is fault");
              
            }
        }
        else if (BaseCamp == 1)
        {
            if (itemData.Circle[1].activeSelf)
            {
                itemData.Circle[1].GetComponent<UISprite>().spriteName = "Scoring_path_mask_square";
            }
            else
            {
                Debug.LogError("Scevice is fault");

            }
        }

        else if (BaseCamp == 2)
        {
            if (itemData.Circle[2].activeSelf)
            {
                itemData.Circle[2].GetComponent<UISprite>().spriteName = "Scoring_path_mask_square";
            }
            else
            {
                Debug.LogError("Scevice is fault");

            }
        }
        else if (BaseCamp == 3)
        {
            if (itemData.Circle[3].activeSelf)
            {
                itemData.Circle[3].GetComponent<UISprite>().spriteName = "Scoring_path_mask_square";
            }
            else
            {
                Debug.LogError("Scevice is fault");

            }
        }
    }
}
