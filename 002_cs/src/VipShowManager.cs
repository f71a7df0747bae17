/*
 * Drives the VIP panel. VIP players see three reward cards, a privilege list and a live countdown;
 * other players see a browsable list of VIP tiers handled by VIPGridMgr. Data comes either from
 * RefreshDatas or from the server reply to GetVIPInfo, and both paths fill vip_info, datalist and
 * giftInfo and then redraw through RefreshViews. InitViews must wire the buttons and cards before
 * RefreshViews runs, and IsInitViews lets Start and RefreshDatas guarantee that. Claiming a reward
 * sends a request; on success it plays a bump on tweenCard and fetches the info again. Update
 * ticks CountdownTime down once a second until expiry is broadcast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cs;
using Network;

public class VipShowManager : MonoBehaviour
{
    /// <summary>
    /// Length of one countdown tick in seconds; Update restores timer to this after each tick.
    /// </summary>
    private const float SECOND = 1.0f;

    /// <summary>
    /// Set by the first instance whose Start runs; later instances leave it unchanged.
    /// </summary>
    public static VipShowManager Instance;

    public GameObject BtnBuy;
    public GameObject BtnClose;

    public GameObject BtnNext;
    public GameObject BtnForward;

    public UILabel TimeLabel;
    public UILabel title_lb;
    private UIScrollBar mScrollBar;

    private UILabel btn_text;
    public GiftInfo giftInfo;
    private VipBuyDialog _bugDlg;

    public dataconfig.VIPConfig xmlData;
    private PrivilegeGridMgr privile;
    private CSGetVipInfoRes vip_info;
    private List<AwardInfo> datalist;
    private List<GameObject> cards = new List<GameObject>();

    /// <summary>
    /// Remaining VIP seconds, copied from the player's vipTime. Update counts it down only while it
    /// is positive, so a negative value (shown as unlimited) never ticks.
    /// </summary>
    private int CountdownTime;

    private ShowingMallSystem _showingMallSystem;

    public GameObject vip_list_contain;
    public GameObject vip_show_contain;

    /// <summary>
    /// Seconds left until the next OneSecond call, decreased each frame by Time.deltaTime.
    /// </summary>
    float timer = SECOND;
    bool IsVip = false;
    bool IsInitViews = false;

    /// <summary>
    /// Card that SuccessAnimation bumps. OnClick stores it before a claim or purchase, so it still
    /// refers to that card when the server reply arrives.
    /// </summary>
    public GameObject tweenCard;
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // A VIP change only swaps xmlData; nothing is redrawn until RefreshViews is called again.
        Messenger.AddListener<int>("MSG_DATACENTER_VIP_CHANGED", VIP_Change);
        InitViews();
    }

    void Destroy()
    {
        Messenger.RemoveListener<int>("MSG_DATACENTER_VIP_CHANGED", VIP_Change);
        datalist.Clear();
        cards.Clear();
    }

    void VIP_Change(int _type)
    {
        // Can set xmlData to null when no config has this type, and later reads of xmlData.name or
        // its descriptions depend on it being set.
        xmlData = GetXmlDataByType(_type);
    }

    /// <summary>
    /// Scans the config array in order and returns the full config for the id of the first entry
    /// whose type matches, or null if none matches.
    /// </summary>
    dataconfig.VIPConfig GetXmlDataByType(int _type)
    {
        dataconfig.VIPConfigArray datas = ResBinData.Instance.GetVIPConfigArray();

        for (int i = 0; i < datas.items.Count; i++)
        {
            if (datas.items[i].type == _type)
            {
                return ResBinData.Instance.GetVIPConfigById(datas.items[i].id);
            }
        }

        return null;
    }

    #region interface
    //Get Request
    public void GetVIPInfo()
    {
        CSGetVipInfoReq pb = new CSGetVipInfoReq();
        // Sends the request, and OnGetVIPInfoCallback receives the reply.
        Framework.GameKernel.Get<BussicnessServer>().SendMsg(20001u, pb, OnGetVIPInfoCallback);
    }

    void OnGetVIPInfoCallback(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        // Any status other than success is ignored, so the cached data and views stay as they
        // were.
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetVipInfoRes pb = PackCodec.Deserialize<CSGetVipInfoRes>(RecvMsg);

            vip_info = pb;
            // SortDatas may swap the first two awards so the diamond award comes first, which
            // makes index 0 match card 0's diamond description.
            datalist = SortDatas(pb.AwardData);
            giftInfo = pb.Gift;

            RefreshViews();
        }
    }

    void GetVIPGift(int _type)
    {
        CSGetVipAwardReq pb = new CSGetVipAwardReq();
        pb.AwardType = _type;
        // The award type sent is the card index plus one; OnClick makes that conversion.
        Framework.GameKernel.Get<BussicnessServer>().SendMsg(20003u, pb, OnGetVIPGiftCallback);
    }

    void OnGetVIPGiftCallback(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            // The bump runs on this component while a new info request refreshes the cards
            // underneath it.
            StartCoroutine(SuccessAnimation());

            GetVIPInfo();
        }
    }

    //final ui
    public void ResetVIPListViews(CSGetVipInfoRes info)
    {
        // A null argument falls back to the last info received from the server, and the grid is
        // then scrolled back to its first item.
        if(info == null)
        {
            VIPGridMgr.Instance.RefreshViews(vip_info);
        }else{
            VIPGridMgr.Instance.RefreshViews(info);
        }

        VIPGridMgr.Instance.SlideToIndex(0);
    }


    #endregion

    #region refreshview
    public void RefreshDatas(CSGetVipInfoRes info)
    {
        // A player counts as VIP only with a positive vipId and a non-zero vipTime. A negative
        // vipTime still qualifies and is shown as unlimited.
        if (DataCenter.Instance.player.vipId > 0
            && DataCenter.Instance.player.vipTime != 0)
        {
            IsVip = true;
            CountdownTime = DataCenter.Instance.player.vipTime;
            xmlData = GetXmlDataByType(DataCenter.Instance.player.vipId);
            // Award data is taken only in the VIP branch; for non-VIP players info is ignored and
            // the previous datalist stays.
            if (info != null)
            {
                vip_info = info;
                datalist = SortDatas(info.AwardData);
                giftInfo = info.Gift;
            }
        }
        else
        {
            IsVip = false;
        }

        // Makes sure buttons and cards are wired before the first redraw, whether Start or this
        // call runs first.
        if (IsInitViews)
        {
            RefreshViews();
        }
        else
        {
            InitViews();
            RefreshViews();
        }
    }

    /// <summary>
    /// Reorders the list in place and returns the same list. Example: with [GOLD, DIAMOND] the
    /// first entry is not DIAMOND, so the result is [DIAMOND, GOLD]. Only the first two entries are
    /// considered, and lists with fewer than two entries are returned unchanged.
    /// </summary>
    List<AwardInfo> SortDatas(List<AwardInfo> datas)
    {
        if (datas != null && datas.Count > 1 && datas[0].CurrencyType != EnmCurrencyType.DIAMOND)
        {
            AwardInfo _temp = datas[0];
            datas[0] = datas[1];
            datas[1] = _temp;
        }

        return datas;
    }

    private void InitViews()
    {
        UIEventListener.Get(BtnBuy).onClick = OnClick;
        UIEventListener.Get(BtnClose).onClick = OnClick;
        UIEventListener.Get(BtnNext).onClick = OnClick;
        UIEventListener.Get(BtnForward).onClick = OnClick;

        btn_text = BtnBuy.transform.FindChild("BtnText").GetComponent<UILabel>();

        // Looks up Card0 to Card2 under vip_show_contain and attaches OnClick to the info, back
        // and BtnGet children of each card that exist.
        for(int i = 0;i < 3;i ++)
        {
            if(i >= cards.Count || cards[i] == null)
            {
                cards.Add(vip_show_contain.transform.FindChild("Card" + i).gameObject);
            }

            Transform info_obj = cards[i].transform.FindChild("info" + i);
            if (info_obj != null)
            {
                UIEventListener.Get(info_obj.gameObject).onClick = OnClick;
            }            
            Transform back_obj = cards[i].transform.FindChild("back" + i);
            if (back_obj != null)
            {
                UIEventListener.Get(back_obj.gameObject).onClick = OnClick;
            }
            Transform btn_get = cards[i].transform.FindChild("BtnGet" + i);
            if(btn_get != null)
            {
                UIEventListener.Get(btn_get.gameObject).onClick = OnClick;
            }
        }

        // The privilege text is shown by the PrivilegeGridMgr on this grid, which RefreshViews
        // fills with xmlData's description.
        privile = vip_show_contain.transform.FindChild("TextContent/Panel/Grid").GetComponent <PrivilegeGridMgr>();

        IsInitViews = true;
    }

    public void RefreshViews()
    {
        // The VIP branch hides the tier list and arrows and shows the cards. The other branch
        // shows the tier list and sets the arrows from the grid position.
        if (IsVip)
        {
            BtnNext.SetActive(false);
            BtnForward.SetActive(false);

            vip_list_contain.SetActive(false);
            vip_show_contain.SetActive(true);

            TimeLabel.gameObject.SetActive(true);
            btn_text.text = GameTools.GetText("Vip_BuyMore");
            // The label is set once here with the full remaining time; OneSecond then rewrites it
            // from CountdownTime.
            int difftime = DataCenter.Instance.player.vipTime;
            TimeLabel.text = GameTools.GetText("Vip_Abletime", GetTimeDescription(difftime));
            title_lb.text = xmlData.name;

            //Reset Datas
            for(int i = 0;i < cards.Count;i ++)
            {
                // Passing true forces every card to its front face, with reward icon and amount
                // visible, which resets any cards the player flipped.
                SetCardOfIndex(cards[i],i,true);
            }

            if (datalist != null && datalist.Count > 1)
            {
                // The promotion flag is raised while either of the first two awards is still
                // unclaimed.
                VIPControlCenter.Instance.PromoteShow = !datalist[0].IsAward || !datalist[1].IsAward;
            }

            privile.ShowPrivilegeList(GameTools.GetText(xmlData.description));

            BtnNext.GetComponent<UISprite>().alpha = 0.6f;
            BtnForward.GetComponent<UISprite>().alpha = 0.6f;
        }
        else
        {
            BtnNext.SetActive(true);
            BtnForward.SetActive(true);

            vip_list_contain.SetActive(true);
            vip_show_contain.SetActive(false);

            TimeLabel.gameObject.SetActive(false);
            btn_text.text = GameTools.GetText("Vip_BuyText");
            // The title comes from the tier entry one past the current grid index.
            title_lb.text = VIPGridMgr.Instance.items_data[VIPGridMgr.CUR_INDEX + 1].name;

            // At the first and last index only one arrow is active; between them both arrows are
            // active.
            if (VIPGridMgr.CUR_INDEX == 0)
            {
                BtnNext.GetComponent<UISprite>().alpha = 1.0f;
                BtnForward.GetComponent<UISprite>().alpha = 0.6f;
                BtnNext.GetComponent<UIButton>().enabled = true;
                BtnForward.GetComponent<UIButton>().enabled = false;
            }
            else if (VIPGridMgr.CUR_INDEX == VIPGridMgr.Instance.ItemCount - 1)
            {
                BtnNext.GetComponent<UISprite>().alpha = 0.6f;
                BtnForward.GetComponent<UISprite>().alpha = 1.0f;
                BtnNext.GetComponent<UIButton>().enabled = false;
                BtnForward.GetComponent<UIButton>().enabled = true;
            }
            else
            {
                BtnNext.GetComponent<UISprite>().alpha = 1.0f;
                BtnForward.GetComponent<UISprite>().alpha = 1.0f;
                BtnNext.GetComponent<UIButton>().enabled = true;
                BtnForward.GetComponent<UIButton>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Fills one card from xmlData and the cached award data, then sets which face is visible.
    /// Cards 0 and 1 use datalist entries 0 and 1; card 2 uses giftInfo. Each card needs children
    /// named with its index, such as info1, back1 and BtnGet1.
    /// </summary>
    void SetCardOfIndex(GameObject cards,int index, bool focus_state_info = false)
    {
        UILabel gift_info = cards.transform.FindChild("gift_Des").GetComponent<UILabel>();
        Transform icon = cards.transform.FindChild("gift_icon");
        Transform info_state = cards.transform.FindChild("info"+ index);
        Transform back_state = cards.transform.FindChild("back"+ index);

        Transform btn_get = cards.transform.FindChild("BtnGet"+ index);
        Transform rw_contain = cards.transform.FindChild("RwContent");

        UILabel btn_text = cards.transform.FindChild("BtnGet"+ index +"/BtnText").GetComponent<UILabel>();
        UILabel rwcorner = cards.transform.FindChild("RwContent/NumText").GetComponent<UILabel>();

        UIEventListener.Get(info_state.gameObject).onClick = OnClick;
        UIEventListener.Get(back_state.gameObject).onClick = OnClick;
        UIEventListener.Get(btn_get.gameObject).onClick = OnClick;

            if (index < 2)
            {
                if (index == 0)
                {
                    gift_info.text = ResBinData.Instance.GetLanguage(xmlData.diamonddesc);
                }
                else
                {
                    gift_info.text = ResBinData.Instance.GetLanguage(xmlData.resourcedesc);
                }
                // Without award data for this index, the card shows as already claimed with no
                // currency icon and no amount.
                if (datalist != null && datalist.Count > index)
                {
                    AwardInfo info = (AwardInfo)datalist[index];
                    if (!info.IsAward)
                    {
                        btn_text.text = GameTools.GetText("Vip_Get");
                    }
                    else
                    {
                        // The bracketed hex prefix is an NGUI colour tag that tints the claimed
                        // text.
                        btn_text.text = "[898989]" + GameTools.GetText("Vip_HadGet");
                    }
                    SetButtonView(rw_contain.gameObject, info);
                    rwcorner.text = string.Empty + info.AwardNum;
                }
                else
                {
                    btn_text.text = "[898989]" + GameTools.GetText("Vip_HadGet");
                    SetButtonView(rw_contain.gameObject, null);
                    rwcorner.text = string.Empty;
                }
            }
            else
            {
                gift_info.text = ResBinData.Instance.GetLanguage(xmlData.giftdesc);

                // Card 2 reads giftInfo, which is set only by a server response; before that it is
                // null here and the card shows as bought.
                if (giftInfo != null && !giftInfo.IsAward)
                {
                    btn_text.text = GameTools.GetText("Vip_BuyText");
                    SetButtonView(rw_contain.gameObject, null);
                }
                else
                {
                    btn_text.text = "[898989]" + GameTools.GetText("Vip_HadBuy");
                    SetButtonView(rw_contain.gameObject, null);
                }
                
                rwcorner.text = GameTools.GetText("Vip_Gift");
            }

        // True forces the front face. False, used by clicks, flips between the front face (info,
        // reward, icon) and the back face (description text) based on whether info is active now.
        if (focus_state_info)
        {
            info_state.gameObject.SetActive(true);
            back_state.gameObject.SetActive(false);

            rw_contain.gameObject.SetActive(true);
            icon.gameObject.SetActive(true);
            gift_info.gameObject.SetActive(false);
        }
        else
        {
            if (info_state.gameObject.activeSelf)
            {
                info_state.gameObject.SetActive(false);
                back_state.gameObject.SetActive(true);

                rw_contain.gameObject.SetActive(false);
                icon.gameObject.SetActive(false);
                gift_info.gameObject.SetActive(true);
            }
            else
            {
                info_state.gameObject.SetActive(true);
                back_state.gameObject.SetActive(false);

                rw_contain.gameObject.SetActive(true);
                icon.gameObject.SetActive(true);
                gift_info.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides all four currency icons, then shows the one matching the award's currency. A null
    /// award or any other currency leaves all of them hidden.
    /// </summary>
    void SetButtonView(GameObject btn, AwardInfo info)
    {
        GameObject money = btn.transform.FindChild("money").gameObject;
        GameObject diamond = btn.transform.FindChild("diamond").gameObject;
        GameObject alloy = btn.transform.FindChild("alloy").gameObject;
        GameObject sye = btn.transform.FindChild("sye").gameObject;

        money.SetActive(false);
        diamond.SetActive(false);
        alloy.SetActive(false);
        sye.SetActive(false);

        if (info == null)
        {
            return;
        }

        switch (info.CurrencyType)
        {
            case EnmCurrencyType.GOLD:
                    {
                        money.SetActive(true);
                    }
                    break;
                case EnmCurrencyType.DIAMOND:
                    {
                        diamond.SetActive(true);
                    }
                    break;
                case EnmCurrencyType.STONE:
                    {
                        alloy.SetActive(true);
                    }
                    break;
                case EnmCurrencyType.STEEL:
                    {
                        sye.SetActive(true);
                    }
                    break;
        }
    }
    #endregion


    void OnClick(GameObject go)
    {
        // Handlers are matched by GameObject name, so renaming a wired child in the prefab
        // silently stops its action.
        string name = go.name;
        int index = -1;

        switch (name)
        {
            case "BtnBuy":
                {
                    // The panel closes first, and OpenVIPShop then opens the mall after a short
                    // delay.
                    CloseView();
                    OpenVIPShop();
                }
                break;
            case "BtnClose":
                {
                    CloseView();
                }
                break;
            case "BtnNext":
                {
                    VIPGridMgr.Instance.SlideToIndex(VIPGridMgr.CUR_INDEX + 1);
                    RefreshViews();
                }
                break;
            case "BtnForward":
                {
                    VIPGridMgr.Instance.SlideToIndex(VIPGridMgr.CUR_INDEX - 1);
                    RefreshViews();
                }
                break;
            case "info0":case "info1":case "info2":
                case "back0":case "back1":case "back2":
                {
                    // The card index is the last character of the name. Example: "back1" gives 1,
                    // and the parent card is flipped without forcing it to the front.
                    index = int.Parse(name.Substring(name.Length - 1));
                    SetCardOfIndex(go.transform.parent.gameObject, index);
                }
                break;
            case "BtnGet0":case "BtnGet1":
                {
                    index = int.Parse(name.Substring(name.Length - 1));
                    // Example: BtnGet1 with an unclaimed award requests award type 2. A claimed
                    // award does nothing.
                    if (!datalist[index].IsAward)
                    {
                        GetVIPGift(index + 1);
                        tweenCard = go.transform.parent.gameObject;
                    }
                }
                break;
			case "BtnGet2":
			{
				// The third card is a purchase, not a claim, so it opens the buy dialog instead of
				// sending a request.
				if (giftInfo != null && !giftInfo.IsAward)
				{
					tweenCard = go.transform.parent.gameObject;
					ShowVIPBagBuyDialog();
				}
			}
			break;
        }
    }

    public IEnumerator SuccessAnimation()
    {
        // The short wait is there before scaling the stored card back up to its normal size.
        yield return new WaitForSeconds(0.2f);
        if (tweenCard != null)
        {
            GenericTool.TweenScaleBumpIn(tweenCard, Vector3.one);
        }
    }

    void OpenVIPShop()
    {
        // Started through Framework.GameKernel instead of this component. CloseView has just
        // deactivated this GameObject, and Unity does not run coroutines on an inactive object.
        Framework.GameKernel.StartMonoCoroutine(waitSecond(0.1f));
    }

    IEnumerator waitSecond(float s)
    {
        yield return new WaitForSeconds(s);
        ShowingMallSystem.Create(JumpShopSystem.VipUI);
    }

	public void ShowVIPBagBuyDialog()
	{
		// The dialog is created once and reused; OnCreate runs on every open.
		if (_bugDlg == null)
		{
			_bugDlg = VipBuyDialog.Create();
		}
		_bugDlg.OnCreate();
	}


    public void CloseView()
    {
        gameObject.SetActive(false);

		// After hiding itself, the panel tells LevelCreation that a dialog has closed.
		LevelCreation.Instance.FinishHideDailog();
    }

    /// <summary>
    /// Converts seconds to the largest whole unit and drops the remainder. Example: 3725 is under
    /// 86400, so (3725 − 125) / 3600 = 1 with the hour suffix. 59 stays in seconds, 60 becomes 1
    /// with the minute suffix, and a negative value gives the unlimited text.
    /// </summary>
    string GetTimeDescription(int second)
    {
        string ss = string.Empty;
        if (second < 0)
        {
            ss = GameTools.GetText("Vip_UnLimit");
        }
        else
        {
            if (second < 60)
            {
                ss = second + "秒";
            }
            else if (second < 3600)
            {
                ss = ((second - second % 60) / 60) + "分钟";
            }
            else if (second < 86400)
            {
                ss = ((second - second % 3600) / 3600) + "小时";
            }
            else
            {
                ss = ((second - second % 86400) / 86400) + "天";
            }
        }

        return ss;
    }

    void Update()
    {
        if (CountdownTime > 0)
        {
            // Any overshoot past zero is dropped when timer is reset, so ticks follow frame timing
            // and can drift slightly.
            timer -= Time.deltaTime;
            if (timer <= 0.0f)
            {
                OneSecond();
                timer = SECOND;
            }
        }
    }

    void OneSecond()
    {
        // When this reaches zero, Update stops ticking, so the timeout broadcast is sent only once
        // per countdown.
        CountdownTime--;
        // Both the label update and the expiry broadcast depend on TimeLabel still existing.
        if (TimeLabel)
        {
            if (CountdownTime > 0)
            {
                TimeLabel.text = GameTools.GetText("Vip_Abletime", GetTimeDescription(CountdownTime));
            }
            else
            {
                Messenger.Broadcast("MSG_DATACENTER_VIP_TIMEOUT");
            }
        }
    }
}
