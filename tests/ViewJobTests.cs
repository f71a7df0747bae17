using System;
using System.Linq;
using System.Net.Sockets;
using cs;
using Framework;
using Network;
using UnityEngine;
using Xunit;

/// <summary>
/// The start's own dialogs on the main map: options and redeem screen, GM console, network tips, the
/// net-error dialog, and the relogin after a dropped connection, against the "Game" collection's server.
/// </summary>
[Collection("Game")]
public class ViewJobTests
{
	readonly LoggedInGame m_game;

	public ViewJobTests(LoggedInGame game)
	{
		m_game = game;
	}

	static bool Frames(Func<bool> done, int max = 300) { return PlayerLoop.RunUntil(done, max); }

	static void Close(string dialog)
	{
		foreach (Transform t in ComRootUI.Instance.GetAnchor().transform.Cast<Transform>().Where(t => t.name == dialog).ToList())
			UnityEngine.Object.DestroyImmediate(t.gameObject);
	}

	static void Send(uint cmd, ProtoBuf.IExtensible req, CMsgDelegate callback = null)
	{
		GameKernel.Get<BussicnessServer>().SendMsg(cmd, req, callback ?? ((c, s, r, b, m) => { }));
	}

	/// <summary>A login of the game's account from another client, with this device token: the server drops the game's connection.</summary>
	void LoginElsewhere(string token)
	{
		using (TcpClient client = new TcpClient(GameServer.Server.Host, m_game.Server.Port))
		{
			int answered = m_game.Server.Answered((uint)EnmCmdID.CS_LOGIN_REQ);
			CSLoginReq req = new CSLoginReq { PlayerAccount = "tester_1", PlayerPassWd = "secret", Token = token };
			byte[] frame = new PackCodec().PackData(new CmdPack((uint)EnmCmdID.CS_LOGIN_REQ, 1, PackCodec.Serialize(req)), string.Empty).ToBytes();
			client.GetStream().Write(frame, 0, frame.Length);
			Assert.True(Frames(() => m_game.Server.Answered((uint)EnmCmdID.CS_LOGIN_REQ) > answered), "login elsewhere");
		}
	}

	/// <summary>
	/// Options: the main map's options dialog saves the sound, music and notification switches, and
	/// opens the redeem screen, which sends the typed code (one the server doesn't know is refused).
	/// </summary>
	[Fact]
	public void OptionsSaveTheSwitchesAndOpenTheRedeemScreen()
	{
		LevelCreation.Instance.ShowOptionsMenu();
		OptionMenu options = null;
		Assert.True(Frames(() => (options = UnityEngine.Object.FindObjectOfType<OptionMenu>()) != null), "options dialog");
		PlayerLoop.RunFrames(2);
		options.OnSoundFXValueChanged();
		options.OnMusicValueChanged();
		options.OnNotificationValueChanged();
		Assert.True(Frames(() => PlayerPrefs.GetFloat("FXVolume", 1) == 0), "sound saved after its click");
		Assert.Equal(0, PlayerPrefs.GetFloat("MusicVolume", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("Notification", 1));
		options.OnMusicValueChanged();
		Assert.Equal(1, PlayerPrefs.GetFloat("MusicVolume", 0));

		int sent = m_game.Server.Answered((uint)EnmCmdID.CS_REEDEM_CODE_REQ);
		options.OnClickReedom();
		ReedomRoot redeem = ComRootUI.Instance.GetAnchor().GetComponentInChildren<ReedomRoot>();
		Assert.False(LevelCreation.MenuActivated);
		redeem.ReedomInput.text = "GIFT-1";
		Assert.Equal("GIFT-1", LoggedInGame.Shown("ReedomRoot/ReedomInput/Label"));
		redeem.Reedom();
		Assert.True(Frames(() => m_game.Server.Answered((uint)EnmCmdID.CS_REEDEM_CODE_REQ) > sent), "10107");
		// A code the server doesn't know is refused, in the net-error dialog.
		Assert.True(Frames(() => LoggedInGame.Shown("MessageNetErrorDlg(Clone)/GlobalWindow/Description") == "ENM_STATUS_CODE_GET_GIFTCODE"), "refused code");
		Close("MessageNetErrorDlg(Clone)");
		redeem.Close();
		PlayerPrefs.DeleteKey("FXVolume");
		PlayerPrefs.DeleteKey("MusicVolume");
		PlayerPrefs.DeleteKey("Notification");
	}

	/// <summary>
	/// GM console: the cheat panel opens it, "#addmoney 500" raises the money the client holds, and a
	/// command without '#' is refused by the console itself.
	/// </summary>
	[Fact]
	public void GmConsoleAddsMoneyAndRefusesACommandWithoutHash()
	{
		CheatPanel panel = UnityEngine.Object.FindObjectOfType<CheatPanel>();
		panel.OnPressedGM();
		PlayerLoop.RunFrames(2);
		GmController gm = panel.m_currrentSetGM.GetComponent<GmController>();
		UILabel input = gm.InputGm.GetComponent<UILabel>();
		int gold = DataCenter.Instance.itemData.Gold, sent = m_game.Server.Answered((uint)EnmCmdID.GM_DEBUG_REQ);

		input.text = "addmoney 500";
		gm.GmTrueEnter.SendMessage("OnClick");
		Assert.Contains("命令格式不正确", gm.textt.text);
		input.text = "#addmoney 500";
		gm.GmTrueEnter.SendMessage("OnClick");
		Assert.True(Frames(() => DataCenter.Instance.itemData.Gold == gold + 500), "30007");
		Assert.Equal(sent + 1, m_game.Server.Answered((uint)EnmCmdID.GM_DEBUG_REQ));
		Assert.EndsWith("保存成功\n", gm.textt.text);
		gm.GmTrueBack.SendMessage("OnClick");
	}

	/// <summary>A refused request shows the server's message in the net-error dialog.</summary>
	[Fact]
	public void ARefusedRequestShowsTheNetErrorDialog()
	{
		Send((uint)EnmCmdID.GM_DEBUG_REQ, new GmDebugReq { Action = "onehigh" });
		Assert.True(Frames(() => LoggedInGame.Shown("MessageNetErrorDlg(Clone)/GlobalWindow/Description") != null), "net-error dialog");
		Assert.Equal("GM action not carried out: onehigh", LoggedInGame.Shown("MessageNetErrorDlg(Clone)/GlobalWindow/Description"));
		Close("MessageNetErrorDlg(Clone)");
	}

	/// <summary>Network tips: the waiting mask shows while a ranking request is out and goes with its reply; ping reads the server's echo.</summary>
	[Fact]
	public void WaitingTipsFollowARequestAndPingShowsTheRoundTrip()
	{
		bool answered = false;
		Send((uint)EnmCmdID.CS_PULL_MY_RANK_LIST_REQ, new CSPullMyRankListReq(), (c, s, r, b, m) => answered = true);
		Assert.True(NetworkTipsUI.IsShowing());
		Assert.True(Frames(() => answered), "10301");
		Assert.False(NetworkTipsUI.IsShowing());

		GameObject go = new GameObject("NetIndicator");
		PingIndicator ping = go.AddComponent<PingIndicator>();
		UILabel label = new GameObject("PingLabel").AddComponent<UILabel>();
		ping.Initialize(new GameObject("PingSprite").AddComponent<UISprite>(), label);
		Assert.True(Frames(() => !string.IsNullOrEmpty(label.text), 240), "ping");
		Assert.True(int.Parse(label.text.Replace("ms", "")) < 1000, label.text);
		UnityEngine.Object.Destroy(go);
	}

	/// <summary>
	/// A login of the account from the same device drops the game's connection: its next request
	/// reconnects, logs in again (10105) and is answered.
	/// </summary>
	[Fact]
	public void DroppedConnectionLogsInAgainAndSendsTheRequest()
	{
		int relogins = m_game.Server.Answered((uint)EnmCmdID.CS_RELOGIN_REQ);
		LoginElsewhere(SystemInfo.deviceUniqueIdentifier);
		CSGetBuildingsInfoRes got = null;
		Send((uint)EnmCmdID.CS_GET_BUILDINGS_INFO_REQ, new CSGetBuildingsInfoReq(), (c, s, r, b, m) => got = PackCodec.Deserialize<CSGetBuildingsInfoRes>(b));
		Assert.True(Frames(() => got != null, 600), "10401 after the drop");
		Assert.Equal(relogins + 1, m_game.Server.Answered((uint)EnmCmdID.CS_RELOGIN_REQ));
		Assert.NotEmpty(got.Buildings);
	}

	/// <summary>
	/// A login from another device takes the account over: the game's relogin is refused and it asks
	/// for a restart; the request it held goes out on a channel that never logged in and is answered with
	/// the server's error. (Then the game's own device takes it back, and the game logs in again.)
	/// </summary>
	[Fact]
	public void ReloginRefusedAfterATakeoverAsksForARestart()
	{
		LoginElsewhere("another-device");
		EnmStatusCode status = EnmStatusCode.ENM_STATUS_CODE_SUCC;
		Send((uint)EnmCmdID.CS_GET_BUILDINGS_INFO_REQ, new CSGetBuildingsInfoReq(), (c, s, r, b, m) => status = r);
		Assert.True(Frames(() => LoggedInGame.Shown("MessageValidationDlg(Clone)/GlobalWindow/Description") == "RESTART_TEXT", 600), "restart prompt");
		Assert.Equal("Account logged in on another device", LoggedInGame.Shown("MessageNetErrorDlg(Clone)/GlobalWindow/Description"));
		Assert.True(Frames(() => status == EnmStatusCode.ENM_STATUS_CODE_SERVER, 600), "10401 refused");
		Close("MessageValidationDlg(Clone)");
		Close("MessageNetErrorDlg(Clone)");

		LoginElsewhere(SystemInfo.deviceUniqueIdentifier);
		GameKernel.Get<BussicnessServer>().Disconnect();
		CSGetBuildingsInfoRes got = null;
		Send((uint)EnmCmdID.CS_GET_BUILDINGS_INFO_REQ, new CSGetBuildingsInfoReq(), (c, s, r, b, m) => got = PackCodec.Deserialize<CSGetBuildingsInfoRes>(b));
		Assert.True(Frames(() => got != null && got.Buildings.Count > 0, 600), "logged in again");
		// The game's own requests on that channel meanwhile (e.g. the quest list) were refused too.
		Close("MessageNetErrorDlg(Clone)");
	}
}
