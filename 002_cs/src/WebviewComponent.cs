/*
 * Opens a URL in one shared in-game web view, or in the system browser when running in the Windows
 * editor. The view is built on first use from the UI/Common/WebView prefab under the bottom
 * anchor, then reused with a new URL on later calls. It is removed either by CloseWeb or when the
 * view itself asks to close. Its bottom inset is computed from the prefab's UISprite so the page
 * leaves room for it.
 */
using UnityEngine;
using Logger = UnityEngine.Logger;
public class WebviewComponent : MonoBehaviour {
    public static UniWebView m_view;
    public static UISprite closeButton;

    public static void OpenWeb(string url)
    {
        Logger.Log("Show Web: " + url);
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Application.OpenURL(url);
            return;
        }

        // A null m_view means no view exists. Both close paths reset it to null, so the next call
        // builds a new view.
        if (m_view == null) {
            GameObject prefab = Resources.Load("UI/Common/WebView") as GameObject;

            GameObject bottomRoot = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Bottom);
            GameObject Ins = NGUITools.AddChild(bottomRoot, prefab);

            Ins.transform.localPosition = prefab.transform.localPosition;

            closeButton = Ins.GetComponent<UISprite>();
            m_view = Ins.AddComponent<UniWebView>();

            m_view.OnWebViewShouldClose += OnWebViewShouldClose;
            m_view.InsetsForScreenOreitation += InsetsForScreenOreitation;
            m_view.autoShowWhenLoadComplete = true;
            m_view.toolBarShow = false;
            Logger.Log("Create Web");
        }

        m_view.url = url;
        m_view.Load();
        m_view.Show();
    }

    public static void CloseWeb()
    {
        if (m_view != null)
        {
            m_view.OnWebViewShouldClose -= OnWebViewShouldClose;
            m_view.InsetsForScreenOreitation -= InsetsForScreenOreitation;

            Destroy(m_view.gameObject);
            m_view = null;
        }
    }

    //委托
    private static bool OnWebViewShouldClose(UniWebView webView) {
		// Only the current view is destroyed and allowed to close; for any other view this returns
		// false.
		if (webView == m_view) {
            Destroy(m_view.gameObject);
			m_view = null;
            closeButton = null;
			return true;
		}
		return false;
	}

    private static UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) {
        // The bottom inset defaults to 90. When the sprite exists, the inset is its y position
        // plus half its height, e.g. y 40 and height 100 give 90. Both orientations use 5 on the
        // other three sides.
        int bottom = 90;

        if (closeButton!=null)
            bottom = (int)(closeButton.transform.position.y + closeButton.height/2);

        if (orientation == UniWebViewOrientation.Portrait)
        {
            return new UniWebViewEdgeInsets(5, 5, bottom, 5);
        }
        else
        {
            return new UniWebViewEdgeInsets(5, 5, bottom, 5);
        }
    }

    /// <summary>
    /// Instance wrapper so a UI event can close the static view.
    /// </summary>
    public void OnCloseWeb()
    {
        Logger.Log("Close Web");
        CloseWeb();
    }
}
