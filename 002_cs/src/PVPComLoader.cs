/*
 * Loads and starts a PVP battle scene. Awake registers the static Instance, loads "PVPGameCommon"
 * additively and subscribes to battle-start and UDP-login messages. Start runs the Initialize
 * coroutine, which waits for the shared common objects, then brings up UI, textures, skills,
 * summons and towers while raising LoadProgress in steps; finally it starts the logic update or
 * sends a ready request, depending on work mode and PVP mode. The static fighter infos,
 * CtrledPlayerSide and PvpAreanaConfig must be set before the scene loads. All failure paths share
 * m_isShowedReadyFailed, so one instance shows at most one exit dialog.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using cs;
using dataconfig;
using Framework;
using Network;
using LockStep;

public class PVPComLoader : MonoBehaviour
{
    public enum NetworkMode
    {
        SinglePlayer,
        Online,
    }

    public static NetworkMode PvpNetworkMode;
    public static PVPComLoader Instance;

    public CameraFade.AnimationType TransitionType;
    public bool OffLineDebugMode = false;
    public bool GuideMode = false;

    /// <summary>
    /// Read by SpawnCannons for both tower unit ids whenever BattleGuideManage.Instance is null, so
    /// it must be assigned before a non-guide battle loads.
    /// </summary>
    public static PvpArenaConfig PvpAreanaConfig;

    /// <summary>
    /// Percentage written by Initialize at 20, 40, 60, 90 and then 100; replay mode never reaches
    /// the final 100 assignment.
    /// </summary>
    public static int LoadProgress = 0;
    /// <summary>
    /// Initialize tolerates a null value here and passes null opponent cards on, but StartAI and
    /// OnPVPReadyAtSinglePlayerMode read its BattleCards and PVPBaseInfo.AIID directly. OnDestroy
    /// clears both infos.
    /// </summary>
    public static CSFighterInfo OpponentInfo = null;
    public static CSFighterInfo PlayerInfo = null;

    public GameObject opponentAI;
    public GameObject GuideNode;

    [HideInInspector]
    public AIValidater AIValidator;

    public const string LeftName1 = "Left_1";
    public const string LeftName2 = "Left_2";
    public const string LeftName3 = "Left_3";
    public const string RightName1 = "Right_1";
    public const string RightName2 = "Right_2";
    public const string RightName3 = "Right_3";

    /// <summary>
    /// After OnBattleStart, leftPos holds the controlled player's start point and rightPos the
    /// opponent's, whichever scene side that is; GetSpawnPoint relies on this.
    /// </summary>
    private Vector3 leftPos;
    private Vector3 rightPos;

    /// <summary>
    /// Decides the start-point swap, the left/right faction mapping for towers, the atlas Enemy
    /// flags and the top UI layout.
    /// </summary>
    public static PlayerSide CtrledPlayerSide;

    void Awake()
    {
        Instance = this;
        Time.timeScale = 1.0f;

        // The script cache is cleared before the common scene is added and before the
        // ScriptBehavior component is run near the end of Initialize.
        ScriptBehavior.ClearCache();
        // Initialize does not assume this additive load has finished; it polls for
        // StartCommon.Instance and its CommonObject.
        Utility.LoadLevelAdditive("PVPGameCommon");


        // Registered in Awake so the handlers exist before Initialize runs; OnDestroy removes
        // them, and the UDP handler also removes itself after its first result.
        Messenger.AddListener("MSG_COREPLAY_LOGIC_START", OnBattleStart);
        Messenger.AddListener<bool>("MSG_NETWORK_UDP_LOGIN_RESULT", OnUdpServerLoginResult);

        // Both flags are forced off here, overriding any value set in the Inspector.
        OffLineDebugMode = false;
        GuideMode = false;

    }

    void Start()
    {
        StartCoroutine(Initialize());
    }

    void OnDestroy()
    {
        Instance = null;
        PVPComLoader.OpponentInfo = null;
        PVPComLoader.PlayerInfo = null;
        Messenger.RemoveListener("MSG_COREPLAY_LOGIC_START", OnBattleStart);
        Messenger.RemoveListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);
        Messenger.RemoveListener<bool>("MSG_NETWORK_UDP_LOGIN_RESULT", OnUdpServerLoginResult);

        // Besides clearing statics and listeners, teardown closes the load indicator and logs out
        // of the PvpServer, if one is registered in GameKernel.
        PVPLoadIndicator.Close();
        
        PvpServer udpSvr = GameKernel.Get<PvpServer>();
        if (udpSvr != null)
        {
            udpSvr.Logout();
        }
    }

    IEnumerator Initialize()
    {
        // The battle cache is cleared and a neutral legion is added first, so it is registered
        // before any player-owned setup runs.
        BattleDataCenter.Instance.ClearBattleCache();
        EnvironmentController.Instance.Initialize();
        List<CSBattleCard> oppoCardList = null;
        if (PVPComLoader.OpponentInfo != null)
        {  
            oppoCardList = PVPComLoader.OpponentInfo.BattleCards;
        }
        int neutralLegion = BattleDataCenter.Instance.AddOneNewLegion();
        // FactionId -1 marks this battle-field player as belonging to no side.
        BattleDataCenter.Instance.AddBattleFieldPlayer(neutralLegion, new BattleDataCenter.BattleFieldPlayer { FactionId = -1, });

        while (StartCommon.Instance == null || StartCommon.Instance.CommonObject == null)
        {
            yield return new WaitForSeconds(0.1f);
        }

        StartCommon.Instance.CommonObject.SetActive(true);

        // One extra 0.1 s wait after activating CommonObject, before the camera's UI component is
        // enabled and the core-play manager launched.
        yield return new WaitForSeconds(0.1f);
        StartCommon.Instance.Camera.GetComponent<UI>().enabled = true;
        CorePlayManager.LaunchCoreplayMgr();
        
        PVPComLoader.LoadProgress = 20;

        UI.Instance.Initialize();


        // GameObject.Find only returns active objects, so the PVPEnegrySystem and TopBattleUI
        // roots must already be active for these child lookups to work.
        GameObject.Find("PVPEnegrySystem").transform.Find("reserveManager").gameObject.SetActive(true);
        GameObject.Find("PVPEnegrySystem").transform.Find("summonManager").gameObject.SetActive(true);
        GameObject.Find("PVPEnegrySystem").transform.Find("enegryBoard").gameObject.SetActive(true);
        GameObject.Find("TopBattleUI").transform.Find("GamObjectShow").gameObject.SetActive(true);

        PVPComLoader.LoadProgress = 40;

        //buff位置
        SpawnController.Instance.InitialiseBuffFactionId();
        // When the controlled player's colour equals its enemy's colour, one enemy is recoloured
        // with a training colour derived from the local player's colorIndex.
        if (BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId) == BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId))
        {
            BattleDataCenter.BattleFieldPlayer enemy = BattleDataCenter.Instance.GetBattleFieldPlayer(BattleDataCenter.Instance.GetOneEnemyId(BattleDataCenter.Instance.CtrledPlayerFactionId));
            enemy.Color = ColorTool.GetColorForTraining(DataCenter.Instance.player.colorIndex);
        }

        PVPComLoader.LoadProgress = 60;

        StartCommon.Instance.TexturesModifier.gameObject.SetActive(true);
        TexturesModifier.Instance.IniSoldierLevel(BattleDataCenter.Instance.pvpSelectedMercernaries, oppoCardList);
        // For the Right side, every Left atlas material is flagged Enemy = true and every Right
        // one Enemy = false; on the Left side the list is left untouched.
        if (CtrledPlayerSide == PlayerSide.Right)
        {
            TexturesModifier modi = StartCommon.Instance.TexturesModifier.GetComponent<TexturesModifier>();
            for (int i = 0; i < modi.Modifications.Count; i++)
            {
                if (modi.Modifications[i].MaterialPath == "RuntimeModification/Materials/Atlas_Deco_Left.mat")
                {
                    modi.Modifications[i].Enemy = true;
                }
                if (modi.Modifications[i].MaterialPath == "RuntimeModification/Materials/AtlasDecoMeshLeft.mat")
                {
                    modi.Modifications[i].Enemy = true;
                }
                if (modi.Modifications[i].MaterialPath == "RuntimeModification/Materials/Atlas_Lines_Left.mat")
                {
                    modi.Modifications[i].Enemy = true;
                }
                if (modi.Modifications[i].MaterialPath == "RuntimeModification/Materials/Atlas_Deco_Right.mat")
                {
                    modi.Modifications[i].Enemy = false;
                }
                if (modi.Modifications[i].MaterialPath == "RuntimeModification/Materials/AtlasDecoMeshRight.mat")
                {
                    modi.Modifications[i].Enemy = false;
                }
                if (modi.Modifications[i].MaterialPath == "RuntimeModification/Materials/Atlas_Lines_Right.mat")
                {
                    modi.Modifications[i].Enemy = false;
                }
            }
        }
        // Polled every 0.1 s until the textures modifier reports completion.
        while (!TexturesModifier.IsDone)
        {
            yield return new WaitForSeconds(0.1f);
        }
        PVPComLoader.LoadProgress = 90;

        // Both managers receive the player's selected mercenaries; only the skill manager also
        // gets the opponent's cards, which are null when OpponentInfo was not set.
        InitiativeSkillManage.Instance.Initialize(BattleDataCenter.Instance.pvpSelectedMercernaries, oppoCardList);
        PvpSummonManager.Instance.Initialize(BattleDataCenter.Instance.pvpSelectedMercernaries);

        PVPGamePlay.Instance.Initialize();

        // Towers must be spawned before PVPBattleUITop.Initilize below, because SpawnCannons
        // writes the AttachUnitName of each top UI slot.
        SpawnCannons();
        yield return new WaitForEndOfFrame();
        // Memory is cleared one frame after spawning, followed by a fixed one-second pause before
        // scripts and UI start.
        Util.ClearMemory();

        yield return new WaitForSeconds(1.0f);

        // An optional ScriptBehavior on this object is executed here, after the battle objects
        // exist.
        ScriptBehavior script = GetComponent<ScriptBehavior>();
        if (script != null)
        {
            script.Execute();
        }

        //guide script node
        if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine)
        {
             GuideNode.SetActive(true);
        }


        PVPBattleUITop.Instance.Initilize(CtrledPlayerSide);

        // Normal mode in PlayerVPlayer starts the lock-step update, waits for it and sends ready.
        // PlayerVRobot sends ready and starts logic in the callback. Other PVP modes start logic
        // at once with true. Any non-Normal work mode runs a replay.
        if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
        {
            if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.PlayerVPlayer ||
                BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.PlayerVRobot)
            {
                // Added for both server-backed modes; OnLogicFirstFrameReceived removes it.
                Messenger.AddListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);

                if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.PlayerVPlayer)
                {
                    CorePlayManager.Instance.StartLogicUpdate(false, CoreplayWorkMode.Normal);

                    // Checked every 0.1 s: Working continues to the ready request, Idle shows the
                    // failure dialog and ends the coroutine, and any other state keeps waiting.
                    while (true)
                    {
                        if (LockStepManager.Instance.State == LockStepManager.LockStepState.Working)
                        {
                            break;
                        }
                        else if (LockStepManager.Instance.State == LockStepManager.LockStepState.Idle)
                        {
                            OnReadyFailed();
                            yield break;
                        }
                        yield return new WaitForSeconds(0.1f);
                    }

                    Logger.Log("PVP Ready");
                    PVPComLoader.LoadProgress = 100;

                    // The reply arrives in OnPVPReadyAtOnlineMode; the server-state query started
                    // next feeds LoopCheckReadyTimeout until the first lock-step frame stops it.
                    GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_READY_PVP_REQ, new CSReadyPVPReq(), OnPVPReadyAtOnlineMode);
                    LockStepManager.Instance.StartQueryPvpServerState();
                    StartCoroutine(this.LoopCheckReadyTimeout());
                }
                else
                {
                    Logger.Log("PVP Ready");
                    PVPComLoader.LoadProgress = 100;

                    // Logic update and AI creation wait for a successful reply in
                    // OnPVPReadyAtSinglePlayerMode.
                    GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_READY_PVP_REQ, new CSReadyPVPReq(), OnPVPReadyAtSinglePlayerMode);
                }
            }
            else
            {
                PVPComLoader.LoadProgress = 100;
                CorePlayManager.Instance.StartLogicUpdate(true, CoreplayWorkMode.Normal);
            }
        }
        else
        {
            CorePlayManager.Instance.StartLogicUpdate(false, CoreplayWorkMode.Replay);
        }
    }

    /// <summary>
    /// One-shot handler: moves gameplay to FightPrepare, unsubscribes itself and stops the
    /// server-state polling begun in Initialize.
    /// </summary>
    void OnLogicFirstFrameReceived()
    {
        ClassicGameplay.Instance.State  = ClassicGameplay.GameState.FightPrepare;
        Messenger.RemoveListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);
        LockStepManager.Instance.StopQueryPvpServerState();
        Logger.Log("PVP All Ready");
    }

    /// <summary>
    /// Runs on MSG_COREPLAY_LOGIC_START. Start points are swapped when the controlled side is
    /// Right, so the player's soldier always spawns at its own start and the AI's at the opposite
    /// one.
    /// </summary>
    private void OnBattleStart()
    {
        if (CtrledPlayerSide == PlayerSide.Left)
        {
            this.leftPos = GameObject.Find("LeftStart").transform.position;
            this.rightPos = GameObject.Find("RightStart").transform.position;
        }
        else
        {
            this.rightPos = GameObject.Find("LeftStart").transform.position;
            this.leftPos = GameObject.Find("RightStart").transform.position;
        }

        this.StartBattle(leftPos);

        // An AI opponent is started here only in PlayerVRobot and OffLine modes.
        if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.PlayerVRobot || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.OffLine)
        {
            this.StartAI(rightPos);
        }

        UI.Instance.StartToBattle();
        PvpEnergyDataManager.Instance.Initialization();
    }

    /// <summary>
    /// Summons the opponent's initial soldier with the same corps config and arguments as
    /// StartBattle, except that the last flag is true. It then sets up the AI cards and creates the
    /// PVP AI for the controlled player's enemy.
    /// </summary>
    public void StartAI(Vector3 start)
    {
        int id = ResBinData.Instance.GetCorpsConfig(712, 1).unitId;
        CorePlayManager.Instance.SummonInitialSoldier(start, id, 9, true, true);

        //Training AI
        GameKernel.Get<AISystem>().InitAICard(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), OpponentInfo.BattleCards);
        GameKernel.Get<AISystem>().CreatePVPAI(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), BattleDataCenter.Instance.CtrledPlayerFactionId, (int)OpponentInfo.PVPBaseInfo.AIID);
    }

    /// <summary>
    /// The camera size comes from the PVP dictionary and goes through int.Parse, so a non-integer
    /// entry throws FormatException before any battle message is broadcast.
    /// </summary>
    public void StartBattle(Vector3 start)
    {
        //镜头缩地图
        var cameraSizeString = ResBinData.Instance.GetPVPDictionary("CameraSize");
        var cameraSize = int.Parse(cameraSizeString);
        Camera.main.orthographicSize = cameraSize;
        //BATTLE START!! FIGHT FIGHT FIGHT FIGHT FIGHT FIGHT FIGHT FIGHT FIGHT FIGHT FIGHT FIGHT!!
        Messenger.Broadcast("MSG_LEVELTIME_START_TICK");
        ClassicGameplay.Instance.State = ClassicGameplay.GameState.Playing;
        Messenger.Broadcast<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", SceneEnum.BattleScene);
        int id = ResBinData.Instance.GetCorpsConfig(712, 1).unitId;
        CorePlayManager.Instance.SummonInitialSoldier(start, id, 9, true, false);
    }

    /// <summary>
    /// Success only logs here. A client timeout returns silently, leaving LoopCheckReadyTimeout to
    /// end the load once the server reports no PVP state. Any other status shows the failure
    /// dialog.
    /// </summary>
    private void OnPVPReadyAtOnlineMode(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            Logger.Log("OnPvP Ready succeed");
        }
        else if (result == EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)//Time out对方状态机未处理，等待对方超时退出加载界面后关闭当前
        {
            return;
        }
        else
        {
            OnReadyFailed();
            Logger.LogError("OnPVPReadyAtOnlineMode failed! StatusCode: " + result);
        }
    }

    /// <summary>
    /// On success this starts the logic update with true and creates the opponent's AI from
    /// OpponentInfo; any other status shows the failure dialog.
    /// </summary>
    private void OnPVPReadyAtSinglePlayerMode(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            Logger.Log("OnPvP Ready succeed");

            CorePlayManager.Instance.StartLogicUpdate(true, CoreplayWorkMode.Normal);
            GameKernel.Get<AISystem>().InitAICard(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), OpponentInfo.BattleCards);
            GameKernel.Get<AISystem>().CreatePVPAI(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), BattleDataCenter.Instance.CtrledPlayerFactionId, (int)OpponentInfo.PVPBaseInfo.AIID);
        }
        else
        {
            OnReadyFailed();
            Logger.LogError("OnPVPReadyAtSinglePlayerMode failed! StatusCode: " + result);
        }
    }

    private void SpawnCannons()
    {
        //Creat Tower
        var frontTowerID = 1531;
        var backTowerID = 1532;
        int ctrledFctionId,enemyFactionId;

        // Despite their names, ctrledFctionId ends up holding the faction on the Left side and
        // enemyFactionId the Right one; for a Right-side player the two ids swap.
        if (CtrledPlayerSide == PlayerSide.Left)
        {
            ctrledFctionId = BattleDataCenter.Instance.CtrledPlayerFactionId;
            enemyFactionId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
        }
        else
        {
            enemyFactionId = BattleDataCenter.Instance.CtrledPlayerFactionId;
            ctrledFctionId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
        }

        GameObject towerPoints = GameObject.Find("TowerPoints");
        TowerInfoMono[] points = towerPoints.GetComponentsInChildren<TowerInfoMono>();
        // Both maps are recreated on each call, replacing any towers recorded earlier.
        m_playerTower = new Dictionary<TowerInfoMono.E_towerRow, Squad>();
        m_enemyTower = new Dictionary<TowerInfoMono.E_towerRow, Squad>();

        // Outside guide battles the config's tower types replace the defaults; inside one, the
        // defaults 1531 and 1532 are kept.
        if (BattleGuideManage.Instance == null)
        {
            frontTowerID = PVPComLoader.PvpAreanaConfig.FrontTowerType;
            backTowerID = PVPComLoader.PvpAreanaConfig.BackTowerType;
        }
        else
        {
            frontTowerID = 1531;
            backTowerID = 1532;
        }

        BattleUnit frontTowerUnit = ResBinData.Instance.GetBattleUnit(frontTowerID);
        BattleUnit backTowerUnit = ResBinData.Instance.GetBattleUnit(backTowerID);

        EnvironmentController.Instance.FrontTowerType = frontTowerUnit.subType;
        EnvironmentController.Instance.BackTowerType = backTowerUnit.subType;
        for (int i = 0; i < points.Length; i++)
        {
            // Tower points with any of side, row or direction left at None are skipped.
            if (points[i].side == TowerInfoMono.E_towerSide.None || points[i].row == TowerInfoMono.E_towerRow.None || points[i].direction == TowerInfoMono.E_towerDirection.None)
            {
                continue;
            }
            Vector3 point = points[i].transform.position;
            // Enum member names are used, so a Left, row One point yields a name beginning
            // "Tower_SideLeft_RowOne_".
            string name = string.Format("Tower_Side{0}_Row{1}_Direction{2}", points[i].side, points[i].row, points[i].direction);
            int unitSubType, unitDataId;

            Squad squad = null;
            // Row One uses the front tower type (frontTowerUnit) and every other row uses
            // backTowerUnit: the choice is by row, not by owner.
            if (points[i].row == TowerInfoMono.E_towerRow.One)
            {
                unitSubType = frontTowerUnit.subType;
                unitDataId = frontTowerID;
            }
            else
            {
                unitSubType = backTowerUnit.subType;
                unitDataId = backTowerID;
            }
            
            // Left-side points go to the left faction and all others to the right one, matching
            // the mapping above.
            int factionId = (points[i].side != TowerInfoMono.E_towerSide.Left ? enemyFactionId : ctrledFctionId);

            // Only subtype 267 towers are recorded in m_playerTower or m_enemyTower, keyed by row.
            // Dictionary.Add throws on a second tower with the same row and owner. Towers outside
            // row One are made untargetable, and each tower is turned to face the opposite side.
            if (unitSubType == 267)
            {
                squad = TowerAoe.Create(factionId, new Vector3(point.x, 0, point.z), unitDataId, name);
                if (BattleDataCenter.Instance.CtrledPlayerFactionId == factionId)
                {
                    m_playerTower.Add(points[i].row, squad);
                }
                else
                {
                    m_enemyTower.Add(points[i].row, squad);
                }
                if (points[i].row != TowerInfoMono.E_towerRow.One)
                {
                    squad.FirstUnit.Targetable = false;
                }

                if (points[i].side == TowerInfoMono.E_towerSide.Left)
                {
                    (squad.FirstUnit as TowerAoe).RotationTo(new Vector3(1, 0, -1));
                }
                else
                {
                    (squad.FirstUnit as TowerAoe).RotationTo(new Vector3(-1, 0, 1));
                }
            }
            else
            {
                // Other subtypes become ordinary computer-team squads given an empty, named
                // GameObject; they are not stored in the row maps, so GetTowerSquad returns null
                // for them.
                squad = SoldiersManager.Instance.CreateASquadOfVer2(unitDataId, factionId, UnitTeamType.Computer, new Vector3(point.x, 0, point.z));
                squad.FirstUnit.GameObject = new GameObject();
                squad.FirstUnit.GameObject.name = name;
            }

            EnvironmentController.Instance.AddSquadToList(name, squad);
            // UI slots: left row One uses index 1, left other rows 0, right row One 2, right other
            // rows 3.
            if (points[i].side == TowerInfoMono.E_towerSide.Left)
            {
                if (points[i].row == TowerInfoMono.E_towerRow.One)
                {
                    PVPBattleUITop.Instance.TopGameObject[1].AttachUnitName = name;
                }
                else
                {
                    PVPBattleUITop.Instance.TopGameObject[0].AttachUnitName = name;
                }
            }
            else
            {
                if (points[i].row == TowerInfoMono.E_towerRow.One)
                {
                    PVPBattleUITop.Instance.TopGameObject[2].AttachUnitName = name;
                }
                else
                {
                    PVPBattleUITop.Instance.TopGameObject[3].AttachUnitName = name;
                }

            }
            
        }
    }

    /// <summary>
    /// Polled every frame: a NONE server state re-enables touch and shows one timeout dialog, FIGHT
    /// ends the loop quietly, and any other state keeps waiting.
    /// </summary>
    private IEnumerator LoopCheckReadyTimeout()
    {
        while (true)
        {
            EnmPVPStatus state = LockStepManager.Instance.GetPvPServerState();
            if (state == EnmPVPStatus.ENM_PVP_STATUS_NONE)
            {
                UICamera.ForceEnableTouch();

                // If another failure path already showed its dialog, the loop ends without a
                // second one.
                if (this.m_isShowedReadyFailed)
                {
                    yield break;
                }
                this.m_isShowedReadyFailed = true;

                MessageValidationDlg.CreateYesValidation(string.Empty,
                    "PvpReadyTimeOutTip",
                    string.Empty,
                    () =>
                    {
                        PVPLoadIndicator.Close();
                        LevelCreation.SetReturnMode_FromPVP(1);
                        SceneSwitch.StartLoading("CreationMap");
                    });

                yield break;
            }
            else if (state == EnmPVPStatus.ENM_PVP_STATUS_FIGHT)
            {
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Confirm actions are built once, stored statically and reused by every later instance; both
    /// return to "CreationMap" with return mode 1.
    /// </summary>
    private static System.Action s_readyFailedConfirm;
    private static System.Action s_udpLoginFailedConfirm;
    /// <summary>
    /// Touch is re-enabled even when the dialog is suppressed because one was already shown.
    /// </summary>
    private void OnReadyFailed()
    {
        UICamera.ForceEnableTouch();

        if (this.m_isShowedReadyFailed)
        {
            return;
        }
        this.m_isShowedReadyFailed = true;

        string message = string.Empty;
        string keyForText = "PvpBattleReadyFailed";
        string keyForButton = string.Empty;

        if (s_readyFailedConfirm == null)
        {
            s_readyFailedConfirm = () =>
            {
                PVPLoadIndicator.Close();
                LevelCreation.SetReturnMode_FromPVP(1);
                SceneSwitch.StartLoading("CreationMap");
            };
        }

        MessageValidationDlg.CreateYesValidation(message, keyForText, keyForButton, s_readyFailedConfirm);
    }

    /// <summary>
    /// Handles only the first UDP login result; success needs no further action, and failure shows
    /// the exit dialog unless another failure already did.
    /// </summary>
    private void OnUdpServerLoginResult(bool isSucceed)
    {
        Messenger.RemoveListener<bool>("MSG_NETWORK_UDP_LOGIN_RESULT", OnUdpServerLoginResult);
        if (isSucceed == false)
        {   
            if (this.m_isShowedReadyFailed)
            {
                return;
            }
            this.m_isShowedReadyFailed = true;

            string message = string.Empty;
            string keyForText = "网络错误，点击退出";
            string keyForButton = string.Empty;

            if (s_udpLoginFailedConfirm == null)
            {
                s_udpLoginFailedConfirm = () =>
                {
                    PVPLoadIndicator.Close();
                    LevelCreation.SetReturnMode_FromPVP(1);
                    SceneSwitch.StartLoading("CreationMap");
                };
            }

            MessageValidationDlg.CreateYesValidation(message, keyForText, keyForButton, s_udpLoginFailedConfirm);
        }
    }

    private Dictionary<TowerInfoMono.E_towerRow, Squad> m_playerTower;
    private Dictionary<TowerInfoMono.E_towerRow, Squad> m_enemyTower;
    /// <summary>
    /// The controlled faction id selects the player map and any other id the enemy map; a row
    /// without a stored tower returns null.
    /// </summary>
    public Squad GetTowerSquad(int factionsId, TowerInfoMono.E_towerRow row)
    {
        var towers = BattleDataCenter.Instance.CtrledPlayerFactionId == factionsId ? this.m_playerTower : this.m_enemyTower;
        Squad squad;
        if (towers.TryGetValue(row, out squad))
        {
            return squad;
        }
        return null;
    }

    /// <summary>
    /// Row One is checked before row Two, and a squad counts as alive while Count &gt; 0; e.g. an
    /// empty front squad and a row Two squad with Count 1 returns the row Two squad. Other rows are
    /// never checked.
    /// </summary>
    public Squad GetAliveTower(int factionsId)
    {
        Squad squad = this.GetTowerSquad(factionsId, TowerInfoMono.E_towerRow.One);
        if (squad != null && squad.Count > 0)
        {
            return squad;
        }


        squad = this.GetTowerSquad(factionsId, TowerInfoMono.E_towerRow.Two);
        if (squad != null && squad.Count > 0)
        {
            return squad;
        }

        return null;
    }

    /// <summary>
    /// Valid once OnBattleStart has set the positions: the controlled faction gets its own start
    /// point and every other id gets the opponent's.
    /// </summary>
    public Vector3 GetSpawnPoint(int factionsId)
    {
        return BattleDataCenter.Instance.CtrledPlayerFactionId == factionsId ? this.leftPos: this.rightPos;
    }

    public List<CSBattleCard> battlecards;

    /// <summary>
    /// Shared by OnReadyFailed, LoopCheckReadyTimeout and OnUdpServerLoginResult so that only the
    /// first failure shows a dialog.
    /// </summary>
    private bool m_isShowedReadyFailed = false;
}
