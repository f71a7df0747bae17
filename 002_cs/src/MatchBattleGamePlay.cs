/*
 * Runs one match battle in a Unity scene, from setup to settlement. Initialize preloads prefabs
 * and scripts. In Normal mode it then asks the server to start the landing and runs TransitionIn
 * only on success; other modes run TransitionIn at once. TransitionIn moves the camera, fades in
 * and calls StartBattle, which plays the vehicle animations, summons the first soldier and starts
 * the level timer. The fight ends through "MSG_FIGHT_END" or "MSG_BATTLE_GIVEUP" (Update raises
 * the first when all soldiers are lost or the main building's destroy animation is over), and
 * m_fightHasEnded makes the ending run once. In Normal mode the ending sends an award request
 * built from the building destroy order and summon records, and the reply drives
 * DealBattleSettlement; in Replay mode a quit dialog is shown instead.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cs;

public class MatchBattleGamePlay : MonoBehaviour
{
	/// <summary>
	/// Circle1 is 15, and by C# numbering Circle2 and Circle3 are 16 and 17. GetBaseDestroiedOrder
	/// compares these values with the ids in the building destroy order list.
	/// </summary>
	private enum buildingIds
	{
		Circle1 = 15,
		Circle2,
		Circle3
	}
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. TransitionIn and GetDropIds reach the component
	/// through it.
	/// </summary>
	public static MatchBattleGamePlay Instance;
	public float TimeToCombo;
	public GoAction.Direction Orientation;
	/// <summary>
	/// Reset to false by Initialize and set to true by SetVictory.
	/// </summary>
	public bool GameEnded;
	/// <summary>
	/// GetDropIds returns a copy of this list, not the list itself.
	/// </summary>
	public List<int> DropCards = new List<int>();
	/// <summary>
	/// Makes OnReplayEnd show its dialog only once, even if the replay end is reached again.
	/// </summary>
	private bool m_isReplayEndWindowShowed;
	private buildingIds[] CircleBuildings = new buildingIds[] { buildingIds.Circle1, buildingIds.Circle2, buildingIds.Circle3 };
	public int PiecesWon;
	/// <summary>
	/// Set after the first successful award reply is handled. onBattleAwardReturn checks it so
	/// later replies, successful or failed, do nothing.
	/// </summary>
	private bool battleAwardGot = false;
	/// <summary>
	/// Set by DoBattleEnd and InstantlyWin. Both message handlers return early once it is true, so
	/// the end sequence cannot run twice.
	/// </summary>
	private bool m_fightHasEnded;
	/// <summary>
	/// Set only by onBattleGiveup. DealBattleSettlement copies it into the award data and skips its
	/// 5-second wait when it is true.
	/// </summary>
	private bool m_isGiveup;

	/// <summary>
	/// InitialSoldierID and InitialSoldierLV select the corps config whose unitId StartBattleUI
	/// summons at the drop point.
	/// </summary>
	public int InitialSoldierID = 712;
	public int InitialSoldierLV = 1;

	/// <summary>
	/// The three listeners added here must be removed in OnDestroy with the same delegates, or the
	/// messenger keeps calling a destroyed component.
	/// </summary>
	void Awake()
	{
		Instance = this;
		PiecesWon = 0;
		m_fightHasEnded = false;
		m_isGiveup = false;
		
		Messenger.AddListener("MSG_FIGHT_END", onMSG_FIGHT_END);
		Messenger.AddListener("MSG_BATTLE_GIVEUP", onBattleGiveup);
		// The message name must match the broadcaster's name and the RemoveListener call character
		// for character, including its spelling.
		Messenger.AddListener<int>("MSG_CIRCLE_OCCUPIED_FAILD", onMSG_CIRCLE_OCCUPIED_FAILED);
	}

	void OnDestroy()
	{
		ReplayManager.Unload();
		
		Messenger.RemoveListener("MSG_FIGHT_END", onMSG_FIGHT_END);
		Messenger.RemoveListener("MSG_BATTLE_GIVEUP", onBattleGiveup);
		Messenger.RemoveListener<int>("MSG_CIRCLE_OCCUPIED_FAILD", onMSG_CIRCLE_OCCUPIED_FAILED);

		Instance = null;
	}

	/// <summary>
	/// Any circle occupation failure ends the fight through the normal end path. The id is not
	/// used.
	/// </summary>
	private void onMSG_CIRCLE_OCCUPIED_FAILED(int id)
	{
		Messenger.Broadcast("MSG_FIGHT_END");
	}

	public void Initialize()
	{
		// Prefabs and scripts are cached before the landing request, so the battle does not load
		// them in the middle of the transition.
		Preload();

		GameEnded = false;
		AudioController.ClearPaused();
		MusicsManager.Instance.PlayNormalMusic(GlobalsVariables.strCurLevelName, true);

		// The level config is looked up from BattleLevel, and its id is sent as the scene id.
		dataconfig.levelinfo levelInfo = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);

		cs.CSStartLandReq req = new cs.CSStartLandReq();

		req.DefenderPlayerID = BattleDataCenter.Instance.OpponentPlayerId;
		req.SceneId = levelInfo.id;

		// Only Normal mode talks to the server here, and only that path sets BattleId, from the
		// reply. Other modes, such as Replay, go straight to the transition.
		if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
		{
			Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)EnmCmdID.CS_START_LAND_REQ, req, OnLoadDropInfo, string.Empty);
		}
		else
		{
			StartCoroutine(TransitionIn());
		}
	}

	void Preload()
	{
		// The two timestamp logs bracket the prefab caching, so the gap between them measures how
		// long it takes.
		Logger.Log("TIME start Precache prefab: " + Time.realtimeSinceStartup, LogLevel.Debug, Predefine.LOG_FILETER_TIMER);

		GameObjectExtension.PreloadPrefab("Feedbacks/TankDestroyed");
		GameObjectExtension.PreloadPrefab("Feedbacks/TankTurret");
		GameObjectExtension.PreloadPrefab("TargetTank");
		GameObjectExtension.PreloadPrefab("TankLoad");
		// Low List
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

		foreach (string name in MatchBattleComLoader.Instance.ScriptsToPrecache)
			ScriptAssetsManager.Precache(name);
	}

	/// <summary>
	/// Fixed timeline: 0.6 s, then squad and camera set-up, 1 s, fade start with the UI camera
	/// raised to depth 3, 0.2 s + 0.8 s, scene-init broadcast, 1 s, then 0.5 s more before the old
	/// depth is restored. The battle starts about 4.1 s after the coroutine begins.
	/// </summary>
	IEnumerator TransitionIn()
	{
		yield return new WaitForSeconds(0.6f);

		Vector3 cameraPosition = UI.Instance.ShowCurrentSquad();

		UI.Instance.SetCameraPosition(cameraPosition);
		UI.Instance.SetCamSize(35);

		yield return new WaitForSeconds(1);
		Camera cameraUI = GameObject.Find("CameraUI").GetComponent<Camera>();

		float oldDepth = cameraUI.depth;

		// Raising the UI camera's depth makes it draw over other cameras while CameraFade runs.
		// The old value is kept so it can be restored.
		cameraUI.depth = 3.0f;
		StartCoroutine(CameraFade.ShowFadeE(MatchBattleComLoader.Instance.TransitionType));

		yield return new WaitForSeconds(0.2f);

		yield return new WaitForSeconds(0.8f);

		Messenger.Broadcast("MSG_SCENE_INIT_COMPLETE");

		yield return new WaitForSeconds(1);

		// The 0.5 s wait and the restore happen only when the old depth was not already 3.
		if (cameraUI.depth != oldDepth)
		{
			yield return new WaitForSeconds(0.5f);
			cameraUI.depth = oldDepth;
		}

		// The scene needs an active object named "Start_picto". Its position is where the vehicle
		// and first soldier appear.
		Vector3 dropPoint = GameObject.Find("Start_picto").transform.position;

		Instance.StartBattle(dropPoint);
		UI.Instance.StartToBattle();

		// "MSG_FIGHT_START" is broadcast only after StartBattle has been called, so listeners can
		// count on the battle coroutine being under way.
		Messenger.Broadcast("MSG_FIGHT_START");

		Messenger.Broadcast<cs.EnmTaskMsgType,int,int>("MSG_TASK_DATAEYE_CENTER", cs.EnmTaskMsgType.Task_AttackEnemy, 1, -1);
	}

	/// <summary>
	/// On success the server's BattleId is stored for the later award and data-report requests. On
	/// failure the player is sent back to their own map and no battle starts.
	/// </summary>
	void OnLoadDropInfo(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
	{
		if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
		{
			cs.CSStartLandRes re = Network.PackCodec.Deserialize<cs.CSStartLandRes>(recvMsg);

			BattleDataCenter.Instance.BattleId = re.BattleId;

			StartCoroutine(TransitionIn());
		}
		else
		{
			MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
		}
	}

	/// <summary>
	/// Update can broadcast MSG_FIGHT_END on the same frame as other sources, so the guard drops
	/// every call after the first.
	/// </summary>
	void onMSG_FIGHT_END()
	{
		if (m_fightHasEnded == true)
		{
			return;
		}

		// 对战统一使用
		DoBattleEnd();
	}

	void onBattleGiveup()
	{
		if (m_fightHasEnded == true)
		{
			return;
		}

		// The flag is set before DoBattleEnd so that settlement sees the give-up.
		m_isGiveup = true;

		DoBattleEnd();
	}

	public void OnReplayEnd()
	{
		if (m_isReplayEndWindowShowed)
		{
			return;
		}

		m_isReplayEndWindowShowed = true;
		// Yes-only dialog. Confirming it runs onQuitReplay, which reloads the player's own map.
		MessageValidationDlg.CreateYesValidation(string.Empty, "REPLAY_1", "QUIT", onQuitReplay, null, null);
	}
	private void onQuitReplay()
	{
		MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
	}

	/// <summary>
	/// Steps run in this order: pause the timer, switch to FightEnd (which stops Update from
	/// broadcasting again and which SetGameOver requires), set the guard, and hide the battle UI.
	/// After that, Normal mode sends the award request and saves the replay, Replay mode shows the
	/// quit dialog, and any other mode stops there.
	/// </summary>
	void DoBattleEnd()
	{
		// pause level time
		ClassicGameplay.Instance.LevelTime.Pause();

		ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightEnd;

		m_fightHasEnded = true;

		OnGameOverProcess();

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
	
	void OnGameOverProcess()
	{
		// GameObject.Find only returns active objects, so a panel that is already hidden or absent
		// is skipped.
		GameObject uiObject = GameObject.Find("EnegrySystem");

		if (uiObject != null)
		{
			uiObject.SetActive(false);
		}

		uiObject = GameObject.Find("skillSystem");

		if (uiObject != null)
		{
			uiObject.SetActive(false);
		}

		uiObject = GameObject.Find("giveUp");

		if (uiObject != null)
		{
			uiObject.SetActive(false);
		}

		if (ClassicGameplay.Instance.LevelTime != null)
		{
			ClassicGameplay.Instance.LevelTime.HandOver(false);
		}

		//disable medal
		Medal.DestroyMedals();

		SoldiersManager.Instance.RemoveAllBubble();
	}
	//仅用于调试
	public void DelayPopScoringLevel_Fake()
	{
		// Sends the same award request as DelayPopScoringLevel's server branch, but with the fixed
		// building list from GetDestroyInfo_Fake and no SummonDebugMode check. InstantlyWin calls
		// it.
		int sodierEnergy = (int)CorePlayManager.Instance.GetPlayerSoldiersTotalEnergy(BattleDataCenter.Instance.CtrledPlayerFactionId);
		List<int> cards = GetDropIds();
		List<TroopsType> result = GetSacrificedTroopsData();
		List<cs.CSBuildingInfo> buildingInfo = GetDestroyInfo_Fake();
		int SummonCost = (int)Framework.GameKernel.Get<SummonRecord>().originSoldierCost;

		cs.CSBattleReportSourceData brsd = GetBattleReportData();

		cs.CSBattleAwardReq req = new cs.CSBattleAwardReq();

		req.BattleId = BattleDataCenter.Instance.BattleId;

		foreach (cs.CSBuildingInfo bi in buildingInfo)
		{
			req.BuildingInfo.Add(bi);
		}

		req.ObtainedEnergy = BackgoundStatisticsMgr.Instance.getEnergyNum;
		req.LossEnergy = CaculateDeathEnergy(result);
		req.MaxHit = BattleDataCenter.Instance.m_maxComboCount;
		req.BRSD = brsd;
		req.RevengeBattleId = BattleDataCenter.Instance.RevengeBattleId;

		if (GuideManage.Instance != null)
		{
			req.UserGuideLeftTime = (int)ClassicGameplay.Instance.LevelTime.m_curSec;
		}

		BattleDataCenter.Instance.RevengeBattleId = null;
		ClassicGameplay.Instance.DestroyLevelTime();
		Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)EnmCmdID.CS_BATTLE_AWARD_REQ, req, onBattleAwardReturn, string.Empty);
		SentBattleStatistics();
	}

	public void DelayPopScoringLevel()
	{
		// When SummonDebugMode is off, the award request is built and sent, and
		// onBattleAwardReturn receives the reply. When it is on, no request is sent and settlement
		// runs at once with a local winning result.
		if (MatchBattleComLoader.Instance.SummonDebugMode == false)
		{
			int sodierEnergy = (int)CorePlayManager.Instance.GetPlayerSoldiersTotalEnergy(BattleDataCenter.Instance.CtrledPlayerFactionId);
			List<int> cards = GetDropIds();
			List<TroopsType> result = GetSacrificedTroopsData();
			// GetDestroyInfo always yields two building entries, so the request always carries
			// exactly two.
			List<cs.CSBuildingInfo> buildingInfo = GetDestroyInfo();
			int SummonCost = (int)Framework.GameKernel.Get<SummonRecord>().originSoldierCost;

			cs.CSBattleReportSourceData brsd = GetBattleReportData();

			cs.CSBattleAwardReq req = new cs.CSBattleAwardReq();

			req.BattleId = BattleDataCenter.Instance.BattleId;

			foreach (cs.CSBuildingInfo bi in buildingInfo)
			{
				req.BuildingInfo.Add(bi);
			}

			req.ObtainedEnergy = BackgoundStatisticsMgr.Instance.getEnergyNum;
			// The lost energy is computed from the sacrificed troops, so troop ids left out by
			// GetSacrificedTroopsData cost nothing.
			req.LossEnergy = CaculateDeathEnergy(result);
			req.MaxHit = BattleDataCenter.Instance.m_maxComboCount;
			req.BRSD = brsd;
			req.RevengeBattleId = BattleDataCenter.Instance.RevengeBattleId;

			// The remaining seconds are read from LevelTime here, which must happen before
			// DestroyLevelTime a few lines below.
			if (GuideManage.Instance != null)
			{
				req.UserGuideLeftTime = (int)ClassicGameplay.Instance.LevelTime.m_curSec;
			}

			// Cleared after being copied into the request, so the revenge id is sent with this
			// battle only.
			BattleDataCenter.Instance.RevengeBattleId = null;
			ClassicGameplay.Instance.DestroyLevelTime();
			Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)EnmCmdID.CS_BATTLE_AWARD_REQ, req, onBattleAwardReturn, string.Empty);
			// The statistics report is sent right after the award request, and its reply goes to
			// ReceiveDataReport.
			SentBattleStatistics();
		}
		else
		{
			// Local result used when SummonDebugMode is on: a win with AwardElo 10 and rank "S".
			// DealBattleSettlement then runs with no server round trip.
			CSBattleAwardRes awardRes = new CSBattleAwardRes();
			awardRes.IsWin = true;
			awardRes.AwardElo = 10;
			awardRes.BattleRank = "S";

			Framework.GameKernel.StartMonoCoroutine(DealBattleSettlement(awardRes));
		}
	}
	public void SentBattleStatistics()
	{
		// Copies every recorded summon and skill-use entry, plus the energy gained and spent, into
		// one report tagged with the current BattleId.
		CSBattleDataReportReq req = new CSBattleDataReportReq();

		req.BattleId = BattleDataCenter.Instance.BattleId;

		foreach (cs.SummonData sd in BackgoundStatisticsMgr.Instance.zdxwList)
		{
			req.UserZdxwData.Add(sd);
		}

		foreach (cs.SkillData sd in BackgoundStatisticsMgr.Instance.useSkillList)
		{
			req.SkillData.Add(sd);
		}

		cs.IZhandouId sda = new cs.IZhandouId();

		sda.IAddPower = BackgoundStatisticsMgr.Instance.getEnergyNum;
		sda.IPower = BackgoundStatisticsMgr.Instance.costEnergyNum;

		req.IZhandouIdData = sda;

		Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)EnmCmdID.CS_BATTLE_DATA_REPORT_REQ, req, this.ReceiveDataReport, string.Empty);
	}
	
	public void ReceiveDataReport(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
	{
		if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
		{
			// must success
		}
	}

	/// <summary>
	/// Reply to the award request sent by DelayPopScoringLevel or DelayPopScoringLevel_Fake.
	/// </summary>
	void onBattleAwardReturn(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
	{
		if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
		{
			// A repeated success reply must not start a second settlement, so only the first one
			// is handled. A failed reply returns the player to their map.
			if (!battleAwardGot)
			{
				cs.CSBattleAwardRes re = Network.PackCodec.Deserialize<cs.CSBattleAwardRes>(RecvMsg);

				Framework.GameKernel.StartMonoCoroutine(DealBattleSettlement(re));
				battleAwardGot = true;
			}
		}
		else if (!battleAwardGot)
		{
			MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
		}
	}

	/// <summary>
	/// Combines the server's award fields with locally counted results into ScoringAwardData and
	/// publishes it. It then plays the ending and loads the scoring scene. With a normal ending: 5
	/// s wait, 1.5 s here, 1.5 s in StartSettlement, so about 8 s pass from reply to scene load, or
	/// about 3 s after a give-up.
	/// </summary>
	IEnumerator DealBattleSettlement(cs.CSBattleAwardRes result)
	{
		var awardData = new ScoringAwardData();
		awardData.isWin = result.IsWin;
		awardData.battle_rank = result.BattleRank;
		awardData.ResourceAward = result.ResourceAward;
		awardData.award_elo = result.AwardElo;
		awardData.last_soldiers = CorePlayManager.Instance.GetPlayerSoldiersNum();
		awardData.isGiveup = m_isGiveup;
		awardData.cardsnum = 0;
		awardData.ExpAward = result.AwardExp;
		awardData.leftTime = result.LeftTime;
		// Depots are destroyed ids 2 through 6, and the base counts as 1 when id 1 appears.
		// AllOccuNum is the length of the destroy order list.
		awardData.treasuryOccuNum = GetDestroiedDepotsNum();
		awardData.commandBaseNum = IsBaseDestoried() ? 1 : 0;
		awardData.AllOccuNum = GetUnlockLevel();
		awardData.maxCommbo = BattleDataCenter.Instance.m_maxComboCount;
		awardData.deadTroops = GetSacrificedTroopsData();
		awardData.KilledTroops = GetKilledTroopsData();
		awardData.timeRank = result.SubRankInfo.TimeRank;
		awardData.captureRank = result.SubRankInfo.CaptureRank;
		awardData.maxHitRank = result.SubRankInfo.MaxHitRank;
		awardData.summonRank = result.SubRankInfo.SummonRank;
		awardData.deadRank = result.SubRankInfo.DeadRank;
		SetScoringLevelData(awardData);

		// invulnerability soldiers
		List<Unit> allUnit = SoldiersManager.Instance.CurrentSquad.Units;
		// Every unit of the current squad gets the aura before the wait below, while the logic
		// update is still running.
		for (int i = 0; i < allUnit.Count; i++)
		{
			Unit tempUnit = allUnit[i];
			CorePlayManager.Instance.BuffDebuffMgr.CreateUnDamagedAura(tempUnit, FInt.Create(10000d), 10);
		}

		if (!m_isGiveup)
		{
			yield return new WaitForSeconds(5);
		}

		// The logic update stops only after the wait, so the scene keeps simulating during those 5
		// s.
		CorePlayManager.Instance.StopLogicUpdate();

		if (awardData.isWin)
		{
			// Settlement waits for the SetVictory coroutine to finish before the result broadcast.
			// A loss uses the plain SetGameOver call.
			yield return Framework.GameKernel.StartMonoCoroutine(SetVictory());
		}
		else
		{
			SetGameOver();
		}
		
		Messenger.Broadcast("MSG_ACCOUNT_BATTLERESULT", awardData);

		// upload replay data
		UploadReplayData();

		yield return new WaitForSeconds(1.5f);
		// StartSettlement adds another 1.5 s before PopScoringPanel.
		StartCoroutine(StartSettlement(1.5f));
	}
	//获取界面需要显示的数据源
	public void SetScoringLevelData(ScoringAwardData data)
	{
		//区域参数
		cs.CSBattleReportSourceData brsd = GetBattleReportData();
		// Builds a fresh report from the destroy order list and stores the finished data in the
		// static ScoringLevel.AwardScoringData.
		data.unlocklevel = brsd.UnlockLevel;
		data.basePosition = brsd.HqPosition;
		data.finalPosition = brsd.FinalPosition;
		ScoringLevel.AwardScoringData = data;
	}
	public void PopScoringPanel()
	{
		// The "Scoring" scene is loaded additively, so the battle scene stays loaded under it.
		Utility.LoadLevelAdditiveAsync("Scoring");


		FireWorksManager.Instance.Stop();
	}
	private List<int> GetDropIds()
	{
		List<int> allCardsIds = new List<int>();
		foreach (int cid in Instance.DropCards)
		{
			allCardsIds.Add(cid);
		}

		return allCardsIds;
	}
	
	/// <summary>
	/// Turns the summon time record into one SummonInfo per soldier id, each holding every recorded
	/// time for that id in list order.
	/// </summary>
	private List<SummonInfo> GetSummonData()
	{
		Dictionary<int, List<int>> origin = Framework.GameKernel.Get<SummonRecord>().SummonRecordTimeDic;
		List<SummonInfo> SummonInfoData = new List<SummonInfo>();
		
		foreach (int key in origin.Keys)
		{
			SummonInfo sendMail = new SummonInfo();
			sendMail.SodilerId = key;

			foreach (int time in origin[key])
			{
				sendMail.Time.Add(time);
			}

			SummonInfoData.Add(sendMail);
		}
		
		return SummonInfoData;
	}

	/// <summary>
	/// One TroopsType per troop id in the kill record, with its count. The order follows the
	/// dictionary's enumeration.
	/// </summary>
	List<TroopsType> GetKilledTroopsData()
	{
		Dictionary<int, int> origin = Framework.GameKernel.Get<SummonRecord>().KillRecordNumDic;
		List<TroopsType> DeathTroopsData = new List<TroopsType>();

		foreach (int key in origin.Keys)
		{
			TroopsType troopType = new TroopsType();

			troopType.TroopsID = key;
			troopType.TroopsNum = origin[key];

			DeathTroopsData.Add(troopType);
		}

		return DeathTroopsData;
	}

	/// <summary>
	/// Same conversion as GetKilledTroopsData, applied to the sacrifice record. Entries keyed 261
	/// are always left out, so they never count toward lost energy or dead troops.
	/// </summary>
	List<TroopsType> GetSacrificedTroopsData()
	{	
		Dictionary<int, int> origin = Framework.GameKernel.Get<SummonRecord>().SacrificeRecordNumDic;
		List<TroopsType> DeathTroopsData = new List<TroopsType>();

		foreach (int key in origin.Keys)
		{
			if (key != 261)
			{
				TroopsType troopType = new TroopsType();
				
				troopType.TroopsID = key;
				troopType.TroopsNum = origin[key];
				
				DeathTroopsData.Add(troopType);
			}
		}
		
		return DeathTroopsData;
	}

	/// <summary>
	/// Returns buildings 1 and 2, both with status 1, whatever was actually destroyed.
	/// </summary>
	List<cs.CSBuildingInfo> GetDestroyInfo_Fake()
	{
		List<cs.CSBuildingInfo> buildingInfo = new List<cs.CSBuildingInfo>();

		cs.CSBuildingInfo buildingInfo1 = new cs.CSBuildingInfo();
		buildingInfo1.BuildingId = 1;
		buildingInfo1.BuildingStatus = 1;
		cs.CSBuildingInfo buildingInfo2 = new cs.CSBuildingInfo();
		buildingInfo2.BuildingId = 2;
		buildingInfo2.BuildingStatus = 1;

		buildingInfo.Add(buildingInfo1);
		buildingInfo.Add(buildingInfo2);

		return buildingInfo;
	}

	/// <summary>
	/// Always returns exactly two entries, with ids 1 and 2 and status 0 as defaults. Only the
	/// first two destroyed ids are reported.
	/// </summary>
	List<cs.CSBuildingInfo> GetDestroyInfo()
	{
		IList<int> destroyIds = BattleDataCenter.Instance.GetBuildingDestroyOrderList();

		List<cs.CSBuildingInfo> buildingInfo = new List<cs.CSBuildingInfo>();
		cs.CSBuildingInfo buildingInfo1 = new cs.CSBuildingInfo();
		buildingInfo1.BuildingId = 1;
		buildingInfo1.BuildingStatus = 0;
		cs.CSBuildingInfo buildingInfo2 = new cs.CSBuildingInfo();
		buildingInfo2.BuildingId = 2;
		buildingInfo2.BuildingStatus = 0;

		// Example: the order [15, 1, 3] gives (15, 1) and (1, 1), and id 3 is dropped. An empty
		// list leaves the defaults (1, 0) and (2, 0).
		if (destroyIds.Count == 1)
		{
			buildingInfo1.BuildingId = destroyIds[0];
			buildingInfo1.BuildingStatus = 1;
		}
		else if (destroyIds.Count >= 2)
		{
			buildingInfo1.BuildingId = destroyIds[0];
			buildingInfo1.BuildingStatus = 1;
			buildingInfo2.BuildingId = destroyIds[1];
			buildingInfo2.BuildingStatus = 1;
		}

		buildingInfo.Add(buildingInfo1);
		buildingInfo.Add(buildingInfo2);

		return buildingInfo;
	}

	/// <summary>
	/// Each troop costs summonCost / summonCount in integer division, times the number lost. The
	/// config is read at level 1. Example: cost 10, count 3 and 4 lost give 10 / 3 = 3, then 3 * 4
	/// = 12.
	/// </summary>
	public int CaculateDeathEnergy(List<TroopsType> deathtroops)
	{
		int energy = 0;

		foreach (TroopsType tt in deathtroops)
		{
			dataconfig.corpsConfig sodierCfg = ResBinData.Instance.GetCorpsConfig(tt.TroopsID, 1);

			energy += sodierCfg.summonCost / sodierCfg.summonCount * tt.TroopsNum;
		}

		return energy;
	}

	private cs.CSBattleReportSourceData GetBattleReportData()
	{
		cs.CSBattleReportSourceData data = new cs.CSBattleReportSourceData();

		// All four values come from the same destroy order list. UnlockLevel is recomputed on the
		// next line with the same result.
		bool isBaseDestoried = IsBaseDestoried();
		int unlockleval = GetUnlockLevel();
		int baseorder = GetBaseDestroiedOrder();
		int depotnum = GetDestroiedDepotsNum();

		data.UnlockLevel = GetUnlockLevel();
		data.HqPosition = GetBasePosition(isBaseDestoried, unlockleval, baseorder);
		data.FinalPosition = GetFinalPosition(isBaseDestoried, depotnum, unlockleval);

		return data;
	}

	/// <summary>
	/// The count includes every entry of the destroy order list, duplicates too.
	/// </summary>
	private int GetUnlockLevel()
	{
		IList<int> destroyIds = BattleDataCenter.Instance.GetBuildingDestroyOrderList();

		return destroyIds.Count;
	}

	private bool IsBaseDestoried()
	{
		IList<int> destroyIds = BattleDataCenter.Instance.GetBuildingDestroyOrderList();

		for (int i = 0; i < destroyIds.Count; i++)
		{
			if (destroyIds[i] == 1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Starts at 1 and adds 1 for each circle id seen before the base (id 1). Example: [15, 16, 1]
	/// gives 3 and [1, 15] gives 1. If the base never appears, every circle in the list is counted.
	/// </summary>
	private int GetBaseDestroiedOrder()
	{
		IList<int> destroyIds = BattleDataCenter.Instance.GetBuildingDestroyOrderList();
		int order = 1;

		for (int i = 0; i < destroyIds.Count; i++)
		{
			if (destroyIds[i] == (int)buildingIds.Circle1 || destroyIds[i] == (int)buildingIds.Circle2 || destroyIds[i] == (int)buildingIds.Circle3)
			{
				order++;
			}
			else if (destroyIds[i] == 1)
			{
				break;
			}
		}

		return order;
	}

	private int GetDestroiedDepotsNum()
	{
		int depotnum = 0;
		IList<int> destroyIds = BattleDataCenter.Instance.GetBuildingDestroyOrderList();

		for (int i = 0; i < destroyIds.Count; i++)
		{
			if (destroyIds[i] == 2 || destroyIds[i] == 3 ||
				destroyIds[i] == 4 || destroyIds[i] == 5 || destroyIds[i] == 6)
			{
				depotnum++;
			}
		}

		return depotnum;
	}
	// 获取基地指标 （计分系统使用）
	private int GetBasePosition(bool isBaseDestoried, int unlocklevel, int baseorder)
	{
		// Base not destroyed, or unlock level 1, gives 4. Level 2 gives order * 2, level 3 gives
		// order + 1 and level 4 gives order. Any other level stays 0, and the result is capped at
		// 4. Example: [15, 1] has level 2 and order 2, so 4; [1, 15] gives 2.
		int position = 0;

		if (!isBaseDestoried)
		{
			position = 4;
		}
		else if (unlocklevel == 1)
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

		position = Math.Min(position, 4);

		return position;
	}

	// 计算最终站位（计分系统使用）
	private int GetFinalPosition(bool isBaseDestoried, int depotnum, int unlocklevel)
	{
		// A destroyed base counts as one more depot. Level 1 gives 4 with the base destroyed, else
		// 1. Level 2 gives 1 when the count is 0, else 2 * count. Level 3 gives 1 or 1 + count.
		// Level 4 gives 0 or count. Other levels give 0, capped at 4. Example: [2, 1, 15] has
		// level 3 and count 2, so 3.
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
				depotnum++;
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
				depotnum++;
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
				depotnum++;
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

	public void StartBattle(Vector3 start)
	{
		// The vehicle object must exist before StartBattleUI plays its animations.
		AnimationControllerMgr.Instance().InstantiateObject(start);
		StartCoroutine(StartBattleUI(start));

	}

	/// <summary>
	/// Each vehicle animation is polled every frame until it stops. The first soldier is summoned
	/// after the open animation and before the close one. The level timer starts only after the
	/// vehicle object is destroyed.
	/// </summary>
	IEnumerator StartBattleUI(Vector3 start)
	{
		AnimationControllerMgr.Instance().PlayCarRunAnimation();
		while (AnimationControllerMgr.Instance().AnimationComponent.isPlaying)
			yield return null;
		AnimationControllerMgr.Instance().PlayCarBrakeAnimation();
		while (AnimationControllerMgr.Instance().AnimationComponent.isPlaying)
			yield return null;
		AnimationControllerMgr.Instance().PlayCarOpenAnimation();
		while (AnimationControllerMgr.Instance().AnimationComponent.isPlaying)
			yield return null;

		int initialSoldierCorpsId = ResBinData.Instance.GetCorpsConfig(InitialSoldierID, InitialSoldierLV).unitId;
		CorePlayManager.Instance.SummonInitialSoldier(start, initialSoldierCorpsId, 9, false, false);

		AnimationControllerMgr.Instance().PlayCarCloseAnimation();
		while (AnimationControllerMgr.Instance().AnimationComponent.isPlaying)
			yield return null;

		AnimationControllerMgr.Instance().DestroyObject();

		// The give-up button is shown only when no guide manager is present.
		if (GuideManage.Instance == null)
		{
			GameObject giveUp = GameObject.Find("StartCode").transform.Find("BattleUI/UI Root (2D)/CameraUI/Panel/AnchorTopLeft/giveUp").gameObject;
			giveUp.SetActive(true);
		}

		// start level time
		ClassicGameplay.Instance.StartLevelTime();
		
		Messenger.Broadcast<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", SceneEnum.BattleScene);
		
		if (Application.loadedLevelName != "scene_tuto_micro")
		{
			// Outside the "scene_tuto_micro" scene, the direction hint appears when there is no
			// guide, or when the guide is at step 200.
			if (GuideManage.Instance == null || (GuideManage.Instance != null && GuideManage.GuideStep == 200))
			{
				GoAction.CreateGo(MatchBattleComLoader.Instance.InitialDirection);
			}
		}

		// The energy panels are turned on last, once the vehicle sequence is over.
		GameObject.Find("EnegrySystem").transform.Find("reserveManager").gameObject.SetActive(true);
		GameObject.Find("EnegrySystem").transform.Find("summonManager").gameObject.SetActive(true);
		GameObject.Find("EnegrySystem").transform.Find("enegryBoard").gameObject.SetActive(true);
	}

	void Update()
	{
		// Both checks can fire on the same frame. The second broadcast is ignored because
		// m_fightHasEnded is already true, and once the state leaves Playing neither check runs
		// again.
		if (ClassicGameplay.Instance.State == ClassicGameplay.GameState.Playing)
		{
			if (CorePlayManager.Instance.IsPlayerLoseAllSoldiers())
			{
				Messenger.Broadcast("MSG_FIGHT_END");
			}

			if (BattleDataCenter.Instance.IsMainBuildingDestroyAnimationOver())
			{
				Messenger.Broadcast("MSG_FIGHT_END");
			}
		}
	}

	/// <summary>
	/// Runs the same opening steps as DoBattleEnd, then sends the award request with the fixed
	/// building list, whatever the work mode, and saves no replay.
	/// </summary>
	void InstantlyWin()
	{
		// pause level time
		ClassicGameplay.Instance.LevelTime.Pause();
		
		ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightEnd;

		m_fightHasEnded = true;

		OnGameOverProcess();
		
		DelayPopScoringLevel_Fake();
	}
	
	IEnumerator LoadLevelGiveUp(float time)
	{
		yield return new WaitForSeconds(time);
		// Reached after the delay GiveUp passes in, 6 seconds.
		SceneSwitch.StartLoading("CreationMap");
	}

	public void GiveUp()
	{
		ColorTool.SetColorForCreationMap();
		StartCoroutine(LoadLevelGiveUp(6.0f));
	}

	IEnumerator WaitForPinch()
	{
		// Polls every 0.1 s until the "PinchRoot" object is no longer active in the hierarchy.
		GameObject PinchRoot = GameObject.Find("PinchRoot");
		
		while (PinchRoot.activeInHierarchy == true)
		{
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void SetGameOver()
	{

		// Acts only once DoBattleEnd or InstantlyWin has switched the state to FightEnd.
		if (ClassicGameplay.Instance.State != ClassicGameplay.GameState.FightEnd)
			return;

		ClassicGameplay.Instance.SetEndFade();

		ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightEnd;

		UI.Instance.GameOver.SetActive(true);
		GenericTool.TweenScaleBump(UI.Instance.GameOver, 2.2f * Vector3.one, 0.2f, 1.2f, 0.9f);

		// ClearUIFeedback hides the corner anchors and removes the banner about 3.5 s later.
		Framework.GameKernel.StartMonoCoroutine(ClearUIFeedback(UI.Instance.GameOver));
		
		AudioController.Play("Mus_Jingle_Loose");
	}

	public IEnumerator SetVictory()
	{
		if ( ClassicGameplay.Instance.State != ClassicGameplay.GameState.FightEnd)
			yield return null;

		GameEnded = true;
		PowerUpsManager.PlayingPowerUpMusic = 0;		
		PowerUpsManager.LockLogistic = true;
		AudioController.Stop("Misc_Special_PowerUp_End");
		
		// Rain is stopped only when the scene has a Rain instance.
		if(Rain.Instance != null)
		{
			Rain.Instance.StopRain();
		}
		
		AudioController.Play("Bark_Ply_Victory_Rnd");
		AudioController.Play("Mus_Jingle_Win");

		ClassicGameplay.Instance.PlayFireworks();
		Medal.DestroyMedals();

		UI.Instance.Victory.SetActive(true);
		GenericTool.TweenScaleBump(UI.Instance.Victory, 2.2f * Vector3.one, 0.2f, 1.2f, 0.9f);

		Framework.GameKernel.StartMonoCoroutine(ClearUIFeedback(UI.Instance.Victory));
	}

	/// <summary>
	/// Hides the top corner anchors at once. After 3 s it fades the object and each UISprite under
	/// it to alpha 0 over 0.5 s, then deactivates the object.
	/// </summary>
	IEnumerator ClearUIFeedback(GameObject obj)
	{
		UI.Instance.AnchorTopLeft.SetActive(false);
		UI.Instance.AnchorTopRight.SetActive(false);

		yield return new WaitForSeconds(3);
		TweenAlpha.Begin(obj, 0.5f, 0);

		foreach (UISprite sprite in obj.GetComponentsInChildren<UISprite>())
		{
			TweenAlpha.Begin(sprite.gameObject, 0.5f, 0);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		obj.SetActive(false);
	}
	
	public void SpawnPieces(Vector3 position, bool pillagingPiece, string animationName = "Spawn", bool StraightFall = false)
	{
		// The point is shifted by (6, 0, 6) in the world, turned into main-camera viewport
		// coordinates, and mapped back through the UI camera with z set to 0. This places the
		// piece on the UI plane over that spot, under "MedalsParent".
		Vector3 oldPosition = position + new Vector3(6f, 0f, 6f);
		Vector3 screenPosition = Camera.main.WorldToViewportPoint(oldPosition);
		screenPosition.z = 0;
		
		screenPosition = UI.Instance.CameraUI.ViewportToWorldPoint(screenPosition);
		
		GameObject parent = GameObject.Find("MedalsParent");
		GameObject piece = GameObjectExtension.Instantiate("MicroPiece", screenPosition, Quaternion.identity);
		piece.GetComponent<SpriteAnimable>().DefaultAnimation = animationName;
		piece.GetComponent<Piece>().StraightFall = StraightFall;
		piece.GetComponent<Piece>().IsPillagingPiece = pillagingPiece;
		GenericTool.SetParentNGUI(piece, parent);
	}
	IEnumerator StartSettlement(float timer)
	{
		yield return new WaitForSeconds(timer);

		PopScoringPanel();
	}
	
	bool NeedSaveReplay()
	{
		// True only in Normal mode, with a ReplayManager present, and when GameTools.IsVSMe() is
		// false.
		return BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal && ReplayManager.Instance != null && !GameTools.IsVSMe();
	}
	
	public void SaveFinalReplayData()
	{
		if (NeedSaveReplay() == true)
		{
			// Called from DoBattleEnd before the award reply arrives, while UploadReplayData runs
			// later, during settlement.
			ReplayManager.Instance.SaveFinalPVEReplayData();
		}
	}
	
	public void UploadReplayData()
	{
		if (NeedSaveReplay() == true)
		{
			ReplayManager.Instance.UploadPVEReplayData();
		}
	}

	void OnGUI()
	{
		// On any release type other than FINAL_RELEASE, a button adds 100 energy when an
		// EnegryDataManager exists.
		if (DataCenter.Instance.version.releaseType != VersionInfo.ReleaseType.FINAL_RELEASE)
		{
			if (GUI.Button(new Rect(50, 300, 150, 80), "AddEnegry") == true)
			{
				if (EnegryDataManager.Instance != null)
				{
					EnegryDataManager.Instance.AddExtraEnegry(100);
				}
			}
		}
	}

}
