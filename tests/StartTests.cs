using System;
using System.Collections.Generic;
using System.IO;
using Framework;
using UnityEngine;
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
		Assert.Equal(1, m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_BASEINFO_REQ));
		Assert.False(m_game.HadProfileAtLogin);

		// After the name screen.
		Assert.True(m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_CREATION_AREA_INFO_REQ) > 0 && m_game.Server.Answered((uint)cs.EnmCmdID.CS_GET_BUILDINGS_INFO_REQ) > 0, "main map");
		Assert.Equal("Tester", DataCenter.Instance.player.playerName);
	}

	static bool Frames(Func<bool> done, int max = 300) { return PlayerLoop.RunUntil(done, max); }

	/// <summary>A screen's objects as the Player builds them for a scene (Player.Program.Create), under a root of their own.</summary>
	static GameObject Build(params Player.Program.Entry[] entries)
	{
		GameObject root = new GameObject("ScreenRoot");
		root.SetActive(false);
		Player.Program.Create(entries, root);
		root.SetActive(true);
		PlayerLoop.RunFrames(2);
		return root;
	}

	/// <summary>The version config as the login asks for it (boot), to its callback.</summary>
	static bool Boot()
	{
		bool? ok = null;
		new VersionConfig().GetVersionConfig(b => ok = b);
		Assert.True(Frames(() => ok != null, 600), "boot");
		return ok.Value;
	}

	/// <summary>Log in: a password under two characters shows its tip and sends no login.</summary>
	[Fact]
	public void LoginWithAShortPasswordShowsItsTip()
	{
		GameObject screen = Build(new Player.Program.Entry("LoginWindow", typeof(UIPanel), typeof(LoginWindow)));
		int logins = m_game.Server.Answered((uint)cs.EnmCmdID.CS_LOGIN_REQ);
		screen.transform.Find("LoginWindow/m_passwordInput").GetComponent<UIInput>().text = "a";
		screen.GetComponentInChildren<LoginWindow>().OnLoginButtonClick();
		Assert.Equal("密码长度不能少于2个字符", LoggedInGame.Shown("MessageTips(Clone)/BoardSprte/ContentLabel"));
		PlayerLoop.RunFrames(10);
		Assert.Equal(logins, m_game.Server.Answered((uint)cs.EnmCmdID.CS_LOGIN_REQ));
		UnityEngine.Object.Destroy(screen);
	}

	/// <summary>Activation: a blank code shows its dialog and asks the server nothing.</summary>
	[Fact]
	public void ActivationWithABlankCodeShowsItsDialog()
	{
		GameObject screen = Build(new Player.Program.Entry("ActivateWindow", typeof(UIPanel), typeof(ActivateWindow)));
		int calls = m_game.Server.Answered(1);
		screen.GetComponentInChildren<ActivateWindow>().OnActivateClick();
		Assert.Equal("Activate_2", LoggedInGame.Shown("MessageValidationDlg(Clone)/GlobalWindow/Description"));
		PlayerLoop.RunFrames(10);
		Assert.Equal(calls, m_game.Server.Answered(1));
		UnityEngine.Object.Destroy(screen);
		UnityEngine.Object.Destroy(GameObject.Find("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageValidationDlg(Clone)"));
	}

	/// <summary>Notices: the boot call brings the login and map notices; the map's notice button shows its own.</summary>
	[Fact]
	public void NoticesComeWithTheBootCallAndShowOnTheMap()
	{
		m_game.Server.Notice = "Maintenance at two|Double gold this weekend";
		Assert.True(Boot());
		m_game.Server.Notice = null;
		NoticeSystem notices = GameKernel.Get<NoticeSystem>();
		Assert.True(notices.IsAvaliable());
		Assert.Equal("Maintenance at two", notices.m_loginContent);

		UnityEngine.Object.FindObjectOfType<NoticeButtonControl>().OpenNoticeButton();
		Assert.Equal("Double gold this weekend", LoggedInGame.Shown("NewsRoot(Clone)/LabelContent"));
		PlayerLoop.RunFrames(20);
		notices.m_noticeUI.Close();
		Assert.False(notices.m_noticeUI.gameObject.activeSelf);
	}

	/// <summary>
	/// Hot update: the server publishes a newer resource version with a changed table; the login's
	/// boot call downloads it from the server over HTTP and the game reads the new row.
	/// </summary>
	[Fact]
	public void ANewerResourceVersionIsDownloadedAndRead()
	{
		int version = GamePref.ResVersion;
		string dir = Path.Combine(Application.temporaryCachePath, "NewerResources");
		Directory.CreateDirectory(dir);
		dataconfig.languageArray language;
		using (FileStream f = File.OpenRead(Path.Combine(ResManager.ResPathRoot, "dataconfig_language.bytes")))
			language = ProtoBuf.Serializer.Deserialize<dataconfig.languageArray>(f);
		language.items.Add(new dataconfig.language { id = "Hot_Update_Test", text = "from the newer version" });
		using (FileStream f = File.Create(Path.Combine(dir, "dataconfig_language.bytes")))
			ProtoBuf.Serializer.Serialize(f, language);
		File.WriteAllText(Path.Combine(dir, "ResVersion"), (version + 1).ToString());

		m_game.Server.ResourceDir = dir;
		try
		{
			Assert.True(Boot());
			Assert.Equal("from the newer version", ResBinData.Instance.GetLanguage("Hot_Update_Test"));
			Assert.Equal(version + 1, GamePref.ResVersion);
			Assert.True(File.Exists(ResManager.DOWNLOAD_RES_URL + "dataconfig_language.bytes"));

			// A server behind the client's version: the update is refused with its dialog.
			File.WriteAllText(Path.Combine(dir, "ResVersion"), version.ToString());
			Assert.False(Boot());
			Assert.Equal("Wrong! Resource version in client is larger than the version in server", LoggedInGame.Shown("MessageValidationDlg(Clone)/GlobalWindow/Description"));
			Assert.Equal(version + 1, GamePref.ResVersion);
			UnityEngine.Object.Destroy(GameObject.Find("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageValidationDlg(Clone)"));
		}
		finally
		{
			m_game.Server.ResourceDir = null;
			GamePref.ResVersion = version;
		}
	}

	/// <summary>
	/// A hot update whose file can't be saved (a folder holds its place): the update fails with its dialog and the
	/// stored resource version stays, so the next start asks for the update again.
	/// </summary>
	[Fact]
	public void AFailedHotUpdateKeepsTheResourceVersion()
	{
		int version = GamePref.ResVersion;
		string dir = Path.Combine(Application.temporaryCachePath, "UnsavedResources");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "dataconfig_unsaved.bytes"), "x");
		File.WriteAllText(Path.Combine(dir, "ResVersion"), (version + 1).ToString());
		string blocked = ResManager.DOWNLOAD_RES_URL + "dataconfig_unsaved.bytes";
		Directory.CreateDirectory(blocked);

		m_game.Server.ResourceDir = dir;
		try
		{
			Assert.False(Boot());
			PlayerLoop.RunFrames(10);
			Assert.Equal(version, GamePref.ResVersion);
		}
		finally
		{
			UnityEngine.Object.Destroy(GameObject.Find("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/MessageValidationDlg(Clone)"));
			m_game.Server.ResourceDir = null;
			Directory.Delete(blocked);
			GamePref.ResVersion = version;
		}
	}
}
