using System;
using System.Collections.Generic;
using System.Linq;
using cs;
using Framework;
using Network;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the PvP group: the match screen, the population upgrade, the points shop, combat reports with their replays, revenge.</summary>
[Collection("Game")]
public class PvpJobTests : IDisposable
{
	readonly LoggedInGame m_game;
	readonly int m_level;

	public PvpJobTests(LoggedInGame game)
	{
		m_game = game;
		m_level = DataCenter.Instance.player.level;
		NetworkTipsUI.EnableWaitingUI(false);
	}

	/// <summary>Leaves the game as found: the points shop and the match screen closed by their back buttons, the level as it was.</summary>
	public void Dispose()
	{
		IntegralMallDlg shop = UnityEngine.Object.FindObjectOfType<IntegralMallDlg>();
		if (shop != null) shop.BtnBack.SendMessage("OnClick");
		if (PVPMatchPlayerScene.Instance != null && PVPMatchPlayerScene.Instance.gameObject.activeInHierarchy) PVPMatchPlayerScene.Instance.Back();
		Run(() => UnityEngine.Object.FindObjectOfType<IntegralMallDlg>() == null && (PVPMatchPlayerScene.Instance == null || !PVPMatchPlayerScene.Instance.gameObject.activeInHierarchy));
		DataCenter.Instance.player.level = m_level;
	}

	/// <summary>A GM console command (30007), as the cheat panel sends it.</summary>
	static void Gm(string action, int n)
	{
		bool done = false;
		GameKernel.Get<BussicnessServer>().SendMsg(30007u, new GmDebugReq { Action = action, Attr = n.ToString() }, (c, q, r, recv, sent) => done = true);
		Assert.True(Run(() => done), "GM " + action);
	}

	static bool Run(Func<bool> done, int frames = 300)
	{
		return PlayerLoop.RunUntil(done, frames);
	}

	/// <summary>The battle's close button, its "stop now?" confirmed: back to the main map.</summary>
	static void StopTheBattle()
	{
		PVPGamePlay.Instance.CloseButton.SendMessage("OnClick");
		MessageLackDlg ask = null;
		Assert.True(Run(() => (ask = UnityEngine.Object.FindObjectOfType<MessageLackDlg>()) != null), "stop now?");
		ask.OnConfirmClick();
		Assert.True(Run(() => LevelCreation.Instance != null && GameObject.Find("ButtonPVP") != null && PVPGamePlay.Instance == null, 1800), "main map");
	}

	static bool Shows(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.text == text);
	}

	/// <summary>The match screen of the PvP button (level 3 and up; below, its lock tip), with the record and open period of 20625.</summary>
	PVPMatchPlayerScene OpenMatchScreen()
	{
		ButtonLaunchPVPWar button = GameObject.Find("ButtonPVP").GetComponent<ButtonLaunchPVPWar>();
		if (PVPMatchPlayerScene.Instance == null)
		{
			DataCenter.Instance.player.level = 1;
			button.StartTransition();
			Assert.True(Run(() => Shows("BtnPvp_lock_Tip")), "lock tip");
			Assert.True(ButtonLaunchPVPWar.cachedPVPMatchScene == null, "no match screen");
		}
		DataCenter.Instance.player.level = 3;
		button.StartTransition();
		PVPMatchPlayerScene scene = PVPMatchPlayerScene.Instance;
		Assert.True(Run(() => scene.OpenTimeOne.text == "00:00-24:00"), "20625");
		return scene;
	}

	/// <summary>PvP 1v1: the PvP button opens the match screen showing the record (20625).</summary>
	[Fact]
	public void ThePvpButtonOpensTheMatchScreenWithTheRecord()
	{
		PVPMatchPlayerScene scene = OpenMatchScreen();
		Assert.Equal("0", scene.WinNum.text);
		Assert.Equal("00:00", scene.WaitTime.text);
		Assert.Equal("无段位", scene.RankLabel.text);
	}

	/// <summary>
	/// PvP offline: the match screen's offline button sets up the robot of PVPAIConfig (its card from the row's slot) and
	/// opens its battle behind the versus screen, where the robot starts with that card; the battle's close button asks,
	/// and stopping goes back to the main map. The robot's brain summons and attacks.
	/// </summary>
	[Fact]
	public void OfflineTrainingOpensTheBattleAgainstTheRobotAndStopsBackToTheMap()
	{
		PVPMatchPlayerScene scene = OpenMatchScreen();
		scene.OfflineStartBtn.SendMessage("OnClick");
		Assert.True(Run(() => Shows("Lv" + DataCenter.Instance.player.level) && UnityEngine.Object.FindObjectOfType<PVPLoadIndicator>() != null, 300), "versus screen");
		Assert.Equal(BattleDataCenter.EnumPVPMode.OffLine, BattleDataCenter.Instance.PVPMode);
		Assert.Equal(713, PVPComLoader.OpponentInfo.BattleCards.Single().Id);
		Assert.True(Run(() => PVPGamePlay.Instance != null && PVPBattleUITop.Instance != null && PVPBattleUITop.Instance.RightNameLabel.text == "PvpAIName", 900), "battle");
		Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<TowerAoeMonoBehavior>().Length);
		Func<AISystem.AIDataCenter> robot = () => GameKernel.Get<AISystem>().GetDataCenter(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
		Assert.True(Run(() => robot().AIValidator != null && robot().AIValidator.soldierCards != null), "the robot plays");
		Assert.Equal(713, robot().Cards.Single().Id);
		// Its brain (PVPAIParam 1's script PvpRobot: a summon and an attack sequence) summons once it has the energy its check asks,
		Assert.Equal(2, robot().Tree.m_children.Count);
		Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
		int champion = squad.Units.Count;
		Assert.True(Run(() => squad.Units.Count > champion, 900), "the robot summons");
		// and marches on the player's front tower; short of energy its summon is refused and the energy kept.
		float start = squad.CenterOfMass.x;
		Assert.True(Run(() => squad.CenterOfMass.x < start - 10, 600), "the robot attacks");
		robot().AIValidator.AIEnergy = 5;
		Assert.Equal(-1, robot().AIValidator.CanSummonSolider((EnmCorpsType)714, 1, 3));
		Assert.Equal(5, robot().AIValidator.AIEnergy);

		StopTheBattle();
		Assert.True(Run(() => UnityEngine.Object.FindObjectOfType<MessageLackDlg>() == null));
	}

	/// <summary>
	/// PvP 1v1, the population upgrade (against the robot): the panel's click goes through the lockstep; with the energy of
	/// the next PvpPopulation row it is spent and the row's population added to the limit (its label, its pip); short of
	/// energy the tip shows and nothing is spent; at the last row the button is gone and a click spends nothing.
	/// </summary>
	[Fact]
	public void ThePopulationUpgradeSpendsTheNextLevelsEnergyOnItsPopulation()
	{
		PVPMatchPlayerScene scene = OpenMatchScreen();
		scene.OfflineStartBtn.SendMessage("OnClick");
		Assert.True(Run(() => ClassicGameplay.IsGamePlaying && PVPGamePlay.Instance != null && PvpEnergyDataManager.Instance.CurEnegryNum > 0, 900), "battle");
		PVPGamePlay game = PVPGamePlay.Instance;
		PvpEnergyDataManager energy = PvpEnergyDataManager.Instance;
		PopulationUpgradeMono panel = UnityEngine.Object.FindObjectOfType<PopulationUpgradeMono>();
		dataconfig.PvpPopulation first = ResBinData.Instance.GetPvpPopulationConfigByLv(1), last = ResBinData.Instance.GetPvpPopulationConfigByLv(2);
		int limit = game.maxFoodLimit;
		// The energy held still, so what each click spends shows.
		energy.SetNewGrowthSpeed(0);
		energy.SetCurEnergyNum(first.EnergyCost + 10);
		panel.SendMessage("OnUpgrade");
		panel.SendMessage("OnUpgrade");
		Assert.True(Run(() => Shows("能量不足")), "too little energy");
		Assert.Equal(10, energy.CurEnegryNum);
		Assert.Equal(limit + first.ExtraPopulation, game.maxFoodLimit);
		Assert.Equal(last.EnergyCost.ToString(), panel.LbCost.text);
		Assert.True(panel.LvTransform.Find("lv1/pro").gameObject.activeSelf);
		Assert.False(panel.LvTransform.Find("lv2/pro").gameObject.activeSelf);

		energy.SetCurEnergyNum(last.EnergyCost + 10);
		panel.SendMessage("OnUpgrade");
		Assert.True(Run(() => game.extraFoodLimitLv == 2 && panel.LbPoPuData.text.Contains("/" + game.maxFoodLimit)), "last level");
		Assert.Equal(10, energy.CurEnegryNum);
		Assert.Equal(limit + first.ExtraPopulation + last.ExtraPopulation, game.maxFoodLimit);
		Assert.True(panel.LvTransform.Find("lv2/pro").gameObject.activeSelf);
		Assert.False(panel.BugUpgrade.activeSelf);
		energy.SetCurEnergyNum(100);
		panel.SendMessage("OnUpgrade");
		PlayerLoop.RunFrames(30);
		Assert.Equal(2, game.extraFoodLimitLv);
		Assert.Equal(100, energy.CurEnegryNum);

		StopTheBattle();
	}

	/// <summary>
	/// PvP 3v3: a team match no one else waits for gets the server's robot (20601) and opens Level_TriVTri as a robot
	/// match (whatever match came before), the robot's brain on; at the time limit (cut short here) it ends with the
	/// scoring error dialog, whose OK goes back to the main map.
	/// </summary>
	[Fact]
	public void ATeamMatchAloneIsFoughtAgainstTheServersRobot()
	{
		PVPMatchPlayerScene scene = OpenMatchScreen();
		// As a match against another player before it leaves the network mode.
		PVPComLoader.PvpNetworkMode = PVPComLoader.NetworkMode.Online;
		scene.ModePoplist.value = "3V3";
		scene.BeginMatch();
		scene.ModePoplist.value = "1V1_OLDMAP";
		Assert.True(Run(() => TriVTriComLoader.Instance != null && TriVTriComLoader.Instance.AIValidator != null && TriVTriComLoader.Instance.AIValidator.soldierCards != null, 900), "3v3 battle, the robot's brain");
		Assert.Equal(BattleDataCenter.EnumPVPMode.PlayerVRobot, BattleDataCenter.Instance.PVPMode);
		Assert.Equal(EnmRobotType.ENM_ROBOT_TYPE_EASY, PVPComLoader.OpponentInfo.RobotType);
		Assert.True(Run(() => ClassicGameplay.Instance.State == ClassicGameplay.GameState.Playing, 300), "fight");

		TriVTriGamePlay.Instance.CoutdownTimer = 0.1f;
		MessageValidationDlg end = null;
		Assert.True(Run(() => (end = UnityEngine.Object.FindObjectOfType<MessageValidationDlg>()) != null && Shows("Pvp_scoring_error1")), "end");
		end.SendMessage("OnConfirmClick");
		Assert.True(Run(() => LevelCreation.Instance != null && GameObject.Find("ButtonPVP") != null && TriVTriGamePlay.Instance == null, 1800), "main map");
	}

	/// <summary>A geyser's burst (a burst node of delay 2 on its owner) spawns its shell with the delay and 0.1 to live before it bursts.</summary>
	[Fact]
	public void AGeyserBurstWaitsItsDelay()
	{
		// A blank prefab stands in for the shell's, which holds a PVPCanonBullet.
		GameObject shell = (GameObject)Resources.Load("Field/PVPGeyserBurst");
		shell.AddComponent<PVPCanonBullet>();
		GameObject geyser = new GameObject("Geyser");
		try
		{
			BehaviorTree tree = new BehaviorTree(geyser.AddComponent<ScriptBehavior>(), 0.2f);
			tree.AddChild(new PVPBurstAction(7f, false, false, 2f));
			tree.Update(0.2f);
			PVPCanonBullet burst = UnityEngine.Object.FindObjectsOfType<PVPCanonBullet>().Single();
			Assert.Equal(2.1f, burst.LifeTime, 3);
			UnityEngine.Object.Destroy(burst.gameObject);
		}
		finally
		{
			UnityEngine.Object.Destroy(geyser);
			Resources.UnloadAsset(shell);
		}
	}

	/// <summary>
	/// Turtle squads in a battle (against the robot): of two of the robot's, the one farther from the player's squad
	/// follows the nearer; when the life-line step ends while the leader's shooter has its door open, it closes it.
	/// </summary>
	[Fact]
	public void TurtleSquadsFollowTheNearestAndCloseTheirDoorsAfterTheLifeLine()
	{
		PVPMatchPlayerScene scene = OpenMatchScreen();
		scene.OfflineStartBtn.SendMessage("OnClick");
		SoldiersManager soldiers = null;
		Squad mine = null;
		Assert.True(Run(() => PVPGamePlay.Instance != null && (soldiers = SoldiersManager.Instance) != null
			&& (mine = soldiers.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId)) != null, 900), "battle");
		Vector3 player = mine.CenterOfMass;
		List<Squad> added = new List<Squad>();
		Func<float, Turtle> turtleAt = x =>
		{
			Turtle turtle = (Turtle)new GameObject("Turtle").AddComponent<TurtleMonoBehavior>().UnitInMono;
			turtle.InitializePosition(player + new Vector3(x, 0f, 0f));
			new TurtleLine().Add(turtle, 0);
			Squad squad = new Squad(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), UnitTeamType.Computer, 1, true);
			squad.Add(turtle);
			soldiers.AddSquad(squad);
			added.Add(squad);
			return turtle;
		};
		try
		{
			Turtle near = turtleAt(0.5f), far = turtleAt(1f);
			far.Squad.AddBehaviorNode(new SquadTurtleFollowPlayerAction(false, false, 10f, 2f, 2f, 3f, 0.2f, 1.5f));
			far.Squad.AITree.Update(0.2f);
			Assert.True(far.ForceFollower);

			near.IsOpenDoor = true;
			near.Squad.AddBehaviorNode(new SquadTurtleFollowShootAction { NumberUnitShooting = 1, Move1RotateAllSquad = false });
			near.Squad.AITree.Update(0.2f);
			Assert.False(near.ForceFollower);
			near.Squad.AITree.Update(0.2f);
			Assert.False(near.IsOpenDoor);
		}
		finally
		{
			added.ForEach(soldiers.CleanSquad);
		}
		StopTheBattle();
	}

	/// <summary>The PvP points shop: an item priced in diamonds is bought and charged; one priced above the points held shows its tip and asks nothing.</summary>
	[Fact]
	public void PointsShopBuysAnItemAndTooFewPointsShowItsTip()
	{
		PVPMatchPlayerScene scene = OpenMatchScreen();
		if (DataCenter.Instance.GetBuilding(1) == 0) DataCenter.Instance.SetBuilding(1, 1);
		scene.PVPIntegralButton.SendMessage("OnClick");
		List<dataconfig.shopPvp> rows = ResBinData.Instance.GetShopPvpArray().items;
		Func<IntegralMallItem[]> items = () => GameObject.Find("Grid") == null ? new IntegralMallItem[0] : GameObject.Find("Grid").GetComponentsInChildren<IntegralMallItem>();
		Func<int, GameObject> item = goods => items()[rows.FindIndex(r => r.goodsId == goods)].gameObject;
		Assert.True(Run(() => items().Length == rows.Count), "shop items");
		// The diamonds it costs come from the GM console, so the test leaves the player's as it found them.
		int diamonds = DataCenter.Instance.itemData.Diamond, honour = DataCenter.Instance.itemData.Honor;
		Gm("addhard", 50);
		Assert.True(Run(() => DataCenter.Instance.itemData.Diamond == diamonds + 50), "GM diamonds");
		item(1).GetComponent<IntegralMallItem>().ButtonClick();
		Assert.True(Run(() => DataCenter.Instance.itemData.Honor == honour + 50), "bought");
		Assert.Equal(diamonds, DataCenter.Instance.itemData.Diamond);

		int asked = m_game.Server.Answered((uint)EnmCmdID.CS_SHOPPVP_BUY_REQ);
		item(2).GetComponent<IntegralMallItem>().ButtonClick();
		Assert.True(Run(() => Shows("inteMall_limit_2")), "too few points");
		Assert.Equal(asked, m_game.Server.Answered((uint)EnmCmdID.CS_SHOPPVP_BUY_REQ));
	}

	/// <summary>A second account on its own business channel (its replies' base info lands in this process's one DataCenter: Close puts ours back).</summary>
	BussicnessServer Rival(out int id)
	{
		BussicnessServer rival = new BussicnessServer();
		rival.Initialize();
		rival.Enable(true);
		rival.SetIPList(new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>(GameServer.Server.Host, m_game.Server.Port) });
		int got = 0;
		rival.SendMsg(10101u, new CSLoginReq { PlayerAccount = "pvp_rival_" + Guid.NewGuid().ToString("N") }, (c, q, r, recv, sent) =>
		{
			CSLoginRes res = PackCodec.Deserialize<CSLoginRes>(recv);
			rival.SetSecretKey(res.SecretKey);
			got = res.PlayerId;
		});
		Assert.True(Run(() => { rival.Update(); return got != 0; }), "rival login");
		id = got;
		NetworkTipsUI.EnableWaitingUI(false);
		return rival;
	}

	void Close(BussicnessServer rival)
	{
		rival.Disconnect();
		rival.UnInitialize();
		DataCenter.Instance.player.playerID = m_game.PlayerId;
	}

	/// <summary>A battle as the battle scene reports it: the landing on the defender (10621), then its award (10607).</summary>
	static string Fight(BussicnessServer from, int defender, Action<BussicnessServer> pump)
	{
		string battle = null;
		bool ended = false;
		from.SendMsg(10621u, new CSStartLandReq { DefenderPlayerID = defender }, (c, q, r, recv, sent) => battle = PackCodec.Deserialize<CSStartLandRes>(recv).BattleId);
		Assert.True(Run(() => { pump(from); return battle != null; }), "landing");
		from.SendMsg(10607u, new CSBattleAwardReq { BattleId = battle, BRSD = new CSBattleReportSourceData { UnlockLevel = 1, HqPosition = 1, FinalPosition = 1 } },
			(c, q, r, recv, sent) => ended = true);
		Assert.True(Run(() => { pump(from); return ended; }), "award");
		return battle;
	}

	/// <summary>
	/// Combat reports and replay: a fought battle shows in the report dialog's attack tab; its uploaded recording is
	/// offered by 19009 and downloads from the server's loopback address; a battle without one is offered at version 0.
	/// </summary>
	[Fact]
	public void AFoughtBattleIsReportedAndItsReplayDownloads()
	{
		int rivalId;
		BussicnessServer rival = Rival(out rivalId);
		try
		{
			BussicnessServer me = GameKernel.Get<BussicnessServer>();
			string battle = Fight(me, rivalId, c => { });
			string unrecorded = Fight(me, rivalId, c => { });
			byte[] recording = { 1, 2, 3 };
			DataUploader.UploadReplayData(battle, m_game.PlayerId, ReplayManager.REPLAY_VERSION, recording);

			CombatReportMgr.Instance().ClearCombatDefense();
			LevelCreation.Instance.ShowWarDiary();
			CombatReportType attack = null;
			Assert.True(Run(() => (attack = UnityEngine.Object.FindObjectsOfType<CombatReportType>().FirstOrDefault(t => t.ButtonIndex == 2)) != null
				&& attack.GetComponent<UIEventListener>() != null), "report dialog");
			attack.gameObject.SendMessage("OnClick");
			Assert.True(Run(() => UnityEngine.Object.FindObjectsOfType<DebriefItem>().Any(d => d.RevengeId == battle && d.PlayerID == rivalId)), "report");

			CSBattleCheckDownloadRes offered = null, none = null;
			me.SendMsg(19009u, new CSBattleCheckDownloadReq { BattleId = battle }, (c, q, r, recv, sent) => offered = PackCodec.Deserialize<CSBattleCheckDownloadRes>(recv));
			Assert.True(Run(() => offered != null), "19009");
			me.SendMsg(19009u, new CSBattleCheckDownloadReq { BattleId = unrecorded }, (c, q, r, recv, sent) => none = PackCodec.Deserialize<CSBattleCheckDownloadRes>(recv));
			Assert.True(Run(() => none != null), "19009 again");
			Assert.Equal(ReplayManager.REPLAY_VERSION, offered.BattleVersion);
			Assert.Equal(0, none.BattleVersion);
			Assert.False(none.BattleUrlSpecified);
			WWW www = new WWW(offered.BattleUrl);
			Assert.True(Run(() => www.isDone), "download");
			Assert.Equal(recording, www.bytes);
		}
		finally
		{
			Close(rival);
		}
	}

	/// <summary>Revenge (10617) is granted on a player whose attack stands in the defence reports, with its territory's level; not on another.</summary>
	[Fact]
	public void RevengeIsGrantedOnlyOnTheAttackerOfADefenceReport()
	{
		int rivalId, strangerId;
		BussicnessServer rival = Rival(out rivalId), stranger = Rival(out strangerId);
		try
		{
			Fight(rival, m_game.PlayerId, c => c.Update());
			BussicnessServer me = GameKernel.Get<BussicnessServer>();
			CSBatteRevengeRes granted = null, refused = null;
			me.SendMsg(10617u, new CSBatteRevengeReq { PlayerID = rivalId }, (c, q, r, recv, sent) => granted = PackCodec.Deserialize<CSBatteRevengeRes>(recv));
			Assert.True(Run(() => granted != null), "10617");
			me.SendMsg(10617u, new CSBatteRevengeReq { PlayerID = strangerId }, (c, q, r, recv, sent) => refused = PackCodec.Deserialize<CSBatteRevengeRes>(recv));
			Assert.True(Run(() => refused != null), "10617 again");
			Assert.Equal(1, granted.Flag);
			Assert.NotNull(ResBinData.Instance.GetAreaAIConfig(granted.UnlockedMaxTerritoryID, granted.AreaDifficulty, granted.AreaAI));
			Assert.Equal(0, refused.Flag);
		}
		finally
		{
			Close(rival);
			Close(stranger);
		}
	}
}
