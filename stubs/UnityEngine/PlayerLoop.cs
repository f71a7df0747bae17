// Stand-in for the Unity engine (UnityEngine): the player loop (messages, coroutines, Invoke, the physics step, deferred Destroy, level loads) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	// Runs the engine one frame at a time: PlayerLoop.Step(), RunFrames(n), RunUntil(done, maxFrames), Run().
	public static class PlayerLoop
	{
		// Unscaled seconds a frame advances the clock; Paced makes Step wait for real time to catch up.
		public static float FrameTime = 1f / 30f;
		public static bool Paced;
		public static bool QuitRequested;

		internal static int s_Frame;
		internal static float s_Time, s_Unscaled, s_Delta, s_UnscaledDelta, s_FixedTime, s_LevelLoadTime;
		internal static float s_TimeScale = 1f, s_FixedDelta = 0.02f;
		internal static bool s_InFixed, s_InStep;
		internal static readonly Stopwatch s_Clock = Stopwatch.StartNew();

		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> s_EndOfFrameActions = new List<Action>();
		static readonly List<AsyncOperation> s_Ops = new List<AsyncOperation>();
		static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();

		class InvokeEntry
		{
			internal MonoBehaviour Owner;
			internal string Method;
			internal float Time;
			internal float Rate;
		}

		public static void RunFrames(int frames) { for (int i = 0; i < frames && !QuitRequested; i++) Step(); }
		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !QuitRequested; i++)
			{
				if (done()) return true;
				Step();
			}
			return done();
		}
		// Runs frames until Application.Quit, then sends OnApplicationQuit.
		public static void Run()
		{
			while (!QuitRequested) Step();
			Quit();
		}

		public static void Step()
		{
			s_InStep = true;
			try
			{
				s_Frame++;
				// Each frame advances the clock by the fixed FrameTime, however much real time has
				// passed. Unity instead measures deltaTime and unscaledDeltaTime from the real
				// interval between frames. Here Time.deltaTime is FrameTime times timeScale, so it
				// is 1/30 at scale 1 and 0 at scale 0.
				s_UnscaledDelta = FrameTime;
				s_Unscaled += FrameTime;
				s_Delta = FrameTime * s_TimeScale;
				s_Time += s_Delta;

				StartPending();
				s_InFixed = true;
				// Fixed steps catch up to the scaled clock with no limit on how many run in one
				// frame, unlike Unity, which caps the catch-up with Time.maximumDeltaTime. With
				// the defaults, frame 1 reaches 0.0333 and runs one 0.02 step, and frame 2 reaches
				// 0.0667 and runs two, at 0.04 and 0.06.
				while (s_FixedDelta > 0f && s_FixedTime + s_FixedDelta <= s_Time)
				{
					s_FixedTime += s_FixedDelta;
					ForEachRunning("FixedUpdate");
					PhysicsStep.Step();
					ResumeCoroutines(WaitKind.Fixed);
				}
				s_InFixed = false;
				StartPending();
				ForEachRunning("Update");
				RunInvokes();
				ResumeCoroutines(WaitKind.Frame);
				ForEachRunning("LateUpdate");
				Action[] actions;
				lock (s_EndOfFrameActions)
				{
					actions = s_EndOfFrameActions.ToArray();
					s_EndOfFrameActions.Clear();
				}
				foreach (Action a in actions) Guard(a);
				AsyncOperation[] ops;
				lock (s_Ops)
				{
					ops = s_Ops.FindAll(o => o.allowSceneActivation).ToArray();
					s_Ops.RemoveAll(o => o.allowSceneActivation);
				}
				foreach (AsyncOperation o in ops) Guard(o.m_Start);
				ResumeCoroutines(WaitKind.EndOfFrame);
				RunDestroyQueue();
			}
			finally
			{
				s_InStep = false;
				s_InFixed = false;
			}
			if (Paced)
			{
				double wait = s_Unscaled - s_Clock.Elapsed.TotalSeconds;
				if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
			}
		}

		// Work to run at the end of the current frame (or at once outside the loop).
		public static void AtEndOfFrame(Action a)
		{
			if (!s_InStep) { Guard(a); return; }
			lock (s_EndOfFrameActions) s_EndOfFrameActions.Add(a);
		}

		public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }
		static bool s_QuitSent;
		// Ends the run: OnApplicationQuit once to every behaviour.
		public static void Quit()
		{
			QuitRequested = true;
			if (s_QuitSent) return;
			s_QuitSent = true;
			SendToAll("OnApplicationQuit", null);
		}

		// Destroys every object and clears the clock (for a fresh start in tests).
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				if (go.transform.parent == null) go.DestroyNow();
			}
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DestroyQueue.Clear();
			s_Behaviours.Clear();
			lock (s_Ops) s_Ops.Clear();
			s_Frame = 0;
			s_Time = s_Unscaled = s_FixedTime = s_LevelLoadTime = 0f;
			// Paced frames wait for real time from here on, not from the first start.
			s_Clock.Restart();
			s_TimeScale = 1f;
			QuitRequested = false;
			s_QuitSent = false;
		}

		internal static void SendToAll(string method, object arg)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Destroyed && mb.m_Awoken && mb.gameObject.activeInHierarchy) Call(mb, method, arg, arg != null);
			}
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static bool Running(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.gameObject.activeInHierarchy; }

		static void StartPending()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Started && Running(mb))
				{
					mb.m_Started = true;
					Call(mb, "Start", null, false);
				}
			}
		}

		static void ForEachRunning(string method)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started && Running(mb)) Call(mb, method, null, false);
			}
		}

		// Methods by name on the behaviour's class and its bases, at any access level.
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			MethodInfo[] all;
			string key = type.AssemblyQualifiedName + ":" + name;
			lock (s_Methods)
			{
				if (!s_Methods.TryGetValue(key, out all))
				{
					List<MethodInfo> found = new List<MethodInfo>();
					for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
					{
						foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) found.Add(m);
						}
					}
					all = found.ToArray();
					s_Methods[key] = all;
				}
			}
			foreach (MethodInfo m in all)
			{
				if (argCount < 0 || m.GetParameters().Length == argCount) return m;
			}
			return argCount >= 0 && all.Length > 0 ? all[0] : null;
		}

		// Calls a message; an exception is logged and the loop goes on. Returns false when there is no such method.
		internal static bool Call(MonoBehaviour mb, string method, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, hasArg ? 1 : 0);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new object[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
			}
			try
			{
				object r = m.Invoke(mb, args);
				IEnumerator e = r as IEnumerator;
				if (e != null) StartCoroutine(mb, e, method);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
			catch (Exception e) { Debug.LogException(e, mb); }
			return true;
		}

		internal static bool Deliver(GameObject go, string method, object value)
		{
			bool got = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				got |= Call(mb, method, value, value != null);
			}
			return got;
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.gameObject.m_IsAsset) return;
			s_Behaviours.Add(mb);
			if (mb.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake", null, false);
			}
			if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject go, bool before)
		{
			bool after = go.activeInHierarchy;
			if (before == after) return;
			List<MonoBehaviour> affected = new List<MonoBehaviour>();
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				bool reached = true;
				for (Transform p = t; p != go.transform; p = p.m_Parent)
				{
					if (!p.m_GameObject.m_ActiveSelf) { reached = false; break; }
				}
				if (!reached) continue;
				foreach (Component c in t.m_GameObject.m_Components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Destroyed) affected.Add(mb);
				}
			}
			foreach (MonoBehaviour mb in affected)
			{
				if (after)
				{
					// One turned off again by an earlier script's Awake stays asleep.
					if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
					if (!mb.m_Awoken) Wake(mb);
					else if (mb.m_Enabled) Call(mb, "OnEnable", null, false);
				}
				else
				{
					if (mb.m_Enabled && mb.m_Awoken) Call(mb, "OnDisable", null, false);
					StopCoroutines(mb, x => true);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.m_Awoken) return;
			Call(mb, mb.m_Enabled ? "OnEnable" : "OnDisable", null, false);
		}

		internal static void ComponentDestroyed(Component c, bool wasActive)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (wasActive && mb.m_Enabled && mb.m_Awoken) Call(mb, "OnDisable", null, false);
				if (mb.m_Awoken) Call(mb, "OnDestroy", null, false);
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
			if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			lock (s_DestroyQueue) s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, s_Time + t));
		}

		static void RunDestroyQueue()
		{
			KeyValuePair<Object, float>[] due;
			lock (s_DestroyQueue)
			{
				due = s_DestroyQueue.FindAll(e => e.Value <= s_Time).ToArray();
				s_DestroyQueue.RemoveAll(e => e.Value <= s_Time);
			}
			foreach (KeyValuePair<Object, float> e in due)
			{
				if (Object.IsAlive(e.Key)) Guard(e.Key.DestroyNow);
			}
		}

		// --- level loads ---
		internal static void LoadLevel(string name, int index, bool additive, AsyncOperation op)
		{
			Action load = () =>
			{
				if (!additive)
				{
					foreach (GameObject go in GameObject.s_All.ToArray())
					{
						if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroy) go.DestroyNow();
					}
					Application.s_LoadedLevelName = name;
					s_LevelLoadTime = s_Time;
				}
				if (Application.SceneLoader != null) Application.SceneLoader(name, additive);
				if (!additive) SendToAll("OnLevelWasLoaded", index);
				if (op != null) op.Finish();
			};
			if (op == null) { AtEndOfFrame(load); return; }
			op.m_Start = load;
			lock (s_Ops) s_Ops.Add(op);
		}

		// --- Invoke ---
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			s_Invokes.Add(new InvokeEntry { Owner = mb, Method = method, Time = s_Time + time, Rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method) { s_Invokes.RemoveAll(e => e.Owner == (object)mb && (method == null || e.Method == method)); }
		internal static bool IsInvoking(MonoBehaviour mb, string method) { return s_Invokes.Exists(e => e.Owner == (object)mb && (method == null || e.Method == method)); }

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e)) continue;
				if (e.Owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (e.Time > s_Time || !e.Owner.gameObject.activeInHierarchy) continue;
				if (e.Rate > 0f) e.Time += e.Rate;
				else s_Invokes.Remove(e);
				if (!Call(e.Owner, e.Method, null, false)) Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
			}
		}

		// --- coroutines ---
		internal enum WaitKind { Frame, Seconds, Fixed, EndOfFrame, Nested, Until }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) { Debug.LogError("Coroutine routine is null"); return null; }
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner == (object)owner && which(c)) { c.m_Done = true; s_Coroutines.Remove(c); }
			}
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e, c.m_Owner); more = false; }
			if (!more || c.m_Done) { Finish(c); return; }
			object y = c.m_Routine.Current;
			c.m_Frame = s_Frame;
			c.m_Until = null;
			if (y is WaitForSeconds) { c.m_Kind = WaitKind.Seconds; c.m_WaitUntil = s_Time + ((WaitForSeconds)y).m_Seconds; }
			else if (y is WaitForFixedUpdate) c.m_Kind = WaitKind.Fixed;
			else if (y is WaitForEndOfFrame) c.m_Kind = WaitKind.EndOfFrame;
			else if (y is Coroutine) Nest(c, (Coroutine)y);
			else if (y is IEnumerator) Nest(c, StartCoroutine(c.m_Owner, (IEnumerator)y, null));
			else if (y is WWW) { WWW w = (WWW)y; c.m_Kind = WaitKind.Until; c.m_Until = () => w.isDone; }
			else if (y is AsyncOperation) { AsyncOperation w = (AsyncOperation)y; c.m_Kind = WaitKind.Until; c.m_Until = () => w.isDone; }
			else c.m_Kind = WaitKind.Frame;
		}

		static void Nest(Coroutine c, Coroutine inner)
		{
			if (inner == null || inner.m_Done) { c.m_Kind = WaitKind.Frame; return; }
			c.m_Kind = WaitKind.Nested;
			inner.m_Waiters.Add(c);
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			s_Coroutines.Remove(c);
			foreach (Coroutine w in c.m_Waiters.ToArray())
			{
				if (!w.m_Done && s_Coroutines.Contains(w)) Advance(w);
			}
			c.m_Waiters.Clear();
		}

		static void ResumeCoroutines(WaitKind phase)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || !s_Coroutines.Contains(c)) continue;
				if (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy) { c.m_Done = true; s_Coroutines.Remove(c); continue; }
				bool ready;
				switch (c.m_Kind)
				{
					case WaitKind.Frame: ready = phase == WaitKind.Frame && c.m_Frame < s_Frame; break;
					case WaitKind.Seconds: ready = phase == WaitKind.Frame && s_Time >= c.m_WaitUntil; break;
					case WaitKind.Fixed: ready = phase == WaitKind.Fixed; break;
					case WaitKind.EndOfFrame: ready = phase == WaitKind.EndOfFrame; break;
					case WaitKind.Until:
						try { ready = phase == WaitKind.Frame && c.m_Until(); }
						catch (Exception e) { Debug.LogException(e); ready = true; }
						break;
					default: ready = false; break;
				}
				if (ready) Advance(c);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal PlayerLoop.WaitKind m_Kind;
		internal float m_WaitUntil;
		internal int m_Frame;
		internal Func<bool> m_Until;
		internal bool m_Done;
		internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public static class Time
	{
		public static float time { get { return PlayerLoop.s_InFixed ? PlayerLoop.s_FixedTime : PlayerLoop.s_Time; } }
		public static float deltaTime { get { return PlayerLoop.s_InFixed ? PlayerLoop.s_FixedDelta : PlayerLoop.s_Delta; } }
		public static float unscaledDeltaTime { get { return PlayerLoop.s_UnscaledDelta; } }
		public static float fixedDeltaTime { get { return PlayerLoop.s_FixedDelta; } set { PlayerLoop.s_FixedDelta = value; } }
		public static float timeScale { get { return PlayerLoop.s_TimeScale; } set { PlayerLoop.s_TimeScale = value; } }
		public static int frameCount { get { return PlayerLoop.s_Frame; } }
		public static float timeSinceLevelLoad { get { return PlayerLoop.s_Time - PlayerLoop.s_LevelLoadTime; } }
		// Real time, never behind the frames the loop has run.
		public static float realtimeSinceStartup { get { return Math.Max((float)PlayerLoop.s_Clock.Elapsed.TotalSeconds, PlayerLoop.s_Unscaled); } }
	}
}
