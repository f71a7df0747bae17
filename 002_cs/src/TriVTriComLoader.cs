/*
 * Sets up and runs a two-legion tower battle scene. Awake registers message listeners and seeds
 * the skill card list. Start then runs a coroutine that waits for the shared scene objects, turns
 * on the UI and energy systems, adjusts the texture sides, spawns ten towers and starts the game
 * logic in one of three ways. Each tower's unit index is stored in dictionaries when it spawns,
 * and unit-killed messages clear its life flag. IsMainTowerDestroied and GetBattleResult read
 * those flags. Side lookups depend on LeftLegion and RightLegion, which InitPlayersInfo fills at
 * the start of Initialize.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cs;
using Framework;
using Network;
using LockStep;
using System;

public class TriVTriComLoader : MonoBehaviour
{
    /// <summary>
    /// Each name is used twice: to find the placeholder object in the scene and as the squad name
    /// registered with EnvironmentController.
    /// </summary>
    public const string LEFT_MAIN_TOWER = "Left_Tower_Main";
    public const string RIGHT_MAIN_TOWER = "Right_Tower_Main";

    /// <summary>
    /// SpawnCannons finds each of these objects with GameObject.Find, so a name missing from the
    /// scene ends in a NullReferenceException.
    /// </summary>
    public readonly string[] LEFT_TOWERS = new string[]
    {
        "Left_Tower_1",
        "Left_Tower_2",
        "Left_Tower_3",
        "Left_Tower_4",
    };

    public readonly string[] RIGHT_TOWERS = new string[]
    {
        "Right_Tower_1",
        "Right_Tower_2",
        "Right_Tower_3",
        "Right_Tower_4",
    };

    /// <summary>
    /// The result is always judged from the controlled player's side, never from a fixed left or
    /// right.
    /// </summary>
    public enum BattleResult
    {
        Win,
        Lose,
        Draw,
    }

    /// <summary>
    /// Gives each tower a lane and a role, keyed by unit index in m_towerPosDic; GetTowerPos
    /// returns None for any unit that is not a spawned tower.
    /// </summary>
    public enum TowerPos
    {
        None,

        LeftDown,
        LeftUp,
        LeftEnd,

        RightDown,
        RightUp,
        RightEnd,
    }

    /// <summary>
    /// These AI faction ids are added to the legions and also own the towers, so each side's towers
    /// belong to that legion's AI member.
    /// </summary>
    public const int LEFT_AI_FACTION_ID = 101;
    public const int RIGHT_AI_FACTION_ID = 102;

    /// <summary>
    /// Players is copied with AddRange, so later changes to the list passed in do not reach this
    /// object.
    /// </summary>
    public class LegionInfo
    {
        public int AIFactionId;

        public int LegionId
        {
            get;
            private set;
        }

        public PlayerSide Side 
        {
            get;
            private set;
        }

        public List<int> Players
        {
            get;
            private set;
        }

        public LegionInfo(PlayerSide side, int legionId, List<int> players, int aiFactionId)
        {
            Side = side;
            Players = new List<int>();
            Players.AddRange(players);
            AIFactionId = aiFactionId;
            LegionId = legionId;
        }
    }

    /// <summary>
    /// Awake sets this and OnDestroy clears it, so it is null outside the component's lifetime.
    /// </summary>
    public static TriVTriComLoader Instance;

    public LegionInfo LeftLegion
    {
        get;
        private set;
    }

    public LegionInfo RightLegion
    {
        get;
        private set;
    }

    /// <summary>
    /// Each of these dictionaries is keyed by the tower squad's FirstUnit.Index, as recorded in
    /// SpawnCannons.
    /// </summary>
    private Dictionary<int, TowerPos> m_towerPosDic = new Dictionary<int, TowerPos>();
    /// <summary>
    /// A value is true while the tower stands, and the kill handler sets it to false; after
    /// SpawnCannons each side holds five entries, four lane towers plus the main tower.
    /// </summary>
    private Dictionary<int, bool> m_leftTowersLifeDic = new Dictionary<int, bool>();
    private Dictionary<int, bool> m_rightTowersLifeDic = new Dictionary<int, bool>();

    /// <summary>
    /// These stay 0 until SpawnCannons runs, so the main-tower checks must only be called after
    /// spawning.
    /// </summary>
    int m_leftMainTowerIndex = 0;
    int m_rightMainTowerIndex = 0;

    public CameraFade.AnimationType TransitionType;
    public bool OffLineDebugMode = false;
    public int[] availableSkills;

    /// <summary>
    /// Initialize raises this to 20, 40, 60, 90 and, in player-versus-player normal mode only, to
    /// 100.
    /// </summary>
    public static int LoadProgress = 0;
    public GameObject opponentAI;
    [HideInInspector]
    public AIValidater AIValidator;

    private Vector3 m_startPos;

    private void Awake()
    {
        Instance = this;

        // WaitForSeconds uses scaled time, so a leftover timeScale of 0 would stall every wait in
        // Initialize.
        Time.timeScale = 1;

        ScriptBehavior.ClearCache();
        Utility.LoadLevelAdditive("TriVTriGameCommon");

        Messenger.AddListener("MSG_COREPLAY_LOGIC_START", OnBattleStart);
        Messenger.AddListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", OnMSG_BATTLE_UNIT_KILLED);

        BattleDataCenter.Instance.BattleLevel = 601;
        BattleDataCenter.Instance.pvpSelectedMercernaries.Clear();
        // Each entry in availableSkills becomes a level 1 skill card; Initialize later adds one
        // more card in front of them.
        for (int i = 0; i < availableSkills.Length; i++)
        {
            CSBattleCard skill = new CSBattleCard();
            skill.CardType = BattleCardType.CARD_SKILL;
            skill.Id = availableSkills[i];
            skill.Level = 1;

            BattleDataCenter.Instance.pvpSelectedMercernaries.Add(skill);
        }

        // InitPlayersInfo puts this faction id in the left legion.
        BattleDataCenter.Instance.CtrledPlayerFactionId = DataCenter.Instance.player.playerID;
    }

    private void Start()
    {        
        StartCoroutine(Initialize());
    }

    private void OnDestroy()
    {
        Instance = null;

        Messenger.RemoveListener("MSG_COREPLAY_LOGIC_START", OnBattleStart);
        Messenger.RemoveListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);
        Messenger.RemoveListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", OnMSG_BATTLE_UNIT_KILLED);
    }

    /// <summary>
    /// The steps run in order across frames; each later step needs the objects that the earlier
    /// waits made available.
    /// </summary>
    IEnumerator Initialize()
    {
        BattleDataCenter.Instance.ClearBattleCache();

        // The legions must exist before GetCtrledPlayerSide is called further down, or the call
        // throws.
        InitPlayersInfo();
        // Checks every 0.1 s until the additively loaded common level has created StartCommon and
        // its CommonObject.
        while(StartCommon.Instance == null || StartCommon.Instance.CommonObject == null)
        {
            yield return new WaitForSeconds(0.1f);
        }

        StartCommon.Instance.CommonObject.SetActive(true);

        yield return new WaitForSeconds(0.1f);
        StartCommon.Instance.Camera.GetComponent<UI>().enabled = true;
        CorePlayManager.LaunchCoreplayMgr();

        LoadProgress = 20;

        UI.Instance.Initialize();
        // All three objects must exist; a failed Find throws a NullReferenceException.
        GameObject.Find("PVPEnegrySystem").transform.Find("reserveManager").gameObject.SetActive(true);
        GameObject.Find("PVPEnegrySystem").transform.Find("summonManager").gameObject.SetActive(true);
        GameObject.Find("PVPEnegrySystem").transform.Find("enegryBoard").gameObject.SetActive(true);

        LoadProgress = 40;

        // The AI opponent is only turned on outside player-versus-player, so AIValidator stays
        // null in that mode.
        if (BattleDataCenter.Instance.PVPMode != BattleDataCenter.EnumPVPMode.PlayerVPlayer)
        {
            opponentAI.SetActive(true);
            AIValidator = opponentAI.GetComponent<AIValidater>();
        }

        LoadProgress = 60;

        // Load textures
        StartCommon.Instance.TexturesModifier.gameObject.SetActive(true);
        // For a right-side player the left materials are flagged Enemy and the right ones are not;
        // for a left-side player the flags stay as configured.
        if (GetCtrledPlayerSide() == PlayerSide.Right)
        {
            var modi = StartCommon.Instance.TexturesModifier.gameObject.GetComponent<TexturesModifier>();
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

        while(TexturesModifier.IsDone == false)
        {
            yield return new WaitForSeconds(0.1f);
        }

        LoadProgress = 90;

        // Add skill at the beginning

        CSBattleCard fireAsh = new CSBattleCard();
        fireAsh.CardType = BattleCardType.CARD_SKILL;
        fireAsh.Id = 712;
        fireAsh.Level = 1;

        BattleDataCenter.Instance.pvpSelectedMercernaries.Insert(0, fireAsh);

        InitiativeSkillManage.Instance.Initialize(BattleDataCenter.Instance.pvpSelectedMercernaries, null);
        PvpSummonManager.Instance.Initialize(BattleDataCenter.Instance.pvpSelectedMercernaries);
        TriVTriGamePlay.Instance.Initialize();
        SpawnCannons();

        yield return new WaitForEndOfFrame();

        // Before get ready. clear some memory
        Util.ClearMemory();

        yield return new WaitForSeconds(1.0f);

        ScriptBehavior script = GetComponent<ScriptBehavior>();
        if(script != null)
        {
            script.Execute(null);
        }

        // There are three paths: normal player-versus-player starts the logic with false and waits
        // for lockstep, other normal modes start it with true, and any other work mode runs in
        // Replay.
        if(BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
        {
            if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.PlayerVPlayer)
            {
                CorePlayManager.Instance.StartLogicUpdate(false, CoreplayWorkMode.Normal);

                // Checks every 0.1 s: Working goes on, Idle counts as failure, and any other state
                // keeps waiting with no limit.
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

                LoadProgress = 100;
                Logger.Log("3V3 Ready", LogLevel.DEBUG);

                BussicnessServer server = GameKernel.Get<BussicnessServer>();
                // Sends ready request 20605, then listens for the first lockstep frame and starts
                // the server-state queries that LoopCheckReadyTimeout reads every frame.
                server.SendMsg(20605u, new CSReadyPVPReq(), OnPVPReady);

                Messenger.AddListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);
                LockStepManager.Instance.StartQueryPvpServerState();

                StartCoroutine(LoopCheckReadyTimeout());
            }
            else
            {
                CorePlayManager.Instance.StartLogicUpdate(true, CoreplayWorkMode.Normal);
            }
        }
        else
        {
            CorePlayManager.Instance.StartLogicUpdate(false, CoreplayWorkMode.Replay);

        }
    }

    /// <summary>
    /// Builds two legions, each with one player-type entry and one AI entry; this must run before
    /// any side lookup.
    /// </summary>
    void InitPlayersInfo()
    {
        BattleDataCenter.Instance.ClearLegionInfo();
        int leftLegionId = BattleDataCenter.Instance.AddOneNewLegion();
        BattleDataCenter.Instance.AddBattleFieldPlayer(leftLegionId, BattleDataCenter.Instance.CtrledPlayerFactionId, DataCenter.Instance.player.playerName, ColorTool.GetColorFromIndex(0), BattleDataCenter.EnumFactionsType.Player);

        int rightLegionId = BattleDataCenter.Instance.AddOneNewLegion();
        // The right player's id is the local id minus one, so local id 5000 gives 4999; its name
        // comes from the text key PvpAIName.
        BattleDataCenter.Instance.AddBattleFieldPlayer(rightLegionId, DataCenter.Instance.player.playerID - 1, GameTools.GetText("PvpAIName"), ColorTool.GetColorFromIndex(4), BattleDataCenter.EnumFactionsType.Player);

        // This expects at least two legion ids, with the left legion first, as created above.
        List<int> allLegionIds = BattleDataCenter.Instance.GetAllLegionIds();
        int legionLeftId = allLegionIds[0];
        int legionRightId = allLegionIds[1];

        BattleDataCenter.Instance.AddBattleFieldPlayer(legionLeftId, new BattleDataCenter.BattleFieldPlayer
        {
            FactionId = LEFT_AI_FACTION_ID,
            Color = BattleDataCenter.Instance.GetLegionColor(legionLeftId),
            LegionId = legionLeftId,
            Name = "LEFT_AI",
            FactionsType = BattleDataCenter.EnumFactionsType.AI
        });
        BattleDataCenter.Instance.AddBattleFieldPlayer(legionRightId, new BattleDataCenter.BattleFieldPlayer
        {
            FactionId = RIGHT_AI_FACTION_ID,
            Color = BattleDataCenter.Instance.GetLegionColor(legionRightId),
            LegionId = legionRightId,
            Name = "RIGHT_AI",
            FactionsType = BattleDataCenter.EnumFactionsType.AI
        });

        // The lists are read after the AI entries are added, so GetPlayerSide can place faction
        // 101 on the left and 102 on the right.
        List<int> leftPlayers = BattleDataCenter.Instance.GetPlayerIds(legionLeftId);
        List<int> rightPlayers = BattleDataCenter.Instance.GetPlayerIds(legionRightId);

        LeftLegion = new LegionInfo(PlayerSide.Left, legionLeftId, leftPlayers, LEFT_AI_FACTION_ID);
        RightLegion = new LegionInfo(PlayerSide.Right, legionRightId, rightPlayers, RIGHT_AI_FACTION_ID);
    }

    /// <summary>
    /// Runs once: it sets FightPrepare, unsubscribes itself and stops the server-state queries.
    /// </summary>
    private void OnLogicFirstFrameReceived()
    {
        ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightPrepare;
        Messenger.RemoveListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);
        LockStepManager.Instance.StopQueryPvpServerState();

        Logger.Log("PVP All Ready", LogLevel.DEBUG);
    }

    private void OnBattleStart()
    {
        Vector3 left = Vector3.zero;
        Vector3 right = Vector3.zero;
        // A right-side player gets RightStart in left, so StartBattle always receives the
        // controlled player's own start point.
        if (GetCtrledPlayerSide() == PlayerSide.Left)
        {
            left = GameObject.Find("LeftStart").transform.position;
            right = GameObject.Find("RightStart").transform.position;
        }
        else
        {
            right = GameObject.Find("LeftStart").transform.position;
            left = GameObject.Find("RightStart").transform.position;
        }

        StartBattle(left);

        UI.Instance.StartToBattle();
        PvpEnergyDataManager.Instance.Initialization();
    }

    /// <summary>
    /// int.Parse throws a FormatException if the CameraSize config value is not an integer.
    /// </summary>
    public void StartBattle(Vector3 start)
    {
        m_startPos = start;
        // PVPConfig
        string value = ResBinData.Instance.GetPVPDictionary("CameraSize");
        int cameraSize = int.Parse(value);
        Camera.main.orthographicSize = cameraSize;

        Messenger.Broadcast("MSG_LEVELTIME_START_TICK");
        ClassicGameplay.Instance.State = ClassicGameplay.GameState.Playing;
        Messenger.Broadcast("MSG_SCENE_CHANGE_COMPLETE", SceneEnum.BattleScene);

        // The champion unit comes from corps config 712 at level 1 and is summoned at the start
        // point passed in.
        int champ = ResBinData.Instance.GetCorpsConfig(712, 1).unitId;
        CorePlayManager.Instance.SummonInitialSoldier(start, champ, 9, true, false);
    }

    /// <summary>
    /// A success code only logs and a client timeout is left to the server-state polling; every
    /// other code counts as a ready failure.
    /// </summary>
    private void OnPVPReady(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            Logger.Log("OnPvP Ready succeed", LogLevel.DEBUG);
        }
        else if (result == EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
        {
            // Wait for server notify
        }
        else
        {
            OnReadyFailed();
            Logger.LogError("OnPVPReady failed! StatusCode: " + result);
        }
    }

    /// <summary>
    /// Each tower is created at its placeholder's x and z with y set to 0 and type 1504, then
    /// registered by name; Dictionary.Add throws if a unit index repeats.
    /// </summary>
    void SpawnCannons()
    {
        Vector3 pos;
        for (int i = 0; i < LEFT_TOWERS.Length; i++)
        {
            string cannonName = LEFT_TOWERS[i];
            pos = GameObject.Find(cannonName).transform.position;

            var cannon = TowerAoe.Create(LEFT_AI_FACTION_ID, new Vector3(pos.x, 0, pos.z), 1504, cannonName);
            EnvironmentController.Instance.AddSquadToList(cannonName, cannon);
            m_leftTowersLifeDic.Add(cannon.FirstUnit.Index, true);
            // On the left, towers 1 and 3 are Up and towers 2 and 4 are Down; on the right, towers
            // 1 and 2 are Up, so the pairing differs between the sides.
            if (cannonName == "Left_Tower_1" || cannonName == "Left_Tower_3")
            {
                m_towerPosDic.Add(cannon.FirstUnit.Index, TowerPos.LeftUp);
            }
            else
            {
                m_towerPosDic.Add(cannon.FirstUnit.Index, TowerPos.LeftDown);
            }
        }

        pos = GameObject.Find(LEFT_MAIN_TOWER).transform.position;
        Squad leftMainTower = TowerAoe.Create(LEFT_AI_FACTION_ID, new Vector3(pos.x, 0, pos.z), 1504, LEFT_MAIN_TOWER);
        EnvironmentController.Instance.AddSquadToList(LEFT_MAIN_TOWER, leftMainTower);
        m_leftMainTowerIndex = leftMainTower.FirstUnit.Index;
        m_leftTowersLifeDic.Add(m_leftMainTowerIndex, true);
        m_towerPosDic.Add(m_leftMainTowerIndex, TowerPos.LeftEnd);

        for (int i = 0; i < RIGHT_TOWERS.Length; i++)
        {
            string cannonName = RIGHT_TOWERS[i];
            pos = GameObject.Find(cannonName).transform.position;

            var cannon = TowerAoe.Create(RIGHT_AI_FACTION_ID, new Vector3(pos.x, 0, pos.z), 1504, cannonName);
            EnvironmentController.Instance.AddSquadToList(cannonName, cannon);
            m_rightTowersLifeDic.Add(cannon.FirstUnit.Index, true);

            if (cannonName == "Right_Tower_1" || cannonName == "Right_Tower_2")
            {
                m_towerPosDic.Add(cannon.FirstUnit.Index, TowerPos.RightUp);
            }
            else
            {
                m_towerPosDic.Add(cannon.FirstUnit.Index, TowerPos.RightDown);
            }
        }

        pos = GameObject.Find(RIGHT_MAIN_TOWER).transform.position;
        Squad rightMainTower = TowerAoe.Create(RIGHT_AI_FACTION_ID, new Vector3(pos.x, 0, pos.z), 1504, RIGHT_MAIN_TOWER);
        EnvironmentController.Instance.AddSquadToList(RIGHT_MAIN_TOWER, rightMainTower);
        m_rightMainTowerIndex = rightMainTower.FirstUnit.Index;
        m_rightTowersLifeDic.Add(m_rightMainTowerIndex, true);
        m_towerPosDic.Add(m_rightMainTowerIndex, TowerPos.RightEnd);
    }

    /// <summary>
    /// Checks every frame: NONE shows a timeout dialog whose confirm returns to CreationMap, FIGHT
    /// just ends the loop, and any other state keeps polling.
    /// </summary>
    IEnumerator LoopCheckReadyTimeout()
    {
        while (true)
        {
            var state = LockStepManager.Instance.GetPvPServerState();
            if (state == cs.EnmPVPStatus.ENM_PVP_STATUS_NONE)
            {
                MessageValidationDlg.CreateYesValidation(string.Empty, "PvpReadyTimeOutTip", string.Empty, () =>
                {
                    LevelCreation.SetReturnMode_FromPVP(0);
                    SceneSwitch.StartLoading("CreationMap");
                });
                yield break;
            }
            else if (state == cs.EnmPVPStatus.ENM_PVP_STATUS_FIGHT)
            {
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// The dialog's confirm action leaves the battle for the CreationMap scene in PVP return mode
    /// 0.
    /// </summary>
    void OnReadyFailed()
    {
        MessageValidationDlg.CreateYesValidation(string.Empty, "PvpBattleReadyFailed", string.Empty,
            () =>
            {
                LevelCreation.SetReturnMode_FromPVP(0);
                SceneSwitch.StartLoading("CreationMap");
            }, null, null);
    }

    public PlayerSide GetCtrledPlayerSide()
    {
        return GetPlayerSide(BattleDataCenter.Instance.CtrledPlayerFactionId);
    }

    /// <summary>
    /// The left legion is checked first; a faction in neither legion throws an Exception.
    /// </summary>
    public PlayerSide GetPlayerSide(int factionId)
    {
        if (LeftLegion.Players.Contains(factionId))
        {
            return PlayerSide.Left;
        }
        else if (RightLegion.Players.Contains(factionId))
        {
            return PlayerSide.Right;
        }
        else
        {
            throw new Exception("Can't find player" + factionId);
        }
    }

    /// <summary>
    /// An index that is not a tower is ignored, and killing the same tower again leaves its flag
    /// false.
    /// </summary>
    void OnMSG_BATTLE_UNIT_KILLED(UnitKilledMsg msg)
    {
        int index = msg.UnitIndex;
        if (m_rightTowersLifeDic.ContainsKey(index))
        {
            m_rightTowersLifeDic[index] = false;
        }

        if (m_leftTowersLifeDic.ContainsKey(index))
        {
            m_leftTowersLifeDic[index] = false;
        }
    }

    /// <summary>
    /// Both dictionary lookups need SpawnCannons to have run, or the main indices are still 0.
    /// </summary>
    public bool IsMainTowerDestroied()
    {
        return m_rightTowersLifeDic[m_rightMainTowerIndex] == false || 
            m_leftTowersLifeDic[m_leftMainTowerIndex] == false;
    }

    public BattleResult GetBattleResult()
    {
        PlayerSide sideWin;
        PlayerSide ctrledSide = GetCtrledPlayerSide();
   
        if (IsMainTowerDestroied() == true)
        {
            // If both main towers are down, the right one is checked first, so the Left side wins.
            if (m_rightTowersLifeDic[m_rightMainTowerIndex] == false)
            {
                sideWin = PlayerSide.Left;
            }
            else
            {
                sideWin = PlayerSide.Right;
            }

            if (ctrledSide == sideWin)
            {
                return BattleResult.Win;
            }
            else
            {
                return BattleResult.Lose;
            }
        }
     
        // Fallen towers are counted on each side, main towers included, and the side with more
        // losses loses; for example, left 2 and right 1 make Right the winner, which is Lose for a
        // left-side player.
        int rightTowerDamage = 0;
        int leftTowerDamage = 0;

        var enumerator = m_leftTowersLifeDic.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current == false)
            {
                leftTowerDamage++;
            }
        }

        enumerator = m_rightTowersLifeDic.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current == false)
            {
                rightTowerDamage++;
            }
        }

        if (leftTowerDamage == rightTowerDamage)
        {
            return BattleResult.Draw;
        }
        else if (leftTowerDamage > rightTowerDamage)
        {
            sideWin = PlayerSide.Right;
        }
        else
        {
            sideWin = PlayerSide.Left;
        }

        if (ctrledSide == sideWin)
        {
            return BattleResult.Win;
        }
        else
        {
            return BattleResult.Lose;
        }       
    }

    /// <summary>
    /// Any unit that is not a spawned tower returns None, which lets callers pass any unit index.
    /// </summary>
    public TowerPos GetTowerPos(int unitIndex)
    {
        if(m_towerPosDic.ContainsKey(unitIndex) == false)
        {
            return TowerPos.None;
        }
        else
        {
            return m_towerPosDic[unitIndex];
        }
    }
}
