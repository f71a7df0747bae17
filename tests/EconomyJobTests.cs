using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// Economy jobs: buildings (view, upgrade, speed up, collect) and the tech tree, through the game's
/// services against the server stand-in of the "Game" collection.
/// </summary>
[Collection("Game")]
public class EconomyJobTests
{
	readonly LoggedInGame m_game;

	public EconomyJobTests(LoggedInGame game)
	{
		m_game = game;
	}

	static bool Frames(Func<bool> done) { return PlayerLoop.RunUntil(done, 300); }

	/// <summary>A click on a screen object once it has shown for a frame, as the Player sends it.</summary>
	static void Click(string path, string method)
	{
		int shown = 0;
		Assert.True(Frames(() => (shown = GameObject.Find(path) != null ? shown + 1 : 0) > 1), path);
		GameObject.Find(path).SendMessage(method);
	}

	/// <summary>Closes the building dialog if it is still up (the end of an upgrade may have closed it).</summary>
	static void CloseBuildingDialog()
	{
		GameObject dialog = GameObject.Find("BuildingDialog(Clone)");
		if (dialog != null) dialog.SendMessage("OnClose");
		Assert.True(Frames(() => GameObject.Find("BuildingDialog(Clone)") == null), "dialog closed");
	}

	/// <summary>Back on the main map with no menu over it (a screen another test opened may still be up).</summary>
	static void OnTheMap()
	{
		LevelCreation.Instance.CloseCurrentDlg();
		LevelCreation.MenuActivated = false;
		if (LevelCreation.Instance.RealCreationMapHidden) LevelCreation.Instance.UnSetGreyBackGround();
	}

	/// <summary>
	/// Job 7: the HQ's menu opens its upgrade dialog, whose button starts the upgrade (its gold taken); the menu's
	/// speed-up, paid in diamonds, finishes it; the gold mine's information asks for its status, which shows the
	/// pile of its store, and a tap on the pile collects it.
	/// </summary>
	[Fact]
	public void BuildingsAreViewedUpgradedSpedUpAndCollected()
	{
		BuildingsManager manager = GameKernel.Get<BuildingsManager>();
		Assert.True(Frames(() => manager.dicBuidings.ContainsKey(1)), "10401");
		BuildingData center = manager.dicBuidings[1];
		int level = center.level, cost = center.config.upNeedMoney;
		m_game.Purse(1000, 1000);
		Click("Building_1", "OnClick");
		Click("BuildingMenu(Clone)", "OnUpgradeClick");
		Click("BuildingDialog(Clone)", "onUpgradeClick");
		Assert.True(Frames(() => center.IsUpgradeNow() && DataCenter.Instance.itemData.Gold == 1000 - cost), "10407");
		Assert.Contains("1=", GamePref.CurrentBuildUpgradingList);

		Click("Building_1", "OnClick");
		Click("BuildingMenu(Clone)", "OnSpeedupClick");
		Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
		Assert.True(Frames(() => center.level == level + 1 && DataCenter.Instance.itemData.Diamond < 1000), "10409");
		Assert.False(center.IsUpgradeNow());
		Assert.DoesNotContain("1=", GamePref.CurrentBuildUpgradingList);
		CloseBuildingDialog();

		// Ten minutes of the gold mine's production (10 gold a minute).
		m_game.Server.EconomyClockShift += TimeSpan.FromMinutes(10);
		BuildingData mine = manager.GetBuildingByType(BuildingType.GoldMine)[0];
		Click("Building_" + mine.id, "OnClick");
		Click("BuildingMenu(Clone)", "OnInformationClick");
		Assert.True(Frames(() => mine.store >= 100), "10405");
		Click("BuildingDialog(Clone)", "OnClose");
		int gold = DataCenter.Instance.itemData.Gold, store = mine.store;
		Click("BuildingHeap(Clone)", "OnClick");
		Assert.True(Frames(() => mine.store == 0 && DataCenter.Instance.itemData.Gold == gold + store), "10403");
		Assert.True(Frames(() => GameObject.Find("BuildingHeap(Clone)") == null), "pile removed");
	}

	/// <summary>
	/// An upgrade the player's gold doesn't cover is refused (ASSETS_LESS); the game then offers the rest in
	/// diamonds, and the retry it sends pays them.
	/// </summary>
	[Fact]
	public void AnUpgradeShortOfGoldOffersTheRestInDiamonds()
	{
		BuildingsManager manager = GameKernel.Get<BuildingsManager>();
		Assert.True(Frames(() => manager.dicBuidings.ContainsKey(2)), "10401");
		BuildingData barracks = manager.dicBuidings[2];
		int level = barracks.level;
		m_game.Purse(0, 100);
		Click("Building_2", "OnClick");
		Click("BuildingMenu(Clone)", "OnUpgradeClick");
		Click("BuildingDialog(Clone)", "onUpgradeClick");
		Assert.True(Frames(() => GameObject.Find("MessageValidationDlgTypeOne(Clone)") != null), "ASSETS_LESS");
		Assert.False(barracks.IsUpgradeNow());
		Assert.Equal("building233", GameObject.Find("MessageValidationDlgTypeOne(Clone)/GlobalWindow/Description").GetComponent<UILabel>().text);
		Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
		Assert.True(Frames(() => barracks.IsUpgradeNow() && DataCenter.Instance.itemData.Diamond < 100), "10407 with diamonds");
		Assert.Equal(0, DataCenter.Instance.itemData.Gold);

		// The upgrade's time passes; the net-error dialog of the refusal and the building's dialog close.
		m_game.Server.EconomyClockShift += TimeSpan.FromSeconds(barracks.upLastTime + 1);
		barracks.UpProgress.Reset(0);
		Assert.True(Frames(() => barracks.level == level + 1), "10405");
		Click("MessageNetErrorDlg(Clone)", "OnConfirmClick");
		CloseBuildingDialog();
		m_game.Purse(1000, 100);
	}

	/// <summary>
	/// An upgrade's timer running out asks for the building's status, and the server's reply ends the
	/// upgrade at the next level.
	/// </summary>
	[Fact]
	public void AnUpgradeEndsWhenItsTimerRunsOut()
	{
		BuildingsManager manager = GameKernel.Get<BuildingsManager>();
		Assert.True(Frames(() => manager.dicBuidings.ContainsKey(3)), "10401");
		BuildingData study = manager.dicBuidings[3];
		m_game.Purse(1000, 100);
		int level = study.level, asked = m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_BUILDING_STATUS_REQ);
		study.DoUpgradeBuilding(1);
		Assert.True(Frames(() => study.IsUpgradeNow()), "10407");
		Assert.False(manager.IsCanUpgrade(study));

		// The upgrade's time passes on the server; the client's countdown is left with none.
		m_game.Server.EconomyClockShift += TimeSpan.FromSeconds(study.upLastTime + 1);
		study.UpProgress.Reset(0);
		Assert.True(Frames(() => study.level == level + 1), "10405");
		Assert.True(m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_BUILDING_STATUS_REQ) > asked);
		Assert.False(study.IsUpgradeNow());
	}

	/// <summary>A "B_type_level" requirement holds once some building of that type reaches the level.</summary>
	[Fact]
	public void ABuildingRequirementNeedsThatTypeAtTheLevel()
	{
		BuildingsManager manager = GameKernel.Get<BuildingsManager>();
		Assert.True(Frames(() => manager.dicBuidings.ContainsKey(1)), "10401");
		int center = manager.dicBuidings[1].level;
		Assert.True(manager.IsMatchUpgradeFactor(new UpgradeFactor("B_1_" + center)));
		Assert.False(manager.IsMatchUpgradeFactor(new UpgradeFactor("B_1_" + (center + 1))));
	}

	/// <summary>
	/// The diamond price of finishing at once: A*t+B raised to C, cut to its two leading digits;
	/// only upgrades are priced.
	/// </summary>
	[Fact]
	public void TheSpeedUpPriceKeepsTwoLeadingDigits()
	{
		Assert.Equal(1200, AccelerateFormule.GetDiamondByFormule(1234, AccelerateFormule.FormuleType.BuildingUpgrade));
		Assert.Equal(7, AccelerateFormule.GetDiamondByFormule(7, AccelerateFormule.FormuleType.BuildingUpgrade));
		Assert.Equal(610, AccelerateFormule.GetDiamondByFormule(1200, AccelerateFormule.FormuleType.TechUpgrade));
		Assert.Equal(0, AccelerateFormule.GetDiamondByFormule(1234, AccelerateFormule.FormuleType.GoldProduct));
	}

	/// <summary>
	/// Job 8: the tree is built from its table and its levels come from 10501 (asked at login); research starts from
	/// the lab's buy reply (10505) for the level's gold, and is refused (ASSETS_LESS) short of it; the node's speed-up
	/// asks for its diamonds, and the finish it sends (10507) raises the level, which meets the next tech's requirement.
	/// </summary>
	[Fact]
	public void ResearchIsStartedAndFinishedAtOnce()
	{
		TechTreeSystem tree = GameKernel.Get<TechTreeSystem>();
		Assert.True(m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_TECHTREE_INFO_REQ) > 0, "login asks for the tree's levels");
		if (tree.GetTechNodeByTechId(201) == null)
		{
			tree.m_isInitialize = false;
			tree.InitTechStructure();
		}
		TechNode node = tree.GetTechNodeByTechId(201), next = tree.GetTechNodeByTechId(202);
		Assert.Same(node, tree.GetLabByType(BuildingType.AttackStudy).Sons[0].Sons[0].Sons[0]);
		int asked = m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_TECHTREE_INFO_REQ);
		tree.CallTechTreeInfo();
		Assert.True(Frames(() => m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_TECHTREE_INFO_REQ) > asked), "10501");
		Assert.Equal(0, node.m_curLv);
		Assert.True(node.IsCanUpgrade());
		Assert.False(next.IsCanUpgrade());

		TechBranchGraphic lab = new GameObject("TechBranch").AddComponent<TechBranchGraphic>();
		m_game.Purse(20, 1000);
		int studies = m_game.Server.Answered((uint)cs.EnmCmdID.CS_UPGRADE_TECH_REQ);
		GameKernel.Get<Network.BussicnessServer>().SendMsg(10505u, new cs.CSUpgradeTechReq { TechKey = "201" }, lab.UpgradeTechReceive);
		Assert.True(Frames(() => m_game.Server.Answered((uint)cs.EnmCmdID.CS_UPGRADE_TECH_REQ) > studies), "10505 refused");
		PlayerLoop.RunFrames(5);
		Assert.False(node.IsUpgrading());
		Assert.Equal(20, DataCenter.Instance.itemData.Gold);

		m_game.Purse(1000, 1000);
		GameKernel.Get<Network.BussicnessServer>().SendMsg(10505u, new cs.CSUpgradeTechReq { TechKey = "201" }, lab.UpgradeTechReceive);
		Assert.True(Frames(() => node.IsUpgrading() && DataCenter.Instance.itemData.Gold == 950), "10505");
		Assert.Same(node, tree.GetCurUpgradTechByLab(BuildingType.AttackStudy));
		Assert.Contains("201=", GamePref.CurrentTechUpgradingList);

		Assert.True(node.Rapid());
		Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
		Assert.True(Frames(() => node.m_curLv == 1 && DataCenter.Instance.itemData.Diamond < 1000), "10507");
		Assert.False(node.IsUpgrading());
		Assert.DoesNotContain("201=", GamePref.CurrentTechUpgradingList);
		UnityEngine.Object.Destroy(lab.gameObject);
		Assert.True(next.IsCanUpgrade());
	}
	/// <summary>
	/// Territories: the HQ's level 2 opens territory 2 (its scenery and its UI); the difficulty selector shows the
	/// next difficulty's price, which the price button pays (10519); the next one, dearer than the gold held, stays
	/// red and sends nothing; an AI level chosen and validated (10523) becomes the territory's choice.
	/// </summary>
	[Fact]
	public void ATerritorysDifficultyIsUnlockedForItsPriceAndChosen()
	{
		BuildingsManager manager = GameKernel.Get<BuildingsManager>();
		Assert.True(Frames(() => manager.dicBuidings.ContainsKey(1)), "10401");
		BuildingData center = manager.dicBuidings[1];
		OnTheMap();
		m_game.Purse(1000, 100);
		if (center.level < 2)
		{
			center.DoUpgradeBuilding(1);
			Assert.True(Frames(() => center.IsUpgradeNow()), "10407");
			center.DoAccelerate(1);
			Assert.True(Frames(() => center.level == 2), "10409");
		}
		Assert.True(Frames(() => GameObject.Find("AreaUIRoot_2") != null), "territory 2 opens");
		// The defence view shows the territories' UI.
		Click("Code", "OnShowDefence");
		Click("AreaUIRoot_2/DifficultyPoint/DifficultySelector(Clone)/ShowDifficultySelector", "OnClick");
		Click("DifficultyStar(Clone)", "OnClick");
		Assert.Equal("50", GameObject.Find("TerritoryPrice/LbCount").GetComponent<UILabel>().text);
		int gold = DataCenter.Instance.itemData.Gold;
		Click("TerritoryPrice", "OnClick");
		Assert.True(Frames(() => DataCenter.Instance.itemData.Gold == gold - 50), "10519");
		// The highest difficulty open raises the territory's defence-cost ceiling.
		Assert.Equal(2 * PlayerProgression.Instance.DefaultMapCost, GameKernel.Get<TerritoryUIRootMgr>().GetMapCostMax2(2));
		Assert.Equal("5000", GameObject.Find("TerritoryPrice/LbCount").GetComponent<UILabel>().text);
		Assert.Equal(Color.red, GameObject.Find("TerritoryPrice/LbCount").GetComponent<UILabel>().color);
		int unlocks = m_game.Server.Answered((uint)cs.EnmCmdID.CS_UNLOCK_AREA_DIFFCULTY_REQ);
		Click("TerritoryPrice", "OnClick");
		PlayerLoop.RunFrames(10);
		Assert.Equal(unlocks, m_game.Server.Answered((uint)cs.EnmCmdID.CS_UNLOCK_AREA_DIFFCULTY_REQ));

		// AI 2 of difficulty 2: its price (10521), then chosen and validated (10523).
		DifficultyLevel ai2 = UnityEngine.Object.FindObjectsOfType<DifficultyLevel>().Single(d => d.AiId == 2);
		ai2.SendMessage("OnClick");
		Assert.Equal("20", GameObject.Find("TerritoryPrice/LbCount").GetComponent<UILabel>().text);
		Click("TerritoryPrice", "OnClick");
		Assert.True(Frames(() => DataCenter.Instance.itemData.Gold == gold - 70), "10521");
		ai2 = UnityEngine.Object.FindObjectsOfType<DifficultyLevel>().Single(d => d.AiId == 2);
		ai2.SendMessage("OnClick");
		Click("ValidateButton", "OnClick");
		TerritoryUIRootMgr roots = GameKernel.Get<TerritoryUIRootMgr>();
		Assert.True(Frames(() => roots.GetCurrentChooseAI(2) == 2 && roots.GetCurrentChooseDifficulty(2) == 2), "10523");
		Assert.True(Frames(() => !roots.GetEnterSelectorState()), "the selector closes");
		Click("Code", "OnHideDefence");
		MapThumbController thumb = GameKernel.Get<MapThumbController>();
		Assert.True(Frames(() => !thumb.isThumb && thumb.isDone), "back on the map");
	}
	/// <summary>
	/// A visit: a row of the world ranking opens that player's map in view mode (10615; his buildings, 10401) under
	/// both players' plates; its exit button goes back to the own map (10515), which asks for the buildings again.
	/// </summary>
	[Fact]
	public void APlayersMapIsVisitedFromTheRankingAndLeft()
	{
		// A ranked player: the league tab parses its localised text otherwise.
		DataCenter.Instance.player.Rank = 1;
		OnTheMap();
		Click("Code", "ShowRanking");
		Click("chgt/TabWorldRank", "OnClick");
		int visits = m_game.Server.Answered((uint)cs.EnmCmdID.CS_PREVIEW_PLAYER_REQ), lists = m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_BUILDINGS_INFO_REQ);
		Assert.True(Frames(() => GameObject.Find("chgt/WorldList/Grid/RankItem(Clone)/PlayerName") != null), "the ranking");
		string name = GameObject.Find("chgt/WorldList/Grid/RankItem(Clone)/PlayerName").GetComponent<UILabel>().text;
		Click("chgt/WorldList/Grid/RankItem(Clone)", "OnPreviewClick");
		MapController map = MapController.Instance;
		Assert.True(Frames(() => map.enterCreationType == MapController.EnumCreationType.CheckOtherPlayer && map.isDone), "10615");
		Assert.Equal(visits + 2, m_game.Server.Answered((uint)cs.EnmCmdID.CS_PREVIEW_PLAYER_REQ));
		Assert.True(Frames(() => m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_BUILDINGS_INFO_REQ) > lists), "his buildings");
		Assert.True(Frames(() => GameObject.Find("LabelOpponent") != null && GameObject.Find("LabelOpponent").GetComponent<UILabel>().text == name), "his plate");

		// The map's opening zoom ends before the exit is pressed.
		Assert.True(Frames(() => !CreationCameraUpdater.DisableCamera && LoadingScreen.Instance == null), "visit shown");
		PlayerLoop.RunFrames(30);
		int areas = m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_CREATION_AREA_INFO_REQ);
		Click("PreviewRightView(Clone)", "OnExitClick");
		Assert.True(Frames(() => map.enterCreationType == MapController.EnumCreationType.PlayerCreation && map.isDone && m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_CREATION_AREA_INFO_REQ) > areas), "10515");
		// The own buildings are drawn again from what the map keeps.
		BuildingsManager manager = GameKernel.Get<BuildingsManager>();
		Assert.True(Frames(() => GameObject.Find("Building_1") != null && GameObject.Find("Building_1").GetComponent<BuildingBehavior>().buildingData == manager.dicBuidings[1]), "own buildings");
		DataCenter.Instance.player.Rank = 0;
	}
	/// <summary>A difficulty the player can't pay is refused by the server too: no gold taken, nothing unlocked.</summary>
	[Fact]
	public void ADifficultyShortOfItsPriceIsRefused()
	{
		TerritoryUIRootMgr roots = GameKernel.Get<TerritoryUIRootMgr>();
		if (PlayerProgression.Instance == null) new GameObject("PlayerProgression").AddComponent<PlayerProgression>();
		m_game.Purse(49, 100);
		int asked = m_game.Server.Answered((uint)cs.EnmCmdID.CS_UNLOCK_AREA_DIFFCULTY_REQ), ceiling = roots.GetMapCostMax2(5);
		roots.GetDataFormUnLockDifficulty(5, 1, 1);
		Assert.True(Frames(() => m_game.Server.Answered((uint)cs.EnmCmdID.CS_UNLOCK_AREA_DIFFCULTY_REQ) > asked), "10519");
		PlayerLoop.RunFrames(5);
		Assert.Equal(49, DataCenter.Instance.itemData.Gold);
		Assert.Equal(ceiling, roots.GetMapCostMax2(5));
		m_game.Purse(1000, 100);
	}
}
