using System.Collections;
using System.Linq;
using System.Reflection;
using cs;
using dataconfig;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// Army jobs on the logged-in game, entered through the main map's screens: troop types (the attack study's unit shop:
/// 10509/10511/10513), the skills institute (10851, the PvP shop's 11107, 10853), the defence button and bar, and the mall
/// (11101), with the shipped tables' rows and prices.
/// </summary>
[Collection("Game")]
public class ArmyJobTests
{
	readonly LoggedInGame g;

	public ArmyJobTests(LoggedInGame game)
	{
		g = game;
		CloseDialogs();
	}

	static bool Run(System.Func<bool> done, int frames = 600)
	{
		return PlayerLoop.RunUntil(done, frames);
	}

	static void Click(string path, string method = "OnClick")
	{
		Assert.True(Run(() => GameObject.Find(path) != null), path);
		PlayerLoop.RunFrames(2);
		GameObject.Find(path).SendMessage(method);
	}

	static string Text(string path)
	{
		GameObject go = GameObject.Find(path);
		return go != null ? go.GetComponent<UILabel>().text : null;
	}

	/// <summary>Takes back the units, skills and goods that earlier tests unlocked or bought, so the shop and institute start from the shipped offers.</summary>
	void FreshArmy()
	{
		foreach (string f in new[] { "m_army", "m_bought" })
			((IDictionary)typeof(GameServer.Server).GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(g.Server)).Remove(g.PlayerId);
		DataCenter.Instance.unitData = new System.Collections.Generic.List<PlayerUnit>();
		// The client has none now: the server's note of the units it last sent goes too, so the next change is sent.
		((IDictionary)typeof(GameServer.Server).GetField("m_unitsSent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(g.Server)).Clear();
	}

	static void CloseDialogs()
	{
		foreach (string dialog in new[] { "MessageValidationDlgTypeOne(Clone)", "MessageNetErrorDlg(Clone)", "MessageTips(Clone)" })
			for (GameObject go; (go = GameObject.Find(dialog)) != null; ) Object.DestroyImmediate(go);
	}

	/// <summary>
	/// Job 9: the attack study's menu opens the unit shop; the sniper is unlocked for its BattleUnitShop row's gold (10511)
	/// and upgraded for its level's corpsConfig gold (10513), the unit list coming back with the reply; an upgrade the gold
	/// doesn't cover is refused (ASSETS_LESS: the offer to pay the rest in diamonds), and so is one of the helicopter, still
	/// locked behind the HQ's level (UNIT_IS_LOCK).
	/// </summary>
	[Fact]
	public void TroopTypeIsUnlockedAndUpgradedInTheUnitShop()
	{
		FreshArmy();
		g.Purse(1000, 100);
		try
		{
			Click("Building_2");
			Click("BuildingMenu(Clone)", "OnStudyClick");
			Click("ItemView_713", "OnUnlockClick");
			Assert.Equal("200", Text("BattleUnitDialog/Cost/Gold/lbUnlockGold"));
			Click("BattleUnitDialog", "OnGoldUnlockClick");
			Assert.True(Run(() => DataCenter.Instance.GetUnitCount(713) == 1), "unlocked");
			Assert.Equal(800, g.ServerBase().PlayerMoney);
			Assert.Equal(800, DataCenter.Instance.itemData.Gold);

			Click("BattleUnitDialog", "OnClose");
			Click("ItemView_713", "OnUpgradeClick");
			Assert.Equal("150", Text("BattleUnitDialog/Cost/Gold/lbUpgradeGold"));
			Click("BattleUnitDialog", "OnUpgradeClick");
			Assert.True(Run(() => Text("BattleUnitDialog/lbTitle") == "Sniper_2"), "upgraded");
			Assert.Equal(650, g.ServerBase().PlayerMoney);

			// Level 2 costs 2000 gold.
			PlayerLoop.RunFrames(70);
			Click("BattleUnitDialog", "OnUpgradeClick");
			Assert.True(Run(() => Text("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageValidationDlgTypeOne(Clone)/GlobalWindow/Description") == "unit_upgrade_res"), "short of gold");
			Assert.Equal(650, g.ServerBase().PlayerMoney);
			Assert.Equal(2, GameKernel.Get<UIBattleUnitManager>().GetBattleUnitBySort().Find(u => u.type == 713).level);
			CloseDialogs();

			BattleTypeData helicopter = GameKernel.Get<UIBattleUnitManager>().GetBattleUnitBySort().Find(u => u.type == 714);
			Assert.False(helicopter.IsCanUnlock());
			int answered = g.Server.Answered((uint)EnmCmdID.CS_UPGRADE_BATTLE_UNIT_REQ);
			helicopter.DoUpgrade();
			Assert.True(Run(() => Text("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageNetErrorDlg(Clone)/GlobalWindow/Description") == "ENM_STATUS_CODE_UNIT_IS_LOCK"), "locked");
			Assert.Equal(answered + 1, g.Server.Answered((uint)EnmCmdID.CS_UPGRADE_BATTLE_UNIT_REQ));
			Assert.Equal(0, helicopter.level);
		}
		finally
		{
			CloseDialogs();
			g.Purse(1000, 100);
			UIBattleUnitShop shop = Object.FindObjectOfType<UIBattleUnitShop>();
			if (shop != null) shop.OnClose();
			LevelCreation.MenuActivated = false;
			PlayerLoop.RunFrames(2);
		}
	}

	/// <summary>
	/// Job 10: the skills institute's menu lists the PvP skills of the shipped tables; skill 11 is bought for its PvP-shop
	/// row's diamonds (11107) and upgraded for its level's gold (10853, upgradeMode1); the next level's 5000 gold are more
	/// than the player has: refused (ASSETS_LESS), nothing taken.
	/// </summary>
	[Fact]
	public void SkillIsBoughtAndUpgradedInTheInstitute()
	{
		const string Dialog = "SkillsInstituteUI(Clone)/UnitShopCamera/AnchorCenter/BattleUnitDialog";
		FreshArmy();
		g.Purse(1000, 100);
		try
		{
			Click("Building_14");
			Click("BuildingMenu(Clone)", "OnStudySkillClick");
			Click("ItemView_11", "OnUnlockClick");
			Assert.Equal("20", Text(Dialog + "/Buttons/UnlockDiamond/objBtnUnlockDmd/objBtnUnlockDmdContent/Diamond/objBtnUnlockDmdDiamond"));
			Click(Dialog, "OnDmdUnlockClick");
			Assert.True(Run(() => SkillsInstituteManager.Instance._dicPvpSkillDatas[11].Possession && GameObject.Find(Dialog) == null), "bought");
			Assert.Equal(80, g.ServerBase().PlayerHardCurrency);

			Click("ItemView_11", "OnUpgradeClick");
			Assert.Equal("200", Text(Dialog + "/Buttons/Upgrade/objBtnUpgrade/objBtnUpgradeContent/Gold/objBtnUpgradeGold"));
			Click(Dialog, "OnUpgradeClick");
			Assert.True(Run(() => SkillsInstituteManager.Instance._dicPvpSkillDatas[11].level == 2), "upgraded");
			Assert.Equal(800, g.ServerBase().PlayerMoney);

			PlayerLoop.RunFrames(70);
			Click(Dialog, "OnUpgradeClick");
			Assert.True(Run(() => Text("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageNetErrorDlg(Clone)/GlobalWindow/Description") == "ENM_STATUS_CODE_ASSETS_LESS"), "short of gold");
			Assert.Equal(800, g.ServerBase().PlayerMoney);
			Assert.Equal(2, SkillsInstituteManager.Instance._dicPvpSkillDatas[11].level);

			// A new list (10851) shows it owned at level 2.
			SkillTypeData before = SkillsInstituteManager.Instance._dicPvpSkillDatas[11];
			SkillsInstituteManager.Instance.InitUnitData();
			Assert.True(Run(() => SkillsInstituteManager.Instance._dicPvpSkillDatas[11] != before), "listed");
			Assert.True(SkillsInstituteManager.Instance._dicPvpSkillDatas[11].Possession);
			Assert.Equal(2, SkillsInstituteManager.Instance._dicPvpSkillDatas[11].level);
		}
		finally
		{
			CloseDialogs();
			g.Purse(1000, 100);
			SkillsInstituteUI institute = Object.FindObjectOfType<SkillsInstituteUI>();
			if (institute != null) institute.OnClose();
			LevelCreation.MenuActivated = false;
			PlayerLoop.RunFrames(2);
		}
	}

	/// <summary>
	/// Defence layout: below the player level BtnDefUnlockLevel the defence button only shows its lock tip (no 10517); the
	/// defence bar's turret offers its plus, which opens the mall at the turret's goods: bought (11101), the bar counts one
	/// more turret to place.
	/// </summary>
	[Fact]
	public void DefenceBarBuysATurretInTheMall()
	{
		Assert.True(DataCenter.Instance.player.level < int.Parse(ResBinData.Instance.GetDictionary("BtnDefUnlockLevel")));
		int asked = g.Server.Answered((uint)EnmCmdID.CS_GET_DEFENCE_INFO_REQ);
		Click("ButtonDefence", "EnterDefence");
		Assert.True(Run(() => Text("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageTips(Clone)/BoardSprte/ContentLabel") == "BtnDef_lock_Tip"), "locked");
		Assert.Equal(asked, g.Server.Answered((uint)EnmCmdID.CS_GET_DEFENCE_INFO_REQ));
		CloseDialogs();

		Transform turret = LevelCreation_Menu.Instance.ChooseItemGrid.transform.Find("Turret1");
		int owned = DataCenter.Instance.GetUnitCount(303);
		int shown = int.Parse(turret.Find("TweenScaleObj/CountSprite/inventoryCount").GetComponent<UILabel>().text);
		g.Purse(1000, 200);
		try
		{
			GameObject plus = turret.Find("PlusSprite").gameObject;
			UIEventListener.Get(plus).onClick(plus);
			Assert.True(Run(() => Text("TopLabel") == "Defences"), "mall");
			Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
			Assert.True(Run(() => DataCenter.Instance.GetUnitCount(303) == owned + 1), "bought");
			Assert.True(Run(() => turret.Find("TweenScaleObj/CountSprite/inventoryCount").GetComponent<UILabel>().text == (shown + 1).ToString()), "in the bar");
		}
		finally
		{
			CloseDialogs();
			g.Purse(1000, 100);
			ShowingMallSystem._showingMallSystem.OnClose();
			LevelCreation.MenuActivated = false;
			PlayerLoop.RunFrames(2);
		}
	}

	/// <summary>
	/// Job 26: the mall's Defences category offers a turret at its shop row's price; confirming with too few diamonds is
	/// refused (ENM_SHOP_LACK_RESOURCE in the net-error dialog, nothing taken); with enough, 11101 takes the price and the
	/// player owns one more turret.
	/// </summary>
	[Fact]
	public void MallSellsADefenceAtItsTablePrice()
	{
		const string Cell = "ParentSecondMenuTwoGrid/Entry_000";
		LevelCreation.Instance.MallUIShow();
		Click("MallOneOj_2");
		Assert.True(Run(() => Text("TopLabel") == "Defences"), "category");
		PlayerLoop.RunFrames(5);
		string name = Text(Cell + "/MallItemName");
		shopSencondCategory row = ResBinData.Instance.GetMallSencondArray().items.Single(r => r.goodsName == name);
		Assert.Equal(row.price.ToString(), Text(Cell + "/CostNum"));
		try
		{
			g.Purse(1000, row.price - 1);
			Click(Cell);
			Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
			Assert.True(Run(() => Text("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageNetErrorDlg(Clone)/GlobalWindow/Description") == "ENM_SHOP_LACK_RESOURCE"), "refused");
			Assert.Equal(row.price - 1, g.ServerBase().PlayerHardCurrency);
			CloseDialogs();

			int owned = DataCenter.Instance.GetUnitCount(303);
			g.Purse(1000, row.price + 5);
			Click(Cell);
			Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
			Assert.True(Run(() => g.ServerBase().PlayerHardCurrency == 5), "bought");
			Assert.True(Run(() => Text("DiamondSurrency") == "5" && DataCenter.Instance.GetUnitCount(303) == owned + 1), "shown");
		}
		finally
		{
			g.Purse(1000, 100);
			ShowingMallSystem._showingMallSystem.OnClose();
			LevelCreation.MenuActivated = false;
			PlayerLoop.RunFrames(2);
		}
	}
}
