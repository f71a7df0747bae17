// Stand-in for Vectrosity: VectorLine, a line through 3D points drawn on its own object (keeps points, colours and range; draws nothing).
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	/// Continuous: each point joins the next. Discrete: points pair up into separate segments.
	public enum LineType { Continuous, Discrete }

	public enum Joins { Fill, Weld, None }

	public class VectorLine
	{
		public string name;
		public Vector3[] points3;
		public Material material;
		public float lineWidth;
		public LineType lineType;
		public Joins joins = Joins.None;
		/// First and last point index drawn.
		public int drawStart;
		public int drawEnd;
		public bool continuousTexture;
		public bool active = true;
		/// The object carrying the line's mesh.
		public GameObject vectorObject;

		Color[] mColors;
		List<float> mHeights;
		float mFlatHeight;
		bool mFlat;

		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType = LineType.Discrete) : this(name, points, (Color[])null, material, width, lineType) { }

		public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType = LineType.Discrete) : this(name, points, (Color[])null, material, width, lineType)
		{
			SetColor(color);
		}

		public VectorLine(string name, Vector3[] points, Color[] colors, Material material, float width, LineType lineType = LineType.Discrete)
		{
			this.name = name;
			points3 = points;
			this.material = material;
			lineWidth = width;
			this.lineType = lineType;
			drawEnd = points.Length - 1;
			mColors = colors != null ? (Color[])colors.Clone() : new Color[SegmentCount];
			if (colors == null) SetColor(Color.white);
			vectorObject = new GameObject("Vector " + name);
			MeshRenderer r = vectorObject.AddComponent<MeshRenderer>();
			r.material = material;
		}

		/// Segments the points make: pairs for a discrete line, neighbours for a continuous one.
		int SegmentCount { get { int n = points3 != null ? points3.Length : 0; return lineType == LineType.Discrete ? n / 2 : Mathf.Max(0, n - 1); } }

		public void SetColor(Color color)
		{
			mColors = new Color[SegmentCount];
			for (int i = 0; i < mColors.Length; ++i) mColors[i] = color;
		}

		public void SetColors(Color[] colors) { mColors = (Color[])colors.Clone(); }

		public void SetColors(List<Color> colors) { mColors = colors.ToArray(); }

		/// Draws the line at the points' own heights.
		public void Draw3D() { mFlat = false; mHeights = null; }

		/// Draws the line flat at one height.
		public void Draw3DFlat(float height) { mFlat = true; mFlatHeight = height; mHeights = null; }

		/// Draws the line flat, each point at its own height.
		public void Draw3DFlat(List<float> heights) { mFlat = true; mHeights = new List<float>(heights); }

		/// Takes new points and draws again the way it was drawn.
		public void UpdateMesh(Vector3[] points)
		{
			points3 = points;
			if (drawEnd >= points.Length || drawEnd == 0) drawEnd = points.Length - 1;
			if (!mFlat) Draw3D();
			else if (mHeights != null) Draw3DFlat(mHeights);
			else Draw3DFlat(mFlatHeight);
		}

		/// Makes room for count points, keeping those that fit.
		public void Resize(int count)
		{
			Vector3[] p = new Vector3[count];
			if (points3 != null) System.Array.Copy(points3, p, Mathf.Min(count, points3.Length));
			points3 = p;
			drawStart = 0;
			drawEnd = count - 1;
			Color c = mColors != null && mColors.Length > 0 ? mColors[0] : Color.white;
			SetColor(c);
		}

		public void Resize(Vector3[] points)
		{
			Resize(points.Length);
			System.Array.Copy(points, points3, points.Length);
		}

		public static void Destroy(ref VectorLine line)
		{
			if (line == null) return;
			if (line.vectorObject) Object.Destroy(line.vectorObject);
			line = null;
		}

		/// The point at t (0 to 1) on the cubic Bézier from anchor1 to anchor2 with control points control1 and control2.
		public static Vector3 GetBezierPoint3D(ref Vector3 anchor1, ref Vector3 control1, ref Vector3 anchor2, ref Vector3 control2, float t)
		{
			float u = 1f - t;
			return anchor1 * (u * u * u) + control1 * (3f * u * u * t) + control2 * (3f * u * t * t) + anchor2 * (t * t * t);
		}
	}
}
