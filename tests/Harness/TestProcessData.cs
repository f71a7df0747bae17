using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// One data folder for the test process, holding the shipped data, set before any test runs. The game fixes
/// its resource folders (Predefine.INNER_RES_URL, ResManager.DOWNLOAD_RES_URL) from Application.DataRoot when
/// it first touches them, whichever test does, while the server stand-in reads streamingAssetsPath: so no
/// test switches DataRoot, and none uses ./UnityData of the build folder (kept from run to run).
/// </summary>
static class TestProcessData
{
	static string ShippedData([CallerFilePath] string here = "")
	{
		return Path.Combine(Path.GetDirectoryName(here), "..", "..", "002_cs", "Data", "StreamingAssets");
	}

	[ModuleInitializer]
	internal static void Init()
	{
		Application.DataRoot = Path.Combine(Path.GetTempPath(), "tests_" + Guid.NewGuid().ToString("N"));
		Player.Program.Install(ShippedData());
	}
}
