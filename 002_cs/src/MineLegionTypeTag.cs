/*
 * Runs the player's own-legion page. It shows the alliance's name, Elo, join condition, member
 * count, notice and insignia from LegionSystemMgr, and switches among three list tabs: members,
 * log entries and join applications. OnClic is the entry point on every visit. It takes over the
 * manager's ForwardGameObjectContext slot, requests fresh alliance info, fills the page at once
 * from cached data, then opens the members tab through LegionMemberFunction. Each tab handler
 * restores the previous tab button held in ForwardButton, highlights the new one and rebuilds its
 * LoopScrollView from the manager's lists. Changes to the join condition and the notice go back
 * through AllianceChgInfoReq, and quitting goes through a yes/no dialog before AllianceQuitReq.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using cs;

/// <summary>
/// Page component built on LegionBaseTag. Start wires the buttons and the apply-push listener once,
/// while the OnClic override refreshes the page on every visit.
/// </summary>
public class MineLegionTypeTag : LegionBaseTag 
{
    /// <summary>
    /// InsigniaIcon takes the emblem sprite and InsigniaSpriteIcon the tint. MineLegionInit derives
    /// both from AllianceSignet.
    /// </summary>
    public UISprite InsigniaIcon;
    public UISprite InsigniaSpriteIcon;
    public UILabel LegionNameLabel;
    public UILabel SumEloLabel;
    /// <summary>
    /// Shows the text for the current join condition and is kept in step with AddtionIndex.
    /// </summary>
    public UILabel LegionJoinAdtion;
    public UILabel LegionMember;
    public UILabel LegionDescription;
    /// <summary>
    /// Holds the notice as typed; while editing, Update copies it into LegionDescription every
    /// frame and checks its length.
    /// </summary>
    public UILabel LegionDescriptionInputText;
	public GameObject LegionMineLegionContext;
	public GameObject HelpIconButton;
	public GameObject LegionMemberButton;
    public GameObject RescueInfoButton;
    public GameObject ApplcationInfoButton;
    public GameObject LegionExitButton;
    public GameObject HelpUI;
    public GameObject HelpClose;
    /// <summary>
    /// Tab button currently highlighted; it is shared by the members, log and applications handlers
    /// so that each can undo the previous tab's highlight and hide its list.
    /// </summary>
    GameObject ForwardButton;
    /// <summary>
    /// Visible only when the player's LegionPosition is 3; each click advances the join condition
    /// one step.
    /// </summary>
    public GameObject EditorCoditionButton;
    public GameObject RememberDiary;
    public GameObject LegionLogDiary;
    public GameObject ApplyLegionDiary;
    /// <summary>
    /// Notice input, visible under the same position check as the condition button; a click on it
    /// starts editing, and a click on LegionNoticeMask then asks whether to save.
    /// </summary>
    public GameObject LegionNotice;
    public GameObject LegionNoticeMask;
    public GameObject MaskHelpUI;
    /// <summary>
    /// Text keys in cycle order; AddtionIndex indexes this list and is sent to the server as index
    /// + 1, so 0..2 become 1..3.
    /// </summary>
    private List<String> AddtionTag = new List<String>(){ "LegionAddtion_1", "LegionAddtion_2", "LegionAddtion_3" };
    private int AddtionIndex ;
    /// <summary>
    /// True while the notice is being edited; it drives the mask's visibility and the per-frame
    /// mirroring in Update.
    /// </summary>
    private bool LegionChangeFlag = false;
    /// <summary>
    /// Set once the over-length warning has been shown, so it is not shown again every frame until
    /// the text is back within the limit.
    /// </summary>
    private bool showTip = false;
    /// <summary>
    /// Members list view, taken from the members tab button's LegionScrollView.
    /// </summary>
    private LoopScrollView LoopScrollViewCollection1;
    /// <summary>
    /// Members view kept for OnTimer1, which resets its scroll position half a second after a
    /// rebuild.
    /// </summary>
    private LoopScrollView LoopScrollViewCollectionMyRember;
    /// <summary>
    /// Log list view; LoopScrollViewCollection3 is the applications list view.
    /// </summary>
    private LoopScrollView LoopScrollViewCollection2;
    private LoopScrollView LoopScrollViewCollection3;
    /// <summary>
    /// Applications view, set only after that tab has been opened, so an apply push can rebuild it.
    /// </summary>
    private LoopScrollView LoopScrollViewCollectionUpdate;

    /// <summary>
    /// Most recently created yes/no dialog; the exit dialog and the notice dialog share it, and
    /// both cancel handlers destroy whatever it holds.
    /// </summary>
    MessageValidationDlg m_messageValidationDlg;
    
    void Start () 
	{
		// NGUI click hooks; the help close button and the help mask both close the help panel.
		UIEventListener.Get(HelpIconButton).onClick = OnHelpIcon;
		UIEventListener.Get(LegionMemberButton).onClick = OnLegionMember;
        UIEventListener.Get(RescueInfoButton).onClick = OnRescueInfo;
        UIEventListener.Get(ApplcationInfoButton).onClick = OnApplcationInfo;
        UIEventListener.Get(LegionExitButton).onClick = OnLegionExit;
        UIEventListener.Get(HelpClose).onClick = OnIntroductionExit;
        UIEventListener.Get(EditorCoditionButton).onClick = OnEditorCodition;
        UIEventListener.Get(MaskHelpUI).onClick = OnIntroductionExit;
        UIEventListener.Get(LegionNotice).onClick = ChangeNotice;
        UIEventListener.Get(LegionNoticeMask).onClick = ChangeTrueNotice;
        // The listener rebuilds the applications list when the server pushes a new request.
        Messenger.AddListener("MSG_LEGION_APPLYITEM", LegionApplyItemUpdate);
        Initilize();
        // Caps the description label's line count with the same Notice_Num value that limits the
        // input's characters.
        LegionDescription.maxLineCount = LegionSystemMgr.Instance().Notice_Num;
    }

    /// <summary>
    /// Resets per-visit visibility. The edit controls are hidden first and shown only at position
    /// 3, so a page reused after a position change does not keep stale controls.
    /// </summary>
    void Initilize()
    {
        EditorCoditionButton.SetActive(false);
        LegionNotice.SetActive(false);
        if (DataCenter.Instance.player.LegionPosition == 3)
        {
            EditorCoditionButton.SetActive(true);
            LegionNotice.SetActive(true);
            // Input limit comes from LegionSystemMgr.Notice_Num; Update separately warns when the
            // text goes past the same number.
            LegionNotice.GetComponent<UIInput>().maxChars = LegionSystemMgr.Instance().Notice_Num;
        }
        ApplcationInfoButton.SetActive(true);
        RescueInfoButton.SetActive(true);
        HelpUI.SetActive(false);
    }

    /// <summary>
    /// Enters notice editing; the mask it shows covers the page, so the next click outside the
    /// input lands on ChangeTrueNotice.
    /// </summary>
    void ChangeNotice(GameObject go)
    {
        LegionChangeFlag = true;
        LegionNoticeMask.SetActive(LegionChangeFlag);
    }
    /// <summary>
    /// Opens a yes/no dialog; Yes goes to ChangeSaveNotice and No to MessageDestroy1, which reverts
    /// the text.
    /// </summary>
    void ChangeTrueNotice(GameObject go)
    {
        m_messageValidationDlg = MessageValidationDlg.CreateYesNoValidation(string.Empty, GameTools.GetText("NoticeSaveSuccess"), ChangeSaveNotice, MessageDestroy1, null);
    }

    /// <summary>
    /// Leaves editing and sends the notice together with the current join condition, since
    /// AllianceChgInfoReq takes both.
    /// </summary>
    void ChangeSaveNotice()
    {
        LegionChangeFlag = false;
        LegionNoticeMask.SetActive(LegionChangeFlag);
        LegionNotice.GetComponent<UIInput>().text = LegionNotice.GetComponent<UIInput>().text;
        LegionSystemMgr.Instance().AllianceChgInfoReq(AddtionIndex+1, LegionDescription.text);
    }

    /// <summary>
    /// While editing, mirrors the typed notice into the description label each frame. It warns once
    /// when the text passes Notice_Num and re-arms the warning when the text shrinks back. Example
    /// with Notice_Num 50: the 51st character shows the tip, later characters do not, deleting back
    /// to 50 clears showTip, and typing a 51st character again shows it again.
    /// </summary>
    void Update() 
    {
        if (LegionNotice.activeSelf && LegionChangeFlag)
        {
            LegionDescription.text = LegionDescriptionInputText.text;
            if (LegionDescriptionInputText.text.Length > LegionSystemMgr.Instance().Notice_Num && !showTip)
            {
                MessageTips.CreateWarningTips(GameTools.GetText("LegionTotalNumTip"), null);
                showTip = true;
            }
            if (LegionDescriptionInputText.text.Length <= LegionSystemMgr.Instance().Notice_Num)
            {
                showTip = false;
            }
        }
    }

    /// <summary>
    /// Cycles the join condition 0 → 1 → 2 → 0 and updates the label at once.
    /// </summary>
    void OnEditorCodition(GameObject go)
    {
        AddtionIndex++;
        if (AddtionIndex >= AddtionTag.Count)
        {
            AddtionIndex = 0;
        }
        LegionJoinAdtion.text = GameTools.GetText(AddtionTag[AddtionIndex]);
        // Removing any pending OnTimer before setting a new one restarts the one-second wait, so
        // repeated clicks do not stack several pending requests.
        Framework.GameKernel.Get<Framework.GlobalTimer>().RemoveTimer(OnTimer);
        Framework.GameKernel.Get<Framework.GlobalTimer>().SetTimer(1f, OnTimer);
    }

    /// <summary>
    /// Sends the chosen join condition with the current description, then removes itself so it runs
    /// once per setting.
    /// </summary>
    void OnTimer(float deltaTime)
    {
        LegionSystemMgr.Instance().AllianceChgInfoReq(AddtionIndex+1, LegionDescription.text);
        Framework.GameKernel.Get<Framework.GlobalTimer>().RemoveTimer(OnTimer);
    }

    void OnIntroductionExit(GameObject go)
    {
        HelpUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called each time this page's tab is chosen. It hides whatever context the manager last
    /// showed, shows this one and records it, so only one legion page is visible at a time.
    /// </summary>
    override public void OnClic()
    {
        Initilize();
        // Keeps the mask in line with an edit that was still open when the page was left.
        LegionNoticeMask.SetActive(LegionChangeFlag);
        int id = DataCenter.Instance.player.LegionID;
        if (LegionSystemMgr.Instance().ForwardGameObjectContext != null)
        {
            LegionSystemMgr.Instance().ForwardGameObjectContext.SetActive(false);
        }
        LegionMineLegionContext.SetActive(true);
        LegionSystemMgr.Instance().ForwardGameObjectContext = LegionMineLegionContext;
        // MineLegionInit is passed as the reply callback and is also called right away, so cached
        // data shows at once and is redrawn when the reply arrives.
        LegionSystemMgr.Instance().GetAllianceInfoReq(id, MineLegionInit);
        MineLegionInit();
        HelpUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the header from LegionSystemMgr.AllianceInfoSelf and then opens the members tab. If
    /// the join condition matches none of the three cases, the label and AddtionIndex keep their
    /// earlier values.
    /// </summary>
    void MineLegionInit()
     {
         cs.AllianceInfoType AllianceInfoSelf = LegionSystemMgr.Instance().AllianceInfoSelf;
         SumEloLabel.text = AllianceInfoSelf.AllianceElo.ToString();
        if (AllianceInfoSelf.AllianceName != null)
        {
            LegionNameLabel.text = AllianceInfoSelf.AllianceName;
        }
        // 设置页面加入条件

        if (AllianceInfoSelf.AllianceJoinCond == cs.EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_CAN)
        {
            LegionJoinAdtion.text = GameTools.GetText("LegionAddtion_1");
            AddtionIndex = 0;
        }
        else if (AllianceInfoSelf.AllianceJoinCond == cs.EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_APPLY)
        {
            LegionJoinAdtion.text = GameTools.GetText("LegionAddtion_2");
            AddtionIndex = 1;
        }
        else if (AllianceInfoSelf.AllianceJoinCond == cs.EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_FORBID)
        {
            LegionJoinAdtion.text = GameTools.GetText("LegionAddtion_3");
            AddtionIndex = 2;
        }

        if (LegionSystemMgr.Instance().AllianceMemNum.ToString()!= null && LegionSystemMgr.Instance().AllianceMemMax.ToString()!= null)
        {
            // Shown as current/max members, e.g. "12/30".
            LegionMember.text = LegionSystemMgr.Instance().AllianceMemNum.ToString() + "/" + LegionSystemMgr.Instance().AllianceMemMax.ToString();
        }
        if (LegionSystemMgr.Instance().AllianceInfoSelf.AllianceIntro != null)
        {
            // Loads the stored intro into both the label and the input, so editing starts from the
            // saved text.
            LegionDescription.text = LegionSystemMgr.Instance().AllianceInfoSelf.AllianceIntro;
            LegionNotice.GetComponent<UIInput>().text = LegionSystemMgr.Instance().AllianceInfoSelf.AllianceIntro;
        }
        // AllianceSignet packs a color row and an emblem: tens after subtracting 1 select the
        // color, units select the emblem. Example: 23 gives (22)/10 = 2 for the color index and 22
        // % 10 = 2, so the sprite is "LegionLogo3".
        int Index = AllianceInfoSelf.AllianceSignet;
        int IconOrder = (Index - 1) / 10;
        int SignalOrder = (Index - 1) % 10;
        // A signet of 0 gives (−1) % 10 = −1 because the C# remainder keeps the dividend's sign,
        // so the insignia is left unchanged.
        if (SignalOrder >= 0)
        {
            InsigniaIcon.spriteName = "LegionLogo" + (SignalOrder + 1).ToString();
            InsigniaSpriteIcon.color = ColorTool.GetColorFromIndex(IconOrder);
        }

        // Opens the members tab as the default view of the page.
        LegionMemberFunction(LegionMemberButton);
    }
    void OnHelpIcon(GameObject go)
    {      
        HelpUI.gameObject.SetActive(true);
    }
     /// <summary>
     /// Empties all three list containers. The child count is read first and GetChild(0) is
     /// destroyed each time, because DestroyImmediate removes the child at once and shifts the rest
     /// down. Each parent is activated along the way.
     /// </summary>
     void DestroyChild()
     {
         int ChildrenNum = RememberDiary.transform.childCount;
         RememberDiary.transform.parent.gameObject.SetActive(true);
         for (int i = 0; i < ChildrenNum; i++)
         {
             DestroyImmediate(RememberDiary.transform.GetChild(0).gameObject);
         }
         ChildrenNum = LegionLogDiary.transform.childCount;
         LegionLogDiary.transform.parent.gameObject.SetActive(true);
         for (int i = 0; i < ChildrenNum; i++)
         {
             DestroyImmediate(LegionLogDiary.transform.GetChild(0).gameObject);
         }
         ChildrenNum = ApplyLegionDiary.transform.childCount;
         ApplyLegionDiary.transform.parent.gameObject.SetActive(true);
         for (int i = 0; i < ChildrenNum; i++)
         {
             DestroyImmediate(ApplyLegionDiary.transform.GetChild(0).gameObject);
         }
     }
    void OnLegionMember(GameObject go)
    {
		OnClic();
    }
    /// <summary>
    /// Members tab handler. If another tab button was active, it restores that button to white and
    /// hides its scroll view, panel and scrollbar. It then highlights this button with color index
    /// 1 and shows its view. Choosing the same button again skips the restore step and just
    /// rebuilds the list.
    /// </summary>
    void LegionMemberFunction(GameObject go)
    {
        if (ForwardButton != null && ForwardButton != go)
        {
            ForwardButton.GetComponentInChildren<UISprite>().color = Color.white;
            LoopScrollView previousScrollView = ForwardButton.GetComponent<LegionScrollView>().LoopScrollViewLegion;
            previousScrollView.ScrollView.gameObject .SetActive(false);
            previousScrollView.gameObject.SetActive(false);
            previousScrollView.ScrollBarBg.transform.parent.gameObject.SetActive(false);
        }
        ForwardButton = go;
        ForwardButton.GetComponentInChildren<UISprite>().color = ColorTool.GetColorFromIndex(1);
        LoopScrollView buttonScrollView = go.GetComponent<LegionScrollView>().LoopScrollViewLegion;
        // If the button has no LegionScrollView list, the members view kept from an earlier call
        // is rebuilt instead.
        if(buttonScrollView != null)
        {
            LoopScrollViewCollection1 = buttonScrollView;
            LoopScrollViewCollection1.gameObject.SetActive(true);
            LoopScrollViewCollection1.ScrollView.gameObject.SetActive(true);
            LoopScrollViewCollection1.ScrollBarBg.transform.parent.gameObject.SetActive(true);
        }
        GenerateRememberLegionItem(LoopScrollViewCollection1);
    }

    /// <summary>
    /// Sort comparer: a higher MemType comes first, ties fall to rank, then to level, all
    /// descending.
    /// </summary>
    int CompareDinosByPosition(cs.AllianceMemInfoType a, cs.AllianceMemInfoType b)
    {
        if (a.MemType > b.MemType)
            return -1;
        if (a.MemType == b.MemType)
            return CompareDinosByRank(a, b);
        return 1;
    }

    int CompareDinosByRank(cs.AllianceMemInfoType a, cs.AllianceMemInfoType b)
    {
        if (a.PlayerBaseInfo.PlayerRank > b.PlayerBaseInfo.PlayerRank)
            return -1;
        if (a.PlayerBaseInfo.PlayerRank == b.PlayerBaseInfo.PlayerRank)
            return CompareDinosByLevel(a, b);
        return 1;
    }
    /// <summary>
    /// The higher level comes first; equal levels return 1 rather than 0.
    /// </summary>
    int CompareDinosByLevel(cs.AllianceMemInfoType a, cs.AllianceMemInfoType b)
    {
        if (a.PlayerBaseInfo.PlayerLevel > b.PlayerBaseInfo.PlayerLevel)
            return -1;
        return 1;
    }
    /// <summary>
    /// Rebuilds the members list. It clears RememberDiary's children, hands RememberDiary to the
    /// manager as GameObjectDiary, and sorts the manager's own AllianceMem list in place. It then
    /// copies each member into a LegionRemeberInfo row for the loop scroll view.
    /// </summary>
    void GenerateRememberLegionItem(LoopScrollView LoopScrollViewCollection)
    {
        int ChildrenNum = RememberDiary.transform.childCount;
        RememberDiary.transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < ChildrenNum; i++)
        {
            DestroyImmediate(RememberDiary.transform.GetChild(0).gameObject);
        }
        LegionSystemMgr.Instance().GameObjectDiary = RememberDiary;
        ChildrenNum = 0;

        List<LoopItemData> LoopItemDataList = new List<LoopItemData>();
        ChildrenNum = LegionSystemMgr.Instance().AllianceMem.Count;

        List<cs.AllianceMemInfoType> AllianceMem = LegionSystemMgr.Instance().AllianceMem;
        // List.Sort reorders the manager's list object itself, so other readers of AllianceMem
        // also see the sorted order.
        AllianceMem.Sort(CompareDinosByPosition);
        for (int i = 0; i < LegionSystemMgr.Instance().AllianceMem.Count; i++)
     {
         LegionRemeberInfo LegionRemeberInfo = new LegionRemeberInfo();
         LegionRemeberInfo.MemType = AllianceMem[i].MemType;
         LegionRemeberInfo.PlayerName = AllianceMem[i].PlayerBaseInfo.PlayerName;
         LegionRemeberInfo.PlayerID = AllianceMem[i].PlayerBaseInfo.PlayerID;
         LegionRemeberInfo.PlayerLevel = AllianceMem[i].PlayerBaseInfo.PlayerLevel;
         LegionRemeberInfo.PlayerElo = AllianceMem[i].PlayerBaseInfo.PlayerElo;
         LegionRemeberInfo.PlayerRank = AllianceMem[i].PlayerBaseInfo.PlayerRank;
         LegionRemeberInfo.PlayerStar = AllianceMem[i].PlayerBaseInfo.PlayerStar;
         LegionRemeberInfo.PlayerColor = AllianceMem[i].PlayerBaseInfo.PlayerColor; 
         LoopItemData LoopItemData = new LoopItemDataLegionRemeberItem(LegionRemeberInfo);
         LoopItemDataList.Add(LoopItemData);
        }
        LoopScrollViewCollection.InitData(LoopItemDataList);
        // InitOnClick runs only when the view reports InitFlag, between InitData and Init.
        if (LoopScrollViewCollection.InitFlag)
        {
            LoopScrollViewCollection.InitOnClick();
        }
        // GenerateInitItem is the per-item fill callback the loop view uses for each visible row.
        LoopScrollViewCollection.Init(LoopItemDataList, GenerateInitItem);
        LoopScrollViewCollectionMyRember = LoopScrollViewCollection;
        // Resets the scroll position half a second later through OnTimer1, which removes itself
        // after one run.
        Framework.GameKernel.Get<Framework.GlobalTimer>().SetTimer(0.5f, OnTimer1);
    }
    void OnTimer1(float deltaTime)
    {
        LoopScrollViewCollectionMyRember.GetComponent<UIDraggablePanel>().ResetPosition();
        Framework.GameKernel.Get<Framework.GlobalTimer>().RemoveTimer(OnTimer1);
    }
    /// <summary>
    /// Fills one recycled member row from its LegionRemeberInfo. The insignia comes from the
    /// player's own alliance signet, using the same tens/units split as MineLegionInit but without
    /// the negative check.
    /// </summary>
    void GenerateInitItem(LoopItemObject item, LoopItemData data)
    {
        LegionRemeberItem itemTemp = item.GetComponent<LegionRemeberItem>();
        LoopItemDataLegionRemeberItem LoopItemData = data as LoopItemDataLegionRemeberItem;
        itemTemp.PlayerID = LoopItemData.LegionRemeberInfo.PlayerID;
        itemTemp.ELO.text = LoopItemData.LegionRemeberInfo.PlayerElo.ToString();
        itemTemp.PlayerName.text = LoopItemData.LegionRemeberInfo.PlayerName.ToString();
        itemTemp.Lv.text = "lv " + LoopItemData.LegionRemeberInfo.PlayerLevel.ToString();
        int mIconOrder = (LegionSystemMgr.Instance().AllianceInfoSelf.AllianceSignet - 1) / 10;
        int mSignalOrder = (LegionSystemMgr.Instance().AllianceInfoSelf.AllianceSignet - 1) % 10;
        itemTemp.SingnalForward.spriteName = "LegionLogo" + (mSignalOrder + 1).ToString();
        itemTemp.SingnalBg.color = ColorTool.GetColorFromIndex(mIconOrder);
        // Ranks 0–4 map to a plate sprite; any other value leaves the row's sprite as it was.
        if (LoopItemData.LegionRemeberInfo.PlayerRank == 0)
        {
            itemTemp.RankSprite.spriteName = "NoRank";
        }
        else if (LoopItemData.LegionRemeberInfo.PlayerRank == 1)
        {
            itemTemp.RankSprite.spriteName = "Plate_1_bronze";
        }
        else if (LoopItemData.LegionRemeberInfo.PlayerRank == 2)
        {
            itemTemp.RankSprite.spriteName = "Plate_2_silver";
        }
        else if (LoopItemData.LegionRemeberInfo.PlayerRank == 3)
        {
            itemTemp.RankSprite.spriteName = "Plate_3_gold";
        }
        else if (LoopItemData.LegionRemeberInfo.PlayerRank == 4)
        {
            itemTemp.RankSprite.spriteName = "Plate_4_platinium";
        }
        itemTemp.LegionPositionIndex = LoopItemData.LegionRemeberInfo.MemType;
        // Every star gets the player's color, and only the first PlayerStar stars are opaque.
        // Example: with 5 stars and PlayerStar 3, stars 0–2 get alpha 1 and stars 3–4 get alpha 0.
        for (int i = 0; i < itemTemp.Stars.Count; i++)
        {
            itemTemp.Stars[i].GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(LoopItemData.LegionRemeberInfo.PlayerColor);
            float Color = (LoopItemData.LegionRemeberInfo.PlayerStar <= i) ? 0 : 1;
            itemTemp.Stars[i].GetComponent<UISprite>().alpha = Color;
        }
        // MemType 1, 2 and 3 select the position text; other values leave the label untouched.
        if (LoopItemData.LegionRemeberInfo.MemType == 1)
        {
            itemTemp.LegionPosition.text = GameTools.GetText("ENM_ALLIANCE_MEMBER_ORDINARY");
        }
        else if (LoopItemData.LegionRemeberInfo.MemType == 2)
        {
            itemTemp.LegionPosition.text = GameTools.GetText("ENM_ALLIANCE_MEMBER_CHIEF");
        }
        else if (LoopItemData.LegionRemeberInfo.MemType == 3)
        {
            itemTemp.LegionPosition.text = GameTools.GetText("ENM_ALLIANCE_MEMBER_PRESIDENT");
        }
    }
    /// <summary>
    /// Log tab handler, with the same restore and highlight steps as the members tab. The view is
    /// shown outside the null check, so a button without a list falls back to the log view kept
    /// from earlier.
    /// </summary>
    void OnRescueInfo(GameObject go)
    {
        if (ForwardButton != null && ForwardButton != go)
        {
            ForwardButton.GetComponentInChildren<UISprite>().color = Color.white;
            LoopScrollView previousScrollView = ForwardButton.GetComponent<LegionScrollView>().LoopScrollViewLegion;
            previousScrollView.ScrollView.gameObject.SetActive(false);
            previousScrollView.gameObject.SetActive(false);
            previousScrollView.ScrollBarBg.transform.parent.gameObject.SetActive(false);
        }
        ForwardButton = go;
        ForwardButton.GetComponentInChildren<UISprite>().color = ColorTool.GetColorFromIndex(1);
        LoopScrollView buttonScrollView = go.GetComponent<LegionScrollView>().LoopScrollViewLegion;
        if (buttonScrollView != null)
        {
            LoopScrollViewCollection2 = buttonScrollView;
        }
        LoopScrollViewCollection2.gameObject.SetActive(true);
        LoopScrollViewCollection2.ScrollView.gameObject.SetActive(true);
        LoopScrollViewCollection2.ScrollBarBg.transform.parent.gameObject.SetActive(true);
        GenerateLegionlogItem(LoopScrollViewCollection2);
    }
    /// <summary>
    /// Rebuilds the log list in the manager's AllianceLog order with no sorting. Each entry keeps
    /// its timestamp cast to int and its body text.
    /// </summary>
    void GenerateLegionlogItem(LoopScrollView LoopScrollViewCollection)
    {
        int ChildrenNum = LegionLogDiary.transform.childCount;
        LegionLogDiary.transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < ChildrenNum; i++)
        {
            DestroyImmediate(LegionLogDiary.transform.GetChild(0).gameObject);
        }
       
        ChildrenNum = 0;
        List<LoopItemData> LoopItemDataList = new List<LoopItemData>();
        ChildrenNum = LegionSystemMgr.Instance().AllianceLog.Count;
        List<cs.AllianceLog> AllianceLogArr = LegionSystemMgr.Instance().AllianceLog;
        for (int i = 0; i < AllianceLogArr.Count; i++)
        {
            LegionLogInfo LegionLogInfo = new LegionLogInfo();
            LegionLogInfo.Time = (int)AllianceLogArr[i].Ts;
            LegionLogInfo.Context = AllianceLogArr[i].Body;
            LoopItemData LoopItemData = new LoopItemDataLegionLogItem(LegionLogInfo);
            LoopItemDataList.Add(LoopItemData);
        }
        LoopScrollViewCollection.InitData(LoopItemDataList);
        if (LoopScrollViewCollection.InitFlag)
        {
            LoopScrollViewCollection.InitOnClick();
        }
        LoopScrollViewCollection.Init(LoopItemDataList, GenerateInitLogItem);
    }
    /// <summary>
    /// Formats the entry time through GameTools.GetTimeWithFormat as date, three spaces, then hours
    /// and minutes, e.g. "2020/01/31   14:05".
    /// </summary>
    void GenerateInitLogItem(LoopItemObject item, LoopItemData data)
    {
        LegionLogItem itemTemp = item.GetComponent<LegionLogItem>();
        LoopItemDataLegionLogItem LoopItemData = data as LoopItemDataLegionLogItem;
        System.DateTime dtStart = GameTools.GetTimeWithFormat(LoopItemData.LegionLogInfo.Time);
        itemTemp.Time.text = dtStart.ToString("yyyy/MM/dd   HH:mm");
        itemTemp.LabelContext.text = LoopItemData.LegionLogInfo.Context;
    }

    void OnApplcationInfo(GameObject go)
    {
        if (ForwardButton != null && ForwardButton != go)
        {
            ForwardButton.GetComponentInChildren<UISprite>().color = Color.white;
            LoopScrollView previousScrollView = ForwardButton.GetComponent<LegionScrollView>().LoopScrollViewLegion;
            previousScrollView.ScrollView.gameObject.SetActive(false);
            previousScrollView.gameObject.SetActive(false);
            previousScrollView.ScrollBarBg.transform.parent.gameObject.SetActive(false);
        }
        ForwardButton = go;
        ForwardButton.GetComponentInChildren<UISprite>().color = ColorTool.GetColorFromIndex(1);
        LoopScrollView buttonScrollView = go.GetComponent<LegionScrollView>().LoopScrollViewLegion;
        if (buttonScrollView != null)
        {
            LoopScrollViewCollection3 = buttonScrollView;
        }
        LoopScrollViewCollection3.gameObject.SetActive(true);
        LoopScrollViewCollection3.ScrollView.gameObject.SetActive(true);
        LoopScrollViewCollection3.ScrollBarBg.transform.parent.gameObject.SetActive(true);
        // The requests view is remembered so that an apply push (MSG_LEGION_APPLYITEM) can rebuild
        // it. A push that arrives before this tab has ever been opened is skipped.
        LoopScrollViewCollectionUpdate = LoopScrollViewCollection3;
        GenerateLegionApplyItem(LoopScrollViewCollection3);
    }

    /// <summary>
    /// Rebuilds from the manager's current csPlayerAllianceApplyPush list, even while another tab
    /// is in front.
    /// </summary>
    void LegionApplyItemUpdate()
    {
        if (LoopScrollViewCollectionUpdate == null)
        {
            return;
        }
        GenerateLegionApplyItem(LoopScrollViewCollectionUpdate);
    }

    /// <summary>
    /// Rebuilds the applications list. It clears ApplyLegionDiary, then builds one LegionApplyInfo
    /// per pending request. The raw push object is passed along too, so each row can keep the
    /// request it belongs to.
    /// </summary>
    void GenerateLegionApplyItem(LoopScrollView LoopScrollViewCollection)
    {
        int ChildrenNum = ApplyLegionDiary.transform.childCount;
        ApplyLegionDiary.transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < ChildrenNum; i++)
        {
            DestroyImmediate(ApplyLegionDiary.transform.GetChild(0).gameObject);
        }

        ChildrenNum = 0;
        List<LoopItemData> LoopItemDataList = new List<LoopItemData>();
        ChildrenNum = LegionSystemMgr.Instance().csPlayerAllianceApplyPush.Count;
        List<CSPlayerAllianceApplyPush> csPlayerAllianceApplyPush = LegionSystemMgr.Instance().csPlayerAllianceApplyPush;
        for (int i = 0; i < LegionSystemMgr.Instance().csPlayerAllianceApplyPush.Count; i++)
        {
            LegionApplyInfo LegionApplyInfo = new LegionApplyInfo();
            LegionApplyInfo.PlayerID = csPlayerAllianceApplyPush[i].PlayerBaseInfo.PlayerID;
            LegionApplyInfo.PlayerName = csPlayerAllianceApplyPush[i].PlayerBaseInfo.PlayerName;
            LegionApplyInfo.Time = (int)csPlayerAllianceApplyPush[i].ApplyTS;
            LegionApplyInfo.PlayerLevel = csPlayerAllianceApplyPush[i].PlayerBaseInfo.PlayerLevel;
            LegionApplyInfo.PlayerElo = csPlayerAllianceApplyPush[i].PlayerBaseInfo.PlayerElo;
            LegionApplyInfo.PlayerRank = csPlayerAllianceApplyPush[i].PlayerBaseInfo.PlayerRank;
            LegionApplyInfo.PlayerColor = csPlayerAllianceApplyPush[i].PlayerBaseInfo.PlayerColor;
            LegionApplyInfo.PlayerStar = csPlayerAllianceApplyPush[i].PlayerBaseInfo.PlayerStar;
            LoopItemData LoopItemData = new LoopItemDataLegionAttendItem(LegionApplyInfo, csPlayerAllianceApplyPush[i]);
            LoopItemDataList.Add(LoopItemData);
        }
        LoopScrollViewCollection.InitData(LoopItemDataList);
        if (LoopScrollViewCollection.InitFlag)
        {
            LoopScrollViewCollection.InitOnClick();

        }
        LoopScrollViewCollection.Init(LoopItemDataList, GenerateInitApplyItem);
    }
    /// <summary>
    /// Fills one request row. It stores the raw push on the row and shows rank, stars and color the
    /// same way as the member rows. The time is shown as the span since the request, using
    /// GameTools.GetTimeDifference and TimeSpanToStringChat.
    /// </summary>
    void GenerateInitApplyItem(LoopItemObject item, LoopItemData data)
    {
        LegionAttendItem itemTemp = item.GetComponent<LegionAttendItem>();
        LoopItemDataLegionAttendItem LoopItemData = data as LoopItemDataLegionAttendItem;
        itemTemp.PlayerID = LoopItemData.LegionApplyInfo.PlayerID;
        itemTemp.ELO.text = LoopItemData.LegionApplyInfo.PlayerElo.ToString();
        itemTemp.PlayerName.text = LoopItemData.LegionApplyInfo.PlayerName.ToString();
        itemTemp.Lv.text = "lv " + LoopItemData.LegionApplyInfo.PlayerLevel.ToString();
        itemTemp.CSPlayerAllianceApplyPush = LoopItemData.CSPlayerAllianceApplyPush;
  
        if (LoopItemData.LegionApplyInfo.PlayerRank == 0)
        {
            itemTemp.RankSprite.spriteName = "NoRank";
        }
        else if (LoopItemData.LegionApplyInfo.PlayerRank == 1)
        {
            itemTemp.RankSprite.spriteName = "Plate_1_bronze";
        }
        else if (LoopItemData.LegionApplyInfo.PlayerRank == 2)
        {
            itemTemp.RankSprite.spriteName = "Plate_2_silver";
        }
        else if (LoopItemData.LegionApplyInfo.PlayerRank == 3)
        {
            itemTemp.RankSprite.spriteName = "Plate_3_gold";
        }
        else if (LoopItemData.LegionApplyInfo.PlayerRank == 4)
        {
            itemTemp.RankSprite.spriteName = "Plate_4_platinium";
        }
        for (int i = 0; i < itemTemp.Stars.Count; i++)
        {
            itemTemp.Stars[i].GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(LoopItemData.LegionApplyInfo.PlayerColor);
            float Color = (LoopItemData.LegionApplyInfo.PlayerStar <= i) ? 0 : 1;
            itemTemp.Stars[i].GetComponent<UISprite>().alpha = Color;
        }
        itemTemp.ColorSprite.GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(LoopItemData.LegionApplyInfo.PlayerColor);
        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        TimeSpan TestTime = GameTools.GetTimeDifference(LoopItemData.LegionApplyInfo.Time);
        itemTemp.Time.text = GameTools.TimeSpanToStringChat(TestTime);
    }

    /// <summary>
    /// Asks for confirmation before quitting. Yes sends the quit request and No destroys the
    /// dialog.
    /// </summary>
    void OnLegionExit(GameObject go)
    {
        m_messageValidationDlg = MessageValidationDlg.CreateYesNoValidation(string.Empty, GameTools.GetText("ExitLegion"), ExitPassNet, MessageDestroy, null);
    }

    void ExitPassNet()
    {
        LegionSystemMgr.Instance().AllianceQuitReq();
    }

    void MessageDestroy()
    {
        Destroy(m_messageValidationDlg.gameObject);
    }

    /// <summary>
    /// Cancels notice editing. It leaves edit mode, restores the label and input from the manager's
    /// stored AllianceIntro so unsaved typing is dropped, and destroys the dialog.
    /// </summary>
    void MessageDestroy1()
    {
        LegionChangeFlag = false;
        LegionNoticeMask.SetActive(LegionChangeFlag);
        LegionDescription.text = LegionSystemMgr.Instance().AllianceInfoSelf.AllianceIntro;
        LegionNotice.GetComponent<UIInput>().text = LegionSystemMgr.Instance().AllianceInfoSelf.AllianceIntro;
        Destroy(m_messageValidationDlg.gameObject);
    }
}

/// <summary>
/// One member row, copied out of AllianceMemInfoType and its PlayerBaseInfo for the loop scroll
/// view.
/// </summary>
public class LegionRemeberInfo
{
    public int MemType;
    public string PlayerName;
    public int PlayerID;
    public int PlayerLevel;
    public int PlayerElo;
    public int PlayerRank;
    public int PlayerStar;
    public int PlayerColor;
}

/// <summary>
/// One log row; Time holds the entry's Ts cast to int and is turned into a date when the row is
/// filled.
/// </summary>
public class LegionLogInfo
{
    public int Time;
    public string Context;
}

/// <summary>
/// One join-request row; Time holds ApplyTS cast to int and is shown as time elapsed since the
/// request.
/// </summary>
public class LegionApplyInfo
{
    public int Time;
    public string PlayerName;
    public int PlayerID;
    public int PlayerLevel;
    public int PlayerElo;
    public int PlayerRank;
    public int PlayerStar;
    public int PlayerColor;
}
