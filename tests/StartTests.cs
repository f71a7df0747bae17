using Xunit;

[Collection("Game")]
public class StartTests
{
	readonly LoggedInGame m_game;

	public StartTests(LoggedInGame game)
	{
		m_game = game;
	}

	/// <summary>
	/// The start job, as the "Game" fixture runs it from GameKernel.Create(): the player opens Splash
	/// (kernel, tables, directory server), the login scene logs a new account in against the server
	/// stand-in (login, boot, base info, MSG_LOGIN_COMPLETE), the profile gets its name and the main
	/// map sends its first requests. The fixture fails at the first stage the game does not reach.
	/// </summary>
	[Fact]
	public void StartLogsANewPlayerInAndOpensTheMainMap()
	{
		// MSG_LOGIN_COMPLETE made GameFlow hand the player's id (the fixture read it from DataCenter at
		// login) to the map controller.
		Assert.NotEqual(0, m_game.PlayerId);
		Assert.Equal(m_game.PlayerId, MapController.Instance.playerID);
		Assert.Equal(1, m_game.Server.Answered(10201));
		Assert.False(m_game.HadProfileAtLogin);

		// After the name screen.
		Assert.True(m_game.Server.Answered(10515) > 0 && m_game.Server.Answered(10401) > 0, "main map");
		Assert.Equal("Tester", DataCenter.Instance.player.playerName);
	}
}
