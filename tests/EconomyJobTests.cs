using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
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
		// The shipped speed-up and tech tables are empty: the tests publish rows the way a hot update
		// does (file in HotResource, then ResBinData reloads it).
		if (ResBinData.Instance.GetInstantlyDoneArrayById(1) == null)
		{
			dataconfig.BoostInstantlyDoneArray boost = new dataconfig.BoostInstantlyDoneArray();
			boost.items.Add(new dataconfig.BoostInstantlyDone { type = 1, consumeVarA = 1f, consumeVarB = 0f, consumeVarC = 1f });
			boost.items.Add(new dataconfig.BoostInstantlyDone { type = 2, consumeVarA = 0.5f, consumeVarB = 10f, consumeVarC = 1f });
			dataconfig.BaseTechTreeArray tech = new dataconfig.BaseTechTreeArray();
			tech.items.Add(Tech(1, 201, 1, 2, -1, 0, 50, 600));
			tech.items.Add(Tech(2, 201, 2, 2, -1, 0, 100, 1200));
			tech.items.Add(Tech(3, 202, 1, 1, 201, 1, 50, 600));
			Publish("BoostInstantlyDone", boost);
			Publish("BaseTechTree", tech);
		}
	}

	static dataconfig.BaseTechTree Tech(int uniq, int id, int level, int max, int preTech, int preLv, int coin, int time)
	{
		dataconfig.BaseTechTree t = new dataconfig.BaseTechTree { uniq_id = uniq, tech_id = id, level = level, max_level = max, techtree_id = (int)BuildingType.AttackStudy,
			tech_typeId = 1, tech_branchId = 1, tech_spotId = id, pre_tech_id = preTech, pre_tech_lv = preLv, need_build_id = -1, use_coin = coin, study_time = time,
			Tech_name = "TECH_" + id, name_explain = "", img_icon = "", Tech_typename = "", Tech_branchname = "", tech_branchIcon = "", Tech_dec = "", dec_explain = "",
			Tech_lv_dec = "", lv_dec_explain = "", explain = "" };
		t.tech_rgb.AddRange(new float[] { 1f, 1f, 1f });
		return t;
	}

	static void Publish<T>(string name, T table)
	{
		string file = "dataconfig_" + name + ".bytes";
		// The game reads its tables under the data root it started in first (ResPathRoot), the
		// server stand-in under the current one.
		foreach (string dir in new HashSet<string> { Path.GetFullPath(ResManager.ResPathRoot), Path.GetFullPath(Path.Combine(Application.streamingAssetsPath, "HotResource")) + "/" })
			using (FileStream f = File.Create(Path.Combine(dir, file)))
				ProtoBuf.Serializer.Serialize(f, table);
		bool done = false;
		GameKernel.StartMonoCoroutine(Reload(file, () => done = true));
		Assert.True(PlayerLoop.RunUntil(() => done, 300), "reload " + file);
	}

	static IEnumerator Reload(string file, Action done)
	{
		yield return GameKernel.StartMonoCoroutine(ResBinData.Instance.LoadFiles(new List<string> { file }));
		done();
	}

	static bool Frames(Func<bool> done) { return PlayerLoop.RunUntil(done, 300); }

	/// <summary>
	/// Job 7: the main map's list shows the base; an upgrade starts the building's timer (and the
	/// offline list), a speed-up finishes it, and a tap on the full mine's pile collects its store.
	/// </summary>
	[Fact]
	public void BuildingsAreViewedUpgradedSpedUpAndCollected()
	{
		BuildingsManager manager = GameKernel.Get<BuildingsManager>();
		Assert.True(Frames(() => manager.dicBuidings.ContainsKey(1)), "10401");
		BuildingData center = manager.dicBuidings[1];
		int level = center.level;
		Assert.Equal(level, DataCenter.Instance.GetBuilding(1));

		center.DoUpgradeBuilding(1);
		Assert.True(Frames(() => center.IsUpgradeNow()), "10407");
		Assert.Same(center, manager.GetUpgradeBuilding());
		Assert.True(center.UpProgress.m_curSec > 0);
		Assert.Contains("1=", GamePref.CurrentBuildUpgradingList);

		center.DoAccelerate(1);
		Assert.True(Frames(() => center.level == level + 1), "10409");
		Assert.False(center.IsUpgradeNow());
		Assert.Null(center.UpProgress);
		Assert.Equal(level + 1, DataCenter.Instance.GetBuilding(1));
		Assert.DoesNotContain("1=", GamePref.CurrentBuildUpgradingList);

		// Ten minutes of the gold mine's production (10 gold a minute), then a tap on its pile.
		m_game.Server.EconomyClockShift += TimeSpan.FromMinutes(10);
		BuildingData mine = manager.GetBuildingByType(BuildingType.GoldMine)[0];
		mine.DoUpdateBuilding();
		Assert.True(Frames(() => mine.store >= 100), "10405");
		Assert.True(mine.IsCollect());
		BuildingHeap heap = new GameObject("BuildingHeap").AddComponent<BuildingHeap>();
		heap.iconSprite = new UISprite[0];
		heap.fullSprite = new GameObject("full").AddComponent<UISprite>();
		heap.fullSprite.transform.parent = new GameObject("fullRoot").transform;
		heap.Show(mine);
		heap.SendMessage("OnClick");
		Assert.True(Frames(() => m_game.Server.Answered(10403) == 1 && mine.store == 0), "10403");
		Assert.True(Frames(() => heap == null), "pile removed");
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
		int level = study.level, asked = m_game.Server.Answered(10405);
		study.DoUpgradeBuilding(1);
		Assert.True(Frames(() => study.IsUpgradeNow()), "10407");
		Assert.False(manager.IsCanUpgrade(study));

		// The upgrade's time passes on the server; the client's countdown is left with none.
		m_game.Server.EconomyClockShift += TimeSpan.FromSeconds(study.upLastTime + 1);
		study.UpProgress.Reset(0);
		Assert.True(Frames(() => study.level == level + 1), "10405");
		Assert.True(m_game.Server.Answered(10405) > asked);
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
	/// the lab's buy reply (10505), a rapid finish (10507) raises the level, which meets the next
	/// tech's requirement.
	/// </summary>
	[Fact]
	public void ResearchIsStartedAndFinishedAtOnce()
	{
		TechTreeSystem tree = GameKernel.Get<TechTreeSystem>();
		Assert.True(m_game.Server.Answered(10501) > 0, "login asks for the tree's levels");
		if (tree.GetTechNodeByTechId(201) == null)
		{
			tree.m_isInitialize = false;
			tree.InitTechStructure();
		}
		TechNode node = tree.GetTechNodeByTechId(201), next = tree.GetTechNodeByTechId(202);
		Assert.Same(node, tree.GetLabByType(BuildingType.AttackStudy).Sons[0].Sons[0].Sons[0]);
		int asked = m_game.Server.Answered(10501);
		tree.CallTechTreeInfo();
		Assert.True(Frames(() => m_game.Server.Answered(10501) > asked), "10501");
		Assert.Equal(0, node.m_curLv);
		Assert.True(node.IsCanUpgrade());
		Assert.False(next.IsCanUpgrade());

		TechBranchGraphic lab = new GameObject("TechBranch").AddComponent<TechBranchGraphic>();
		GameKernel.Get<Network.BussicnessServer>().SendMsg(10505u, new cs.CSUpgradeTechReq { TechKey = "201" }, lab.UpgradeTechReceive);
		Assert.True(Frames(() => node.IsUpgrading()), "10505");
		Assert.Same(node, tree.GetCurUpgradTechByLab(BuildingType.AttackStudy));
		Assert.Contains("201=", GamePref.CurrentTechUpgradingList);

		node.SendRapidMsg();
		Assert.True(Frames(() => node.m_curLv == 1), "10507");
		Assert.False(node.IsUpgrading());
		Assert.DoesNotContain("201=", GamePref.CurrentTechUpgradingList);
		Assert.True(next.IsCanUpgrade());
	}
}
