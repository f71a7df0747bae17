using System.Collections.Generic;
using Framework;
using UnityEngine;
using Xunit;

[Collection("Kernel")]
public class FeatureTests
{
	static void LoadTables() { KernelOnly.Run(ResBinData.Instance.LoadAllFiles()); }

	// A downloaded replay (zlib-compressed PVEBattleRaplayData) opens its level's battle scene in
	// replay mode, with its key frames and soldiers.
	[Fact]
	public void DownloadedReplayOpensItsBattleInReplayMode()
	{
		LoadTables();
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
		LoadTables();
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
