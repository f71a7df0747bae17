// Stand-in for NGUI: NGUIMath, bounds of the widgets under a transform.
using UnityEngine;

public static class NGUIMath
{
	/// Bounds of every widget under child (itself included), in relativeTo's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
		{
			Vector2 po = w.pivotOffset;
			float x0 = -po.x * w.width, y0 = -po.y * w.height;
			Transform wt = w.transform;
			for (int i = 0; i < 4; ++i)
			{
				Vector3 corner = new Vector3(x0 + (i & 1) * w.width, y0 + (i >> 1) * w.height, 0f);
				Vector3 v = relativeTo.InverseTransformPoint(wt.TransformPoint(corner));
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
		}
		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}
}
