/*
 * Shows a popup with a title, content text and an optional link. ShowQA reuses a scene object
 * named "QARoot", or instantiates the prefab under the centre anchor, then Initlize fills the
 * popup and starts the show coroutine. OpenUrl closes the popup and opens a non-empty link in a
 * web view. Close removes the grey background and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using cs;
using Network;

public class QARoot : MonoBehaviour
{
    public UILabel LabelTitle;
    public UILabel LabelContent;
    public UITexture TextureNews;
    public Texture2D MaskTexture;
    string URL;
    public static void ShowQA(QAInfo info)
    {
        GameObject anchor = GameObject.Find("QARoot");
        if (anchor == null)
        {
            GameObject srcQRRoot = Resources.Load("UI/QARoot") as GameObject;
            Vector3 tPos = srcQRRoot.transform.localPosition;
            // AddChild resets the local transform, so the prefab's local position saved above is
            // restored afterwards.
            anchor = NGUITools.AddChild(ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center), srcQRRoot);
            anchor.name = "QARoot";
            anchor.transform.localPosition = tPos;

            anchor.GetComponent<QARoot>().Initlize(info);
        }
        else
        {
            anchor.GetComponent<QARoot>().Initlize(info);
        }
    }
    public void Initlize(QAInfo info)
    {
		// The texture's colour is the player's colour when GameTools.Player is set, and red
		// otherwise.
		if(GameTools.Player!=null)
		{
        TextureNews.material.SetColor("_MyColor", DataCenter.Instance.player.color);
		}
		else
		{
		 TextureNews.material.SetColor("_MyColor", Color.red);
		}
        TextureNews.material.SetTexture("_MaskTex",MaskTexture);

        URL = info.link;
        LabelTitle.text = info.title;
        LabelContent.text = info.content;
        StartCoroutine(Show());
    }
    public IEnumerator Show()
    {
        AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0);
        // The panel starts invisible and the background is greyed. After 0.4 s the panel fades in
        // over 0.05 s and its scale bumps.
        gameObject.GetComponentInChildren<UIPanel>().alpha = 0;
        if (LevelCreation.Instance != null)
        {
            LevelCreation.Instance.SetGreyBackGround(0.2f);
        }
        yield return new WaitForSeconds(0.4f);
        TweenAlpha.Begin(gameObject.GetComponentInChildren<UIPanel>().gameObject, 0.05f, 1);
        GenericTool.TweenScaleBump(gameObject, Vector3.one, 0.25f, 1.2f, 0.94f);
    }
    public void OpenUrl()
    {
        if (!string.IsNullOrEmpty(URL))
        {
            // Unity destroys the object at the end of the frame, so the OpenWeb call below still
            // runs after Close.
            Close();
            WebviewComponent.OpenWeb(URL);
        }
    }
    public void Close()
    {
        AudioController.Play("Gui_Menu_Closing_Gen");
        if (LevelCreation.Instance != null)
        {
            LevelCreation.Instance.UnSetGreyBackGround();
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}
