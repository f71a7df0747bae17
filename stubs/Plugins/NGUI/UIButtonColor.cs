// Stand-in for NGUI: UIButtonColor, tints its target on hover and press.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public float duration = 0.2f;
	/// When set, the button never changes its tint.
	public bool DisableColor;
	/// When set, the tint goes to every widget under the target, not the target alone.
	public bool ApplyOnChildren;

	protected Color mColor = Color.white;
	protected bool mStarted;
	protected bool mHighlighted;

	/// The target's colour when idle.
	public Color defaultColor { get { if (!mStarted) Init(); return mColor; } set { if (!mStarted) Init(); mColor = value; } }

	void Start() { if (!mStarted) Init(); }

	protected void Init()
	{
		mStarted = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mColor = w.color;
	}

	protected virtual void OnEnable() { if (mStarted && mHighlighted) OnHover(UICamera.hoveredObject == gameObject); }

	protected virtual void OnDisable()
	{
		if (!mStarted || tweenTarget == null) return;
		TweenColor tc = tweenTarget.GetComponent<TweenColor>();
		if (tc == null) return;
		tc.color = mColor;
		tc.enabled = false;
	}

	public virtual void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mStarted) Init();
		Tint(isOver ? hover : mColor);
		mHighlighted = isOver;
	}

	public virtual void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted) Init();
		Tint(isPressed ? pressed : (mHighlighted ? hover : mColor));
	}

	void Tint(Color c)
	{
		if (DisableColor || tweenTarget == null) return;
		if (!ApplyOnChildren) { TweenColor.Begin(tweenTarget, duration, c); return; }
		foreach (UIWidget w in tweenTarget.GetComponentsInChildren<UIWidget>()) TweenColor.Begin(w.gameObject, duration, c);
	}
}
