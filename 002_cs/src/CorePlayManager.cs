/*
 * Runs a fixed-step lockstep battle simulation inside Unity and drives its rendering. Each Unity
 * frame, Update adds the scaled frame time to a timer, and LogicUpdate turns that time into whole
 * logic steps. Every SERVER_FPS_TO_CLIENT_FPS steps a key frame must first be fetched, from
 * LockStepManager in normal mode or ReplayManager in replay mode; its serialized commands go
 * through DealInput into ApplyCommand, which dispatches to the summon, move, skill and click
 * handlers below. Each step updates the logic subsystems in a fixed order and records state hashes
 * so runs can be compared. LaunchCoreplayMgr creates the manager, and StartLogicUpdate must then
 * be called, because logic starts paused.
 */
using System.Collections.Generic;
using System.Text;
using cs;
using dataconfig;
using LockStep;
using UnityEngine;
using Assets.Code.Gameplay.AI;
using Object = UnityEngine.Object;
using Random = System.Random;

/// <summary>
/// Single scene-wide manager. s_instance is assigned in Initialize, so Instance stays null until
/// LaunchCoreplayMgr has run.
/// </summary>
public class CorePlayManager : MonoBehaviour
{
    /// <summary>
    /// Idel is the state until StartLogicUpdate runs, and UpdateRunningState ignores it. Normal
    /// runs at time scale 1. Chasing runs at time scale 10 while the client lags behind the frames
    /// the server has made available.
    /// </summary>
    enum RunningState
    {
        Idel,
        Normal,
        Chasing
    }

    /// <summary>
    /// The start and end thresholds differ so the state does not flip every frame. With
    /// MaxAvailableFrameIndex 50, chasing starts once the current step is 40 or lower (40+10 &lt;=
    /// 50) and ends once it reaches 49 (49+1 &gt;= 50).
    /// </summary>
    const int CHASING_START_FRAME_DIFF_THRESHOLD = 10;
    const int CHASING_END_FRAME_DIFF_THRESHOLD = 1;

    /// <summary>
    /// Set by Initialize. The static accessors below read through it.
    /// </summary>
    static CorePlayManager s_instance;
    public static CorePlayManager Instance { get { return s_instance; } }
    /// <summary>
    /// Returns null when no manager exists yet, so callers that run before LaunchCoreplayMgr get
    /// null instead of an exception.
    /// </summary>
    public static LSCoroutine CoroutineMgr { get { if (s_instance != null) { return s_instance.m_lsCoroutine; } return null; } }

    //energy of soldiers dictionary
    Dictionary<int, float> m_energyDic = new Dictionary<int, float>();
    /// <summary>
    /// Filled together with m_energyDic by InitSoldierBinData, keyed by corps type.
    /// GetPlayerSoldiersTotalEnergy divides the cost in one by the count in the other to get a
    /// per-unit energy value.
    /// </summary>
    Dictionary<int, float> m_summonNumDic = new Dictionary<int, float>();

    //logic update
    float m_logicUpdateTimer = 0;
    /// <summary>
    /// Index of the next logic step to simulate. m_logicUpdateTimer holds real time not yet turned
    /// into steps, and each finished step advances this index by one.
    /// </summary>
    int m_curFrameIndex = 0;
    /// <summary>
    /// Step index at which the next key frame must be consumed before simulating. It advances by
    /// SERVER_FPS_TO_CLIENT_FPS after each handled key frame, so stepping halts here until that
    /// frame is available.
    /// </summary>
    int m_nextKeyFrameIndex = 0;

    //logic componnets
    BuffDebuffManager m_bfMgr;
    BattleRenderManager m_unitRenderMgr;
    ShootManager m_shootMgr;
    ActionsManager m_actionsMgr;
    LSCoroutine m_lsCoroutine;
    LSCommandHelper m_cmdHelper;
    /// <summary>
    /// Starts true and is reset by StopLogicUpdate. While it is set, LogicUpdate returns false
    /// without simulating.
    /// </summary>
    bool m_isLogicPause = true;

    //running state
    RunningState m_runningState = RunningState.Idel;

    /// <summary>
    /// Last movement line per faction. Summons reuse it to send a moving squad, with its new units,
    /// back along the same path.
    /// </summary>
    Dictionary<int, LineNormal> m_playerLastLineDic = new Dictionary<int, LineNormal>();
    /// <summary>
    /// State hashes sampled every 100 steps, keyed by the step index (0, 100, 200, ...).
    /// </summary>
    Dictionary<int, int> m_hashDic = new Dictionary<int, int>();
    public int NextKeyFrameIndex { get { return m_nextKeyFrameIndex; } }

    /// <summary>
    /// UI camera used to turn a replayed world click into a ray against UI colliders.
    /// </summary>
    UnityEngine.Camera m_cameraUI;
    public BattleRenderManager UnitRenderMgr{get { return m_unitRenderMgr; }}
    public ActionsManager ActionsMgr {get { return m_actionsMgr; }}
    public ShootManager ShootMgr{get { return m_shootMgr; }}
    public BuffDebuffManager BuffDebuffMgr { get { return m_bfMgr; } }
    public LSCommandHelper CmdHelper {get { return m_cmdHelper; }}

    /// <summary>
    /// The team whose squads set off scene triggers: the player's.
    /// </summary>
    public const UnitTeamType ReactiveTeamType = UnitTeamType.Player;
    /// <summary>
    /// Sum of the fixed step lengths simulated so far. It is independent of real time and time
    /// scale.
    /// </summary>
    public float LogicTime { get; private set; }
    
    /// <summary>
    /// Shared, reused command payload objects. Each handler clears one and deserializes into it, so
    /// its contents are only valid until the next command of the same type is processed.
    /// </summary>
    private static LSCommandMoveLastFormation m_cmd_moveLastFormation = new LSCommandMoveLastFormation();
    private static LSCommandMoveSquadByPosition m_cmd_moveSquadByPosition = new LSCommandMoveSquadByPosition();
    private static LSCommandMoveSquadByLine m_cmd_moveSquadByLine = new LSCommandMoveSquadByLine();
    private static LSCommandSummonUnits m_cmd_summonUnits = new LSCommandSummonUnits();
    private static LSCommandSummonInitUnits m_cmd_summonInitUnits = new LSCommandSummonInitUnits();
    private static LSCommandClickClickableObj m_cmd_clickCliableObj = new LSCommandClickClickableObj();
    private static LSCommandReleaseSkill m_cmd_releaseSkill = new LSCommandReleaseSkill();
    private static LSCommandClickSoldierBubble m_cmd_clickSolierBubble = new LSCommandClickSoldierBubble();
    private static LSCommandUpgradePopulationLimit m_cmd_upgradePopulationLimit = new LSCommandUpgradePopulationLimit();
    /// <summary>
    /// Envelope reused for every command in a key frame. It is cleared before each deserialize so
    /// no fields carry over from the previous command.
    /// </summary>
    private static LSCommand m_final_cmd = new LSCommand();

    /// <summary>
    /// Entry point. It builds a new GameObject with this component and initializes it at once
    /// instead of waiting for Unity callbacks.
    /// </summary>
    public static void LaunchCoreplayMgr()
    {
        GameObject managerObject = new GameObject();
        managerObject.name = "CorePlayManager";
        CorePlayManager coreplayMgr = managerObject.AddComponent<CorePlayManager>();
        coreplayMgr.Initialize();
    }

    /// <summary>
    /// Resets step counters and the logic clock, then builds the rendering parts, the logic parts
    /// and the config tables, in that order. The manager is left paused and Idel until
    /// StartLogicUpdate.
    /// </summary>
    private void Initialize()
    {
        s_instance = this;
        m_isLogicPause = true;
        m_logicUpdateTimer = 0;
        m_curFrameIndex = 0;
        m_nextKeyFrameIndex = 0;
        LogicTime = 0;
        // Requires a scene object named CameraUI with a Camera component. If the object is
        // missing, Find returns null and the GetComponent call throws.
        m_cameraUI = GameObject.Find("CameraUI").GetComponent<UnityEngine.Camera>();
        InitRenderingComponnets();
        InitLogicComponents();

        InitSoldierBinData();
        //Initlize Running State
        m_runningState = RunningState.Idel;
    }

    /// <summary>
    /// Instantiates the power-ups and sprites prefabs from Resources and creates the render manager
    /// that LateUpdate and RenderingUpdate use.
    /// </summary>
    private void InitRenderingComponnets()
    {
        Object.Instantiate(Resources.Load("CorePlay/Rendering/PowerUpsManager"));
        m_unitRenderMgr = new BattleRenderManager();

        Object.Instantiate(Resources.Load("CorePlay/Rendering/SpritesManager"));
    }

    private void InitLogicComponents()
    {
        // A fixed seed and reset unit and squad index counters make every run start from the same
        // random sequence and numbering, which the state hashes rely on to match.
        LSRandom.SetSeed(123456);
        Unit.ResetIndexCounter();
        Squad.ResetIndexCounter();
        // These prefabs are only instantiated here. Later code reaches them through
        // SoldiersManager.Instance and MercenariesManager.Instance.
        Object.Instantiate(Resources.Load("CorePlay/Logic/SoldiersManager"));
        Object.Instantiate(Resources.Load("CorePlay/Logic/MercenariesManager"));
        m_shootMgr = new ShootManager();
        m_shootMgr.Initialize();
        m_bfMgr = new BuffDebuffManager();
        m_actionsMgr = new ActionsManager();

        PrisonnerSoldier.Reset();
        m_lsCoroutine = new LSCoroutine();
        m_cmdHelper = new LSCommandHelper();
    }

    /// <summary>
    /// Loads summon cost and count per corps type from the binary config. It does nothing when the
    /// table is already filled, so repeated calls are no-ops. If two config rows share a corpType,
    /// only the first is kept.
    /// </summary>
    public void InitSoldierBinData()
    {
        if (m_energyDic.Count == 0)
        {
            dataconfig.corpsConfigArray corpsConfigData = ResBinData.Instance.GetCorpsConfigArray();
            for (int i=0; i< corpsConfigData.items.Count; i++)
            {
                dataconfig.corpsConfig cfg = corpsConfigData.items[i];
                if (!m_energyDic.ContainsKey(cfg.corpType))
                {
                    m_energyDic.Add(cfg.corpType, cfg.summonCost);
                    m_summonNumDic.Add(cfg.corpType, cfg.summonCount);
                }
            }
        }
    }

    /// <summary>
    /// Only Normal work mode starts LockStepManager. Other modes, such as Replay, get their key
    /// frames elsewhere in HandleKeyFrame. Moving to Normal running state also turns on the chase
    /// check in UpdateRunningState.
    /// </summary>
    public void StartLogicUpdate(bool simulateServer, CoreplayWorkMode workMode = CoreplayWorkMode.Normal)
    {
        if (workMode == CoreplayWorkMode.Normal)
        {
            LockStepManager.Instance.Start(simulateServer);
        }
        
        m_runningState = RunningState.Normal;
        m_isLogicPause = false;
    }

    /// <summary>
    /// Stops the lockstep source if one exists, pauses logic, and restores time scale 1 in case
    /// chasing had raised it to 10.
    /// </summary>
    public void StopLogicUpdate()
    {
        if (LockStepManager.Instance != null)
        {
            LockStepManager.Instance.Stop();
        }
        
        m_isLogicPause = true;
        Time.timeScale = 1.0f;
    }


    /// <summary>
    /// Per-frame driver. It updates the chase state, clears the per-frame path-finding timers and
    /// counters, advances logic, and then renders.
    /// </summary>
    void Update()
    {
        UpdateRunningState();
        Mercenary.CollisonTime = 0;
        NavMeshPathWrapper.PerTimer = 0;
        NavMeshPathWrapper.FindTime = 0;
        NavMeshPathWrapper.SpawnTimer =0;

        AstarPathWrapper.FindPathTime = 0;
        AstarPathWrapper.FindPointTime = 0;
        AstarPathWrapper.FindPathCount = 0;

        //calulate path find time
        double time1 = PathFinderPerformanceTest.GetTime();
        // Time.deltaTime is scaled by Time.timeScale, so while chasing at scale 10 the timer
        // receives ten times as much time per frame and LogicUpdate runs about ten times as many
        // steps.
        float dt = Time.deltaTime;
        m_logicUpdateTimer += dt;

        bool isLogicUpdated = LogicUpdate();
        // When LogicUpdate reports false (paused, or a key frame not yet arrived), this frame's
        // time is taken back out of the timer, so waiting does not build up a burst of steps for
        // later.
        if (!isLogicUpdated)
        {
            m_logicUpdateTimer -= dt;
        }
        double time2 = PathFinderPerformanceTest.GetTime();
        // Alpha is the fraction of a step still left in the timer. For example, 0.02 s left over a
        // 0.05 s step gives 0.4, which the renderer uses to interpolate between logic states.
        if (isLogicUpdated)
        {
            BattleRenderManager.SetInterpolationAlpha(m_logicUpdateTimer / LockStepManager.CLIENT_DELTA_TIME);
        }
        RenderingUpdate();
    }

    /// <summary>
    /// Forwards Unity's LateUpdate to the render manager so it runs after all Update calls of the
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        m_unitRenderMgr.LateUpdate();
    }

    /// <summary>
    /// Restores normal time scale and stops the lockstep source when the manager object is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        Time.timeScale = 1.0f;
        StopLogicUpdate();
    }

    /// <summary>
    /// Returns:
    /// **true** - key frame exists and is handled.
    /// **false** - key frame does not exist.
    /// </summary>
    private bool HandleKeyFrame(int frameIndex)
    {
        LSFrame frame = null;

        // The work mode chooses the frame source. In any other mode frame stays null, so no steps
        // run.
        if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
        {
            frame = LockStepManager.Instance.GetKeyFrame(frameIndex);
        }
        else if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay)
        {
            frame = ReplayManager.Instance.GetKeyFrame(frameIndex);
            // In replay, asking for a frame past the last recorded one ends the fight and stops
            // logic. The frame fetched above still decides the return value.
            if (frameIndex > ReplayManager.Instance.MaxFrameId)
            {
                Messenger.Broadcast("MSG_FIGHT_END");
                StopLogicUpdate();
            }
        }

        // A null frame means the key frame is not available yet. LogicUpdate then stops before
        // simulating this step and tries again next Unity frame.
        if (frame == null)
        {
            return false;
        }
        DealInput(frame);

        return true;
    }

    /// <summary>
    /// Consumes whole steps from m_logicUpdateTimer. It returns false when paused, or when a needed
    /// key frame is missing, in which case the current step is left unsimulated.
    /// </summary>
    private bool LogicUpdate()
    {
        if (m_isLogicPause)
        {
            return false;
        }
        
        while (m_logicUpdateTimer >= LockStepManager.CLIENT_DELTA_TIME)
        {
            // Key frames fall on every SERVER_FPS_TO_CLIENT_FPS-th step. For example, with a ratio
            // of 3, input is applied at steps 0, 3, 6, and steps 1, 2, 4, 5 simulate without new
            // commands.
            if (m_nextKeyFrameIndex == m_curFrameIndex)
            {
                if (HandleKeyFrame(m_curFrameIndex))
                {
                    m_nextKeyFrameIndex += LockStepManager.SERVER_FPS_TO_CLIENT_FPS;
                }
                else
                {
                    return false;
                }
            }
            
            // Broadcast once, on the very first step, after key frame 0's commands have been
            // applied.
            if (m_curFrameIndex == 0)
            {
                Messenger.Broadcast("MSG_COREPLAY_LOGIC_START");
            }

            if (LSDeterminismTester.NeedLogLogicBehaviour)
            {
                StringBuilder sb = Utility.GetLogBuilder();
                sb.AppendFormat("<LogicUpdate FrameIndex = \"{0}\">", m_curFrameIndex);
                LSDeterminismTester.LogLogicBehaviour(sb.ToString(), 1);
            }
            // Order within a step: advance the logic clock, update all logic subsystems, update
            // render state, then remove one step's time from the timer.
            LogicTime += LockStepManager.CLIENT_DELTA_TIME;
            LogicComsUpdate(LockStepManager.CLIENT_DELTA_TIME);
            LogHash();
            RenderStateUpdate(LockStepManager.CLIENT_DELTA_TIME);
            m_logicUpdateTimer -= LockStepManager.CLIENT_DELTA_TIME;

            // Samples a state hash on every 100th step, step 0 included, into m_hashDic.
            if (m_curFrameIndex%100==0)
            {
                int hash = GetStateHash();
                m_hashDic.Add(m_curFrameIndex,hash);
            }

            if (LSDeterminismTester.NeedLogLogicBehaviour)
            {
                StringBuilder sb = Utility.GetLogBuilder();
                sb.AppendFormat("</LogicUpdate>");
                LSDeterminismTester.LogLogicBehaviour(sb.ToString(), -1);
            }
            LogHash();
            // The index is advanced last, so every log and hash above refers to the step just
            // simulated.
            ++m_curFrameIndex;
        }
        return true;

    }

    /// <summary>
    /// Only does work while determinism logging is enabled. It logs the combined state hash with
    /// the current step index. It is called after most subsystem updates, so a divergence between
    /// runs can be traced to the stage where hashes first differ.
    /// </summary>
    void LogHash()
    {
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            int stateHash = GetStateHash();
            StringBuilder sb = Utility.GetLogBuilder();
            sb.AppendFormat("GameStateHash: {0}", stateHash);
            LSDeterminismTester.LogLogicBehaviour(sb.ToString(), 0);
            LSDeterminismTester.LogGameStateHash(m_curFrameIndex, stateHash);
        }
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so callers see samples added later.
    /// </summary>
    public Dictionary<int,int> HashDic
    {
        get { return m_hashDic; }
    }

    /// <summary>
    /// Updates the logic subsystems in a fixed order: coroutines, soldiers, AI, shooting, buffs,
    /// actions, then message listeners. Every step depends on this order, and changing it changes
    /// the simulated results and therefore the hashes.
    /// </summary>
    private void LogicComsUpdate(float dt)
    {
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("<LockStepCoroutine Logic Update>", 1);
        }
        m_lsCoroutine.LogicUpdate(dt);
        LogHash();
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("</LockStepCoroutine Logic Update>", -1);
        }

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("<SoldiersManager Logic Update>", 1);
        }
        SoldiersManager.Instance.LogicUpdate(dt);
        LogHash();
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("</SoldiersManager Logic Update>", -1);
        }
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("<AIManager Logic Update>", 1);
        }
        AIManager.Instance.LogicUpdate(dt);
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("</AIManager Logic Update>", -1);
        }
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("<ShootManager Logic Update>", 1);
        }
        m_shootMgr.LogicUpdate(dt);
        LogHash();
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("</ShootManager Logic Update>", -1);
        }
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("<Buff-DebuffManager Logic Update>", 1);
        }
        m_bfMgr.LogicUpdate(dt);
        LogHash();
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("</Buff-DebuffManager Logic Update>", -1);
        }
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("<ActionsManager Logic Update>", 1);
        }
        m_actionsMgr.LogicUpdate(dt);
        LogHash();
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("</ActionsManager Logic Update>", -1);
        }
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("<MsgDriven Logic Update>", 1);
        }
        // Listeners to this message run inside the logic step with the fixed step length, not the
        // frame time.
        Messenger.Broadcast("MSG_COREPLAY_LOGIC_UPDATE", dt);
        LogHash();
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("</MsgDriven Logic Update>", -1);
        }

    }

    /// <summary>
    /// Runs once per logic step to update state that rendering reads, separate from the per-frame
    /// RenderingUpdate.
    /// </summary>
    private void RenderStateUpdate(float dt)
    {
        SoldiersManager.Instance.RenderStateUpdate(dt);
        m_shootMgr.RenderStateUpdate(dt);
    }

    /// <summary>
    /// Runs once per Unity frame with the scaled frame time, whether or not a logic step ran.
    /// </summary>
    private void RenderingUpdate()
    {
        m_unitRenderMgr.RenderUpdate(Time.deltaTime);
        SoldiersManager.Instance.RenderUpdate();
        Messenger.Broadcast("MSG_COREPLAY_RENDER_UPDATE", Time.deltaTime);
    }

    /// <summary>
    /// Makes sure the faction has a line entry. It builds a new line centred on the position if
    /// none exists, otherwise it recentres the existing line.
    /// </summary>
    void UpdatePlayerLastLine(int factionsId, Vector3 position)
    {
        if (!m_playerLastLineDic.ContainsKey(factionsId))
        {
            m_playerLastLineDic.Add(factionsId, null);
        }

        LineNormal line = m_playerLastLineDic[factionsId];
        if (line == null)
        {
            m_playerLastLineDic[factionsId] = new LineNormal(position);
        }
        else
        {
            line.SetNewCenter(position);
        }
    }


    /// <summary>
    /// Creates an empty line for an unknown faction. Because this method and UpdatePlayerLastLine
    /// are the only writers, the result is never null.
    /// </summary>
    LineNormal GetPlayerLastLine(int factionsId)
    {
        if (!m_playerLastLineDic.ContainsKey(factionsId))
        {
            m_playerLastLineDic.Add(factionsId, new LineNormal());
        }

        return m_playerLastLineDic[factionsId];
    }

    #region Command

    /// <summary>
    /// Applies a key frame's commands in their stored order. Each is deserialized into the shared
    /// envelope, and its PlayerId is passed on as the faction id.
    /// </summary>
    private void DealInput(LSFrame frame)
    {
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            StringBuilder sb = Utility.GetLogBuilder();
            sb.AppendFormat("<DealInput FrameIndex = \"{0}\">", m_curFrameIndex);
            LSDeterminismTester.LogLogicBehaviour(sb.ToString(), 1);
        }

        for (int i = 0; i < frame.Cmds.Count; ++i)
        {
            m_final_cmd.Clear();
            LSCommand.Deserialize(frame.Cmds[i], m_final_cmd);
            ApplyCommand(m_final_cmd.PlayerId, m_final_cmd);
        }

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("</DealInput>", -1);
        }
    }


    /// <summary>
    /// Looks up the faction's player squad once; it may be null, and each handler deals with that.
    /// Command types not listed fall through with no effect.
    /// </summary>
    public void ApplyCommand(int factionId, LSCommand cmd)
    {
        Squad manualSqaud = SoldiersManager.Instance.GetPlayerSquadByFactionsId(factionId);

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            StringBuilder sb = Utility.GetLogBuilder();
            sb.AppendFormat("Cmd: {0}", cmd.CmdType);
            LSDeterminismTester.LogLogicBehaviour(sb.ToString(), 0);
        }
        switch (cmd.CmdType)
        {
            case EnmLSCommandType.MOVE_LAST_FORMATION:
            {
                m_cmd_moveLastFormation.Clear();
                LSCommandMoveLastFormation.Deserialize(cmd.CmdData, m_cmd_moveLastFormation);
                // Both move commands record the target as the faction's last line centre, so later
                // summons can follow the same destination.
                Vector3 lastPos = m_cmd_moveLastFormation.Position.ToUnityVec3();
                UpdatePlayerLastLine(factionId, lastPos);
                SoldiersManager.Instance.MoveSquadLastFormation(manualSqaud, lastPos);
            }
                break;
            case EnmLSCommandType.MOVE_SQUAD_BY_POSITION:
            {
                m_cmd_moveSquadByPosition.Clear();
                LSCommandMoveSquadByPosition.Deserialize(cmd.CmdData, m_cmd_moveSquadByPosition);
                Vector3 pos = m_cmd_moveSquadByPosition.Position.ToUnityVec3();
                UpdatePlayerLastLine(factionId, pos);
                SoldiersManager.Instance.MoveSquad(manualSqaud, pos);
            }
                break;
            case EnmLSCommandType.MOVE_SQUAD_BY_LINE:
            {
                m_cmd_moveSquadByLine.Clear();
                LSCommandMoveSquadByLine.Deserialize(cmd.CmdData, m_cmd_moveSquadByLine);
                // The stored line is cleared and rebuilt from the command, replacing whatever the
                // faction had. Coordinates arrive scaled by 10, so a stored x of 125 and z of -40
                // becomes the point (12.5, 0, -4.0). The z list must have at least as many entries
                // as x.
                LineNormal line = GetPlayerLastLine(factionId);
                line.Clear();
                for (int i = 0; i < m_cmd_moveSquadByLine.x.Count; ++i)
                {
                    line.AddPoint(new Vector3(m_cmd_moveSquadByLine.x[i] /(float) 10, 0, m_cmd_moveSquadByLine.z[i] / (float)10));
                }
                SoldiersManager.Instance.MoveSquad(manualSqaud,line, false);
            }

                break;
            case EnmLSCommandType.SUMMON_UNITS:
            {
                m_cmd_summonUnits.Clear();
                LSCommandSummonUnits.Deserialize(cmd.CmdData, m_cmd_summonUnits);
                // In PvP or three-versus-three play, summons go through PVPSummonBattleUnits,
                // which revives a wiped squad. Otherwise units are added straight to the existing
                // squad.
                if (PVPGamePlay.Instance != null ||TriVTriGamePlay.Instance != null)
                {
                    PVPSummonBattleUnits(factionId, manualSqaud, m_cmd_summonUnits.CorpsType, m_cmd_summonUnits.CorpsLevel, m_cmd_summonUnits.Num);
                }
                else
                {
                    SummonBattleUnits(factionId, manualSqaud, m_cmd_summonUnits.CorpsType, m_cmd_summonUnits.CorpsLevel, m_cmd_summonUnits.Num);
                }
            }
                break;
            case EnmLSCommandType.SUMMON_INIT_UNITS:
            {
                m_cmd_summonInitUnits.Clear();
                LSCommandSummonInitUnits.Deserialize(cmd.CmdData, m_cmd_summonInitUnits);
                SummonInitUnits(factionId,
                    m_cmd_summonInitUnits.Position.ToUnityVec3(),
                    m_cmd_summonInitUnits.CorpsId,
                    m_cmd_summonInitUnits.SoldiersNum,
                    m_cmd_summonInitUnits.IsNeedMoveSpeedAura);
            }
                break;
            case EnmLSCommandType.CLICK_CLICKABLE_OBJ:
            {
                m_cmd_clickCliableObj.Clear();
                LSCommandClickClickableObj.Deserialize(cmd.CmdData, m_cmd_clickCliableObj);
                ClickClickableObj(m_cmd_clickCliableObj.WorldPosition.ToUnityVec3());
            }
                break;
            case EnmLSCommandType.RELEASE_SKILL:
            {
                m_cmd_releaseSkill.Clear();
                LSCommandReleaseSkill.Deserialize(cmd.CmdData, m_cmd_releaseSkill);
                ReleaseInitiativeSkill(factionId,
                    m_cmd_releaseSkill.SkillId,
                    m_cmd_releaseSkill.SkillLevel,
                    m_cmd_releaseSkill.Direction.ToUnityVec3(),
                    manualSqaud);
            }
                break;
            case EnmLSCommandType.CLICK_SOLDIER_BUBBLE:
            {
                m_cmd_clickSolierBubble.Clear();
                LSCommandClickSoldierBubble.Deserialize(cmd.CmdData, m_cmd_clickSolierBubble);
                ClickSoliderBubble(m_cmd_clickSolierBubble.WorldPosition.ToUnityVec3());
            }
                break;
            case EnmLSCommandType.UPGRADE_POPULATION_LIMIT:
            {
                m_cmd_upgradePopulationLimit.Clear();
                LSCommandUpgradePopulationLimit.Deserialize(cmd.CmdData, m_cmd_upgradePopulationLimit);
                UpgradePopulationLimit(factionId);
            }
                break;
        }


        // Only the local player's commands are reported back to LockStepManager, matched by their
        // sequence id.
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            LockStepManager.Instance.Debug_CmdIsExecuted(cmd.SequenceId);
        }
    }

    #endregion

    #region 

    /// <summary>
    /// Update running state by examing whether we should catch up
    /// </summary>
    private void UpdateRunningState()
    {
        // Compares the current step with the newest frame the lockstep source can supply. It
        // switches to 10x time scale when too far behind and back to 1x once nearly caught up.
        switch (m_runningState)
        {
            case RunningState.Normal:
                if (m_curFrameIndex + CHASING_START_FRAME_DIFF_THRESHOLD <= LockStepManager.Instance.MaxAvailableFrameIndex)
                {
                    m_runningState = RunningState.Chasing;
                    Time.timeScale = 10.0f;
                    Debug.Log(string.Format("{0}  {1}", m_curFrameIndex + CHASING_START_FRAME_DIFF_THRESHOLD, LockStepManager.Instance.MaxAvailableFrameIndex));
                }
                break;

            case RunningState.Chasing:
                if (m_curFrameIndex + CHASING_END_FRAME_DIFF_THRESHOLD >= LockStepManager.Instance.MaxAvailableFrameIndex)
                {
                    m_runningState = RunningState.Normal;
                    Time.timeScale = 1.0f;
                }
                break;
        }
    }

    #endregion

    #region Summon and Revive
    
    
    //ManualStart
    public void SummonInitialSoldier(Vector3 start, int corpsId, int soldiersNum, bool isNeedMoveSpeedAura = false, bool isAI = false)
    {
        // The AI path applies the command at once to an enemy faction, without the lockstep round
        // trip. The player path only sends the command; it takes effect when it comes back inside
        // a key frame.
        LSCommand cmd = Instance.CmdHelper.CreateCmdSummonInitUnits(start, corpsId, soldiersNum, isNeedMoveSpeedAura);
        if (isAI)
        {
            Instance.ApplyCommand(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), cmd);
        }
        else
        {
            LockStepManager.Instance.SendCommand(cmd);
        }
    }

    /// <summary>
    /// Builds a two-column quad formation at the start point and creates a Manual squad from it.
    /// The optional move-speed aura reads percent and duration from the PvP config table.
    /// </summary>
    public void SummonInitUnits(int factionsId, Vector3 start, int corpsId, int soldiersNum, bool isNeedMoveSpeedAura)
    {
        Squad squad2 = null;
        // create formation
        List<Vector3> formation = SoldiersManager.Instance.CreateInitFormation(FormationsManager.QuadFormation(soldiersNum, 2), start);
        // create squad of army
        squad2 = SoldiersManager.Instance.CreateASquadOfVer2(corpsId, factionsId, UnitTeamType.Manual, start, formation, 1, true);
        if (isNeedMoveSpeedAura)
        {
            var movespeedStr = ResBinData.Instance.GetPVPDictionary("InitialSoldiersMoveSpeedAuraPercent");
            var durationStr = ResBinData.Instance.GetPVPDictionary("InitialSoldiersMoveSpeedAuraDuration");
            // Parsing with the invariant culture keeps the decimal separator independent of the
            // device locale.
            Instance.BuffDebuffMgr.CreateMoveSpeedAura(squad2, FInt.Create(float.Parse(movespeedStr, System.Globalization.CultureInfo.InvariantCulture)),
                float.Parse(durationStr, System.Globalization.CultureInfo.InvariantCulture));
        }
        // Extra work for the local player only: select the new squad, reset the summon record,
        // announce the summon, move the camera onto the squad, and switch classic gameplay to
        // Playing.
        if (factionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            dataconfig.BattleUnit bUnit = ResBinData.Instance.GetBattleUnit(corpsId);
            SoldiersManager.Instance.SelectSquad(squad2);
            Framework.GameKernel.Get<SummonRecord>().resetRecord();
            Messenger.Broadcast<int, int, bool>("MSG_SOLIDER_SUMMONED", bUnit.subType,soldiersNum,false);
            Vector3 targetPosition = UI.Instance.ShowCurrentSquad();
            UI.Instance.SetCameraPosition(targetPosition);
            levelinfo levelinfo = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);
             
            ClassicGameplay.Instance.State = ClassicGameplay.GameState.Playing;
        }
    }


    #endregion


    /// <summary>
    /// Mercenary types are checked first and built from the shared mercenary prefab. Every other
    /// type is mapped to its own prefab, or built with new for plain soldiers, old soldiers and
    /// bomb men. An unmapped type logs an error and returns null, so callers must handle null.
    /// </summary>
    public Unit CreateOneUnit(int unitId)
    {
        dataconfig.BattleUnit baseInfo = GetUnitInfo(unitId);
        var type = (EnmCorpsType) baseInfo.subType;
        Unit unit = null;
        if (MercenariesManager.IsTypeMercenary(type))
        {
            unit = CreateOneMercenary(type, unitId);
        }
        else
        {
            switch (type)
            {
                case EnmCorpsType.SOLDIER:
                case EnmCorpsType.TRACER:
                case EnmCorpsType.BUNKER_SOLDIER:
                    unit = new Soldier();
                    break;
                case EnmCorpsType.Old_SOLDIER:
                    unit = new OldSoldier();
                    break;
                case EnmCorpsType.TANK:
                    unit = CreateUnitByPrefab("Tank1");
                    break;
                case EnmCorpsType.MIDDLE_TANK:
                    unit = CreateUnitByPrefab("Tank2");
                    break;
                case EnmCorpsType.BIG_TANK:
                    unit = CreateUnitByPrefab("Tank3");
                    break;

                case EnmCorpsType.TURRET:
                    unit = CreateUnitByPrefab("Turret1");
                    break;
                case EnmCorpsType.MIDDLE_TURRET:
                    unit = CreateUnitByPrefab("Turret2");
                    break;
                case EnmCorpsType.BIG_TURRET:
                    unit = CreateUnitByPrefab("Turret3");
                    break;

                case EnmCorpsType.CANON:
                    unit = CreateUnitByPrefab("Canon1");
                    break;
                case EnmCorpsType.MIDDLE_CANON:
                    unit = CreateUnitByPrefab("Canon2");
                    break;
                case EnmCorpsType.BIG_CANON:
                    unit = CreateUnitByPrefab("Canon3");
                    break;

                case EnmCorpsType.BUNKER:
                    // Bunker and guard prefabs are chosen by the unit's config level, e.g. level 2
                    // loads "Bunker2".
                    unit = CreateUnitByPrefab("Bunker"+baseInfo.level);
                    break;

                case EnmCorpsType.RUCHER:
                    unit = CreateUnitByPrefab("Ruche1");
                    break;
                case EnmCorpsType.MIDDLE_RUCHE:
                    unit = CreateUnitByPrefab("Ruche2");
                    break;
                case EnmCorpsType.BIG_RUCHE:
                    unit = CreateUnitByPrefab("Ruche3");
                    break;

                case EnmCorpsType.SNIPER:
                    unit = CreateUnitByPrefab("Sniper1");
                    break;
                case EnmCorpsType.MIDDLE_SNIPER:
                    unit = CreateUnitByPrefab("Sniper2");
                    break;
                case EnmCorpsType.BIG_SNIPER:
                    unit = CreateUnitByPrefab("Sniper3");
                    break;
                case EnmCorpsType.TURTLE:
                    unit = CreateUnitByPrefab("Turtle");
                    break;
                case EnmCorpsType.ROTOTANK:
                    unit = CreateUnitByPrefab("RotoTank1");
                    break;
                case EnmCorpsType.MIDDLE_ROTOTANK:
                    unit = CreateUnitByPrefab("RotoTank2");
                    break;
                case EnmCorpsType.BIG_ROTOTANK:
                    unit = CreateUnitByPrefab("RotoTank3");
                    break;
                case EnmCorpsType.VAN:
                    unit = CreateUnitByPrefab("Van1");
                    break;
                case EnmCorpsType.MIDDLE_VAN:
                    unit = CreateUnitByPrefab("Van2");
                    break;
                case EnmCorpsType.BIG_VAN:
                    unit = CreateUnitByPrefab("Van3");
                    break;

                case EnmCorpsType.HELICOPTER:
                    // Helicopters are chosen by unit id rather than by type: 2203 loads
                    // Helicopter3, 2202 loads Helicopter2, and any other id loads Helicopter1.
                    if (unitId == 2203)
                    {
                        unit = CreateUnitByPrefab("Helicopter3");
                    }
                    else if (unitId == 2202)
                    {
                        unit = CreateUnitByPrefab("Helicopter2");
                    }
                    else
                    {
                        unit = CreateUnitByPrefab("Helicopter1");
                    }
                    break;
                case EnmCorpsType.TESLA:
                    unit = CreateUnitByPrefab("Field/Tesla");
                    break;
                case EnmCorpsType.GEYSER:
                    unit = CreateUnitByPrefab("Field/geyser");
                    break;
                case EnmCorpsType.BOMB:
                    unit = CreateUnitByPrefab("Field/Bomb");
                    break;
                case EnmCorpsType.GUARD:
                    unit = CreateUnitByPrefab("OnMapSoldier"+baseInfo.level);
                    break;
                case EnmCorpsType.BOMB_MAN:
                    unit = new BombMan();
                    break;
                case EnmCorpsType.DALLE_TRAP:
                    unit = CreateUnitByPrefab("Field/DalleTrap");
                    break;
                case EnmCorpsType.HEADQUATER:
                    unit = CreateUnitByPrefab("Headquater");
                    break;
                case EnmCorpsType.APOCALYPSE:
                    unit = CreateUnitByPrefab("Apocalypse");
                    break;
                case EnmCorpsType.BOSS:
                    unit = CreateUnitByPrefab("Boss");
                    break;
                case EnmCorpsType.SIEGE_ENGINE:
                    unit = CreateUnitByPrefab("tank_pvp_chusheng");
                    break;
                case EnmCorpsType.BARRACK:
                    unit = CreateUnitByPrefab("Barrack");
                    break;
                case EnmCorpsType.PVPMINE:
                    unit = CreateUnitByPrefab("Field/PVPBomb");
                    break;
                case EnmCorpsType.PVPBOSS:
                    unit = CreateUnitByPrefab("PvP_boss");
                    break;
                case EnmCorpsType.PVPTOWER:
                    unit = CreateUnitByPrefab("paota_Aoe");
                    break;
            }
        }

        if (unit == null)
        {
            Debug.LogError("Unsuppoerted type: " + type);
        }

        if (LSDeterminismTester.NeedLogLogicBehaviour && unit != null)
        {    
            LSDeterminismTester.LogLogicBehaviour(
                string.Format("Unit(Id{0} Index{1} Type{2} is created)", unitId, unit.Index, type), 0);
        }

        return unit;
    }

    /// <summary>
    /// Takes the object from the pool when the prefab has a PoolObject component, otherwise
    /// instantiates it at the origin. The path must load a GameObject that has a UnitMonoBehaviour;
    /// if it does not, the cast or GetComponent result is null and the call throws.
    /// </summary>
    public Unit CreateUnitByPrefab(string prefabPath)
    {
        Object prefab = Resources.Load(prefabPath);
        GameObject ins;

        if ((prefab as GameObject).GetComponent<PoolObject>() != null)
        {
            ins = PoolManager.Spawn(prefab as GameObject);
        }
        else
        {
            ins = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        }

        UnitMonoBehaviour unitMono = ins.GetComponent<UnitMonoBehaviour>();
        return unitMono.UnitInMono;
    }

    /// <summary>
    /// Every mercenary uses the same prefab. Its type and id are applied afterwards through
    /// Initial.
    /// </summary>
    public Unit CreateOneMercenary(EnmCorpsType type, int id)
    {
        Object prefab = Resources.Load("Mercenaries/Mercenary");
        GameObject ins = Object.Instantiate(prefab) as GameObject;
        MercenaryMonoBehavior mercMono = ins.GetComponent<MercenaryMonoBehavior>();

        mercMono.Initial(type, id);
        return mercMono.UnitInMono;
    }

    public dataconfig.BattleUnit GetUnitInfo(int id)
    {
        return ResBinData.Instance.GetBattleUnit(id);
    }

    /// <summary>
    /// Maps a corps type and level to a unit id through the corps config. Callers treat -1 as an
    /// unsupported type.
    /// </summary>
    public int GetCorpsIdFromCorpsType(EnmCorpsType corpsType, int corpsLevel)
    {
        return ResBinData.Instance.GetCorpsConfig((int) corpsType, corpsLevel).unitId;
    }
    #region Release Skill

    /// <summary>
    /// Rejects the skill when the faction's squad is missing or has no living units, and only the
    /// local player sees the warning tip. Analytics are sent only for the local player. The cast
    /// itself is looked up per faction, skill and level.
    /// </summary>
    public void ReleaseInitiativeSkill(int factionId, int skillId, int skilllevel, Vector3 direction, Squad squad)
    {
        if (IsThisSquadEmpty(squad))
        {
            if (LSDeterminismTester.NeedLogLogicBehaviour)
            {
                StringBuilder sb = Utility.GetLogBuilder();
                sb.AppendFormat("Skill Rejected Not Find Squad, faction:{0}", factionId);
                LSDeterminismTester.LogLogicBehaviour(sb.ToString(), 0);
            }
                if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
                {
                    MessageTips.CreateWarningTips("PVP_skill_warning_3");
                }
                return;
        }

        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            DSSkillData fightdata = new DSSkillData();
            fightdata.type = "DCwarSkill";
            fightdata.warId = BattleDataCenter.Instance.RoomId.ToString();
            fightdata.Guid = DataCenter.Instance.player.playerID.ToString();
            fightdata.ETime = GameTools.GetServerTime();
            fightdata.BLvl = DataCenter.Instance.GetBuilding(1);
            fightdata.RLvl = DataCenter.Instance.player.level;
            fightdata.SkillID = skillId;
            fightdata.SkillLevel = skilllevel;
            DataStatisticsManager.sendDataStatistics(fightdata);
        }

        InitiativeSkillStatus skillSt = InitiativeSkillManage.Instance.GetSkillById(factionId, skillId, skilllevel);
        if (skillSt != null)
        {
            if (LSDeterminismTester.NeedLogLogicBehaviour)
            {
                StringBuilder sb = Utility.GetLogBuilder();
                sb.AppendFormat("Try Release Skill skillId {0} Level{1}, faction:{2}, directionHash:{3}", skillId, skilllevel, factionId, direction.GetHashCode());
                LSDeterminismTester.LogLogicBehaviour(sb.ToString(), 0);
            }
            // The direction is passed as given. Whether the cast actually happens is decided
            // inside TryToCastSkill.
            skillSt.TryToCastSkill(direction);
        }
        else
        {
            Debug.LogError(string.Format("cant find skill:{0}, level:{1}", skillId, skilllevel));
        }

    }

    /// <summary>
    /// Raises the population limit only by broadcasting, first the upgrade with the faction id,
    /// then the finish message.
    /// </summary>
    public void UpgradePopulationLimit(int factionId)
    {
        Messenger.Broadcast("MSG_PVP_EXTRA_FOOD_MAX_UPGRADE", factionId);
        Messenger.Broadcast("MSG_PVP_EXTRA_FOOD_UPGRADE_FINSH");
    }

    #endregion


    #region MyRegion

    /// <summary>
    /// If the faction's squad still has living units, the new units join it. Otherwise a fresh
    /// squad is revived at the faction's start point.
    /// </summary>
    public void PVPSummonBattleUnits(int factionsId, Squad targetSquad, EnmCorpsType corpsType, int corpsLevel,
                                     int count)
    {
        if (!IsThisSquadEmpty(targetSquad))
        {
            StringBuilder sb = Utility.GetLogBuilder();
            sb.AppendFormat("{0} Summoned", factionsId);
            LSDeterminismTester.LogLogicBehaviour(sb.ToString(), 0);
            SummonBattleUnits(factionsId, targetSquad, corpsType, corpsLevel, count);
        }
        else
        {
            Vector3 pos = Vector3.zero;
            if (PVPComLoader.Instance != null)
            {
                // In PvP the start point depends on whether this is the local faction and which
                // side the local player holds. For example, a local player on Left gets LeftStart,
                // and the other faction gets RightStart.
                if (factionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
                {
                    if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
                    {
                        pos = GameObject.Find("LeftStart").transform.position;
                    }
                    else
                    {
                        pos = GameObject.Find("RightStart").transform.position;
                    }
                }
                else
                {
                    if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
                    {
                        pos = GameObject.Find("RightStart").transform.position;
                    }
                    else
                    {
                        pos = GameObject.Find("LeftStart").transform.position;
                    }
                }
            }
            else if (TriVTriComLoader.Instance != null)
            {
                // Three-versus-three asks the loader for each faction's side. If neither loader
                // exists, the position stays at the origin after the error is logged.
                PlayerSide ps = TriVTriComLoader.Instance.GetPlayerSide(factionsId);
                if (ps == PlayerSide.Left)
                {
                    pos = GameObject.Find("LeftStart").transform.position;
                }
                else
                {
                    pos = GameObject.Find("RightStart").transform.position;
                }
            }
            else
            {
                Debug.LogError("Can't find player's pos");
            }
            if (LSDeterminismTester.NeedLogLogicBehaviour)
            {
                StringBuilder sb = Utility.GetLogBuilder();
                sb.AppendFormat("{0} Revived", factionsId);
                LSDeterminismTester.LogLogicBehaviour(sb.ToString(), 0);
            }

            ReviveBattleUnits(factionsId, targetSquad, pos, corpsType, corpsLevel, count);
            
        }
    }

    /// <summary>
    /// True for a null squad and for a squad whose units are all dead. An empty unit list also
    /// counts as empty, since 0 dead equals 0 units.
    /// </summary>
    bool IsThisSquadEmpty(Squad squad)
    {
        int deadCounter = 0;
        int soldierCounter = 0;
        if (squad == null)
        {
            return true;
        }

        soldierCounter += squad.Units.Count;

        for (int j = 0; j < squad.Units.Count; j++)
        {
            Unit u = squad.Units[j];

            if (!u.IsLivingThing)
            {
                deadCounter++;
            }
        }

        if (deadCounter == soldierCounter)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Requires a squad with at least one unit. Mode validators return -1 to refuse, or else the
    /// allowed count, which replaces the requested one. Local-player costs and analytics come next.
    /// New units are created around the target, given any environment aura, merged in, and sent
    /// along the faction's last line if the squad is moving.
    /// </summary>
    public void SummonBattleUnits(int factionsId, Squad targetSquad, EnmCorpsType corpsType, int corpsLevel, int count)
    {
        if (targetSquad == null)
        {
            return;
        }
        if (targetSquad.Units.Count == 0)
        {
            Debug.LogError("Summon battle units but there's no unit in targetSquad");
            return;
        }

        int corpsId = GetCorpsIdFromCorpsType(corpsType, corpsLevel);
        if (corpsId == -1)
        {
            Debug.LogError("Unsupported Type: " + corpsType);
            return;
        }
        int addCount = 0;

        if (TriVTriGamePlay.Instance != null)
        {
            var enableCount = TriVTriModeValidator(factionsId, corpsType, corpsLevel, count);
            if (enableCount == -1)
            {
               return; 
            }
            
            // When the first skill-tree option is active, MERCENARY_NONAME_A summons add bonus
            // units. Those units are flagged further down as not occupying population.
            if (MercenariesManager.Instance.NoNameAInfos.SkillTreeOne && corpsType == EnmCorpsType.MERCENARY_NONAME_A)
            {
                addCount = MercenariesManager.Instance.NoNameAInfos.skillTreeOneSumNum;
            }
            
            count = enableCount;
        }

        if (PVPGamePlay.Instance != null)
        {
            var enableCount = PVPModeValidator(factionsId, corpsType, corpsLevel, count);
            if (enableCount == -1)
            {
                return;
            }
            if (MercenariesManager.Instance.NoNameAInfos.SkillTreeOne && corpsType == EnmCorpsType.MERCENARY_NONAME_A)
            {
                addCount = MercenariesManager.Instance.NoNameAInfos.skillTreeOneSumNum;
            }
            count = enableCount;
        }
        
        if (factionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            AudioController.Play("Gui_Bonus_Start");
            AudioController.Play("Mus_Jingle_Bonus_Start");
            // For the local player, the summon is aborted when the PVE summon check refuses it.
            // Energy is spent only when both the energy manager and the summon entry exist.
            if (SummonManager.Instance && !SummonManager.Instance.GetSummonSoldier((int)corpsType).PVECanSummonSoldier())
            {
                return;
            }
            if (EnegryDataManager.Instance && SummonManager.Instance)
            {
                if (SummonManager.Instance.GetSummonSoldier((int)corpsType))
                {
                    EnegryDataManager.Instance.CostEnegry((int)SummonManager.Instance.GetSummonSoldier((int)corpsType).m_summonEnegryNum);
                }
            }
            //send statistics data
            DSSummonData fightdata = new DSSummonData();
            fightdata.Guid = DataCenter.Instance.player.playerID.ToString();
            fightdata.ETime = GameTools.GetServerTime();
            fightdata.BLvl = DataCenter.Instance.GetBuilding(1);
            fightdata.RLvl = DataCenter.Instance.player.level;
            fightdata.SBID = (int)corpsType;
            fightdata.SBLevel = corpsLevel;
            if (BattleDataCenter.Instance.BattleMode == BattleDataCenter.EnumBattleMode.MainBattle)
            {
                fightdata.type = "SBwarPVEDC";
                fightdata.warId = BattleDataCenter.Instance.BattleId;
            }
            else
            {
                fightdata.type = "SBwarPVPDC";
                fightdata.warId = BattleDataCenter.Instance.RoomId.ToString();
            }
            DataStatisticsManager.sendDataStatistics(fightdata);
        }
        

        //for logic to summon more soldiers
        Squad tempSquad = SoldiersManager.Instance.CreateSquadOfAroundAnotherSquad(count, corpsId,
            UnitTeamType.Manual, targetSquad.FactionsId, targetSquad);

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("Summon step 1", 0);
            LogHash();
        }

        if (addCount > 0)
        {

            // The bonus units are built as a separate squad, marked as not occupying population,
            // and merged into the summoned squad before it joins the target. As a result, the food
            // counters below skip them.
            Squad addtionalSqaud = SoldiersManager.Instance.CreateSquadOfAroundAnotherSquad(addCount, corpsId,
                UnitTeamType.Manual, targetSquad.FactionsId, targetSquad);
            for (int i = 0; i < addtionalSqaud.Units.Count ; i++)
            {
                addtionalSqaud.Units[i].IsOccupyPopulation = false;
            }
            SoldiersManager.Instance.MergeSquads(addtionalSqaud, tempSquad, false);
        }

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour("Summon step 2", 0);
            LogHash();
        }

        if (EnvironmentController.Instance != null)
        {
            Instance.BuffDebuffMgr.CreatePvpTimeEnhanceAura(tempSquad,
                (FInt) EnvironmentController.Instance.UnitAttackEnhace,
                (FInt) EnvironmentController.Instance.UnitDefenceEnhace, (FInt) EnvironmentController.Instance.UnitLifeEnhace);
        }
        SoldiersManager.Instance.MergeSquads(tempSquad, targetSquad, false);
        // The centre of mass is recomputed after the merge, because the new units sit around the
        // old squad.
        targetSquad.ComputeCenterOfMass();

        //for logic to go for the moving squad
        if (targetSquad.IsMoving())
        {
            // Re-issuing the stored line makes the merged squad, new units included, follow the
            // path it was already on.
            SoldiersManager.Instance.MoveSquad(targetSquad, GetPlayerLastLine(factionsId), false);
            if (LSDeterminismTester.NeedLogLogicBehaviour)
            {
                LSDeterminismTester.LogLogicBehaviour("Final Move", 0);
                LogHash();
            }
        }
    }

    /// <summary>
    /// Summons without mode validation, energy cost or analytics. targetSquad must be non-null,
    /// because its faction id is read directly.
    /// </summary>
    public void SummonSoldier(int factionsId, Squad targetSquad, EnmCorpsType corpsType, int corpsLevel, int count)
    {
        int corpsId = GetCorpsIdFromCorpsType(corpsType, corpsLevel);
        if (corpsId == -1)
        {
            Debug.LogError("Unsupported Type: " + corpsType);
            return;
        }
        AudioController.Play("Gui_Bonus_Start");
        AudioController.Play("Mus_Jingle_Bonus_Start");
        //for logic to summon more soldiers
        Squad tempSquad = SoldiersManager.Instance.CreateSquadOfAroundAnotherSquad(count, corpsId,
            UnitTeamType.Manual, targetSquad.FactionsId, targetSquad);

        SoldiersManager.Instance.MergeSquads(tempSquad, targetSquad, false);
        targetSquad.ComputeCenterOfMass();
        //for logic to go for the moving squad
        if (targetSquad.IsMoving())
        {
            SoldiersManager.Instance.MoveSquad(targetSquad, GetPlayerLastLine(factionsId), false);
        }
    }

    /// <summary>
    /// Only allowed when the squad is null or fully dead. After validation, it builds a
    /// quad-formation squad at the position, applies the move-speed aura in every case and any
    /// environment aura, focuses the local player's camera, and clears the reviving flag.
    /// </summary>
    public void ReviveBattleUnits(int factionsId, Squad targetSquad, Vector3 pos, EnmCorpsType corpsType,
                                  int corpsLevel, int soldiersNum)
    {
        if (targetSquad != null && !IsSquadLoseAllSoldiers(targetSquad))
        {
            Debug.LogError("can't revive when squad is not dead.");
            return;
        }

        int corpsId = GetCorpsIdFromCorpsType(corpsType, corpsLevel);
        if (corpsId == -1)
        {
            Debug.LogError("Unsupported Type: " + corpsType);
            return;
        }

        if (TriVTriGamePlay.Instance != null)
        {
            var enableCount = TriVTriModeValidator(factionsId, corpsType, corpsLevel, soldiersNum);
            if (enableCount == -1)
            {
                return;
            }
            soldiersNum = enableCount;
        }

        if (PVPGamePlay.Instance != null)
        {
            var enableCount = PVPModeValidator(factionsId, corpsType, corpsLevel, soldiersNum);
            if (enableCount == -1)
            {
                return;
            }
            soldiersNum = enableCount;
        }
        
        Squad squad2 = null;
        // create formation
        List<Vector3> formation = SoldiersManager.Instance.CreateInitFormation(FormationsManager.QuadFormation(soldiersNum, 2), pos);
        // create squad of army
        squad2 = SoldiersManager.Instance.CreateASquadOfVer2(corpsId, factionsId, UnitTeamType.Manual, pos, formation, 1, true);
        // Ordering the squad to its own spawn point gives it an initial move target.
        SoldiersManager.Instance.MoveSquad(squad2, pos);
        
        
        var movespeedStr = ResBinData.Instance.GetPVPDictionary("InitialSoldiersMoveSpeedAuraPercent");
        var durationStr = ResBinData.Instance.GetPVPDictionary("InitialSoldiersMoveSpeedAuraDuration");
        Instance.BuffDebuffMgr.CreateMoveSpeedAura(squad2, FInt.Create(float.Parse(movespeedStr, System.Globalization.CultureInfo.InvariantCulture)),
            float.Parse(durationStr, System.Globalization.CultureInfo.InvariantCulture));

        if (EnvironmentController.Instance != null)
        {
            Instance.BuffDebuffMgr.CreatePvpTimeEnhanceAura(squad2, (FInt) EnvironmentController.Instance.UnitAttackEnhace,
                (FInt) EnvironmentController.Instance.UnitDefenceEnhace, (FInt) EnvironmentController.Instance.UnitLifeEnhace);
        }
        

        if (factionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            dataconfig.BattleUnit bUnit = ResBinData.Instance.GetBattleUnit(corpsId);
            SoldiersManager.Instance.SelectSquad(squad2);
            Vector3 targetPosition = UI.Instance.ShowCurrentSquad();
            UI.Instance.TweenCameraPosition(targetPosition);
        }

        PvpSummonManager.Instance.Reviving = false;
        // Returns the active mode to Playing. One of the two gameplay singletons must exist, which
        // holds when this is reached through PVPSummonBattleUnits.
        if (TriVTriGamePlay.Instance != null)
        {
            TriVTriGamePlay.Instance.gamestate = TriVTriGamePlay.PvpGameState.Playing;
        }
        else
        {
            PVPGamePlay.Instance.gamestate = PVPGamePlay.PvpGameState.Playing;
        }
    }

    /// <summary>
    /// Returns the allowed summon count, or -1. The local faction is checked by the PvP gameplay,
    /// and the single enemy by the remote-opponent validator in player-versus-player or by that
    /// faction's AI validator otherwise. Any other faction gets -1 and is refused.
    /// </summary>
    private int PVPModeValidator(int factionsId, EnmCorpsType corpsType, int corpsLevel, int count)
    {
        var enableCount = -1;
        if (factionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            enableCount = PVPGamePlay.Instance.CanSummonSolider(corpsType, corpsLevel, count);
        }
        else if (factionsId == BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId())
        {
            if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.PlayerVPlayer)
            {
                enableCount = OppoValidater.Instance.CanSummonSolider(corpsType, corpsLevel, count);
            }
            else
            {
                enableCount = Framework.GameKernel.Get<AISystem>().GetDataCenter(factionsId).AIValidator.CanSummonSolider(corpsType, corpsLevel, count);
            }
        }

        return enableCount;
    }
    
    /// <summary>
    /// Like PVPModeValidator, except that every non-local faction is accepted for checking. The
    /// faction id is passed to the gameplay and opponent validators, while the AI path uses the
    /// loader's single validator for all AI factions.
    /// </summary>
    private int TriVTriModeValidator(int factionsId, EnmCorpsType corpsType, int corpsLevel, int count)
    {
        var enableCount = -1;
        if (factionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            enableCount = TriVTriGamePlay.Instance.CanSummonSolider(factionsId,corpsType, corpsLevel, count);
        }
        else
        {
            if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.PlayerVPlayer)
            {
                enableCount = OppoValidater.Instance.CanSummonSolider(factionsId,corpsType, corpsLevel, count);
            }
            else
            {
                enableCount =
                    TriVTriComLoader.Instance.AIValidator.CanSummonSolider(corpsType, corpsLevel, count);
            }
        }

        return enableCount;
    }

    #endregion

    #region Click Clickable Object LSCommand Handling

    /// <summary>
    /// Replays a click recorded as a world point. The main camera projects it to screen space, and
    /// a ray from the UI camera through that screen point is cast against every collider. Each hit
    /// gets a Piece click, or a Medal click if it has no Piece. The result is true for any hit,
    /// even one with neither component.
    /// </summary>
    bool ClickClickableObj(Vector3 clickWorldPos)
    {
        Vector3 uiScreenPos = Camera.main.WorldToScreenPoint(clickWorldPos);
        Ray ray = m_cameraUI.ScreenPointToRay(uiScreenPos);
        RaycastHit[] hits = Physics.RaycastAll(ray);

        for (int i = 0; i < hits.Length; ++i)
        {
            RaycastHit hit = hits[i];
            GameObject gameObj = hit.collider.gameObject;
            Piece piece = gameObj.GetComponent<Piece>();
            if (piece != null)
            {
                piece.ClickPiece();
            }
            else
            {
                Medal medal = gameObj.GetComponent<Medal>();
                if (medal != null)
                {
                    medal.ClickMedal();
                }
            }
        }

        return hits.Length > 0;
    }
    /// <summary>
    /// Same projection and ray as ClickClickableObj, but only prisoner soldiers react. Every hit
    /// one is clicked.
    /// </summary>
    private bool ClickSoliderBubble(Vector3 clickWorldPos)
    {
        Vector3 uiScreenPos = Camera.main.WorldToScreenPoint(clickWorldPos);
        Ray ray = m_cameraUI.ScreenPointToRay(uiScreenPos);
        RaycastHit[] hits = Physics.RaycastAll(ray);

        for (int i = 0; i < hits.Length; ++i)
        {
            RaycastHit hit = hits[i];
            GameObject gameObj = hit.collider.gameObject;
            PrisonnerSoldier prisonner = gameObj.GetComponent<PrisonnerSoldier>();
            if (prisonner != null)
            {
                prisonner.ClickPrisonner();
            }
        }

        return hits.Length > 0;
    }

    #endregion

    #region StateHash && Game Over Conditions


    /// <summary>
    /// Combines the unit hash and the bullet hash with XOR. Equal parts cancel, so 5 and 5 give 0.
    /// </summary>
    public int GetStateHash()
    {
        int hash = SoldiersManager.Instance.GetStateHash();
        int bltHash = m_shootMgr.GetStateHash();
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            StringBuilder sb = Utility.GetLogBuilder();
            sb.AppendFormat("Unit Hash:{0} || Bullets Hash: {1}", hash, bltHash);
            LSDeterminismTester.LogLogicBehaviour(sb.ToString(), 0);
        }
        hash ^= bltHash;
        return hash;
    }

    /// <summary>
    /// Looks at every squad of the local faction. With no squads or no units the counts are both 0,
    /// so it reports true.
    /// </summary>
    public bool IsPlayerLoseAllSoldiers()
    {
        int deadCounter = 0;
        int soldierCounter = 0;
        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; i++)
        {
            Squad s = squads[i];
            if (s.FactionsId != BattleDataCenter.Instance.CtrledPlayerFactionId)
            {
                continue;
            }

            soldierCounter += s.Units.Count;

            for (int j = 0; j < s.Units.Count; j++)
            {
                Unit u = s.Units[j];

                if (!u.IsLivingThing)
                {
                    deadCounter++;
                }
            }
        }

        if (deadCounter == soldierCounter)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Unlike IsThisSquadEmpty, it has no null check, so squad must be non-null. An empty unit list
    /// returns true.
    /// </summary>
    public bool IsSquadLoseAllSoldiers(Squad squad)
    {
        int deadCounter = 0;
        int soldierCounter = 0;

        soldierCounter += squad.Units.Count;

        for (int j = 0; j < squad.Units.Count; j++)
        {
            Unit u = squad.Units[j];

            if (!u.IsLivingThing)
            {
                deadCounter++;
            }
        }

        if (deadCounter == soldierCounter)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Checks only the local faction's player squad. A missing squad counts as lost.
    /// </summary>
    public bool IsPlayerLoseAllManualSoldiers()
    {
        int deadCounter = 0;
        int soldierCounter = 0;
        Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);
        if (squad == null)
        {
            return true;
        }
        soldierCounter += squad.Units.Count;

        for (int j = 0; j < squad.Units.Count; j++)
        {
            Unit u = squad.Units[j];

            if (!u.IsLivingThing)
            {
                deadCounter++;
            }
        }

        if (deadCounter == soldierCounter)
        {
            return true;
        }
        return false;
    }

    #endregion

    #region for AI
    
    /// <summary>
    /// Without a player squad it returns the point (int.MaxValue, int.MaxValue, int.MaxValue) as
    /// floats, a sentinel far off the map.
    /// </summary>
    public Vector3 GetManulSquadCenter(int factionId)
    {
        Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(factionId);

        return squad != null ? squad.CenterOfMass : Vector3.one * int.MaxValue;
    }

    /// <summary>
    /// Returns one centre per AI squad of the faction, in the order SoldiersManager gives them.
    /// </summary>
    public List<Vector3> GetComputerSquadCenter(int factionId)
    {
        var squads = SoldiersManager.Instance.GetAISquadByFactionId(factionId);

        List<Vector3> res = new List<Vector3>();
        for (int i = 0; i < squads.Count; i++)
        {
            res.Add(squads != null ? squads[i].CenterOfMass : Vector3.one * int.MaxValue);
        }

        return res;
    }
    
    /// <summary>
    /// Returns SoldiersManager's list directly, not a copy.
    /// </summary>
    public List<Squad> GetComputerSquads(int factionId)
    {
        var squads = SoldiersManager.Instance.GetAISquadByFactionId(factionId);

        return squads;
    }
    /// <summary>
    /// Collects targetable units of every other faction strictly inside the range. It compares
    /// squared distances, so a range of 3 tests against 9, and a unit at exactly 3 is left out.
    /// </summary>
    public List<Unit> SearchForEnemy(Vector3 center, float damageRange, int myfactionId)
    {
        List<Unit> enemyUnits = new List<Unit>();

        List<Squad> squads = SoldiersManager.Instance.Squads;
        float searchrangeSqrMag = damageRange * damageRange;

        for (int i = 0; i < squads.Count; i++)
        {
            Squad s = squads[i];
            if (s.FactionsId == myfactionId)
            {
                continue;
            }

            for (int j = 0; j < s.Units.Count; j++)
            {
                Unit u = s.Units[j];
                if (!u.Targetable)
                {
                    continue;
                }
                if ((u.Position - center).sqrMagnitude < searchrangeSqrMag)
                {
                    enemyUnits.Add(u);
                }
            }
        }

        return enemyUnits;
    }

    /// <summary>
    /// For each unit, shootAt is the point at distance radius from center towards that unit, so the
    /// test is whether the unit's distance from center lies within damageRange of radius. With
    /// radius 10 and damageRange 2, units between 8 and 12 away match. A unit exactly at center
    /// normalizes to a zero vector and so always matches.
    /// </summary>
    public List<Unit> SearchForEnemy(Vector3 center, float radius, float damageRange, int myfactionId)
    {
        List<Unit> enemyUnits = new List<Unit>();

        List<Squad> squads = SoldiersManager.Instance.Squads;
        float searchrangeSqrMag = damageRange * damageRange;
        Vector3 shootAt = Vector3.zero;
        for (int i = 0; i < squads.Count; i++)
        {
            Squad s = squads[i];
            if (s.FactionsId == myfactionId)
            {
                continue;
            }

            for (int j = 0; j < s.Units.Count; j++)
            {
                Unit u = s.Units[j];
                if (!u.Targetable)
                {
                    continue;
                }

                shootAt = center + (u.Position - center).normalized * radius;

                if ((u.Position - shootAt).sqrMagnitude < searchrangeSqrMag)
                {
                    enemyUnits.Add(u);
                }
            }
        }
        return enemyUnits;
    }

    #endregion
    
    /// <summary>
    /// Adds up peopleSize for living units that occupy population in the faction's player squad.
    /// The bonus summon units flagged by SummonBattleUnits are therefore left out.
    /// </summary>
    public int GetManualSoldiersFood(int factionId)
    {
        int food = 0;
        Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(factionId);
        if (squad == null)
        {
            return 0;
        }
        for (int j = 0; j < squad.Units.Count; j++)
        {
            Unit u = squad.Units[j];

            if (u.IsLivingThing && u.IsOccupyPopulation)
            {
                food += u.PartBattleUnitInfo.UnitInfo.peopleSize;
            }
        }
        return food;
    }
    
    /// <summary>
    /// Same sum for the single enemy that BattleDataCenter reports for the local player.
    /// </summary>
    public int GetOppoSoldiersFood()
    {
        int food = 0;
        Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        if (squad == null)
        {
            return 0;
        }
        for (int j = 0; j < squad.Units.Count; j++)
        {
            Unit u = squad.Units[j];

            if (u.IsLivingThing && u.IsOccupyPopulation)
            {
                food += u.PartBattleUnitInfo.UnitInfo.peopleSize;
            }
        }
        return food;
    }
    /// <summary>
    /// Same sum as GetManualSoldiersFood, for the given faction's player squad.
    /// </summary>
    public int GetOppoSoldiersFood(int factionId)
    {
        int food = 0;
        Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(factionId);
        if (squad == null)
        {
            return 0;
        }
        for (int j = 0; j < squad.Units.Count; j++)
        {
            Unit u = squad.Units[j];

            if (u.IsLivingThing && u.IsOccupyPopulation)
            {
                food += u.PartBattleUnitInfo.UnitInfo.peopleSize;
            }
        }
        return food;
    }

    /// <summary>
    /// Adds summonCost / summonCount for each unit of the faction across all its squads; for
    /// example, cost 30 over a count of 5 adds 6 per unit. No living check is made, and unit types
    /// missing from the config table add nothing.
    /// </summary>
    public float GetPlayerSoldiersTotalEnergy(int factionId)
    {
        List<Squad> squads = SoldiersManager.Instance.Squads;
        float energy = 0;
        for (int i = 0; i < squads.Count; i++)
        {
            Squad s = squads[i];
            if (s.FactionsId != factionId)
            {
                continue;
            }

            for (int j = 0; j < s.Units.Count; j++)
            {
                Unit u = s.Units[j];
                int corpsType = u.PartBattleUnitInfo.UnitInfo.subType;
                if (m_energyDic.ContainsKey(corpsType))
                {
                    energy += m_energyDic[corpsType]/m_summonNumDic[corpsType];
                }
            }
        }

        return energy;
    }

    /// <summary>
    /// Counts living units across all squads of the local faction.
    /// </summary>
    public int GetPlayerSoldiersNum()
    {
        int livingCounter = 0;
        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; i++)
        {
            Squad s = squads[i];
            if (s.FactionsId != BattleDataCenter.Instance.CtrledPlayerFactionId)
            {
                continue;
            }

            for (int j = 0; j < s.Units.Count; j++)
            {
                if (s.Units[j].IsLivingThing)
                {
                    livingCounter++;
                }
            }
        }

        return livingCounter;
    }
}
