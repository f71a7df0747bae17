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
/// 10509/10511/10513), the skills institute (10851, the PvP shop's 11107, 10853) and the mall (11101), with the shipped
/// tables' rows and prices.
/// </summary>
[Collection("Game")]
public class ArmyJobTests
{
	readonly LoggedInGame g;

	public ArmyJobTests(LoggedInGame game)
	{
		g = game;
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

	/// <summary>The server's record of the test's player (its base info is what the replies send).</summary>
	BaseInfoType ServerBase()
	{
		object p = ((IDictionary)typeof(GameServer.Server).GetField("m_players", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(g.Server))["tester_1"];
		return (BaseInfoType)p.GetType().GetField("Base").GetValue(p);
	}

	/// <summary>Sets the purse on the server and in the client, as a purchase elsewhere would have left it.</summary>
	void Purse(int gold, int diamonds)
	{
		BaseInfoType b = ServerBase();
		b.PlayerMoney = gold;
		b.PlayerHardCurrency = diamonds;
		DataCenter.Instance.itemData.Gold = gold;
		DataCenter.Instance.itemData.Diamond = diamonds;
	}

	/// <summary>
	/// Job 26: the mall's Defences category offers a turret at its shop row's price; confirming with too few diamonds is
	/// refused (ENM_SHOP_LACK_RESOURCE in the net-error dialog, nothing taken); with enough, 11101 takes the price, the
	/// screen's callback shows the bought goods and the cell offers the next one.
	/// </summary>
	[Fact]
	public void MallSellsADefenceAtItsTablePrice()
	{
		const string Cell = "ParentSecondMenuTwoGrid/Entry_000";
		LevelCreation.Instance.MallUIShow();
		Click("MallOneOj_2");
		Assert.True(Run(() => Text(Cell + "/MallItemName") != null), "goods");
		string name = Text(Cell + "/MallItemName");
		shopSencondCategory row = ResBinData.Instance.GetMallSencondArray().items.Single(r => r.goodsName == name);
		Assert.Equal(row.price.ToString(), Text(Cell + "/CostNum"));
		try
		{
			Purse(1000, row.price - 1);
			Click(Cell);
			Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
			Assert.True(Run(() => Text("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageNetErrorDlg(Clone)/GlobalWindow/Description") == "ENM_SHOP_LACK_RESOURCE"), "refused");
			Assert.Equal(row.price - 1, ServerBase().PlayerHardCurrency);
			Object.DestroyImmediate(GameObject.Find("MessageNetErrorDlg(Clone)"));

			Purse(1000, row.price + 5);
			Click(Cell);
			Click("MessageValidationDlgTypeOne(Clone)", "OnConfirmClick");
			Assert.True(Run(() => Text("EffectMallItem/lbName") == name), "bought");
			Assert.Equal(5, ServerBase().PlayerHardCurrency);
			Assert.True(Run(() => Text("DiamondSurrency") == "5"), "diamonds shown");
			Assert.NotEqual(name, Text(Cell + "/MallItemName"));
		}
		finally
		{
			Purse(1000, 100);
			ShowingMallSystem._showingMallSystem.OnClose();
			LevelCreation.MenuActivated = false;
			PlayerLoop.RunFrames(2);
		}
	}
}
