using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Framework;
using UnityEngine;
using Xunit;

[CollectionDefinition("Features", DisableParallelization = true)]
public class FeaturesCollection { }

// Shares the kernel and the player loop with the other tests: runs alone, after them.
[Collection("Features")]
public class FeatureTests
{
	static IEnumerator Then(IEnumerator routine, Action done)
	{
		yield return GameKernel.StartMonoCoroutine(routine);
		done();
	}

	static void Run(IEnumerator routine)
	{
		bool done = false;
		GameKernel.StartMonoCoroutine(Then(routine, () => done = true));
		Assert.True(PlayerLoop.RunUntil(() => done, 600));
	}

	static string ShippedData([CallerFilePath] string here = "")
	{
		return Path.Combine(Path.GetDirectoryName(here), "..", "002_cs", "Data", "StreamingAssets");
	}

	// Starts the kernel as the game does, on a copy of the shipped data folder, with its tables.
	static void StartKernel()
	{
		if (GameKernel.Instance == null)
		{
			Application.DataRoot = Path.Combine(Path.GetTempPath(), "h7feat_" + Guid.NewGuid().ToString("N"));
			string src = ShippedData();
			foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
			{
				string dst = Predefine.INNER_RES_URL + Path.GetRelativePath(src, f);
				Directory.CreateDirectory(Path.GetDirectoryName(dst));
				if (!File.Exists(dst)) File.Copy(f, dst);
			}
			GameKernel.Create();
			Run(GameKernel.Get<ResManager>().GetFile("none", new ResManager.DataPackage()));
		}
		Run(ResBinData.Instance.LoadAllFiles());
	}

	// A downloaded replay (zlib-compressed PVEBattleRaplayData) opens its level's battle scene in
	// replay mode, with its key frames and soldiers.
	[Fact]
	public void DownloadedReplayOpensItsBattleInReplayMode()
	{
		StartKernel();
		cs.PVEBattleRaplayData replay = new cs.PVEBattleRaplayData();
		replay.LevelId = 1;
		replay.BattleConfig = new cs.CSPullBattlePreviewInfoRes();
		cs.LSFrame frame = new cs.LSFrame();
		frame.KeyFrameId = 7;
		replay.KeyFrameData.Add(frame);
		cs.SoldersInfo soldier = new cs.SoldersInfo();
		soldier.SolderId = 712;
		replay.SelectedSoldiers.Add(soldier);
		byte[] data = Ionic.Zlib.ZlibStream.CompressBuffer(Network.PackCodec.Serialize(replay));

		SceneSwitch.GotoPVEReplay(data);

		string scene = ResBinData.Instance.GetLevelInfoByID(1).sceneName;
		Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == scene, 600));
		Assert.Equal(CoreplayWorkMode.Replay, BattleDataCenter.Instance.WorkMode);
		Assert.Equal(1, BattleDataCenter.Instance.BattleLevel);
		Assert.Equal(1, MatchBattleComLoader.LevelId);
		Assert.NotNull(ReplayManager.Instance.GetKeyFrame(7));
		Assert.Equal(712, SummonManager.SelectedMercenaries[0].SolderId);
	}

	// An area unlock can be bought only when the player holds the cost; the cost entry is handed
	// back for the price label either way.
	[Fact]
	public void AreaUnlockNeedsItsCost()
	{
		StartKernel();
		TerritoryUIRootMgr territories = GameKernel.Get<TerritoryUIRootMgr>();
		List<string> conditions = new List<string> { "1_2_500" };
		string tips, resource;
		DataCenter.Instance.itemData.Gold = 499;
		Assert.False(territories.CheckConditions(conditions, out tips, out resource));
		Assert.Equal("1_2_500", resource);
		DataCenter.Instance.itemData.Gold = 500;
		Assert.True(territories.CheckConditions(conditions, out tips, out resource));
	}
}
