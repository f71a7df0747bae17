using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game for the "Game" collection: a server stand-in on a free loopback port, the game booted through
/// Player.Program.Start() (the start job StartTests checks), a new account logged in, its profile finalized and the main
/// map's first requests answered. Frames stay paced (real time, so replies arrive in few frames); tests
/// drive PlayerLoop themselves.
/// </summary>
public class LoggedInGame : IDisposable
{
	public GameServer.Server Server { get; private set; }
	public int PlayerId { get; private set; }
	/// <summary>Whether the account had a profile when it logged in (a new one has none until the name screen).</summary>
	public bool HadProfileAtLogin { get; private set; }

	static string ShippedData([CallerFilePath] string here = "")
	{
		return Path.Combine(Path.GetDirectoryName(here), "..", "..", "002_cs", "Data", "StreamingAssets");
	}

	public LoggedInGame()
	{
		if (Framework.GameKernel.Instance != null) Framework.GameKernel.Destroy();
		PlayerLoop.Reset();
		Player.Program.Install(ShippedData());
		Server = new GameServer.Server(0);
		Server.Start();
		try
		{
			SplashScene.DirServerAddress = new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>(GameServer.Server.Host, Server.Port) };
			PlayerLoop.Paced = true;
			Player.Program.Start();
			PlayerLoop.RunFrames(2);
			DebugPanelInSpash panel = UnityEngine.Object.FindObjectOfType<DebugPanelInSpash>();
			if (panel != null) panel.OnStartButtonClick();
			Check(PlayerLoop.RunUntil(() => NetworkReady.IsNetworkReady() && IntroAnimScene.Instance != null, 900), "splash");
			GlobalsVariables.Debug.IsSkipTuto = true;
			// Another collection's game left its player in DataCenter: it doesn't count as this login.
			if (DataCenter.Instance != null) DataCenter.Instance.player.playerID = 0;
			Framework.GameKernel.Get<Login.LoginSystem>().StartLogin("tester_1", "secret");
			int id = 0;
			Check(PlayerLoop.RunUntil(() => (id = DataCenter.Instance.player.playerID) != 0 && MapController.Instance.playerID == id, 900), "login");
			PlayerId = id;
			HadProfileAtLogin = DataCenter.Instance.player.IsPlayerInfoExist();
			// The name screen IntroAnimScene shows a new player: type the name, pick a colour, create.
			Check(PlayerLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<LoginSceneController>() != null, 60), "name screen");
			CreateProfile();
			Check(PlayerLoop.RunUntil(() => Server.Answered((uint)cs.EnmCmdID.CS_GET_CREATION_AREA_INFO_REQ) > 0 && Server.Answered((uint)cs.EnmCmdID.CS_GET_BUILDINGS_INFO_REQ) > 0, 1800), "main map");
		}
		catch
		{
			Dispose();
			throw;
		}
	}

	/// <summary>On the name screen that shows: types the name Tester, picks the first colour and creates the profile.</summary>
	public static void CreateProfile()
	{
		PlayerLoop.RunFrames(2);
		Player.Program.TypeText(UnityEngine.Object.FindObjectOfType<LoginSceneController>().LoginInput, "Tester");
		PlayerLoop.RunFrames(1);
		UnityEngine.Object.FindObjectOfType<ColorSelector>().SendMessage("OnClick");
		UnityEngine.Object.FindObjectOfType<CreateNewProfilButton>().OnClickButton();
	}

	/// <summary>The text a label under ComRootUI's centre anchor shows, at path below it (null when none shows).</summary>
	public static string Shown(string path)
	{
		GameObject go = GameObject.Find("ComRootUI(Clone)/ComRootUICamera/ComAnchorCenter/" + path);
		return go != null ? go.GetComponent<UILabel>().text : null;
	}

	/// <summary>The server's record of the test's account (its Player), from the server's own table.</summary>
	public object ServerPlayer()
	{
		return ((System.Collections.IDictionary)typeof(GameServer.Server).GetField("m_players", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Server))["tester_1"];
	}

	/// <summary>The server's record of the player's base info (what its replies send).</summary>
	public cs.BaseInfoType ServerBase()
	{
		object p = ServerPlayer();
		return (cs.BaseInfoType)p.GetType().GetField("Base").GetValue(p);
	}

	/// <summary>Sets the player's gold and diamonds on the server and in the client, as a purchase elsewhere would have left them.</summary>
	public void Purse(int gold, int diamonds)
	{
		cs.BaseInfoType b = ServerBase();
		b.PlayerMoney = gold;
		b.PlayerHardCurrency = diamonds;
		DataCenter.Instance.itemData.Gold = gold;
		DataCenter.Instance.itemData.Diamond = diamonds;
	}

	static void Check(bool ok, string stage)
	{
		if (!ok) throw new InvalidOperationException("LoggedInGame: the game did not reach the " + stage);
	}

	public void Dispose()
	{
		Server.Stop();
		PlayerLoop.Reset();
		PlayerLoop.Paced = false;
		SplashScene.DirServerAddress = null;
		GlobalsVariables.Debug.IsSkipTuto = false;
		// GameFlow turned the log off.
		UnityEngine.Logger.EnableOutput(true);
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<LoggedInGame>
{
}
