// Stand-in for NGUI: UIScrollBar, a scroll bar (only its transparency is used).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	/// Transparency of the bar's widgets.
	public float alpha
	{
		get { UIWidget w = GetComponentInChildren<UIWidget>(); return w != null ? w.alpha : 1f; }
		set { foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = value; }
	}
}
