using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BossJobTests
{
	readonly LoggedInGame m_game;

	public BossJobTests(LoggedInGame game)
	{
		m_game = game;
	}

	static BossUIContainer Board()
	{
		return UnityEngine.Object.FindObjectsOfType<BossUIContainer>().FirstOrDefault(b => b.gameObject.name == "BossBoard(4000)");
	}

	static void CloseDialog()
	{
		LevelCreation.Instance.CloseCurrentDlg();
		LevelCreation.MenuActivated = false;
		PlayerLoop.RunFrames(2);
	}

	/// <summary>
	/// Boss mode's list, from the map's button: the grid asks the server (10623) and shows a board for the boss row of
	/// BattleUnit, its life from that row and its time left; while the list is open a second click sends nothing; opened
	/// again, the same board shows the new reply.
	/// </summary>
	[Fact]
	public void BossListShowsTheServersBossesOnBoards()
	{
		CloseDialog();
		int asked = m_game.Server.Answered(10623);
		LevelCreation.Instance.SendMessage("ShowBossList");
		Assert.True(PlayerLoop.RunUntil(() => m_game.Server.Answered(10623) == asked + 1 && Board() != null && Board().bossInfo != null, 600), "boss list");
		BossUIContainer board = Board();
		Assert.Equal("机甲之王", board.Title.text);
		Assert.Equal("5000 / 5000", board.ProgressLabel.text);
		Assert.StartsWith("剩余时间：11小时59分钟", board.Description.text);
		// The player's alliance decides whether the boss can be shared.
		BossInfoStatus expected = DataCenter.Instance.player.LegionID != 0 ? BossInfoStatus.Shareable : BossInfoStatus.Shareless;
		Assert.Equal(expected, board.bossInfo.State);
		Assert.True(board.OngoingObj.activeSelf);

		// A second click while the list is open: the map shows no second dialog, nothing is sent.
		LevelCreation.Instance.SendMessage("ShowBossList");
		PlayerLoop.RunFrames(60);
		Assert.Equal(asked + 1, m_game.Server.Answered(10623));

		CloseDialog();
		BossInfo first = board.bossInfo;
		LevelCreation.Instance.SendMessage("ShowBossList");
		Assert.True(PlayerLoop.RunUntil(() => m_game.Server.Answered(10623) == asked + 2 && board.bossInfo != first, 600), "boss list again");
		Assert.Same(board, Board());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<BossUIContainer>());
		CloseDialog();
	}

	/// <summary>
	/// A board first shown to a player in no alliance (its share button off and grey) shows the button on and white
	/// once the player has founded one and the list is opened again.
	/// </summary>
	[Fact]
	public void TheBoardSharesOnceThePlayerIsInAnAlliance()
	{
		LegionSystemMgr legion = LegionSystemMgr.Instance();
		if (DataCenter.Instance.player.LegionID != 0) legion.AllianceQuitReq();
		Assert.True(PlayerLoop.RunUntil(() => DataCenter.Instance.player.LegionID == 0, 600), "no alliance");
		CloseDialog();
		int asked = m_game.Server.Answered(10623);
		LevelCreation.Instance.SendMessage("ShowBossList");
		Assert.True(PlayerLoop.RunUntil(() => m_game.Server.Answered(10623) == asked + 1 && Board() != null && Board().bossInfo != null, 600), "boss list");
		BossUIContainer board = Board();
		Assert.Equal(BossInfoStatus.Shareless, board.bossInfo.State);
		Assert.False(board.OngoingObj.transform.FindChild("SpriteIcon1").GetComponent<UIButton>().enabled);
		CloseDialog();

		cs.BaseInfoType purse = m_game.ServerBase();
		m_game.Purse(purse.PlayerMoney + 500, purse.PlayerHardCurrency);
		LevelCreation.Instance.LegionUIShow();
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("LegionFoundContext/FoundButton") != null, 600), "alliance dialog");
		LegionFoundTypeTag found = GameObject.Find("TagParent/TabFound").GetComponent<LegionFoundTypeTag>();
		found.LegionName.text = "Boss Hunters";
		found.LegionDescriptionInput.text = "all welcome";
		PlayerLoop.RunFrames(2);
		GameObject.Find("LegionFoundContext/SigniaItemParent/2").SendMessage("OnClick");
		PlayerLoop.RunFrames(2);
		GameObject.Find("LegionFoundContext/FoundButton").SendMessage("OnClick");
		Assert.True(PlayerLoop.RunUntil(() => DataCenter.Instance.player.LegionID != 0, 600), "alliance");
		CloseDialog();

		LevelCreation.Instance.SendMessage("ShowBossList");
		Assert.True(PlayerLoop.RunUntil(() => m_game.Server.Answered(10623) == asked + 2 && board.bossInfo.State == BossInfoStatus.Shareable, 600), "boss list again");
		Assert.True(board.OngoingObj.activeSelf);
		Assert.True(board.OngoingObj.transform.FindChild("SpriteIcon1").GetComponent<UIButton>().enabled);
		Assert.Equal(Color.white, board.OngoingObj.transform.FindChild("SpriteIcon1/Icon1").GetComponent<UISprite>().color);
		CloseDialog();

		// Back out of the alliance, the board shareless again as the player's next list shows it.
		legion.AllianceQuitReq();
		Assert.True(PlayerLoop.RunUntil(() => DataCenter.Instance.player.LegionID == 0, 600), "alliance left");
		CloseDialog();
		LevelCreation.Instance.SendMessage("ShowBossList");
		Assert.True(PlayerLoop.RunUntil(() => m_game.Server.Answered(10623) == asked + 3 && board.bossInfo.State == BossInfoStatus.Shareless, 600), "boss list shareless");
		CloseDialog();
	}
}
