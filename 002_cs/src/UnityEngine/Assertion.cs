/*
 * Debug-only assertions that log failures and can pause the editor. The Conditional attributes
 * drop every call unless UNITY_EDITOR, DEVELOPMENT_BUILD or DEBUG_LEVEL_LOG is defined.
 */
namespace UnityEngine
{
	using System.Diagnostics;

	public static class Assertion
	{
		[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), Conditional("DEBUG_LEVEL_LOG")]
		public static void Assert(bool condition)
		{
			// With no message, a failure pauses, but the two-argument form only logs.
			Assert(condition, string.Empty, true);
		}

		[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), Conditional("DEBUG_LEVEL_LOG")]
		public static void Assert(bool condition, string assertString)
		{
			Assert(condition, assertString, false);
		}

		[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), Conditional("DEBUG_LEVEL_LOG")]
		public static void Assert(bool condition, string assertString, bool pauseOnFail)
		{
			if (condition)
				return;
			Logger.LogError(string.Format("Assertion failed!\n{0}", assertString));
			if (pauseOnFail)
				Debug.Break();
		}
	}
}
