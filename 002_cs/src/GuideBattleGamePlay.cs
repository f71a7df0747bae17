/*
 * Runs the guided tutorial battle scene from loading to settlement. Awake registers the singleton
 * and the message listeners, and Initialize preloads assets and starts TransitionIn, which frames
 * the camera, fades in and broadcasts the scene-init and fight-start messages. The fight ends
 * through MSG_FIGHT_END or MSG_BATTLE_GIVEUP, both leading to DoBattleEnd; MSG_FIGHT_END comes
 * from Update when every player soldier is lost, or from a failed occupation of circle 1. In
 * normal mode DoBattleEnd sends a battle award request, and its reply drives DealBattleSettlement,
 * the victory or game-over display and the next scene load; in replay mode it opens a quit dialog
 * instead. The report fields come from the building destroy order and state dictionary in
 * BattleDataCenter, and m_fightHasEnded and battleAwardGot keep the end and the settlement from
 * running twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cs;
using dataconfig;
using Framework;
using Network;
using UnityEngine;

public class GuideBattleGamePlay : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; GetDropIds reads DropCards through it rather than
    /// through this.
    /// </summary>
    public static GuideBattleGamePlay Instance;
    
    public float TimeToCombo = 5.0f;
    public GoAction.Direction Orientation;

    /// <summary>
    /// Reset to false by Initialize and set to true only by SetVictory.
    /// </summary>
    public bool GameEnded;
    /// <summary>
    /// Card ids collected during the fight; GetDropIds returns a copy of this list, not the list
    /// itself.
    /// </summary>
    public List<int> DropCards = new List<int>();
    public int PiecesWon = 0;

    /// <summary>
    /// Makes OnReplayEnd open its dialog at most once per scene.
    /// </summary>
    private bool m_isReplayEndWindowShowed = false;
    
    /// <summary>
    /// InitialSoldierID and InitialSoldierLV are looked up in the corps config in StartBattleUI to
    /// get the unit id of the soldier summoned when the car opens.
    /// </summary>
    public int InitialSoldierID = 712;
    public int InitialSoldierLV = 1;

    /// <summary>
    /// Set by the first award reply, whether it succeeded or failed, so any later reply is ignored.
    /// </summary>
    private bool battleAwardGot = false;
    /// <summary>
    /// Set to true only at the end of StartBattleUI; read through IsStartBattleAnimationEnd.
    /// </summary>
    private bool m_startBattleAnimationEnd = false;
    /// <summary>
    /// Set by DoBattleEnd and InstantlyWin. Both message handlers return early once it is set, so
    /// the repeated MSG_FIGHT_END broadcasts sent by Update run the end sequence only once.
    /// </summary>
    private bool m_fightHasEnded;
    /// <summary>
    /// Copied into ScoringAwardData.isGiveup, and it makes DealBattleSettlement skip its
    /// five-second wait.
    /// </summary>
    private bool m_isGiveup = false;

    /// <summary>
    /// Building ids of the three circles. GetBaseDestroiedOrder and GetDestroiedDepotsNum test the
    /// same values as the literals 15, 16 and 17, so changing an id here means changing it there as
    /// well.
    /// </summary>
    enum buildingIds
    {
        Circle1 = 15,
        Circle2 = 16,
        Circle3 = 17
    }

    private buildingIds[] CircleBuildings = { buildingIds.Circle1, buildingIds.Circle2, buildingIds.Circle3 };

    /// <summary>
    /// The three listeners added here must match the three removals in OnDestroy exactly, including
    /// the message strings, or a destroyed instance would still receive broadcasts.
    /// </summary>
    void Awake()
    {
        Instance = this;
        VersusScene.attackMyself = true;           

        Transform parent = this.transform.parent;
        // The hand tutorial root is loaded from Resources, parented to this object's parent and
        // renamed HandRoot.
        GameObject handRoot = Instantiate(Resources.Load("Tuto/HandTutoRoot")) as GameObject;
        handRoot.name = "HandRoot";
        handRoot.transform.parent = parent;
        // Places the hand root far off along the y axis at local y -50000.
        handRoot.transform.localPosition = new Vector3(0, -5.00e4f, 0);
        
        this.PiecesWon = 0;
        m_fightHasEnded = false;
        this.m_isGiveup = false;

        Messenger.AddListener("MSG_FIGHT_END", this.onMSG_FIGHT_END);
        Messenger.AddListener("MSG_BATTLE_GIVEUP", this.onBattleGiveup);
        Messenger.AddListener<int>("MSG_CIRCLE_OCCUPIED_FAILD", this.onMSG_CIRCLE_OCCUPIED_FAILED);
    }

    /// <summary>
    /// Unloads the replay manager and drops the same three listeners that Awake added before
    /// clearing the singleton.
    /// </summary>
    void OnDestroy()
    {
        ReplayManager.Unload();
        
        Messenger.RemoveListener("MSG_FIGHT_END", this.onMSG_FIGHT_END);
        Messenger.RemoveListener("MSG_BATTLE_GIVEUP", this.onBattleGiveup);
        Messenger.RemoveListener<int>("MSG_CIRCLE_OCCUPIED_FAILD", this.onMSG_CIRCLE_OCCUPIED_FAILED);

        Instance = null;
    }

    /// <summary>
    /// Only id 1 ends the fight, and every other id is ignored; the end goes through MSG_FIGHT_END,
    /// so the m_fightHasEnded guard applies.
    /// </summary>
    void onMSG_CIRCLE_OCCUPIED_FAILED(int id)
    {
            if (id == 1)
        {
            Messenger.Broadcast("MSG_FIGHT_END");
        }
    }

    public void Initialize()
    {
        // Preload runs first, so the prefabs and scripts are cached before TransitionIn starts
        // using the scene.
        Preload();

        GameEnded = false;

        AudioController.ClearPaused();
        MusicsManager.Instance.PlayNormalMusic(GlobalsVariables.strCurLevelName, true);

        // The level config is looked up by the battle level held in BattleDataCenter, and its id
        // becomes the request's scene id.
        dataconfig.levelinfo levelData = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);

        cs.CSStartLandReq req = new CSStartLandReq();
        req.DefenderPlayerID = BattleDataCenter.Instance.OpponentPlayerId;
        req.SceneId = levelData.id;

        // Runs as a coroutine, so Initialize returns at once while the transition goes on over the
        // next few seconds.
        StartCoroutine(TransitionIn());
    }

    void Preload()
    {
        // Timing logs bracket the prefab and script phases so preload cost shows under the timer
        // log filter.
        Logger.Log("TIME start Precache prefab: " + Time.realtimeSinceStartup, LogLevel.Debug, Predefine.LOG_FILETER_TIMER);
        GameObjectExtension.PreloadPrefab("Feedbacks/TankDestroyed");
        GameObjectExtension.PreloadPrefab("Feedbacks/TankTurret");
        GameObjectExtension.PreloadPrefab("TargetTank");
        GameObjectExtension.PreloadPrefab("TankLoad");
        GameObjectExtension.PreloadPrefab("Feedbacks/ShootLine");
        GameObjectExtension.PreloadPrefab("Feedbacks/ShadowLine");
        GameObjectExtension.PreloadPrefab("Feedbacks/ShadowTurret");
        GameObjectExtension.PreloadPrefab("Feedbacks/TurretHitGround");
        GameObjectExtension.PreloadPrefab("Feedbacks/TankExplosion");
        GameObjectExtension.PreloadPrefab("Feedbacks/PlayerSquadUI");
        GameObjectExtension.PreloadPrefab("Feedbacks/Track");
        GameObjectExtension.PreloadPrefab("TargetTurret");
        GameObjectExtension.PreloadPrefab("Feedbacks/Smoke");

        Logger.Log("TIME Precache scripts : " + Time.realtimeSinceStartup, LogLevel.Debug, Predefine.LOG_FILETER_TIMER);

        // Scripts listed by the battle loader are cached first, then the four tutorial scripts and
        // Def by name.
        foreach (string s in GuideBattleComLoader.Instance.ScriptsToPrecache)
            ScriptAssetsManager.Precache(s);

        ScriptAssetsManager.Precache("TutoFight1");
        ScriptAssetsManager.Precache("TutoMicroStart_1");
        ScriptAssetsManager.Precache("TutoCapture");
        ScriptAssetsManager.Precache("TutoMicroStart_2");

        ScriptAssetsManager.Precache("Def");
    }

    // Fill in the camera and call the fade
    IEnumerator TransitionIn()
    {
        // Timeline: 1 s, then the camera moves onto the current squad at size 35; 1 s, then the UI
        // camera is raised to depth 3 and the fade starts; 1 s, then MSG_SCENE_INIT_COMPLETE is
        // sent; 1 s more, plus 0.5 s if the depth must be restored, and then the battle starts,
        // about 4.5 s in all.
        yield return new WaitForSeconds(1f);

        Vector3 cameraPosition = UI.Instance.ShowCurrentSquad();
        UI.Instance.SetCameraPosition(cameraPosition);
        UI.Instance.SetCamSize(35.0f);

        yield return new WaitForSeconds(1f);

        Camera cameraUI = GameObject.Find("CameraUI").GetComponent<Camera>();
        // The original depth is kept so the UI camera can go back under the other cameras once the
        // fade is over.
        float oldDepth = cameraUI.depth;
        
        cameraUI.depth = 3;
        StartCoroutine(CameraFade.ShowFadeE(GuideBattleComLoader.Instance.TransitionType));

        yield return new WaitForSeconds(0.2f);

        yield return new WaitForSeconds(0.8f);

        Messenger.Broadcast("MSG_SCENE_INIT_COMPLETE");

        yield return new WaitForSeconds(1f);

        // When the original depth was already 3 there is nothing to restore, and the half-second
        // wait is skipped.
        if (cameraUI.depth != oldDepth)
        {
            yield return new WaitForSeconds(0.5f);
            cameraUI.depth = oldDepth;
        }

        UI.Instance.StartToBattle();
        Messenger.Broadcast("MSG_FIGHT_START");

        // Reports an attack-enemy task event with the values 1 and -1 to the task message center.
        Messenger.Broadcast<cs.EnmTaskMsgType, int, int>("MSG_TASK_DATAEYE_CENTER", EnmTaskMsgType.Task_AttackEnemy, 1, -1);
    }

    /// <summary>
    /// On success this stores the server's BattleId, which the award and data-report requests send
    /// later, and then starts TransitionIn; any other status code does nothing.
    /// </summary>
    private void OnLoadDropInfo(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            cs.CSStartLandRes res = Network.PackCodec.Deserialize<CSStartLandRes>(recvMsg);

            BattleDataCenter.Instance.BattleId = res.BattleId;

            StartCoroutine(TransitionIn());
        }
    }

    private void onMSG_FIGHT_END()
    {
        if (m_fightHasEnded)
            return;

        DoBattleEnd();
    }

    /// <summary>
    /// m_isGiveup must be set before DoBattleEnd, because DealBattleSettlement reads it later to
    /// fill isGiveup and to skip its delay.
    /// </summary>
    private void onBattleGiveup()
    {
        if (m_fightHasEnded)
            return;

        this.m_isGiveup = true;
        DoBattleEnd();
    }

    public void OnReplayEnd()
    {
        if (m_isReplayEndWindowShowed)
        {
            return;
        }

        m_isReplayEndWindowShowed = true;
        MessageValidationDlg.CreateYesValidation(String.Empty, "REPLAY_1", "QUIT", onQuitReplay, null, null);
    }

    /// <summary>
    /// Leaves the replay by entering the local player's own map.
    /// </summary>
    private void onQuitReplay()
    {
        MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
    }

    private void DoBattleEnd()
    {
        // GameObject.Find only returns active objects, so this line needs LevelTimeMgr to still be
        // active; the m_fightHasEnded guard keeps the method from running a second time after it
        // has been hidden.
        ClassicGameplay.Instance.DestroyLevelTime();
        GameObject.Find("LevelTimeMgr").SetActive(false);
        // Setting FightEnd here stops Update from broadcasting MSG_FIGHT_END again, and it is the
        // state that SetGameOver requires before it proceeds.
        ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightEnd;
        m_fightHasEnded = true;

        OnGameOverProcess();

        // Normal mode sends the award request and then saves the replay, and replay mode only
        // shows the quit dialog; any other work mode does neither.
        if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
        {
            DelayPopScoringLevel();

            SaveFinalReplayData();
        }
        else if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay)
        {
            OnReplayEnd();
        }
    }

    /// <summary>
    /// Hides the energy, skill and give-up UI by name when they exist, hands the level timer over,
    /// and clears medals and soldier bubbles.
    /// </summary>
    private void OnGameOverProcess()
    {
        var enegrySystem = GameObject.Find("EnegrySystem");
        if (enegrySystem != null)
        {
            enegrySystem.SetActive(false);
        }

        enegrySystem = GameObject.Find("skillSystem");
        if (enegrySystem != null)
        {
            enegrySystem.SetActive(false);
        }

        enegrySystem = GameObject.Find("giveUp");
        if (enegrySystem != null)
        {
            enegrySystem.SetActive(false);
        }

        if (ClassicGameplay.Instance.LevelTime != null)
        {
            ClassicGameplay.Instance.LevelTime.HandOver(false);
        }

        Medal.DestroyMedals();

        SoldiersManager.Instance.RemoveAllBubble();
    }

    /// <summary>
    /// Builds the same award request as DelayPopScoringLevel, but its building list comes from
    /// GetDestroyInfo_Fake, so buildings 1 and 2 are always reported with status 1; InstantlyWin
    /// uses it.
    /// </summary>
    public void DelayPopScoringLevel_Fake()
    {
        var ObtainedEnergy = (int)CorePlayManager.Instance.GetPlayerSoldiersTotalEnergy(BattleDataCenter.Instance.CtrledPlayerFactionId);
        var DropIds = GetDropIds();
        var deathTroops = GetSacrificedTroopsData();	
        var destroyInfo = GetDestroyInfo_Fake();
        var orginSummonCost = (int)Framework.GameKernel.Get<SummonRecord>().originSoldierCost;
        var BattleReportSourceData = GetBattleReportData();

        CSBattleAwardReq req = new CSBattleAwardReq();

        req.BattleId = BattleDataCenter.Instance.BattleId;
        foreach (CSBuildingInfo info in destroyInfo)
        {
            req.BuildingInfo.Add(info);
        }

        req.ObtainedEnergy = BackgoundStatisticsMgr.Instance.getEnergyNum;

        req.LossEnergy = CaculateDeathEnergy(deathTroops);

        req.MaxHit = BattleDataCenter.Instance.m_maxComboCount;

        req.BRSD = BattleReportSourceData;

        req.RevengeBattleId = BattleDataCenter.Instance.RevengeBattleId;
        // The revenge battle id is cleared right after it is copied, so only one award request
        // carries it.
        BattleDataCenter.Instance.RevengeBattleId = null;
        
        Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)EnmCmdID.CS_BATTLE_AWARD_REQ, req, this.onBattleAwardReturn, String.Empty);

        SentBattleStatistics();
    }

    /// <summary>
    /// Outside summon debug mode this sends the award request and the statistics report. In debug
    /// mode no request is sent: a local winning reply with rank S and elo 10 goes straight to
    /// DealBattleSettlement.
    /// </summary>
    public void DelayPopScoringLevel()
    {
        if (!GuideBattleComLoader.Instance.SummonDebugMode)
        {
            var ObtainedEnergy = (int)CorePlayManager.Instance.GetPlayerSoldiersTotalEnergy(BattleDataCenter.Instance.CtrledPlayerFactionId);
            var DropIds = GetDropIds();
            var deathTroops = GetSacrificedTroopsData();
            var destroyInfo = GetDestroyInfo();
            var orginSummonCost = (int)Framework.GameKernel.Get<SummonRecord>().originSoldierCost;
            var BattleReportSourceData = GetBattleReportData();

            CSBattleAwardReq req = new CSBattleAwardReq();

            req.BattleId = BattleDataCenter.Instance.BattleId;
            foreach (CSBuildingInfo info in destroyInfo)
            {
                req.BuildingInfo.Add(info);
            }

            req.ObtainedEnergy = BackgoundStatisticsMgr.Instance.getEnergyNum;

            // Loss energy is worked out from the sacrificed troops, with troop 261 already left
            // out by GetSacrificedTroopsData.
            req.LossEnergy = this.CaculateDeathEnergy(deathTroops);

            req.MaxHit = BattleDataCenter.Instance.m_maxComboCount;

            req.BRSD = BattleReportSourceData;

            req.RevengeBattleId = BattleDataCenter.Instance.RevengeBattleId;
            BattleDataCenter.Instance.RevengeBattleId = null;

            GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_BATTLE_AWARD_REQ, req, this.onBattleAwardReturn, string.Empty);

            SentBattleStatistics();
        }
        else
        {
            CSBattleAwardRes res = new CSBattleAwardRes();
            res.IsWin = true;
            res.AwardElo = 10;
            res.BattleRank = "S";
            GameKernel.StartMonoCoroutine(DealBattleSettlement(res));
        }
    }

    /// <summary>
    /// Copies the collected action and skill lists and the gained and spent energy into one report
    /// for the current BattleId; its reply goes to ReceiveDataReport.
    /// </summary>
    public void SentBattleStatistics()
    {
        var req = new CSBattleDataReportReq();
        req.BattleId = BattleDataCenter.Instance.BattleId;

        foreach (var zdxw in BackgoundStatisticsMgr.Instance.zdxwList)
        {
            req.UserZdxwData.Add(zdxw);
        }

        foreach (var cskillData in BackgoundStatisticsMgr.Instance.useSkillList)
        {
            req.SkillData.Add(cskillData);
        }

        cs.IZhandouId iZhandouId = new IZhandouId();
        iZhandouId.IAddPower = BackgoundStatisticsMgr.Instance.getEnergyNum;
        iZhandouId.IPower = BackgoundStatisticsMgr.Instance.costEnergyNum;
        req.IZhandouIdData = iZhandouId;

        GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)EnmCmdID.CS_BATTLE_DATA_REPORT_REQ, req, ReceiveDataReport, string.Empty);
    }

    /// <summary>
    /// Neither a success nor a failure status leads to any action here.
    /// </summary>
    public void ReceiveDataReport(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
        }
    }

    private void onBattleAwardReturn(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            // Only the first successful award reply starts the settlement; a duplicate reply is
            // dropped, and an error reply plays the battle again, as a loss does (StartSettlement).
            if (!battleAwardGot)
            {
                cs.CSBattleAwardRes res = Network.PackCodec.Deserialize<CSBattleAwardRes>(RecvMsg);

                GameKernel.StartMonoCoroutine(DealBattleSettlement(res));
                battleAwardGot = true;
            }
        }
        else if (!battleAwardGot)
        {
            battleAwardGot = true;
            Utility.LoadLevel("scene_tuto_micro");
        }
    }

    /// <summary>
    /// Fills ScoringAwardData from the server reply and the local summon records, and publishes it
    /// through SetScoringLevelData. From the reply it waits 5 s (unless the player gave up), shows
    /// victory or game over, broadcasts the result, then waits 1.5 s plus StartSettlement's 1.5 s
    /// before loading the next scene, so about 8 s in all.
    /// </summary>
    private IEnumerator DealBattleSettlement(CSBattleAwardRes result)
    {
        ScoringAwardData awardData = new ScoringAwardData();
        awardData.isWin = result.IsWin;
        awardData.battle_rank = result.BattleRank;

        awardData.ResourceAward = result.ResourceAward;

        awardData.award_elo = result.AwardElo;

        awardData.last_soldiers = CorePlayManager.Instance.GetPlayerSoldiersNum();


        awardData.isGiveup = this.m_isGiveup;
        // The card count is always reported as zero here.
        awardData.cardsnum = 0;
        awardData.ExpAward = result.AwardExp;

        awardData.leftTime = result.LeftTime;

        // 资源点数量
        awardData.treasuryOccuNum = GetDestroiedDepotsNum();

        // 指挥部状态
        awardData.commandBaseNum = (IsBaseDestoried() == true) ? 1 : 0;

        // 解锁的进攻区域
        awardData.AllOccuNum = GetUnlockLevel();

        awardData.maxCommbo = BattleDataCenter.Instance.m_maxComboCount;

        awardData.deadTroops = GetSacrificedTroopsData();

        awardData.KilledTroops = GetKilledTroopsData();

        // rank
        awardData.timeRank = result.SubRankInfo.TimeRank;
        awardData.captureRank = result.SubRankInfo.CaptureRank;
        awardData.maxHitRank = result.SubRankInfo.MaxHitRank;
        awardData.summonRank = result.SubRankInfo.SummonRank;
        awardData.deadRank = result.SubRankInfo.DeadRank;

        // This must run before StartSettlement, which reads isWin back from
        // ScoringLevel.AwardScoringData.
        SetScoringLevelData(awardData);

        List<Unit> allUnit = SoldiersManager.Instance.CurrentSquad.Units;
        // Every unit in the current squad gets CreateUnDamagedAura with the value 10000 for 10
        // seconds.
        for (int i = 0; i < allUnit.Count; ++i)
        {
            Unit tempUnit = allUnit[i];
            CorePlayManager.Instance.BuffDebuffMgr.CreateUnDamagedAura(tempUnit,
                                                                       FInt.Create(10000d), 10f);
        }

        if (!m_isGiveup)
        {
            yield return new WaitForSeconds(5);
        }

        // Logic updates stop only after the wait, so units keep acting while the result is held
        // back.
        CorePlayManager.Instance.StopLogicUpdate();

        if (awardData.isWin)
        {
            // SetVictory is awaited as a coroutine; it yields at most once, so the broadcast that
            // follows comes in the same frame or the next one.
            yield return GameKernel.StartMonoCoroutine(SetVictory());
        }
        else
        {
            SetGameOver();
        }
        
        Messenger.Broadcast<ScoringAwardData>("MSG_ACCOUNT_BATTLERESULT", awardData);

        yield return new WaitForSeconds(1.5f);

        StartCoroutine(StartSettlement(1.5f));
    }

    /// <summary>
    /// Recomputes the report data from the destroy order and adds unlock level, base position and
    /// final position to the data before storing it.
    /// </summary>
    public void SetScoringLevelData(ScoringAwardData data)
    {
        CSBattleReportSourceData BattleReportSourceData = GetBattleReportData();
        data.unlocklevel = BattleReportSourceData.UnlockLevel;
        data.basePosition = BattleReportSourceData.HqPosition;
        data.finalPosition = BattleReportSourceData.FinalPosition;

        ScoringLevel.AwardScoringData = data;
    }

    public void PopScoringPanel()
    {
        Utility.LoadLevelAdditiveAsync("Scoring");
        FireWorksManager.Instance.Stop();
    }

    /// <summary>
    /// Returns a new list, so later changes to DropCards do not change the returned ids.
    /// </summary>
    private List<int> GetDropIds()
    {
        List<int> dropids = new List<int>();

        foreach (int id in GuideBattleGamePlay.Instance.DropCards)
        {
            dropids.Add(id);
        }

        return dropids;
    }

    /// <summary>
    /// Builds one SummonInfo per soldier id, carrying every recorded time stamp for that soldier in
    /// the record's order.
    /// </summary>
    private List<SummonInfo> GetSummonData()
    {
        Dictionary<int, List<int>> tempDictionary = Framework.GameKernel.Get<SummonRecord>().SummonRecordTimeDic;
        List<SummonInfo> tempList = new List<SummonInfo>();

        foreach (int soldierId in tempDictionary.Keys)
        {
            SummonInfo summonInfo = new SummonInfo();
            summonInfo.SodilerId = soldierId;
            foreach (int timeStamp in tempDictionary[soldierId])
            {
                summonInfo.Time.Add(timeStamp);
            }
            tempList.Add(summonInfo);
        }

        return tempList;
    }

    /// <summary>
    /// Turns the kill record into one entry per troop id with its kill count.
    /// </summary>
    private List<TroopsType> GetKilledTroopsData()
    {
        Dictionary<int, int> killedTroopsDic = Framework.GameKernel.Get<SummonRecord>().KillRecordNumDic;
        List<TroopsType> killedTroopsList = new List<TroopsType>();

        foreach (int troopsId in killedTroopsDic.Keys)
        {
            TroopsType killedTroops = new TroopsType();
            killedTroops.TroopsID = troopsId;
            killedTroops.TroopsNum = killedTroopsDic[troopsId];
            killedTroopsList.Add(killedTroops);
        }

        return killedTroopsList;
    }

    /// <summary>
    /// Same shape as the killed list, but troop id 261 is always skipped, so it counts neither
    /// toward dead troops nor toward loss energy.
    /// </summary>
    private List<TroopsType> GetSacrificedTroopsData()
    {
        Dictionary<int, int> sacTroopsDic = Framework.GameKernel.Get<SummonRecord>().SacrificeRecordNumDic;
        List<TroopsType> deadTroopsList = new List<TroopsType>();

        foreach (int troopsId in sacTroopsDic.Keys)
        {
            if (troopsId == 261)
            {
                continue;
            }

            TroopsType deadTroops = new TroopsType();
            deadTroops.TroopsID = troopsId;
            deadTroops.TroopsNum = sacTroopsDic[troopsId];
            deadTroopsList.Add(deadTroops);
        }

        return deadTroopsList;
    }

    public bool IsStartBattleAnimationEnd()
    {
        return m_startBattleAnimationEnd;
    }

    /// <summary>
    /// Always reports buildings 1 and 2 with status 1, whatever happened in the fight.
    /// </summary>
    List<CSBuildingInfo> GetDestroyInfo_Fake()
    {
        List<CSBuildingInfo> DestroyInfoList = new List<CSBuildingInfo>();

        CSBuildingInfo DestroyInfo1 = new CSBuildingInfo();
        DestroyInfo1.BuildingId = 1;
        DestroyInfo1.BuildingStatus = 1;
        CSBuildingInfo DestroyInfo2 = new CSBuildingInfo();
        DestroyInfo2.BuildingId = 2;
        DestroyInfo2.BuildingStatus = 1;

        DestroyInfoList.Add(DestroyInfo1);
        DestroyInfoList.Add(DestroyInfo2);

        return DestroyInfoList;
    }

    /// <summary>
    /// Always returns two entries, which default to ids 1 and 2 with status 0. For example, the
    /// order [15] gives {15,1},{2,0}, and the order [16,1,17] gives {16,1},{1,1}.
    /// </summary>
    List<CSBuildingInfo> GetDestroyInfo()
    {
        IList<int> destroyOrderList = BattleDataCenter.Instance.GetBuildingDestroyOrderList();
        List<CSBuildingInfo> DestroyInfoList = new List<CSBuildingInfo>();

        CSBuildingInfo DestroyInfo1 = new CSBuildingInfo();
        DestroyInfo1.BuildingId = 1;
        DestroyInfo1.BuildingStatus = 0;
        CSBuildingInfo DestroyInfo2 = new CSBuildingInfo();
        DestroyInfo2.BuildingId = 2;
        DestroyInfo2.BuildingStatus = 0;

        // Only the first two entries of the destroy order are reported.
        if (destroyOrderList.Count == 1)
        {
            DestroyInfo1.BuildingId = destroyOrderList[0];
            DestroyInfo1.BuildingStatus = 1;
        }
        else if (destroyOrderList.Count >= 2)
        {
            DestroyInfo1.BuildingId = destroyOrderList[0];
            DestroyInfo1.BuildingStatus = 1;

            DestroyInfo2.BuildingId = destroyOrderList[1];
            DestroyInfo2.BuildingStatus = 1;
        }

        DestroyInfoList.Add(DestroyInfo1);
        DestroyInfoList.Add(DestroyInfo2);

        return DestroyInfoList;
    }

    /// <summary>
    /// The per-unit cost is an integer division made before multiplying. For example, cost 30 and
    /// count 4 give 7, and three dead troops give 21 rather than 22.5. The level 1 config is always
    /// used, and a summonCount of zero throws DivideByZeroException.
    /// </summary>
    public int CaculateDeathEnergy(List<TroopsType> deathtroops)
    {
        int DeathEnergyValue = 0;

        foreach (TroopsType t in deathtroops)
        {
            corpsConfig soldier = ResBinData.Instance.GetCorpsConfig(t.TroopsID, 1);
            DeathEnergyValue += soldier.summonCost / soldier.summonCount * t.TroopsNum;
        }

        return DeathEnergyValue;
    }

    /// <summary>
    /// Each input is computed once and passed to both position calculations; UnlockLevel calls
    /// GetUnlockLevel again, which gives the same value.
    /// </summary>
    private CSBattleReportSourceData GetBattleReportData()
    {
        CSBattleReportSourceData BattleReportSourceData = new CSBattleReportSourceData();

        bool isBaseDestoried = this.IsBaseDestoried();
        int unlocklevel = GetUnlockLevel();
        int baseorder = GetBaseDestroiedOrder();
        int depotnum = GetDestroiedDepotsNum();

        BattleReportSourceData.UnlockLevel = GetUnlockLevel();
        BattleReportSourceData.HqPosition = GetBasePosition(isBaseDestoried, unlocklevel, baseorder);
        BattleReportSourceData.FinalPosition = GetFinalPosition(isBaseDestoried, depotnum, unlocklevel);
        return BattleReportSourceData;
    }

    /// <summary>
    /// Starts at 1 and adds one for each circle id present as a key in BuildingStateDic, whatever
    /// its bool value, so the result is 1 to 4. For example, keys 15 and 17 give 3.
    /// </summary>
    private int GetUnlockLevel()
    {
        int level = 1;

        foreach (buildingIds id in CircleBuildings)
        {
            int bldId = (int)id;
            bool state;
            if (BattleDataCenter.Instance.BuildingStateDic.TryGetValue(bldId, out state))
            {
                level += 1;
            }
        }

        return level;
    }

    /// <summary>
    /// True when building id 1 appears anywhere in the destroy order.
    /// </summary>
    private bool IsBaseDestoried()
    {
        IList<int> destroyOrderList = BattleDataCenter.Instance.GetBuildingDestroyOrderList();

        for (int i = 0; i < destroyOrderList.Count; i++)
        {
            if (destroyOrderList[i] == 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// One plus the number of circle buildings destroyed before building 1. If building 1 is
    /// absent, every circle counts. For example, [15,16,1,17] gives 3.
    /// </summary>
    private int GetBaseDestroiedOrder()
    {
        IList<int> destroyOrderList = BattleDataCenter.Instance.GetBuildingDestroyOrderList();

        int baseOrder = 1;
        for (int i = 0; i < destroyOrderList.Count; i++)
        {
            if (destroyOrderList[i] == 15 || destroyOrderList[i] == 16 || destroyOrderList[i] == 17)
            {
                baseOrder++;
            }
            else if (destroyOrderList[i] == 1)
            {
                break;
            }
        }

        return baseOrder;
    }

    /// <summary>
    /// Counts every circle id in the destroy order, wherever it appears, and a repeated id counts
    /// each time.
    /// </summary>
    private int GetDestroiedDepotsNum()
    {
        int depots = 0;
        IList<int> destroyOrderList = BattleDataCenter.Instance.GetBuildingDestroyOrderList();

        for (int i = 0; i < destroyOrderList.Count; i++)
        {
            if (destroyOrderList[i] == 15 || destroyOrderList[i] == 16 || destroyOrderList[i] == 17)
            {
                depots++;
            }
        }

        return depots;
    }

    /// <summary>
    /// An intact base gives 4. A destroyed base gives 4 at level 1, order×2 at level 2, order+1 at
    /// level 3 and order at level 4, and any other level gives 0. For example, level 3 with order 2
    /// gives 3, and level 2 with order 3 gives 6, capped to 4.
    /// </summary>
    private int GetBasePosition(bool isBaseDestoried, int unlocklevel, int baseorder)
    {
        int position = 0;

        if (!isBaseDestoried)
        {
            position = 4;
        }
        else
        {
            if (unlocklevel == 1)
            {
                position = 4;
            }
            else if (unlocklevel == 2)
            {
                position = baseorder * 2;
            }
            else if (unlocklevel == 3)
            {
                position = baseorder + 1;
            }
            else if (unlocklevel == 4)
            {
                position = baseorder;
            }
        }

        position = Math.Min(position, 4);

        

        return position;
    }

    /// <summary>
    /// At levels 2 to 4 a destroyed base counts as one more depot. Level 1 gives 4 or 1. With no
    /// depots, level 2 or 3 gives 1 and level 4 gives 0. For example, level 2 with one depot and a
    /// destroyed base gives 2×2=4, and every result is capped at 4.
    /// </summary>
    private int GetFinalPosition(bool isBaseDestoried, int depotnum, int unlocklevel)
    {
        int position = 0;

        if (unlocklevel == 1)
        {
            if (isBaseDestoried)
            {
                position = 4;
            }
            else
            {
                position = 1;
            }
        }
        else if (unlocklevel == 2)
        {
            if (isBaseDestoried)
            {
                depotnum += 1;
            }

            if (depotnum == 0)
            {
                position = 1;
            }
            else
            {
                position = 2 * depotnum;
            }
        }
        else if (unlocklevel == 3)
        {
            if (isBaseDestoried)
            {
                depotnum += 1;
            }

            if (depotnum == 0)
            {
                position = 1;
            }
            else
            {
                position = 1 + depotnum;
            }
        }
        else if (unlocklevel == 4)
        {
            if (isBaseDestoried)
            {
                depotnum += 1;
            }

            if (depotnum == 0)
            {
                position = 0;
            }
            else
            {
                position = depotnum;
            }
        }

        position = Math.Min(position, 4);

        

        return position;
    }

    /// <summary>
    /// The car animation object is created at the start point before the coroutine plays its
    /// animations.
    /// </summary>
    public void StartBattle(Vector3 start)
    {
        AnimationControllerMgr.Instance().InstantiateObject(start);
        StartCoroutine(StartBattleUI(start));
    }

    /// <summary>
    /// Enables three children of EnegrySystem, then plays the car run, brake, open and close
    /// animations in turn, polling each frame until the animation stops. The initial soldier is
    /// summoned at start between open and close, and at the end the object is destroyed and the
    /// scene-change message is sent.
    /// </summary>
    IEnumerator StartBattleUI(Vector3 start)
    {
        GameObject.Find("EnegrySystem").transform.Find("reserveManager").gameObject.SetActive(true);
        GameObject.Find("EnegrySystem").transform.Find("summonManager").gameObject.SetActive(true);
        GameObject.Find("EnegrySystem").transform.Find("enegryBoard").gameObject.SetActive(true);

        AnimationControllerMgr.Instance().PlayCarRunAnimation();
        while (AnimationControllerMgr.Instance().AnimationComponent.isPlaying)
        {
            yield return null;
        }

        // Summon soldier 712 is moved to local position (34, 20, 0) after the run animation and
        // before the brake.
        SummonManager.Instance.GetSummonSoldier(712).transform.localPosition = new Vector3(34f, 20f, 0f);
        AnimationControllerMgr.Instance().PlayCarBrakeAnimation();
        while (AnimationControllerMgr.Instance().AnimationComponent.isPlaying)
        {
            yield return null;
        }

        AnimationControllerMgr.Instance().PlayCarOpenAnimation();
        while (AnimationControllerMgr.Instance().AnimationComponent.isPlaying)
        {
            yield return null;
        }

        int unitId = ResBinData.Instance.GetCorpsConfig(InitialSoldierID, InitialSoldierLV).unitId;
        CorePlayManager.Instance.SummonInitialSoldier(start, unitId, 9, false, false);

        AnimationControllerMgr.Instance().PlayCarCloseAnimation();
        while (AnimationControllerMgr.Instance().AnimationComponent.isPlaying)
        {
            yield return null;
        }

        AnimationControllerMgr.Instance().DestroyObject();
        m_startBattleAnimationEnd = true;
        Messenger.Broadcast<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", SceneEnum.BattleScene);
    }

    /// <summary>
    /// While the current level is scene_tuto_micro, any Pause object found is hidden each frame.
    /// MSG_FIGHT_END is then sent every frame while the state is Playing and all soldiers are lost,
    /// until DoBattleEnd switches the state to FightEnd.
    /// </summary>
    private void Update()
    {
        if (GlobalsVariables.strCurLevelName == "scene_tuto_micro")
        {
            GameObject go = GameObject.Find("Pause");
            if(go != null)
            {
                go.SetActive(false);
            }
        }
        
        if (ClassicGameplay.Instance.State == ClassicGameplay.GameState.Playing &&
            CorePlayManager.Instance.IsPlayerLoseAllSoldiers())
        {
            Messenger.Broadcast("MSG_FIGHT_END");
        }
    }

    /// <summary>
    /// Runs the same teardown as DoBattleEnd but always sends the fake award request, with no
    /// work-mode check and no replay save.
    /// </summary>
    private void InstantlyWin()
    {
        ClassicGameplay.Instance.DestroyLevelTime();
        GameObject.Find("LevelTimeMgr").SetActive(false);
        ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightEnd;
        m_fightHasEnded = true;

        OnGameOverProcess();

        DelayPopScoringLevel_Fake();
    }

    IEnumerator LoadLevelGiveUp(float time)
    {
        yield return new WaitForSeconds(time);

        SceneSwitch.StartLoading("CreationMap");
    }

    /// <summary>
    /// Sets the creation map colors right away and loads CreationMap after six seconds.
    /// </summary>
    public void GiveUp()
    {
        ColorTool.SetColorForCreationMap();
        StartCoroutine(LoadLevelGiveUp(6.0f));
    }

    /// <summary>
    /// Polls every 0.1 s until PinchRoot becomes inactive; PinchRoot must be active when this
    /// starts, since GameObject.Find returns null for a missing or inactive object.
    /// </summary>
    IEnumerator WaitForPinch()
    {
        var PinchRoot = GameObject.Find("PinchRoot");
        while (PinchRoot.activeInHierarchy)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }
    
    /// <summary>
    /// Goes on only when the state is already FightEnd. It then shows the GameOver panel with a
    /// scale bump, plays the losing jingle, and clears the panel about 3.5 s later through
    /// ClearUIFeedback.
    /// </summary>
    public void SetGameOver()
    {
        if (ClassicGameplay.Instance.State != ClassicGameplay.GameState.FightEnd)
        {
            return;
        }                
        ClassicGameplay.Instance.SetEndFade();
        ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightEnd;
        UI.Instance.GameOver.SetActive(true);
        GenericTool.TweenScaleBump(UI.Instance.GameOver, 2.2f*Vector3.one, 0.2f, 1.2f, 0.9f);

        GameKernel.StartMonoCoroutine(ClearUIFeedback(UI.Instance.GameOver));
        AudioController.Play("Mus_Jingle_Loose");
    }

    /// <summary>
    /// If the state is not FightEnd it waits one frame and then carries on anyway. It stops
    /// power-up music and rain, plays the victory sounds and fireworks, and shows the Victory
    /// panel, which ClearUIFeedback removes later.
    /// </summary>
    public IEnumerator SetVictory()
    {
        if (ClassicGameplay.Instance.State != ClassicGameplay.GameState.FightEnd)
        {
            yield return null;
        }

        GameEnded = true;

        PowerUpsManager.PlayingPowerUpMusic = 0;
        PowerUpsManager.LockLogistic = true;
        AudioController.Stop("Misc_Special_PowerUp_End");

        if (Rain.Instance != null)
            Rain.Instance.StopRain();
        AudioController.Play("Bark_Ply_Victory_Rnd");
        AudioController.Play("Mus_Jingle_Win");
        ClassicGameplay.Instance.PlayFireworks();

        Medal.DestroyMedals();

        UI.Instance.Victory.SetActive(true);
        GenericTool.TweenScaleBump(UI.Instance.Victory, 2.2f*Vector3.one, 0.2f, 1.2f, 0.9f);
        GameKernel.StartMonoCoroutine(ClearUIFeedback(UI.Instance.Victory));
    }

    /// <summary>
    /// Hides both top anchors, waits 3 s, fades the object and each UISprite child to alpha 0 over
    /// 0.5 s, then deactivates the object.
    /// </summary>
    IEnumerator ClearUIFeedback(GameObject obj)
    {
        UI.Instance.AnchorTopLeft.SetActive(false);
        UI.Instance.AnchorTopRight.SetActive(false);

        yield return new WaitForSeconds(3f);

        TweenAlpha.Begin(obj, 0.5f, 0f);
        foreach (var sprite in obj.GetComponentsInChildren<UISprite>())
            TweenAlpha.Begin(sprite.gameObject, 0.5f, 0f);

        yield return new WaitForSeconds(0.5f);
        obj.SetActive(false);
    }

    public void SpawnPieces(Vector3 position, bool pillagingPiece, string animationName = "Spawn",
                            bool StraightFall = false)
    {
        // The world point, shifted by (6,0,6), is projected to viewport space with the main
        // camera; its depth is zeroed and it is mapped back through the UI camera, so the piece
        // appears on the UI at that spot.
        var verticalPos = Camera.main.WorldToViewportPoint(position + new Vector3(6, 0, 6));
        verticalPos.z = 0;
        verticalPos = UI.Instance.CameraUI.ViewportToWorldPoint(verticalPos);

        var parent = GameObject.Find("MedalsParent");
        var go = GameObjectExtension.Instantiate("MicroPiece", verticalPos, Quaternion.identity);
        go.GetComponent<SpriteAnimable>().DefaultAnimation = animationName;
        go.GetComponent<Piece>().StraightFall = StraightFall;
        go.GetComponent<Piece>().IsPillagingPiece = pillagingPiece;

        // The piece is attached under MedalsParent with SetParentNGUI, after its animation, fall
        // and pillage flags are set.
        go.SetParentNGUI(parent);
    }

    /// <summary>
    /// Reads isWin from ScoringLevel.AwardScoringData, so SetScoringLevelData must have run first.
    /// A loss reloads scene_tuto_micro, and a win sets ForcedAwake and loads LevelAttack.
    /// </summary>
    IEnumerator StartSettlement(float timer)
    {
        yield return new WaitForSeconds(timer);
        ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightEnd;
        
        if(!ScoringLevel.AwardScoringData.isWin)
        {
            Utility.LoadLevel("scene_tuto_micro");            

            yield break;
        }

		SceneManager.ForcedAwake = true;
		Utility.LoadLevel ("LevelAttack");
    }

    /// <summary>
    /// True only in normal mode, with a replay manager present and when GameTools.IsVSMe is false.
    /// </summary>
    private bool NeedSaveReplay()
    {
        return BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal && ReplayManager.Instance != null && !GameTools.IsVSMe();
    }

    public void SaveFinalReplayData()
    {
        if (this.NeedSaveReplay())
        {
            ReplayManager.Instance.SaveFinalPVEReplayData();
        }
    }

    public void UploadReplayData()
    {
        if (this.NeedSaveReplay())
        {
            ReplayManager.Instance.UploadPVEReplayData();
        }
    }

    /// <summary>
    /// Builds whose release type is not FINAL_RELEASE show a button that adds 100 extra energy when
    /// an energy manager exists.
    /// </summary>
    void OnGUI()
    {
        if (DataCenter.Instance.version.releaseType != VersionInfo.ReleaseType.FINAL_RELEASE)
        {
            if (GUI.Button(new Rect(50, 300, 150, 80), "AddEnegry"))
            {
                if (EnegryDataManager.Instance != null)
                {
                    EnegryDataManager.Instance.AddExtraEnegry(100);
                }
            }
        }
    }
}
