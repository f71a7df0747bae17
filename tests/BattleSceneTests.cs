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

	/// <summary>The server's record of a player's base info (what its replies send).</summary>
	BaseInfoType ServerBase(string account = "tester_1")
	{
		object p = ((IDictionary)typeof(GameServer.Server).GetField("m_players", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_game.Server))[account];
		return (BaseInfoType)p.GetType().GetField("Base").GetValue(p);
	}

	/// <summary>
	/// A battle on one's own territory, from the GM console's "#enterlevel 1": the level opens, the landing (10621) is
	/// answered; giving up ends it with the score (a defeat), the award (10607) and the data report (10613); its OK
	/// button goes back to the main map.
	/// </summary>
	[Fact]
	public void ABattleRunsFromItsLevelToTheScoreAndBackToTheMap()
	{
		int landed = m_game.Server.Answered(10621), awarded = m_game.Server.Answered(10607), reported = m_game.Server.Answered(10613);
		// The map has said it is ready (its loading screen would take a later level's for its own).
		Assert.True(Run(() => MapController.Instance.isDone && LevelCreation.Instance != null && !LevelCreation.Instance.BlockMapModification), "map");
		// No troops chosen (another test's replay may have left its own).
		SummonManager.SelectedMercenaries = null;
		CheatPanel panel = UnityEngine.Object.FindObjectOfType<CheatPanel>();
		panel.OnPressedGM();
		PlayerLoop.RunFrames(2);
		GmController gm = panel.m_currrentSetGM.GetComponent<GmController>();
		gm.InputGm.GetComponent<UILabel>().text = "#enterlevel 1";
		gm.GmTrueEnter.SendMessage("OnClick");
		Assert.True(Run(() => m_game.Server.Answered(10621) > landed, 1200), "landing");
		// The squad is dropped and the energy bar shows once the fight starts.
		Assert.True(Run(() => SoldiersManager.Instance != null && SoldiersManager.Instance.CurrentSquad != null && GameObject.Find("EnegrySystem/summonManager") != null, 1200), "fight");
		Assert.Equal("MainBattleLevel_1", GlobalsVariables.strCurLevelName);

		Click("giveUp", "OnGiveUp");
		Assert.True(Run(() => Shows("chetuitishi")), "give-up dialog");
		Click("MessageValidationDlg(Clone)", "OnConfirmClick");
		Assert.True(Run(() => m_game.Server.Answered(10607) > awarded && m_game.Server.Answered(10613) > reported, 1200), "award");
		Assert.True(Run(() => Shows("DEFEAT"), 1200), "score");

		ScoringLevel scoring = UnityEngine.Object.FindObjectOfType<ScoringLevel>();
		Assert.True(Run(() => scoring.QuitButton.activeInHierarchy, 1200), "quit button");
		scoring.OnScoringLevelOK();
		Assert.True(Run(() => LevelCreation.Instance != null && MapController.Instance.isDone && GlobalsVariables.strCurLevelName == "CreationMap", 1200), "map");
	}

	/// <summary>
	/// The attack's match screen: the search (20103) offers a robot when no other player has a profile; without stamina
	/// its button shows the tip and attacks nothing; Home goes back to the map.
	/// </summary>
	[Fact]
	public void TheMatchScreenOffersARobotAndRefusesAnAttackWithoutStamina()
	{
		int searched = m_game.Server.Answered(20103), previews = m_game.Server.Answered(10619);
		int own = DataCenter.Instance.player.colorIndex;
		GameObject.Find("ButtonColorWar").GetComponent<ButtonLaunchColorWar>().StartTransition();
		Assert.True(Run(() => m_game.Server.Answered(20103) > searched && MatchPlayerScene.Instance != null && MatchPlayerScene.Instance.buttons.Any(b => b.ColorID != own && b.player != null)), "search");
		MatchPlayerButton target = MatchPlayerScene.Instance.buttons.First(b => b.ColorID != own && b.player != null);
		Assert.StartsWith("Robot", target.NameLabel.text);
		Assert.Equal("100", target.GoldLabel.text);

		ServerBase().PlayerPower = 0;
		DataCenter.Instance.player.Power = 0;
		target.OnClick();
		Assert.True(Run(() => Shows("PowerNotEnough")), "stamina tip");
		PlayerLoop.RunFrames(10);
		Assert.Equal(previews, m_game.Server.Answered(10619));

		MatchPlayerScene.Instance.Back();
		Assert.True(Run(() => GameObject.Find("MatchPlayerRoot") == null && GameObject.Find("CreationMapRoot") != null), "back");
	}

	/// <summary>Landing on another player's territory (10621 after its preview 10619) takes the stamina an attack costs.</summary>
	[Fact]
	public void LandingOnAnotherPlayerTakesStamina()
	{
		GameObject.Find("ButtonColorWar").GetComponent<ButtonLaunchColorWar>().StartTransition();
		Assert.True(Run(() => MatchPlayerScene.Instance != null && MatchPlayerScene.Instance.buttons.Any(b => b.player != null && b.ColorID != DataCenter.Instance.player.colorIndex)), "search");
		int defender = MatchPlayerScene.Instance.buttons.First(b => b.player != null && b.ColorID != DataCenter.Instance.player.colorIndex).player.ID;
		MatchPlayerScene.Instance.Back();
		BussicnessServer net = GameKernel.Get<BussicnessServer>();
		bool landed = false;
		ServerBase().PlayerPower = 3;
		net.SendMsg(10619u, new CSPullBattlePreviewInfoReq { DefenderPlayerID = defender, DefenderAreaId = 2 }, (c, q, r, recv, sent) =>
			net.SendMsg(10621u, new CSStartLandReq { DefenderPlayerID = defender, SceneId = 1 }, (c2, q2, r2, recv2, sent2) => landed = r2 == EnmStatusCode.ENM_STATUS_CODE_SUCC, string.Empty), string.Empty);
		Assert.True(Run(() => landed && DataCenter.Instance.player.Power == 2), "landing");
		Assert.Equal(2, ServerBase().PlayerPower);
		ServerBase().PlayerPower = 0;
		DataCenter.Instance.player.Power = 0;
		Assert.True(Run(() => GameObject.Find("MatchPlayerRoot") == null && GameObject.Find("CreationMapRoot") != null), "back");
	}
}
