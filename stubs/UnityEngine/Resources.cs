// Stand-in for the Unity engine (UnityEngine): Resources, TextAsset, AsyncOperation, WWW, WWWForm, AssetBundle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;
		public TextAsset() { m_Bytes = new byte[0]; }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		internal Action m_Start;
		public int priority;
		/// <summary>
		/// allowSceneActivation is stored but never read here, so setting it false does not hold
		/// anything back as it would in Unity.
		/// </summary>
		public bool allowSceneActivation = true;
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0.9f; } }
		internal void Begin() { }
		internal void Finish() { m_Done = true; }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

	// Assets under DataRoot (default Application.dataPath/Resources, or $UNITY_RESOURCES_ROOT): a file path.ext is a
	// TextAsset (null if no file); a prefab the host knows (PrefabLoader) is the host's; anything else is a blank asset of the asked type
	// (a prefab is an empty GameObject named as the asset; asked with no type, Illus/ holds textures).
	public static class Resources
	{
		/// <summary>The host's prefabs, as Application.SceneLoader is its scenes: the prefab at this path, or null.</summary>
		public static Func<string, GameObject> PrefabLoader;
		static string s_Root = Environment.GetEnvironmentVariable("UNITY_RESOURCES_ROOT");
		public static string DataRoot { get { return s_Root ?? Path.Combine(Application.dataPath, "Resources"); } set { s_Root = value; } }
		static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".xml", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt", ".tsv", "" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		static string FindFile(string path)
		{
			foreach (string ext in s_TextExtensions)
			{
				string f = Path.Combine(DataRoot, path + ext);
				if (File.Exists(f)) return f;
			}
			return null;
		}
		static string AssetName(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

		public static Object Load(string path)
		{
			if (FindFile(path) != null) return Load(path, typeof(TextAsset));
			return Load(path, path.IndexOf("Material", StringComparison.OrdinalIgnoreCase) >= 0 ? typeof(Material) : path.StartsWith("Illus/") ? typeof(Texture2D) : typeof(GameObject));
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			string key = path + "|" + type.FullName;
			lock (s_Cache)
			{
				Object cached;
				if (s_Cache.TryGetValue(key, out cached) && Object.IsAlive(cached)) return cached;
				Object made = Make(path, type);
				if (made != null) s_Cache[key] = made;
				return made;
			}
		}
		static Object Make(string path, Type type)
		{
			string file = FindFile(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(AssetName(path), File.ReadAllBytes(file));
			// As in Unity, text that isn't there is null.
			if (type == typeof(TextAsset)) return null;
			GameObject prefab = PrefabLoader != null && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)) ? PrefabLoader(path) : null;
			if (prefab != null && type.IsAssignableFrom(typeof(GameObject))) return prefab;
			if (prefab != null && prefab.GetComponent(type) != null) return prefab.GetComponent(type);
			// A missing prefab or GameObject asset is made up as an empty GameObject named after
			// the path's last segment, where Unity's Resources.Load returns null.
			if (type.IsAssignableFrom(typeof(GameObject))) return GameObject.CreateAsset(AssetName(path));
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract) return null;
				GameObject go = GameObject.CreateAsset(AssetName(path));
				return go.AddComponent(type);
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				Object o = (Object)Activator.CreateInstance(type, true);
				o.name = AssetName(path);
				return o;
			}
			return null;
		}
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> r = new List<Object>();
			string dir = Path.Combine(DataRoot, path);
			if (Directory.Exists(dir) && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string f in Directory.GetFiles(dir)) r.Add(Load(path + "/" + Path.GetFileNameWithoutExtension(f), typeof(TextAsset)));
			}
			return r.ToArray();
		}
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest();
			// The load runs synchronously before the request is returned, so isDone is already
			// true, unlike Unity, where the request completes on later frames.
			r.m_Asset = type == typeof(Object) ? Load(path) : Load(path, type);
			r.Finish();
			return r;
		}
		public static void UnloadAsset(Object assetToUnload)
		{
			lock (s_Cache)
			{
				foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(s_Cache))
				{
					// Only drops the cache entry, so the next Load builds a fresh object; Unity
					// instead frees the asset's loaded data.
					if (ReferenceEquals(kv.Value, assetToUnload)) s_Cache.Remove(kv.Key);
				}
			}
		}
		/// <summary>
		/// Frees nothing and comes back already done, whereas Unity unloads assets no longer
		/// referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Finish(); return op; }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, Encoding.UTF8.GetBytes(value ?? ""))); }
		public void AddField(string fieldName, string value, Encoding e) { m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? ""))); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data
		{
			get
			{
				StringBuilder b = new StringBuilder();
				foreach (KeyValuePair<string, byte[]> f in m_Fields)
				{
					if (b.Length > 0) b.Append('&');
					b.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(System.Web.HttpUtility.UrlEncode(f.Value));
				}
				return Encoding.ASCII.GetBytes(b.ToString());
			}
		}
	}

	// file:// is read from disk; http(s):// only to the loopback host.
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient();
		readonly string m_Url;
		Task m_Task;
		byte[] m_Bytes;
		string m_Error;
		Texture2D m_Texture;
		public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, (byte[])null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDict(headers)) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile)
				{
					m_Bytes = File.ReadAllBytes(uri.LocalPath);
				}
				else if ((uri.Scheme == "http" || uri.Scheme == "https") && uri.IsLoopback)
				{
					m_Task = Fetch(uri, postData, headers);
				}
				else
				{
					m_Error = "Cannot connect to destination host";
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
		}
		static Dictionary<string, string> ToDict(Hashtable h)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			if (h != null) foreach (DictionaryEntry e in h) d[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
			return d;
		}
		async Task Fetch(Uri uri, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
				HttpResponseMessage resp = await s_Http.SendAsync(req).ConfigureAwait(false);
				byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				m_Bytes = body;
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Task == null || m_Task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { if (m_Texture == null) { m_Texture = new Texture2D(2, 2); m_Texture.LoadImage(bytes); } return m_Texture; } }
		public void Dispose() { }
		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s); }
		public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
	}

	public class AssetBundle : Object
	{
		GameObject m_Main;
		/// <summary>
		/// The given bytes are ignored and an empty bundle is returned; Unity builds the bundle
		/// from the binary data.
		/// </summary>
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle(); }
		public Object mainAsset { get { if (m_Main == null) m_Main = GameObject.CreateAsset(name); return m_Main; } }
		/// <summary>
		/// Always false here, whatever the name, while Unity reports whether the bundle holds that
		/// asset.
		/// </summary>
		public bool Contains(string n) { return false; }
		/// <summary>
		/// Ignores the bundle entirely and returns a new empty GameObject named n.
		/// </summary>
		public Object Load(string n) { return GameObject.CreateAsset(n); }
		public Object Load(string n, Type type) { return Resources.Load(n, type); }
		public T LoadAsset<T>(string n) where T : Object { return Resources.Load<T>(n); }
		public Object[] LoadAll() { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
