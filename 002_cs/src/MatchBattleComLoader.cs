/*
 * Loads a match battle scene and builds the battle from server or replay data. Awake registers the
 * singleton, settles the battle level and battle/editor mode with BattleDataCenter, and additively
 * loads a shared scene; Start then runs the Initialize coroutine. In battle mode Initialize waits
 * for StartCommon and brings up the UI and core play manager. It then gets battle data in one of
 * two ways: it sends a preview-info request and polls a done flag that the response callback sets,
 * or it reads stored replay data. Both paths feed LoadBattleConfig, which registers two legions
 * and their players, stores the soldier lists, spawns defence units at named spawn transforms and
 * instantiates the level AI prefab, before gameplay, scripts, logic update and camera start.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Framework;

/// <summary>
/// Instance is assigned in Awake and cleared in OnDestroy, so code reaching it outside this scene's
/// lifetime sees null.
/// </summary>
public class MatchBattleComLoader : MonoBehaviour
{
	public static int PiecesCircle1;
	public static int PiecesCircle2;

	/// <summary>
	/// Set before the scene loads and read in Awake: BattleScene and PreviewScene force battle
	/// mode, MapEditor turns it off, and None leaves the serialized IsBattleMode.
	/// </summary>
	public static MatchBattleComLoader.SceneMode EnterSceneMode;
	public static MatchBattleComLoader Instance;
	public const int SoldierNumber = 9;
	public const float ZoomValue = 15f;
	[HideInInspector]
	public GameObject m_spawnDefence;
	/// <summary>
	/// Reset to -1 in OnDestroy; passed to ReplayManager when a successful normal-mode response
	/// arrives.
	/// </summary>
	public static int LevelId = -1;

	public bool AIDebug;
	public GameObject DebugAIObject;

	//召兵
	public bool SummonDebugMode = false;

	public bool DefenseUnitDebug = false;
	public int DefenseUnitId;

	public int BattleLevel = 1;

	public CameraFade.AnimationType TransitionType;

	public List<string> ScriptsToPrecache;

	/// <summary>
	/// GetDefenceLevel reads this list, so it must be assigned by LoadBattleConfig before any
	/// defence level is looked up.
	/// </summary>
	public List<cs.SoldersInfo> m_defenceInfo = null;
	public List<cs.SoldersInfo> m_defenderSoldierInfo =null;

	public GoAction.Direction InitialDirection;
	public bool IsBattleMode = true;

	/// <summary>
	/// Target size passed to UI.FadeCamSize at the end of Initialize.
	/// </summary>
	public int CameraOrginSize = 30;
	/// <summary>
	/// Set by the response callback or by LoadGameReplay; the LoadBattleConfig coroutine polls it
	/// every frame.
	/// </summary>
	private bool m_isLoadBattleConfigDone;

	public enum SceneMode
	{
		None,		//默认
		BattleScene,    //战斗场景
		MapEditor,		//地图编辑器场景
		PreviewScene,   //对战预览场景
	}

	/// <summary>
	/// Clears the statics so the next load starts fresh, and re-enables the input that
	/// LoadGameReplay disables.
	/// </summary>
	void OnDestroy()
	{
		Instance = null;
		LevelId = -1;

		InputsManager.Instance.enable = true;
	}

    void Awake()
    {
        Instance = this;

        GameObject src = GameObject.Find("Root_ColorWar");
        if (src)
        {
            GameObject.Destroy(src);
        }

        // BattleDataCenter's level wins unless it is 1, which counts as unset: a data level of 4
        // overwrites the inspector value, while a data level of 1 is overwritten by an inspector
        // value such as 3.
        if (BattleDataCenter.Instance.BattleLevel != 1)
        {
            BattleLevel = BattleDataCenter.Instance.BattleLevel;
        }
        else
        {
            BattleDataCenter.Instance.BattleLevel = BattleLevel;
        }

        if (EnterSceneMode == SceneMode.BattleScene || EnterSceneMode == SceneMode.PreviewScene)
        {
            IsBattleMode = true;
        }
        else if (EnterSceneMode == SceneMode.MapEditor)
        {
            IsBattleMode = false;
        }

        BattleDataCenter.Instance.IsBattleMode = IsBattleMode;
        // Battle mode clears the script cache and resets time scale before loading GameCommon;
        // editor mode only loads MapEditorCommon.
        if (IsBattleMode)
        {
            ScriptBehavior.ClearCache();

            Time.timeScale = 1.0f;
            Utility.LoadLevelAdditive("GameCommon");
        }
        else
        {
            Utility.LoadLevelAdditive("MapEditorCommon");
        }
    }

	void Start()
	{
		StartCoroutine(Initialize());
	}

	/// <summary>
	/// Does work only in battle mode; in editor mode the coroutine ends at once.
	/// </summary>
	IEnumerator Initialize()
	{

		if (IsBattleMode)
		{
			BattleDataCenter.Instance.ClearBattleCache();

			// GameCommon loads additively, so StartCommon and its CommonObject may not exist yet;
			// this polls every 0.1 s until both do.
			while (StartCommon.Instance == null || StartCommon.Instance.CommonObject == null)
			{
				yield return new WaitForSeconds(0.1f);
			}

			// 激活StartCommon初始化操作，因加载时间差而引发操作不同步
			StartCommon.Instance.CommonObject.SetActive(true);

			// One more short wait after activation before the UI component on the common camera is
			// enabled.
			yield return new WaitForSeconds(0.1f);

			StartCommon.Instance.Camera.GetComponent<UI>().enabled = true;

			CorePlayManager.LaunchCoreplayMgr();
			UI.Instance.Initialize();

			dataconfig.levelinfo config = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);
			// Normal mode waits for the server round trip and Replay loads synchronously; any
			// other WorkMode loads no battle config and carries on.
			if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
			{
				yield return StartCoroutine(LoadBattleConfig());

			}
			else if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay)
			{
				LoadGameReplay();
			}

			// The textures modifier is activated, then its static IsDone flag is polled every 0.1
			// s before gameplay initializes.
			StartCommon.Instance.TexturesModifier.gameObject.SetActive(true);
			while (!TexturesModifier.IsDone)
			{
				yield return new WaitForSeconds(0.1f);
			}

			MatchBattleGamePlay.Instance.Initialize();
			yield return new WaitForEndOfFrame();
			Util.ClearMemory();
			yield return new WaitForSeconds(2f); //1s目前会偶尔报错，延迟2s
			// An attached ScriptBehavior, if present, is executed with a null argument once the
			// delay has passed.
			ScriptBehavior script = GetComponent<ScriptBehavior>();
			if (script != null)
			{
				script.Execute(null);
			}

			CorePlayManager.Instance.StartLogicUpdate(true, CoreplayWorkMode.Normal);
            ClassicGameplay.Instance.CreateFireWork();

            // After the logic update starts, the camera fades to CameraOrginSize and is centred on
            // the Start_picto object.
            Vector3 dropPoint = GameObject.Find("Start_picto").transform.position;

            UI.Instance.FadeCamSize(CameraOrginSize);
            UI.Instance.SetCameraPosition(dropPoint);
        }
    }

    /// <summary>
    /// Sends the preview-info request for the opponent and the currently previewed area, then
    /// yields one frame at a time until OnLoadBattleConfig sets m_isLoadBattleConfigDone. On a
    /// failed status the flag stays false, so Initialize does not continue past this wait.
    /// </summary>
    IEnumerator LoadBattleConfig()
    {
        var req = new cs.CSPullBattlePreviewInfoReq();
        req.DefenderPlayerID = BattleDataCenter.Instance.OpponentPlayerId;
        req.DefenderAreaId = MapController.Instance.curPreviewArea;
        Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_PULL_BATTLE_PREVIEW_INFO_REQ, req, OnLoadBattleConfig, string.Empty);

        while (true)
        {
            if (m_isLoadBattleConfigDone)
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Replay path: reads the stored PVE replay data, disables player input (restored in
    /// OnDestroy), builds the battle from the recorded config, shows the give-up button and sets
    /// the same done flag the network path sets.
    /// </summary>
    public void LoadGameReplay()
    {
        cs.PVEBattleRaplayData replayData = ReplayManager.Instance.GetPVEReplayData();

        InputsManager.Instance.enable = false; //回放时不响应玩家所有的输入
        LoadBattleConfig(replayData.BattleConfig);
        GameObject.Find("StartCode").transform.Find("BattleUI/UI Root (2D)/CameraUI/Panel/AnchorTopLeft/giveUp").gameObject.SetActive(true); //回放时让玩家有中断回放的按钮

        m_isLoadBattleConfigDone = true;
    }

    /// <summary>
    /// Response callback for the preview request. On success the payload is deserialized, the
    /// replay manager is loaded and initialized with the response and LevelId, and then the battle
    /// is built and the done flag released.
    /// </summary>
    private void OnLoadBattleConfig(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            var resp = Network.PackCodec.Deserialize<cs.CSPullBattlePreviewInfoRes>(recvMsg);

            ReplayManager.Load();
            ReplayManager.Instance.InitInPVENormalMode(resp, LevelId);
            LoadBattleConfig(resp);
            m_isLoadBattleConfigDone = true;
        }
        else
        {
            Debug.LogError("Res failed! StatusCode: " + result);
            // On failure the local player is sent back to their own map.
            MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
        }
    }

    #region LoadBattleConfig

    /// <summary>
    /// Builds the battle from a preview response, used for both live and replay data. The two
    /// legion ids from AddOneNewLegion key the player first and the defender second.
    /// </summary>
    private void LoadBattleConfig(cs.CSPullBattlePreviewInfoRes res)
    {
        BattleDataCenter.Instance.OpponentPlayerId = res.DefenderBaseInfo.PlayerID;
        BattleDataCenter.Instance.CtrledPlayerFactionId = res.PlayerBaseInfo.PlayerID;
        BattleDataCenter.Instance.ClearLegionInfo();

        int playerFactionId = BattleDataCenter.Instance.AddOneNewLegion();
        int defenderFactionId = BattleDataCenter.Instance.AddOneNewLegion();

        BattleDataCenter.BattleFieldPlayer defender = new BattleDataCenter.BattleFieldPlayer();
        BattleDataCenter.BattleFieldPlayer playerOne = new BattleDataCenter.BattleFieldPlayer();

        playerOne.FactionId = res.PlayerBaseInfo.PlayerID;
        // Keeps the two faction ids distinct when attacker and defender share a player id: player
        // id 1000 gives defender faction 999.
        if (res.DefenderBaseInfo.PlayerID == res.PlayerBaseInfo.PlayerID)
        {
            defender.FactionId = res.PlayerBaseInfo.PlayerID - 1;
        }
        else
        {
            defender.FactionId = res.DefenderBaseInfo.PlayerID;
        }

        playerOne.Level = res.PlayerBaseInfo.PlayerLevel;
        defender.Level = res.DefenderBaseInfo.PlayerLevel;

        // At guide step 11 only the defender takes the player's colour index, and playerOne's
        // Color is not set here.
        if (GuideManage.Instance != null && GuideManage.GuideStep == 11)
        {
            defender.Color = ColorTool.GetColorFromIndex(res.PlayerBaseInfo.PlayerColor);
        }
        else
        {
            playerOne.Color = ColorTool.GetColorFromIndex(res.PlayerBaseInfo.PlayerColor);
            //训练场 和 机器人 直接取微端底子之间的颜色
            if (BattleDataCenter.Instance.OpponentPlayerId == DataCenter.Instance.player.playerID)
            {
                defender.Color = ColorTool.GetColorForTraining(res.PlayerBaseInfo.PlayerColor);
            }
            else
            {
                defender.Color = ColorTool.GetColorFromIndex(res.DefenderBaseInfo.PlayerColor);
            }
        }

        BattleDataCenter.Instance.AddBattleFieldPlayer(playerFactionId, playerOne);
        BattleDataCenter.Instance.AddBattleFieldPlayer(defenderFactionId, defender);

        defender.Name = res.DefenderBaseInfo.Name;

        EnegryDataManager.Instance.Initialization();
        // The soldier lists are stored before LoadDefenceLayout, which reads m_defenceInfo through
        // GetDefenceLevel.
        m_defenceInfo = res.PlayerDefenceSoldersInfo;
        m_defenderSoldierInfo = res.DefenderAttackSoldersInfo;
        LoadDefenceLayout(res.PlayerDefenseLayout);
        LoadLevelAI(res.DefenderBaseInfo);
        // The level's triggers (its buildings' capture points) wake once both sides are known.
        BattleDataCenter.Instance.InitPVEBuildingState();

        PreviewUIView.DefenderInfo = res.DefenderBaseInfo;
        PreviewUIView.PlayerInfo = res.PlayerBaseInfo;

        PreviewUIView.PillageMaxMoney = res.PillageMaxMoney;
        PreviewUIView.PillageMaxStone = res.PillageMaxAlloy;
        PreviewUIView.PillageMaxSteel = res.PillageMaxDye;

        BackgoundStatisticsMgr.Instance.clearData();
    }

    /// <summary>
    /// Debug mode instantiates the inspector object. Otherwise the AI config is looked up by
    /// BattleLevel and the defender's player level, and the prefab it names is loaded from
    /// Resources under Prefab/LevelAI. A missing config or prefab only logs an error, so the battle
    /// proceeds without AI.
    /// </summary>
    private void LoadLevelAI(cs.BaseInfoType baseInfo)
    {
        if (AIDebug)
        {
            GameObject.Instantiate(DebugAIObject);
        }
        else
        {
            int id = BattleLevel;

            dataconfig.LevelAIConfig sceneAIConfig = ResBinData.Instance.GetLevelAI(id, baseInfo.PlayerLevel);
            if (sceneAIConfig == null)
            {
                Debug.LogError("can not find AI,because you choosen error scene");
                return;
            }
            string strAI = string.Format("Prefab/LevelAI/{0}", sceneAIConfig.AIName);
            var ai = Resources.Load(strAI);
            if (ai != null)
            {
                GameObject aigo = GameObject.Instantiate(ai) as GameObject;
            }
            else
            {
                Debug.LogError("Fuck!!!level ai is null!!!");
            }
        }
    }
    /// <summary>
    /// Linear search of the player's defence soldiers by id; the first match wins, and an id that
    /// is not found gives level 1.
    /// </summary>
    public int GetDefenceLevel(int defenceID)
    {
        for (int i = 0; i < m_defenceInfo.Count; ++i)
        {
            if (m_defenceInfo[i].SolderId == defenceID)
            {
                return m_defenceInfo[i].SolderLevel;
            }
        }
        return 1;
    }
    /// <summary>
    /// Robot guide modes 1 to 4 rewrite the received layout in place: modes 1 and 2 empty it, while
    /// 3 and 4 leave a single unit 303 at spawn point 6 or 2.
    /// </summary>
    private void LoadDefenceLayout(cs.LevelDefenseLayout defenceDataList)
    {
        // 机器人的关卡，不管玩家配置，为这个关闭部署防守单位
        if (MapController.Instance.m_guideRobotMode == 1)
        {
            defenceDataList.DefensePoint.Clear();
        }
        else if (MapController.Instance.m_guideRobotMode == 2)
        {
            defenceDataList.DefensePoint.Clear();
        }
        else if (MapController.Instance.m_guideRobotMode == 3)
        {
            defenceDataList.DefensePoint.Clear();

            cs.DefensePoint defenPoint = new cs.DefensePoint();
            defenPoint.Point = 6;
            defenPoint.UnitId = 303;

            defenceDataList.DefensePoint.Add(defenPoint);

        }
        else if (MapController.Instance.m_guideRobotMode == 4)
        {
            defenceDataList.DefensePoint.Clear();

            cs.DefensePoint defenPoint = new cs.DefensePoint();
            defenPoint.Point = 2;
            defenPoint.UnitId = 303;

            defenceDataList.DefensePoint.Add(defenPoint);
        }

        // Static unit registries are reset before any defence unit is created, including in debug
        // mode.
        DalleTrapFieldBehavior.ResetList();
        Helicopter.Units = new List<Helicopter>();

        // Debug mode ignores the layout and places one unit at spawn point 1, using the corps type
        // and level from DefenseUnitId's corps config.
        if (DefenseUnitDebug)
        {
            int unitId = DefenseUnitId;
            dataconfig.corpsConfig info = ResBinData.Instance.GetCoprsConfigByUnitId(unitId);
            if (info != null)
            {
                CreateDefenseUnit(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), info.corpType, info.level, 1);
            }

            return;
        }

        // A null layout or point list creates no units.
        if (defenceDataList == null || defenceDataList.DefensePoint == null)
            return;

        for (int i = 0; i < defenceDataList.DefensePoint.Count; ++i)
        {
            cs.DefensePoint defPos = defenceDataList.DefensePoint[i];

            //用来测试策划的防御单位 直接配置即可
            if (defPos.PointSpecified && defPos.UnitId != 0)
            {
                int lv = GetDefenceLevel(defPos.UnitId);
                int fid = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
                CreateDefenseUnit(fid, defPos.UnitId, lv, defPos.Point);
            }
        }
    }

    /// <summary>
    /// Dispatches on the corps type: the small, middle and big variants of each family share one
    /// factory, which receives faction, spawn position, type id and level. Unknown ids are logged
    /// and skipped.
    /// </summary>
    private void CreateDefenseUnit(int factionsId, int copsId, int lv, int spawnPoint)
    {
        switch ((cs.EnmCorpsType)copsId)
        {
            /**塔系**/
            case cs.EnmCorpsType.TURRET:
            case cs.EnmCorpsType.MIDDLE_TURRET:
            case cs.EnmCorpsType.BIG_TURRET:
                {
                    Turret.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv, string.Empty);
                    break;
                }
            /**火炮系**/
            case cs.EnmCorpsType.CANON:
            case cs.EnmCorpsType.MIDDLE_CANON:
            case cs.EnmCorpsType.BIG_CANON:
                {
                    Canon.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                    break;
                }
            /**半人马系**/
            case cs.EnmCorpsType.TANK:
            case cs.EnmCorpsType.MIDDLE_TANK:
            case cs.EnmCorpsType.BIG_TANK:
                {

                    Tank.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                    break;
                }
            /**末日系**/
            case cs.EnmCorpsType.APOCALYPSE:
                {
                    Apocalypse.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                    break;
                }
            /**火箭塔系*/
            case cs.EnmCorpsType.RUCHER:
            case cs.EnmCorpsType.MIDDLE_RUCHE:
            case cs.EnmCorpsType.BIG_RUCHE:
                {
                    Ruche.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                    break;
                }

            /*致盲士系*/
            case cs.EnmCorpsType.SNIPER:
            case cs.EnmCorpsType.MIDDLE_SNIPER:
            case cs.EnmCorpsType.BIG_SNIPER:
                {
                    Sniper.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                    break;
                }
            /*货车系*/
            case cs.EnmCorpsType.VAN:
            case cs.EnmCorpsType.MIDDLE_VAN:
            case cs.EnmCorpsType.BIG_VAN:
                {
                    Van.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                    break;
                }
            /*自行火炮系*/
            case cs.EnmCorpsType.ROTOTANK:
            case cs.EnmCorpsType.MIDDLE_ROTOTANK:
            case cs.EnmCorpsType.BIG_ROTOTANK:
                {
                    RotoTank.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                    break;
                }
            default:
                Debug.LogError("the copsId " + (cs.EnmCorpsType)copsId + "is error");
                break;
        }
    }

    /// <summary>
    /// Caches ItemsSpawns on first use and returns the world position of its child SpawnDefence_N,
    /// so spawn 6 resolves to SpawnDefence_6.
    /// </summary>
    private Vector3 GetPosFromSpawnID(int spawnID)
    {
        if (!m_spawnDefence)
        {
            m_spawnDefence = GameObject.Find("ItemsSpawns");
        }
        return m_spawnDefence.transform.Find(("SpawnDefence_" + spawnID)).position;
    }
    #endregion

}
