using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// The kernel alone, started as the game does on a copy of the shipped data folder (no server, no login),
/// for the "Kernel" collection. Dispose takes it all down again, so the next class starts clean.
/// </summary>
public class KernelOnly : IDisposable
{
	readonly string m_dataRoot = Application.DataRoot;

	static string ShippedData([CallerFilePath] string here = "")
	{
		return Path.Combine(Path.GetDirectoryName(here), "..", "..", "002_cs", "Data", "StreamingAssets");
	}

	public KernelOnly()
	{
		if (GameKernel.Instance != null) GameKernel.Destroy();
		PlayerLoop.Reset();
		Application.DataRoot = Path.Combine(Path.GetTempPath(), "kernel_" + Guid.NewGuid().ToString("N"));
		string src = ShippedData();
		foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
		{
			string dst = Predefine.INNER_RES_URL + Path.GetRelativePath(src, f);
			Directory.CreateDirectory(Path.GetDirectoryName(dst));
			if (!File.Exists(dst)) File.Copy(f, dst);
		}
		GameKernel.Create();
		// GetFile waits for the local version files to be read.
		Run(GameKernel.Get<ResManager>().GetFile("none", new ResManager.DataPackage()));
	}

	static IEnumerator Then(IEnumerator routine, Action done)
	{
		yield return GameKernel.StartMonoCoroutine(routine);
		done();
	}

	/// <summary>Runs a routine on the kernel to its end.</summary>
	public static void Run(IEnumerator routine)
	{
		bool done = false;
		GameKernel.StartMonoCoroutine(Then(routine, () => done = true));
		Assert.True(PlayerLoop.RunUntil(() => done, 600));
	}

	public void Dispose()
	{
		GameKernel.Destroy();
		PlayerLoop.Reset();
		// The prefs (a hot update raises the resource version) go with the data folder they were kept in.
		PlayerPrefs.DeleteAll();
		Application.DataRoot = m_dataRoot;
		// GameFlow turns the log off.
		UnityEngine.Logger.EnableOutput(true);
	}
}

[CollectionDefinition("Kernel")]
public class KernelCollection : ICollectionFixture<KernelOnly>
{
}
