// Stand-in for the Unity player: opens the first scene, runs the frame loop, and opens each scene the game loads by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		/// <summary>One object of a scene and the scripts it carries.</summary>
		public class Entry
		{
			public string Name;
			public Type[] Scripts;
			/// <summary>Fields the scene sets otherwise (With): a value, the name of the object a reference points at (of a text asset, its path), or null for none.</summary>
			public Dictionary<string, object> Fields = new Dictionary<string, object>();
			public Entry(string name, params Type[] scripts) { Name = name; Scripts = scripts; }
			public Entry With(string field, object value) { Fields[field] = value; return this; }
		}

		static Entry E(string name, params Type[] scripts) { return new Entry(name, scripts); }

		/// <summary>
		/// The scenes' entry scripts (scene files are engine assets and are not rebuilt). A name ending
		/// in '_' stands for every scene that starts with it. The first scene is the one the player opens.
		/// An object whose name starts with '/' sits at the top, outside the scene's root (one that
		/// outlives its scene).
		/// </summary>
		public static readonly List<KeyValuePair<string, Entry[]>> Scenes = new List<KeyValuePair<string, Entry[]>>
		{
			S("Splash", E("GameAppInstaller", typeof(GameAppInstaller)), E("SplashScene", typeof(SplashScene)),
				E("DebugPanel", typeof(DebugComponient), typeof(DebugPanelInSpash))),
			S("IntroAnim", E("IntroAnimScene", typeof(IntroAnimScene), typeof(SceneManager)),
				E("LoginWindow", typeof(UIPanel), typeof(LoginWindow)), E("TextureModifier", typeof(TexturesModifier)),
				E("/SuccesManager", typeof(SuccesManager))),
			S("Video", E("VideoManager", typeof(VideoManager))),
			S("Login", E("LoginSceneController", typeof(LoginSceneController)), LoginInput, E("LoginInput/Label", typeof(UILabel)),
				E("CreateNewProfilButton", typeof(UIButton), typeof(CreateNewProfilButton)).With("Listener", "LoginSceneController")),
			S("CreationMap", E("Code", typeof(LevelCreation), typeof(CreationCameraUpdater)), E("MusicsManager", typeof(MusicsManager)),
				E("PlayerProgression", typeof(PlayerProgression)), E("LabelPseudo", typeof(UILabel)),
				E("MinCameraEnd"), E("MaxCameraEnd")),
			S("MacroCommon", E("ButtonHistory", typeof(UIButton))),
			S("TechTree"),
			S("ShopScene"),
			S("LevelAttack", E("LevelAttack", typeof(LevelAttack))),
			S("scene_tuto_micro", E("GuideBattleComLoader", typeof(GuideBattleComLoader), typeof(ScriptBehavior)).With("ScriptAsset", "TutoMicroStart_1")),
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

		/// <summary>The tables above with each part's (Tables.*.cs): a scene's entries are those of every part that lists it.</summary>
		static List<KeyValuePair<string, Entry[]>> s_AllScenes, s_AllPrefabs;
		static List<KeyValuePair<string, Entry[]>> AllScenes
		{
			get { return s_AllScenes ?? (s_AllScenes = Scenes.Concat(ViewScenes).Concat(MainMapScenes).Concat(BattleScenes).Concat(PvpScenes).Concat(SocialScenes).Concat(ArmyScenes).Concat(ShopsScenes).Concat(BossScenes).Concat(TutoScenes).Concat(ReportsScenes).ToList()); }
		}
		static List<KeyValuePair<string, Entry[]>> AllPrefabs
		{
			get { return s_AllPrefabs ?? (s_AllPrefabs = Prefabs.Concat(ViewPrefabs).Concat(MainMapPrefabs).Concat(BattlePrefabs).Concat(PvpPrefabs).Concat(SocialPrefabs).Concat(ArmyPrefabs).Concat(ShopsPrefabs).Concat(BossPrefabs).Concat(TutoPrefabs).Concat(ReportsPrefabs).ToList()); }
		}

		/// <summary>
		/// The prefabs a scene's script holds in a field of that name, or that the code loads by path
		/// (Resources.Load), with their objects' scripts. An entry named as the prefab itself (the path's last
		/// part) is its root; the others sit under it, "a/b" as child b of a.
		/// </summary>
		public static readonly List<KeyValuePair<string, Entry[]>> Prefabs = new List<KeyValuePair<string, Entry[]>>
		{
			S("LoginPrefab", E("newLabelPseudo", typeof(UILabel)), E("LoginSceneController", typeof(LoginSceneController)),
				E("LabelError", typeof(UILabel)), LoginInput, E("LoginInput/Label", typeof(UILabel)),
				E("CreateNewProfilButton", typeof(UIButton), typeof(CreateNewProfilButton)).With("Listener", "LoginSceneController"), E("ColorSelector", typeof(ColorSelector)),
				E("ColorSelector2", typeof(ColorSelector)).With("ColorIndex", 2)),
		};

		/// <summary>The name input: its change callback (TextEditVirtual) checks the name as it is typed and shows it in newLabelPseudo, which the join button reads.</summary>
		static Entry LoginInput
		{
			get { return E("LoginInput", typeof(SceneValues), typeof(UIInput), typeof(TextEditVirtual)).With("Listener", "LoginSceneController").With("Label", "newLabelPseudo"); }
		}

		/// <summary>
		/// Usage: Player [frames | &lt;seconds&gt;s] [Object.Method | Object.field=text | &lt;seconds&gt;s ...]; each Object.Method
		/// is a click, sent to that object in the frame after it is first active (e.g. DebugPanel.OnStartButtonClick), each
		/// Object.field=text types into a label or input or chooses in a list, each &lt;seconds&gt;s waits, in the order given.
		/// Object is a name, a path "a/b", or "Name#n", the n-th active object of that name. GAME_SERVER=host:port
		/// names the directory server (default 127.0.0.1:11584).
		/// </summary>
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
					Console.Error.WriteLine("usage: Player [frames | <seconds>s] [Object.Method | Object.field=text ...]");
					return 2;
				}
			}
			List<string> clicks = args.Skip(1).ToList();
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			SplashScene.DirServerAddress = new List<KeyValuePair<string, int>> { ParseAddress(string.IsNullOrEmpty(server) ? "127.0.0.1:11584" : server) };

			Install(Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets"));
			PlayerLoop.Paced = true;
			Start();
			DateTime end = seconds >= 0 ? DateTime.UtcNow.AddSeconds(seconds) : DateTime.MaxValue;
			int shown = 0;
			DateTime waitUntil = DateTime.MinValue;
			for (int i = 0; (frames < 0 || i < frames) && DateTime.UtcNow < end && !PlayerLoop.QuitRequested; i++)
			{
				PlayerLoop.Step();
				Show();
				// A drag under way moves the pointer a step each frame before anything else is sent.
				if (s_Drag != null && s_Drag.MoveNext()) continue;
				s_Drag = null;
				// "<N>s" among the clicks waits that long before the next one.
				double wait;
				if (clicks.Count > 0 && clicks[0].EndsWith("s") && double.TryParse(clicks[0].TrimEnd('s'), NumberStyles.Float, CultureInfo.InvariantCulture, out wait))
				{
					waitUntil = DateTime.UtcNow.AddSeconds(wait);
					clicks.RemoveAt(0);
				}
				if (DateTime.UtcNow < waitUntil) continue;
				// One click a frame, once its object has been on screen a frame (its scripts have started) and while the game takes touches.
				shown = clicks.Count > 0 && !UICamera.bDisableTouch && Takes(clicks[0]) ? shown + 1 : 0;
				if (shown > 1 && Click(clicks[0]))
				{
					clicks.RemoveAt(0);
					shown = 0;
				}
			}
			if (!PlayerLoop.QuitRequested) PlayerLoop.Quit();
			return 0;
		}

		static readonly Dictionary<UILabel, string> s_Shown = new Dictionary<UILabel, string>(ReferenceEqualityComparer.Instance);

		/// <summary>What the screen shows, as text: each active label's text when it first shows or changes.</summary>
		static void Show()
		{
			foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
			{
				string was;
				if (string.IsNullOrEmpty(l.text) || (s_Shown.TryGetValue(l, out was) && was == l.text)) continue;
				s_Shown[l] = l.text;
				string path = l.name;
				for (Transform t = l.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
				Console.WriteLine("[Player] shows " + path + ": " + l.text);
			}
		}

		/// <summary>The files shipped with the game (StreamingAssets, and the text assets of Resources beside them), in the data folder as a build has them (a newer build's replace them).</summary>
		public static void Install(string shipped)
		{
			Install(shipped, Application.streamingAssetsPath);
			Install(Path.Combine(Path.GetDirectoryName(shipped), "Resources"), Resources.DataRoot);
		}

		static void Install(string shipped, string target)
		{
			if (!Directory.Exists(shipped)) return;
			foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
			{
				string dst = Path.Combine(target, Path.GetRelativePath(shipped, f));
				Directory.CreateDirectory(Path.GetDirectoryName(dst));
				if (!File.Exists(dst) || !File.ReadAllBytes(dst).AsSpan().SequenceEqual(File.ReadAllBytes(f))) File.Copy(f, dst, true);
			}
		}

		/// <summary>The object a click names: "Name" (or a path "a/b"), or "Name#n" for the n-th active object of that name.</summary>
		static GameObject Target(string click)
		{
			if (click.StartsWith("drag:"))
			{
				string[] ends = click.Substring(5).Split('>');
				return ends.Length == 2 && Target(ends[1].Split('@')[0] + ".") != null ? Target(ends[0] + ".") : null;
			}
			int eq = click.IndexOf('=');
			string target = eq > 0 ? click.Substring(0, eq) : click;
			int i = target.LastIndexOf('.');
			if (i <= 0) return null;
			string name = target.Substring(0, i);
			int hash = name.LastIndexOf('#');
			int n;
			if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n)) return GameObject.Find(name);
			string plain = name.Substring(0, hash);
			return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == plain).Skip(n - 1).FirstOrDefault();
		}

		/// <summary>Whether a click's object takes it now: it is on screen, and its button, if it has one, is not turned off (the game sets UIButton.isEnabled, which turns the component off).</summary>
		static bool Takes(string click)
		{
			GameObject go = Target(click);
			UIButton button = go != null ? go.GetComponent<UIButton>() : null;
			return go != null && (button == null || button.enabled);
		}

		static bool Click(string click)
		{
			int eq = click.IndexOf('=');
			if (eq > 0) return TypeInto(click.Substring(0, eq), click.Substring(eq + 1));
			if (click.StartsWith("drag:"))
			{
				string[] ends = click.Substring(5).Split('>'), to = ends[1].Split('@'), by = to.Length > 1 ? to[1].Split(',') : new[] { "0", "0" };
				s_Drag = Drag(Target(ends[0] + "."), Target(to[0] + "."), new Vector2(float.Parse(by[0], CultureInfo.InvariantCulture), float.Parse(by[1], CultureInfo.InvariantCulture)));
				return true;
			}
			GameObject go = Target(click);
			if (go == null) return false;
			go.SendMessage(click.Substring(click.LastIndexOf('.') + 1));
			return true;
		}

		static IEnumerator s_Drag;

		/// <summary>
		/// A drag "drag:Object>Target" or "drag:Object>Target@dx,dy": the mouse pressed on Object's screen point (Object gets
		/// OnPress), moved to Target's (or that many pixels beside it) over ten frames (Object gets OnDrag), then released
		/// there (OnPress false). A screen point is seen through the camera above the object, else the main camera.
		/// </summary>
		public static IEnumerator Drag(GameObject from, GameObject to, Vector2 by = default(Vector2))
		{
			Func<GameObject, Vector3> screen = go => (go.GetComponentInParent<Camera>() ?? Camera.main).WorldToScreenPoint(go.transform.position);
			Vector3 start = screen(from), at = start;
			Input.SetMouse(at, true);
			yield return null;
			from.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			for (int i = 1; i <= 10; i++)
			{
				Vector3 next = Vector3.Lerp(start, to != null ? screen(to) + (Vector3)by : at, i / 10f);
				Input.SetMouse(next, true);
				yield return null;
				if (from != null) from.SendMessage("OnDrag", (Vector2)(next - at), SendMessageOptions.DontRequireReceiver);
				at = next;
			}
			yield return null;
			Input.SetMouse(at, false);
			yield return null;
			if (from != null) from.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Typing or choosing: "Object.field=text" sets the label, input or popup list that field holds; a label that an input
		/// shows (its label) is typed into through that input.
		/// </summary>
		static bool TypeInto(string target, string text)
		{
			int i = target.LastIndexOf('.');
			GameObject go = Target(target);
			if (go == null) return false;
			object widget = go.GetComponents<MonoBehaviour>().Select(c => c.GetType().GetField(target.Substring(i + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => f != null).Select(f => f.GetValue(go.GetComponent(f.DeclaringType))).FirstOrDefault();
			UILabel label = widget as UILabel;
			UIInput input = widget as UIInput ?? (label != null ? label.GetComponentInParent<UIInput>() : null);
			if (input != null && (widget is UIInput || input.label == label)) TypeText(input, text);
			else if (label != null) label.text = text;
			else if (widget is UIPopupList) ((UIPopupList)widget).value = text;
			else return false;
			return true;
		}

		/// <summary>Typing into an input, as a keyboard does: its text changes, then its change callbacks run (onChange).</summary>
		public static void TypeText(UIInput input, string text)
		{
			input.text = text;
			EventDelegate.Execute(input.onChange);
		}

		public static KeyValuePair<string, int> ParseAddress(string hostPort)
		{
			int i = hostPort.LastIndexOf(':');
			return new KeyValuePair<string, int>(hostPort.Substring(0, i), int.Parse(hostPort.Substring(i + 1)));
		}

		/// <summary>What the player does at launch: learn the scene list, then open the first scene.</summary>
		public static void Start()
		{
			Application.LevelNames = AllScenes.Select(s => s.Key).Distinct().ToList();
			Application.SceneLoader = OpenScene;
			Resources.PrefabLoader = Prefab;
			Application.LoadLevel(Scenes[0].Key);
		}

		static Entry[] Find(string scene)
		{
			List<Entry[]> found = AllScenes.Where(s => s.Key == scene || (s.Key.EndsWith("_") && scene.StartsWith(s.Key))).Select(s => s.Value).ToList();
			return found.Count == 0 ? null : found.SelectMany(e => e).ToArray();
		}

		/// <summary>
		/// Creates what the scene holds: its entry objects under "&lt;scene&gt;Root" (the first scene's at
		/// the top, where DontDestroyOnLoad keeps them), with their serialized references set, then
		/// activates them so Awake runs in table order.
		/// </summary>
		static void OpenScene(string scene, bool additive)
		{
			Entry[] entries = Find(scene);
			Console.WriteLine("[Player] " + (additive ? "adding scene " : "opening scene ") + scene);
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
			Create(entries, root);
			if (root != null) root.SetActive(true);
		}

		/// <summary>
		/// The entries' objects under parent (or at the top), with their serialized references set, then
		/// activated in table order (they wake once parent is active).
		/// </summary>
		public static void Create(Entry[] entries, GameObject parent)
		{
			List<GameObject> objects = new List<GameObject>();
			foreach (Entry e in entries)
			{
				GameObject go = parent != null && e.Name == parent.name ? parent : Place(e.Name, parent);
				foreach (Type t in e.Scripts) go.AddComponent(t);
				objects.Add(go);
			}
			for (int i = 0; i < objects.Count; i++)
			{
				foreach (Component c in objects[i].GetComponents<Component>()) SetReferences(c, i < entries.Length ? entries[i] : null, objects, entries.Length);
			}
			foreach (GameObject go in objects) go.SetActive(true);
		}

		/// <summary>The (inactive) object at path "a/b/c" under parent, or at the top for "/a"; missing parents are made.</summary>
		static GameObject Place(string path, GameObject parent)
		{
			Transform at = path.StartsWith("/") ? null : parent == null ? null : parent.transform;
			string[] parts = path.TrimStart('/').Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				Transform next = at != null ? at.Find(parts[i]) : null;
				if (next == null)
				{
					GameObject mid = new GameObject(parts[i]);
					if (at != null) mid.transform.parent = at;
					next = mid.transform;
				}
				at = next;
			}
			GameObject go = new GameObject(parts[parts.Length - 1]);
			go.SetActive(false);
			if (at != null) go.transform.parent = at;
			return go;
		}

		/// <summary>
		/// A scene stores each script's serialized fields: references to the scene's objects (here the
		/// scene's object of that name or type, else a blank object in its place, whose own fields are
		/// set in turn), and empty strings and collections.
		/// </summary>
		static void SetReferences(Component c, Entry entry, List<GameObject> scene, int entries)
		{
			if (c is MonoBehaviour) SetFields(c, entry, c.gameObject, scene, entries, 0);
		}

		static void SetFields(object o, Entry entry, GameObject owner, List<GameObject> scene, int entries, int depth)
		{
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					object set;
					if (entry != null && entry.Fields.TryGetValue(f.Name, out set))
					{
						f.SetValue(o, Given(f.FieldType, set, scene));
						continue;
					}
					if (f.GetValue(o) != null && !(f.GetValue(o) is IList && ((IList)f.GetValue(o)).Count == 0)) continue;
					object v = Serialized(f, owner, scene, entries, depth);
					if (v != null) f.SetValue(o, v);
				}
			}
		}

		/// <summary>The table's objects, then the parents that their paths made.</summary>
		static IEnumerable<GameObject> WithParents(List<GameObject> scene)
		{
			return scene.Concat(scene.SelectMany(g => g.GetComponentsInParent<Transform>(true).Skip(1).Select(t => t.gameObject))).Distinct();
		}

		/// <summary>A field's value as the table gives it: a reference by its object's name, or the value itself.</summary>
		static object Given(Type t, object value, List<GameObject> scene)
		{
			if (value == null || !typeof(UnityEngine.Object).IsAssignableFrom(t) || !(value is string)) return value == null || t.IsInstanceOfType(value) ? value : t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t);
			// A text asset by its path (Resources.Load), as the object is made.
			if (t == typeof(TextAsset)) return Resources.Load<TextAsset>((string)value);
			GameObject go = scene.FirstOrDefault(g => g.name == (string)value);
			return go == null ? null : t == typeof(GameObject) ? go : (object)go.GetComponent(t);
		}

		static object Serialized(FieldInfo f, GameObject owner, List<GameObject> scene, int entries, int depth)
		{
			Type t = f.FieldType;
			string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
			if (t == typeof(string)) return "";
			Type el = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (el != null)
			{
				// A list of objects: the children of the object named as the list, that have its script.
				GameObject holder = typeof(UnityEngine.Object).IsAssignableFrom(el) ? WithParents(scene).FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase) && g.transform.childCount > 0) : null;
				List<object> items = new List<object>();
				if (holder != null)
				{
					foreach (Transform child in holder.transform) items.Add(el == typeof(GameObject) ? child.gameObject : (object)child.GetComponent(el));
				}
				items.RemoveAll(x => x == null || x.Equals(null));
				IList list = t.IsArray ? (IList)Array.CreateInstance(el, items.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Count; i++)
				{
					if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
				}
				return list;
			}
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(t)
				&& t.GetConstructor(Type.EmptyTypes) != null && depth < 5)
			{
				object o = Activator.CreateInstance(t);
				SetFields(o, null, owner, scene, entries, depth + 1);
				return o;
			}
			// The object of that name, else one whose name ends with it if it has two words or more (m_anchorCenter: "ComAnchorCenter").
			bool words = name.Skip(1).Any(char.IsUpper);
			Func<Func<GameObject, bool>, GameObject> named = ok => WithParents(scene).FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase) && ok(g))
				?? (words ? scene.FirstOrDefault(g => g.name.EndsWith(name, StringComparison.OrdinalIgnoreCase) && char.IsUpper(g.name[g.name.Length - name.Length]) && ok(g)) : null);
			if (t == typeof(GameObject))
			{
				return named(g => true) ?? Prefab(f.Name) ?? Child(owner, f.Name);
			}
			if (t.IsAbstract && typeof(Component).IsAssignableFrom(t))
			{
				// A script of an abstract kind: the object of that name that has one.
				GameObject found = named(g => g.GetComponent(t) != null);
				return found != null ? found.GetComponent(t) : null;
			}
			if (t.IsAbstract || !typeof(UnityEngine.Object).IsAssignableFrom(t)) return null;
			if (typeof(Component).IsAssignableFrom(t))
			{
				// The object of that name, else the first of the table's objects with that script, else a blank of its own.
				GameObject found = named(g => g.GetComponent(t) != null) ?? scene.Take(entries).FirstOrDefault(g => g.GetComponent(t) != null);
				if (found != null) return found.GetComponent(t);
				GameObject blank = Child(owner, f.Name);
				scene.Add(blank);
				return blank.AddComponent(t);
			}
			// An asset (material, texture, shader, clip...): a blank one.
			ConstructorInfo c = t.GetConstructors().OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			if (c == null) return null;
			object asset = c.Invoke(c.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
			((UnityEngine.Object)asset).name = f.Name;
			return asset;
		}

		/// <summary>
		/// A prefab from the table: its objects under a root kept in an inactive holder, so they never run
		/// themselves; Instantiate copies the root with its objects and their references.
		/// </summary>
		static GameObject Prefab(string name)
		{
			Entry[] entries = AllPrefabs.Where(p => p.Key == name).Select(p => p.Value).FirstOrDefault();
			if (entries == null) return null;
			GameObject holder = new GameObject(name + " (prefab)");
			holder.SetActive(false);
			GameObject root = Child(holder, name.Substring(name.LastIndexOf('/') + 1));
			Create(entries, root);
			return root;
		}

		static GameObject Child(GameObject owner, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = owner.transform;
			return go;
		}
	}
}
