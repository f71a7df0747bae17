// Stand-in for the Bugly crash-report SDK (BuglyAgent): nothing is reported; the log callback is handed to the engine.
using UnityEngine;

public static class BuglyAgent
{
	public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

	public static void InitWithAppId(string appId) { }
	public static void ConfigDebugMode(bool enable) { }
	public static void EnableExceptionHandler() { }
	public static void ConfigDefault(string channel, string version, string user, long delay) { }
	public static void SetUserId(string userId) { }

	/// <summary>The handler gets the engine's log messages, as Bugly relays them.</summary>
	public static void RegisterLogCallback(LogCallbackDelegate handler)
	{
		Application.RegisterLogCallback(handler == null ? null : new Application.LogCallback(handler));
	}
}
