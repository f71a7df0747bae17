// Stand-in for NGUI: UIDraggablePanel, a clipped panel scrolled by drag, wheel and momentum.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	/// Axes the panel moves along.
	public Vector3 scale = new Vector3(1f, 0f, 0f);
	public UIScrollBar verticalScrollBar;
	/// When set, the panel is meant to bring the item under the centre to the middle after a drag.
	public bool forceItemOnCenter;
	public Vector3 currentMomentum = Vector3.zero;
	/// The game's loop list (LoopScrollView) that fills this panel; typed MonoBehaviour as that class is the game's.
	public MonoBehaviour scrollView;

	UIPanel mPanel;
	bool mPressed;
	bool mHasStart;
	Vector3 mStartPos;
	Vector4 mStartClip;

	UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

	void Awake() { Remember(); }

	void Remember()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStartPos = transform.localPosition;
		if (panel != null) mStartClip = panel.clipRange;
	}

	/// Whether the content is taller than the clip window and the panel moves vertically.
	public bool shouldMoveVertically
	{
		get
		{
			if (scale.y == 0f || panel == null) return false;
			return NGUIMath.CalculateRelativeWidgetBounds(transform, transform).size.y > panel.clipRange.w;
		}
	}

	void MoveRelative(Vector3 offset)
	{
		transform.localPosition += offset;
		if (panel == null) return;
		Vector4 cr = panel.clipRange;
		cr.x -= offset.x;
		cr.y -= offset.y;
		panel.clipRange = cr;
	}

	/// Puts the panel and its clip window back where they were at the start.
	public void ResetPosition()
	{
		Remember();
		StopPanel();
		transform.localPosition = mStartPos;
		if (panel != null) panel.clipRange = mStartClip;
	}

	/// Stops the momentum and any spring running on the panel.
	public void StopPanel()
	{
		currentMomentum = Vector3.zero;
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// Springs the panel so that point (in the item's parent space) comes to the middle of the clip window.
	public void ForceItemOnCenter(UIDragPanelContents item, Vector3 point)
	{
		if (panel == null) return;
		Transform parent = item.transform.parent != null ? item.transform.parent : item.transform;
		Vector3 p = transform.InverseTransformPoint(parent.TransformPoint(point));
		Vector4 cr = panel.clipRange;
		SpringPanel.Begin(gameObject, transform.localPosition + Vector3.Scale(scale, new Vector3(cr.x - p.x, cr.y - p.y, 0f)), 13f);
	}

	public void Press(bool pressed)
	{
		mPressed = pressed;
		if (pressed) StopPanel();
	}

	/// A drag step; the stand-in has no pointer, so a drag carries no movement of its own.
	public void Drag() { }

	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		StopPanel();
		MoveRelative(Vector3.Scale(scale, new Vector3(delta, delta, 0f)));
	}

	void LateUpdate()
	{
		if (mPressed || dragEffect == DragEffect.None || currentMomentum.sqrMagnitude < 0.000001f) return;
		MoveRelative(Vector3.Scale(scale, currentMomentum));
		currentMomentum *= Mathf.Pow(0.9f, Time.deltaTime * 60f);
	}
}
