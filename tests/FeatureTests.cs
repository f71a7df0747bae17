using System.Collections.Generic;
using Framework;
using UnityEngine;
using Xunit;

[Collection("Kernel")]
public class FeatureTests
{
	static void LoadTables() { KernelOnly.Run(ResBinData.Instance.LoadAllFiles()); }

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
