using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cs;
using UnityEngine;
using Xunit;

/// <summary>
/// The defence layout on the logged-in game, entered through the defence button: a turret of the defence bar dragged
/// onto a tile of the first territory is placed there and the area's layout saved (11201); with none left, a drag
/// places nothing.
/// </summary>
[Collection("Game")]
public class LayoutJobTests
{
	readonly LoggedInGame g;

	public LayoutJobTests(LoggedInGame game)
	{
		g = game;
	}

	/// <summary>The Player's drag, a frame a step.</summary>
	static void Drag(GameObject from, GameObject to)
	{
		// The dragged defence is held 60 pixels above the pointer (UIDropableItem.Offset): the pointer goes under the tile.
		for (IEnumerator d = Player.Program.Drag(from, to, new Vector2(0f, -60f)); d.MoveNext(); ) PlayerLoop.Step();
		PlayerLoop.RunFrames(3);
	}

	/// <summary>
	/// Job: two turrets owned (as the common block leaves them after two purchases); the first dragged onto tile 1, the
	/// second onto tile 2, each saved with the area's whole layout (the server keeps it); a third drag, with none left,
	/// sends nothing and the bar offers its plus (the mall).
	/// </summary>
	[Fact]
	public void TurretsDraggedOntoTilesAreSaved()
	{
		int level = DataCenter.Instance.player.level;
		List<PlayerUnit> units = DataCenter.Instance.unitData;
		Dictionary<int, LevelDefenseLayout> kept = (Dictionary<int, LevelDefenseLayout>)g.ServerPlayer().GetType().GetField("Defence").GetValue(g.ServerPlayer());
		Assert.True(PlayerLoop.RunUntil(() => MacroLevelCommon.Instance.Areas.Any(a => a != null && a.AreaId == 1), 300), "the first territory");
		AreaBehavior area = MacroLevelCommon.Instance.Areas.First(a => a != null && a.AreaId == 1);
		Transform turret = LevelCreation_Menu.Instance.ChooseItemGrid.transform.Find("Turret1");
		try
		{
			DataCenter.Instance.player.level = int.Parse(ResBinData.Instance.GetDictionary("BtnDefUnlockLevel"));
			DataCenter.Instance.unitData = new List<PlayerUnit> { new PlayerUnit { Type = 303, Num = 2, Level = 1 } };
			LevelCreationDefense.Instance.AreaLevelDataLoad(DataCenter.Instance.DefenseData);
			GameObject.Find("ButtonDefence").SendMessage("EnterDefence");
			Assert.True(PlayerLoop.RunUntil(() => turret.Find("TweenScaleObj/CountSprite/inventoryCount").GetComponent<UILabel>().text == "2", 300), "two to place");

			int saved = g.Server.Answered((uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ);
			Drag(turret.gameObject, area.Tiles[0].gameObject);
			Assert.True(PlayerLoop.RunUntil(() => g.Server.Answered((uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ) == saved + 1, 300), "first saved");
			Assert.Equal(new[] { 303, 0 }, kept[1].DefensePoint.OrderBy(p => p.Point).Select(p => p.UnitId));
			Assert.Equal("1", turret.Find("TweenScaleObj/CountSprite/inventoryCount").GetComponent<UILabel>().text);

			Drag(turret.gameObject, area.Tiles[1].gameObject);
			Assert.True(PlayerLoop.RunUntil(() => g.Server.Answered((uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ) == saved + 2, 300), "second saved");
			Assert.Equal(new[] { 303, 303 }, kept[1].DefensePoint.OrderBy(p => p.Point).Select(p => p.UnitId));
			Assert.All(area.Tiles, t => Assert.NotNull(t.GetComponentInChildren<MacroDropableItem>()));

			// None left: the drag picks nothing up and nothing is sent; the bar shows the plus.
			Drag(turret.gameObject, area.Tiles[0].gameObject);
			PlayerLoop.RunFrames(10);
			Assert.Equal(saved + 2, g.Server.Answered((uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ));
			Assert.True(turret.Find("PlusSprite").gameObject.activeSelf);
		}
		finally
		{
			MacroLevelCommon.Instance.ClearLoadMainBattle(1);
			PlayerLoop.RunUntil(() => !kept.ContainsKey(1) || kept[1].DefensePoint.All(p => p.UnitId == 0), 300);
			DataCenter.Instance.player.level = level;
			DataCenter.Instance.unitData = units;
			LevelCreationDefense.Instance.AreaLevelDataLoad(DataCenter.Instance.DefenseData);
			LevelCreation.Instance.OnHideDefence();
			PlayerLoop.RunFrames(2);
		}
	}
}
