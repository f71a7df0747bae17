using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Framework;
using SimpleJSON;
using UnityEngine;
using Xunit;

[Collection("Kernel")]
public class ConfigTableTests
{
	static void Run(IEnumerator routine) { KernelOnly.Run(routine); }

	// Start-up reads all 58 shipped tables; the rows the main map looks up are there.
	[Fact]
	public void ShippedTablesLoadAtStart()
	{
		Run(ResBinData.Instance.LoadAllFiles());
		Assert.False(PlayerLoop.QuitRequested);
		ResBinData data = ResBinData.Instance;
		for (int area = 2; area <= 7; area++)
			Assert.Equal(1, data.GetAreaListById(area)[0].areaLv);
		Assert.Equal(11, data.GetBuildingById(14).type);
		Assert.NotNull(data.GetBuildConfig(1, 1));
		// The HQ reaches the level the second troop type's unlock asks for, and that level prices what is short in diamonds.
		int hq = data.GetBattleUnitShopsByType(714)[0].centerLevel;
		Assert.NotNull(data.GetBuildConfig(1, hq));
		Assert.NotNull(data.GetResourcePriceInfoByID((uint)hq));
		Assert.Equal(100, data.GetPlayerLevelInfoByLv(2).xp);
		Assert.Equal(4500, data.GetMaxXp());
		Assert.True(int.Parse(data.GetDictionary("recoveryInterval")) > 0);
		Assert.Equal(500, data.GetAllianceConfigArray().items[0].creat_money);
	}

	// The server announces a newer resource version with one changed table: the client downloads it
	// and ResBinData reloads it through protobuf-net.
	[Fact]
	public void HotUpdatedTableIsReadAndLookedUpByKey()
	{
		dataconfig.AreaAiConfigArray table = new dataconfig.AreaAiConfigArray();
		table.items.Add(new dataconfig.AreaAiConfig { areaId = 3, areaLv = 2, aiId = 1, levelId = 3021 });
		table.items.Add(new dataconfig.AreaAiConfig { areaId = 3, areaLv = 2, aiId = 2, levelId = 3022 });
		string src = Path.Combine(Application.temporaryCachePath, "dataconfig_AreaAiConfig.bytes");
		using (FileStream fs = File.Create(src))
			ProtoBuf.Serializer.Serialize(fs, table);

		JSONNode files = JSON.Parse("[{\"filename\":\"dataconfig_AreaAiConfig.bytes\",\"md5\":\"1\",\"download_url\":\"" + new Uri(src).AbsoluteUri + "\"}]");
		bool? ok = null;
		List<string> updated = null;
		GameKernel.Get<ResManager>().StartUpdateRes(GamePref.ResVersion + 1, files, (s, list) => { ok = s; updated = list; });
		Assert.True(PlayerLoop.RunUntil(() => ok != null, 600));
		Assert.True(ok.Value);
		Run(ResBinData.Instance.LoadFiles(updated));

		ResBinData data = ResBinData.Instance;
		Assert.Equal(3022, data.GetAreaAIConfig(3, 2, 2).levelId);
		Assert.Equal(2, data.GetAreaAIConfigList(3, 2).Count);
		Assert.Null(data.GetAreaAIConfig(3, 2, 9));
	}
}
