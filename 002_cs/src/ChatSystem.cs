/*
 * Drives the chat panel that slides in from the screen edge, with a world channel and an alliance
 * channel. Awake and Start wire the UI, read limits from the resource dictionary and register
 * OnUpdateChatContext as the ChatMgr callback. Channel presses and the show and hide buttons
 * change buttonType and CursorShowFalse, and report both to ChatMgr. Incoming or sent messages
 * come back through OnUpdateChatContext, which appends them to the matching ChatMgr list and
 * rebuilds that channel's loop scroll view. Update runs every frame to track the input length, the
 * unread badge and the empty-channel tips.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using cs;
using Network;

public class ChatSystem : UIDialog
{
    //ChatSytem ChatButton Object.
    public GameObject InputButton; //Chat enter button.
    public GameObject[] ChatChannel; //Chat channel button.
    public GameObject PrefabChat; //Chat content in the prefab.
    public UIInput InputOj; //Input the chat channel. 
    public UILabel InputText; //Input chat content.
    public GameObject[] UiGrid; //Chat content parent.
    public GameObject[] UiGridParent; //Gameobject parent of chat content.
    public GameObject ShowCursorButton; //Cursor chat button to deploy.
    public GameObject FalseCursorButton; //Deployment shrinkage chat button.
    public GameObject Bg; //The background of the chat cursor.
    public GameObject LegionSprite; //If there is no legion, show of the legion.
    public GameObject AttentLegionButton; //Pay attention to the legion button.
    public GameObject UILegionButtonBg; //UI background color. 

    private List<Vector3> UiGridPosition = new List<Vector3>(); //UiGrid Content parent of the overall situation.
    private bool CursorShowFalse; //Determine whether the visible state of the chat.
    private float TransformX; //Moving distance.
    public LoopScrollView LoopScrollViewCollectionWorld; //The world of chat scroll column.
    public LoopScrollView LoopScrollViewCollectionSociaty; //Alliance chat scroll column.                         
    public UILabel ChatItemNum; //Number of news after the Pull-down.
    /// <summary>
    /// Visible width of the input's clipping panel; Update compares the printed text width against
    /// it.
    /// </summary>
    private float LengthText;
    /// <summary>
    /// Input label position saved in Awake, restored whenever the text fits again.
    /// </summary>
    private Vector3 IputTextVector3;
    public GameObject LegionGameObject;


    public GameObject WorldChannleTip;
    public GameObject LegionChannleTip;

    //chat time
    private float chatTime;
    /// <summary>
    /// realtimeSinceStartup at the last accepted send. It starts at 0, so the first send is
    /// measured from startup.
    /// </summary>
    private float ageChatTime;

    //button type 1 world 2 sociaty
    private int buttonType;
    /// <summary>
    /// Initialization selects the channel whose ButtonIndex is 1 and sets buttonType before ChatMgr
    /// is told the state. If "ChatWordLimit" holds anything other than "WordLimit", it is parsed as
    /// an int, and a non-numeric value throws here. Grid positions are recorded so that collapsing
    /// the panel can undo the channel offsets.
    /// </summary>
    void Awake()
    {

        ChatMgr.Instance().Initilize();
        Initialization();
        SetButtonShow();
        ChatMgr.Instance().UpdateChatSystemContext(CursorShowFalse, buttonType);
        ChatMgr.Instance().m_saveCallBack = OnUpdateChatContext;
        Messenger.AddListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", ChatMgr.Instance().OnCSChatStatusPush);
        IputTextVector3 = InputText.transform.localPosition;

        int wordLimit = 50;
        if (ResBinData.Instance.GetDictionary("ChatWordLimit") != "WordLimit")
        {
            wordLimit = System.Int32.Parse(ResBinData.Instance.GetDictionary("ChatWordLimit"));
        }
        InputOj.GetComponent<UIInput>().maxChars = wordLimit;

        LengthText = InputOj.GetComponentInChildren<UIPanel>().clipRange.z;
        UILegionButtonBg.GetComponent<UISprite>().color = DataCenter.Instance.player.color;

        UiGridPosition.Clear();
        for (int i = 0; i < UiGrid.Length; i++)
        {
            UiGridPosition.Add(UiGrid[i].transform.localPosition);
        }
		
        UIDialog.ChatDialog = gameObject;

    }

    /// <summary>
    /// Removes the scene-change listener added in Awake, so ChatMgr is not left subscribed after
    /// this panel is destroyed.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", ChatMgr.Instance().OnCSChatStatusPush);
    }


    /// <summary>
    /// Hooks up the press and click handlers. Channel buttons use onPress, so a channel switches on
    /// press-down, not on release.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < ChatChannel.Length; i++)
        {
            UIEventListener.Get(ChatChannel[i]).onPress = OnClickChannelShow;
        }
        UIEventListener.Get(InputOj.gameObject).onPress = OnClickInput;
        UIEventListener.Get(ShowCursorButton).onClick = OnClickShowChatSystem;
        UIEventListener.Get(FalseCursorButton).onClick = OnClickFalseChatSystem;

        UIEventListener.Get(AttentLegionButton).onClick = OnClickAttentLegionButton;
    }

    /// <summary>
    /// Sets MenusManager.IsUsed while the input is held down, so the press does not reach the menus
    /// underneath.
    /// </summary>
    void OnClickInput(GameObject go, bool press)
    {
        if (press)
        {
            MenusManager.Instance.IsUsed = true;
        }
        else
        {
            MenusManager.Instance.IsUsed = false;
        }
    }
    /// <summary>
    /// Collapses chat first, then opens the legion UI. The legion update is broadcast with the
    /// first Legion building's id, and only if such a building exists.
    /// </summary>
    void OnClickAttentLegionButton(GameObject go)
    {
        OnClickFalseChatSystem(FalseCursorButton);
        LegionSystemMgr.Instance().ChatButton = true;
        LevelCreation.Instance.LegionUIShow();
        List<BuildingData> legionData = Framework.GameKernel.Get<BuildingsManager>().GetBuildingByType(BuildingType.Legion);
        if (legionData.Count > 0)
        {
            Messenger.Broadcast<int>("MSG_BUILDING_UPDATELEGION", legionData[0].id);
        }
    }

    /// <summary>
    /// Re-registers OnUpdateChatContext as ChatMgr's callback once the scene reaches LoadingZero.
    /// </summary>
    void OnPushResFunction(SceneEnum sc)
    {
        if (sc == SceneEnum.LoadingZero)
        {
            ChatMgr.Instance().m_saveCallBack = OnUpdateChatContext;
        }
    }


    /// <summary>
    /// Maps buttonType to a pull request: 1 pulls world, 2 pulls alliance, and any other value
    /// sends nothing.
    /// </summary>
    void PullChatReq()
    {

        if (buttonType == 1)
        {
            ChatMgr.Instance().OnCSPullChatReq(EnmChatChannel.ENM_CHAT_CHANNEL_WORLD);
        }
        if (buttonType == 2)
        {
            ChatMgr.Instance().OnCSPullChatReq(EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE);
        }
    }

    /// <summary>
    /// Click display chat system.
    /// </summary>
    /// <param name="go"></param>
    void OnClickShowChatSystem(GameObject go)
    {
        // The second channel button is shown only while GetBuilding(13) reports more than zero.
        if (DataCenter.Instance.GetBuilding(13) > 0)
        {
            ChatChannel[1].SetActive(true);
        }
        else
        {
            ChatChannel[1].SetActive(false);
        }
     

        // Slides only when collapsed. Repeated clicks therefore do not move the panel TransformX
        // further each time.
        if (CursorShowFalse == false)
        {
            TweenPosition.Begin(base.gameObject,
                0.1f, new Vector3(base.gameObject.transform.localPosition.x + TransformX,
                    base.gameObject.transform.localPosition.y,
                    base.gameObject.transform.localPosition.z));
            CursorShowFalse = true;

        }

        ChatMgr.Instance().UpdateChatSystemContext(CursorShowFalse, buttonType); ;
        SetCursorButtonShow();

        // Pulls the current channel after the state is pushed to ChatMgr, and flags ChatMgr to
        // scroll on the next update.
        PullChatReq();
        ChatMgr.Instance().UpdateFlagScrool = true;

    }


    /// <summary>
    /// Resetting the dialog means collapsing it to its default closed state.
    /// </summary>
    public override void Reset()
    {
        OnClickFalseChatSystem(FalseCursorButton);
    }


    /// <summary>
    /// Click off chat system.
    /// </summary>
    /// <param name="go"></param>
    void OnClickFalseChatSystem(GameObject go)
    {
        ChatItemNum.text = string.Empty;
        InputOj.text = string.Empty;

        // Slides back by the same TransformX used to open, and only when open, so the panel
        // returns to its starting x.
        if (CursorShowFalse == true)
        {

            TweenPosition.Begin(base.gameObject, 0.1f, new Vector3(
                    base.gameObject.transform.localPosition.x - TransformX,
                    base.gameObject.transform.localPosition.y,
                    base.gameObject.transform.localPosition.z));
            CursorShowFalse = false;
        }

        ChatMgr.Instance().UpdateChatSystemContext(CursorShowFalse, buttonType);

        // Initialization selects channel 1 again, and the grids go back to the positions saved in
        // Awake. The next open therefore always starts on the world channel.
        Initialization();
        SetButtonShow();

        for (int i = 0; i < UiGrid.Length; i++)
        {
            UiGrid[i].transform.localPosition = UiGridPosition[i];
        }
        buttonType = 1;
        InputButton.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Mask mouse events, prevent click-through.
    /// </summary>
    /// <param name="press"></param>
    void OnPress(bool press)
    {
        if (press)
        {
            MenusManager.Instance.IsUsed = true;
        }
        else
        {
            MenusManager.Instance.IsUsed = false;
        }
    }

    /// <summary>
    /// Receives new messages from ChatMgr and appends them to the list for the active buttonType
    /// only; any other buttonType adds nothing. The whole list is then rewrapped as
    /// LoopItemDataChat and handed to the scroll view. For example, 10 stored world messages plus 2
    /// new ones give 12 items. When the switch flag is set, existing children are destroyed and
    /// rebuilt via Validate2.
    /// </summary>
    void OnUpdateChatContext(List<ChatStructInfo> ChatInfoList, bool GridSwitchWorld = false, bool GridSwitchLegion = false)
    {
        // The no-legion sprite shows while legionID is 0.
        if (DataCenter.Instance.player.legionID == 0)
        {
            LegionSprite.gameObject.SetActive(true);

        }
        else
        {
            LegionSprite.gameObject.SetActive(false);
        }

        ChatMgr.Instance().UpdateFlagScrool = false;
        ChatMgr.Instance().UpdateChatSystemContext(CursorShowFalse, buttonType);

        List<LoopItemData> lstData = new List<LoopItemData>();

        if (buttonType == 1)
        {
            int dataItem = ChatMgr.Instance().WorldChannelList.Count;

            // Adds to the ChatMgr list itself, so the stored history grows with each callback.
            ChatMgr.Instance().WorldChannelList.InsertRange(ChatMgr.Instance().WorldChannelList.Count, ChatInfoList);
            for (int i = 0; i < ChatMgr.Instance().WorldChannelList.Count; i++)
            {
                LoopItemData item = new LoopItemDataChat(ChatMgr.Instance().WorldChannelList[i]);
                lstData.Add(item);
            }

            LoopScrollViewCollectionWorld.InitVariableLength(lstData, initilize, true);
            if (GridSwitchWorld)
            {
                LoopScrollViewCollectionWorld.DestroyChildrenItem();
                LoopScrollViewCollectionWorld.Validate2();
            }
          
        }

        if (buttonType == 2)
        {
            int dataItem = ChatMgr.Instance().SociatyChannelList.Count;

            ChatMgr.Instance().SociatyChannelList.InsertRange(ChatMgr.Instance().SociatyChannelList.Count, ChatInfoList);
            for (int i = 0; i < ChatMgr.Instance().SociatyChannelList.Count; i++)
            {
                LoopItemData item = new LoopItemDataChat(ChatMgr.Instance().SociatyChannelList[i]);
                lstData.Add(item);
            }

            LoopScrollViewCollectionSociaty.InitVariableLength(lstData, initilize, true);
            if (GridSwitchLegion)
            {
                LoopScrollViewCollectionSociaty.DestroyChildrenItem();
                LoopScrollViewCollectionSociaty.Validate2();
            }

          
        }
    }
    /// <summary>
    /// Keeps the length warning from repeating every frame; it is reset once the text drops below
    /// the limit.
    /// </summary>
    bool showTip = false;
    void Update()
    {
        // The warning fires once on reaching maxChars. With a limit of 50, typing the 50th
        // character warns, and deleting to 49 re-arms it.
        if (InputText.text.Length >= InputOj.maxChars && !showTip)
        {
            MessageTips.CreateWarningTips(GameTools.GetText("ChatTotalNumTip"));
            showTip = true;
        }
        if (InputText.text.Length < InputOj.maxChars)
        {
            showTip = false;
        }
        // Once the printed width reaches the clip width, the pivot switches to Right so the newest
        // characters stay visible. Otherwise the saved position and the Left pivot are restored.
        if (InputText.printedSize.x * InputText.transform.localScale.x >= LengthText)
        {
            InputText.pivot = UIWidget.Pivot.Right;
        }
        else
        {
            InputText.transform.localPosition = IputTextVector3;
            InputText.pivot = UIWidget.Pivot.Left;
        }
        // While collapsed, the badge shows ChatMgr.TipNum when non-zero. While open, TipNum is
        // zeroed, as the messages are on screen.
        if (CursorShowFalse == false)
        {
            if (ChatMgr.Instance().TipNum != 0)
            {
                ChatItemNum.transform.parent.gameObject.SetActive(true);
                ChatItemNum.text = ChatMgr.Instance().TipNum.ToString();
            }

            else
            {
                ChatItemNum.transform.parent.gameObject.SetActive(false);
                ChatItemNum.text = string.Empty;
            }
        }
        else
        {
            ChatItemNum.text = string.Empty;
            ChatMgr.Instance().TipNum = 0;
            ChatItemNum.transform.parent.gameObject.SetActive(false);
           

            if (ChatMgr.Instance().WorldChannelList.Count == 0)
            {
                WorldChannleTip.SetActive(true);
            }
            else
            {
                WorldChannleTip.SetActive(false);
            }

            // The alliance empty tip needs both an empty list and a non-zero LegionID.
            if (ChatMgr.Instance().SociatyChannelList.Count == 0 && DataCenter.Instance.player.LegionID != 0)
            {
                LegionChannleTip.SetActive(true);
            }
            else
            {
                LegionChannleTip.SetActive(false);
            }

        }
        
    }
    /// <summary>
    /// Sends the typed text. The wait since the last send must reach the "ChatInterval" seconds,
    /// which are parsed on every call. For example, with an interval of 5, a last send at 100 and
    /// now at 103, chatTime is 3 and the interval tip is shown instead. Empty text does nothing.
    /// </summary>
    public void OnClickInputChatContext()
    {
        MenusManager.Instance.IsUsed = true;
        chatTime = Time.realtimeSinceStartup - ageChatTime;

        if (!string.IsNullOrEmpty(InputText.text))
        {
            if (chatTime >= System.Int32.Parse(ResBinData.Instance.GetDictionary("ChatInterval")))
            {
                // Only spaces are stripped, so text made only of spaces is rejected and cleared.
                if (string.IsNullOrEmpty(InputText.text.Replace(" ", string.Empty)))
                {
                    MessageTips.CreateNormalTips(GameTools.GetText("ChatSpaceLimit"));
                    InputOj.text = string.Empty;
                    return;
                }

                // The timestamp is recorded only for a send that passes both checks.
                ageChatTime = Time.realtimeSinceStartup;
                // buttonType is taken from whichever channel button is in the OnClick state; every
                // other button is forced to OutClick.
                for (int i = 0; i < ChatChannel.Length; i++)
                {
                    if (ChatChannel[i].GetComponent<ChatChannelButton>().state == ChatChannelButton.ButtonStat.OnClick)
                    {
                        buttonType = ChatChannel[i].GetComponent<ChatChannelButton>().ButtonIndex;
                    }
                    else
                    {
                        ChatChannel[i].GetComponent<ChatChannelButton>().state = ChatChannelButton.ButtonStat.OutClick;
                    }
                }
                ChatStructInfo chatInfo = ChatMgr.Instance().GetChatInfoExam(buttonType, InputText.text);
                // ChatMgr returns the sent message through OnUpdateChatContext, which appends it
                // to the active channel list.
                ChatMgr.Instance().GetChatInfo(OnUpdateChatContext, buttonType, chatInfo);
                InputOj.text = string.Empty;
            }
            else
            {
                MessageTips.CreateNormalTips(GameTools.GetText("ChatIntervalTime"));
            }
        }
        MenusManager.Instance.IsUsed = false;

    }

    /// <summary>
    /// Item binder passed to InitVariableLength. It fills a pooled row from the ChatStructInfo in
    /// the LoopItemDataChat.
    /// </summary>
    void initilize(LoopItemObject item, LoopItemData data)
    {
        ChatContextItem chatContextItem = item.GetComponent<ChatContextItem>();
        LoopItemDataChat chatItemDataChat = data as LoopItemDataChat;
        chatContextItem.SetItemContext(chatItemDataChat.ChatStructItem);
    }

    /// <summary>
    /// Selects the pressed channel. Its grid moves to the origin and the other is shifted 640 to
    /// the left, out of view. Only ButtonIndex 1 or 2 changes buttonType.
    /// </summary>
    void StartPosition(GameObject go)
    {
        for (int i = 0; i < ChatChannel.Length; i++)
        {
            if (ChatChannel[i] == go)
            {
                go.GetComponent<ChatChannelButton>().state = ChatChannelButton.ButtonStat.OnClick;
                if (go.GetComponent<ChatChannelButton>().ButtonIndex == 1)
                {
                    UiGrid[0].transform.localPosition = Vector3.zero;
                    UiGrid[1].transform.localPosition = new Vector3(640 * -1, 0, 0);
                    buttonType = 1;
                }
                else if (go.GetComponent<ChatChannelButton>().ButtonIndex == 2)
                {
                    UiGrid[0].transform.localPosition = new Vector3(640 * -1, 0, 0);
                    UiGrid[1].transform.localPosition = Vector3.zero;
                    buttonType = 2;
                }
            }
            else
            {
                ChatChannel[i].GetComponent<ChatChannelButton>().state = ChatChannelButton.ButtonStat.OutClick;
            }
        }
    }
    /// <summary>
    /// On press-down it clears the input, switches the channel, reports to ChatMgr, refreshes the
    /// buttons and input row, and plays the focus sound. On release it only clears IsUsed.
    /// </summary>
    void OnClickChannelShow(GameObject go, bool press)
    {
        if (press)
        {
            MenusManager.Instance.IsUsed = true;
          
            InputOj.text = string.Empty;
            StartPosition(go);
            ChatMgr.Instance().UpdateChatSystemContext(CursorShowFalse, buttonType);
            SetButtonShow();
            SetShowInput(buttonType);
            ChatMgr.Instance().UpdateFlagScrool = true;
            AudioController.Play("Gui_TechTree_Slot_Focus");
        }
        else
        {
            MenusManager.Instance.IsUsed = false;
        }
    }

    /// <summary>
    /// Only the alliance channel can hide the input row, when the player has no legion (legionID
    /// 0).
    /// </summary>
    void SetShowInput(int buttonType)
    { 
        if (buttonType == 2)
            {
                if (DataCenter.Instance.player.legionID == 0)
                {
                    InputButton.transform.parent.gameObject.SetActive(false);
                    LegionSprite.SetActive(true);
                    // Resets the alliance scroll view with an empty list, repeated once per child
                    // of LegionGameObject.
                    int ChildrenCount = LegionGameObject.transform.childCount;
                    for (int i = 0; i < ChildrenCount; i++)
                    {
                        List<LoopItemData> lstData = new List<LoopItemData>();
                        LoopScrollViewCollectionSociaty.InitVariableLength(lstData, initilize, true);
                        LoopScrollViewCollectionSociaty.DestroyChildrenItem();
                        LoopScrollViewCollectionSociaty.Validate2();
                    }
                }
                else
                {
                    InputButton.transform.parent.gameObject.SetActive(true);
                    LegionSprite.SetActive(false);
                    // With a legion, the input is shown and alliance messages are pulled.
                    PullChatReq();
                }
            }
            else
            {
                InputButton.transform.parent.gameObject.SetActive(true);
            }
     }

    /// <summary>
    /// TransformX is the slide distance, the background width minus 20, scaled by x. For example,
    /// width 420 at scale 1 gives 400.
    /// </summary>
    void Initialization()
    {
        TransformX = (Bg.GetComponent<UISprite>().width - 20) * Bg.transform.localScale.x;
        for (int i = 0; i < ChatChannel.Length; i++)
        {
            ChatChannelButton chatChannelButton = ChatChannel[i].GetComponent<ChatChannelButton>();
            if (chatChannelButton.ButtonIndex == 1)
            {
                chatChannelButton.state = ChatChannelButton.ButtonStat.OnClick;
                buttonType = chatChannelButton.ButtonIndex;
            }
            else
            {
                chatChannelButton.state = ChatChannelButton.ButtonStat.OutClick;
            }
        }

    }

    void SetButtonShow()
    {
        for (int i = 0; i < ChatChannel.Length; i++)
        {
            ChatChannelButton chatChannelButton = ChatChannel[i].GetComponent<ChatChannelButton>();
            chatChannelButton.SetButtonShow();
        }
        SetCursorButtonShow();
    }

    /// <summary>
    /// Exactly one of the two cursor buttons is active: show while collapsed, hide while open.
    /// </summary>
    void SetCursorButtonShow()
    {
        ShowCursorButton.SetActive(!CursorShowFalse);
        FalseCursorButton.SetActive(CursorShowFalse);
    }
}
