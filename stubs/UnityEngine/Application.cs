// Stand-in for the Unity engine (UnityEngine): Application, Debug, PlayerPrefs, SystemInfo, Screen, Handheld, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		// Root of the player's folders (persistent/, data/ with data/StreamingAssets and data/Resources, cache/);
		// default: ./UnityData under the current directory, or $UNITY_DATA_ROOT.
		public static string DataRoot = Environment.GetEnvironmentVariable("UNITY_DATA_ROOT") ?? Path.Combine(Directory.GetCurrentDirectory(), "UnityData");
		// Called by level loads with (scene name, additive) to create what the scene holds.
		public static Action<string, bool> SceneLoader;
		// Scene names in build order, for loads by index.
		public static List<string> LevelNames = new List<string>();
		internal static string s_LoadedLevelName = "";
		static LogCallback s_Registered;

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		public static void RegisterLogCallback(LogCallback handler) { s_Registered = handler; }
		internal static void CallLog(string condition, string stackTrace, LogType type)
		{
			LogCallback a = s_Registered, b = logMessageReceived, c = logMessageReceivedThreaded;
			if (a != null) a(condition, stackTrace, type);
			if (b != null) b(condition, stackTrace, type);
			if (c != null) c(condition, stackTrace, type);
		}

		static string Dir(string sub) { string p = Path.Combine(DataRoot, sub); Directory.CreateDirectory(p); return p.Replace('\\', '/'); }
		public static string persistentDataPath { get { return Dir("persistent"); } }
		public static string dataPath { get { return Dir("data"); } }
		public static string streamingAssetsPath { get { return Dir("data/StreamingAssets"); } }
		public static string temporaryCachePath { get { return Dir("cache"); } }

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// isEditor is always false and isPlaying always true here; in Unity they depend on whether
		/// the code runs in the Editor and whether play mode is on.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static string version = "1.0";
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		static int IndexOf(string name) { return LevelNames.IndexOf(name); }
		static string NameOf(int index) { return index >= 0 && index < LevelNames.Count ? LevelNames[index] : index.ToString(); }
		public static void LoadLevel(string name) { PlayerLoop.LoadLevel(name, IndexOf(name), false, null); }
		public static void LoadLevel(int index) { PlayerLoop.LoadLevel(NameOf(index), index, false, null); }
		public static void LoadLevelAdditive(string name) { PlayerLoop.LoadLevel(name, IndexOf(name), true, null); }
		public static void LoadLevelAdditive(int index) { PlayerLoop.LoadLevel(NameOf(index), index, true, null); }
		public static AsyncOperation LoadLevelAsync(string name) { return LoadAsync(name, IndexOf(name), false); }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadAsync(NameOf(index), index, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return LoadAsync(name, IndexOf(name), true); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return LoadAsync(NameOf(index), index, true); }
		static AsyncOperation LoadAsync(string name, int index, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			PlayerLoop.LoadLevel(name, index, additive, op);
			op.Begin();
			return op;
		}

		public static void Quit() { PlayerLoop.QuitRequested = true; }
		/// <summary>
		/// Does nothing here; Unity opens the URL with the system's default handler.
		/// </summary>
		public static void OpenURL(string url) { }
		/// <summary>
		/// Writes no file here, in either overload; Unity saves a PNG of the screen under the given
		/// name.
		/// </summary>
		public static void CaptureScreenshot(string filename) { }
		public static void CaptureScreenshot(string filename, int superSize) { }
	}

	public static class Debug
	{
		static readonly object s_Lock = new object();

		static void Write(LogType type, object message, string stack)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (s_Lock)
			{
				if (type == LogType.Log) Console.WriteLine(text);
				else Console.Error.WriteLine(type + ": " + text + (string.IsNullOrEmpty(stack) ? "" : Environment.NewLine + stack));
				Application.CallLog(text, stack ?? "", type);
			}
		}
		public static void Log(object message) { Write(LogType.Log, message, null); }
		/// <summary>
		/// The context object is ignored in every overload that takes one; in the Unity Editor it
		/// is highlighted when the message is selected.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message, null); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }
		/// <summary>
		/// The DrawLine and DrawRay overloads draw nothing here; Unity draws the lines in the Scene
		/// view of the Editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
		public static void Break() { }
	}

	// Kept as key=value lines (values escaped) in persistentDataPath/PlayerPrefs.txt.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static readonly object s_Lock = new object();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) s_Values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
						}
					}
				}
				return s_Values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}
		/// <summary>
		/// Every Set, DeleteKey and DeleteAll rewrites the whole file at once; Unity keeps changes
		/// in memory until Save is called or the player quits.
		/// </summary>
		static void Put(string key, string value) { lock (s_Lock) { Values[key] = value; Save(); } }
		static string Get(string key) { lock (s_Lock) { string v; return Values.TryGetValue(key, out v) ? v : null; } }

		public static void SetInt(string key, int value) { Put(key, "i" + value); }
		public static void SetFloat(string key, float value) { Put(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Put(key, "s" + value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key); int r; return v != null && v[0] == 'i' && int.TryParse(v.Substring(1), out r) ? r : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key); float r; return v != null && v[0] == 'f' && float.TryParse(v.Substring(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v = Get(key); return v != null && v[0] == 's' ? v.Substring(1) : defaultValue; }
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void DeleteKey(string key) { lock (s_Lock) { if (Values.Remove(key)) Save(); } }
		public static void DeleteAll() { lock (s_Lock) { Values.Clear(); Save(); } }
		public static void Save()
		{
			lock (s_Lock)
			{
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "=" + Escape(kv.Value));
				File.WriteAllLines(FilePath, lines);
			}
		}
		// Forgets the cached values (after DataRoot changes).
		public static void Reload() { lock (s_Lock) s_Values = null; }
	}

	public static class SystemInfo
	{
		static string s_DeviceId;
		// Made once and kept in PlayerPrefs; put back if the prefs were cleared.
		public static string deviceUniqueIdentifier
		{
			get
			{
				const string key = "__deviceUniqueIdentifier";
				// A random value kept in PlayerPrefs; Unity takes the identifier from the device.
				if (s_DeviceId == null) s_DeviceId = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : Guid.NewGuid().ToString("N");
				if (!PlayerPrefs.HasKey(key)) PlayerPrefs.SetString(key, s_DeviceId);
				return s_DeviceId;
			}
		}
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		/// <summary>
		/// Always "PC" here; Unity reports the device's model.
		/// </summary>
		public static string deviceModel { get { return "PC"; } }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = -2;
		/// <summary>
		/// Only the size is stored; the full-screen flag and refresh rate are ignored, while Unity
		/// switches the display mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { SetResolution(w, h, full); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Plays nothing and always returns true; Unity plays the video full screen on handheld
		/// devices.
		/// </summary>
		public static bool PlayFullScreenMovie(string path) { return true; }
		public static bool PlayFullScreenMovie(string path, Color bgColor) { return true; }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return true; }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
	}

	// No Java VM here: calls do nothing and return defaults.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
