using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The new player's tutorial, from its video: the scripted battle, the name screen it opens, the map guide.</summary>
[Collection("Game")]
public class TutoJobTests
{
	readonly LoggedInGame m_game;

	public TutoJobTests(LoggedInGame game)
	{
		m_game = game;
		NetworkTipsUI.EnableWaitingUI(false);
	}

	static bool Run(Func<bool> done, int frames = 1200)
	{
		return PlayerLoop.RunUntil(done, frames);
	}

	/// <summary>A click on a screen object a frame after it shows, as the Player sends it.</summary>
	static void Click(string path, string method = "OnClick")
	{
		PlayerLoop.RunFrames(2);
		GameObject.Find(path).SendMessage(method);
	}

	int Guidance()
	{
		object p = m_game.ServerPlayer();
		return (int)p.GetType().GetField("GuidanceId").GetValue(p);
	}

	/// <summary>Whether the battle takes the player's taps (UI.StartToBattle: its InputsGameplay.CanMove, internal to the game).</summary>
	static bool TakesOrders()
	{
		object input = typeof(UI).GetProperty("InputsGameplay", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(UI.Instance);
		return (bool)input.GetType().GetField("CanMove").GetValue(input);
	}

	/// <summary>Runs the tutorial from its video (as a new player's login does), then gives back the battle level and mode it leaves set.</summary>
	void FromTheVideo(Action job)
	{
		int level = BattleDataCenter.Instance.BattleLevel;
		bool myself = VersusScene.attackMyself, skip = GlobalsVariables.Debug.IsSkipTuto;
		try
		{
			Utility.LoadLevel("Video");
			Assert.True(Run(() => GuideBattleGamePlay.Instance != null && GuideBattleGamePlay.Instance.IsStartBattleAnimationEnd(), 1800), "battle");
			job();
		}
		finally
		{
			BattleDataCenter.Instance.BattleLevel = level;
			VersusScene.attackMyself = myself;
			GlobalsVariables.Debug.IsSkipTuto = skip;
		}
	}

	/// <summary>
	/// The battle's script (TutoMicroStart_1) reports its steps (20105: 1, 2), brings the initial soldier and runs TutoFight1: an
	/// enemy squad fights it; its leader, hit down, is held in a bubble, and a click on the bubble finishes the squad (step 4);
	/// TutoCapture turns the base's circle on: a tap on it sends the squad in, which takes it (step 15, the base counted
	/// fallen), and TutoMicroStart_2 opens the name screen. On the map the guide (Guide rows) waits for the HQ: a click on
	/// another building leaves it at step 1/1 (10001), the HQ moves it to 2/1 (20001), where it quits and marks itself done.
	/// </summary>
	[Fact]
	public void TutorialRunsFromItsVideoThroughItsBattleTheNameScreenAndTheMapGuide()
	{
		FromTheVideo(() =>
		{
			Assert.True(Run(() => Guidance() == 2), "steps 1, 2");
			Assert.True(Run(() => GameObject.Find("Prisonner(Clone)") != null, 1800), "leader held");
			Assert.True(SoldiersManager.Instance.Squads.Count(s => s.FactionsId != BattleDataCenter.Instance.CtrledPlayerFactionId) == 1);
			Click("Prisonner(Clone)", "ClickPrisonner");
			Assert.True(Run(() => Guidance() == 4 && TakesOrders()), "orders taken");
			GameObject circle = GameObject.Find("Triggers/Defense");
			Assert.Null(CapturePoint.CurrentPoint);
			for (IEnumerator tap = Player.Program.Drag(circle, circle); tap.MoveNext(); ) PlayerLoop.Step();
			Assert.True(Run(() => Guidance() == 15), "circle taken");
			Assert.Equal(new[] { 1 }, BattleDataCenter.Instance.GetBuildingDestroyOrderList());
			Assert.True(Run(() => UnityEngine.Object.FindObjectOfType<LoginSceneController>() != null), "name screen");

			GlobalsVariables.Debug.IsSkipTuto = false;
			PlayerLoop.RunFrames(2);
			Player.Program.TypeText(UnityEngine.Object.FindObjectOfType<LoginSceneController>().LoginInput, DataCenter.Instance.player.playerName);
			Click("ColorSelector");
			Click("CreateNewProfilButton", "OnClickButton");
			Assert.True(Run(() => GuideManage.Instance != null && Guidance() == 10001 && GameObject.Find("Building_2") != null, 1800), "map guide");
			Click("Building_2");
			PlayerLoop.RunFrames(30);
			Assert.Equal(10001, Guidance());
			Click("Building_1");
			Assert.True(Run(() => GuideManage.Instance == null && Guidance() == 20001), "guide done");
			Assert.True(PlayerPrefs.HasKey(DataCenter.Instance.player.playerID + "_GuideFinished"));
		});
	}

	/// <summary>
	/// The attack study's unit shop opened during the map guide: the dialog's guide setup (UIDialog.AnimationShow) finds no
	/// unlock button by the guide's name on the shop's rows, and still tells the guide the dialog is out (MSG_UIDIALOG_POPOUT).
	/// </summary>
	[Fact]
	public void UnitShopOpenedDuringTheMapGuideTellsTheGuide()
	{
		string finished = DataCenter.Instance.player.playerID + "_GuideFinished";
		bool skip = GlobalsVariables.Debug.IsSkipTuto, wasFinished = PlayerPrefs.HasKey(finished), popout = false;
		Callback heard = () => popout = true;
		// The game's messenger is internal to it.
		Type messenger = typeof(Callback).Assembly.GetType("Messenger");
		object[] listener = { "MSG_UIDIALOG_POPOUT", heard };
		try
		{
			GlobalsVariables.Debug.IsSkipTuto = false;
			PlayerPrefs.DeleteKey(finished);
			// A guide earlier in this game left its text scene's finder, which would keep the new guide from loading its steps.
			GameObject finder = GameObject.Find("GuideFinder");
			if (finder != null) UnityEngine.Object.DestroyImmediate(finder);
			MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
			Assert.True(Run(() => GuideManage.Instance != null && Guidance() == 10001 && GameObject.Find("Building_2") != null, 1800), "map guide");
			messenger.GetMethod("AddListener", new[] { typeof(string), typeof(Callback) }).Invoke(null, listener);
			Click("Building_2");
			Click("BuildingMenu(Clone)", "OnStudyClick");
			Assert.True(Run(() => popout, 300), "popout");
		}
		finally
		{
			messenger.GetMethod("RemoveListener", new[] { typeof(string), typeof(Callback) }).Invoke(null, listener);
			UIBattleUnitShop shop = UnityEngine.Object.FindObjectOfType<UIBattleUnitShop>();
			if (shop != null) shop.OnClose();
			LevelCreation.MenuActivated = false;
			if (GuideManage.Instance != null) GuideManage.Instance.QuitGuide();
			PlayerLoop.RunFrames(2);
			if (!wasFinished) PlayerPrefs.DeleteKey(finished);
			GlobalsVariables.Debug.IsSkipTuto = skip;
		}
	}

	/// <summary>
	/// Giving up the tutorial's battle: its award (10607, no landing, so no battle id) is a loss, and a loss plays the battle
	/// again (GuideBattleGamePlay.StartSettlement) instead of going on; the test then leaves for the map.
	/// </summary>
	[Fact]
	public void GivingUpTheTutorialsBattlePlaysItAgain()
	{
		FromTheVideo(() =>
		{
			GuideBattleGamePlay first = GuideBattleGamePlay.Instance;
			int awarded = m_game.Server.Answered((uint)cs.EnmCmdID.CS_BATTLE_AWARD_REQ);
			Click("giveUp", "OnGiveUp");
			Click("MessageValidationDlg(Clone)", "OnConfirmClick");
			Assert.True(Run(() => m_game.Server.Answered((uint)cs.EnmCmdID.CS_BATTLE_AWARD_REQ) > awarded), "award");
			Assert.True(Run(() => GuideBattleGamePlay.Instance != null && GuideBattleGamePlay.Instance != first && GlobalsVariables.strCurLevelName == "scene_tuto_micro"), "again");
			Assert.False(ScoringLevel.AwardScoringData.isWin);
			Assert.True(ScoringLevel.AwardScoringData.isGiveup);
			Assert.True(Run(() => GuideBattleGamePlay.Instance.IsStartBattleAnimationEnd()), "battle again");
			MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
			Assert.True(Run(() => LevelCreation.Instance != null && MapController.Instance.isDone && GlobalsVariables.strCurLevelName == "CreationMap", 1800), "map");
		});
	}
}
