/*
 * Shows a dialog for buying power with diamonds. Create reuses or instantiates the dialog under
 * the match UI anchor, and OnCreate plays the show animation and asks the server for the current
 * buy count and limit. Each reply stores those counts and redraws the labels from the power config
 * entry indexed by the buy count. The pay button sends a buy request only below the limit and then
 * closes the dialog at once. The buy reply updates the shared PowerReduceMgr.powerInfo. Closing is
 * guarded by m_hiding, which OnCreate clears so the same instance can be shown again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using cs;
using Network;


public class PowerBuyDialog : UIDialog
{
    public GameObject PayButton;
    public GameObject ExitButton;
    public UILabel Titlelb;
    public UILabel BuyPowerNumlb;
    public UILabel PowerNumlb;
    public UILabel CostNumlb;

    /// <summary>
    /// Cost and power shown for the next purchase; they keep their previous values (0 at first)
    /// when no config entry exists for buy_num.
    /// </summary>
    private int cost_num;
    private int power_num;
    /// <summary>
    /// Purchases already made and the allowed maximum, both taken from the server's CSPowerInfo
    /// replies.
    /// </summary>
    private int buy_num;
    private int max_buy_num;
    private bool m_hiding;


    /// <summary>
    /// The dialog is shown by moving it to ShowPos and hidden by parking it far off screen at
    /// HidePos.
    /// </summary>
    private static Vector3 ShowPos = new Vector3(0, 0, -150);
    private static Vector3 HidePos = new Vector3(-10000, 0, 0);


    /// <summary>
    /// Looks for an existing child named PowerBuyDialog first, so repeated calls return the same
    /// instance; renaming after Instantiate, which otherwise adds a (Clone) suffix, is what lets
    /// that lookup succeed next time.
    /// </summary>
    public static PowerBuyDialog Create()
    {
        GameObject anchorCenter = GameObject.Find("MatchPlayerRoot/UI Root (2D)/Camera/MatchContainer/AnchorCenter");
        Transform dialog = anchorCenter.transform.FindChild("PowerBuyDialog");
        if (dialog != null)
        {
            return dialog.GetComponent<PowerBuyDialog>();
        }

        GameObject prefab = (GameObject)Resources.Load("Prefab/Dialog/PowerBuyDialog");
        GameObject newDialog = (GameObject)UnityEngine.Object.Instantiate(prefab);
        newDialog.transform.SetParent(anchorCenter.transform);
		newDialog.transform.name="PowerBuyDialog";
        return newDialog.GetComponent<PowerBuyDialog>();
    }
    /// <summary>
    /// Runs on every opening, not just the first: it clears m_hiding so the close guard works
    /// again, and refetches the counts.
    /// </summary>
    public override void OnCreate()
    {
        m_hiding = false;
        Framework.GameKernel.StartMonoCoroutine(AnimationShow());
        //发送请求
        CSGetPowerInfoReq req = new CSGetPowerInfoReq();
        Framework.GameKernel.Get<BussicnessServer>().SendMsg(20701u,
            req, onGetPowerInfoBack, string.Empty);
    }
    /// <summary>
    /// On failure nothing is stored and the labels keep their earlier text.
    /// </summary>
    void onGetPowerInfoBack(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetPowerInfoRes res = Network.PackCodec.Deserialize<CSGetPowerInfoRes>(RecvMsg);
            CSPowerInfo info = res.PowerInfo;
            this.buy_num = info.BuyCount;
            this.max_buy_num = info.MaxBuyCount;
            this.RefreshViews();
        }
    }
    /// <summary>
    /// Starts fully transparent, waits 0.2 s, moves into view, waits another 0.2 s, then fades in
    /// and bumps the scale over 0.15 s.
    /// </summary>
    IEnumerator AnimationShow()
    {
        TweenAlpha.Begin(this.gameObject, 0, 0);
        this.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0);
        base.transform.localPosition = ShowPos;
        yield return new WaitForSeconds(0.2f);
        TweenAlpha.Begin(this.gameObject, 0.15f, 1);
        GenericTool.TweenScaleBump(this.gameObject, Vector3.one, 0.15f, 1.2f, 0.94f);
        yield return new WaitForSeconds(0.15f);
    }

    IEnumerator AnimationHide()
    {
        AudioController.Play("Gui_Menu_Closing_Gen");
        TweenScale.Begin(this.gameObject, 0.15f, Vector3.one * 0.95f);
        TweenAlpha.Begin(this.gameObject, 0.15f, 0);
        yield return new WaitForSeconds(0.15f);
        // Moved off screen and deactivated, unless it was opened again meanwhile.
        if (m_hiding)
        {
            base.transform.localPosition = HidePos;
            this.gameObject.SetActive(false);
        }
    }

    void RefreshViews()
    {
        List<dataconfig.Power> configs = ResBinData.Instance.GetPowerConfigsList();
        // The config list is indexed by purchase count: with buy_num 2, entry 2 gives the price
        // and power of the third purchase.
        if (configs != null && configs.Count > buy_num)
        {
            dataconfig.Power config = configs[buy_num];
            this.cost_num = config.diamond;
            this.power_num = config.power;
        }
        //加色
        string titleDescript = ResBinData.Instance.GetLanguage("PowerBuyDescript");
        // NGUI colour markup, where [-] ends the colour opened by the hex tag.
        string cost = "[009812]" + this.cost_num + "[-]";
        string power = "[009812]" + this.power_num + "[-]";

        titleDescript = string.Format(titleDescript, cost, power);
        Titlelb.text = titleDescript;
        string buypowdes = ResBinData.Instance.GetLanguage("PowerCounter");
        buypowdes = string.Format(buypowdes, this.buy_num + string.Empty, this.max_buy_num + string.Empty);
        BuyPowerNumlb.text = buypowdes;
        // The cost turns red when the player holds fewer diamonds than it; the purchase itself is
        // not blocked here.
        if (this.cost_num <= DataCenter.Instance.itemData.Diamond)
        {
            CostNumlb.text = string.Empty + this.cost_num;
        }
        else
        {
            CostNumlb.text = "[ff0000]" + this.cost_num.ToString();
        }
    }
    void Start()
    {

        UIEventListener.Get(this.PayButton).onClick = onClickPayButton;
        UIEventListener.Get(this.ExitButton).onClick = onClickExitButton;
    }
    /// <summary>
    /// The limit check uses counts cached from the last reply; the dialog closes right after the
    /// request is sent, so onBuyPowerBack runs while it is already hiding.
    /// </summary>
    private void onClickPayButton(GameObject go)
    {
        if (this.buy_num < this.max_buy_num)
        {
            CSBuyPowerReq req = new CSBuyPowerReq();
            Framework.GameKernel.Get<BussicnessServer>().SendMsg(20703u,
            req, onBuyPowerBack, string.Empty);
        }
        else
        {
            MessageTips.CreateNormalTips(ResBinData.Instance.GetLanguage("BugCountEnough"));
        }
        this.onClickExitButton(null);

    }

    private void onBuyPowerBack(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSBuyPowerRes res = Network.PackCodec.Deserialize<CSBuyPowerRes>(RecvMsg);
            CSPowerInfo info = res.PowerInfo;
            // Writes the shared static powerInfo so PowerReduceMgr sees the new buy count without
            // another request.
            PowerReduceMgr.powerInfo = info;
            this.buy_num = info.BuyCount;
            this.max_buy_num = info.MaxBuyCount;
            this.RefreshViews();
            this.onClickExitButton(null);
        }
    }
    void onClickExitButton(GameObject go)
    {
        // AnimationHide fades and shrinks, then moves the object off screen and deactivates it.
        // A second close (the buy reply after the pay click) is ignored until it opens again.
        if (m_hiding)
            return;
        m_hiding = true;
        Framework.GameKernel.StartMonoCoroutine(AnimationHide());
    }

}
