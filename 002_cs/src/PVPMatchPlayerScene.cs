/*
 * Runs the PVP matchmaking screen. On enable it fetches the player's PVP record from the business
 * server, fills the labels and rank art, rebuilds the unlocked card list and restores the saved
 * card selection from PlayerPrefs. BeginMatch sends a match request; OnStartPVPMatch then uploads
 * the selected cards, and OnUploadPlayerSelectedCards sets the matching state and starts
 * StartPVPMatch. That coroutine polls LockStepManager and requests the fight, and once
 * OnLoadPVPConfig has filled BattleDataCenter and PVPComLoader it switches to the battle scene.
 * Offline and guide battles skip the server and fill the same shared state directly, while
 * m_IsMatching and IsButtonDown gate the buttons and cancel paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cs;
using dataconfig;
using static Predefine;
using LockStep;
using Network;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class PVPMatchPlayerScene : MonoBehaviour
{
    public UILabel OpenTimeOne;
    public UILabel OpenTimeTwo;
    /// <summary>
    /// Mirrors the server's Open flag from the last PVP data response. While it is false,
    /// BeginMatch only shows a warning and re-queries the server instead of matching.
    /// </summary>
    private bool m_isOpenMatch = false;
	/// <summary>
	/// Assigned in Awake, so with more than one copy it refers to whichever one woke last.
	/// </summary>
	public static PVPMatchPlayerScene Instance;

	public GameObject TransitionHexaParent;
	public GameObject ContainerColorWar;
	public UILabel WinPoints;	
	public UILabel WinNum;
	public UILabel WinChance;
	public UILabel Wincombo;
	public UILabel LeftChance;
	public UILabel WaitTime;
	public UILabel FindOppo;
    public UILabel IntegralCount;
    public UILabel MatchLabel;
    public UIButton MatchButton;
	
    public GameObject matchingEffect;
    public GameObject PvpRankButton;
    public GameObject PVPRecordButton;
    public GameObject PVPIntegralButton;
    public GameObject PVPDescriptButton;
    public GameObject PVPMercenaryButton;
    public string PVPTime;
    public string SeasonTime;

    public UISprite rankSpr;
    public UILabel RankLabel;
    public UILabel RankLabel2;
	
	public Animator matchingAnimator;
	public ParticleSystem particles;
	
	public GameObject[] starRanks;

	/// <summary>
	/// True only from a successful card upload (OnUploadPlayerSelectedCards) until the match ends
	/// or is cancelled, and changed only through SetIsMatchingState. Update, Back, TryToOpenWindow
	/// and OnApplicationQuit all branch on it, and StartPVPMatch treats it turning false as an
	/// outside cancel.
	/// </summary>
	private bool m_IsMatching;

    /// <summary>
    /// Set by Back and by StartPVPMatch once the server reaches WAIT_READY. While it is true, Back
    /// and BeginMatch return at once. OnEnable clears it, and StartPVPMatch clears it if matching
    /// ends while it waits for the fight config.
    /// </summary>
    private bool IsButtonDown;
	
	//transition step1 camera
	public static GameObject creationMapPanel;
	public GameObject PVPMatchPlayerPanel;
	
	/// <summary>
	/// PopoutElementary only switches these five groups on, and every element must be non-null.
	/// </summary>
	public GameObject[] fromLeftFadeIn;
	public GameObject[] fromRightFadeIn;
	public GameObject[] fromTopDropDown;
	public GameObject[] stampSlapOn;
	public GameObject[] sneakOut;
	
	public UISprite netsprite;
	public UILabel netlabel;
    /// <summary>
    /// Rebuilt from the server response on each OnGetPvPPlayerBaseInfo, with soldier cards first
    /// and skill cards after. popoutSelection offers this list in the card picker, and in the debug
    /// unlock-all mode it replaces the contents.
    /// </summary>
    [HideInInspector]
    public List<CSBattleCard> m_unlockedCard;

    public UIPopupList ModePoplist;
	/// <summary>
	/// Chosen from ModePoplist by BeginMatch, DoStartBattleWithAI and DoStartBattleWithGuide; an
	/// unrecognised popup value logs an error and keeps the previous mode. OnLoadPVPConfig and
	/// StartPVPMatch read it later to pick the 1v1 or 3v3 config and the target scene.
	/// </summary>
	private PVPMode m_pvpMode;
	/// <summary>
	/// Set by OnLoadPVPConfig on a successful fight response; StartPVPMatch waits on it before
	/// entering the battle.
	/// </summary>
	private bool m_isLoadBattleConfigDone = false;
	/// <summary>
	/// Seconds spent matching. Update advances it and shows it on WaitTime, and it is zeroed when
	/// matching stops and when new PVP data arrives.
	/// </summary>
	private float m_timepassed = 0;

	/// <summary>
	/// Only MODE_1V1 and MODE_1V1_OLDMAP lead to GotoBattle. Every other value takes the 3v3 path
	/// in OnLoadPVPConfig and StartPVPMatch, and the offline starts load no scene for them.
	/// </summary>
	public enum PVPMode
	{
		MODE_1V1,
		MODE_3V3,
		MODE_3V3_1V1_DEBUG,
		MODE_3V3_2V2_DEBUG,
		MODE_1V1_OLDMAP,
	}
	
	/// <summary>
	/// Side of the controlled player; Load1V1Config computes it and passes it on to PVPComLoader.
	/// </summary>
	private PlayerSide side;

    /// <summary>
    /// Window-opening action held while a cancel confirmation is pending; OnCancelMatchForOpenWin
    /// runs it after the server confirms the cancel.
    /// </summary>
    private System.Action m_openWinAct;

    public GameObject TimeContainer;
    public GameObject ButtonsContainer;
    public GameObject TouchMask;
    public Camera pvpmatchcamera;
    public List<GameObject> GuideObjs;

    /// <summary>
    /// Level given to the 712 card that is put at the front of the selection. It stays 1 until
    /// OnGetPvPPlayerBaseInfo finds that soldier in the server list.
    /// </summary>
    private int ashLevel = 1;
    /// <summary>
    /// Created in Awake with an empty PVPBaseInfo. The rank fields come from the PVP data response,
    /// and name and level are filled just before an offline or guide battle, where the selected
    /// cards are also appended to BattleCards.
    /// </summary>
    private cs.CSFighterInfo m_playerInfo;
    /// <summary>
    /// PlayerPrefs key for the saved card selection, built from the player ID so each account keeps
    /// its own save.
    /// </summary>
    private string keyname;
    /// <summary>
    /// When it is 1, the offline start button runs the guide battle once and resets this to 0.
    /// </summary>
    [HideInInspector]
    public int GuideMatchMode;
    /// <summary>
    /// Last page passed to OpenPageOfType.
    /// </summary>
    public PageType CUR_PAGE;

    /// <summary>
    /// Wires the button handlers, seeds the debug mode popup, subscribes to item changes (removed
    /// again in OnDestroy) and shows the honor count. m_IsMatching still holds its default false
    /// here, so the container choice below shows the buttons.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        keyname = DataCenter.Instance.player.playerID.ToString() + "_PVPBattlePrepareData";
        UIEventListener.Get(this.PvpRankButton).onClick = OpenPvpRank;
        UIEventListener.Get(this.PVPDescriptButton).onClick = OpenPvpDescript;
        UIEventListener.Get(this.OfflineStartBtn).onClick = StartOfflineBattle;
        if (ModePoplist.isActiveAndEnabled)
        {
            // These strings must match the case labels in the mode switches exactly. 1V1_OLDMAP is
            // the default, and it is also the mode used whenever the popup is inactive.
            ModePoplist.items = new List<string>() {"1V1_OLDMAP", "1V1", "3V3", "3V3_DEBUG_2V2", "3V3_DEBUG_1V1"};
            ModePoplist.value = "1V1_OLDMAP";
        }
        UIEventListener.Get(this.PVPIntegralButton).onClick = ShowIntegralMallDlg;

        UpdatePlayerRes();
        Messenger.AddListener<int, int, int>("MSG_DATACENTER_ITEM_CHANGED", OnItemResChanged);

        if (m_IsMatching)
        {
            TimeContainer.SetActive(true);
            ButtonsContainer.SetActive(false);
        }
        else
        {
            TimeContainer.SetActive(false);
            ButtonsContainer.SetActive(true);
        }

        // During guide steps up to 100, the touch mask is shown and this screen's camera, match
        // button and extra guide objects are registered with the guide helper.
        if (GuideManage.Instance != null && GuideManage.GuideStep <= 100)
        {
            TouchMask.SetActive(true);
            GuideManage.Instance.GuideFinderHelper.PVPMatchCam = pvpmatchcamera;
            GuideManage.Instance.GuideFinderHelper.PVPMatchButtons.Add(MatchButton.gameObject);
            GuideManage.Instance.GuideFinderHelper.TouchMasks = TouchMask;
            foreach (GameObject temp in GuideObjs)
                GuideManage.Instance.GuideFinderHelper.PVPMatchButtons.Add(temp);
        }
        else
            TouchMask.SetActive(false);
        // Must exist before OnGetPvPPlayerBaseInfo writes rank data into PVPBaseInfo.
        m_playerInfo = new cs.CSFighterInfo();
        m_playerInfo.PVPBaseInfo = new PVPBaseInfoType();
    }

    /// <summary>
    /// A pending guide request takes priority over a normal AI battle; otherwise OffLineAILvl is
    /// cast straight to PVP_PLAYER_TYPE to pick the AI type.
    /// </summary>
    private void StartOfflineBattle(GameObject go)
    {
        Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", "StartOfflineReal");
        if(GuideMatchMode == 1)
        {
            DoStartBattleWithGuide();
            GuideMatchMode = 0;
        }
        else
            StartBattleAI((PVP_PLAYER_TYPE)OffLineAILvl);
    }

    private void OpenPvpRank(GameObject go)
    {
        TryToOpenWindow(LevelCreation.Instance.ShowPVPRankDialog);
    }
	
	private void OpenPvpDescript(GameObject go)
	{
		TryToOpenWindow(LevelCreation.Instance.ShowPVPDescriptDialog);
	}
	
    void ShowIntegralMallDlg(GameObject go)
    {
        TryToOpenWindow(LevelCreation.Instance.ShowIntegralMallDialog);
    }
	
	public void ShowIntegralMallDlg2()
	{
	}

    /// <summary>
    /// Runs openAct at once when idle. While matching, it stores the action and asks the player to
    /// confirm; confirming cancels the match on the server, and only a successful cancel runs the
    /// stored action. Declining leaves matching untouched.
    /// </summary>
    private void TryToOpenWindow(System.Action openAct)
    {
        if (m_IsMatching)
        {
            m_openWinAct = openAct;
            MessageValidationDlg.CreateYesNoValidation(string.Empty,
                "pvpMatchOpenWindowTip",
                    CancelMatchForOpenWin, null);
        }
        else
        {
            openAct();
        }
    }

    /// <summary>
    /// Confirm handler for the dialog raised in TryToOpenWindow.
    /// </summary>
    private void CancelMatchForOpenWin()
    {
        Framework.GameKernel.Get<BussicnessServer>().SendMsg(
            (uint)cs.EnmCmdID.CS_CANCEL_MATCH_REQ, new CSCancelMatchReq(), OnCancelMatchForOpenWin);
    }

    private void OnCancelMatchForOpenWin(
        uint cmdId,
        uint uSeqID,
        cs.EnmStatusCode result,
        byte[] recvMsg,
        byte[] SendMsg
        )
    {
        // The window opens first, then the match effects and state are torn down. On failure
        // nothing runs and matching continues.
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            m_openWinAct();
            PostMatchCanceled();
        }
        else
        {
            Debug.LogWarning("OnCancelMatchForOpenWin failed: " + result);
        }
    }
	
	/// <summary>
	/// Starts with every effect stopped and the idle label, then signals that scene initialisation
	/// is complete.
	/// </summary>
	void Start()
	{
		StopEffect();
        Messenger.Broadcast("MSG_SCENE_INIT_COMPLETE");
		SetIsMatchingState(false);
	}
	
    /// <summary>
    /// Creates a standalone object named netIndicator whose PingIndicator drives netsprite and
    /// netlabel. StartTransition finds it by that name to destroy it.
    /// </summary>
    private void BeginPingIndicator()
    {
        GameObject netIndicator = new GameObject ();
        netIndicator.name = "netIndicator";
        PingIndicator indicator = netIndicator.AddComponent<PingIndicator> ();
        indicator.Initialize (netsprite, netlabel);
    }
	
	/// <summary>
	/// Each time the screen is shown, it re-requests the PVP data (answered by
	/// OnGetPvPPlayerBaseInfo), unlocks the buttons, resets the first mode card view and starts a
	/// new ping indicator.
	/// </summary>
	void OnEnable()
	{	
		Framework.GameKernel.Get<BussicnessServer>().
			SendMsg((uint)cs.EnmCmdID.CS_PVP_GET_PLAYER_DATA_REQ,
			        new CSGetPvPPlayerBaseInfoReq(),
			        OnGetPvPPlayerBaseInfo);
		IsButtonDown = false;
        if(cardTypes != null && cardTypes[0] != null)
        {
            cardTypes[0].GetComponent<PVPTypeCardItem>().SetView(PVPTypeCardItem.CARD_STATE.Normal);
        }
        BeginPingIndicator();
	}


    /// <summary>
    /// Restores the saved card selection and makes sure the 712 card, at the current ashLevel, sits
    /// at index 0. Saved [A, B] with A not 712 becomes [712, A, B]; a save with a null or empty
    /// list, or no save at all, becomes [712]. The list is handed to BattleDataCenter by reference.
    /// A save that fails to load makes Desrialize throw, and nothing here catches it.
    /// </summary>
    public void ReadLocalSave()
    {
        var prepareData = new PrepareBattleData();
        if (PlayerPrefs.HasKey(keyname))//存在本地数据
        {
            // Reads with a key built the same way as keyname.
            string savedData = PlayerPrefs.GetString(DataCenter.Instance.player.playerID.ToString() + "_PVPBattlePrepareData");
            prepareData = Desrialize(prepareData, savedData);
            if (prepareData.soldierInfo != null && prepareData.soldierInfo.Count >= 1)//判断有有没有阿什头像
            {
                // A saved list that already starts with 712 is kept as it is, including its saved
                // level.
                if (prepareData.soldierInfo[0].Id != 712) //本地数据没有阿什头像
                {
                    CSBattleCard ash = new CSBattleCard();
                    ash.Id = 712;
                    ash.Level = ashLevel;
                    ash.CardType = BattleCardType.CARD_SOLDIER;
                    prepareData.soldierInfo.Insert(0, ash);
                }
            }
            else
            {
                prepareData.soldierInfo = new List<CSBattleCard>();
                CSBattleCard ash = new CSBattleCard();
                ash.Id = 712;
                ash.Level = ashLevel;
                ash.CardType = BattleCardType.CARD_SOLDIER;
                prepareData.soldierInfo.Add(ash);
            }
        }
        else//初始化本地数据
        {
            prepareData.soldierInfo = new List<CSBattleCard>();
            CSBattleCard ash = new CSBattleCard();
            ash.Id = 712;
            ash.Level = ashLevel;
            ash.CardType = BattleCardType.CARD_SOLDIER;
            prepareData.soldierInfo.Add(ash);
        }

        BattleDataCenter.Instance.pvpSelectedMercernaries = prepareData.soldierInfo;
    }

    /// <summary>
    /// 开始过场动画
    /// </summary>
    public void PopoutElementary()
    {
        for (int i = 0; i < fromLeftFadeIn.Length; i++)
        {
            fromLeftFadeIn[i].SetActive(true);
        }

        for (int i = 0; i < fromRightFadeIn.Length; i++)
        {
            fromRightFadeIn[i].SetActive(true);
        }

        for (int i = 0; i < fromTopDropDown.Length; i++)
        {
            fromTopDropDown[i].SetActive(true);
        }

        for (int i = 0; i < stampSlapOn.Length; i++)
        {
            stampSlapOn[i].SetActive(true);
        }

        for (int i = 0; i < sneakOut.Length; i++)
        {
            sneakOut[i].SetActive(true);
        }
    }


	/// <summary>
	/// 进入对战选择页面关闭匹配页面（过场动画）
	/// </summary>
	public void StartTransition()
	{
        // Leaves the match screen. It re-enables creation camera updates and the match button,
        // hides this panel and removes the ping indicator made in OnEnable, so the next OnEnable
        // can create a fresh one.
        AudioController.Play("Gui_Click_Gen");
		CreationCameraUpdater.DisableCamera = false;
		this.MatchButton.enabled = true;
		PVPMatchPlayerPanel.SetActive(false);

        GameObject go = GameObject.Find("netIndicator");
        if (go != null)
            GameObject.Destroy(go);
	}
	
	/// <summary>
	/// 准备加载
	/// </summary>
	/// <returns></returns>
	IEnumerator PrepareLoading()
	{
		// After the bump tween, it waits 0.2 s and then for the end of the frame, so ReadPixels in
		// CaptureScreen copies a fully rendered frame.
		GenericTool.TweenBumpButton(this.gameObject);
		
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForEndOfFrame();
		
		Texture2D renderTexture2D = CaptureScreen();
		
		// Root_ColorWar and FakeTexture must exist in the scene; GameObject.Find returns null
		// otherwise, and the GetComponent calls then throw.
		UIRoot treeUIRoot = GameObject.Find("Root_ColorWar").GetComponent<UIRoot>();
		
		UITexture texture = GameObject.Find("FakeTexture").GetComponent<UITexture>();
		
		texture.transform.localScale = Vector3.one;
		texture.color = Color.white;
		texture.enabled = true;
		texture.alpha = 1f;
		
		texture.mainTexture = renderTexture2D;
		
		// Sizes the screenshot to the root's virtual screen: height is manualHeight and width
		// follows the camera aspect, so 640 × 1.5 gives 960.
		texture.height = treeUIRoot.manualHeight;
		texture.width = (int)(treeUIRoot.manualHeight * treeUIRoot.GetComponentInChildren<Camera>().aspect);
		
		creationMapPanel.SetActive(true);
		
		PVPMatchPlayerPanel.SetActive(false);	

		// Started on the UIRoot's MonoBehaviour, so the coroutine is tied to that root rather than
		// to this component.
		treeUIRoot.StartCoroutine(WaitForLoading());
	}
	
	/// <summary>
	/// 等待过场动画播放完成
	/// </summary>
	/// <returns></returns>
	IEnumerator WaitForLoading()
	{

		// Zooms the map panel in 38 times and shrinks and fades the screenshot out. After 0.25 s
		// it tweens the map panel back to scale 1 over 0.6 s.
		yield return new WaitForSeconds(0.08f);
		
		creationMapPanel.transform.localScale = Vector3.one * 38f;
		
		
		
		GameObject go = GameObject.Find("FakeTexture");
		
		TweenScale.Begin(go, 0.5f, Vector3.zero);
		
		TweenColor.Begin(go, 0.4f, Color.black);
		
		TweenAlpha.Begin(go, 0.4f, 0f);
		
		
		
		yield return new WaitForSeconds(0.25f);
		
		
		
		TweenScale scale = TweenScale.Begin(creationMapPanel, 0.6f, Vector3.one);
		
		// Extra keys just above and just below 1 late in the tween curve give the panel a slight
		// overshoot before it settles.
		scale.animationCurve.AddKey(0.6f, 1.001f);
		scale.animationCurve.AddKey(0.61f, 1.001f);
		scale.animationCurve.AddKey(0.7f, 0.998f);
		AudioController.Play("Gui_Macro_ColorSelect_Intro");
		yield return new WaitForSeconds(0.6f);
	}
	
	/// <summary>
	/// 获取当前屏幕像素
	/// </summary>
	/// <returns></returns>
	Texture2D CaptureScreen()
	{
		// RGB24, no mipmaps, linear. ReadPixels copies from the current render target, so this
		// must run after WaitForEndOfFrame, and Apply uploads the pixels.
		Texture2D SaveScreentexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false, true);
		
		SaveScreentexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		
		SaveScreentexture.Apply();
		
		return SaveScreentexture;
	}

	
	/// <summary>
	/// Changes the render queue on shared materials, so every renderer using those materials gets
	/// queue 10000 too, not just these two objects.
	/// </summary>
	void PlayUpEffect()
	{
		particles.gameObject.SetActive(true);
		particles.Play();
		particles.renderer.sharedMaterial.renderQueue = 10000;
		
		matchingEffect.transform.Find("pian").gameObject.SetActive(true);
		matchingEffect.transform.Find("pian").renderer.sharedMaterial.renderQueue = 10000;
		matchingAnimator.SetBool("playing", true);
	}

	/// <summary>
	/// Turns off both the rank-change effect and the matching effect. It is called at Start and by
	/// PostMatchCanceled.
	/// </summary>
	void StopEffect()
	{
        RankChangeAnimator.enabled = false;
        rankChangeparticles.Stop() ;
        heidi.SetActive(false);
        rankChangeparticles.gameObject.SetActive(false);
		particles.gameObject.SetActive(false);
		particles.Stop();
		matchingEffect.transform.Find("pian").gameObject.SetActive(false);
		matchingAnimator.SetBool("playing", false);
	}

    /// <summary>
    /// 拉取玩家PVP信息
    /// </summary>
    /// <param name="cmdId"></param>
    /// <param name="uSeqID"></param>
    /// <param name="result"></param>
    /// <param name="recvMsg"></param>
    /// <param name="SendMsg"></param>
    /// <returns></returns>
	private void OnGetPvPPlayerBaseInfo(
        uint cmdId,
        uint uSeqID,
        EnmStatusCode result,
        byte[] recvMsg, 
        byte[] SendMsg)
	{
		// On failure the labels keep their old values and m_isOpenMatch is not refreshed.
		if (result != EnmStatusCode.ENM_STATUS_CODE_SUCC)
			return;

        CSGetPvPPlayerBaseInfoRes myRes =
			PackCodec.Deserialize<CSGetPvPPlayerBaseInfoRes>(recvMsg);

        this.WinPoints.text = myRes.Points.ToString();
        this.WinPoints.color = DataCenter.Instance.player.color;
        this.WinNum.text = myRes.WinCount.ToString();
		this.WinNum.color = DataCenter.Instance.player.color;
        this.WinChance.text = myRes.BattleCount.ToString();
        this.WinChance.color = DataCenter.Instance.player.color;
        this.Wincombo.text = myRes.LongestWin.ToString();
        this.Wincombo.color = DataCenter.Instance.player.color;
        this.LeftChance.text = myRes.LeftChallengeCount.ToString();
        // IntegralCount gets Ho here, while UpdatePlayerRes writes Honor to the same label, so
        // whichever ran last is what shows.
        this.IntegralCount.text = myRes.Ho.ToString();

        this.OpenTimeOne.text = myRes.OpenTime1;
        this.OpenTimeTwo.text = myRes.OpenTime2;

        // BeginMatch refuses to match while this is false.
        m_isOpenMatch    = myRes.Open;

        DataCenter.Instance.player.PvpElo = (int)myRes.Points;
        PVPTime = myRes.OpenTime1 + " " + myRes.OpenTime2;
        //声望赛时间
        if(cardTypes != null && cardTypes[1] != null)
        {
            cardTypes[1].GetComponent<PVPTypeCardItem>().OpenTime.GetComponent<UILabel>().text = PVPTime;
        }


        // Both season strings are split on '-' and need at least three parts, or the indexing
        // throws. Parts a-b-c become a年b月c日, and the two dates are joined with ' - '.
        string[] season1 = myRes.SeasonStartTime.Split('-');
        string[] season2 = myRes.SeasonEndTime.Split('-');
        SeasonTime = season1[0] + "年" + season1[1] + "月" + season1[2] + "日 - " + season2[0] + "年" + season2[1] + "月" + season2[2] + "日";

		this.WaitTime.text = "00:00";
		
        // Rank goes to the labels, the player data, m_playerInfo and the integral mall manager, so
        // later offline battles and SetStarCountAndEloScore see the new values.
        SetRankPresntation(myRes.RankPvpSection, myRes.RankPvpSubSection);
        DataCenter.Instance.player.PVPRank = (int)myRes.RankPvpSection;
        DataCenter.Instance.player.PVPStar = (int)myRes.RankPvpSubSection;
        m_playerInfo.PVPBaseInfo.RankPvpSection = myRes.RankPvpSection;
        m_playerInfo.PVPBaseInfo.RankPvpSubSection = myRes.RankPvpSubSection;
        Framework.GameKernel.Get<IntegralMallMgr>().SaveRankSection(myRes.RankPvpSection, myRes.RankPvpSubSection);
        m_timepassed = 0;
        // Rebuilt from scratch: one soldier card per PlayerSoldersInfo entry, then one skill card
        // per PlayerSkills entry. The 712 soldier is listed here too, and its level becomes
        // ashLevel.
        m_unlockedCard = new List<CSBattleCard>();
        for (int j = 0; j < myRes.PlayerSoldersInfo.Count; j++)
        {
            if(myRes.PlayerSoldersInfo[j].SolderId == 712)
            {
                ashLevel = myRes.PlayerSoldersInfo[j].SolderLevel;
            }
            CSBattleCard nsoldier = new CSBattleCard();
            nsoldier.CardType = BattleCardType.CARD_SOLDIER;
            nsoldier.Id = myRes.PlayerSoldersInfo[j].SolderId;
            nsoldier.Level = myRes.PlayerSoldersInfo[j].SolderLevel;
            m_unlockedCard.Add(nsoldier);
        }
        
        for (int j = 0; j < myRes.PlayerSkills.Count; j++)
        {
            CSBattleCard nskill = new CSBattleCard();
            nskill.CardType = BattleCardType.CARD_SKILL;
            nskill.Id = myRes.PlayerSkills[j].Id;
            nskill.Level = myRes.PlayerSkills[j].Level;
            m_unlockedCard.Add(nskill);
        }
        
        // Runs after ashLevel is known, so a 712 card that ReadLocalSave adds carries the level
        // from this response.
        ReadLocalSave();
	}

	/// <summary>
	/// With mainSection above 0, it shows sprite MainRank_&lt;section&gt;, hides all stars, shows
	/// star subSection - 1 and builds the label from two language keys. Section 3, sub 2 gives
	/// MainRank_3, starRanks[1] and PvpMainRank_3 + PvpSubRank_2. subSection must lie between 1 and
	/// starRanks.Length, because 0 wraps the unsigned index and throws. Section 0 hides the sprite
	/// and shows 无段位 instead.
	/// </summary>
	private void SetRankPresntation(uint mainSection, uint subSection)
	{
		if (mainSection > 0)
		{
			rankSpr.spriteName = "MainRank_" + mainSection;
			
			for (int i = 0, j = starRanks.Length; i < j; i++)
			{
				starRanks[i].SetActive(false);
			}
			
			starRanks[subSection - 1].SetActive(true);
			
			RankLabel.text = ResBinData.Instance.GetLanguage("PvpMainRank_" + mainSection)
				+ ResBinData.Instance.GetLanguage("PvpSubRank_" + subSection);
		}
		else
		{
			rankSpr.gameObject.SetActive(false);
			RankLabel.text = "无段位";
		}
	}

	/// <summary>
	/// Entering the 1v1 page runs the rank-change check first, which may start the rank animation.
	/// </summary>
	public void OpenPageOfType(PageType _type)
	{
		if(_type == PageType.OneVOne)
		{
			SetStarCountAndEloScore();
		}
        CUR_PAGE = _type;
	}
	
	public enum PageType
	{
		Original,
		OffLine,
		OneVOne,
		TriVTri
	}

	/// <summary>
	/// Outcome of the last SetStarCountAndEloScore comparison: same rank, one rank lower, or one
	/// rank higher.
	/// </summary>
	public enum GradingDownRand
	{
		Equal,
		Down,
		Grading
	}
	
	private GradingDownRand randChange;
    public UISprite NewestRankSprite;
    public GameObject heidi;
    public Animator RankChangeAnimator;
    public ParticleSystem rankChangeparticles;

    /// <summary>
    /// Mode cards: OnEnable resets index 0 to Normal, and index 1 shows the opening times.
    /// </summary>
    public List<GameObject> cardTypes;
    /// <summary>
    /// Cast to PVP_PLAYER_TYPE for offline AI battles started from OfflineStartBtn.
    /// </summary>
    public int OffLineAILvl;
    public GameObject OfflineStartBtn;
	
	/// <summary>
	/// Second half of ShowRankEffect. After 3 s the label switches to the new rank and star. After
	/// a further 4.5 s the effect stops, touch input returns and the rank sprite is reset to the
	/// new rank at its normal scale and position.
	/// </summary>
	IEnumerator EffectEnd()
	{
        yield return new WaitForSeconds(3.0f);
        RankLabel.text = ResBinData.Instance.GetLanguage("PvpMainRank_" + DataCenter.Instance.player.PVPRank)
            + ResBinData.Instance.GetLanguage("PvpSubRank_" + DataCenter.Instance.player.PVPStar);
        yield return new WaitForSeconds(4.5f);
        RankChangeAnimator.enabled = false;
        rankChangeparticles.Stop() ;
        rankChangeparticles.gameObject.SetActive(false);

        UICamera.EnableTouch("RankingAnimation");
        rankSpr.spriteName = "MainRank_" + DataCenter.Instance.player.PVPRank;
        rankSpr.transform.localScale = new Vector3(1, 1, 1);
        rankSpr.transform.localPosition = new Vector3(0, 0.15f, 0);
        rankSpr.gameObject.SetActive(true);
        heidi.SetActive(false);
        NewestRankSprite.gameObject.SetActive(false);
	}


	/// <summary>
	/// Returns unless both ranks are at least 1. It disables touch under the key RankingAnimation,
	/// which EffectEnd re-enables about 7.5 s later. The old rank sprite and heidi are shown, the
	/// new rank sprite is named but kept hidden, and the animator is started before EffectEnd is
	/// scheduled.
	/// </summary>
	void ShowRankEffect(int _old, int _new)
	{
        if (_old < 1 || _new < 1)
            return;

        UICamera.DisableTouch("RankingAnimation");
        if (_old > 0)				
			rankSpr.spriteName = "MainRank_" + _old;

        if (_new > 0)
            NewestRankSprite.spriteName = "MainRank_" + _new;

        rankSpr.gameObject.SetActive(true);
        heidi.SetActive(true);
        NewestRankSprite.gameObject.SetActive(false);

        rankSpr.transform.localScale = new Vector3(1, 1, 1);
        NewestRankSprite.transform.localScale = new Vector3(1, 1, 1);
        RankChangeAnimator.enabled = true;
        RankChangeAnimator.SetBool("playing", true);
        rankSpr.transform.parent.gameObject.SetActive(false);
        rankSpr.transform.parent.gameObject.SetActive(true);
        StartCoroutine(EffectEnd());
	}

	
	/// <summary>
	/// Compares the rank and star saved in GamePref with the current ones to decide what to
	/// animate. With no saved rank yet it records the current rank as Equal. Rising exactly one
	/// rank plays the level-up jingle, shows the old rank text and the effect, and saves the rank.
	/// Dropping exactly one only records Down. In any other case, a higher star count shows the
	/// effect within the rank and saves the star. Rank 2 to 3 gives Grading; rank 3 with star 1 to
	/// 2 gives Equal plus the effect.
	/// </summary>
	public void SetStarCountAndEloScore()
	{
		int oldRank = 0;
		int newRank = DataCenter.Instance.player.PVPRank;
		int oldStar = 0;
		int newStar = DataCenter.Instance.player.PVPStar;

		// On the first visit the current star is saved, but oldStar stays 0 for this call.
		if (PlayerPrefs.HasKey(DataCenter.Instance.player.playerID.ToString() + "PVPStar"))
		{
			oldStar = GamePref.SavePVPStarInfo;
		}
		else
		{
			GamePref.SavePVPStarInfo = newStar;
		}
		
		if (PlayerPrefs.HasKey(DataCenter.Instance.player.playerID.ToString() + "PVPRank"))
		{
			oldRank = GamePref.SavePVPRankInfo;
			
			// With oldRank 0 and newRank 1 this branch is taken, but ShowRankEffect returns early
			// because the old rank is below 1.
			if (newRank > oldRank && newRank >= 1 && Math.Abs(newRank - oldRank) == 1)
			{
				AudioController.Play("Mus_Jingle_Macro_LevelUp");
				randChange = GradingDownRand.Grading;
                RankLabel.text = ResBinData.Instance.GetLanguage("PvpMainRank_" + oldRank) + ResBinData.Instance.GetLanguage("PvpSubRank_" + oldStar);
				this.ShowRankEffect(oldRank, newRank);
				
				GamePref.SavePVPRankInfo = newRank;
			}
			else if (newRank < oldRank && Math.Abs(newRank - oldRank) == 1)
			{
				randChange = GradingDownRand.Down;
				
				GamePref.SavePVPRankInfo = newRank;
			}
			else
			{

				if (newStar > oldStar)
				{
                    RankLabel.text = ResBinData.Instance.GetLanguage("PvpMainRank_" + oldRank) + ResBinData.Instance.GetLanguage("PvpSubRank_" + oldStar);
					this.ShowRankEffect(oldRank, newRank);
					GamePref.SavePVPStarInfo = newStar;
				}
				randChange = GradingDownRand.Equal;
				GamePref.SavePVPRankInfo = newRank;
			}
		}
		else
		{
			randChange = GradingDownRand.Equal;
			GamePref.SavePVPRankInfo = newRank;
		}
	}

    /// <summary>
    /// Opens the card picker through TryToOpenWindow, so while matching it asks to cancel first.
    /// The mercenary button's collider stays off for 1 s to ignore repeated taps.
    /// </summary>
    public void BattlePrepare()
    {
        TryToOpenWindow(popoutSelection);
        PVPMercenaryButton.collider.enabled = false;
        StartCoroutine(DelayTime(1.0f));
        Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", "Mercenary");
    }

    IEnumerator DelayTime(float second)
    {
        yield return new WaitForSeconds(second);
        PVPMercenaryButton.collider.enabled = true;
    }

    /// <summary>
    /// Builds the card picker. In the debug unlock-all mode, m_unlockedCard is replaced by every
    /// shop soldier except 712 plus every PVP skill, all at level 1.
    /// </summary>
    private void popoutSelection()
    {
        //暂时解锁全部卡牌
        if (GlobalsVariables.Debug.IsUnlockAllPVP)
        {
            List<BattleUnitShop> allShops = ResBinData.Instance.GetBattleUnitShops();
            m_unlockedCard.Clear();
            foreach (BattleUnitShop shop in allShops)
            {
                if (shop.subType != 712)
                {
                    CSBattleCard card = new CSBattleCard();
                    card.CardType = BattleCardType.CARD_SOLDIER;
                    card.Id = shop.subType;
                    card.Level = 1;
                    m_unlockedCard.Add(card);
                }
            }

            List<PvpSkillUnlock> pvpSkillshops = ResBinData.Instance.GetPvpSkillUnlockArray();
            foreach (PvpSkillUnlock tempSkill in pvpSkillshops)
            {
                CSBattleCard skillCard = new CSBattleCard();
                skillCard.CardType = BattleCardType.CARD_SKILL;
                skillCard.Id = tempSkill.id;
                skillCard.Level = 1;
                m_unlockedCard.Add(skillCard);
            }
        }

        MercenarySelection mercenaries = new MercenarySelection();
		// Drops index 0 of the stored selection, which ReadLocalSave and DoDrop keep as the 712
		// card, so the picker starts without it. DoDrop puts it back when the picker returns.
		if(BattleDataCenter.Instance.pvpSelectedMercernaries.Count >= 1) //暂时不允许PVP阿什出战
			BattleDataCenter.Instance.pvpSelectedMercernaries.RemoveAt(0);    //去掉阿什
        mercenaries.StartSelection(DoDrop, m_unlockedCard,BattleDataCenter.Instance.pvpSelectedMercernaries,5, 0);
    }

    /// <summary>
    /// 离线AI开始战斗
    /// </summary>
    public void StartBattleWithAI()
    {
        // Fixed entry point that always uses the easy AI type.
        StartBattleAI(PVP_PLAYER_TYPE.AIEasy);
    }

    /// <summary>
    /// 离线AI开始战斗
    /// </summary>
    public void StartBattleAI(PVP_PLAYER_TYPE type_id)
    {
		// A nonzero debug AI ID overrides the choice. Otherwise the AI system picks one from the
		// requested type and the player's Honor.
		int nAIID = GlobalsVariables.Debug.Debug_AI_ID;

		if(nAIID == 0)
		{
			nAIID = Framework.GameKernel.Get<AISystem>().
                GetAIByTypeElo(type_id, DataCenter.Instance.itemData.Honor);
		}

		DoStartBattleWithAI(nAIID);
    }

	/// <summary>
	/// Each AI config field overrides the arena config only when it is nonzero; zero keeps the
	/// arena value. An AI with BackTowerType 0 and LastMinSpawnTime 8 changes only the last-minute
	/// spawn time. The arena config object is changed in place.
	/// </summary>
	void ProcessPvpAreanaConfig(PvpArenaConfig config, int nAI_ID)
	{
		PVPAIConfig config_AI = ResBinData.Instance.GetPvpAIConfig(nAI_ID);

		if(config_AI.FrontTowerType != 0)
			config.FrontTowerType = config_AI.FrontTowerType;

		if(config_AI.BackTowerType != 0)
			config.BackTowerType = config_AI.BackTowerType;

		if(config_AI.FirstTwoMinSpawnTime != 0)
			config.FirstTwoMinSpawnTime = config_AI.FirstTwoMinSpawnTime;

		if(config_AI.LastMinSpawnTime != 0)
			config.LastMinSpawnTime = config_AI.LastMinSpawnTime;
	}
	
	/// <summary>
	/// Offline AI battle that builds both sides locally instead of asking the server. The player
	/// gets legion 1 on the left. The AI gets legion 2, faction playerID - 1, a random colour other
	/// than the player's, and the localised AI name.
	/// </summary>
	void DoStartBattleWithAI(int nAI_ID)
    {
		BattleDataCenter.Instance.PVPMode = BattleDataCenter.EnumPVPMode.OffLine;

		if(ModePoplist.isActiveAndEnabled)
		{
			switch(ModePoplist.value)
			{
		    case "1V1":
                m_pvpMode = PVPMode.MODE_1V1;
                break;
		    case "3V3":
                m_pvpMode = PVPMode.MODE_3V3;
                break;
		    case "3V3_DEBUG_2V2":
                m_pvpMode = PVPMode.MODE_3V3_2V2_DEBUG;
                break;
		    case "3V3_DEBUG_1V1":
                m_pvpMode = PVPMode.MODE_3V3_1V1_DEBUG;
                break;
		    case "1V1_OLDMAP":
                m_pvpMode = PVPMode.MODE_1V1_OLDMAP;
                break;
		    default:      
                Debug.LogError("Can't find mode: " + ModePoplist.value);
                break;
			}			
		}
		else
		{
            m_pvpMode = PVPMode.MODE_1V1_OLDMAP;
		}

		PVPComLoader.CtrledPlayerSide = PlayerSide.Left;
		BattleDataCenter.Instance.CtrledPlayerFactionId = DataCenter.Instance.player.playerID;
		BattleDataCenter.Instance.ClearLegionInfo();
		int iLegionIndex1 = BattleDataCenter.Instance.AddOneNewLegion();
		int iLegionIndex2 = BattleDataCenter.Instance.AddOneNewLegion();
		BattleDataCenter.BattleFieldPlayer bfPlayer1 = new BattleDataCenter.BattleFieldPlayer();
		BattleDataCenter.BattleFieldPlayer bfPlayer2 = new BattleDataCenter.BattleFieldPlayer();		
		bfPlayer1.FactionId = DataCenter.Instance.player.playerID;
		bfPlayer2.FactionId = DataCenter.Instance.player.playerID - 1;
		bfPlayer1.Color = ColorTool.GetColorFromIndex(DataCenter.Instance.player.colorIndex);
		bfPlayer2.Color = ColorTool.GetRandomColorExceptSelf(DataCenter.Instance.player.colorIndex);
		BattleDataCenter.Instance.OpponentColor = bfPlayer2.Color;
		bfPlayer2.Name = GameTools.GetText("PvpAIName");
		BattleDataCenter.Instance.OpponentPlayerName = GameTools.GetText("PvpAIName");
		BattleDataCenter.Instance.AddBattleFieldPlayer(iLegionIndex1, bfPlayer1);
		BattleDataCenter.Instance.AddBattleFieldPlayer(iLegionIndex2, bfPlayer2);

		//对对方AI进行修正

		dataconfig.PVPAIConfig aiConfig = ResBinData.Instance.GetPvpAIConfig(nAI_ID);
		// The arena is picked by the AI's own score rather than the player's, then patched with
		// the AI's overrides.
		int elo = aiConfig.pointCaculate;
		PVPComLoader.PvpAreanaConfig = ResBinData.Instance.GetPvpArenaConfigByElo(elo);
		
		ProcessPvpAreanaConfig(PVPComLoader.PvpAreanaConfig, nAI_ID);

		// Appends the selection, 712 card first, to m_playerInfo.BattleCards. The AI opponent
		// copies the player's rank section, sub-section and level.
		m_playerInfo.BattleCards.AddRange(BattleDataCenter.Instance.pvpSelectedMercernaries);
		CSFighterInfo opponent = new CSFighterInfo();
        opponent.PVPBaseInfo = new PVPBaseInfoType();
        opponent.PVPBaseInfo.RankPvpSection = this.m_playerInfo.PVPBaseInfo.RankPvpSection;
        opponent.PVPBaseInfo.RankPvpSubSection = this.m_playerInfo.PVPBaseInfo.RankPvpSubSection;
        opponent.PVPBaseInfo.PlayerLevel = DataCenter.Instance.player.level;
        opponent.PVPBaseInfo.Name = bfPlayer2.Name;        
        opponent.PVPBaseInfo.AIID = (uint)nAI_ID;

        this.m_playerInfo.PVPBaseInfo.PlayerLevel = DataCenter.Instance.player.level;
        this.m_playerInfo.PVPBaseInfo.Name = DataCenter.Instance.player.playerName;

        // AI cards are generated at the level of the player's first card, which is the 712 card
        // when the selection came from ReadLocalSave or DoDrop. An empty selection uses level 1.
        int lvl = 1;
        if (m_playerInfo.BattleCards.Count > 0)
        {
            lvl = m_playerInfo.BattleCards[0].Level;
        }
        Framework.GameKernel.Get<AISystem>().GetRandomCards(nAI_ID, opponent.BattleCards, lvl);
		// These statics carry both fighters into PVPLoadIndicator and PVPComLoader ahead of the
		// GotoBattle call below.
		PVPLoadIndicator.s_oppoInfo = opponent;
		PVPLoadIndicator.s_selfInfo = this.m_playerInfo;
		PVPLoadIndicator.s_fackOppoProgress = true;
		PVPComLoader.OpponentInfo = opponent;
		PVPComLoader.PlayerInfo = m_playerInfo;

		// Only the two 1v1 modes load a scene: 501 for MODE_1V1 and 502 for MODE_1V1_OLDMAP.
		if(m_pvpMode == PVPMode.MODE_1V1)
		{	
			SceneSwitch.GotoBattle(501);
		}
		if(m_pvpMode == PVPMode.MODE_1V1_OLDMAP)
		{	
			SceneSwitch.GotoBattle(502);
		}
    }
	
	/// <summary>
	/// Guide battle with the same setup as DoStartBattleWithAI, but in GuideOffLine mode. The arena
	/// is picked by the player's Honor, with no AI ID, no generated opponent cards and no AI
	/// overrides.
	/// </summary>
	void DoStartBattleWithGuide()
	{
	    BattleDataCenter.Instance.PVPMode = BattleDataCenter.EnumPVPMode.GuideOffLine;

		if(ModePoplist.isActiveAndEnabled)
		{
			switch(ModePoplist.value)
			{
		    case "1V1":
                m_pvpMode = PVPMode.MODE_1V1;
                break;
		    case "3V3":
                m_pvpMode = PVPMode.MODE_3V3;
                break;
		    case "3V3_DEBUG_2V2":
                m_pvpMode = PVPMode.MODE_3V3_2V2_DEBUG;
                break;
		    case "3V3_DEBUG_1V1":
                m_pvpMode = PVPMode.MODE_3V3_1V1_DEBUG;
                break;
		    case "1V1_OLDMAP":
                m_pvpMode = PVPMode.MODE_1V1_OLDMAP;
                break;
		    default:      
                Debug.LogError("Can't find mode: " + ModePoplist.value);
                break;
			}			
		}
		else
		{
            m_pvpMode = PVPMode.MODE_1V1_OLDMAP;
		}

		PVPComLoader.CtrledPlayerSide = PlayerSide.Left;
		
		BattleDataCenter.Instance.CtrledPlayerFactionId = DataCenter.Instance.player.playerID;
		BattleDataCenter.Instance.ClearLegionInfo();
		int iLegionIndex1 = BattleDataCenter.Instance.AddOneNewLegion();
		int iLegionIndex2 = BattleDataCenter.Instance.AddOneNewLegion();
		BattleDataCenter.BattleFieldPlayer bfPlayer1 = new BattleDataCenter.BattleFieldPlayer();
		BattleDataCenter.BattleFieldPlayer bfPlayer2 = new BattleDataCenter.BattleFieldPlayer();		
		bfPlayer1.FactionId = DataCenter.Instance.player.playerID;
		bfPlayer2.FactionId = DataCenter.Instance.player.playerID - 1;
		bfPlayer1.Color = ColorTool.GetColorFromIndex(DataCenter.Instance.player.colorIndex);
		bfPlayer2.Color = ColorTool.GetRandomColorExceptSelf(DataCenter.Instance.player.colorIndex);
		BattleDataCenter.Instance.OpponentColor = bfPlayer2.Color;
		bfPlayer2.Name = GameTools.GetText("PvpAIName");
		BattleDataCenter.Instance.OpponentPlayerName = GameTools.GetText("PvpAIName");
		BattleDataCenter.Instance.AddBattleFieldPlayer(iLegionIndex1, bfPlayer1);
		BattleDataCenter.Instance.AddBattleFieldPlayer(iLegionIndex2, bfPlayer2);

		PVPComLoader.PvpAreanaConfig = ResBinData.Instance.GetPvpArenaConfigByElo(DataCenter.Instance.itemData.Honor);


		m_playerInfo.BattleCards.AddRange(BattleDataCenter.Instance.pvpSelectedMercernaries);
		CSFighterInfo opponent = new CSFighterInfo();
        opponent.PVPBaseInfo = new PVPBaseInfoType();
        opponent.PVPBaseInfo.RankPvpSection = this.m_playerInfo.PVPBaseInfo.RankPvpSection;
        opponent.PVPBaseInfo.RankPvpSubSection = this.m_playerInfo.PVPBaseInfo.RankPvpSubSection;
        opponent.PVPBaseInfo.PlayerLevel = DataCenter.Instance.player.level;
        opponent.PVPBaseInfo.Name = bfPlayer2.Name;

        this.m_playerInfo.PVPBaseInfo.PlayerLevel = DataCenter.Instance.player.level;
        this.m_playerInfo.PVPBaseInfo.Name = DataCenter.Instance.player.playerName;

		PVPLoadIndicator.s_oppoInfo = opponent;
		PVPLoadIndicator.s_selfInfo = this.m_playerInfo;
		PVPLoadIndicator.s_fackOppoProgress = true;
		PVPComLoader.OpponentInfo = opponent;
		PVPComLoader.PlayerInfo = m_playerInfo;

		if(m_pvpMode == PVPMode.MODE_1V1)
		{	
			SceneSwitch.GotoBattle(501);
		}
		if(m_pvpMode == PVPMode.MODE_1V1_OLDMAP)
		{	
			SceneSwitch.GotoBattle(502);
		}
	}
	
    /// <summary>
    /// Picker callback. It puts the 712 card, at ashLevel, back at index 0 of the picked list
    /// (changing that list in place), saves the list as Base64 BinaryFormatter text under keyname,
    /// and makes it the current selection that ReadLocalSave later restores.
    /// </summary>
    private void DoDrop(System.Collections.Generic.List<CSBattleCard> mercenaries)
    {
        CSBattleCard ash = new CSBattleCard();
        ash.CardType = BattleCardType.CARD_SOLDIER;
        ash.Id = 712;
        ash.Level = ashLevel;
        mercenaries.Insert(0, ash);
        PrepareBattleData localSave = new PrepareBattleData();
        localSave.soldierInfo = mercenaries;
        string jsonStr = Serialize(localSave);
        PlayerPrefs.SetString(keyname,jsonStr.ToString());

        BattleDataCenter.Instance.pvpSelectedMercernaries = mercenaries;
    }

    /// <summary>
    /// 开始匹配
    /// </summary>
    public void BeginMatch()
    {
        // Ignored once Back was pressed or a match was found.
        if (IsButtonDown)
            return;

        #region 匹配时段判断

        // Outside opening hours it warns, re-queries the server so m_isOpenMatch is fresh for the
        // next press, and stops.
        if (!m_isOpenMatch)
        {
            MessageTips.CreateWarningTips("该时段无法匹配");

            BussicnessServer server = Framework.GameKernel.Get<BussicnessServer>();
            server.SendMsg((uint)cs.EnmCmdID.CS_PVP_GET_PLAYER_DATA_REQ,
                            new CSGetPvPPlayerBaseInfoReq(),
                            (
                                (uint cmdId,
                                uint uSeqID,
                                cs.EnmStatusCode result,
                                byte[] RecvMsg,
                                byte[] SendMsg) =>
                                {
                                    if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
                                    {
                                        var myRes =
                                            PackCodec.Deserialize<CSGetPvPPlayerBaseInfoRes>(RecvMsg);
                                        m_isOpenMatch = myRes.Open;
                                    }
                                }));
            return;
        }

        // The button is off for 1 s to absorb repeated taps, since the same button both starts and
        // cancels.
        this.MatchButton.enabled = false;
        StartCoroutine(DelayEnableButton());
        #endregion
        #region mod 3v3操作界面调整

        CSMatchPVPReq req = new CSMatchPVPReq();

        // Same popup mapping as the offline starts. The mode chosen here later decides which
        // config loader and scene are used.
        if (ModePoplist.isActiveAndEnabled)
        {
            switch(ModePoplist.value)
            {
                case "1V1":
                    m_pvpMode = PVPMode.MODE_1V1;
                    break;
                case "3V3":
                    m_pvpMode = PVPMode.MODE_3V3;
                    break;
                case "3V3_DEBUG_2V2":
                    m_pvpMode = PVPMode.MODE_3V3_2V2_DEBUG;
                    break;
                case "3V3_DEBUG_1V1":
                    m_pvpMode = PVPMode.MODE_3V3_1V1_DEBUG;
                    break;
                case "1V1_OLDMAP":
                    m_pvpMode = PVPMode.MODE_1V1_OLDMAP;
                    break;
                default:
                    Debug.LogError("Can't find mode: " + ModePoplist.value);
                    break;
            }
        }
        else
        {
            m_pvpMode = PVPMode.MODE_1V1_OLDMAP;
        }
		
		// Pressing while matching cancels. The UI returns to the buttons at once, and
		// OnCancelMatch does the teardown when the server confirms.
		if(m_IsMatching)
		{
			TimeContainer.SetActive(false);
			ButtonsContainer.SetActive(true);
			if(PVPMatchContainer.Instance != null)
			{
				PVPMatchContainer.Instance.StartAnimation(0.5f);
			}
			Framework.GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_CANCEL_MATCH_REQ,
		        new CSCancelMatchReq(),
		            OnCancelMatch);
		}
		else
		{
			// Otherwise a new match starts: the timer shows and the effect plays, but m_IsMatching
			// stays false until the cards are uploaded.
			TimeContainer.SetActive(true);
			ButtonsContainer.SetActive(false);
			if(PVPMatchContainer.Instance != null)
			{
				PVPMatchContainer.Instance.StartBackAnimation();
			}
            AudioController.Play("click_pvp_match");
			PlayUpEffect();


            // Every mode sends a player count, and only the two 1v1 modes also pass the debug AI
            // ID.
            switch (m_pvpMode)
            {
                case PVPMode.MODE_1V1:
                    req.AiID = GlobalsVariables.Debug.Debug_AI_ID;
					req.PVPNum = EnmPVPNum.ENM_PVP_NUM_ONE;
                    break;
                case PVPMode.MODE_1V1_OLDMAP:
                    req.AiID = GlobalsVariables.Debug.Debug_AI_ID;
					req.PVPNum = EnmPVPNum.ENM_PVP_NUM_ONE;
                    break;
                case PVPMode.MODE_3V3_1V1_DEBUG:
					req.PVPNum = EnmPVPNum.ENM_PVP_NUM_ONE;
					break;
                case PVPMode.MODE_3V3_2V2_DEBUG:
					req.PVPNum = EnmPVPNum.ENM_PVP_NUM_TWO;
					break;
                case PVPMode.MODE_3V3:
					req.PVPNum = EnmPVPNum.ENM_PVP_NUM_THREE;
					break;
            }


            //数据统计
            DSPvpSearch openPanel = new DSPvpSearch();
            // Statistics event PPwarPvpAll records the match attempt with the player's ID, server
            // time, colour, building level, level and environment.
            openPanel.type = "PPwarPvpAll";
            openPanel.Guid = DataCenter.Instance.player.playerID.ToString();
            openPanel.ETime = GameTools.GetServerTime();
            openPanel.RColor = DataCenter.Instance.player.colorIndex;
            openPanel.BLvl = DataCenter.Instance.GetBuilding(1);
            openPanel.RLvl = DataCenter.Instance.player.level;
            openPanel.Env = DataCenter.Instance.player.envID.ToString();
            DataStatisticsManager.sendDataStatistics(openPanel);


            // The reply goes to OnStartPVPMatch, which uploads the selected cards next.
            Framework.GameKernel.Get<BussicnessServer>().SendMsg(
                (uint)cs.EnmCmdID.CS_MATCH_PVP_REQ, req, OnStartPVPMatch);
            Debug.Log("Start PvP Match");
        }
        #endregion
    }

    IEnumerator DelayEnableButton()
    {
        yield return new WaitForSeconds(1.0f);
        this.MatchButton.enabled = true;
    }


    /// <summary>
    /// Uses the same reply handler as the cancel branch of BeginMatch, but changes no UI before the
    /// reply.
    /// </summary>
    public void CancelMatch()
    {
        Framework.GameKernel.Get<BussicnessServer>().SendMsg(
            (uint)cs.EnmCmdID.CS_CANCEL_MATCH_REQ, new CSCancelMatchReq(), OnCancelMatch);
    }

    /// <summary>
    /// Rounds up to whole seconds, so 0.2 s already shows 00:01 and 61.3 s shows 01:02.
    /// TimeSpan.Minutes leaves out whole hours, so 3601 s shows 00:01.
    /// </summary>
    void Update()
    {
		if(m_IsMatching)
		{
			m_timepassed += Time.deltaTime;
			
			TimeSpan t = TimeSpan.FromSeconds(Mathf.Ceil(m_timepassed));   //小于1的会向上取整
			string answer = string.Format("{0:00}:{1:00}",
				t.Minutes,
				t.Seconds);
			this.WaitTime.text = answer;
		}
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void Back()
    {
        // IsButtonDown is set before anything else, so repeated presses are ignored while the
        // cancel or transition runs.
        if (IsButtonDown)
            return;

        IsButtonDown = true;

        // While matching, the screen is left only after the server confirms the cancel, when
        // OnCancelMatchWhenReturn runs StartGetBack. A failed cancel keeps the screen open.
        if (m_IsMatching)
        {
            Framework.GameKernel.Get<BussicnessServer>().SendMsg(
                (uint)cs.EnmCmdID.CS_CANCEL_MATCH_REQ, new CSCancelMatchReq(), OnCancelMatchWhenReturn);
        }
        else
        {
            StartCoroutine(StartGetBack());
        }
    }

    /// <summary>
    /// Coming from a confirmed cancel, m_IsMatching is still true here. Clearing it lets a running
    /// StartPVPMatch coroutine see the change during the 0.3 s wait and end before the panel
    /// closes.
    /// </summary>
    IEnumerator StartGetBack()
    {
        if( m_IsMatching )
        {
            SetIsMatchingState(false);
            yield return new WaitForSeconds(0.3f);
        }
        StartTransition();
    }

    void OnApplicationQuit()
    {
        // Asks the server to drop a pending match when the application quits.
        if( m_IsMatching )
        {
            Framework.GameKernel.Get<BussicnessServer>().SendMsg(
                (uint)cs.EnmCmdID.CS_CANCEL_MATCH_REQ, new CSCancelMatchReq(), OnCancelMatchWhenReturn);
        }
    }

    /// <summary>
    /// Polls the lock-step server state every frame. WAIT_READY ends the wait and locks
    /// IsButtonDown so Back and BeginMatch do nothing until the screen is re-enabled or the fight
    /// request fails. NONE means
    /// the match timed out. A false m_IsMatching means a cancel arrived elsewhere. Both of the last
    /// two tear down through PostMatchCanceled.
    /// </summary>
    IEnumerator StartPVPMatch()
    {
        EnmPVPStatus pvpServerState = EnmPVPStatus.ENM_PVP_STATUS_INIT;
        // Polling started here is stopped below on success, or by PostMatchCanceled on timeout or
        // cancel.
        LockStepManager.Instance.StartQueryPvpServerState();

        while (true)
        {
            pvpServerState = LockStepManager.Instance.GetPvPServerState();

            if (pvpServerState == EnmPVPStatus.ENM_PVP_STATUS_WAIT_READY)
            {
                Debug.Log("PvP Match Succeed");
                IsButtonDown = true;
                break;
            }
            else if (pvpServerState == EnmPVPStatus.ENM_PVP_STATUS_NONE)
            {
                MessageTips.CreateCustomTips("PvpMatchTimeOutTip", Color.red);
                PostMatchCanceled();
                yield break;
            }
            else if (!m_IsMatching)
            {
                //被通知停止
                PostMatchCanceled();
                yield break;
            }
            yield return null;
        }

        LockStepManager.Instance.StopQueryPvpServerState();

        // OnLoadPVPConfig fills the battle data from the reply. The match button stays off until
        // the battle starts or matching ends.
        cs.CSStartPVPFightReq req = new cs.CSStartPVPFightReq();
        Framework.GameKernel.Get<BussicnessServer>().SendMsg(
            (uint)cs.EnmCmdID.CS_START_PVP_FIGHT_REQ, req,
            OnLoadPVPConfig);
        this.MatchButton.enabled = false;

        // OnLoadPVPConfig sets this flag only on success. On failure it calls PostMatchCanceled,
        // which clears m_IsMatching, so this loop ends and the buttons are unlocked.
        while (!m_isLoadBattleConfigDone)
        {
            if (!m_IsMatching)
            {
                IsButtonDown = false;
                this.MatchButton.enabled = true;
                yield break;
            }
            yield return null;
        }

        // Swaps the timer for the opponent-found label and clears the matching state, then waits
        // 0.5 s before broadcasting and leaving.
        WaitTime.transform.parent.gameObject.SetActive(false);
        FindOppo.gameObject.SetActive(true);

        SetIsMatchingState(false);
        yield return new WaitForSeconds(0.5f);
		
		Messenger.Broadcast("MSG_PVP_ENTER_BATTLE");

        // Encodes the selection as id:level pairs joined by commas, so cards 712 at level 3 and
        // 105 at level 2 give 712:3,105:2.
        string soldiers = string.Empty;
        List<CSBattleCard> cardList = BattleDataCenter.Instance.pvpSelectedMercernaries;
        for (int i = 0; i < cardList.Count; i++)
        {
            CSBattleCard card = cardList[i];
            if (i == 0)
            {
                soldiers += card.Id + ":" + card.Level;
            }
            else
            {
                soldiers += "," + card.Id + ":" + card.Level;
            }
        }
        int playerType;
        // PvpNetworkMode was set in Load1V1Config or Load3V3Config from the opponent's RobotType.
        // Anything other than Online is recorded as a robot match.
        if (PVPComLoader.PvpNetworkMode == PVPComLoader.NetworkMode.Online)
        {
            BattleDataCenter.Instance.PVPMode = BattleDataCenter.EnumPVPMode.PlayerVPlayer;
            playerType = 0;
        }
        else
        {
            BattleDataCenter.Instance.PVPMode = BattleDataCenter.EnumPVPMode.PlayerVRobot;
            playerType = 1;
        }
        //数据统计
        DSPvpSearchSuccess serchSuccess = new DSPvpSearchSuccess();
        // Statistics event PPwarPvpSuc adds the room ID, Elo, the card string, 0 for a player or 1
        // for a robot, and the opponent's AI ID to the fields used by PPwarPvpAll.
        serchSuccess.type = "PPwarPvpSuc";
        serchSuccess.PpID = BattleDataCenter.Instance.RoomId.ToString();
        serchSuccess.Guid = DataCenter.Instance.player.playerID.ToString();
        serchSuccess.ETime = GameTools.GetServerTime();
        serchSuccess.RColor = DataCenter.Instance.player.colorIndex;
        serchSuccess.BLvl = DataCenter.Instance.GetBuilding(1);
        serchSuccess.RLvl = DataCenter.Instance.player.level;
        serchSuccess.iScore = DataCenter.Instance.player.PvpElo;
        serchSuccess.iSB = soldiers;
        serchSuccess.Env = DataCenter.Instance.player.envID.ToString();
        serchSuccess.ftype = playerType;
        serchSuccess.AIID = (int)PVPComLoader.OpponentInfo.PVPBaseInfo.AIID;
        DataStatisticsManager.sendDataStatistics(serchSuccess);


		// The 1v1 modes use GotoBattle as the offline paths do, and every other mode goes to the
		// 3v3 scene.
		if(m_pvpMode == PVPMode.MODE_1V1)
		{	
			SceneSwitch.GotoBattle(501);
		}
		else if(m_pvpMode == PVPMode.MODE_1V1_OLDMAP)
		{	
			SceneSwitch.GotoBattle(502);
		}
		else
		{
            
			SceneSwitch.GoTo3V3();
		}
		
    }

    /// <summary>
    /// The only place m_IsMatching changes. Turning it off also zeroes the timer and its label.
    /// </summary>
    private void SetIsMatchingState(bool isit)
    {
        if (isit)
        {
            m_IsMatching = true;
            this.MatchLabel.text = "取消匹配";
        }
        else
        {
            m_timepassed = 0;
            m_IsMatching = false;
            this.WaitTime.text = "00:00";
            this.MatchLabel.text = "开始匹配";
        }
    }

    /// <summary>
    /// Shared teardown for timeouts, outside cancels, failed requests and confirmed cancels:
    /// effects off, idle state, and lock-step polling stopped.
    /// </summary>
    private void PostMatchCanceled()
    {
        StopEffect();
        SetIsMatchingState(false);
        LockStepManager.Instance.StopQueryPvpServerState();
    }

    /// <summary>
    /// 预加载战斗数据
    /// </summary>
    private void OnLoadPVPConfig(
        uint cmdId, 
        uint uSeqID, 
        cs.EnmStatusCode result, 
        byte[] recvMsg, 
        byte[] SendMsg)
    {
        // Stores the room ID when present, then builds the battle for the current mode. Both 1v1
        // modes use Load1V1Config, and every other mode uses Load3V3Config.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            cs.CSStartPVPFightRes resRes =
             PackCodec.Deserialize<cs.CSStartPVPFightRes>(recvMsg);

            if (resRes.RoomIDSpecified)
            {
                BattleDataCenter.Instance.RoomId = resRes.RoomID;
            }

			if(m_pvpMode == PVPMode.MODE_1V1 ||
				m_pvpMode == PVPMode.MODE_1V1_OLDMAP)
			{
				Load1V1Config(resRes.FighterList);
			}
			else
			{
				Load3V3Config(resRes.FighterList);
			}

            m_isLoadBattleConfigDone = true;
            Debug.Log("Load PVP Config");
        }
        else
        {
            PostMatchCanceled();
            Debug.LogError("Res failed! StatusCode: " + result);
        }
    }
    /// <summary>
    /// 1v1战斗数据配置
    /// </summary>
    /// <param name="players"></param>
	private void Load1V1Config(List<CSFighterInfo> players)
	{
        // The fighter whose PlayerID equals the local player's is self, and any other is the
        // opponent; with more than two, the last other one wins. If either is missing it stays
        // null, and the lines below throw.
        CSFighterInfo player = null;
        CSFighterInfo opponent = null;
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].PVPBaseInfo.PlayerID == DataCenter.Instance.player.playerID)
                player = players[i];
            else
                opponent = players[i];
        }

        BattleDataCenter.Instance.CtrledPlayerFactionId = player.PVPBaseInfo.PlayerID;
		BattleDataCenter.Instance.ClearLegionInfo();
        int iLegionIndex1 = BattleDataCenter.Instance.AddOneNewLegion();
        int iLegionIndex2 = BattleDataCenter.Instance.AddOneNewLegion();
        BattleDataCenter.BattleFieldPlayer bfPlayer1 = new BattleDataCenter.BattleFieldPlayer();
        BattleDataCenter.BattleFieldPlayer bfPlayer2 = new BattleDataCenter.BattleFieldPlayer();
        bfPlayer1.FactionId = player.PVPBaseInfo.PlayerID;
        bfPlayer2.FactionId = opponent.PVPBaseInfo.PlayerID;
        bfPlayer1.Color = ColorTool.GetColorFromIndex(player.PVPBaseInfo.PlayerColor);
        bfPlayer2.Color = ColorTool.GetColorFromIndex(opponent.PVPBaseInfo.PlayerColor);
		BattleDataCenter.Instance.OpponentPlayerName = opponent.PVPBaseInfo.Name;
		BattleDataCenter.Instance.OpponentColor = bfPlayer2.Color;
        bfPlayer2.Name = opponent.PVPBaseInfo.Name;
        BattleDataCenter.Instance.AddBattleFieldPlayer(iLegionIndex1, bfPlayer1);
        BattleDataCenter.Instance.AddBattleFieldPlayer(iLegionIndex2, bfPlayer2);

		// The lower faction ID plays on the left, and a tie also goes left, so IDs 1002 against
		// 1005 put 1002 on the left.
		side = (BattleDataCenter.Instance.CtrledPlayerFactionId <= BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId()) ?
			PlayerSide.Left : PlayerSide.Right;
	    PVPComLoader.CtrledPlayerSide = side;
		
		// The arena is chosen by the rounded-down average of both players' points, so 1200 and
		// 1401 give 1300.
		PVPComLoader.PvpAreanaConfig = ResBinData.Instance.GetPvpArenaConfigByElo((int)(player.PVPBaseInfo.Points
                + opponent.PVPBaseInfo.Points) / 2);

		PVPLoadIndicator.s_selfInfo = player;
		PVPLoadIndicator.s_oppoInfo = opponent;
		PVPComLoader.OpponentInfo = opponent;
		PVPComLoader.PlayerInfo = player;

        // Any robot type makes this a single-player battle with the robot's AI overrides applied
        // to the arena. A real player makes it an online battle.
        if (opponent.RobotType != EnmRobotType.ENM_ROBOT_TYPE_NONE)
        {
            PVPComLoader.PvpNetworkMode = PVPComLoader.NetworkMode.SinglePlayer;
            ProcessPvpAreanaConfig(PVPComLoader.PvpAreanaConfig, (int)opponent.PVPBaseInfo.AIID);
        }
        else
        {
            PVPComLoader.PvpNetworkMode = PVPComLoader.NetworkMode.Online;
        }

	}

    /// <summary>
    /// 3v3战斗数据配置
    /// </summary>
    /// <param name="playersInfo"></param>
	private void Load3V3Config(List<CSFighterInfo> playersInfo)
	{
        // An odd fighter count logs and returns before any battle data is set.
        if (playersInfo.Count % 2 != 0)
        {
            Debug.LogError("Odd number players!");
            return;
        }

        BattleDataCenter.Instance.CtrledPlayerFactionId = DataCenter.Instance.player.playerID;
		BattleDataCenter.Instance.ClearLegionInfo();
        int iLegionIndex1 = BattleDataCenter.Instance.AddOneNewLegion();
        int iLegionIndex2 = BattleDataCenter.Instance.AddOneNewLegion();

        // Sorting by PlayerID fixes the order in which players are added to the legions. Self must
        // be in the list, or the lookup yields null and reading TeamID throws. The opponent
        // recorded for the loader is the first fighter, in sorted order, on a different team.
        playersInfo.Sort((CSFighterInfo a, CSFighterInfo b) =>
        {
            return a.PVPBaseInfo.PlayerID.CompareTo(b.PVPBaseInfo.PlayerID);
        });
        CSFighterInfo self = playersInfo.Find(f => f.PVPBaseInfo.PlayerID == DataCenter.Instance.player.playerID);
        PVPComLoader.OpponentInfo = playersInfo.Find(f => f.TeamID != self.TeamID);
        PVPComLoader.PvpNetworkMode = PVPComLoader.OpponentInfo.RobotType != EnmRobotType.ENM_ROBOT_TYPE_NONE ? PVPComLoader.NetworkMode.SinglePlayer : PVPComLoader.NetworkMode.Online;
        int blueColorIndex = 0;
		int redColorIndex = 0;
		
		for(int i = 0; i < playersInfo.Count; i++)
		{
			if(playersInfo[i].TeamID == cs.EnmPVPTeam.ENM_PVP_TEAM_BLUE)
			{
				blueColorIndex = playersInfo[i].PVPBaseInfo.PlayerColor;
				break;
			}
		}
		for(int i = 0; i < playersInfo.Count; i++)
		{
			if(playersInfo[i].TeamID == cs.EnmPVPTeam.ENM_PVP_TEAM_RED)
			{
				redColorIndex = playersInfo[i].PVPBaseInfo.PlayerColor;
				break;
			}
		}

		blueColorIndex = 0;
		redColorIndex = 4;

		Color colorBlueTeam = ColorTool.GetColorFromIndex(blueColorIndex);
		Color colorRedTeam = ColorTool.GetColorFromIndex(redColorIndex);

		// If the two team colours come out equal, red uses the training colour for its index
		// instead.
		if(colorBlueTeam == colorRedTeam)
			colorRedTeam = ColorTool.GetColorForTraining(redColorIndex);

		// Blue fighters join legion 1 and every other team joins legion 2, each with its team
		// colour, level and name.
		for (int i = 0; i < playersInfo.Count; i++)
		{
			CSFighterInfo fighter = playersInfo[i];
			
			if (fighter.TeamID == cs.EnmPVPTeam.ENM_PVP_TEAM_BLUE)
			{
				BattleDataCenter.BattleFieldPlayer ablePlayer = new BattleDataCenter.BattleFieldPlayer {
                        FactionId = fighter.PVPBaseInfo.PlayerID,
                        Color = colorBlueTeam,
                        LegionId = iLegionIndex1,
                        Level = fighter.PVPBaseInfo.PlayerLevel,
                        Name = fighter.PVPBaseInfo.Name};
                BattleDataCenter.Instance.AddBattleFieldPlayer(iLegionIndex1, ablePlayer);
            }
            else
            {
                BattleDataCenter.BattleFieldPlayer bablePlayer = new BattleDataCenter.BattleFieldPlayer {
                    FactionId = fighter.PVPBaseInfo.PlayerID,
                    Color = colorRedTeam,
                    LegionId = iLegionIndex2,
                    Level = fighter.PVPBaseInfo.PlayerLevel,
                    Name = fighter.PVPBaseInfo.Name};
                BattleDataCenter.Instance.AddBattleFieldPlayer(iLegionIndex2, bablePlayer);
            }
		}
	}

    /// <summary>
    /// 开始匹配
    /// </summary>
    /// <param name="cmdId"></param>
    /// <param name="uSeqID"></param>
    /// <param name="result"></param>
    /// <param name="recvMsg"></param>
    /// <param name="SendMsg"></param>
    /// <returns></returns>
    private void OnStartPVPMatch(
        uint cmdId,
        uint uSeqID,
        cs.EnmStatusCode result,
        byte[] recvMsg,
        byte[] SendMsg)
    {
        // Once the match request is accepted, the selected cards (712 card first) are reported to
        // the server and OnUploadPlayerSelectedCards continues. Any failure tears down the partly
        // started match.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSReportPVPInfoReq req = new CSReportPVPInfoReq();
            req.BattleCards.AddRange(BattleDataCenter.Instance.pvpSelectedMercernaries);
            Framework.GameKernel.Get<BussicnessServer>().
                SendMsg((uint)cs.EnmCmdID.CS_REPORT_PVP_INFO_REQ, req,
                OnUploadPlayerSelectedCards);
        }
        else
        {
            PostMatchCanceled();
        }
    }


    /// <summary>
    /// 开始匹配
    /// </summary>
    /// <param name="cmdId"></param>
    /// <param name="uSeqID"></param>
    /// <param name="result"></param>
    /// <param name="recvMsg"></param>
    /// <param name="SendMsg"></param>
    /// <returns></returns>
    private void OnUploadPlayerSelectedCards(
        uint cmdId,
        uint uSeqID,
        cs.EnmStatusCode result,
        byte[] recvMsg,
        byte[] SendMsg)
    {
        // Only now does matching begin locally. m_IsMatching turning true starts the Update timer,
        // and the polling coroutine starts.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            SetIsMatchingState(true);
            StartCoroutine(StartPVPMatch());
        }
        else
        {
            PostMatchCanceled();
        }
    }

    /// <summary>
    /// 取消匹配
    /// </summary>
    /// <param name="cmdId"></param>
    /// <param name="uSeqID"></param>
    /// <param name="result"></param>
    /// <param name="recvMsg"></param>
    /// <param name="SendMsg"></param>
    /// <returns></returns>
    private void OnCancelMatch(
        uint cmdId,
        uint uSeqID,
        cs.EnmStatusCode result,
        byte[] recvMsg,
        byte[] SendMsg)
    {
        // Logs the PPwarPvpCancel statistics event, plays the cancel sound and tears down. A
        // failed cancel only logs, so matching goes on.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            //数据统计
            DSPvpSearch openPanel = new DSPvpSearch();
            openPanel.type = "PPwarPvpCancel";
            openPanel.Guid = DataCenter.Instance.player.playerID.ToString();
            openPanel.ETime = GameTools.GetServerTime();
            openPanel.RColor = DataCenter.Instance.player.colorIndex;
            openPanel.BLvl = DataCenter.Instance.GetBuilding(1);
            openPanel.RLvl = DataCenter.Instance.player.level;
            openPanel.Env = DataCenter.Instance.player.envID.ToString();
            DataStatisticsManager.sendDataStatistics(openPanel);
            AudioController.Play("cancel_pvp_match");
            cs.CSCancelMatchRes myResponse =
                PackCodec.Deserialize<cs.CSCancelMatchRes>(recvMsg);
            PostMatchCanceled();
        }
        else
        {
            Debug.LogWarning("OnMatchCancel failed: " + result);
        }
    }

    private void OnCancelMatchWhenReturn(
    uint cmdId,
    uint uSeqID,
    cs.EnmStatusCode result,
    byte[] recvMsg,
    byte[] SendMsg)
    {
        // Leaves the screen only on a confirmed cancel.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            StartCoroutine(StartGetBack());
        }
        else
        {
            Debug.LogWarning("OnMatchCancel failed: " + result);
        }
    }

	void OnDestroy()
	{
        // Pairs with the subscription made in Awake.
        Messenger.RemoveListener<int, int, int>("MSG_DATACENTER_ITEM_CHANGED", OnItemResChanged);
	}

    void OnItemResChanged(int type, int subType, int num)
    {
        UpdatePlayerRes();
    }

    void UpdatePlayerRes()
    {
        ItemData d = DataCenter.Instance.itemData;
        // A negative Honor is shown as 0.
        IntegralCount.text = Mathf.Max(d.Honor, 0).ToString();
    }

    #region save and read local data
    /// <summary>
    /// Serializable so BinaryFormatter can store it; it holds the card selection with the 712 card
    /// first.
    /// </summary>
    [System.Serializable]
    public class PrepareBattleData
    {
        public List<CSBattleCard> soldierInfo;
    }

    /// <summary>
    /// 只允许本地存档中预期的类型被反序列化
    /// </summary>
    private sealed class LocalSaveBinder : SerializationBinder
    {
        /// <summary>
        /// Assembly of the type being loaded, passed in by Desrialize; types from it are accepted.
        /// </summary>
        private readonly Assembly m_dataAssembly;

        public LocalSaveBinder(Assembly dataAssembly)
        {
            m_dataAssembly = dataAssembly;
        }

        /// <summary>
        /// Resolves each type named in the stream and throws SerializationException when it cannot
        /// be found or is not allowed, which aborts the whole load. Desrialize rewraps that as a
        /// plain Exception.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
                throw new SerializationException("不允许的类型: " + typeName);
            return type;
        }

        /// <summary>
        /// An array is judged by its element type, and a generic type needs every argument allowed.
        /// The type itself must then come from the data assembly, CSBattleCard's assembly or this
        /// class's assembly. From the core library only primitives, string and generic types in
        /// System.Collections.Generic pass. List&lt;CSBattleCard&gt; passes because CSBattleCard
        /// does and List is a core generic, while a core type such as DateTime is refused.
        /// </summary>
        private bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg))
                        return false;
                }
            }
            Assembly asm = type.Assembly;
            if (asm == m_dataAssembly || asm == typeof(CSBattleCard).Assembly || asm == typeof(PVPMatchPlayerScene).Assembly)
                return true;
            return asm == typeof(object).Assembly
                && (type.IsPrimitive || type == typeof(string) || (type.IsGenericType && type.Namespace == "System.Collections.Generic"));
        }
    }

    /// <summary>
    /// Writes obj with BinaryFormatter into memory, rewinds, copies all the bytes out and returns
    /// them as Base64, which fits in a PlayerPrefs string. Any failure is rethrown as a plain
    /// Exception that carries only the original message.
    /// </summary>
    public static string Serialize<T>(T obj)
    {
        string result;
        try
        {
            IFormatter iFormatter = new BinaryFormatter();//格式化程序
            MemoryStream stream = new MemoryStream();
            iFormatter.Serialize(stream, obj);//序列化对象
            stream.Position = 0L;
            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            stream.Flush();
            stream.Close();
            result = Convert.ToBase64String(bytes);
        }
        catch (Exception ex)
        {
            throw new Exception("序列化失败,原因:" + ex.Message);
        }
        return result;
    }
    /// <summary>
    /// The obj argument is overwritten before use and only fixes T. The method decodes the Base64,
    /// deserializes through a LocalSaveBinder bound to T's assembly and casts the result to T. Bad
    /// Base64, a refused type or a wrong cast all come out as a plain Exception with the original
    /// message.
    /// </summary>
    public static T Desrialize<T>(T obj, string str)
    {
        try
        {
            obj = default(T);
            IFormatter iFormatter = new BinaryFormatter();
            iFormatter.Binder = new LocalSaveBinder(typeof(T).Assembly);
            byte[] bytes = Convert.FromBase64String(str);
            MemoryStream memoryStream = new MemoryStream(bytes);
            obj = (T)iFormatter.Deserialize(memoryStream);
            memoryStream.Flush();
            memoryStream.Close();
        }
        catch (Exception ex)
        {
            throw new Exception("反序列化失败,原因:" + ex.Message);
        }
        return obj;
    }
    #endregion
}
