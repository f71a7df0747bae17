using System.Collections.Generic;
using cs;
using dataconfig;
using Framework;
using Xunit;

/// <summary>
/// Army jobs on the logged-in game: troop types (10509/10511/10513), the skills institute (10851/11107/10853)
/// and a mall purchase (11101). The shipped tables for these are empty, so each test adds its rows.
/// </summary>
[Collection("Game")]
public class ArmyJobTests
{
	const int Troop = 9101, LockedTroop = 9102, DefenceTroop = 9103, Skill = 9201, SkillGoods = 9301, MallGoods = 9401, MallItemType = 9501;
	readonly LoggedInGame g;

	public ArmyJobTests(LoggedInGame game)
	{
		g = game;
		AddRows();
		g.Server.PvpGoods[SkillGoods] = Skill;
		// The stand-in's new player has no buildings yet; the list's unlock gate reads the HQ's row, so it is taken as built.
		if (DataCenter.Instance.GetBuilding(1) == 0) DataCenter.Instance.SetBuilding(1, 1);
	}

	static void AddRows()
	{
		ResBinData d = ResBinData.Instance;
		if (d.GetBattleUnitShopsByType(Troop).Count > 0) return;
		// The locked troop comes first in the shop table: it needs HQ level 99.
		d.GetBattleUnitShops().Add(new BattleUnitShop { subType = LockedTroop, centerLevel = 99, upNeedMoney = 100 });
		d.GetBattleUnitShops().Add(new BattleUnitShop { subType = Troop, centerLevel = 0, upNeedMoney = 100 });
		foreach (int type in new[] { Troop, LockedTroop })
			for (int lv = 1; lv <= 3; lv++)
				d.GetCorpsConfigArray().items.Add(new corpsConfig { corpType = type, level = lv, battleType = (int)BattleType.Attack, name = "troop" + type });
		// A defence item joins the troop list too.
		d.GetCorpsConfigArray().items.Add(new corpsConfig { corpType = DefenceTroop, level = 1, battleType = (int)BattleType.Defense, name = "tower" });
		d.GetMallItemTypeArray().items.Add(new shopItemType { itemTypeId = MallItemType, itemId = DefenceTroop, identify = "DEFENCE" });

		d.GetPvpSkillInfoArrays().Add(new PvpSkillInfo { id = Skill, name = "skill" });
		d.GetPvpSkillUnlockArray().Add(new PvpSkillUnlock { id = Skill, rank = "1-1" });
		for (int lv = 1; lv <= 3; lv++)
			d.GetPvpSkillDataArray().Add(new PvpSkillData { id = Skill, level = lv });
		d.GetShopPvpArray().items.Add(new shopPvp { goodsId = SkillGoods, itemId = Skill, identify = "SKILL", currency = "HO", currency2 = "HD" });
	}

	static bool Run(System.Func<bool> done)
	{
		return UnityEngine.PlayerLoop.RunUntil(done, 600);
	}

	static BattleTypeData Unit(int type)
	{
		return GameKernel.Get<UIBattleUnitManager>().GetBattleUnitBySort().Find(u => u.type == type);
	}

	/// <summary>Job 9: the troop list from 10509, unlock (10511) and upgrade (10513); a new list shows the server's level.</summary>
	[Fact]
	public void TroopUnlockAndUpgradeShowInTheNextList()
	{
		UIBattleUnitManager mgr = GameKernel.Get<UIBattleUnitManager>();
		mgr.InitUnitData();
		Assert.True(Run(() => Unit(Troop) != null), "list");
		BattleTypeData unit = Unit(Troop);
		Assert.Equal(0, unit.level);
		Assert.Equal(BattleType.Attack, unit.battleType);

		unit.DoUnlock(EnmCurrencyType.GOLD);
		Assert.True(Run(() => unit.level == 1), "unlock");
		unit.DoUpgrade();
		Assert.True(Run(() => unit.level == 2), "upgrade");

		mgr.InitUnitData();
		// Each list is built anew; the one answering this request holds the server's level.
		Assert.True(Run(() => Unit(Troop) != unit && Unit(Troop).level == 2), "list again");
	}

	/// <summary>The list puts a troop the HQ level allows before one it does not, whatever the shop order.</summary>
	[Fact]
	public void TroopsTheHeadquartersAllowsComeFirst()
	{
		BattleTypeData before = Unit(LockedTroop);
		GameKernel.Get<UIBattleUnitManager>().InitUnitData();
		Assert.True(Run(() => Unit(LockedTroop) != before && Unit(LockedTroop) != null), "list");
		List<BattleTypeData> list = GameKernel.Get<UIBattleUnitManager>().GetBattleUnitBySort();
		Assert.False(Unit(LockedTroop).IsCanUnlock());
		Assert.True(list.FindIndex(u => u.type == Troop) < list.FindIndex(u => u.type == LockedTroop));
	}

	/// <summary>Job 10: the institute lists the skill (10851), the PvP shop sells it (11107), 10853 upgrades it; a new list shows it owned at level 2.</summary>
	[Fact]
	public void SkillBuyAndUpgradeShowInTheNextList()
	{
		SkillsInstituteManager mgr = SkillsInstituteManager.Instance;
		Assert.Same(GameKernel.Get<SkillsInstituteManager>(), mgr);
		SkillTypeData before, skill = null;
		mgr._dicPvpSkillDatas.TryGetValue(Skill, out before);
		mgr.InitUnitData();
		Assert.True(Run(() => mgr._dicPvpSkillDatas.TryGetValue(Skill, out skill) && skill != before), "list");
		Assert.False(skill.Possession);
		Assert.Equal(3, skill.maxLevel);

		skill.DoUnlock(EnmCurrencyType.HO);
		Assert.True(Run(() => skill.Possession), "buy");
		skill.DoUpgrade(1);
		Assert.True(Run(() => skill.level == 2), "upgrade");

		mgr.InitUnitData();
		SkillTypeData again = null;
		Assert.True(Run(() => mgr._dicPvpSkillDatas.TryGetValue(Skill, out again) && again != skill && again.Possession && again.level == 2), "list again");
	}

	/// <summary>A skill needing rank 1 star 1 ("1-1") opens to a higher rank outright, and to rank 1 only with enough stars.</summary>
	[Fact]
	public void SkillRankGateNeedsStarsOnlyAtTheSameRank()
	{
		SkillsInstituteManager mgr = SkillsInstituteManager.Instance;
		SkillTypeData before, skill = null;
		mgr._dicPvpSkillDatas.TryGetValue(Skill, out before);
		mgr.InitUnitData();
		Assert.True(Run(() => mgr._dicPvpSkillDatas.TryGetValue(Skill, out skill) && skill != before), "list");
		PlayerInfo player = DataCenter.Instance.player;
		int rank = player.PVPRank, star = player.PVPStar;
		try
		{
			player.PVPRank = 1;
			player.PVPStar = 0;
			Assert.False(skill.IsCanUnlockRank());
			player.PVPStar = 1;
			Assert.True(skill.IsCanUnlockRank());
			player.PVPRank = 2;
			player.PVPStar = 0;
			Assert.True(skill.IsCanUnlockRank());
		}
		finally
		{
			player.PVPRank = rank;
			player.PVPStar = star;
		}
	}

	/// <summary>Job 26: a defence purchase (11101) hands the bought goods and its picture to the screen's callback once the server answers.</summary>
	[Fact]
	public void MallPurchaseReachesTheScreensCallback()
	{
		int bought = 0;
		string pic = null;
		GameKernel.Get<ShowingMallMgr>().ShopBuyReq(MallGoods, "Defence", "tower_pic", (id, p) => { bought = id; pic = p; });
		Assert.True(Run(() => bought != 0), "bought");
		Assert.Equal(MallGoods, bought);
		Assert.Equal("tower_pic", pic);
	}
}
