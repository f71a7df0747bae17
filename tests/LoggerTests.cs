/*
 * Checks UnityEngine.Logger's category switch. A message in a deactivated category never reaches
 * Application.logMessageReceived, while one in an active category arrives as text ending in "]
 * category*message". OnCategoryDetected is raised for both categories. The finally block detaches
 * both handlers and reactivates the muted category, so later tests see the logger as it was.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LoggerTests
{
	[Fact]
	public void SwitchedOffCategoryIsDroppedOthersReachDebugLogAndListenersHearBoth()
	{
		// The library's own behaviour, whatever a game run before switched off.
		UnityEngine.Logger.EnableOutput(true);
		List<string> logged = new List<string>();
		List<string> heard = new List<string>();
		Application.LogCallback onLog = (condition, stackTrace, type) => { lock (logged) logged.Add(condition); };
		Action<string> onCategory = category => { lock (heard) heard.Add(category); };
		Application.logMessageReceived += onLog;
		UnityEngine.Logger.OnCategoryDetected += onCategory;
		try
		{
			UnityEngine.Logger.ActivateCategory("LoggerTestsMuted", false);
			UnityEngine.Logger.Log("muted message", LogLevel.Normal, "LoggerTestsMuted");
			UnityEngine.Logger.Log("loud message", LogLevel.Normal, "LoggerTestsLoud");
		}
		finally
		{
			Application.logMessageReceived -= onLog;
			UnityEngine.Logger.OnCategoryDetected -= onCategory;
			UnityEngine.Logger.ActivateCategory("LoggerTestsMuted", true);
		}
		Assert.DoesNotContain(logged, m => m.Contains("muted message"));
		Assert.Contains(logged, m => m.EndsWith("] LoggerTestsLoud*loud message"));
		Assert.Contains("LoggerTestsMuted", heard);
		Assert.Contains("LoggerTestsLoud", heard);
	}
}
