// Stand-in for the Unity player: opens the first scene, runs the frame loop, and opens each scene the game loads by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		/// <summary>One object of a scene and the scripts it carries.</summary>
		public class Entry
		{
			public string Name;
			public Type[] Scripts;
			public Entry(string name, params Type[] scripts) { Name = name; Scripts = scripts; }
		}

		static Entry E(string name, params Type[] scripts) { return new Entry(name, scripts); }

		/// <summary>
		/// The scenes' entry scripts (scene files are engine assets and are not rebuilt). A name ending
		/// in '_' stands for every scene that starts with it. The first scene is the one the player opens.
		/// </summary>
		public static readonly List<KeyValuePair<string, Entry[]>> Scenes = new List<KeyValuePair<string, Entry[]>>
		{
			S("Splash", E("GameAppInstaller", typeof(GameAppInstaller)), E("SplashScene", typeof(SplashScene)),
				E("DebugPanel", typeof(DebugComponient), typeof(DebugPanelInSpash))),
			S("IntroAnim", E("IntroAnimScene", typeof(IntroAnimScene), typeof(SceneManager)),
				E("LoginWindow", typeof(UIPanel), typeof(LoginWindow)), E("TextureModifier", typeof(TexturesModifier))),
			S("Video", E("VideoManager", typeof(VideoManager))),
			S("Login", E("LoginSceneController", typeof(LoginSceneController)), E("CreateNewProfilButton", typeof(CreateNewProfilButton))),
			S("CreationMap", E("LevelCreation", typeof(LevelCreation))),
			S("LevelAttack", E("LevelAttack", typeof(LevelAttack))),
			S("scene_tuto_micro", E("GuideBattleComLoader", typeof(GuideBattleComLoader))),
			S("GuideGatlin", E("GuideBattleComLoader", typeof(GuideBattleComLoader))),
			S("MainBattleLevel_", E("MatchBattleComLoader", typeof(MatchBattleComLoader))),
			S("Level_Boss", E("MatchBattleComLoader", typeof(MatchBattleComLoader))),
			S("GameCommon", E("StartCommon", typeof(StartCommon), typeof(ClassicGameplay), typeof(MatchBattleGamePlay))),
			S("MapEditorCommon", E("StartCommon", typeof(StartCommon), typeof(ClassicGameplay), typeof(MatchBattleGamePlay))),
			S("GuideGameCommon", E("StartCommon", typeof(StartCommon), typeof(ClassicGameplay), typeof(GuideBattleGamePlay))),
			S("PVPGameCommon", E("StartCommon", typeof(StartCommon), typeof(ClassicGameplay), typeof(PVPGamePlay))),
			S("TriVTriGameCommon", E("StartCommon", typeof(StartCommon), typeof(ClassicGameplay), typeof(TriVTriGamePlay))),
			S("Scoring", E("ScoringLevel", typeof(ScoringLevel))),
		};

		static KeyValuePair<string, Entry[]> S(string scene, params Entry[] entries) { return new KeyValuePair<string, Entry[]>(scene, entries); }

		/// <summary>Usage: Player [frames | &lt;seconds&gt;s] ; GAME_SERVER=host:port names the directory server.</summary>
		public static int Main(string[] args)
		{
			int frames = -1;
			double seconds = -1;
			if (args.Length > 0)
			{
				string a = args[0];
				bool ok = a.EndsWith("s") ? double.TryParse(a.TrimEnd('s'), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)
					: int.TryParse(a, out frames);
				if (!ok)
				{
					Console.Error.WriteLine("usage: Player [frames | <seconds>s]");
					return 2;
				}
			}
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			SplashScene.DirServerAddress = new List<KeyValuePair<string, int>> { ParseAddress(string.IsNullOrEmpty(server) ? "127.0.0.1:11584" : server) };

			PlayerLoop.Paced = true;
			Start();
			DateTime end = seconds >= 0 ? DateTime.UtcNow.AddSeconds(seconds) : DateTime.MaxValue;
			for (int i = 0; (frames < 0 || i < frames) && DateTime.UtcNow < end && !PlayerLoop.QuitRequested; i++)
			{
				PlayerLoop.Step();
			}
			if (!PlayerLoop.QuitRequested) PlayerLoop.Quit();
			return 0;
		}

		public static KeyValuePair<string, int> ParseAddress(string hostPort)
		{
			int i = hostPort.LastIndexOf(':');
			return new KeyValuePair<string, int>(hostPort.Substring(0, i), int.Parse(hostPort.Substring(i + 1)));
		}

		/// <summary>What the player does at launch: learn the scene list, then open the first scene.</summary>
		public static void Start()
		{
			Application.LevelNames = Scenes.Select(s => s.Key).ToList();
			Application.SceneLoader = OpenScene;
			Application.LoadLevel(Scenes[0].Key);
		}

		static Entry[] Find(string scene)
		{
			foreach (var s in Scenes)
			{
				if (s.Key == scene || (s.Key.EndsWith("_") && scene.StartsWith(s.Key))) return s.Value;
			}
			return null;
		}

		/// <summary>
		/// Creates what the scene holds: its entry objects under "&lt;scene&gt;Root" (the first scene's at
		/// the top, where DontDestroyOnLoad keeps them), with their serialized references set, then
		/// activates them so Awake runs in table order.
		/// </summary>
		static void OpenScene(string scene, bool additive)
		{
			Entry[] entries = Find(scene);
			if (entries == null)
			{
				Debug.LogWarning("[Player] scene not in the table: " + scene);
				return;
			}
			GameObject root = null;
			if (scene != Scenes[0].Key)
			{
				root = new GameObject(scene + "Root");
				root.SetActive(false);
				root.AddComponent<SceneRoot>();
			}
			List<GameObject> objects = new List<GameObject>();
			foreach (Entry e in entries)
			{
				GameObject go = new GameObject(e.Name);
				go.SetActive(false);
				if (root != null) go.transform.parent = root.transform;
				foreach (Type t in e.Scripts) go.AddComponent(t);
				objects.Add(go);
			}
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.GetComponents<Component>()) SetReferences(c, objects);
			}
			foreach (GameObject go in objects) go.SetActive(true);
			if (root != null) root.SetActive(true);
		}

		/// <summary>
		/// A scene stores each script's serialized fields: references to the scene's objects (here the
		/// entry object of that type or name, else a blank object in its place), and empty strings and
		/// collections.
		/// </summary>
		static void SetReferences(Component c, List<GameObject> scene)
		{
			if (!(c is MonoBehaviour)) return;
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					if (f.GetValue(c) != null) continue;
					object v = Serialized(f, c.gameObject, scene);
					if (v != null) f.SetValue(c, v);
				}
			}
		}

		static object Serialized(FieldInfo f, GameObject owner, List<GameObject> scene)
		{
			Type t = f.FieldType;
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (t == typeof(GameObject))
			{
				string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
				GameObject found = scene.FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase));
				return found ?? Child(owner, f.Name);
			}
			if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
			{
				foreach (GameObject g in scene)
				{
					Component found = g.GetComponent(t);
					if (found != null) return found;
				}
				return Child(owner, f.Name).AddComponent(t);
			}
			return null;
		}

		static GameObject Child(GameObject owner, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = owner.transform;
			return go;
		}
	}
}
