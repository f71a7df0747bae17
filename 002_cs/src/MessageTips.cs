/*
 * Pops up a short toast label that scales in, holds, fades out and then destroys itself. The three
 * static factories differ only in the label colour they set. Each new tip broadcasts a "born"
 * message before subscribing to it, so every tip already on screen slides up 80 units while the
 * new one stays in place. Tips remove their listener on destroy, which keeps faded tips out of
 * later broadcasts.
 */
using UnityEngine;
using System.Collections;

public class MessageTips : MonoBehaviour {

    public UILabel ContentLabel;
    public UISprite BoardSprte;

	void Awake () {

        // Timeline from creation: scale in over 0.2s, hold until 1s, fade over 2s, then destroy at
        // about 3s.
        StartCoroutine(PlayTipsAnimation());

        // The broadcast must come before AddListener, otherwise the new tip would receive its own
        // message and move up along with the older ones.
        Messenger.Broadcast(MSG_DEFINE.MSG_POPUP_NEWTIPS_BORN);

        Messenger.AddListener(MSG_DEFINE.MSG_POPUP_NEWTIPS_BORN, GoUpAnimation);
	}

    void OnDestroy()
    {
        Messenger.RemoveListener(MSG_DEFINE.MSG_POPUP_NEWTIPS_BORN, GoUpAnimation);
    }
	
    public IEnumerator PlayTipsAnimation()
    {
        // Starts at three quarters size so the tween can grow the board to full scale.
        BoardSprte.transform.localScale = new Vector3(0.75f, 0.75f);
        TweenScale.Begin(BoardSprte.gameObject, 0.2f, Vector3.one);

        yield return new WaitForSeconds(1f);

        // Includes the board sprite itself and every child widget, such as the content label, so
        // the whole tip fades together.
        UIWidget[] widgets = BoardSprte.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget wid in widgets)
        {
            TweenAlpha.Begin(wid.gameObject, 2, 0);
        }

        yield return new WaitForSeconds(2f);

        Destroy(gameObject);
    }

    void GoUpAnimation()
    {
        // The move is relative to the current position. Two tips spawned after this one leave it
        // 160 units above where it started.
        TweenPosition.Begin(gameObject, 0.2f, new Vector3(0, transform.localPosition.y + 80, 0));
    }

    public MessageTips SetContent(string content)
    {
        ContentLabel.text = content;

        return this;
    }

    public static MessageTips CreateNormalTips(string content, GameObject parent=null)
    {
        GameObject prefab = Resources.Load("Prefab/MessageDlg/MessageTips") as GameObject;
 
        if (parent == null){
            parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        }
        
        GameObject tipsObject = NGUITools.AddChild(parent, prefab);
        tipsObject.transform.localPosition = prefab.transform.localPosition;
        MessageTips tips = tipsObject.GetComponent<MessageTips>();

        // White marks a normal tip. The warning factory uses red, and the custom factory uses the
        // caller's colour.
        tips.ContentLabel.color = Color.white;

        return tips.SetContent(content);
    }

    public static MessageTips CreateWarningTips(string content, GameObject parent = null)
    {
        GameObject prefab = Resources.Load("Prefab/MessageDlg/MessageTips") as GameObject;

        if (parent == null)
        {
            parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        }

        GameObject tipsObject = NGUITools.AddChild(parent, prefab);
        tipsObject.transform.localPosition = prefab.transform.localPosition;
        MessageTips tips = tipsObject.GetComponent<MessageTips>();

        tips.ContentLabel.color = Color.red;

        return tips.SetContent(content);
    }

    public static MessageTips CreateCustomTips(string content, Color color, GameObject parent = null)
    {
        GameObject prefab = Resources.Load("Prefab/MessageDlg/MessageTips") as GameObject;

        if (parent == null)
        {
            parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        }

        GameObject tipsObject = NGUITools.AddChild(parent, prefab);
        tipsObject.transform.localPosition = prefab.transform.localPosition;
        MessageTips tips = tipsObject.GetComponent<MessageTips>();

        tips.ContentLabel.color = color;

        return tips.SetContent(content);
    }
}
