using System;
using System.Collections;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// The kernel alone, started as the game does on the shipped data (TestProcessData), with no server and no
/// login, for the "Kernel" collection. Dispose takes it all down again, so the next class starts clean.
/// </summary>
public class KernelOnly : IDisposable
{
	public KernelOnly()
	{
		if (GameKernel.Instance != null) GameKernel.Destroy();
		PlayerLoop.Reset();
		// A fresh install: no prefs of an earlier game.
		PlayerPrefs.DeleteAll();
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
		// A hot update raised the resource version: the next start finds none and drops the downloaded files.
		PlayerPrefs.DeleteAll();
		// GameFlow turns the log off.
		UnityEngine.Logger.EnableOutput(true);
	}
}

[CollectionDefinition("Kernel")]
public class KernelCollection : ICollectionFixture<KernelOnly>
{
}
