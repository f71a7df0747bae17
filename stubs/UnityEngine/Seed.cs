// Stand-in for the Unity engine (UnityEngine): seed, replaced by the full stand-in.
namespace UnityEngine
{
	public class Object { public string name; }
	public class ScriptableObject : Object { }
	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.Error.WriteLine(message); }
	}
}
