using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using cs;
using Framework;
using Network;
using UnityEngine;
using Xunit;

/// <summary>Battles entered through the screens: a battle from the GM console to its score, the attack's match screen.</summary>
[Collection("Game")]
public class BattleSceneTests
{
	readonly LoggedInGame m_game;

	public BattleSceneTests(LoggedInGame game)
	{
		m_game = game;
		NetworkTipsUI.EnableWaitingUI(false);
	}

	static bool Run(Func<bool> done, int frames = 600)
	{
		return PlayerLoop.RunUntil(done, frames);
	}

	static bool Shows(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.text == text);
	}

	/// <summary>A click on a screen object a frame after it shows, as the Player sends it.</summary>
	static void Click(string path, string method = "OnClick")
	{
		PlayerLoop.RunFrames(2);
		GameObject.Find(path).SendMessage(method);
	}

	/// <summary>
	/// Runs a battle job with the sniper unlocked (10511) and stamina to spare; then gives back the currencies, stamina and
	/// troops the player had, on the server and in the client.
	/// </summary>
	void WithSniper(Action job)
	{
		BaseInfoType b = m_game.ServerBase();
		int gold = b.PlayerMoney, diamonds = b.PlayerHardCurrency;
		float power = b.PlayerPower;
		object army = typeof(GameServer.Server).GetMethod("Army", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_game.Server, new[] { m_game.ServerPlayer() });
		IDictionary units = (IDictionary)army.GetType().GetField("Units").GetValue(army), unlocks = (IDictionary)army.GetType().GetField("Unlocks").GetValue(army);
		bool had = units.Contains(713);
		object unlocked713 = unlocks[713];
		bool unlocked = false;
		GameKernel.Get<BussicnessServer>().SendMsg(10511u, new CSUnlockBattleUnitReq { Type = 713 }, (c, q, r, recv, sent) => unlocked = true, string.Empty);
		Assert.True(Run(() => unlocked), "10511");
		try
		{
			job();
		}
		finally
		{
			if (!had) units.Remove(713);
			// The n-th unlock is priced by the n-th shop row: the count goes back too.
			if (unlocked713 == null) unlocks.Remove(713); else unlocks[713] = unlocked713;
			b.PlayerMoney = DataCenter.Instance.itemData.Gold = gold;
			b.PlayerHardCurrency = DataCenter.Instance.itemData.Diamond = diamonds;
			b.PlayerPower = power;
			DataCenter.Instance.player.Power = (int)power;
		}
	}

	/// <summary>
	/// Training on one's own territory: with territory 2 open (the HQ at level 2), the defence view's training button
	/// asks to validate; validating fetches the troops (10509: the unlocked sniper) and opens the territory's level; the
	/// landing (10621) takes no stamina; the squad dropped away from the headquarters' circle takes nothing until a tap on
	/// the circle sends it in: held, the circle is taken (the base fallen), which ends it with the score (a victory), the
	/// award (10607, won) and the data report (10613); its OK button goes back to the map.
	/// </summary>
	[Fact]
	public void TrainingFromTheTerritorysButtonIsWonByTakingTheHeadquartersCircle()
	{
		WithSniper(() => Training(() =>
		{
			PlayerLoop.RunFrames(60);
			Assert.Empty(BattleDataCenter.Instance.GetBuildingDestroyOrderList());
			GameObject circle = GameObject.Find("Triggers/CapturePoint_1");
			for (IEnumerator tap = Player.Program.Drag(circle, circle); tap.MoveNext(); ) PlayerLoop.Step();
		}, true));
	}

	/// <summary>
	/// The training battle; <paramref name="fighting"/> acts on the field once the troop fights; then, unless it
	/// <paramref name="wins"/>, the player gives up.
	/// </summary>
	void Training(Action fighting, bool wins = false)
	{
		int awarded = m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_AWARD_REQ), reported = m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_DATA_REPORT_REQ);
		EnterTraining();
		Assert.True(Run(Fighting, 1200), "fight");
		fighting();

		if (!wins)
		{
			Click("giveUp", "OnGiveUp");
			Assert.True(Run(() => Shows("chetuitishi")), "give-up dialog");
			Click("MessageValidationDlg(Clone)", "OnConfirmClick");
		}
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_AWARD_REQ) > awarded && m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_DATA_REPORT_REQ) > reported, 1800), "award");
		Assert.Equal(wins ? new[] { 1 } : new int[0], BattleDataCenter.Instance.GetBuildingDestroyOrderList());
		Assert.True(Run(() => Shows(wins ? "VICTORY" : "DEFEAT"), 1200), "score");
		ScoringLevel scoring = UnityEngine.Object.FindObjectOfType<ScoringLevel>();
		Assert.True(Run(() => scoring.QuitButton.activeInHierarchy, 1200), "quit button");
		scoring.OnScoringLevelOK();
		Assert.True(Run(OnTheMap, 1200), "map");
	}

	static bool Fighting()
	{
		return SoldiersManager.Instance != null && SoldiersManager.Instance.CurrentSquad != null && GameObject.Find("EnegrySystem/summonManager") != null;
	}

	static bool OnTheMap()
	{
		return LevelCreation.Instance != null && MapController.Instance.isDone && GlobalsVariables.strCurLevelName == "CreationMap";
	}

	/// <summary>The training battle opened from territory 2's button (the HQ raised to level 2 first), up to its landing (10621, no stamina taken).</summary>
	void EnterTraining()
	{
		BuildingData center = null;
		Assert.True(Run(() => GameKernel.Get<BuildingsManager>().dicBuidings.TryGetValue(1, out center)), "10401");
		if (center.level < 2)
		{
			m_game.ServerBase().PlayerMoney = DataCenter.Instance.itemData.Gold = 1000;
			m_game.ServerBase().PlayerHardCurrency = DataCenter.Instance.itemData.Diamond = 100;
			center.DoUpgradeBuilding(1);
			Assert.True(Run(() => center.IsUpgradeNow()), "10407");
			center.DoAccelerate(1);
			Assert.True(Run(() => center.level == 2), "10409");
		}
		Assert.True(Run(() => GameObject.Find("AreaUIRoot_2") != null && MapController.Instance.isDone && !LevelCreation.Instance.BlockMapModification, 1200), "territory 2");
		int landed = m_game.Server.Answered((uint)EnmCmdID.CS_START_LAND_REQ);
		float power = m_game.ServerBase().PlayerPower;

		Click("Code", "OnShowDefence");
		Assert.True(Run(() => GameObject.Find("AreaUIRoot_2/TrainPoint/TrainingButton(Clone)") != null), "training button");
		Click("AreaUIRoot_2/TrainPoint/TrainingButton(Clone)");
		Assert.True(Run(() => GameObject.Find("ButtonValidateTraining(Clone)") != null), "validate button");
		Click("ButtonValidateTraining(Clone)");
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_START_LAND_REQ) > landed, 1800), "landing");
		Assert.Equal(713, SummonManager.SelectedMercenaries.Single().SolderId);
		Assert.Equal(power, m_game.ServerBase().PlayerPower);
	}

	/// <summary>
	/// The battle's pause menu: a pause before the fight (the squad still landing) is ignored; in the fight it stops the
	/// battle's time behind the grey cover and shows resume and give-up in its place; resume runs it again; the grid's
	/// give-up asks in its window, whose confirm goes back to the map unscored.
	/// </summary>
	[Fact]
	public void ThePauseMenuStopsTheBattlesTimeUntilResumedAndItsGiveUpGoesBackToTheMap()
	{
		WithSniper(() =>
		{
			int awarded = m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_AWARD_REQ);
			EnterTraining();
			GameObject pause = GameObject.Find("PauseButton");
			Assert.NotEqual(ClassicGameplay.GameState.Playing, ClassicGameplay.Instance.State);
			pause.SendMessage("OnClick");
			Assert.True(pause.activeSelf);
			Assert.False(ClassicGameplay.Instance.GameplayPaused);
			Assert.True(Run(Fighting, 1200), "fight");

			Click("PauseButton");
			PlayerLoop.RunFrames(10);
			float time = Time.time;
			PlayerLoop.RunFrames(30);
			Assert.Equal(time, Time.time);
			Assert.False(pause.activeSelf);
			Click("GridResumeGiveUp/Resume", "OnResume");
			PlayerLoop.RunFrames(30);
			Assert.True(Time.time > time + 0.5f);
			Assert.Null(GameObject.Find("GridResumeGiveUp"));
			Assert.Equal(0f, GameObject.Find("Grey").GetComponent<UISprite>().alpha);

			Click("PauseButton");
			Click("GridResumeGiveUp/GiveUp");
			Click("GiveUpWindow/Confirm", "OnGiveUpConfirmed");
			Assert.True(Run(() => !ClassicGameplay.IsGamePlaying && OnTheMap(), 1200), "map");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(awarded, m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_AWARD_REQ));
		});
	}

	/// <summary>
	/// A defended territory: a turret at level 2 (bought and upgraded) on territory 2's saved layout (11201) stands in the
	/// training battle at that level (10619's defence levels, BattleUnit 3032) and fights the troop.
	/// </summary>
	[Fact]
	public void ATurretOnTheTrainingTerritoryFightsAtItsLevel()
	{
		object army = typeof(GameServer.Server).GetMethod("Army", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_game.Server, new[] { m_game.ServerPlayer() });
		IDictionary units = (IDictionary)army.GetType().GetField("Units").GetValue(army);
		IDictionary layouts = (IDictionary)m_game.ServerPlayer().GetType().GetField("Defence").GetValue(m_game.ServerPlayer());
		object hadTurret = units[303], hadLayout = layouts[2];
		LevelDefenseLayout shown;
		MacroLevelCommon.Instance.LevelDefenses.TryGetValue(2, out shown);
		units[303] = 2;
		LevelDefenseLayout layout = new LevelDefenseLayout { TerritoryId = 2 };
		layout.DefensePoint.Add(new DefensePoint { Point = 3, UnitId = 303 });
		int saved = m_game.Server.Answered((uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ);
		MacroLevelCommon.Instance.SetDefenceInfoReq(new CSSetDefenceInfoReq { DefenceSet = layout });
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ) > saved), "11201");
		try
		{
			WithSniper(() => Training(() =>
			{
				TurretMonoBehavior turret = UnityEngine.Object.FindObjectOfType<TurretMonoBehavior>();
				Assert.NotNull(turret);
				Assert.Equal(ResBinData.Instance.GetBattleUnit(3032).life, (float)turret.UnitInMono.InitialLife);
				Assert.True(Run(() => turret.UnitInMono.Target != null, 1200), "turret fights");
			}));
		}
		finally
		{
			if (hadTurret == null) units.Remove(303); else units[303] = hadTurret;
			if (hadLayout == null) layouts.Remove(2); else layouts[2] = hadLayout;
			// The map shown again after the battle keeps the layout it was sent: the client's copy goes back too.
			if (shown == null) MacroLevelCommon.Instance.LevelDefenses.Remove(2); else MacroLevelCommon.Instance.LevelDefenses[2] = shown;
		}
	}

	/// <summary>
	/// Attacking another player: the match screen's search (20103) offers one on each other colour, a robot where none has a profile;
	/// without stamina its button shows the tip; with stamina it previews the robot's territory (10619: both plates, what
	/// can be taken, the troop choice, where the player's unlocked sniper is chosen); the attack button lands (10621, a stamina
	/// point taken) and the battle is fought with the chosen troop to its score; back on the map.
	/// </summary>
	[Fact]
	public void AnAttackOnARobotGoesFromTheSearchThroughThePreviewToTheScore()
	{
		WithSniper(Attack);
	}

	void Attack()
	{
		Assert.True(Run(() => MapController.Instance.isDone && !LevelCreation.Instance.BlockMapModification), "map");
		int own = DataCenter.Instance.player.colorIndex, awarded = m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_AWARD_REQ);
		GameObject.Find("ButtonColorWar").GetComponent<ButtonLaunchColorWar>().StartTransition();
		Assert.True(Run(() => MatchPlayerScene.Instance != null && MatchPlayerScene.Instance.buttons.All(b => b.gameObject.activeInHierarchy)
			&& MatchPlayerScene.Instance.buttons.All(b => b.ColorID == own || b.player != null)), "search");
		MatchPlayerButton target = MatchPlayerScene.Instance.buttons.First(b => b.ColorID != own && b.player != null);
		Assert.StartsWith("Robot", target.NameLabel.text);

		m_game.ServerBase().PlayerPower = 0;
		DataCenter.Instance.player.Power = 0;
		target.OnClick();
		Assert.True(Run(() => Shows("PowerNotEnough")), "stamina tip");
		Assert.Null(UnityEngine.Object.FindObjectOfType<PreBattleChooseDlg>());

		m_game.ServerBase().PlayerPower = 5;
		DataCenter.Instance.player.Power = 5;
		target.OnClick();
		Assert.True(Run(() => UnityEngine.Object.FindObjectOfType<PreBattleChooseDlg>() != null && Shows(target.player.Name), 1200), "preview");
		Assert.True(Shows("100"));
		Assert.Null(GameObject.Find("SelectedSoilderPanel/Slot0/PreSelectedSoilder(Clone)"));
		Click("PreChooseItem_713", "OnSingleClick");
		PlayerLoop.RunFrames(2);
		Assert.NotNull(GameObject.Find("SelectedSoilderPanel/Slot0/PreSelectedSoilder(Clone)"));

		Click("PreviewAttack", "EnterBattleSceneEvent");
		Assert.True(Run(() => SoldiersManager.Instance != null && SoldiersManager.Instance.CurrentSquad != null && GameObject.Find("EnegrySystem/summonManager") != null, 1800), "fight");
		Assert.Equal(713, SummonManager.SelectedMercenaries.Single().SolderId);
		Assert.Equal(4, m_game.ServerBase().PlayerPower);
		Click("giveUp", "OnGiveUp");
		Click("MessageValidationDlg(Clone)", "OnConfirmClick");
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_AWARD_REQ) > awarded && Shows("DEFEAT"), 1200), "score");
		ScoringLevel scoring = UnityEngine.Object.FindObjectOfType<ScoringLevel>();
		Assert.True(Run(() => scoring.QuitButton.activeInHierarchy, 1200), "quit button");
		scoring.OnScoringLevelOK();
		Assert.True(Run(() => LevelCreation.Instance != null && MapController.Instance.isDone && GlobalsVariables.strCurLevelName == "CreationMap", 1200), "map");
	}

	/// <summary>
	/// Back from the attack's preview: its back button stops the preview's timer and opens the match screen again with the
	/// search's opponents (no second 20103); another colour previews its own opponent; back again, the home button goes
	/// back to the player's own map.
	/// </summary>
	[Fact]
	public void ThePreviewsBackButtonShowsTheSearchsOpponentsAgain()
	{
		WithSniper(() =>
		{
			Assert.True(Run(() => MapController.Instance.isDone && !LevelCreation.Instance.BlockMapModification), "map");
			int own = DataCenter.Instance.player.colorIndex, searched = m_game.Server.Answered((uint)EnmCmdID.CS_MATCHTARGET_REQ);
			Func<bool> matched = () => MatchPlayerScene.Instance != null && MatchPlayerScene.Instance.buttons.All(b => b.gameObject.activeInHierarchy)
				&& MatchPlayerScene.Instance.buttons.All(b => b.ColorID == own || b.player != null);
			GameObject.Find("ButtonColorWar").GetComponent<ButtonLaunchColorWar>().StartTransition();
			Assert.True(Run(matched), "search");
			string[] names = MatchPlayerScene.Instance.buttons.Select(b => b.NameLabel.text).ToArray();
			int[] colours = MatchPlayerScene.Instance.buttons.Where(b => b.ColorID != own).Take(2).Select(b => b.ColorID).ToArray();
			m_game.ServerBase().PlayerPower = 5;
			DataCenter.Instance.player.Power = 5;

			foreach (int colour in colours)
			{
				MatchPlayerButton target = MatchPlayerScene.Instance.buttons.Single(b => b.ColorID == colour);
				target.OnClick();
				Assert.True(Run(() => UnityEngine.Object.FindObjectOfType<PreBattleChooseDlg>() != null && Shows(target.player.Name), 1200), "preview");
				Click("PreviewBack", "PreviewBackToMatchPlayer");
				Assert.Null(GameKernel.Get<PreviewBattleChoose>().dialog.GetComponent<PreBattleChooseDlg>().m_timeProgress);
				Assert.True(Run(matched), "match screen again");
				Assert.Equal(names, MatchPlayerScene.Instance.buttons.Select(b => b.NameLabel.text).ToArray());
			}
			Assert.Equal(searched + 1, m_game.Server.Answered((uint)EnmCmdID.CS_MATCHTARGET_REQ));
			MatchPlayerScene.Instance.Back();
			Assert.True(Run(() => OnTheMap() && MapController.Instance.playerID == m_game.PlayerId, 1200), "own map");
		});
	}

	/// <summary>
	/// The robot editor (the cheat panel's): it shows the account's robot settings (30001, as the account stands); saving
	/// them as another robot (30003) keeps them, shows the tip and makes a robot the opponent search offers; its map
	/// button opens the level in the map editor (MapEditorCommon, no battle).
	/// </summary>
	[Fact]
	public void TheRobotEditorSavesARobotAndOpensTheMapEditor()
	{
		Assert.True(Run(() => MapController.Instance.isDone && LevelCreation.Instance != null && !LevelCreation.Instance.BlockMapModification), "map");
		int saved = m_game.Server.Answered((uint)EnmCmdID.SET_ROBOT_INFO_REQ);
		UnityEngine.Object.FindObjectOfType<CheatPanel>().onPressedRobot();
		UILabel version = null;
		Assert.True(Run(() => (version = GameObject.Find("ManufactureRobot(Clone)/ProductRobotServerVer").GetComponent<UILabel>()).text != ""), "30001");
		Assert.Equal(m_game.ServerBase().Name, GameObject.Find("ManufactureRobot(Clone)/RobotTemptName").GetComponent<UILabel>().text);
		Click("ManufactureRobot(Clone)/SaveOtherButton");
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.SET_ROBOT_INFO_REQ) > saved && Shows("保存成功")), "30003");
		IDictionary players = (IDictionary)typeof(GameServer.Server).GetField("m_players", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_game.Server);
		Assert.Contains(players.Values.Cast<object>(), p => ((BaseInfoType)p.GetType().GetField("Base").GetValue(p)).Name.StartsWith(m_game.ServerBase().Name + " robot"));

		// The map editor opens the level of the last battle (a PvP test's may have run before): the territory's, 1.
		BattleDataCenter.Instance.BattleLevel = 1;
		Click("ManufactureRobot(Clone)/EditDefendButton");
		Assert.True(Run(() => GameObject.Find("MapEditorCommonRoot") != null && MatchBattleComLoader.Instance != null, 1200), "map editor");
		Assert.False(BattleDataCenter.Instance.IsBattleMode);
		MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation);
		Assert.True(Run(() => LevelCreation.Instance != null && MapController.Instance.isDone && GlobalsVariables.strCurLevelName == "CreationMap", 1200), "map again");
	}

	/// <summary>GenericTool's vector setters (the mercenary's snap to its target) change the caller's vector: SetXZ takes x and z from the other and keeps y, SetX and SetY set one value.</summary>
	[Fact]
	public void TheVectorSettersChangeTheCallersVector()
	{
		Vector3 v = new Vector3(1, 2, 3);
		v.SetXZ(new Vector3(7, 8, 9));
		Assert.Equal(new Vector3(7, 2, 9), v);
		v.SetX(4);
		v.SetY(5);
		Assert.Equal(new Vector3(4, 5, 9), v);
	}
}
