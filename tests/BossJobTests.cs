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
}
