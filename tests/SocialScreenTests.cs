using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using cs;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>The shops' screens (booster shop, collection, VIP, stamina) and the gift-code box, against the "Game" collection's server.</summary>
[Collection("Game")]
public class SocialScreenTests : IDisposable
{
	readonly LoggedInGame m_game;
	readonly int m_gold, m_diamonds;
	readonly float m_power;

	public SocialScreenTests(LoggedInGame game)
	{
		m_game = game;
		m_gold = m_game.ServerBase().PlayerMoney;
		m_diamonds = m_game.ServerBase().PlayerHardCurrency;
		m_power = m_game.ServerBase().PlayerPower;
	}

	/// <summary>Leaves the purse and the stamina as the test found them.</summary>
	public void Dispose()
	{
		m_game.Purse(m_gold, m_diamonds);
		m_game.ServerBase().PlayerPower = m_power;
		DataCenter.Instance.player.Power = (int)m_power;
	}

	static bool Run(Func<bool> done, int maxFrames = 600)
	{
		return PlayerLoop.RunUntil(done, maxFrames);
	}

	/// <summary>A click on a screen object a frame after it shows, as the Player sends it.</summary>
	static void Click(string path, string method = "OnClick")
	{
		PlayerLoop.RunFrames(2);
		GameObject.Find(path).SendMessage(method);
	}

	static bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	static void CloseDialog()
	{
		LevelCreation.Instance.CloseCurrentDlg();
		LevelCreation.MenuActivated = false;
		PlayerLoop.RunFrames(2);
	}

	/// <summary>Booster shop: a gold pack bought with diamonds credits its gold; with too few diamonds the tile sends nothing; a real-money pack stays unpaid.</summary>
	[Fact]
	public void BoosterPackIsBoughtWithDiamonds()
	{
		m_game.Purse(1000, 100);
		Click("ShopRoot", "OnOpenShop");
		Click("ShopRoot/DragPanel/Home/TresorGrid/Button", "ClickEvent");
		Click("TresorPage/BoosterBranch(Clone)", "OnSingleClick");
		Assert.True(Run(() => Shown("ShopRoot/ValidationWindow/GlobalWindow/YesMoneyButton")), "confirmation");
		Click("ShopRoot/ValidationWindow/GlobalWindow/YesMoneyButton");
		Assert.True(Run(() => DataCenter.Instance.itemData.Diamond == 40 && DataCenter.Instance.itemData.Gold == 2000), "bought");
		Assert.True(Run(() => GameObject.Find("ShopRoot/Purse/HardCurrencyLabel").GetComponent<UILabel>().text == "40"), "purse");

		int buys = m_game.Server.Answered(1);
		Click("TresorPage/BoosterBranch(Clone)", "OnSingleClick");
		Click("ShopRoot", "OnPreviousPressed");
		Click("ShopRoot/DragPanel/Home/PromotionGrid/Button", "ClickEvent");
		Click("PromotionPage/BoosterBranch(Clone)", "OnSingleClick");
		PlayerLoop.RunFrames(20);
		Assert.Equal(buys, m_game.Server.Answered(1));
		Assert.Equal(40, m_game.ServerBase().PlayerHardCurrency);
		GameObject.Find("ShopRoot").GetComponent<ShopRootUI>().OnShopClose();
	}

	/// <summary>The buy call charges each pack's price in its currency and refuses packs that cost more than the purse or real money.</summary>
	[Fact]
	public void TheBuyCallChargesThePacksOrRefusesThem()
	{
		m_game.Purse(300, 100);
		bool refused = false, bought = false;
		NetworkWrapper.Instance.Buy(new System.Collections.Generic.List<int> { 201 }, (state, node) => refused = !Util.IsNetworkPHPSuccess(state));
		NetworkWrapper.Instance.Buy(new System.Collections.Generic.List<int> { 301 }, (state, node) => refused &= !Util.IsNetworkPHPSuccess(state));
		NetworkWrapper.Instance.Buy(new System.Collections.Generic.List<int> { 101 }, (state, node) => bought = Util.IsNetworkPHPSuccess(state));
		Assert.True(Run(() => bought), "bought");
		Assert.True(refused);
		Assert.Equal(1300, m_game.ServerBase().PlayerMoney);
		Assert.Equal(40, m_game.ServerBase().PlayerHardCurrency);
	}

	/// <summary>Collection: a board's buy button unlocks its item for the sum of its parts; one costing more than the diamonds offers the shop.</summary>
	[Fact]
	public void CollectionItemIsUnlockedForItsPrice()
	{
		m_game.Purse(1000, 100);
		CloseDialog();
		LevelCreation.Instance.ShowCollection();
		Assert.True(Run(() => Shown("Collection_01/CollectButton")), "boards");
		// The board's artwork, matched back by its asset name, is loaded once the boards are built.
		Assert.True(Run(() => Shown("Collection_01/CollectionIllu/Illu")
			&& GameObject.Find("Collection_01/CollectionIllu/Illu").GetComponent<UITexture>().mainTexture != null
			&& GameObject.Find("Collection_01/CollectionIllu/Illu").GetComponent<UITexture>().mainTexture.name == "Illus_01"), "artwork");
		PlayerLoop.RunFrames(30);
		Assert.Equal("35", GameObject.Find("Collection_01/CollectButton/BuySprites/Price").GetComponent<UILabel>().text);
		Click("Collection_01/CollectButton", "ButtonClic");
		Assert.True(Run(() => Shown("CollectionDialog(Clone)/ValidationWindow/GlobalWindow/YesMoneyButton")), "confirmation");
		Click("CollectionDialog(Clone)/ValidationWindow/GlobalWindow/YesMoneyButton");
		Assert.True(Run(() => DataCenter.Instance.itemData.Diamond == 65), "charged");
		Assert.True(Run(() => CollectionManager.GetCollectionItem(1).Parts.All(part => part.Unlocked)), "unlocked");

		m_game.Purse(1000, 20);
		Click("Collection_04/CollectButton", "ButtonClic");
		Assert.True(Run(() => Shown("Popup/GlobalWindow/Description")), "shop offer");
		Assert.Equal("SCA3", GameObject.Find("Popup/GlobalWindow/Description").GetComponent<UILabel>().text);
		Assert.Equal(20, m_game.ServerBase().PlayerHardCurrency);
		UnityEngine.Object.Destroy(GameObject.Find("Popup"));
		UnityEngine.Object.Destroy(GameObject.Find("OpenShopCurrencyPack"));
		CloseDialog();
	}

	/// <summary>VIP: the VIP screen's buy button opens the mall's VIP goods; one dearer than the diamonds is refused, the other makes the
	/// player a member, who takes the two daily awards from his cards, once each; the server refuses a second claim.</summary>
	[Fact]
	public void VipMembershipIsBoughtAndTheDailyAwardsTakenOnce()
	{
		m_game.Purse(1000, 100);
		try
		{
			Click("VIPControlCenter/VIPBtn");
			Assert.True(Run(() => Shown("VIPShow/BtnBuy")), "VIP screen");
			Click("VIPShow/BtnBuy");
			Assert.True(Run(() => Shown("ParentSecondMenuOneGrid/Entry_001")), "VIP goods");
			Click("ParentSecondMenuOneGrid/Entry_001");
			Assert.True(Run(() => Shown("MessageValidationDlgTypeOne(Clone)")), "confirmation");
			int buys = m_game.Server.Answered((uint)EnmCmdID.CS_SHOP_BUY_REQ);
			Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_SHOP_BUY_REQ) > buys), "refused");
			Assert.Equal(0, m_game.ServerBase().VipID);
			Click("ParentSecondMenuOneGrid/Entry_000");
			Assert.True(Run(() => Shown("MessageValidationDlgTypeOne(Clone)")), "confirmation");
			Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
			Assert.True(Run(() => DataCenter.Instance.player.vipId == 1), "member");
			Assert.Equal(20, DataCenter.Instance.itemData.Diamond);
			ShowingMallSystem._showingMallSystem.OnClose();

			Click("VIPControlCenter/VIPBtn");
			Assert.True(Run(() => Shown("VIPShow/vip_show_contain/Card0/RwContent/NumText") && GameObject.Find("VIPShow/vip_show_contain/Card0/RwContent/NumText").GetComponent<UILabel>().text == "20"), "award");
			Click("VIPShow/vip_show_contain/Card0/BtnGet0");
			Assert.True(Run(() => DataCenter.Instance.itemData.Diamond == 40), "diamonds");
			Click("VIPShow/vip_show_contain/Card1/BtnGet1");
			Assert.True(Run(() => DataCenter.Instance.itemData.Gold == 1300), "gold");
			Assert.True(Run(() => GameObject.Find("VIPShow/vip_show_contain/Card0/BtnGet0/BtnText").GetComponent<UILabel>().text.EndsWith("Taken")), "taken");

			int claims = m_game.Server.Answered((uint)EnmCmdID.CS_GET_VIP_AWARD_REQ);
			Click("VIPShow/vip_show_contain/Card0/BtnGet0");
			Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(20003u, new CSGetVipAwardReq { AwardType = 1 }, (c, q, r, m, s) => { }, string.Empty);
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_GET_VIP_AWARD_REQ) == claims + 1), "refused");
			PlayerLoop.RunFrames(5);
			Assert.Equal(40, DataCenter.Instance.itemData.Diamond);
		}
		finally
		{
			m_game.ServerBase().VipID = 0;
			DataCenter.Instance.player.vipId = 0;
			foreach (MessageNetErrorDlg dlg in UnityEngine.Object.FindObjectsOfType<MessageNetErrorDlg>()) UnityEngine.Object.Destroy(dlg.gameObject);
			GameObject vip = GameObject.Find("VIPShow");
			if (vip != null) vip.GetComponent<VipShowManager>().CloseView();
		}
	}

	/// <summary>VIP gift bag: the server refuses it to a non-member; a member's third card opens its dialog, whose buy is refused with
	/// too few diamonds, then pays the bag's price and credits its diamonds and gold; a second bag is refused.</summary>
	[Fact]
	public void VipGiftBagIsBoughtOnceByAMember()
	{
		BaseInfoType b = m_game.ServerBase();
		m_game.Purse(1000, 100);
		try
		{
			int buys = m_game.Server.Answered((uint)EnmCmdID.CS_BUY_VIP_GIFT_BAG_REQ);
			Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(20005u, new CSBuyVipGiftbagReq(), (c, q, r, m, s) => { }, string.Empty);
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_BUY_VIP_GIFT_BAG_REQ) == buys + 1), "not a member");
			Assert.Equal(100, b.PlayerHardCurrency);

			b.VipID = DataCenter.Instance.player.vipId = 1;
			b.VipTime = DataCenter.Instance.player.vipTime = 2592000;
			m_game.Purse(1000, 40);
			Click("VIPControlCenter/VIPBtn");
			Click("VIPShow/vip_show_contain/Card2/BtnGet2");
			Click("VIPBuyDialog/BuyBtn");
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_BUY_VIP_GIFT_BAG_REQ) == buys + 2), "too few diamonds");
			Assert.Equal(40, b.PlayerHardCurrency);

			m_game.Purse(1000, 100);
			Click("VIPShow/vip_show_contain/Card2/BtnGet2");
			Click("VIPBuyDialog/BuyBtn");
			Assert.True(Run(() => DataCenter.Instance.itemData.Diamond == 110 && DataCenter.Instance.itemData.Gold == 2000), "bought");
			Assert.True(Run(() => GameObject.Find("VIPShow/vip_show_contain/Card2/BtnGet2/BtnText").GetComponent<UILabel>().text.EndsWith("Bought")), "shown");

			Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(20005u, new CSBuyVipGiftbagReq(), (c, q, r, m, s) => { }, string.Empty);
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_BUY_VIP_GIFT_BAG_REQ) == buys + 4), "already bought");
			PlayerLoop.RunFrames(5);
			Assert.Equal(110, b.PlayerHardCurrency);
		}
		finally
		{
			b.VipID = DataCenter.Instance.player.vipId = 0;
			foreach (MessageNetErrorDlg dlg in UnityEngine.Object.FindObjectsOfType<MessageNetErrorDlg>()) UnityEngine.Object.Destroy(dlg.gameObject);
			GameObject vip = GameObject.Find("VIPShow");
			if (vip != null) vip.GetComponent<VipShowManager>().CloseView();
		}
	}

	/// <summary>Stamina: the match screen's stamina bar opens the dialog, whose pay button buys the Power row's stamina for its diamonds
	/// and the bar shows it; with too few diamonds the server refuses.</summary>
	[Fact]
	public void StaminaIsBoughtWithDiamonds()
	{
		// The match screen, as its launch button makes it.
		GameObject root = UnityEngine.Object.Instantiate(Resources.Load("Prefab/MatchPlayer/MatchPlayerRoot")) as GameObject;
		root.name = "MatchPlayerRoot";
		try
		{
			m_game.Purse(1000, 100);
			float power = m_game.ServerBase().PlayerPower;
			Assert.True(Run(() => PowerReduceMgr.powerInfo != null && GameObject.Find("PowerBar/powerlb").GetComponent<UILabel>().text != ""), "bar");
			int buys = PowerReduceMgr.powerInfo.BuyCount;
			Click("PowerBar/openPowerBuyButton");
			Assert.True(Run(() => Shown("AnchorCenter/PowerBuyDialog/BuyPowerNumlb") && GameObject.Find("AnchorCenter/PowerBuyDialog/BuyPowerNumlb").GetComponent<UILabel>().text != ""), "dialog");
			Click("AnchorCenter/PowerBuyDialog/PayButton");
			Assert.True(Run(() => PowerReduceMgr.powerInfo.BuyCount > buys), "bought");
			Assert.True(Run(() => !Shown("AnchorCenter/PowerBuyDialog/PayButton")), "closed");
			Assert.Equal(100 - ResBinData.Instance.GetPowerConfigsList()[buys].diamond, DataCenter.Instance.itemData.Diamond);
			Assert.Equal(power + 10, m_game.ServerBase().PlayerPower);
			Assert.True(Run(() => GameObject.Find("PowerBar/powerlb").GetComponent<UILabel>().text.StartsWith(((int)power + 10).ToString())), "shown");

			m_game.Purse(1000, 5);
			int answered = m_game.Server.Answered((uint)EnmCmdID.CS_BUY_POWER_REQ);
			Click("PowerBar/openPowerBuyButton");
			Click("AnchorCenter/PowerBuyDialog/PayButton");
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_BUY_POWER_REQ) > answered), "refused");
			PlayerLoop.RunFrames(5);
			Assert.Equal(5, m_game.ServerBase().PlayerHardCurrency);
			Assert.Equal(power + 10, m_game.ServerBase().PlayerPower);
		}
		finally
		{
			// Its home button, where the screen has one.
			MatchPlayerScene screen = root.GetComponentInChildren<MatchPlayerScene>();
			if (screen != null) screen.Back(); else UnityEngine.Object.Destroy(root);
			PlayerLoop.RunFrames(2);
		}
	}

	/// <summary>Stamina regeneration: power held at the cap keeps the full countdown, so power spent there comes back only after the
	/// recovery interval, not at once.</summary>
	[Fact]
	public void StaminaSpentAtTheCapComesBackOnlyAfterTheInterval()
	{
		int asked = m_game.Server.Answered((uint)EnmCmdID.CS_GET_POWER_INFO_REQ);
		GameObject root = UnityEngine.Object.Instantiate(Resources.Load("Prefab/MatchPlayer/MatchPlayerRoot")) as GameObject;
		root.name = "MatchPlayerRoot";
		try
		{
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_GET_POWER_INFO_REQ) > asked && GameObject.Find("PowerBar/powerlb").GetComponent<UILabel>().text != ""), "bar");
			PlayerLoop.RunFrames(5);
			int limit = int.Parse(ResBinData.Instance.GetDictionary("recoveryLimit"));
			int spent = int.Parse(ResBinData.Instance.GetDictionary("recoveryNumber"));
			DataCenter.Instance.player.Power = limit;
			PlayerLoop.RunFrames(5);
			DataCenter.Instance.player.Power = limit - spent;
			PlayerLoop.RunFrames(5);
			Assert.Equal(limit - spent, DataCenter.Instance.player.Power);
		}
		finally
		{
			MatchPlayerScene screen = root.GetComponentInChildren<MatchPlayerScene>();
			if (screen != null) screen.Back(); else UnityEngine.Object.Destroy(root);
			PlayerLoop.RunFrames(2);
		}
	}

	/// <summary>
	/// Gift code: the box's award address, pointed at the server stand-in, gives a code's award once; the client keeps the
	/// codes used and sends none twice, nor an empty one.
	/// </summary>
	[Fact]
	public void GiftCodeIsRedeemedOnce()
	{
		cdKeyManager box = UnityEngine.Object.FindObjectOfType<cdKeyManager>();
		typeof(cdKeyManager).GetField("m_awardUrl", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(box, m_game.Server.HttpRoot + "/cdkey_2/get_cdkey_award.php");
		m_game.Purse(1000, 100);

		box.inputText.text = "GOLDRUSH";
		box.UseCdKey();
		Assert.True(Run(() => DataCenter.Instance.itemData.Gold == 1500), "award");
		Assert.True(UnityEngine.Object.FindObjectsOfType<MessageTips>().Any(t => t.GetComponentInChildren<UILabel>().text == "+500 GOLD"));

		box.UseCdKey();
		box.inputText.text = string.Empty;
		box.UseCdKey();
		PlayerLoop.RunFrames(30);
		Assert.Equal(1500, m_game.ServerBase().PlayerMoney);
	}
}
