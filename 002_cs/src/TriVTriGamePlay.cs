/*
 * Runs a three-versus-three PVP battle scene. It handles the countdown, population and energy
 * gating for summons, rewards for killing the boss, and the end of the battle. Awake preloads
 * prefabs, registers Messenger listeners and reads the time limit and population cap from config,
 * and OnDestroy removes those listeners. Each logic tick lowers the countdown, recounts population
 * and broadcasts MSG_FIGHT_END when time runs out or the main tower falls. onMSG_FIGHT_END then
 * runs DoBattleEnd at most once. Initialize plays a timed camera transition that ends by
 * broadcasting MSG_SCENE_INIT_COMPLETE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LockStep;
using cs;

public class TriVTriGamePlay : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake and cleared in OnDestroy; CanSummonSolider reads and writes
    /// population through it rather than through this.
    /// </summary>
    public static TriVTriGamePlay Instance;
    [HideInInspector]
    public float CoutdownTimer = 30f;
    private float CountTimerMax;
    public int maxFoodLimit;
    /// <summary>
    /// Population used by the controlled faction; recomputed from CorePlayManager on every tick and
    /// raised directly by each successful summon in between.
    /// </summary>
    public int curFood = 0;
    private int attackTime;


    private int retryTime = 0;

    /// <summary>
    /// Rounds up before formatting, so 0.2 s left shows "00:01" instead of "00:00"; e.g. 75.3
    /// becomes 76 and prints "01:16".
    /// </summary>
    public string ToStringWithFormat1()
    {
        TimeSpan timeSpanNew = TimeSpan.FromSeconds(Mathf.Ceil(CoutdownTimer));
        string leftTime = string.Format("{0:00}:{1:00}", timeSpanNew.Minutes, timeSpanNew.Seconds);
        return leftTime;
    }

    /// <summary>
    /// FightPrepare lasts until the first summon message, Playing follows, and FightEnd is set by
    /// DoBattleEnd and stops both the tick handler and repeated end handling.
    /// </summary>
    public enum PvpGameState
    {
        FightPrepare,//战斗没有开始
        Playing,//战斗开始
        FightEnd,// 战斗结束
    }

    /// <summary>
    /// Created hidden in Preload and reused by PopScoringPanel, which only creates a new one if
    /// this is null.
    /// </summary>
    public PVPScoringLevel scoringView = null;

    public PvpGameState gamestate = PvpGameState.FightPrepare;

    /// <summary>
    /// Removes each listener registered in Awake with the same delegate signature, so later
    /// broadcasts do not reach a destroyed object, then unloads replay data.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;
        Messenger.RemoveListener("MSG_PVP_FIGHT_END_IN_SERVER", onMSG_PVP_FIGHT_END_IN_SERVER);
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        Messenger.RemoveListener<int,int,bool>("MSG_SOLIDER_SUMMONED", OnMSG_SOLIDER_SUMMONED);
        Messenger.RemoveListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_BATTLE_UNIT_KILLED);
        Messenger.RemoveListener("MSG_FIGHT_END", onMSG_FIGHT_END);
        ReplayManager.Unload();
    }

    /// <summary>
    /// Preload runs before Instance is assigned. Both config values are parsed with int.Parse, so a
    /// non-integer string throws here; the time limit is read as whole seconds.
    /// </summary>
    void Awake()
    {
        NetworkWrapper.Instance.ConnectionTroublesPopupEnabled = false;
        Preload();
        Instance = this;

        gamestate = PvpGameState.FightPrepare;
        Messenger.AddListener("MSG_PVP_FIGHT_END_IN_SERVER", onMSG_PVP_FIGHT_END_IN_SERVER);
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        Messenger.AddListener<int, int, bool>("MSG_SOLIDER_SUMMONED", OnMSG_SOLIDER_SUMMONED);
        Messenger.AddListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_BATTLE_UNIT_KILLED);
        Messenger.AddListener("MSG_FIGHT_END", onMSG_FIGHT_END);

        string timeStr = ResBinData.Instance.GetDictionary("3V3TimeLimit");
        CoutdownTimer = int.Parse(timeStr);
        CountTimerMax = CoutdownTimer;

        string popStr = ResBinData.Instance.GetPVPDictionary("MaxPopulation");
        maxFoodLimit = int.Parse(popStr);

    }
    /// <summary>
    /// time is the elapsed logic time of this tick. When the countdown reaches zero the handler
    /// unsubscribes itself, but this tick still recounts population and checks the main tower, so a
    /// second MSG_FIGHT_END can follow; onMSG_FIGHT_END ignores it once gamestate is FightEnd.
    /// </summary>
    private void onMSG_COREPLAY_LOGIC_UPDATE(float time) 
    {
        if (gamestate == PvpGameState.FightEnd)
            return;
        CoutdownTimer -= time;
        if (CoutdownTimer <= 0)
        {
            Messenger.Broadcast("MSG_FIGHT_END");
            Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        }
        CalculateCurPopulation();
        if (TriVTriComLoader.Instance.IsMainTowerDestroied())
        {
             Messenger.Broadcast("MSG_FIGHT_END");
        }
    }
    
    /// <summary>
    /// Several sources raise MSG_FIGHT_END (timer, destroyed main tower, server end message); this
    /// guard makes DoBattleEnd run only on the first one.
    /// </summary>
    private void onMSG_FIGHT_END()
    {
        if (gamestate == PvpGameState.FightEnd)
            return;
        DoBattleEnd();
    }

    /// <summary>
    /// Energy from "BossReward" goes to the controlled faction at the SpawnBoss position, or, for
    /// the enemy id, to OppoValidater once overall plus once per faction id when TriVTriComLoader
    /// exists. Any other killer id gets nothing but is still logged.
    /// </summary>
    public void SetBossKillReward(int factionId)
    {
        string bossReward = ResBinData.Instance.GetPVPDictionary("BossReward");
        int energy = int.Parse(bossReward);
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            MessageTips.CreateCustomTips(ResBinData.Instance.GetPVPDictionary("BossKilledTips1"), BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId), null);
            Transform home = GameObject.Find("SpawnBoss").transform;
            PvpEnergyDataManager.Instance.AddEnemyKillEnegry(home.position, energy);
        }
        else if (factionId == BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId())
        {
            MessageTips.CreateCustomTips(ResBinData.Instance.GetPVPDictionary("BossKilledTips2"), BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId), null);
            OppoValidater.Instance.AddEnergy(energy);

            if (TriVTriComLoader.Instance != null)
            {
                List<int> factionIds = BattleDataCenter.Instance.GetAllFactionIds(); 
                for (int i = 0; i < factionIds.Count; i++)
                {
                    OppoValidater.Instance.AddEnergy(factionIds[i],energy);
                }
            }
        }
         
         
         if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Boss Killed By FactionId: {0}", factionId));
        }
    }
    /// <summary>
    /// The state is flagged before anything else so re-entry is blocked. Logic and UI stop next,
    /// then the work mode picks the result path; modes other than Normal and Replay do nothing
    /// further.
    /// </summary>
    private void DoBattleEnd()
    {
        gamestate = PvpGameState.FightEnd;

        ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightEnd;
        CorePlayManager.Instance.StopLogicUpdate();
  
        UI.Instance.StopBattle();
        OnGameOverProcess();

        if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
        {
            SendBattleResult();
        }
        else if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay)
        {
            OnReplayEnd();
        }
        
    }

    /// <summary>
    /// In Normal mode this shows a single-button dialog with key "Pvp_scoring_error1" whose OK
    /// returns to CreationMap.
    /// </summary>
    void SendBattleResult()
    {
         MessageValidationDlg.CreateYesValidation(string.Empty,
                                    "Pvp_scoring_error1", "OK",
                                    new Action(BackToCreation));
    }
    /// <summary>
    /// On any status other than success, shows the same dialog as SendBattleResult; on success
    /// nothing happens.
    /// </summary>
    void OnPVPEnding(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
        }
        else
        {
                MessageValidationDlg.CreateYesValidation(string.Empty,
                                    "Pvp_scoring_error1", "OK",
                                    new Action(BackToCreation));
        }
    }

    void BackToCreation()
    {
        SceneSwitch.Switch_smallPicture("CreationMap", ArcadeToCreationScene.PictureEnum.e_attack_lose);
    }

    /// <summary>
    /// occuNum counts fallen enemy towers (slots 2 and 3 for the left side, 0 and 1 for the right),
    /// so it ranges 0 to 2. isWin 1, 2 and 3 pick victory, defeat and draw, and other values show
    /// no banner. Two 1.5 s waits place the panel about 3 s after this starts.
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
        int occuNum = 0;
        if (TriVTriComLoader.Instance.GetCtrledPlayerSide() == PlayerSide.Left)
        {
            if (!PVPBattleUITop.Instance.TopGameObject[2].IsAlive)
                ++occuNum;
            if (!PVPBattleUITop.Instance.TopGameObject[3].IsAlive)
                ++occuNum;
        }
        else if (TriVTriComLoader.Instance.GetCtrledPlayerSide() == PlayerSide.Right)
        {
            if (!PVPBattleUITop.Instance.TopGameObject[0].IsAlive)
                ++occuNum;
            if (!PVPBattleUITop.Instance.TopGameObject[1].IsAlive)
                ++occuNum;
        }
        awardData.occuTowerNum = occuNum;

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
        yield return new WaitForSeconds(1.50f);
        
        StartCoroutine(StartSettlement(1.50f, awardData));
    }

    IEnumerator StartSettlement(float timer, PvpScoringAwardData awardData)
    {
        yield return new WaitForSeconds(timer);
        PopScoringPanel(awardData);
    }

    public void PopScoringPanel(PvpScoringAwardData awardData)
    {
        if (scoringView == null)
        {
            scoringView = PVPScoringLevel.Create();
        }

        scoringView.SetView(awardData);
    }

    /// <summary>
    /// 是否可以召唤
    /// </summary>
    public int CanSummonSolider(int factionId,cs.EnmCorpsType type, int level, int cnt)
    {
        // Returns how many units may be summoned, possibly fewer than cnt, or -1 if refused.
        // Population and energy are charged only when both checks pass.
        int corpsId = CorePlayManager.Instance.GetCorpsIdFromCorpsType(type, level);
        dataconfig.BattleUnit battleUnit = ResBinData.Instance.GetBattleUnit(corpsId);
        int foodNeeded = battleUnit.peopleSize * cnt;
        int cost = ResBinData.Instance.GetCorpsConfig((int)type, level).summonCost;
        bool isEnergyEnough = false;
        bool isFoodEnough = false;

        // Compares against the singleton's fields, not this instance's.
        if (Instance.maxFoodLimit - Instance.curFood >= foodNeeded)
        {
            isFoodEnough = true;
        }
        else
        {
            // Partial fill: with cap 20, curFood 16, peopleSize 2, cnt 5 and cost 50, foodNeeded
            // 10 does not fit; vaildFood 4, costPerTime 10, foodPerTime 2, costCnt 2, giving
            // foodNeeded 4, cost 20, cnt 2. Per-unit cost uses integer division and truncates.
            int vaildFood = Instance.maxFoodLimit - Instance.curFood;
            if (vaildFood > 0)
            {
                int costPerTime = cost / cnt;
                int foodPerTime = foodNeeded/ cnt;
                int costCnt = vaildFood / foodPerTime;
                foodNeeded = costCnt * foodPerTime;
                cost = costCnt * costPerTime;
                cnt = costCnt;

                if (cnt > 0)
                {
                    isFoodEnough = true;
                }

                if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format(factionId + " Trigger Population Fill Up ,cost enery : {0} /summon num: {1}", cost, cnt));
                }


            }
            
        }

        // The energy check reads PvpEnergyDataManager's current amount whatever factionId is
        // passed.
        if (PvpEnergyDataManager.Instance.CurEnegryNum - cost >= 0)
        {
            isEnergyEnough = true;
        }

        if (isEnergyEnough && isFoodEnough)
        {
            // curFood rises now so further calls in the same tick see the added units before the
            // next recount replaces the value.
            Instance.curFood += foodNeeded;
            PvpEnergyDataManager.Instance.CostEnegry(factionId, cost);
            return cnt;
        }
        else
        {
            // foodNeeded has already been cut down to the units that fit, so when the refusal was for
            // energy after a partial fit, this warning does not show.
            if (Instance.maxFoodLimit - Instance.curFood < foodNeeded)
            {
                MessageTips.CreateWarningTips("人口已达上限");
            }

            if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
            {
                if (Instance.maxFoodLimit - Instance.curFood < foodNeeded)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format(factionId + " Summon Denied For Population {0} / {1} / {2}", foodNeeded, Instance.curFood, Instance.maxFoodLimit));
                }
                if (PvpEnergyDataManager.Instance.CurEnegryNum - cost < 0)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format(factionId + " Summon Denied For Energy {0} / {1}", cost, PvpEnergyDataManager.Instance.CurEnegryNum));
                }
            }

            // -1 marks a refusal; neither food nor energy has been charged.
            return -1;
        }
    }

  


    /// <summary>
    /// The side with more remaining towers wins from the controlled player's view; equal counts are
    /// a draw.
    /// </summary>
    void SetGameResult()
    {
        if (TriVTriComLoader.Instance.GetCtrledPlayerSide() == PlayerSide.Left)
        {
            int leftcount = PVPBattleUITop.Instance.GetLeftSideTowerNum();
            int rightcount = PVPBattleUITop.Instance.GetRightSideTowerNum();
            if (leftcount > rightcount)
            {
                SetVictory();
            }
            else if (leftcount < rightcount)
            {
                SetDefeated();
            }
            else
            {
                SetDraw();
            }
        }
        else if (TriVTriComLoader.Instance.GetCtrledPlayerSide() == PlayerSide.Right)
        {
            int leftcount = PVPBattleUITop.Instance.GetLeftSideTowerNum();
            int rightcount = PVPBattleUITop.Instance.GetRightSideTowerNum();
            if (leftcount > rightcount)
            {
                SetDefeated();
            }
            else if(leftcount < rightcount)
            {
                SetVictory();
            }
            else
            {
                SetDraw();
            }
        }

    }

    /// <summary>
    /// Each result shows its banner with the same scale-bump tween; SetDraw reuses the victory
    /// sounds.
    /// </summary>
    void SetVictory()
    {
        //BGM
        AudioController.Play("Bark_Ply_Victory_Rnd");
        AudioController.Play("Mus_Jingle_Win");
        UI.Instance.Victory.SetActive(true);
        GenericTool.TweenScaleBump(UI.Instance.Victory, 2.2f * Vector3.one, .2f, 1.2f, .9f);
    }

    void SetDefeated()
    {
        //BGM
        AudioController.Play("Mus_Jingle_Loose");
        UI.Instance.GameOver.SetActive(true);
        GenericTool.TweenScaleBump(UI.Instance.GameOver, 2.2f * Vector3.one, .2f, 1.2f, .9f);
    }

    void SetDraw()
    {
        //BGM
        AudioController.Play("Bark_Ply_Victory_Rnd");
        AudioController.Play("Mus_Jingle_Win");
        UI.Instance.Draw.SetActive(true);
        GenericTool.TweenScaleBump(UI.Instance.Draw, 2.2f * Vector3.one, .2f, 1.2f, .9f);
    }

    /// <summary>
    /// Hides the top anchors at once, waits 3 s, fades obj and every child sprite to zero alpha
    /// over 0.5 s, then deactivates obj.
    /// </summary>
    IEnumerator ClearUIFeedback(GameObject obj)
    {
        UI.Instance.AnchorTopLeft.SetActive(false);
        UI.Instance.AnchorTopRight.SetActive(false);

        yield return new WaitForSeconds(3f);
        TweenAlpha.Begin(obj, .5f, 0f);
        foreach (UISprite sprite in obj.GetComponentsInChildren<UISprite>())
        {
            TweenAlpha.Begin(sprite.gameObject, .5f, 0f);
        }
        yield return new WaitForSeconds(.5f);
        obj.SetActive(false);
    }

    /// <summary>
    /// Hides the energy UI if an object with that name exists and hands over the level timer if it
    /// is set.
    /// </summary>
    private void OnGameOverProcess()
    {
        GameObject go = GameObject.Find("PVPEnegrySystem");
        if (null != go)
        {
            go.SetActive(false);
        }


        //计时器
        if (null != ClassicGameplay.Instance.LevelTime)
        {
            ClassicGameplay.Instance.LevelTime.HandOver(false);
        }
    }

    /// <summary>
    /// Destroys obj after time seconds via a coroutine on this component; Unity stops that
    /// coroutine if this object is destroyed first, and obj then remains.
    /// </summary>
    public void DelayRemoveEffect(GameObject obj, float time)
    {
        StartCoroutine(RemoveEffect(obj, time));
    }

    public IEnumerator RemoveEffect(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        GameObject.Destroy(obj);
    }
    /// <summary>
    /// Turns the server's end notice into the local end message so one handler covers every way a
    /// battle ends.
    /// </summary>
    void onMSG_PVP_FIGHT_END_IN_SERVER()
    {
        Messenger.Broadcast("MSG_FIGHT_END");
    }

    /// <summary>
    /// Only units of subtype PVPBOSS trigger a reward, credited to the killer's faction.
    /// </summary>
    void onMSG_BATTLE_UNIT_KILLED(UnitKilledMsg unitkillmsg) {
        if (unitkillmsg.UnitInfo.subType == (int)EnmCorpsType.PVPBOSS) {
            SetBossKillReward(unitkillmsg.killerFactionId);
        }
    }

    /// <summary>
    /// A summon from either side moves the state to Playing; nothing in this class moves it back to
    /// FightPrepare.
    /// </summary>
    void OnMSG_SOLIDER_SUMMONED(int type, int count, bool isPlayerSummon) {
        gamestate = PvpGameState.Playing;
    }

    #region Precache
    /// <summary>
    /// Logs the start time, warms up the listed prefabs and creates the scoring panel hidden so
    /// PopScoringPanel can reuse it.
    /// </summary>
    void Preload()
    {
        Debug.Log("TIME start Precache prefab: " + Time.realtimeSinceStartup);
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

        scoringView = PVPScoringLevel.Create();
        scoringView.gameObject.SetActive(false);

    }
    #endregion

    public void Initialize()
    {
        AudioController.ClearPaused();
        MusicsManager.Instance.PlayNormalMusic(GlobalsVariables.strCurLevelName, true);
        StartCoroutine(TransitionIn());
    }

    /// <summary>
    /// Timeline: after 0.6 s the camera moves to the current squad at size 25. After 1 s more the
    /// UI camera depth becomes 3 and the fade starts. MSG_SCENE_INIT_COMPLETE follows 1 s later,
    /// and after a further 1.5 s the old depth is restored, about 4.1 s in all.
    /// </summary>
    IEnumerator TransitionIn()
    {
        yield return new WaitForSeconds(0.6f);
        Vector3 cameraPosition = UI.Instance.ShowCurrentSquad();
        UI.Instance.SetCameraPosition(cameraPosition);
        UI.Instance.SetCamSize(25);
        yield return new WaitForSeconds(1.0f);

        Camera cameraUI = GameObject.Find("CameraUI").GetComponent<Camera>();
        float oldDepth = cameraUI.depth;
        cameraUI.depth = 3;
		StartCoroutine(CameraFade.ShowFadeE(TriVTriComLoader.Instance.TransitionType));

        yield return new WaitForSeconds(1.0f);
        
        Messenger.Broadcast("MSG_SCENE_INIT_COMPLETE");

        yield return new WaitForSeconds(1.0f);

        if (cameraUI.depth != oldDepth)
        {
            yield return new WaitForSeconds(0.5f);
            cameraUI.depth = oldDepth;
        }
    }

    /// <summary>
    /// 计算双方的人口数量
    /// </summary>
    private void CalculateCurPopulation()
    {
        // Matches validatersDic entries to factionIds by position, so the list needs at least as
        // many ids as the dictionary has entries, and each such id must be a key. While curFood is
        // 0, including before the first summon, MSG_PVP_ALL_TROOPS_DEAD is broadcast on every
        // tick.
        curFood = CorePlayManager.Instance.GetManualSoldiersFood(BattleDataCenter.Instance.CtrledPlayerFactionId);
        if (OppoValidater.Instance.validatersDic != null) {
             
            List<int> factionIds = BattleDataCenter.Instance.GetAllFactionIds();
            for (int i = 0; i < OppoValidater.Instance.validatersDic.Count; i++)
            {
                OppoValidater.Instance.validatersDic[factionIds[i]].CurFood = CorePlayManager.Instance.GetOppoSoldiersFood(factionIds[i]);
            }
        }

        if (curFood == 0) {
            Messenger.Broadcast("MSG_PVP_ALL_TROOPS_DEAD");
        }
    }

    /// <summary>
    /// Left maps to Right, and any other side maps to Left.
    /// </summary>
    public PlayerSide GetOppoSide(int factionId) {
        PlayerSide side = TriVTriComLoader.Instance.GetPlayerSide(factionId);
        if (side == PlayerSide.Left)
        {
            return PlayerSide.Right;
        }
        return PlayerSide.Left;

    }

    /// <summary>
    /// Set once so repeated end handling in replay mode opens the window only once.
    /// </summary>
    private bool m_isReplayEndWindowShowed;
    public void OnReplayEnd()
    {
        if (m_isReplayEndWindowShowed)
        {
            return;
        }

        m_isReplayEndWindowShowed = true;

        MessageValidationDlg.CreateYesValidation(string.Empty,
                                        "REPLAY_1", "QUIT",
                                        new Action(onQuitReplay));
    }

    private void onQuitReplay()
    {
        // Leaves the replay for the local player's creation map.
        MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
    }
}
