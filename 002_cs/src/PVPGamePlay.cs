/*
 * Runs one PVP battle scene as a singleton MonoBehaviour. Awake reads the time and population
 * limits from config, subscribes to Messenger events and shows a close button only in offline
 * modes. Each lockstep logic update counts the timer down and recounts both sides' population.
 * When time runs out or the tower check passes, it broadcasts MSG_FIGHT_END, which DoBattleEnd
 * handles only once. In normal mode the tower losses go into a shared end request, which is
 * settled locally offline or sent to the server with frame hashes online; in replay mode a quit
 * dialog appears instead.
 */
using Framework;
using LockStep;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using cs;
using dataconfig;
using Network;

public class PVPGamePlay : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; CanSummonSolider reads the shared food values through
    /// it rather than through this.
    /// </summary>
    public static PVPGamePlay Instance;
    /// <summary>
    /// Starting countdown value from config; SendBattleResult subtracts the remaining time from it
    /// to get the elapsed attack time.
    /// </summary>
    private float CountTimerMax;
	[HideInInspector]
    public float CoutdownTimer = 30f;
    public int initFoodLimit { get; set; }
    public int extraFoodLimit { get; set; }   
    /// <summary>
    /// Population cap used by CanSummonSolider; for example, an initial limit of 20 plus an extra 5
    /// gives 25.
    /// </summary>
    public int maxFoodLimit { get { return initFoodLimit + extraFoodLimit; } }
	public int extraFoodLimitLv = 0;
    /// <summary>
    /// CalculateCurPopulation overwrites this on every logic update, so an increment made in
    /// CanSummonSolider lasts only until the next recount.
    /// </summary>
    public int curFood = 0;
    public GameObject CloseButton;
    public List<GameObject> hideViewsAtEnding;
    public PVPScoringLevel scoringView;
    /// <summary>
    /// One end request is reused for the whole battle: SendBattleResult fills its tower lists, and
    /// WaitToSettleAgain resends the same object.
    /// </summary>
    cs.CSPVPEndReq req = new cs.CSPVPEndReq();
    /// <summary>
    /// DoBattleEnd sets this to FightEnd, after which onMSG_FIGHT_END ignores repeated end
    /// broadcasts.
    /// </summary>
    public PvpGameState gamestate = PvpGameState.FightPrepare;
    MessageLackDlg mDialog;
    /// <summary>
    /// Copy of the elapsed time sent in req; local ranking and the scoring panel's leftTime use it.
    /// </summary>
    int attackTime;
    int retryTime = 0;

    /// <summary>
    /// Keeps OnReplayEnd from opening its quit dialog more than once.
    /// </summary>
    bool m_isReplayEndWindowShowed = false;

	public enum PvpGameState
	{
		FightPrepare,
		Playing,
		FightEnd,

	}

    /// <summary>
    /// Rounds the remaining seconds up before formatting, so 65.2 seconds shows as 01:06. Only the
    /// Minutes and Seconds parts are printed, so whole hours do not appear.
    /// </summary>
    public string ToStringWithFormat1()
    {
        TimeSpan timer = TimeSpan.FromSeconds(Mathf.Ceil(CoutdownTimer));
        return string.Format("{0:00}:{1:00}", timer.Minutes, timer.Seconds);
    }

    /// <summary>
    /// Clears the singleton and removes each listener that Awake added, so events no longer reach
    /// this destroyed instance.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;
        Messenger.RemoveListener("MSG_PVP_FIGHT_END_IN_SERVER", onMSG_PVP_FIGHT_END_IN_SERVER);
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        Messenger.RemoveListener<int, int, bool>("MSG_SOLIDER_SUMMONED", OnMSG_SOLIDER_SUMMONED);
        Messenger.RemoveListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_BATTLE_UNIT_KILLED);
        Messenger.RemoveListener("MSG_FIGHT_END", onMSG_FIGHT_END);
        Messenger.RemoveListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);
        ReplayManager.Unload();
    }

    void Awake()
    {
        // Turns off the network wrapper's connection-trouble popup while this battle scene is
        // loaded.
        NetworkWrapper.Instance.ConnectionTroublesPopupEnabled = false;
        // Runs before Instance is assigned; it only preloads prefabs and creates the hidden
        // scoring view.
        Preload();
        Instance = this;        
        gamestate = PvpGameState.FightPrepare;
        Messenger.AddListener("MSG_PVP_FIGHT_END_IN_SERVER", onMSG_PVP_FIGHT_END_IN_SERVER);
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        Messenger.AddListener<int, int, bool>("MSG_SOLIDER_SUMMONED", OnMSG_SOLIDER_SUMMONED);
        Messenger.AddListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_BATTLE_UNIT_KILLED);
        Messenger.AddListener("MSG_FIGHT_END", onMSG_FIGHT_END);
        Messenger.AddListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);

        // int.Parse throws if the config text is not an integer, so both limits must be stored as
        // whole numbers.
        string timeLimitText = ResBinData.Instance.GetDictionary("PVPTimeLimit");
        CoutdownTimer = int.Parse(timeLimitText);
        CountTimerMax = CoutdownTimer;
        string maxPopulationText = ResBinData.Instance.GetPVPDictionary("MaxPopulation");
        initFoodLimit = int.Parse(maxPopulationText);
        // The close button is shown only in offline modes with no battle guide running; in every
        // other case it is hidden if it exists.
        if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.OffLine
            || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine)
        {
			if (CloseButton != null)
			{
                if (BattleGuideManage.Instance == null)
                {
                    CloseButton.SetActive(true);
                    UIEventListener.Get(CloseButton).onClick = OnClickClose;
                }
                else
                {
                    CloseButton.SetActive(false);
                }
			}
        }
        else
        {
			if (CloseButton != null) 
			{
                CloseButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens a confirm dialog. Confirming leaves the battle; cancelling just destroys the dialog.
    /// </summary>
    void OnClickClose(GameObject go)
	{
        mDialog = MessageLackDlg.Create(string.Empty, GameTools.GetText("StopBattleNow"), OnConfirmClose, OnCanelClose, null);
    }

    /// <summary>
    /// Sets the return mode to 0, starts the switch to the creation map, then destroys the dialog
    /// through OnCanelClose.
    /// </summary>
    void OnConfirmClose()
	{
        LevelCreation.SetReturnMode_FromPVP(0);
        BackToCreation();
        OnCanelClose();
    }

    void OnCanelClose()
	{
        if (mDialog != null)
		{
            Destroy(mDialog.gameObject);
        }
    }

    /// <summary>
    /// Called with the elapsed logic time for each lockstep update. For example, a 180 second limit
    /// ticked by 0.1 reaches zero after 1800 ticks. In the tick where the timer runs out, the tower
    /// check can broadcast a second time; the gamestate guard in onMSG_FIGHT_END makes that second
    /// broadcast a no-op.
    /// </summary>
    void onMSG_COREPLAY_LOGIC_UPDATE(float time)
    {
        // While a battle guide is active the timer is frozen, but the population and tower checks
        // still run.
        if (BattleGuideManage.Instance == null)
        {
            CoutdownTimer -= time;
        }
        if (CoutdownTimer <= 0)
        {
            Messenger.Broadcast("MSG_FIGHT_END");  //强制结束
            // Unsubscribing stops later ticks from broadcasting the end again; the population and
            // tower checks below still run for this tick.
            Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        }
        CalculateCurPopulation(); //实时更新人口信息
        if (IsLostAllTurretTower())
        {
            Messenger.Broadcast("MSG_FIGHT_END");
        }
    }

    void onMSG_FIGHT_END()
    {
        // Guard that makes the end sequence run once, however many sources broadcast
        // MSG_FIGHT_END.
        if (gamestate == PvpGameState.FightEnd) return;
        DoBattleEnd();
    }

    /// <summary>
    /// Reads BossReward from config and grants it to the killer. The controlled player gets a tip
    /// plus energy added at the SpawnBoss object's position. The single enemy gets energy through
    /// OppoValidater. Any other faction gets nothing, and only the log runs.
    /// </summary>
    public void SetBossKillReward(int factionId)
    {
        string rewardText = ResBinData.Instance.GetPVPDictionary("BossReward");
        int reward = int.Parse(rewardText);
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            MessageTips.CreateCustomTips(ResBinData.Instance.GetPVPDictionary("BossKilledTips1"), BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId), null);
            // GameObject.Find returns null when no active object has this name, so the scene needs
            // an active SpawnBoss here.
            Transform trans = GameObject.Find("SpawnBoss").transform;
            PvpEnergyDataManager.Instance.AddEnemyKillEnegry(trans.position, reward);
        }
        else if (factionId == BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId())
        {
            MessageTips.CreateCustomTips(ResBinData.Instance.GetPVPDictionary("BossKilledTips2"), BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId), null);
            OppoValidater.Instance.AddEnergy(reward);
        }

        if(LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour(string.Format("Boss Killed By FactionId: {0}", factionId), 0);
        }
    }

    /// <summary>
    /// Computer-team units give their full killEnergy to the killer's side. Other units give only
    /// killEnergy times AssistKillPercent, and only when the killer faction's manual squad center
    /// is within AssistKillRange of the kill position. For example, killEnergy 15 with a percent of
    /// 0.5 gives 7.5, which the int cast truncates to 7.
    /// </summary>
    public void SetUnitKillReward(UnitKilledMsg unitKilledMsg)
    {
        int factionId = unitKilledMsg.killerFactionId;
        float energy = unitKilledMsg.UnitInfo.killEnergy;
        if (unitKilledMsg.teamType == UnitTeamType.Computer)
        {
            if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            {
                PvpEnergyDataManager.Instance.AddEnemyKillEnegry((int)energy);
                Messenger.Broadcast<LSDeterminismTester.EnergyType, bool, int>("MSG_PVP_ENERGY_GAIN", LSDeterminismTester.EnergyType.Kill, true, (int)energy);
            }
            else if (factionId == BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId())
            {
                OppoValidater.Instance.AddEnergy((int)energy);
                Messenger.Broadcast<LSDeterminismTester.EnergyType, bool, int>("MSG_PVP_ENERGY_GAIN", LSDeterminismTester.EnergyType.Kill, false, (int)energy);
            }
        }
        else
        {
            string percentText = ResBinData.Instance.GetPVPDictionary("AssistKillPercent");
            // The invariant culture makes the config's decimal point parse the same way under
            // every device locale.
            float assistPercent = float.Parse(percentText, System.Globalization.CultureInfo.InvariantCulture);
            string rangeText = ResBinData.Instance.GetPVPDictionary("AssistKillRange");
            float assistRange = float.Parse(rangeText, System.Globalization.CultureInfo.InvariantCulture);
            energy = energy * assistPercent; 
            Vector3 center = CorePlayManager.Instance.GetManulSquadCenter(factionId);  
            // Squared distances avoid a square root. assistRange must be the range itself, not its square.
            if ((center-unitKilledMsg.position).sqrMagnitude <= assistRange*assistRange )
            {
                if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
                {
                    PvpEnergyDataManager.Instance.AddEnemyKillEnegry((int)energy);
                    Messenger.Broadcast<LSDeterminismTester.EnergyType, bool, int>("MSG_PVP_ENERGY_GAIN", LSDeterminismTester.EnergyType.Assist, true, (int)energy);
                }
                else if (factionId == BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId())
                {
                    OppoValidater.Instance.AddEnergy((int)energy);
                    Messenger.Broadcast<LSDeterminismTester.EnergyType, bool, int>("MSG_PVP_ENERGY_GAIN", LSDeterminismTester.EnergyType.Assist, false, (int)energy);
                }
            }
        }

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour(string.Format("Boss Killed By FactionId: {0}", factionId), 0);
        }
    }

    /// <summary>
    /// Sets both state machines to FightEnd first, so end broadcasts that arrive later are ignored.
    /// It then stops the lockstep update and the battle UI before settling. Normal mode sends the
    /// result, Replay mode opens the replay-end dialog, and any other work mode does neither.
    /// </summary>
    void DoBattleEnd()
    {        
        gamestate = PvpGameState.FightEnd;
        ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightEnd;
        CorePlayManager.Instance.StopLogicUpdate();
        UI.Instance.StopBattle();
        OnGameOverProcess();
        if(BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
            SendBattleResult();
        else if(BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay)
        {
            OnReplayEnd();
        }
    }

    /// <summary>
    /// Turns dead tower slots into the request's LoseID (own towers) and DestroyID (enemy towers).
    /// Slots 0 and 1 count as the left side and slots 2 and 3 as the right side, so the mapping
    /// flips with the controlled player's side.
    /// </summary>
    void SendBattleResult()
    {
        if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
        {
            if (!PVPBattleUITop.Instance.TopGameObject[0].IsAlive)
            {
                req.LoseID.Add(2);
            }
            if (!PVPBattleUITop.Instance.TopGameObject[1].IsAlive)
            {
                req.LoseID.Add(1);
            }
            if (!PVPBattleUITop.Instance.TopGameObject[2].IsAlive)
            {
                req.DestroyID.Add(1);
            }
            if (!PVPBattleUITop.Instance.TopGameObject[3].IsAlive)
            {
                req.DestroyID.Add(2);
            }        
        }
        else if (PVPComLoader.CtrledPlayerSide == PlayerSide.Right)
        {
            if (!PVPBattleUITop.Instance.TopGameObject[0].IsAlive)
            {
                req.DestroyID.Add(2);
            }
            if (!PVPBattleUITop.Instance.TopGameObject[1].IsAlive)
            {
                req.DestroyID.Add(1);
            }
            if (!PVPBattleUITop.Instance.TopGameObject[2].IsAlive)
            {
                req.LoseID.Add(1);
            }
            if (!PVPBattleUITop.Instance.TopGameObject[3].IsAlive)
            {
                req.LoseID.Add(2);
            }
        }
        // Elapsed seconds, truncated: a 180 second limit with 42.6 seconds left gives 137.
        req.AttackTime = (int)(CountTimerMax - CoutdownTimer);
        req.Version = 111;
        attackTime = req.AttackTime;
        // Offline modes settle without the server. Result codes match DealBattleSettlement: 1 is
        // victory, 2 defeat and 3 draw. For example, one own tower lost against two enemy towers
        // destroyed compares 1 with 2, giving result 1.
        if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.OffLine || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine)
        {
            int result = 1;
            if (req.LoseID.Count > req.DestroyID.Count)
            {
                result = 2;
            }
            else if (req.LoseID.Count == req.DestroyID.Count)
            {
                result = 3;
            }
            else
            {
                result = 1;
            }
            LocalBattleSettle(result, req.DestroyID.Count);
        }
        else
        {
            // The frame hash report goes out first, with no callback. FrameID and Hash are filled
            // side by side in key enumeration order, so each index pairs a frame with its hash.
            cs.CSReportFrameHashReq hashreqMsg = new cs.CSReportFrameHashReq();
            var hashDic = CorePlayManager.Instance.HashDic;
            foreach (var item in hashDic.Keys)
            {
                hashreqMsg.FrameID.Add(item);
                hashreqMsg.Hash.Add(hashDic[item]);
            }
			
			GameKernel.Get<BussicnessServer>().SendMsg(
				(uint)EnmCmdID.CS_REPORT_FRAME_HASH_REQ, 
				hashreqMsg, 
				null, 
				string.Empty);
			
			// OnPVPEnding handles the reply and may resend this same req.
			GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_PVP_END_REQ,
                req,                
                OnPVPEnding,
                string.Empty);
        }
    }
    
    /// <summary>
    /// Builds the end response locally. The time and tower ranks come from config lookups keyed by
    /// result plus attackTime or the destroyed tower count; the total rank comes from their summed
    /// scores, and points and honour stay zero. Settlement then runs the same way as for a server
    /// reply.
    /// </summary>
    void LocalBattleSettle(int result,int TowerNum)
    {
        cs.CSPVPEndRes res = new cs.CSPVPEndRes();
        res.IsWin = result;
        PvpTimeValue timerank = ResBinData.Instance.GetPvpTimeByRT(res.IsWin, attackTime);
        res.TimeRank = timerank.rank;
        PvpTowerValue towerrank = ResBinData.Instance.GetPvpTowerByRT(res.IsWin, TowerNum);
        res.TowerRank = towerrank.rank;
        res.Points = 0;
        res.TotalRank = ResBinData.Instance.GetPvpFinalRankByScore(timerank.score+towerrank.score);
        res.Honour = 0;      
        Framework.GameKernel.StartMonoCoroutine(DealBattleSettlement(res));
    }

    /// <summary>
    /// Transport success with Status 0 starts settlement. Any other Status counts a retry and
    /// resends the unchanged req after one second through WaitToSettleAgain. A transport failure
    /// logs the error, shows an error dialog and returns to the creation map on OK.
    /// </summary>
    void OnPVPEnding(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            var pvpendres = PackCodec.Deserialize<cs.CSPVPEndRes>(recvMsg);
            if (pvpendres.Status == 0)
            {
                Framework.GameKernel.StartMonoCoroutine(DealBattleSettlement(pvpendres));
            }
            else
            {
                retryTime++;
                Framework.GameKernel.StartMonoCoroutine(WaitToSettleAgain(1.0f));
            }
        }
        else
        {
            Logger.LogError("PVP settlement error: " + result, LogLevel.Error, "NONE");
            MessageValidationDlg.CreateYesValidation(string.Empty, "Pvp_scoring_error1", "OK", BackToCreation, null, null);
        }
    }

    void BackToCreation()
    {
        SceneSwitch.Switch_smallPicture("CreationMap", ArcadeToCreationScene.PictureEnum.e_attack_lose);
    }

    IEnumerator WaitToSettleAgain(float timer)
    {
        yield return new WaitForSeconds(timer);
        GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_PVP_END_REQ,
                req,
                OnPVPEnding,
                string.Empty); 
    }

    /// <summary>
    /// Fills the panel data, broadcasts the scoring events and counts destroyed enemy towers. The
    /// ending then runs on a timeline: 3 seconds, the result banner, 1.5 seconds, then
    /// StartSettlement waits 1.5 more. The scoring panel therefore opens 6 seconds after this
    /// starts.
    /// </summary>
    IEnumerator DealBattleSettlement(cs.CSPVPEndRes result)
    {
        PvpScoringAwardData awardData = new PvpScoringAwardData();
        awardData.isWin = result.IsWin;
        awardData.battle_rank = result.TotalRank;
        awardData.award_elo = result.Points;
        awardData.leftTime = attackTime;
        awardData.timeRank = result.TimeRank;
        awardData.towerRank = result.TowerRank;
        awardData.honour = result.Honour;
        if (awardData.isWin == 1)
        {
            // The lose-list and timing event goes out only on a win; the destroy-list event below
            // goes out for every result.
            Messenger.Broadcast<List<int>, int, float>("MSG_PVP_BATTLE_SCORING", req.LoseID, req.AttackTime,CoutdownTimer);
        }
        Messenger.Broadcast<List<int>, int>("MSG_PVP_BATTLE_SCORING2", req.DestroyID, result.IsWin);
		// Counts dead enemy slots (2 and 3 for the left player, 0 and 1 for the right player), the
		// same slots that fill DestroyID.
		int occuNum = 0;
        if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
        {
            if (!PVPBattleUITop.Instance.TopGameObject[2].IsAlive)
            {
                occuNum++;
            }
            if (!PVPBattleUITop.Instance.TopGameObject[3].IsAlive)
            {
                occuNum++;
            }
        }
        else if (PVPComLoader.CtrledPlayerSide == PlayerSide.Right)
        {
            if (!PVPBattleUITop.Instance.TopGameObject[0].IsAlive)
            {
                occuNum++;
            }
            if (!PVPBattleUITop.Instance.TopGameObject[1].IsAlive)
            {
                occuNum++;
            }
        }
		awardData.occuTowerNum = occuNum;

        // Result code 1 shows the victory banner, 2 defeat and 3 draw; any other value shows no
        // banner, but the panel still opens.
        yield return new WaitForSeconds(3.0f);
        if (awardData.isWin == 1)
        {
            SetVictory();
        }
        else if (awardData.isWin == 2)
        {
            SetDefeated();
        }
        else if (awardData.isWin == 3)
        {
            SetDraw();
        }
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(StartSettlement(1.5f,awardData));
    }

    IEnumerator StartSettlement(float timer,PvpScoringAwardData awardData)
    {
        yield return new WaitForSeconds(timer);
        HideUIViewsAtEnding();
        PopScoringPanel(awardData);
    }

    /// <summary>
    /// Slides each listed view 400 local units up over 0.3 seconds, keeping its x and z; a null
    /// list is skipped.
    /// </summary>
    void HideUIViewsAtEnding()
    {
        if (hideViewsAtEnding != null)
        {
            int count = hideViewsAtEnding.Count;
            Vector3 child;
            float y;
            float z;
            for (int i = 0; i < count; i++)
            {
                child = hideViewsAtEnding[i].transform.localPosition;
                y = child.y;
                z = child.z;
                TweenPosition.Begin(hideViewsAtEnding[i], 0.3f, new Vector3(child.x, y + 400, z));
            }
        }
    }

    /// <summary>
    /// Reuses the hidden view created in Preload and creates a new one only if that view is gone.
    /// </summary>
    public void PopScoringPanel(PvpScoringAwardData awardData)
    {
        if (scoringView == null)
        {
            scoringView = PVPScoringLevel.Create();
        }
        scoringView.SetView(awardData);
    }

    /// <summary>
    /// Returns the number of units actually summoned, or -1 when the summon is refused. If the full
    /// batch exceeds the population room, the count is cut to what fits and the cost is scaled per
    /// unit. For example, peopleSize 2, count 5, cost 50, cap 20 and current 14 leave room 6; at 2
    /// population and 10 energy per unit, that gives 3 units for 6 population and 30 energy.
    /// Population and energy are spent only when both the room and the energy suffice.
    /// </summary>
    public int CanSummonSolider(cs.EnmCorpsType type,int level,int cnt)
    {
        int corpsId = CorePlayManager.Instance.GetCorpsIdFromCorpsType(type, level);
        int population = ResBinData.Instance.GetBattleUnit(corpsId).peopleSize * cnt;
        // The configured cost is treated as the cost of the whole requested count; the reduction
        // below divides it by cnt to get a per-unit cost.
        int cost = ResBinData.Instance.GetCorpsConfig((int)type, level).summonCost;
        bool enegry = false;
        bool food = false;
        if (PVPGamePlay.Instance.maxFoodLimit - PVPGamePlay.Instance.curFood >= population)
        {
            food = true;
        }
        else
        {
            int remainPopu = PVPGamePlay.Instance.maxFoodLimit - PVPGamePlay.Instance.curFood;
            // With no room left, population and cost keep their full values and food stays false.
            if (remainPopu > 0)
            {
                int costPerSingle = cost / cnt;
                int popPerSingle = population / cnt;
                // Integer division rounds down, so a partial unit never fits: room 5 at 2 per unit
                // gives 2 units.
                int hisumNum = remainPopu / popPerSingle;
                population = hisumNum * popPerSingle;
                cost = hisumNum * costPerSingle;
                cnt = hisumNum;
                if (cnt > 0)
                {
                    food = true;                   
                }

                if (LSDeterminismTester.NeedLogLogicBehaviour)
                {
                    if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
                    {
                        LSDeterminismTester.LogLogicBehaviour(string.Format("Left Trigger Population Fill Up ,cost enery : {0} /summon num: {1}", cost , cnt), 0);
                    }
                    else
                    {
                        LSDeterminismTester.LogLogicBehaviour(string.Format("Right Trigger Population Fill Up ,cost enery : {0} /summon num: {1}", cost , cnt), 0);
                    }
                }
            }
        }
        // Energy is checked against the cost after any reduction above.
        if (PvpEnergyDataManager.Instance.CurEnegryNum - cost >= 0)
        {
            enegry = true;
        }
        if (enegry )
        {
            if(food)
            {
                PVPGamePlay.Instance.curFood += population;
                PvpEnergyDataManager.Instance.CostEnegry(cost);
                return cnt;
            }
        }

        if (PVPGamePlay.Instance.maxFoodLimit - PVPGamePlay.Instance.curFood < population)
        {
            MessageTips.CreateWarningTips("人口已达上限", null);
        }

        // Determinism logging records each reason for a refusal, prefixed with the controlled
        // player's side.
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
            {
                if (PVPGamePlay.Instance.maxFoodLimit - PVPGamePlay.Instance.curFood < population)
                {
                    LSDeterminismTester.LogLogicBehaviour(string.Format("Left Summon Denied For Population {0} / {1} / {2}", population, PVPGamePlay.Instance.curFood, PVPGamePlay.Instance.maxFoodLimit), 0);
                }
                if (PvpEnergyDataManager.Instance.CurEnegryNum - cost < 0)
                {
                    LSDeterminismTester.LogLogicBehaviour(string.Format("Left Summon Denied For Energy {0} / {1}", cost, PvpEnergyDataManager.Instance.CurEnegryNum), 0);
                }
            }
            else
            {
                if (PVPGamePlay.Instance.maxFoodLimit - PVPGamePlay.Instance.curFood < population)
                {
                    LSDeterminismTester.LogLogicBehaviour(string.Format("Right Summon Denied For Population {0} / {1} / {2}", population, PVPGamePlay.Instance.curFood, PVPGamePlay.Instance.maxFoodLimit), 0);
                }
                if (PvpEnergyDataManager.Instance.CurEnegryNum - cost < 0)
                {
                    LSDeterminismTester.LogLogicBehaviour(string.Format("Right Summon Denied For Energy {0} / {1}", cost, PvpEnergyDataManager.Instance.CurEnegryNum), 0);
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Picks the banner by comparing the two sides' tower counts from the controlled player's point
    /// of view: more towers than the other side wins, fewer loses, and equal counts draw.
    /// </summary>
    void SetGameResult()
    {
        if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
        {
            int left = PVPBattleUITop.Instance.GetLeftSideTowerNum();
            int right = PVPBattleUITop.Instance.GetRightSideTowerNum();

            if (left > right)
            {
                SetVictory();
            }
            else if (left < right)
            {
                SetDefeated();
            }
            else
            {
                SetDraw();
            }
        }
        else if (PVPComLoader.CtrledPlayerSide == PlayerSide.Right)
        {
            int left = PVPBattleUITop.Instance.GetLeftSideTowerNum();
            int right = PVPBattleUITop.Instance.GetRightSideTowerNum();

            if (left < right)
            {
                SetVictory();
            }
            else if (left > right)
            {
                SetDefeated();
            }
            else
            {
                SetDraw();
            }
        }
    }

    void SetVictory()
    {
        AudioController.Play("Bark_Ply_Victory_Rnd");
        AudioController.Play("Mus_Jingle_Win");
        UI.Instance.Victory.SetActive(true);
        ClassicGameplay.Instance.PlayFireworks();
        GenericTool.TweenScaleBump(UI.Instance.Victory, 2.2f * Vector3.one, 0.2f, 1.2f, 0.9f);
    }

    void SetDefeated()
    {
        AudioController.Play("Mus_Jingle_Loose");
        UI.Instance.GameOver.SetActive(true);
        GenericTool.TweenScaleBump(UI.Instance.GameOver, 2.2f * Vector3.one, 0.2f, 1.2f, 0.9f);
    }

    /// <summary>
    /// A draw plays the same bark and jingle as a victory but shows the Draw banner.
    /// </summary>
    void SetDraw()
    {
        AudioController.Play("Bark_Ply_Victory_Rnd");
        AudioController.Play("Mus_Jingle_Win");
        UI.Instance.Draw.SetActive(true);
        GenericTool.TweenScaleBump(UI.Instance.Draw, 2.2f * Vector3.one, 0.2f, 1.2f, 0.9f);
    }

    /// <summary>
    /// Hides the top corner anchors and waits 3 seconds. It then fades obj and each UISprite
    /// beneath it to zero alpha over 0.5 seconds, and deactivates obj once the fade has had time to
    /// finish.
    /// </summary>
    IEnumerator ClearUIFeedback(GameObject obj)
    {
        UI.Instance.AnchorTopLeft.SetActive(false);
        UI.Instance.AnchorTopRight.SetActive(false);
        yield return new WaitForSeconds(3f);
        TweenAlpha.Begin(obj, 0.5f, 0);
        foreach (UISprite t in obj.GetComponentsInChildren<UISprite>())
        {
            TweenAlpha.Begin(t.gameObject, 0.5f, 0);
        }
        yield return new WaitForSeconds(0.5f);
        obj.SetActive(false);
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so an energy system that is already hidden is
    /// skipped.
    /// </summary>
    void OnGameOverProcess()
    {
        GameObject energySystem = GameObject.Find("PVPEnegrySystem");
        if (energySystem!=null)
        {
            energySystem.SetActive(false);
        }
        if (ClassicGameplay.Instance.LevelTime != null)
        {
            ClassicGameplay.Instance.LevelTime.HandOver(false);
        }
    }

    /// <summary>
    /// The coroutine runs on this component, so destroying or deactivating this object before the
    /// delay ends stops it, and obj is then not destroyed.
    /// </summary>
    public void DelayRemoveEffect(GameObject obj, float time)
    {
        StartCoroutine(RemoveEffect(obj,time));
    }
    
    public IEnumerator RemoveEffect(GameObject obj,float time)
    {
        yield return new WaitForSeconds(time);
        GameObject.Destroy(obj);
    }

    /// <summary>
    /// Routes the server's end notice into the same guarded MSG_FIGHT_END path as a local timeout.
    /// </summary>
    void onMSG_PVP_FIGHT_END_IN_SERVER()
    {
        Messenger.Broadcast("MSG_FIGHT_END");
    }

    void onMSG_BATTLE_UNIT_KILLED(UnitKilledMsg unitkillmsg)
    {
        // Units with subtype 266 are rewarded through the boss path; every other kill goes through
        // the normal and assist energy rules.
        if (unitkillmsg.UnitInfo.subType == 266)
        {
            SetBossKillReward(unitkillmsg.killerFactionId);
        }
        else
        {
            SetUnitKillReward(unitkillmsg);
        }
    }

    /// <summary>
    /// Each summon event sets the state to Playing, whatever it was before; the arguments are not
    /// used.
    /// </summary>
    void OnMSG_SOLIDER_SUMMONED(int type, int count, bool isPlayerSummon)
    {
        gamestate = PvpGameState.Playing;
    }

    /// <summary>
    /// Called from Awake; it also creates the scoring view up front and hides it, so
    /// PopScoringPanel can reuse it at the end.
    /// </summary>
    void Preload()
    {
        Logger.Log("TIME start Precache prefab: " + Time.realtimeSinceStartup, LogLevel.Info, Predefine.LOG_FILETER_TIMER);
        GameObjectExtension.PreloadPrefab("Feedbacks/TankDestroyed");//战场坦克
        GameObjectExtension.PreloadPrefab("Feedbacks/TankTurret");//战场罐头
        GameObjectExtension.PreloadPrefab("TargetTank");//瞄准坦克
        GameObjectExtension.PreloadPrefab("TankLoad");//坦克载入
        GameObjectExtension.PreloadPrefab("Feedbacks/ShootLine");
        GameObjectExtension.PreloadPrefab("Feedbacks/ShadowLine");
        GameObjectExtension.PreloadPrefab("Feedbacks/ShadowTurret");
        GameObjectExtension.PreloadPrefab("Feedbacks/TurretHitGround");
        GameObjectExtension.PreloadPrefab("Feedbacks/TankExplosion");
        GameObjectExtension.PreloadPrefab("Feedbacks/PlayerSquadUI");

        GameObjectExtension.PreloadPrefab("Feedbacks/Track");
        GameObjectExtension.PreloadPrefab("TargetTurret");
        GameObjectExtension.PreloadPrefab("Feedbacks/Smoke");
        scoringView = PVPScoringLevel.Create();
        scoringView.gameObject.SetActive(false);
    }
    /// <summary>
    /// Public setup step. It resets paused audio, starts the current level's music, centers the
    /// camera on the current squad and sets the camera size to 25.
    /// </summary>
    public void Initialize()
    {
        AudioController.ClearPaused();
        MusicsManager.Instance.PlayNormalMusic(GlobalsVariables.strCurLevelName, true);
        Vector3 centerPos = UI.Instance.ShowCurrentSquad();
        ClassicGameplay.Instance.CreateFireWork();
        
        UI.Instance.SetCameraPosition(centerPos);
        UI.Instance.SetCamSize(25);
    }

    /// <summary>
    /// Fires on the first lockstep frame; scene init is broadcast one second after the fade starts.
    /// </summary>
    void OnLogicFirstFrameReceived()
    {
        StartCoroutine(TransitionIn());
    }

    IEnumerator TransitionIn()
    {
        StartCoroutine(CameraFade.ShowFadeE(PVPComLoader.Instance.TransitionType));
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("MSG_SCENE_INIT_COMPLETE");
    }

    bool IsLostAllTurretTower()
    {
        return PVPBattleUITop.Instance.IsTimingForSettlement();
    }

    /// <summary>
    /// Recounts both sides' population from live soldiers on each tick. While the controlled
    /// player's count is zero, the all-troops-dead message is sent on every tick.
    /// </summary>
    void CalculateCurPopulation()
    {
        curFood = CorePlayManager.Instance.GetManualSoldiersFood(BattleDataCenter.Instance.CtrledPlayerFactionId);
        OppoValidater.Instance.OppoCurFood = CorePlayManager.Instance.GetOppoSoldiersFood();
        if (curFood == 0)
        {
            Messenger.Broadcast("MSG_PVP_ALL_TROOPS_DEAD");
        }
    }

    /// <summary>
    /// For the controlled player's faction, returns the opposite of its side; for any other
    /// faction, returns the controlled player's own side. For example, a controlled player on the
    /// left gets Right for its own faction and Left for the enemy's.
    /// </summary>
    public PlayerSide GetOppoSide(int factionId)
    {
        PlayerSide side;
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
            {
                side = PlayerSide.Right;
            }
            else
            {
                side = PlayerSide.Left;
            }
        }
        else
        {
            if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
            {
                side = PlayerSide.Left;
            }
            else
            {
                side = PlayerSide.Right;
            }
        }
        return side;
    }

    /// <summary>
    /// Runs when a replay reaches its end; the flag stops a second call from opening another
    /// dialog.
    /// </summary>
    public void OnReplayEnd()
    {
        if(m_isReplayEndWindowShowed) return;

        m_isReplayEndWindowShowed = true;
        MessageValidationDlg.CreateYesValidation(string.Empty, "REPLAY_1", "QUIT", onQuitReplay, null, null);
    }

    /// <summary>
    /// Leaves the replay by entering the local player's own creation map.
    /// </summary>
    void onQuitReplay()
    {
        MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
    }
}
