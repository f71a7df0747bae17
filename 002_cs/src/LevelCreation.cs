/*
 * Drives the creation-map scene: it loads the additive scenes, waits for textures and the map to
 * finish, fills in the player's name, rank, stars, ELO and legion badge, and then plays a camera
 * zoom before releasing input. Awake registers message listeners that OnDestroy removes, and it
 * starts a coroutine that disables touch; PrivateStart re-enables touch only at the end of its
 * sequence. Dialogs share one gate: ReadyShowDailog greys the background and sets the static
 * MenuActivated, FinishHideDailog clears both, and CanShowDialog reads the flag. Most Show*
 * methods create their dialog once, keep it in a field and call OnCreate on it each time.
 */
using System.Collections;
using cs;
using UnityEngine;


public class LevelCreation : MonoBehaviour
{
    /// <summary>
    /// Minimum player level at which the daily quest button appears, compared with &gt;= in
    /// IsDailyQuestOnEnable.
    /// </summary>
    public const int m_DailyQuestLevelLimit = 4;
    /// <summary>
    /// Minimum player level for the success button. At level 3 the success button shows but the
    /// daily quest button does not.
    /// </summary>
    public const int m_SuccessLevelLimit = 2;

    public TexturesModifier TexturesModifierPrefab;
    public GameObject UICameraObject;
    public GameObject OptionMenuPrefab;
    public CollectionManager MyCollection;
    public ShopInfo DebugShopInfo;
    public GameObject GuildRootPrefab;
    public GameObject AnchorCenter;
    public BuildingsManager mgrBuildings;
    public static LevelCreation Instance;
    /// <summary>
    /// Static so it survives the scene reload on the way back from PVP; Set_AIIdReturnMode_FormPVP
    /// stores it and PrivateStart passes it to the offline animation.
    /// </summary>
    private static int AI_Id = 1;
    public LegionSystemMgr.ResFunction m_saveCallBack;

    public GameObject CameraObject;
    public GameObject SuccessButton;
    public GameObject ActivityButton;
    public GameObject DailyQuestButton;
    public GameObject QaButton;
    public GameObject ShopButton;
    public GameObject HistoryButton;
    public GameObject SwitchButton;

	public GameObject AnimationRankSwf;
	public GameObject AnimationRandDownSwf;
	public GameObject AnimationStarSwf;

    [HideInInspector]
    public int CostMax;
    [HideInInspector]
    public Inventory Inventory;
    public UILabel LabelTitle;
    public UILabel ELOLabel;
    public LevelCreation_Menu Menu;
    public static bool MenuActivated = false;
	
	/// <summary>
	/// Static like AI_Id. PrivateStart plays the offline animation for 0 and the one-versus-one
	/// animation for 1, and plays neither for any other value.
	/// </summary>
	private static int LastSettleType = 0;
	public static bool IsReturnFromPVPScoring = false;

    private GameObject leagueGameObject;

    /// <summary>
    /// Each RemoveListener must pass the same message name and delegate that Awake registered, or
    /// the handler stays attached to a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        Instance.OptionMenuPrefab = null;
        LevelCreation.Instance = null;

        Messenger.RemoveListener("MSG_LEGION_UPDATE_UI", SetLegionLeague);

        Messenger.RemoveListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE",
            LegionSystemMgr.Instance().OnCSAllianceHandlePush);

        Messenger.RemoveListener<int>("MSG_DATACENTER_XP_CHANGED", OnXpChanged);
    }
	
	/// <summary>
	/// Call this before leaving PVP, together with SetReturnMode_FromPVP, so the next PrivateStart
	/// can pick the right return animation.
	/// </summary>
	public static void Set_AIIdReturnMode_FormPVP(int _id)
	{
		LevelCreation.AI_Id = _id;
	}
	/// <summary>
	/// Raises IsReturnFromPVPScoring, which PrivateStart reads twice and then clears, so the PVP
	/// return path runs only once per return.
	/// </summary>
	public static void SetReturnMode_FromPVP(int _type = 0)
	{
		LevelCreation.LastSettleType = _type;
		IsReturnFromPVPScoring = true;
	}

    private void Awake()
	{	
        // Instance is set first so the listeners and the coroutines started below can already
        // reach this object through LevelCreation.Instance.
        Instance = this;
        Time.timeScale = 1.0f;
        NetworkWrapper.Instance.ConnectionTroublesPopupEnabled = true;
		
        SuccesManager.Instance.PauseSuccesOnly = true;
        if (GameObject.Find("MacroTexturesModifier") == null)
        {
            Instantiate(TexturesModifierPrefab);
        }
        if (GuideManage.Instance == null)
        {
            GameObject go = new GameObject(@"Guide");
            go.AddComponent<GuideManage>();
        }

        Messenger.AddListener("MSG_LEGION_UPDATE_UI", SetLegionLeague);

        Messenger.AddListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE",
            LegionSystemMgr.Instance().OnCSAllianceHandlePush);

        Messenger.AddListener<int>("MSG_DATACENTER_XP_CHANGED", OnXpChanged);

        // The touch lock taken in this coroutine is released under the same key
        // "LevelCreation_Awake" at the end of PrivateStart.
        StartCoroutine(AwakeEnumerator());
		
        // Map edits stay blocked until PrivateStart has finished its zoom animation.
        BlockMapModification = true;
        MenuActivated = false;
        // Called once here so the buttons match the current level; OnXpChanged keeps them in step
        // afterwards.
        EnableDailyButton();
    }

#region DailyQuestButton
    private void OnXpChanged(int xp)
    {
        EnableDailyButton();
    }

    public void EnableDailyButton()
    {
		// The bump tween plays only when a button goes from inactive to active, so repeated XP
		// changes do not replay it on a button that is already visible.
		if (this.IsDailyQuestOnEnable())
		{
			if (!this.DailyQuestButton.activeSelf)
			{
				this.DailyQuestButton.SetActive(true);
				GenericTool.TweenScaleBumpIn(this.DailyQuestButton, Vector3.one);
			}
		}
		else
		{
			this.DailyQuestButton.SetActive(false);
		}
		if (this.IsSuccessOnEnable())
		{
			if (!this.SuccessButton.activeSelf)
			{
				this.SuccessButton.SetActive(true);
				GenericTool.TweenScaleBumpIn(this.SuccessButton, Vector3.one);
			}
		}
		else
		{
			this.SuccessButton.SetActive(false);
		}
    }

    public bool IsDailyQuestOnEnable()
    {
        return DataCenter.Instance.player.level >= LevelCreation.m_DailyQuestLevelLimit;
    }

    public bool IsSuccessOnEnable()
    {
        return DataCenter.Instance.player.level >= LevelCreation.m_SuccessLevelLimit;
    }
#endregion

    /// <summary>
    /// Only these four ids map to a panel, and any other id returns null. Each field stays null
    /// until its Show* method has created the dialog, and the achievement field is replaced on
    /// every successful ShowSucces.
    /// </summary>
    public UIDialog GetDialogPanel(DialogPannelId id)
    {
        if (id == DialogPannelId.WarDiary)
        {
            return _combatReportDlg;
        }
        else if (id == DialogPannelId.DailyTask)
        {
            return _dailyTaskDlg;
        }
        else if (id == DialogPannelId.Ranking)
        {
            return _rankingDlg;
        }
        else if (id == DialogPannelId.AchieveMent)
        {
            return _achievementDlg;
        }
        return null;
    }

    private IEnumerator AwakeEnumerator()
    {
        UICamera.DisableTouch("LevelCreation_Awake");
        Utility.LoadLevelAdditive("MacroCommon");
        Utility.LoadLevelAdditive("TechTree");
        Utility.LoadLevelAdditive("ShopScene");

        // A short wait so the additive scenes have loaded before the Find below looks for
        // ButtonHistory inside them.
        yield return new WaitForSeconds(0.05f);

        GameObject.Find(@"ButtonHistory").GetComponent<UIButton>().enabled = true;

        // Update returns early until m_camera is set here, so the stop timer only starts counting
        // after this point.
        m_camera = GetComponent<CreationCameraUpdater>();
    }

    public void Start()
    {
        StartCoroutine(PrivateStart());
    }

    private IEnumerator PrivateStart()
    {
        // Polls every 0.1 s. Nothing below runs until the textures modifier reports that it is
        // done.
        while(!TexturesModifier.IsDone)
            yield return new WaitForSeconds(0.1f);
        

        Logger.Log("TIME Start level creation" + Time.realtimeSinceStartup, LogLevel.Debug, Predefine.LOG_FILETER_TIMER);

        if (m_loadCancel)
        {
            Logger.Log("load Canceled", LogLevel.Info, "NONE");
            yield return new WaitForSeconds(10f);
        }
			
		if (IsReturnFromPVPScoring)
		{
			// The match-root prefab is created before the map is set up so it is ready when the
			// return animation starts further down.
			ButtonLaunchPVPWar.cachedPVPMatchScene = GameObject.Instantiate(Resources.Load("Prefab/Dialog/PVPMatchPlayerRoot")) as GameObject;
		}


        if (GameObject.Find("DebugButton") != null)
        {
            GameObject.Find("DebugButton").SetActive(true);
        }
		
		CreationCameraUpdater.Instance.SetZoomDestination(3.2f);
        AudioController.ClearPaused();
        MusicsManager.Instance.PlayNormalMusic("CreationMap", false);
        Messenger.Broadcast("MSG_CREATIONMAP_BEFOREINIT");
        // InitMap must run before GetManager is called here and before InitData and AnimationZoom
        // read the territory and creation-type state.
        MapController.Instance.InitMap();
        mgrBuildings = MapController.Instance.GetManager<BuildingsManager>();


		InitData ();
		// InitUI returns only after MapController.Instance.isDone, so the code below works on a
		// finished map.
		yield return StartCoroutine(InitUI());

        yield return new WaitForSeconds(0.1f);

        if (IsReturnFromPVPScoring)
        {
            // On a PVP return the zoom is applied directly to the camera's orthographic size as
            // well as the target, so no zoom-in is seen: 1.36 for a single unlocked territory,
            // 2.45 otherwise.
            int PlayerUnlockCount = MapController.Instance.GetManager<TerritoriesMgr>().UnlockedCount;
            if (PlayerUnlockCount == 1)
            {
                CreationCameraUpdater.Instance.TargetCamera.orthographicSize = 1.36f;
                CreationCameraUpdater.Instance.SetZoomDestination(1.36f);
            }
            else
            {
                CreationCameraUpdater.Instance.TargetCamera.orthographicSize = 2.45f;
                CreationCameraUpdater.Instance.SetZoomDestination(2.45f);
            }
			SuccesManager.Instance.PauseSuccesOnly = false;
			MenusManager.Instance.IsUsed = false;
			// Input and map editing are released here so the PVP animation can be used at once;
			// the common tail below sets the same flags again after AnimationZoom.
			BlockMapModification = false;
			UICamera.EnableTouch("LevelCreation_Awake");
			
			PVPMatchContainer pvpMatchContainer = PVPMatchContainer.Instance;
			if(pvpMatchContainer!=null)
			{
				if(LastSettleType == 0)
					pvpMatchContainer.StartOffLineAnimation(0.5f, LevelCreation.AI_Id, true);
				else if(LastSettleType == 1)
					pvpMatchContainer.StartOneVOneViewAnimation(0.5f, true);
			}
			IsReturnFromPVPScoring = false;
        }
        Messenger.Broadcast("MSG_SCENE_INIT_COMPLETE");
        yield return new WaitForSeconds(0.8f);
        // Runs 0.8 s after MSG_SCENE_INIT_COMPLETE and takes at least 2.5 s more before the final
        // unblock and MSG_SCENE_CHANGE_COMPLETE.
        yield return StartCoroutine(AnimationZoom());

        SuccesManager.Instance.PauseSuccesOnly = false;
        MenusManager.Instance.IsUsed = false;
        BlockMapModification = false;
        // This message also reaches LegionSystemMgr's handler, which Awake registered.
        Messenger.Broadcast<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", SceneEnum.CreationMap);
        UICamera.EnableTouch("LevelCreation_Awake");
	}

    private void InitData()
    {
        GameTools.Player = new NetworkPlayer(DataCenter.Instance.player.playerName, string.Empty);

        PlayerPrefsX.SetColor("PlayerColor", DataCenter.Instance.player.color);
        PlayerPrefs.SetString("PlayerName", DataCenter.Instance.player.playerName);
        if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
        {
            // The pseudo label, rank plate and stars are filled only when the player enters their
            // own map, not when previewing an opponent.
            GameObject.Find(@"LabelPseudo").GetComponent<UILabel>().text = DataCenter.Instance.player.playerName;
        }
        GameTools.EnemyColor = ColorTool.GetColorForTraining(DataCenter.Instance.player.colorIndex);
        Logger.Log("TIME succes created" + Time.realtimeSinceStartup, LogLevel.Debug, Predefine.LOG_FILETER_TIMER);
        Logger.Log("TIME After destruction" + Time.realtimeSinceStartup, LogLevel.Debug, Predefine.LOG_FILETER_TIMER);
        Messenger.Broadcast("MSG_CREATEMAP_INIT_AWAKE");
        SetCostMaxValue();


        // Unity's GameObject.Find returns only active objects, so the League and Star_i objects
        // looked up next must be active by then.
        Menu.gameObject.SetActive(true);
        if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
        {
            SetStarCountAndEloScoreAge();
        }
        ELOLabel.text = DataCenter.Instance.player.Elo.ToString();
    }

    /// <summary>
    /// Uses the locally saved rank and stars when PlayerPrefs holds a key made of the player id
    /// plus "Rank", and otherwise uses the values in DataCenter.
    /// </summary>
    private void SetStarCountAndEloScoreAge()
    {
        int starCount = 0;

        leagueGameObject = GameObject.Find("League");
        UISprite RankSprite = leagueGameObject.GetComponent<UISprite>();
        // Ranks 0 to 4 each pick a plate sprite; any other value leaves the sprite name as it was.
        if (PlayerPrefs.HasKey(DataCenter.Instance.player.playerID + "Rank"))
        {
            starCount = GamePref.SaveRankInfo;
            if (starCount == 0)
                RankSprite.spriteName = "NoRank";
            if (starCount == 1)
                RankSprite.spriteName = "Plate_1_bronze";
            if (starCount == 2)
                RankSprite.spriteName = "Plate_2_silver";
            if (starCount == 3)
                RankSprite.spriteName = "Plate_3_gold";
            if (starCount == 4)
                RankSprite.spriteName = "Plate_4_platinium";
        }
        else
        {
            if (DataCenter.Instance.player.Rank == 0)
                RankSprite.spriteName = "NoRank";
            if (DataCenter.Instance.player.Rank == 1)
                RankSprite.spriteName = "Plate_1_bronze";
            if (DataCenter.Instance.player.Rank == 2)
                RankSprite.spriteName = "Plate_2_silver";
            if (DataCenter.Instance.player.Rank == 3)
                RankSprite.spriteName = "Plate_3_gold";
            if (DataCenter.Instance.player.Rank == 4)
                RankSprite.spriteName = "Plate_4_platinium";
        }
		
		int tempStarCount = 0;
		if (PlayerPrefs.HasKey(DataCenter.Instance.player.playerID + "Rank"))
		{
			tempStarCount = GamePref.SaveStarInfo;
		}
		else
		{
			tempStarCount = DataCenter.Instance.player.Star;
		}

        // A star is shown when its index is below the count: with 2 stars, Star_0 and Star_1 get
        // alpha 1 and Star_2 gets alpha 0. A count of 3 or more shows all three, and 0 or less
        // hides all of them.
        for (int i = 0; i < 3; i++)
        {
            GameObject.Find("Star_" + i).GetComponent<UISprite>().alpha = tempStarCount <= i ? 0 : 1;
        }

        SetLegionLeague();

        ELOLabel.text = DataCenter.Instance.player.Elo.ToString();
    }

    /// <summary>
    /// Needs leagueGameObject, which SetStarCountAndEloScoreAge sets only on a PlayerCreation
    /// entry. MSG_LEGION_UPDATE_UI also calls this method.
    /// </summary>
    public void SetLegionLeague()
    {
        int legionID = DataCenter.Instance.player.LegionID;

        if (DataCenter.Instance.player.SingalIndex != 0)
        {
            leagueGameObject.transform.Find("LeagueLogo").gameObject.SetActive(true);
            leagueGameObject.transform.Find("logo").gameObject.SetActive(true);
            // SingalIndex is 1-based, and each group of ten values shares one colour. For example,
            // 23 gives (22)/10 = 2 for the colour index and 22 % 10 = 2 for the type, so the
            // sprite is "LegionLogo3".
            int positionIndex = (DataCenter.Instance.player.SingalIndex - 1) / 10;
            int type = ((DataCenter.Instance.player.SingalIndex - 1) % 10);

            UISprite BgSprite = GameObject.Find("League/LeagueLogo").GetComponent<UISprite>();
            UISprite LogoSprite = GameObject.Find("League/logo").GetComponent<UISprite>();
            BgSprite.color = ColorTool.GetColorFromIndex(positionIndex);
            LogoSprite.spriteName = "LegionLogo" + (type + 1).ToString();
        }
        else
        {
            // With no legion sign, the background takes the player's own colour and the logo is
            // hidden.
            leagueGameObject.transform.Find("LeagueLogo").gameObject.SetActive(true);
            UISprite BgSprite = GameObject.Find("League/LeagueLogo").GetComponent<UISprite>();
            BgSprite.color = ColorTool.GetColorFromIndex(DataCenter.Instance.player.colorIndex);
            leagueGameObject.transform.Find("logo").gameObject.SetActive(false);
        }
    }

    public bool CanShowDialog()
    {
        if (LevelCreation.MenuActivated)
        {
            return false;
        }

        return true;
    }

    public bool CanCloseDialog()
    {
        if (ButtonRevenge.LockRevengeStarted)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Always returns true. It records the dialog so that CloseCurrentDlg can close it, and setting
    /// MenuActivated makes CanShowDialog refuse further dialogs until FinishHideDailog runs.
    /// </summary>
    public bool ReadyShowDailog(UIDialog dialog = null)
    {
        CurrentDialog = dialog;
        SetGreyBackGround(0.1f);
        LevelCreation.MenuActivated = true;
        return true;
    }

    /// <summary>
    /// Undoes ReadyShowDailog and also clears the front-menu flag and MenusManager.IsUsed through
    /// UnSetGreyBackGround.
    /// </summary>
    public bool FinishHideDailog()
    {
        CurrentDialog = null;

        m_frontMenuVisible = false;

        UnSetGreyBackGround();

        LevelCreation.MenuActivated = false;
        return true;
    }

    public void CloseCurrentDlg()
    {
        if (null != CurrentDialog)
        {
            CurrentDialog.OnCloseImmediate();
        }
    }

	[HideInInspector]
	public bool RealCreationMapHidden
	{
		get { return _RealCreationMapHidden; }
		set 
		{
			_RealCreationMapHidden = value;
			// Listeners receive the inverse of the stored value, meaning whether the map is shown,
			// not whether it is hidden.
			Messenger.Broadcast<bool>("MSG_CREATEMAP_SHOWED", !_RealCreationMapHidden);
		}
	}
	[HideInInspector]
	public bool AnimationPlaying;
	[HideInInspector]
	public bool WaitingAreaExtension;
	[HideInInspector]
	public bool BlockMapModification;
	private bool _RealCreationMapHidden = false; 
	[HideInInspector]
	public bool DarkMoney = false;

    public UIDialog CurrentDialog = null;

    private AchievementDialog _achievementDlg;
    private UnionDialog _unionDlg;
    private RankingController _rankingDlg;
    private CombatReportController _combatReportDlg;
    private LegionSystemController _legionSystemDlg;
    public ShowingMallSystem _showingMallSystem;
    private DailyTaskPanelControl _dailyTaskDlg;
    public DailyTaskPanelControl dailyTaskDlg { get { return _dailyTaskDlg; } }

    private CollectionRoot _collectionDlg;
    private OptionMenu _optionMenu;
    private ActivityPanelControl _activityDlg;
    private ActivitySoldier _soldierPanelDlg;
    private PowerBuyDialog _powerBuyDlg;
    private PvPRankingController _PVPRankDlg;
    private PVPDescriptionDialog _PVPDescriptDlg;
    private IntegralMallDlg _IntegralMall;

	public GameObject CurrentItem
	{
		get { return m_currentItem; }
	}

    public void RefreshPanels()
    {
        // Marks every panel's material as changed under both UI roots so NGUI rebuilds them, for
        // example after the textures modifier has run.
        UIRoot map = GameObject.Find("Root_Gameplay").GetComponent<UIRoot>();
        foreach (UIPanel panel in map.GetComponentsInChildren<UIPanel>())
        {
            panel.MarkMaterialAsChanged(null, false);
        }
        UIRoot front = GameObject.Find("Root_Front").GetComponent<UIRoot>();
        foreach (UIPanel panel in front.GetComponentsInChildren<UIPanel>())
        {
            panel.MarkMaterialAsChanged(null, false);
        }
    }

    public void FadeUIPanel(float alphaStart = 0, float alphaEnd = 1)
    {
        UIRoot front = GameObject.Find("Root_Front").GetComponent<UIRoot>();
        foreach (UIPanel panel in front.GetComponentsInChildren<UIPanel>())
        {
            // Each front panel jumps to alphaStart and then tweens to alphaEnd over one second.
            panel.alpha = alphaStart;
            TweenAlpha ta = TweenAlpha.Begin(panel.gameObject, 1, alphaEnd);
            ta.tweenGroup = 51;
        }
    }

    public void GotoBattleScene(int OpponentPlayerId, string revengeBattleId = null, int OppoentPlayerTerritoryCount = 200101)
    {
        BattleDataCenter BDC = BattleDataCenter.Instance;
        // The opponent and the revenge id are stored in BattleDataCenter before the scene switch;
        // a null revengeBattleId is stored as is.
        BDC.RevengeBattleId = revengeBattleId;
        BDC.OpponentPlayerId = OpponentPlayerId;

        SceneSwitch.GotoBattle(OppoentPlayerTerritoryCount);
    }

    public void GotoBattleLevel(int battleLevel)
    {
        Instance.OnHideFrontMenu();
        LevelCreation.MenuActivated = false;
      
        BattleDataCenter BDC = BattleDataCenter.Instance;
        // A level battle uses the player's own id as the opponent id.
        BDC.OpponentPlayerId = DataCenter.Instance.player.playerID;

        SceneSwitch.GotoBattle(battleLevel);
    }

    public void GotoGuidePveScene()
    {
        if (null != GuideManage.Instance)
        {
            Instance.OnHideFrontMenu();
        }
        LevelCreation.MenuActivated = false;

        BattleDataCenter BDC = BattleDataCenter.Instance;
        BDC.OpponentPlayerId = DataCenter.Instance.player.playerID;

    }

    public void ApplyTreeNode(bool defensiveTree)
    {
        Logger.LogError("old function has been deleted!!! please check!!!!!", LogLevel.Info, "NONE");
    }

    public static void TileItemRespawn(GameObject tileItem, float delay = 0)
    {
        if (tileItem != null)
        {
            UISprite visual = tileItem.transform.Find("Visual").GetComponent<UISprite>();
            // A tile whose Visual sprite is already fully opaque is left alone, so the respawn
            // animation does not restart on it.
            if (visual.alpha == 1)
            {
                return;
            }
            // Alpha is set to 1 at once (zero duration), and the Y scale starts at 0.
            TweenAlpha.Begin(tileItem, 0, 1);
            tileItem.transform.localScale = new Vector3(1, 0, 0);
            TweenScale tsbump = TweenScale.Begin(tileItem, 0.3F, new Vector3(1, 0));
            tsbump.from = new Vector3(1, 0);
            tsbump.to = new Vector3(1, 1);
            tsbump.delay = delay;
            // Extra curve keys make the scale overshoot to 1.2 at 70 % of the 0.3 s tween and dip
            // to 0.9 at 90 % before it settles at 1.
            tsbump.animationCurve.AddKey(0.7f, 1.2f);
            tsbump.animationCurve.AddKey(0.9f, 0.9f);
            tsbump.enabled = true;
            tsbump.ignoreTimeScale = false;
        }
    }

    private void SetTweenAlphaSoldier(GameObject soldier, float time, float alpha)
    {
        foreach (Transform child in soldier.transform)
        {
            TweenAlpha.Begin(child.gameObject, time, alpha);
        }
    }

    private IEnumerator MovePillagingSoldier(GameObject soldier, float time, Vector3 position)
    {
        // The march loop sound plays for exactly the tween duration and is stopped when the wait
        // ends.
        TweenPosition.Begin(soldier, time, position);
        AudioController.Play("Gui_Macro_ReplaceUnities_SoldiersMarch_Lp");
        yield return new WaitForSeconds(time);
        AudioController.Stop("Gui_Macro_ReplaceUnities_SoldiersMarch_Lp");
    }

    IEnumerator InitUI()
    {
        // Also waits on the textures flag so it can be started on its own; when called from
        // PrivateStart that wait has already passed.
        while (!TexturesModifier.IsDone)
            yield return new WaitForSeconds(0.1f);
		
		RefreshPanels();

        while (!MapController.Instance.isDone)
            yield return new WaitForSeconds(0.1f);
		
	}
	
	private IEnumerator AnimationZoom()
	{
		// Camera blocking is lifted for the 2.5 s scripted move and restored afterwards.
		CreationCameraUpdater.DontBlockCamera = true;
		
		Vector3 position = MapController.Instance.GetManager<TerritoriesMgr>().GetUnlockedCenter();
		CreationCameraUpdater.Instance.SetDestination(position);


        int PlayerUnlockCount = MapController.Instance.GetManager<TerritoriesMgr>().UnlockedCount;
        // Example: three unlocked territories entered as PlayerCreation give a zoom of 2.45 at
        // speed 0.35. One territory, or any opponent preview, gives 1.36 at speed 1.0, and a
        // preview also disables the camera.
        if (PlayerUnlockCount == 1)
        {
            CreationCameraUpdater.Instance.SetZoomDestination(1.36f);
            CreationCameraUpdater.Instance.ZoomSpeedMax = 1.0f;

            if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PreviewOpponentPlayer)
            {
                CreationCameraUpdater.DisableCamera = true;
            }
        }
        else
        {
            if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PreviewOpponentPlayer)
            {
                CreationCameraUpdater.Instance.SetZoomDestination(1.36f);
                CreationCameraUpdater.Instance.ZoomSpeedMax = 1.0f;
                CreationCameraUpdater.DisableCamera = true;
            }
            else
            {
                CreationCameraUpdater.Instance.SetZoomDestination(2.45f);
                CreationCameraUpdater.Instance.ZoomSpeedMax = 0.35f;
            }
        }

        yield return new WaitForSeconds(2.5f);
        CreationCameraUpdater.DontBlockCamera = false;
        // Restores a fast zoom speed for user control after the scripted zoom.
        CreationCameraUpdater.Instance.ZoomSpeedMax = 10f;

        Messenger.Broadcast<MapController.EnumCreationType>("MSG_ENTER_CREATIONMAP", MapController.Instance.enterCreationType);
	}

	private void SetCostMaxValue()
	{
		CostMax = PlayerProgression.Instance.DefaultMapCost;
	}

    private void OnLoginComplete()
    {
        Logger.Log("OnLoginComplete", LogLevel.Info, "NONE");
    }

    private void Update()
    {
        if (null == m_camera)
            return;

        // Counts down every frame with no lower bound. FreezeUpdate sets it to 0.25 s, so it
        // crosses zero after a quarter second of frames and then goes negative.
        m_stopUpdateTimer -= Time.deltaTime;
    }

    public void SetGreyBackGround(float duration = 0.1f)
    {
        if (BackgroundGrey != null && BackgroundGrey.gameObject != null)
        {
            TweenAlpha.Begin(BackgroundGrey.gameObject, duration, 1);
            // Enabling the collider lets the grey layer catch touches meant for the map while a
            // dialog is up.
            BackgroundGrey.collider.enabled = true;
        }
        // These flags are set even when BackgroundGrey is missing.
        BlockMapModification = true;
		RealCreationMapHidden = true;
    }

    public void UnSetGreyBackGround()
    {
        if (null != BackgroundGrey)
        {
            // The fade-out always uses MenusFadeSpeed, whatever duration the fade-in used.
            TweenAlpha.Begin(BackgroundGrey.gameObject, MenusFadeSpeed, 0f);
            BackgroundGrey.collider.enabled = false;
        }
        BlockMapModification = false;
		RealCreationMapHidden = false;
        MenusManager.Instance.IsUsed = false;
    }

    public const float MenusFadeSpeed = 0.25f;
    public UISprite BackgroundGrey;

    public void ShowRanking()
    {
        // The ranking dialog is not opened while a GuideManage instance exists.
        if (GuideManage.Instance != null)
            return;
        if (_rankingDlg == null)
            _rankingDlg = RankingController.Create();
        _rankingDlg.ShowRankingSystem();
    }

    public void ShowWarDiary()
    {
        if (_combatReportDlg == null)
            _combatReportDlg = CombatReportController.Create();
        _combatReportDlg.OnCreate();
    }

    public void LegionUIShow()
    {
        if (_legionSystemDlg == null)
            _legionSystemDlg = LegionSystemController.Create();
        _legionSystemDlg.OnCreate();
    }

    public void MallUIShow()
    {
        // Creates a new mall view on every call; no reference is kept here.
        ShowingMallSystem.Create(JumpShopSystem.Normal, 0, 0);
    }

    public void DrawTips(string pastilleParent, int tipID, float delay,params string[] tipsText)
    {
        Logger.LogWarning("old function has been deleted!!! please check!!!!!", LogLevel.Info, "NONE");
    }

    public void ShowDailyQuest()
    {
        if (_dailyTaskDlg == null)
            _dailyTaskDlg = DailyTaskPanelControl.Create();
        _dailyTaskDlg.OnCreate();
    }

    /// <summary>
    /// Builds no cached dialog. Each call sends the achievement list request, and only a successful
    /// reply stores the data and creates and shows a new AchievementDialog; any other status shows
    /// nothing.
    /// </summary>
    public void ShowSucces()
    {
        CSGetAchievementListReq Req = new CSGetAchievementListReq();
        Network.BussicnessServer server = Framework.GameKernel.Get<Network.BussicnessServer>();

        server.SendMsg((uint)EnmCmdID.CS_GET_ACHIEVEMENT_LIST_REQ, Req, (cmdId, uSeqID, result, RecvMsg, SendMsg) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                CSGetAchievementListRes RevRes = Network.PackCodec.Deserialize<CSGetAchievementListRes>(RecvMsg);
                Framework.GameKernel.Get<AchievementManager>().SetData(RevRes.achievement);
                _achievementDlg = AchievementDialog.Create();
                _achievementDlg.SetView();
            }
        }, string.Empty);
    }
    public void ShowBossList()
    {
        if (_unionDlg == null)
            _unionDlg = UnionDialog.Create();
        _unionDlg.OnCreate();
    }

    public void ShowActivity()
    {
        if (_activityDlg == null)
            _activityDlg = ActivityPanelControl.Create();
        _activityDlg.OnCreate();
    }

    public void ShowSoldierInfo()
    {
        if (_soldierPanelDlg == null)
            _soldierPanelDlg = ActivitySoldier.Create();
        _soldierPanelDlg.OnCreate();
    }

    public void ShowCollection()
    {
        if (_collectionDlg == null)
            _collectionDlg = CollectionRoot.Create();
        _collectionDlg.OnCreate();
    }

    public void ShowPowerBuy()
    {
        if (_powerBuyDlg == null)
            _powerBuyDlg = PowerBuyDialog.Create();
        (_powerBuyDlg).OnCreate();
    }

    public void ShowPVPRankDialog()
    {
        if (_PVPRankDlg == null)
            _PVPRankDlg = PvPRankingController.Create();
        _PVPRankDlg.OnCreate();
    }

    public void ShowPVPDescriptDialog()
    {
        if (_PVPDescriptDlg == null)
            _PVPDescriptDlg = PVPDescriptionDialog.Create();
        _PVPDescriptDlg.OnCreate();
    }
    public void ShowIntegralMallDialog()
    {
        if (_IntegralMall == null)
            _IntegralMall = IntegralMallDlg.Create();
        _IntegralMall.OnCreate();
    }

    public void ShopToCollection()
    {
    }

    public void CollectionToShop()
    {
    }

    public bool CombatReportFlag;
    public CreationCameraUpdater m_camera = null;
    public bool m_frontMenuVisible = false;
    public float m_stopUpdateTimer = 0f;
    private bool m_loadCancel;
    public void FreezeUpdate()
    {
        // Starts the countdown that Update runs down, set to the menu fade time.
        m_stopUpdateTimer = MenusFadeSpeed;
    }

    public void OnShowFrontMenu()
    {
        m_frontMenuVisible = true;
    }

    public void OnShowDefence()
    {
        // Switches the map thumbnails to their defence view; the defence views are shown only if a
        // CreateMapAnimation instance exists.
        MapController.Instance.GetManager<MapThumbController>().SwitchThumb(true);
        if (null != CreateMapAnimation.Instance)
        {
            CreateMapAnimation.Instance.ShowDefenceViews();
        }
    }

    public void OnHideDefence()
    {
        MapController.Instance.GetManager<MapThumbController>().SwitchThumb(false);
        if (null != CreateMapAnimation.Instance)
        {
            CreateMapAnimation.Instance.HideDefenceViews();
        }
    }

    public void OnHideFrontMenu()
    {
        m_frontMenuVisible = false;
    }

    public void ShowOptionsMenu()
    {
        if (_optionMenu == null)
            _optionMenu = OptionMenu.Create();
        _optionMenu.OnCreate();
    }

    private GameObject m_frontUI;

    /// <summary>
    /// Looked up again on every read. If the child is not found, the last found object is returned,
    /// or null if it was never found. The three preview properties below follow the same rule.
    /// </summary>
    public GameObject FrontUI
    {
        get
        {
            var transform = UICameraObject.transform.FindChild("FrontUI");
            if (transform != null)
            {
                m_frontUI = transform.gameObject;
            }
            return m_frontUI;
        }
    }

    public GameObject PreviewUI
    {
        get
        {
            var transform = UICameraObject.transform.FindChild("previewInfoUI");
            if (transform != null)
            {
                m_previewUI = transform.gameObject;
            }
            return m_previewUI;
        }
    }

    public GameObject PreviewAttackUI
    {
        get
        {
            // FindChild takes a path here, so the object is searched for under the AnchorRight
            // child.
            var transform = UICameraObject.transform.FindChild("AnchorRight/PreviewAttack");
            if (transform != null)
            {
                m_previewAttackUI = transform.gameObject;
            }
            return m_previewAttackUI;
        }
    }
    
    public GameObject PreviewBackUI
    {
        get
        {
            var transform = UICameraObject.transform.FindChild("AnchorRight/PreviewBack");
            if (transform != null)
            {
                m_previewBackUI = transform.gameObject;
            }
            return m_previewBackUI;
        }
    }
    private GameObject m_currentItem = null;
    private GameObject m_previewUI = null;
    private GameObject m_previewAttackUI = null;
    private GameObject m_previewBackUI = null;
}
