// Stand-in for UniWebView: a native web view; nothing is shown (a web view is a device feature).
using UnityEngine;

public enum UniWebViewOrientation
{
	Portrait,
	LandScape,
}

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;
	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) { top = aTop; left = aLeft; bottom = aBottom; right = aRight; }
}

public class UniWebView : MonoBehaviour
{
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

	public string url;
	public bool autoShowWhenLoadComplete;
	public bool toolBarShow;

	public void Load() { }
	public void Show() { }
}
