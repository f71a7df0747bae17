/*
 * Shows one entry of the points shop and handles buying it. InitData must run first. It picks the
 * skill or goods picture, fills in the amount and price, and uses the player's rank sections and
 * building 1 level to decide whether canBuy is set; when it is not, the refusal text goes into
 * tips. ButtonClick then either sends a purchase request for goodsId or shows tips.
 * OnGetDataResponse handles the server reply and refreshes rootDlg after a skill purchase.
 * SetDisableClick, ShowInfo and HideInfo adjust the same widgets after setup.
 */
using UnityEngine;

/// <summary>
/// 积分商店物品
/// </summary>
public class IntegralMallItem : MonoBehaviour {

    /// <summary>
    /// Row passed to InitData and read later by the purchase path. Only InitData can set canBuy, so
    /// a buy request is never sent before this is filled.
    /// </summary>
    private dataconfig.shopPvp shopConfig;

    /// <summary>
    /// Only InitData sets this true, and only when both the rank check and the building-level check
    /// pass. SetDisableClick forces it back to false.
    /// </summary>
    private bool canBuy = false;        //是否能购买
	/// <summary>
	/// Refusal text that ButtonClick shows instead of buying. Every InitData path that leaves
	/// canBuy false fills it.
	/// </summary>
	private string tips = string.Empty;
	private IntegralMallDlg rootDlg;    //保存DLG
	/// <summary>
	/// Points at either skillImage or shopImage, chosen in InitData. The later scaling, the info
	/// toggles and SetDisableClick act on whichever one was chosen.
	/// </summary>
	private UISprite showImg;            //显示的图片
	public UILabel title;
	public UILabel priceText;
	public UILabel lockNum;
	public UILabel InfoLabel;
	public UILabel titleLabel;
	public UISprite shopImage;        //购买物品图片
	public UISprite skillImage;        //购买技能图片
	public UISprite priceImage;        //价格图片
	public UISprite sectionImg;            //段位图片

    public UISprite titleIcon;          //消耗品标题小图标

	public UIAtlas skillAtlas;
	public UIAtlas shopAtlas;

    public GameObject lockImg;          //未解锁时图标
    public GameObject infoBtn;
    public GameObject buyBtn;

	public GameObject InfoImg;        //用于显示Info弹窗

	public GameObject BackBtn;
	public GameObject bgImg;
	public GameObject mask;
    public GameObject titleBar;

    public GameObject[] starList;     //段位的星星

    void Start()
    {

    }

    /// <summary>
    /// Must be called before a skill purchase reply arrives, because OnGetDataResponse calls into
    /// rootDlg.
    /// </summary>
    public void SetRootDlg(IntegralMallDlg dlg)
    {
        rootDlg = dlg;
    }

    //初始化数据
    public void InitData(dataconfig.shopPvp config)
    {
        shopConfig = config;

        // SKILL rows show the picture with a plain name title. Every other identify shows the
        // title bar with a currency icon and an amount.
        if (shopConfig.identify == "SKILL")
        {//技能
            skillImage.gameObject.SetActive(true);
            shopImage.gameObject.SetActive(false);
            showImg = skillImage;

            title.gameObject.SetActive(true);
            titleBar.SetActive(false);
            title.text = shopConfig.goodsName;
        }
        else
        {//物品
            skillImage.gameObject.SetActive(false);
            shopImage.gameObject.SetActive(true);
            showImg = shopImage;

            title.gameObject.SetActive(false);
            titleBar.SetActive(true);

            // GetImgNameByType gives an empty sprite name for identify values other than HD, HO,
            // GOLD, STONE and STEEL.
            titleIcon.spriteName = GetImgNameByType(shopConfig.identify);
            titleIcon.MakePixelPerfect();

            if (shopConfig.identify == "HD")
            {//钻石
                titleLabel.text = shopConfig.count.ToString();

                //钻石位置显示问题
                titleIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else if (shopConfig.identify == "HO")
            {//荣誉
                titleLabel.text = shopConfig.count.ToString();
            }
            else if (shopConfig.identify == "GOLD")
            {//金币
                // The amount scales with building 1's gold capacity. With capacity 10000, varA 20
                // and varB 500, the result is 10000*20/100+500 = 2500. STONE and STEEL use the
                // same formula with their own capacity.
                titleLabel.text = ((GetBuilding(1).maxMoneyUnit*shopConfig.varA / 100) + shopConfig.varB).ToString();

                //金币位置显示问题
                titleIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else if (shopConfig.identify == "STONE")
            {//石头
                titleLabel.text = ((GetBuilding(1).maxStoneUnit*shopConfig.varA / 100) + shopConfig.varB).ToString();
            }
            else if (shopConfig.identify == "STEEL")
            {//钢铁
                titleLabel.text = ((GetBuilding(1).maxSteelUnit*shopConfig.varA / 100) + shopConfig.varB).ToString();
            }
        }

        // Picture and price are filled for both kinds of row. The price icon comes from currency,
        // not from identify.
        showImg.spriteName = shopConfig.pic;
        priceText.text = shopConfig.price.ToString();
        priceImage.spriteName = GetImgNameByType(config.currency);
        priceImage.MakePixelPerfect();

        // 段位解锁
        int mainSec = (int)Framework.GameKernel.Get<IntegralMallMgr>().GetRankSection();
        int subSec = (int)Framework.GameKernel.Get<IntegralMallMgr>().GetRankSubSection();
        int building1Lv = GetBuilding(1).level;
        // Rank is read as "main-sub" split on the dash. The parts are parsed with int.Parse in the
        // checks below, so a malformed value throws there.
        string[] ranke = config.Rank.Split('-');

        showImg.MakePixelPerfect();
        // Skills show at full size and goods at 70%. MakePixelPerfect runs first, so the scale
        // applies to the sprite's native size.
        if (shopConfig.identify == "SKILL")
        {
            showImg.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            showImg.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }

        // Resets every lock, info and star widget, so an entry filled again does not keep state
        // from a previous config.
        lockImg.SetActive(false);
        lockNum.gameObject.SetActive(false);
        sectionImg.gameObject.SetActive(false);
        showImg.gameObject.SetActive(true);

        InfoImg.SetActive(false);   //Info界面
        bgImg.SetActive(true);
        mask.SetActive(false);      //灰显图片

        canBuy = false;


        tips = string.Empty;

        for (int i = 0; i < starList.Length; i++)
        {//默认隐藏全部段位的星星
            starList[i].SetActive(false);
        }

        // The info button appears only when dropmote has text, and that text also becomes the
        // popup label.
        if (shopConfig.dropmote == null || shopConfig.dropmote == string.Empty)
        {
            infoBtn.SetActive(false);
        }
        else
        {
            infoBtn.SetActive(true);
            InfoLabel.text = shopConfig.dropmote;
        }


        // A higher main section than required passes the rank check outright. An equal main
        // section needs subSec at least the required sub. Anything lower is locked by rank.
        // Example: Rank "3-2" passes for 4-0 and 3-2 and fails for 3-1.
        if (mainSec > int.Parse(ranke[0]))
        {
            lockImg.SetActive(true);

            // Once the rank passes, building 1 must reach centerLevel. Otherwise the lock icon
            // stays and the required level is shown.
            if (building1Lv >= config.centerLevel)
            {
                lockNum.gameObject.SetActive(false);
                lockImg.SetActive(false);
                canBuy = true;
            }
            else
            {
                lockNum.gameObject.SetActive(true);
                lockNum.text = config.centerLevel.ToString();

                tips = string.Format(GameTools.GetText("Shop_error3", config.centerLevel.ToString()));
            }

        }
        else if (mainSec == int.Parse(ranke[0]))
        {
            if (subSec >= int.Parse(ranke[1]))
            {
                lockImg.SetActive(true);

                if (building1Lv >= config.centerLevel)
                {
                    lockNum.gameObject.SetActive(false);
                    lockImg.SetActive(false);
                    canBuy = true;
                }
                else
                {
                    lockNum.gameObject.SetActive(true);
                    lockNum.text = config.centerLevel.ToString();

                    tips = string.Format(GameTools.GetText("Shop_error3", config.centerLevel.ToString()));
                }
            }
            else
            {
                // Rank lock: shows the required main rank icon and lights star number sub, so
                // ranke[1] must lie between 1 and starList.Length. For example, "3-2" shows
                // MainRank_3 with starList[1] on.
                sectionImg.gameObject.SetActive(true);
                lockImg.SetActive(false);

                tips = string.Format(GameTools.GetText("skill_limit_1", ResBinData.Instance.GetLanguage("PvpMainRank_" + ranke[0]) + ResBinData.Instance.GetLanguage("PvpSubRank_" + ranke[1])));

                sectionImg.spriteName = "MainRank_" + ranke[0];
                starList[int.Parse(ranke[1]) - 1].SetActive(true);  //第几段就显示几个星星
            }
        }
        else
        {
            sectionImg.gameObject.SetActive(true);
            lockImg.SetActive(false);

            tips = string.Format(GameTools.GetText("skill_limit_1", ResBinData.Instance.GetLanguage("PvpMainRank_" + ranke[0]) + ResBinData.Instance.GetLanguage("PvpSubRank_" + ranke[1])));

            sectionImg.spriteName = "MainRank_" + ranke[0];
            starList[int.Parse(ranke[1]) - 1].SetActive(true);  //第几段就显示几个星星
        }

        // Entries that cannot be bought get a grey price, 150/255 on each channel.
        if (canBuy)
        {
            priceText.color = new Color(1, 1, 1);
        }
        else
        {
            priceText.color = new Color(150f / 255, 150f / 255, 150f / 255);
        }
    }



    /// <summary>
    /// 按钮点击时，执行处理
    /// </summary>
    public void ButtonClick()
    {
        // HD items compare the Diamond balance with price; every other currency is compared
        // against Honor. Both branches then send the same request with goodsId.
        if (canBuy)
        {
            if (shopConfig.currency == "HD")
            {//钻石
                if (DataCenter.Instance.itemData.Diamond >= shopConfig.price)
                {
                    cs.CSShoppvpBuyReq csReq = new cs.CSShoppvpBuyReq();
                    csReq.GoodsId = shopConfig.goodsId;

                    // The server reply is passed to OnGetDataResponse on this item.
                    Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_SHOPPVP_BUY_REQ, csReq, OnGetDataResponse, string.Empty);
                }
                else
                {
                    //提示钻石不足
                    MessageTips.CreateWarningTips(GameTools.GetText("inteMall_limit_2"));
                }
            }
            else
            {//荣耀
                if (DataCenter.Instance.itemData.Honor >= shopConfig.price)
                {
                    cs.CSShoppvpBuyReq csReq = new cs.CSShoppvpBuyReq();
                    csReq.GoodsId = shopConfig.goodsId;

                    Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_SHOPPVP_BUY_REQ, csReq, OnGetDataResponse, string.Empty);
                }
                else
                {
                    //提示荣誉不足
                    MessageTips.CreateWarningTips(GameTools.GetText("inteMall_limit_2"));
                }
            }
        }
        else
        {
            //提示不能购买
            MessageTips.CreateWarningTips(tips);
        }

    }

    /// <summary>
    /// 购买回复
    /// </summary>
    /// <param name="cmdId"></param>
    /// <param name="uSeqID"></param>
    /// <param name="result"></param>
    /// <param name="RecvMsg"></param>
    /// <param name="SendMsg"></param>
    void OnGetDataResponse(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        // Nothing happens when the send status is not success or when the reply's Status is
        // nonzero.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            cs.CSShoppvpBuyRes csRes = Network.PackCodec.Deserialize<cs.CSShoppvpBuyRes>(RecvMsg);
            if (csRes.Status == 0)
            {
                if (shopConfig.identify == "SKILL")
                {
                    // A skill purchase plays the unlock effect, adds the skill to the manager's
                    // owned list at once, then asks the dialog to refresh.
                    rootDlg.ShowUnlockSkillEffect(shopConfig.goodsName, shopConfig.pic);


                    Framework.GameKernel.Get<IntegralMallMgr>().AddSkillInList(shopConfig.itemId);
                    rootDlg.Refresh();
                }
                else
                {
                    //提示兑换成功
                    MessageTips.CreateNormalTips("兑换成功");
                }
            }
        }
    }

    /// <summary>
    /// 获得建筑
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public dataconfig.BuildConfig GetBuilding(int id = 1)
    {
        //大本营
        dataconfig.Building b = ResBinData.Instance.GetBuildingById(id);
        // The building definition supplies the type, and the player's saved level picks which
        // config row is returned, so the result follows the current upgrade.
        int bLv = DataCenter.Instance.GetBuilding(id);
        return ResBinData.Instance.GetBuildConfig(b.type, bLv);
    }

    //设置按钮为禁止使用
    public void SetDisableClick()
    {
        // Run this after InitData, which resets mask, lockImg, sectionImg, canBuy and tips; a
        // later InitData undoes these changes.
        mask.SetActive(true);

        infoBtn.SetActive(false);
        priceText.text = "0";

        Color color = new Color(100f / 255f, 100f / 255f, 100f / 255f);
        showImg.color = color;
        sectionImg.gameObject.SetActive(false);
        lockImg.SetActive(false);
        canBuy = false;

        tips = GameTools.GetText("inteMall_limit_1");
    }


    /// <summary>
    /// 根据类型得到相应的资源名称
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    string GetImgNameByType(string type)
    {
        // Maps a currency or goods code to an atlas sprite name. Any other code gives an empty
        // string.
        string name = string.Empty;

        if (type == "HD")
        {//钻石
            name = "Strong_currency";
        }
        else if (type == "HO")
        {//荣耀
            name = "Integral";
        }
        else if (type == "GOLD")
        {//金币
            name = "Weak_currency";
        }
        else if (type == "STONE")
        {//矿石
            name = "Metal";
        }
        else if (type == "STEEL")
        {//钢铁
            name = "Fuel";
        }

        return name;
    }

    //显示
    public void ShowInfo()
    {
        // Swaps the picture and background for the info popup. HideInfo restores them and shows
        // the info button again.
        infoBtn.SetActive(false);
        InfoImg.SetActive(true);
        bgImg.SetActive(false);
        showImg.gameObject.SetActive(false);
    }

    //关闭
    public void HideInfo()
    {
        infoBtn.SetActive(true);
        InfoImg.SetActive(false);
        bgImg.SetActive(true);
        showImg.gameObject.SetActive(true);
    }
}
