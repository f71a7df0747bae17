/*
 * Drives the VIP menu screen, showing the player's VIP time, title, privilege list and a row of
 * award and gift cards, and sending claims to the server. Start registers the first instance as
 * Instance, listens for VIP changes, loads the VIP config for the player's vipId and wires click
 * handlers. Start does not ask the server for data; that request begins only in RefreshData.
 * RefreshData copies the countdown, reloads the config and requests VIP info (command 20001). The
 * callback stores the award list and gift, then SetViews fills every label and card. A successful
 * claim (command 20003) calls RefreshData again, and Update counts the VIP time down once per
 * second while it is positive.
 */
using System.Collections.Generic;
using cs;
using dataconfig;
using Framework;
using Network;
using UnityEngine;

/// <summary>
/// Vip主界面管理器
/// </summary>
public class VipMenuManager : MonoBehaviour
{
    private const float SECOND = 1f;
    /// <summary>
    /// Set only when still null, so the first VipMenuManager to run Start keeps it.
    /// </summary>
    public static VipMenuManager Instance;
    private PrivilegeGridMgr privile;
    public GameObject BtnBuy;
    public GameObject BtnClose;
    public UILabel TimeLabel;
    public UILabel titlelb;
    /// <summary>
    /// Cards 0 and 1 are award cards backed by datalist, and cards from index 2 up use giftInfo.
    /// Child objects carry the card index as a suffix, for example BtnGet1, info1 and back1.
    /// </summary>
    public List<GameObject> cards;

    private UIScrollBar mScrollBar;
    private UILabel btn_text;

    private List<bool> mCardStateList;

    private CSGetVipInfoRes vip_info;
    private List<AwardInfo> datalist;
    public GiftInfo giftInfo;

    /// <summary>
    /// Seconds left until the next countdown tick. Update lowers it by the frame time and resets it
    /// to 1 after each tick.
    /// </summary>
    private float timer = 1;
    private VipBuyDialog _bugDlg;
    private VIPConfig xmlData;
    /// <summary>
    /// Remaining VIP seconds, copied from player.vipTime in RefreshData and lowered by OneSecond.
    /// SetViews treats -1 as unlimited, and Update never ticks it because it is not positive.
    /// </summary>
    private int CountdownTime;

    private void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // VIP_Change only reloads xmlData. It does not redraw the views or reread the countdown.
        Messenger.AddListener<int>("MSG_DATACENTER_VIP_CHANGED", VIP_Change);
        xmlData = ResBinData.Instance.GetVIPConfigById(DataCenter.Instance.player.vipId);
        InitViews();
    }

    private void VIP_Change(int id)
    {
        xmlData = ResBinData.Instance.GetVIPConfigById(DataCenter.Instance.player.vipId);
    }

    public void RefreshData()
    {
        CountdownTime = DataCenter.Instance.player.vipTime;
        xmlData = ResBinData.Instance.GetVIPConfigById(DataCenter.Instance.player.vipId);
        // Reading the countdown first means SetViews, which runs from the reply, formats the new
        // value.
        GetVIPInfo();
    }

    /// <summary>
    /// 获取VIP数据
    /// </summary>
    private void GetVIPInfo()
    {
        var msg = new CSGetVipInfoReq();
        // On a failure status the callback does nothing, so the views keep whatever they showed
        // before.
        GameKernel.Get<Network.BussicnessServer>().SendMsg(20001, msg, OnGetVIPInfoCallback, string.Empty);
    }

    private void OnGetVIPInfoCallback(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            var res = PackCodec.Deserialize<CSGetVipInfoRes>(RecvMsg);
            vip_info = res;
            // SetCardOfIndex reads datalist[0] and datalist[1], so the reply must hold at least
            // two award entries.
            datalist = res.AwardData;
            giftInfo = res.Gift;
            SetViews();
        }
    }

    private ShowingMallSystem _showingMallSystem;

    /// <summary>
    /// 领取礼包
    /// </summary>
    private void GetVIPGift(int _type)
    {
        var msg = new CSGetVipAwardReq();
        // OnClick passes the card index plus one, so card 0 claims type 1 and card 1 claims type
        // 2.
        msg.AwardType = _type;
        GameKernel.Get<Network.BussicnessServer>().SendMsg(20003, msg, OnGetVIPGiftCallback, string.Empty);
    }


    private void OnGetVIPGiftCallback(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            // Refetching brings back the new IsAward flags, so the claimed card redraws as already
            // taken.
            RefreshData();
        }
    }

    /// <summary>
    /// 初始化界面相关
    /// </summary>
    private void InitViews()
    {
        //添加点击事件
        UIEventListener.Get(BtnBuy).onClick = OnClick;
        UIEventListener.Get(BtnClose).onClick = OnClick;

        // Each found child routes to OnClick, which dispatches on the object's name, so the names
        // must match the suffix scheme.
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i] == null)
            {
                continue;
            }
            Transform btnTran = cards[i].transform.FindChild("BtnGet" + i);
            if (btnTran != null)
            {
                UIEventListener.Get(btnTran.gameObject).onClick = OnClick;
            }
            Transform icon_info = cards[i].transform.FindChild("info" + i);
            if (icon_info != null)
            {
                UIEventListener.Get(icon_info.gameObject).onClick = OnClick;
            }
            Transform icon_back = cards[i].transform.FindChild("back" + i);
            if (icon_back != null)
            {
                UIEventListener.Get(icon_back.gameObject).onClick = OnClick;
            }

        }

        // The privilege grid is found under the parent of card 0, so cards[0] must exist here.
        privile = cards[0].transform.parent.FindChild("TextContent/Panel/Grid").GetComponent<PrivilegeGridMgr>();

        btn_text = BtnBuy.transform.FindChild("BtnText").GetComponent<UILabel>();

    }
    /// <summary>
    /// 设置界面相关
    /// </summary>
    private void SetViews()
    {
        // A vipId above 0 means the player has VIP. If CountdownTime is 0 or below -1, the time
        // label is shown but its text is not changed.
        if (DataCenter.Instance.player.vipId > 0)
        {
            TimeLabel.gameObject.SetActive(true);
            if (CountdownTime > 0)
            {
                TimeLabel.text = GameTools.GetText("Vip_Abletime", GetTimeDescription(CountdownTime));
            }
            else if (CountdownTime == -1)
            {
                TimeLabel.text = GameTools.GetText("Vip_Abletime", GameTools.GetText("Vip_UnLimit"));
            }
            
            btn_text.text = GameTools.GetText("Vip_BuyMore");
        }
        else
        {
            TimeLabel.gameObject.SetActive(false);
            btn_text.text = GameTools.GetText("Vip_BuyText");
        }
        titlelb.text = xmlData.name;

        // Passing true turns every card to its front side (info and gift icons shown, description
        // hidden).
        for (int i = 0; i < cards.Count; i++)
        {
            SetCardOfIndex(cards[i], i, true);
        }

        privile.ShowPrivilegeList(GameTools.GetText(xmlData.description));

    }

    /// <summary>
    /// Fills the card's description, button text, count and currency icon, then picks which side
    /// shows. It registers the click handlers again on every call.
    /// </summary>
    private void SetCardOfIndex(GameObject cards, int index, bool focus_state_info = false)
    {
        UILabel des = cards.transform.FindChild("gift_Des").GetComponent<UILabel>();

        Transform icon_info, icon_back, gift_icon, btnTran;
        gift_icon = cards.transform.FindChild("gift_icon");
        icon_info = cards.transform.FindChild("info" + index);
        icon_back = cards.transform.FindChild("back" + index);
        btnTran = cards.transform.FindChild("BtnGet" + index);

        UILabel buttext = cards.transform.FindChild("BtnGet" + index + "/BtnText").GetComponent<UILabel>();
        UILabel numtext = cards.transform.FindChild("BtnGet" + index + "/NumText").GetComponent<UILabel>();

        UIEventListener.Get(icon_info.gameObject).onClick = OnClick;
        UIEventListener.Get(icon_back.gameObject).onClick = OnClick;
        UIEventListener.Get(btnTran.gameObject).onClick = OnClick;


        // Card 0 shows the diamond description and card 1 the resource description; the gift card
        // uses giftInfo instead of datalist.
        if (index < 2)
        {
            if (index == 0)
            {
                des.text = ResBinData.Instance.GetLanguage(xmlData.diamonddesc);
            }
            else
            {
                des.text = ResBinData.Instance.GetLanguage(xmlData.resourcedesc);
            }

            if (!datalist[index].IsAward)
            {
                buttext.text = string.Empty;
                SetButtonView(btnTran.gameObject, datalist[index]);
                // For example, an AwardNum of 50 shows "X 50" beside the currency icon.
                numtext.text = "X " + datalist[index].AwardNum;
            }
            else
            {
                // The [898989] prefix is an NGUI color tag that greys the text.
                buttext.text = "[898989]" + GameTools.GetText("Vip_HadGet");
                SetButtonView(btnTran.gameObject, null);
                numtext.text = string.Empty;
            }
        }
        else
        {
            des.text = ResBinData.Instance.GetLanguage(xmlData.giftdesc);
            if (!giftInfo.IsAward)
            {
                buttext.text = GameTools.GetText("Vip_BuyGift");
                SetButtonView(btnTran.gameObject, null);
                numtext.text = string.Empty;
            }
            else
            {
                buttext.text = "[898989]" + GameTools.GetText("Vip_HadBuy");
                SetButtonView(btnTran.gameObject, null);
                numtext.text = string.Empty;
            }
        }
        // With focus the card is forced to its front. Otherwise it flips: if the info icon shows,
        // the back with the description appears, else the front returns. OnClick calls this
        // without focus, so tapping info or back toggles the card.
        if (focus_state_info)
        {
            icon_info.gameObject.SetActive(true);
            icon_back.gameObject.SetActive(false);
            gift_icon.gameObject.SetActive(true);
            des.gameObject.SetActive(false);
        }
        else if (icon_info.gameObject.activeSelf)
        {
            icon_info.gameObject.SetActive(false);
            icon_back.gameObject.SetActive(true);
            gift_icon.gameObject.SetActive(false);
            des.gameObject.SetActive(true);
        }
        else
        {
            icon_info.gameObject.SetActive(true);
            icon_back.gameObject.SetActive(false);
            gift_icon.gameObject.SetActive(true);
            des.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// All four currency icons are hidden first, then the one matching CurrencyType is shown. A
    /// null info, or a type outside the four cases, leaves every icon hidden.
    /// </summary>
    private void SetButtonView(GameObject btn, AwardInfo info)
    {
        GameObject money, diamond, alloy, sye;
        money = btn.transform.FindChild("money").gameObject;
        diamond = btn.transform.FindChild("diamond").gameObject;
        alloy = btn.transform.FindChild("alloy").gameObject;
        sye = btn.transform.FindChild("sye").gameObject;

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
                money.SetActive(true);
                break;
            case EnmCurrencyType.DIAMOND:
                diamond.SetActive(true);
                break;
            case EnmCurrencyType.STONE:
                alloy.SetActive(true);
                break;
            case EnmCurrencyType.STEEL:
                sye.SetActive(true);
                break;
        }
    }

    private void OnClick(GameObject go)
    {
        string name = go.name;
        int index = -1;
        switch (name)
        {
            case "BtnBuy":
                CloseView();
                OpenVIPShop();
                break;
            case "BtnClose":
                CloseView();
                break;
            case "BtnGet0":
                // The index comes from the last character of the name: "BtnGet1" gives 1. A claim
                // is sent only when that award is not yet taken.
                index = int.Parse(name.Substring(name.Length - 1));

                if (!datalist[index].IsAward)
                {
                    GetVIPGift(index + 1);
                }
                break;
            case "BtnGet1":
                index = int.Parse(name.Substring(name.Length - 1));

                if (!datalist[index].IsAward)
                {
                    GetVIPGift(index + 1);
                }
                break;
            case "BtnGet2":
                // The gift card opens a purchase dialog instead of claiming directly, and only
                // while the gift is not yet bought.
                if (!giftInfo.IsAward)
                {
                    ShowVIPBagBuyDialog();
                }
                break;
            case "info0":
            case "info1":
            case "info2":
            case "back0":
            case "back1":
            case "back2":
                // For example, "back2" gives 2. The clicked icon's parent is the card object.
                index = int.Parse(name.Substring(name.Length - 1));
                SetCardOfIndex(go.transform.parent.gameObject, index);
                break;
        }
    }

    /// <summary>
    /// 打开晶钻商城
    /// </summary>
    private void OpenVIPShop()
    {
        // The mall system is created once and reused, but OnCreate runs on every open.
        if (_showingMallSystem == null)
            _showingMallSystem = ShowingMallSystem.Create();
        _showingMallSystem.OnCreate();
        // After 0.1 seconds the coroutine calls OverSecondMenu(1004) on the same mall instance.
        GameKernel.StartMonoCoroutine(waitSecond(0.1f));//延时打开Vip界面
    }

    System.Collections.IEnumerator waitSecond(float s)
    {
        yield return new WaitForSeconds(s);
        _showingMallSystem.OverSecondMenu(1004);
    }


    /// <summary>
    /// 打开Vip礼包界面
    /// </summary>
    public void ShowVIPBagBuyDialog()
    {
        // The dialog is created once and reused, and OnCreate runs on every open.
        if (_bugDlg == null)
            _bugDlg = VipBuyDialog.Create();
        _bugDlg.OnCreate();
    }

    /// <summary>
    /// 关闭界面逻辑
    /// </summary>
    public void CloseView()
    {
        // Deactivating the object stops Update, so the countdown pauses while the menu is hidden
        // until RefreshData rereads vipTime.
        gameObject.SetActive(false);
        LevelCreation.Instance.FinishHideDailog();
    }

    /// <summary>
    /// Gives only the largest whole unit, rounded down. For example, 59 gives "59秒", 3725 gives
    /// (3725 - 125) / 3600 = 1, so "1小时", and 86400 gives "1天".
    /// </summary>
    private string GetTimeDescription(int second)
    {
        string s = string.Empty;
        if (second < 60)
        {
            s = second + "秒";
        }
        else if (second < 3600)
        {
            s = ((second - second % 60) / 60) + "分钟";
        }
        else if (second < 86400)
        {
            s = ((second - second % 3600) / 3600) + "小时";
        }
        else
        {
            s = ((second - second % 86400) / 86400) + "天";
        }

        return s;
    }

    void Update()
    {
        if (CountdownTime > 0)
        {
            timer -= Time.deltaTime;
            // Resetting to 1 instead of adding drops the leftover fraction, so ticks land at least
            // one second apart.
            if (timer <= 0)
            {
                OneSecond();
                timer = 1;
            }
        }
    }

    void OneSecond()
    {
        CountdownTime--;
        if (TimeLabel != null)
        {
            // The label is rewritten only while the count stays positive, so at zero it keeps its
            // previous text.
            if (CountdownTime > 0) TimeLabel.text = GameTools.GetText("Vip_Abletime", GetTimeDescription(CountdownTime));
        }
    }
}
