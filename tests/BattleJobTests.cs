using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using cs;
using Framework;
using LockStep;
using Network;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the battle group: territory map and difficulty, defence layout, lockstep (offline and relayed).</summary>
[Collection("Game")]
public class BattleJobTests
{
	readonly LoggedInGame m_game;

	public BattleJobTests(LoggedInGame game)
	{
		m_game = game;
		// A scene object of the creation map (it holds the default defence cost).
		if (PlayerProgression.Instance == null) new GameObject("PlayerProgression").AddComponent<PlayerProgression>();
	}

	/// <summary>#5: entering the own map (10515) gives the territories their difficulty and AI as the server keeps them.</summary>
	[Fact]
	public void TheOwnMapShowsEachTerritorysChosenDifficulty()
	{
		TerritoryUIRootMgr roots = GameKernel.Get<TerritoryUIRootMgr>();
		// Difficulty 2 and its AI 2 cost 50 and 20 gold.
		m_game.ServerBase().PlayerMoney = DataCenter.Instance.itemData.Gold = 1000;
		roots.GetDataFormUnLockDifficulty(3, 1, 1);
		// Its reply raises the territory's defence-cost ceiling to difficulty 2's.
		Assert.True(PlayerLoop.RunUntil(() => roots.GetMapCostMax2(3) == 2 * PlayerProgression.Instance.DefaultMapCost, 300));
		int n = m_game.Server.Answered((uint)EnmCmdID.CS_UNLOCK_AREA_AI_REQ);
		roots.GetDataFormUnLockLevel(3, 2, 2, 1);
		Assert.True(PlayerLoop.RunUntil(() => m_game.Server.Answered((uint)EnmCmdID.CS_UNLOCK_AREA_AI_REQ) > n, 300));
		// The selector's validate button (10523).
		GameObject validate = new GameObject("ValidateDifficulty");
		validate.AddComponent<ValidateDifficulty>().SetData(3, 2, 2);
		validate.SendMessage("OnClick");
		Assert.True(PlayerLoop.RunUntil(() => roots.GetCurrentChooseAI(3) == 2, 300));
		Object.Destroy(validate);

		MapController map = MapController.Instance;
		map.EnterMap(m_game.PlayerId, MapController.EnumCreationType.PlayerCreation);
		Assert.True(PlayerLoop.RunUntil(() => map.isDone, 600), "map");
		TerritoriesMgr territories = map.GetManager<TerritoriesMgr>();
		Assert.Equal(2, territories.GetCurTerritoryDifficulty(3));
		Assert.Equal(2, territories.GetCurTerritoryAI(3));
		Assert.Equal(2, roots.GetCurrentChooseDifficulty(3));
		Assert.Equal(1, territories.GetCurTerritoryDifficulty(5));
	}

	/// <summary>#11: a defence layout set through 11201 is kept; the territory refresh after an unlock (10515, 10517) shows it.</summary>
	[Fact]
	public void ASavedDefenceLayoutComesBackWithTheTerritories()
	{
		// The main map's MacroCommon scene holds the defence layouts.
		MacroLevelCommon common = MacroLevelCommon.Instance;
		Assert.NotNull(common);
		LevelDefenseLayout layout = new LevelDefenseLayout { TerritoryId = 2 };
		layout.DefensePoint.Add(new DefensePoint { Point = 3, UnitId = 303 });
		common.SetDefenceInfoReq(new CSSetDefenceInfoReq { DefenceSet = layout });
		LevelDefenseLayout kept = null;
		Assert.True(PlayerLoop.RunUntil(() => common.LevelDefenses.TryGetValue(2, out kept) && kept == layout, 300));
		// A territory refresh still on its way (10515, then 10517) from the map shown before is let through first.
		PlayerLoop.RunFrames(30);

		TerritoriesMgr territories = GameKernel.Get<TerritoriesMgr>();
		territories.curDefenceList = null;
		DataCenter.Instance.SetBaseInfo(new BaseInfoType { PlayerID = m_game.PlayerId, UnlockedTerritoryMaxID = 1 });
		int n = m_game.Server.Answered((uint)EnmCmdID.CS_GET_DEFENCE_INFO_REQ);
		DataCenter.Instance.SetBaseInfo(new BaseInfoType { PlayerID = m_game.PlayerId, UnlockedTerritoryMaxID = 2 });
		Assert.True(PlayerLoop.RunUntil(() => territories.curDefenceList != null, 300));
		Assert.Equal(n + 1, m_game.Server.Answered((uint)EnmCmdID.CS_GET_DEFENCE_INFO_REQ));
		DefensePoint p = territories.curDefenceList.Single(l => l.TerritoryId == 2).DefensePoint.Single();
		Assert.Equal(3, p.Point);
		Assert.Equal(303, p.UnitId);
		Assert.Equal(2, territories.UnlockedCount);
	}

	/// <summary>#15 offline: the in-process frame server stamps frames 0,1,2... at 20 Hz and puts each command sent between two frames into the next.</summary>
	[Fact]
	public void OfflineLockstepPutsACommandIntoTheNextFrame()
	{
		LockStepManager lockStep = GameKernel.Get<LockStepManager>();
		lockStep.Start(true);
		try
		{
			Assert.True(lockStep.IsWorking);
			Assert.True(PlayerLoop.RunUntil(() => lockStep.GetKeyFrame(1) != null, 100));
			int sentAfter = lockStep.GetAllKeyFrams().Keys.Max();
			lockStep.SendCommand(new LSCommandHelper().CreateCmdMoveLastFormation(new Vector3(1.5f, 0f, -2f)));
			Assert.True(PlayerLoop.RunUntil(() => lockStep.GetKeyFrame(sentAfter + 2) != null, 100));

			Dictionary<int, LSFrame> frames = lockStep.GetAllKeyFrams();
			Assert.Equal(Enumerable.Range(0, frames.Count), frames.Keys.OrderBy(k => k));
			Assert.All(frames, kv => Assert.Equal(kv.Key, kv.Value.KeyFrameId));
			LSFrame carrying = frames.Values.Single(f => f.Cmds.Count > 0);
			Assert.Equal(sentAfter + 1, carrying.KeyFrameId);
			LSCommand cmd = LSCommand.Deserialize(carrying.Cmds.Single());
			Assert.Equal(m_game.PlayerId, cmd.PlayerId);
			Assert.Equal(EnmLSCommandType.MOVE_LAST_FORMATION, cmd.CmdType);
			Assert.Equal(150, LSCommandMoveLastFormation.Deserialize(cmd.CmdData).Position.x);
		}
		finally
		{
			lockStep.Stop();
		}
		Assert.False(lockStep.IsWorking);
		Assert.Empty(lockStep.GetAllKeyFrams());
	}

	/// <summary>#15 online: the server turns one player's command (20609) into a frame pushed (20619) to the other; frames count from 0.</summary>
	[Fact]
	public void TheServerRelaysARivalsCommandIntoTheFrames()
	{
		LockStepManager lockStep = GameKernel.Get<LockStepManager>();
		Fight(false, (rival, rivalId) =>
		{
			Assert.True(Run(rival, () => lockStep.GetKeyFrame(2) != null));
			LSCommand cmd = new LSCommandHelper().CreateCmdMoveLastFormation(new Vector3(0f, 0f, 3f));
			cmd.PlayerId = rivalId;
			rival.SendMsg((uint)EnmCmdID.CS_CMD_PVP_REQ, new CSCmdPVPReq { Cmd = LSCommand.SerializeToBytes(cmd), FrameIndex = 3 }, null);
			Assert.True(Run(rival, () => lockStep.GetAllKeyFrams().Values.Any(f => f.Cmds.Count > 0)));

			Dictionary<int, LSFrame> frames = lockStep.GetAllKeyFrams();
			Assert.Equal(Enumerable.Range(0, frames.Count), frames.Keys.OrderBy(k => k));
			LSCommand got = LSCommand.Deserialize(frames.Values.Single(f => f.Cmds.Count > 0).Cmds.Single());
			Assert.Equal(rivalId, got.PlayerId);
			Assert.Equal(300, LSCommandMoveLastFormation.Deserialize(got.CmdData).Position.z);
		});
	}

	/// <summary>#15 online: a client whose first frame is not frame 0 pulls the missing ones (20613) and ends with an unbroken run.</summary>
	[Fact]
	public void ALateClientPullsTheFramesItMissed()
	{
		LockStepManager lockStep = GameKernel.Get<LockStepManager>();
		int pulls = m_game.Server.Answered((uint)EnmCmdID.CS_GET_FRAME_REQ);
		Fight(true, (rival, rivalId) =>
		{
			Assert.True(Run(rival, () => lockStep.GetKeyFrame(0) != null && lockStep.GetAllKeyFrams().Count > 12));
			Dictionary<int, LSFrame> frames = lockStep.GetAllKeyFrams();
			Assert.Equal(Enumerable.Range(0, frames.Count), frames.Keys.OrderBy(k => k));
			Assert.True(m_game.Server.Answered((uint)EnmCmdID.CS_GET_FRAME_REQ) > pulls);
		});
	}

	/// <summary>
	/// #13: the PvE battle's recorder keeps the lockstep frames and the chosen soldiers and uploads them (POST to the
	/// boot's BattleRecordURL); those bytes replay the same frames.
	/// </summary>
	[Fact]
	public void ARecordedBattleUploadsAReplayOfItsFrames()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener http = new HttpListener();
		http.Prefixes.Add("http://127.0.0.1:" + port + "/replay/");
		http.Start();
		System.Threading.Tasks.Task<byte[]> upload = System.Threading.Tasks.Task.Run(() =>
		{
			HttpListenerContext c = http.GetContext();
			MemoryStream ms = new MemoryStream();
			c.Request.InputStream.CopyTo(ms);
			c.Response.Close();
			return ms.ToArray();
		});
		string host = GlobalsVariables.ReplayServerHost;
		GlobalsVariables.ReplayServerHost = "http://127.0.0.1:" + port + "/replay/";
		LockStepManager lockStep = GameKernel.Get<LockStepManager>();
		try
		{
			ReplayManager.Load();
			ReplayManager.Instance.InitInPVENormalMode(new CSPullBattlePreviewInfoRes(), 1101);
			BattleDataCenter.Instance.BattleId = "b1";
			SummonManager.SelectedMercenaries = new List<SoldersInfo> { new SoldersInfo { SolderId = 7, SolderLevel = 2 } };
			lockStep.Start(true);
			Assert.True(PlayerLoop.RunUntil(() => lockStep.GetKeyFrame(1) != null, 100));
			lockStep.SendCommand(new LSCommandHelper().CreateCmdMoveLastFormation(Vector3.one));
			Assert.True(PlayerLoop.RunUntil(() => lockStep.GetAllKeyFrams().Values.Any(f => f.Cmds.Count > 0), 100));
			int last = lockStep.GetAllKeyFrams().Keys.Max();
			ReplayManager.Instance.SaveFinalPVEReplayData();
			lockStep.Stop();
			ReplayManager.Instance.UploadPVEReplayData();
			Assert.True(PlayerLoop.RunUntil(() => upload.IsCompleted, 200), "upload");

			ReplayManager.Load();
			ReplayManager.Instance.InitInPVEReplayMode(upload.Result);
			Assert.Equal(last, ReplayManager.Instance.MaxFrameId);
			Assert.Equal(1101, ReplayManager.Instance.GetPVEReplayData().LevelId);
			Assert.Equal(7, ReplayManager.Instance.GetPVEReplayData().SelectedSoldiers.Single().SolderId);
			LSFrame carrying = Enumerable.Range(0, last + 1).Select(ReplayManager.Instance.GetKeyFrame).Single(f => f.Cmds.Count > 0);
			Assert.Equal(EnmLSCommandType.MOVE_LAST_FORMATION, LSCommand.Deserialize(carrying.Cmds.Single()).CmdType);
		}
		finally
		{
			lockStep.Stop();
			ReplayManager.Unload();
			GlobalsVariables.ReplayServerHost = host;
			http.Close();
		}
	}

	/// <summary>A sub-sequence the tree doesn't hold yet fails its start and is looked up again on the next update, then runs once it is there.</summary>
	[Fact]
	public void ASubSequenceNotFoundIsLookedUpAgain()
	{
		BehaviorTree tree = new BehaviorTree(null, 0.2f);
		StartSubSequence start = new StartSubSequence { SequenceName = "Later", ReturnSequenceValue = true };
		tree.AddChild(start);
		tree.Update(0.2f);
		tree.Update(0.2f);
		Assert.Equal(NodeState.Fail, start.CurrentState);
		tree.AddRootSequence(new RootSequence { Name = "Later" });
		tree.Update(0.2f);
		Assert.Equal(NodeState.Success, start.CurrentState);
		Assert.True(tree.Done);
	}

	/// <summary>A van squad's volley plays the shot sound of the van's level (Fight_Veh_Van02_Shoot_Rnd for level 2).</summary>
	[Fact]
	public void AVanVolleyPlaysTheShotSoundOfItsLevel()
	{
		AudioController audio = AudioController.Instance;
		AudioCategory[] categories = audio.AudioCategories;
		audio.AudioCategories = categories.Concat(new[] { new AudioCategory { Name = "vans", AudioItems = new[] { new AudioItem { Name = "Fight_Veh_Van02_Shoot_Rnd" } } } }).ToArray();
		// The van's prefab side, kept asleep (its Awake builds the model from a prefab that isn't here).
		GameObject go = new GameObject("Van");
		go.SetActive(false);
		try
		{
			Van van = new Van { m_monoBehaviour = go.AddComponent<VanMonoBehavior>() };
			van.m_monoBehaviour.Level = 2;
			Squad squad = new Squad(2, UnitTeamType.Computer, 1, true);
			squad.Add(van);
			ShootRafale volley = new ShootRafale();
			squad.AddBehaviorNode(volley);
			// No shooter linked to its output.
			squad.AITree.ClearOutObject(volley.Guid);
			squad.AITree.Update(0.2f);
			Assert.True(AudioController.Stop("Fight_Veh_Van02_Shoot_Rnd"));
		}
		finally
		{
			audio.AudioCategories = categories;
			Object.Destroy(go);
		}
	}

	static int s_rivals;

	/// <summary>
	/// A rival logs in on a second business channel; both match (20601) and get ready (20605), which starts the
	/// room's frames; this game's lockstep (UDP, as the game is set) starts before that, or 0.5 s after when late.
	/// </summary>
	void Fight(bool late, System.Action<BussicnessServer, int> fight)
	{
		LockStepManager lockStep = GameKernel.Get<LockStepManager>();
		BussicnessServer me = GameKernel.Get<BussicnessServer>();
		BussicnessServer rival = new BussicnessServer();
		rival.Initialize();
		rival.Enable(true);
		rival.SetIPList(new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>(GameServer.Server.Host, m_game.Server.Port) });
		int rivalId = 0;
		try
		{
			rival.SendMsg(10101u, new CSLoginReq { PlayerAccount = "rival_" + (++s_rivals) }, (c, q, r, recv, sent) =>
			{
				CSLoginRes res = PackCodec.Deserialize<CSLoginRes>(recv);
				rival.SetSecretKey(res.SecretKey);
				rivalId = res.PlayerId;
			});
			Assert.True(Run(rival, () => rivalId != 0), "rival login");
			int matched = m_game.Server.Answered((uint)EnmCmdID.CS_MATCH_PVP_REQ);
			me.SendMsg((uint)EnmCmdID.CS_MATCH_PVP_REQ, new CSMatchPVPReq(), null);
			rival.SendMsg((uint)EnmCmdID.CS_MATCH_PVP_REQ, new CSMatchPVPReq(), null);
			Assert.True(Run(rival, () => m_game.Server.Answered((uint)EnmCmdID.CS_MATCH_PVP_REQ) == matched + 2));
			if (!late) lockStep.Start(false);
			me.SendMsg((uint)EnmCmdID.CS_READY_PVP_REQ, new CSReadyPVPReq(), null);
			rival.SendMsg((uint)EnmCmdID.CS_READY_PVP_REQ, new CSReadyPVPReq(), null);
			if (late)
			{
				System.DateTime until = System.DateTime.UtcNow.AddSeconds(0.5);
				Assert.True(Run(rival, () => System.DateTime.UtcNow > until));
				lockStep.Start(false);
			}
			fight(rival, rivalId);
		}
		finally
		{
			lockStep.Stop();
			me.SendMsg((uint)EnmCmdID.CS_PVP_END_REQ, new CSPVPEndReq(), null);
			rival.SendMsg((uint)EnmCmdID.CS_PVP_END_REQ, new CSPVPEndReq(), null);
			Run(rival, () => false, 10);
			rival.Disconnect();
			rival.UnInitialize();
			// The rival's settled record (base info) lands in this process's one DataCenter: ours goes back.
			DataCenter.Instance.player.playerID = m_game.PlayerId;
		}
	}

	/// <summary>Frames of the game, the rival's channel pumped with each.</summary>
	bool Run(BussicnessServer rival, System.Func<bool> done, int frames = 200)
	{
		return PlayerLoop.RunUntil(() => { rival.Update(); return done(); }, frames);
	}
}
