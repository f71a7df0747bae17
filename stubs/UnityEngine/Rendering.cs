// Stand-in for the Unity engine (UnityEngine): cameras, renderers, materials, textures, meshes, particles, animation, audio, GUI, GL, Gizmos (no drawing).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, DefaultHDR = 9 }
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float depth;
		public Color backgroundColor = Color.black;
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0, 0, 1, 1);
		float m_Aspect = -1f;

		// The camera tagged MainCamera; a scene always has one, so one is made when none is left.
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
				{
					if (c.tag == "MainCamera") return c;
				}
				// Unity gives null when no enabled camera is tagged MainCamera. This stub adds a
				// new GameObject with a Camera instead, so the getter never returns null.
				GameObject go = new GameObject("Main Camera");
				go.tag = "MainCamera";
				return go.AddComponent<Camera>();
			}
		}
		/// <summary>
		/// Unity's Camera.current is the camera rendering at that moment and null otherwise. This
		/// stub always gives Camera.main.
		/// </summary>
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return Array.FindAll(Object.FindObjectsOfType<Camera>(), c => c.enabled); } }

		/// <summary>
		/// Unity measures the camera's own pixel rect, scaled by rect. This stub ignores rect and
		/// gives the whole screen or the target texture.
		/// </summary>
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return m_Aspect > 0f ? m_Aspect : (float)pixelWidth / pixelHeight; } set { m_Aspect = value; } }

		// Half extents of the view at distance z from the camera.
		Vector2 HalfSize(float z)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector2(h * aspect, h);
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 hs = HalfSize(l.z);
			if (hs.y == 0f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(l.x / hs.x * 0.5f + 0.5f, l.y / hs.y * 0.5f + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 hs = HalfSize(position.z);
			Vector3 l = new Vector3((position.x - 0.5f) * 2f * hs.x, (position.y - 0.5f) * 2f * hs.y, position.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { Vector3 v = WorldToViewportPoint(position); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z); }
		public Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
		/// <summary>
		/// Does nothing here. Unity renders the camera's view.
		/// </summary>
		public void Render() { }
	}

	public class Shader : Object
	{
		public int renderQueue = 2000;
		/// <summary>
		/// Unity returns null for a shader name it cannot find. This stub makes a new Shader for
		/// any name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = 2000;
		public Material(Shader shader) { this.shader = shader ?? new Shader(); }
		public Material(Material source) { shader = source.shader; m_Props = new Dictionary<string, object>(source.m_Props); name = source.name; }
		/// <summary>
		/// The shader source in contents is ignored here.
		/// </summary>
		public Material(string contents) { shader = new Shader(); }
		internal Material() { shader = new Shader(); }
		T Get<T>(string n) { object v; return m_Props.TryGetValue(n, out v) && v is T ? (T)v : default(T); }
		public Color color { get { return HasProperty("_Color") ? Get<Color>("_Color") : Color.white; } set { m_Props["_Color"] = value; } }
		public Texture mainTexture { get { return Get<Texture>("_MainTex"); } set { m_Props["_MainTex"] = value; } }
		public bool HasProperty(string n) { return m_Props.ContainsKey(n); }
		public void SetColor(string n, Color c) { m_Props[n] = c; }
		public Color GetColor(string n) { return Get<Color>(n); }
		public void SetTexture(string n, Texture t) { m_Props[n] = t; }
		public Texture GetTexture(string n) { return Get<Texture>(n); }
		public void SetFloat(string n, float v) { m_Props[n] = v; }
		public float GetFloat(string n) { return Get<float>(n); }
		public void SetInt(string n, int v) { m_Props[n] = (float)v; }
		public int GetInt(string n) { return (int)Get<float>(n); }
		public void SetTextureOffset(string n, Vector2 v) { m_Props[n + "_ST_Offset"] = v; }
		public Vector2 GetTextureOffset(string n) { return Get<Vector2>(n + "_ST_Offset"); }
	}

	public class MaterialPropertyBlock
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public void AddColor(string n, Color c) { m_Props[n] = c; }
		public void SetColor(string n, Color c) { m_Props[n] = c; }
		public void SetFloat(string n, float v) { m_Props[n] = v; }
		public void SetTexture(string n, Texture t) { m_Props[n] = t; }
		public void Clear() { m_Props.Clear(); }
	}

	public class Texture : Object
	{
		internal int m_Width = 2;
		internal int m_Height = 2;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); this.format = format; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
		internal Texture2D() : this(2, 2) { }
		public bool Resize(int w, int h) { m_Width = Math.Max(w, 1); m_Height = Math.Max(h, 1); m_Pixels = new Color[m_Width * m_Height]; return true; }
		public bool Resize(int w, int h, TextureFormat f, bool hasMipMap) { format = f; return Resize(w, h); }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		/// <summary>
		/// Only checks that data is not empty. Unlike Unity, it neither decodes the image nor
		/// resizes the texture.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		/// <summary>
		/// Gives an empty array. Unity returns the PNG-encoded pixels.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int depth;
		public RenderTextureFormat format;
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; this.depth = depth; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
		public bool Create() { return true; }
		public void Release() { }
	}

	public class Sprite : Object
	{
		public Rect rect;
		public float pixelsPerUnit = 100f;
		public Texture2D texture;
		public Vector2 pivot;
		/// <summary>
		/// The box here is centred on zero whatever the pivot is. In Unity the pivot shifts it.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit }; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { Clear(true); }
		/// <summary>
		/// Tangents are kept here, unlike Unity's Clear, which drops all vertex data.
		/// </summary>
		public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 f = Vector3.Cross(vertices[triangles[i + 1]] - vertices[triangles[i]], vertices[triangles[i + 2]] - vertices[triangles[i]]);
				n[triangles[i]] += f; n[triangles[i + 1]] += f; n[triangles[i + 2]] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		public Mesh sharedMesh;
		/// <summary>
		/// Unity's mesh getter hands back a copy of sharedMesh owned by this filter. This stub
		/// returns sharedMesh itself, so edits reach every user of that mesh.
		/// </summary>
		public Mesh mesh { get { if (m_Mesh == null) m_Mesh = sharedMesh ?? new Mesh(); return m_Mesh; } set { m_Mesh = value; sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		Material[] m_Materials;
		bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// Unity's isVisible is true only when some camera sees the renderer. Here it is true
		/// whenever the renderer is on and its object is active.
		/// </summary>
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// A zero-size box at the transform position, unlike Unity, whose bounds enclose the
		/// rendered geometry in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		Material[] Mats { get { if (m_Materials == null) m_Materials = new Material[] { new Material() }; return m_Materials; } }
		/// <summary>
		/// In Unity, reading material clones the shared material for this renderer. Here material
		/// and sharedMaterial are the same object.
		/// </summary>
		public Material material { get { return Mats[0]; } set { Mats[0] = value; } }
		public Material sharedMaterial { get { return Mats[0]; } set { Mats[0] = value; } }
		public Material[] materials { get { return Mats; } set { m_Materials = value; } }
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startRotation;
		public Color startColor = Color.white;
		public float duration = 5f;
		public bool loop = true;
		public float time;
		public bool isPlaying { get { return m_Playing; } }
		/// <summary>
		/// Unity's Play() also plays child systems. This overload plays only this one.
		/// </summary>
		public void Play() { m_Playing = true; }
		/// <summary>
		/// withChildren is ignored: children are played even when it is false, unlike Unity.
		/// </summary>
		public void Play(bool withChildren) { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void Pause(bool withChildren) { Stop(withChildren); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public bool IsAlive() { return m_Playing; }
		public bool IsAlive(bool withChildren) { return m_Playing; }
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public bool legacy = true;
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;
		float m_End;
		public AnimationState this[string name] { get { AnimationState s; if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState { name = name }; return s; } }
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		// The clip plays for its length (a looping one until stopped); a name with no clip plays nothing, as in Unity.
		public bool isPlaying { get { return m_Playing != null && (clip.wrapMode == WrapMode.Loop || Time.time < m_End); } }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			// Only the clip field can play. Unity plays any clip added to the Animation by name.
			m_Playing = clip != null && clip.name == animation ? animation : null;
			if (m_Playing != null) m_End = Time.time + clip.length;
			return m_Playing != null;
		}
		public void Stop() { m_Playing = null; }
		public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		public float speed = 1f;
		public void SetTrigger(string name) { m_Params[name] = true; }
		/// <summary>
		/// The overloads taking a hash id ignore their arguments in this stub.
		/// </summary>
		public void SetTrigger(int id) { }
		public void SetBool(string name, bool value) { m_Params[name] = value; }
		public void SetBool(int id, bool value) { }
		public void SetFloat(string name, float value) { m_Params[name] = value; }
		public void SetFloat(int id, float value) { }
		public float GetFloat(string name) { object v; return m_Params.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void Play(string stateName) { }
		public void Play(string stateName, int layer) { }
		public void Play(string stateName, int layer, float normalizedTime) { }
		public void Play(int stateNameHash) { }
		/// <summary>
		/// Advances no state, unlike Unity's Animator.Update.
		/// </summary>
		public void Update(float deltaTime) { }
	}

	public class AudioClip : Object
	{
		public float length;
		public int samples;
		public int channels = 1;
		public int frequency = 44100;
		/// <summary>
		/// length stays 0 here, while Unity derives it from lengthSamples and frequency.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency }; }
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public float time;
		public int priority = 128;
		public float minDistance = 1f;
		/// <summary>
		/// Stays true until Stop or Pause, even with no clip. In Unity a clip that does not loop
		/// stops by itself at its end.
		/// </summary>
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		/// <summary>
		/// The delay is ignored and playback counts as started at once.
		/// </summary>
		public void Play(ulong delay) { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public string name = "";
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			// Only the four state objects are taken, and they are shared rather than copied.
			// Unity's copy constructor copies every setting of the other style.
			normal = other.normal; hover = other.hover; active = other.active; focused = other.focused;
		}
		public static GUIStyle none { get { return new GUIStyle(); } }
		/// <summary>
		/// Unity looks the name up in the current skin. Here the string only becomes the new
		/// style's name.
		/// </summary>
		public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
		public GUIStyle window = new GUIStyle();
		public GUIStyle scrollView = new GUIStyle();
	}

	// Immediate-mode GUI: nothing is drawn and nothing is clicked.
	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static bool enabled = true;
		public static bool changed;
		public static int depth;
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return false; }
		public static string TextField(Rect position, string text) { return text; }
		public static string TextField(Rect position, string text, int maxLength) { return text; }
		public static string TextField(Rect position, string text, GUIStyle style) { return text; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return value; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static void DrawTexture(Rect position, Texture image) { }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return clientRect; }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void EndScrollView(bool handleScrollWheel) { }
	}

	public static class GL
	{
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadPixelMatrix() { }
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Flush() { }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat) { }
		public static void DrawTexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
		public static void DrawTexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer, Camera camera) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer, Camera camera, int submeshIndex) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
