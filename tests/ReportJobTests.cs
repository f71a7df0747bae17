using System;
using System.Collections.Generic;
using System.Linq;
using cs;
using Framework;
using Network;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the combat reports: a report's replay, revenge on the attacker of a defence report.</summary>
[Collection("Game")]
public class ReportJobTests : IDisposable
{
	readonly LoggedInGame m_game;
	readonly float m_power;
	readonly int m_elo;
	BussicnessServer m_rival;
	int m_rivalId;

	public ReportJobTests(LoggedInGame game)
	{
		m_game = game;
		m_power = game.ServerBase().PlayerPower;
		m_elo = game.ServerBase().PlayerElo;
		NetworkTipsUI.EnableWaitingUI(false);
		// A second account on its own business channel, which attacks the player by the battle's messages (no recording).
		m_rival = new BussicnessServer();
		m_rival.Initialize();
		m_rival.Enable(true);
		m_rival.SetIPList(new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>(GameServer.Server.Host, game.Server.Port) });
		m_rival.SendMsg(10101u, new CSLoginReq { PlayerAccount = "report_rival_" + Guid.NewGuid().ToString("N") }, (c, q, r, recv, sent) =>
		{
			CSLoginRes res = PackCodec.Deserialize<CSLoginRes>(recv);
			m_rival.SetSecretKey(res.SecretKey);
			m_rivalId = res.PlayerId;
		});
		Assert.True(Run(() => { m_rival.Update(); return m_rivalId != 0; }), "rival login");
		DataCenter.Instance.player.playerID = game.PlayerId;
	}

	/// <summary>Leaves the game as found: the rival gone, the dialog closed, on the map, the stamina and Elo the battles took given back.</summary>
	public void Dispose()
	{
		m_rival.Disconnect();
		m_rival.UnInitialize();
		DataCenter.Instance.player.playerID = m_game.PlayerId;
		CombatReportController dialog = UnityEngine.Object.FindObjectOfType<CombatReportController>();
		if (dialog != null) dialog.OnClose();
		// A battle or replay left by a failed step: back to the map, as the score's and the replay's buttons go.
		if (GlobalsVariables.strCurLevelName != "CreationMap")
		{
			MapController.Instance.EnterMap(m_game.PlayerId, MapController.EnumCreationType.PlayerCreation, 0);
			Run(() => LevelCreation.Instance != null && MapController.Instance.isDone && GlobalsVariables.strCurLevelName == "CreationMap", 1200);
		}
		m_game.ServerBase().PlayerPower = m_power;
		DataCenter.Instance.player.Power = (int)m_power;
		m_game.ServerBase().PlayerElo = m_elo;
	}

	static bool Run(Func<bool> done, int frames = 600)
	{
		return PlayerLoop.RunUntil(done, frames);
	}

	static bool Shows(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.text == text);
	}

	/// <summary>The rival's attack on the player, as a battle reports it: the landing (10621), then its award (10607).</summary>
	string RivalAttacks()
	{
		string battle = null;
		bool ended = false;
		m_rival.SendMsg(10621u, new CSStartLandReq { DefenderPlayerID = m_game.PlayerId }, (c, q, r, recv, sent) => battle = PackCodec.Deserialize<CSStartLandRes>(recv).BattleId);
		Assert.True(Run(() => { m_rival.Update(); return battle != null; }), "landing");
		m_rival.SendMsg(10607u, new CSBattleAwardReq { BattleId = battle, BRSD = new CSBattleReportSourceData { UnlockLevel = 1, HqPosition = 1, FinalPosition = 1 } }, (c, q, r, recv, sent) => ended = true);
		Assert.True(Run(() => { m_rival.Update(); return ended; }), "award");
		DataCenter.Instance.player.playerID = m_game.PlayerId;
		return battle;
	}

	/// <summary>The battle the player has entered, given up at once: its score, then its OK button back to the map.</summary>
	void GiveUpToTheMap(int awarded)
	{
		Assert.True(Run(() => SoldiersManager.Instance != null && SoldiersManager.Instance.CurrentSquad != null && GameObject.Find("giveUp") != null, 1800), "fight");
		GameObject.Find("giveUp").SendMessage("OnGiveUp");
		Assert.True(Run(() => GameObject.Find("MessageValidationDlg(Clone)") != null), "give-up dialog");
		GameObject.Find("MessageValidationDlg(Clone)").SendMessage("OnConfirmClick");
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_AWARD_REQ) > awarded && Shows("DEFEAT"), 1200), "score");
		UnityEngine.Object.FindObjectOfType<ScoringLevel>().OnScoringLevelOK();
		Assert.True(Run(() => LevelCreation.Instance != null && MapController.Instance.isDone && GlobalsVariables.strCurLevelName == "CreationMap", 1200), "map");
	}

	/// <summary>The report dialog of the map's button on a tab (1 defence, 2 attack), and its row of the battle.</summary>
	static DebriefItem Report(int tab, string battle)
	{
		// As a battle's score does (MSG_ClEAR_COMBAT_DEFENSE): the reports are asked again.
		CombatReportMgr.Instance().ClearCombatDefense();
		LevelCreation.Instance.ShowWarDiary();
		CombatReportType type = null;
		Assert.True(Run(() => (type = UnityEngine.Object.FindObjectsOfType<CombatReportType>().FirstOrDefault(t => t.ButtonIndex == tab)) != null
			&& type.GetComponent<UIEventListener>() != null), "report dialog");
		type.gameObject.SendMessage("OnClick");
		DebriefItem row = null;
		// Its buttons answer once the row has started (its copy of the template's listener still calls the template).
		Assert.True(Run(() => (row = UnityEngine.Object.FindObjectsOfType<DebriefItem>().FirstOrDefault(d => d.RevengeId == battle)) != null
			&& row.ButtonRevenge.GetComponent<UIEventListener>() != null && row.ButtonRevenge.GetComponent<UIEventListener>().onClick.Target == row), "report of " + battle);
		return row;
	}

	/// <summary>
	/// Replay: a battle on the rival (entered as the revenge and the preview enter it) uploads its recording as it ends; the
	/// attack tab's row of it asks for it (19009), downloads it and plays it in replay mode to its end, whose QUIT goes back to
	/// the map. The rival's attack, fought without a recording, shows the tip BattleDownload_1_3.
	/// </summary>
	[Fact]
	public void AReportsReplayButtonPlaysTheRecordedBattleToItsEnd()
	{
		string unrecorded = RivalAttacks();
		int awarded = m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_AWARD_REQ);
		string before = BattleDataCenter.Instance.BattleId;
		LevelCreation.Instance.GotoBattleScene(m_rivalId, null, 1);
		Assert.True(Run(() => BattleDataCenter.Instance.BattleId != before, 1800), "landing");
		string battle = BattleDataCenter.Instance.BattleId;
		GiveUpToTheMap(awarded);

		Report(2, battle).ButtonShowReplay1.SendMessage("OnClick");
		Assert.True(Run(() => BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay && Shows("REPLAY_1"), 3600), "replay to its end");
		Assert.Equal(ResBinData.Instance.GetLevelInfoByID(1).sceneName, Application.loadedLevelName);
		GameObject.Find("MessageValidationDlg(Clone)").SendMessage("OnConfirmClick");
		Assert.True(Run(() => LevelCreation.Instance != null && MapController.Instance.isDone && GlobalsVariables.strCurLevelName == "CreationMap", 1200), "map");

		Report(1, unrecorded).ButtonShowReplay.SendMessage("OnClick");
		Assert.True(Run(() => Shows("BattleDownload_1_3")), "no recording");
	}

	/// <summary>
	/// Revenge: the defence report of the rival's attack offers revenge; its button is granted (10617) and opens the battle on
	/// the rival as a revenge of that report. Given up, the report shows the revenge lost and offers it no more (nor does the
	/// attack report of the revenge), and the server refuses another.
	/// </summary>
	[Fact]
	public void ADefenceReportsRevengeButtonOpensTheBattleOnTheAttackerOnce()
	{
		string battle = RivalAttacks();
		DebriefItem row = Report(1, battle);
		Assert.True(row.ButtonRevenge.activeInHierarchy);
		int awarded = m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_AWARD_REQ), asked = m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_REVENGE_REQ);
		row.ButtonRevenge.SendMessage("OnClick");
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_BATTLE_REVENGE_REQ) > asked && Application.loadedLevelName != "CreationMap", 1200), "revenge");
		Assert.Equal(battle, BattleDataCenter.Instance.RevengeBattleId);
		Assert.Equal(m_rivalId, BattleDataCenter.Instance.OpponentPlayerId);
		GiveUpToTheMap(awarded);
		string revenge = BattleDataCenter.Instance.BattleId;

		row = Report(1, battle);
		Assert.False(row.ButtonRevenge.activeSelf);
		Assert.True(row.RevengeFault.activeSelf);
		Assert.False(Report(2, revenge).ButtonRevenge.activeSelf);
		CSBatteRevengeRes again = null;
		CombatReportMgr.Instance().m_netWork.SendMsg(10617u, new CSBatteRevengeReq { PlayerID = m_rivalId }, (c, q, r, recv, sent) => again = PackCodec.Deserialize<CSBatteRevengeRes>(recv));
		Assert.True(Run(() => again != null), "10617 again");
		Assert.Equal(0, again.Flag);
	}
}
