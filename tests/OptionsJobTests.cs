using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The options dialog's log-out and profile deletion, and the map's Q&amp;A button, on a game of their own (the
/// "Options" collection): a log-out or a deletion takes the game back to the splash, and the test logs in again.
/// </summary>
[Collection("Options")]
public class OptionsJobTests
{
	readonly LoggedInGame m_game;

	public OptionsJobTests(LoggedInGame game)
	{
		m_game = game;
	}

	static bool Frames(Func<bool> done, int max = 300) { return PlayerLoop.RunUntil(done, max); }

	/// <summary>The map takes touches once its opening is over (a new scene asked for before then is dropped).</summary>
	static void MapReady()
	{
		Assert.True(Frames(() => !UICamera.bDisableTouch, 600), "map ready");
	}

	/// <summary>Opens the options dialog, clicks one of its buttons once it shows, and waits for the splash.</summary>
	static void ClickInOptions(string button)
	{
		MapReady();
		LevelCreation.Instance.ShowOptionsMenu();
		OptionMenu options = null;
		Assert.True(Frames(() => (options = UnityEngine.Object.FindObjectOfType<OptionMenu>()) != null), "options dialog");
		float shown = Time.time + 1.2f;
		Frames(() => Time.time > shown);
		options.transform.Find(button).gameObject.SendMessage("OnClick");
		Assert.True(Frames(() => UnityEngine.Object.FindObjectOfType<DebugPanelInSpash>() != null), "splash");
	}

	/// <summary>From the splash, logs the account in again, through the name screen when it has no profile, to the map.</summary>
	static void LogIn(bool nameScreen)
	{
		UnityEngine.Object.FindObjectOfType<DebugPanelInSpash>().OnStartButtonClick();
		GlobalsVariables.Debug.IsSkipTuto = true;
		Assert.True(Frames(() => NetworkReady.IsNetworkReady() && IntroAnimScene.Instance != null, 900), "login screen");
		Framework.GameKernel.Get<Login.LoginSystem>().StartLogin("tester_1", "secret");
		if (nameScreen)
		{
			Assert.True(Frames(() => UnityEngine.Object.FindObjectOfType<LoginSceneController>() != null, 600), "name screen");
			LoggedInGame.CreateProfile();
		}
		Assert.True(Frames(() => LevelCreation.Instance != null && GameObject.Find("LabelPseudo") != null && GameObject.Find("LabelPseudo").GetComponent<UILabel>().text == "Tester", 1800), "map");
	}

	/// <summary>
	/// Log out: the options' button clears the saved preferences and opens the splash; the same account logs in
	/// again to the profile the server kept (no name screen).
	/// </summary>
	[Fact]
	public void LogoutOpensTheSplashAndTheAccountKeepsItsProfile()
	{
		int id = DataCenter.Instance.player.playerID;
		ClickInOptions("LogoutButton");
		Assert.Equal("", GamePref.Account);
		Assert.False(PlayerPrefs.HasKey("PlayerName"));
		LogIn(false);
		Assert.Equal(id, DataCenter.Instance.player.playerID);
	}

	/// <summary>
	/// Delete the profile: the button sends the name the map saved (PlayerName). A name the server doesn't hold is
	/// refused and the player kept, though the game still clears its preferences and opens the splash; the
	/// player's own name deletes him, and his account starts anew at the name screen.
	/// </summary>
	[Fact]
	public void DeleteTheProfileForgetsThePlayerOfThatName()
	{
		int id = DataCenter.Instance.player.playerID;
		Assert.Equal("Tester", PlayerPrefs.GetString("PlayerName"));
		PlayerPrefs.SetString("PlayerName", "Nobody");
		ClickInOptions("DeleteProfilButton");
		Assert.True(Frames(() => LoggedInGame.Shown("MessageNetErrorDlg(Clone)/GlobalWindow/Description") == "no player named 'Nobody'"), "refused");
		UnityEngine.Object.Destroy(GameObject.Find("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageNetErrorDlg(Clone)"));
		Assert.NotNull(m_game.ServerPlayer());
		LogIn(false);
		Assert.Equal(id, DataCenter.Instance.player.playerID);

		ClickInOptions("DeleteProfilButton");
		Assert.Null(m_game.ServerPlayer());
		LogIn(true);
		Assert.NotEqual(id, DataCenter.Instance.player.playerID);
	}

	/// <summary>Opens the player's map again, as its buttons do, and gives its Q&amp;A button once the server has answered its request.</summary>
	QaButtonControl OpenMap()
	{
		MapReady();
		int answered = m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_QA_INFO_REQ);
		MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
		Assert.True(Frames(() => m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_QA_INFO_REQ) > answered, 600), "map");
		PlayerLoop.RunFrames(10);
		return GameObject.Find("CreationMapRoot").transform.Find("QaBut").GetComponent<QaButtonControl>();
	}

	/// <summary>
	/// Q&amp;A: with one set on the server, the map's opening shows the button and, for a link not seen before, its
	/// badge; the button opens the panel (the badge goes), whose link button closes it and opens the link. The same
	/// link again shows no badge; with no Q&amp;A the button stays hidden.
	/// </summary>
	[Fact]
	public void QaButtonShowsTheServersQaAndOpensItsLink()
	{
		// The map that a test before opened may still wait for its Q&A's answer, which would save the link first.
		MapReady();
		PlayerLoop.RunFrames(30);
		GamePref.QaUrl = "";
		m_game.Server.QA = "Questions?|Ask us anything|http://127.0.0.1/qa";
		try
		{
			QaButtonControl qa = OpenMap();
			Assert.True(qa.QaBut.activeSelf);
			Assert.True(qa.Pastille.gameObject.activeSelf);
			qa.OpenQaButton();
			Assert.False(qa.Pastille.gameObject.activeSelf);
			Assert.Equal("Questions?", LoggedInGame.Shown("QARoot/LabelTitle"));
			Assert.Equal("Ask us anything", LoggedInGame.Shown("QARoot/LabelContent"));
			GameObject.Find("QARoot/OpenButton").SendMessage("OnClick");
			Assert.Equal("http://127.0.0.1/qa", WebviewComponent.m_view.url);
			Assert.True(Frames(() => GameObject.Find("QARoot") == null), "panel closed");

			qa = OpenMap();
			Assert.True(qa.QaBut.activeSelf);
			Assert.False(qa.Pastille.gameObject.activeSelf);

			m_game.Server.QA = null;
			Assert.False(OpenMap().QaBut.activeSelf);
		}
		finally
		{
			m_game.Server.QA = null;
			WebviewComponent.CloseWeb();
		}
	}
}

[CollectionDefinition("Options")]
public class OptionsCollection : ICollectionFixture<LoggedInGame>
{
}
