/*
 * Network error popup that shows either Yes and No buttons or a single OK button. Two factory
 * methods build it from a prefab, under the center anchor by default. SetType hides all three
 * buttons, then shows the set for the requested mode. Confirm plays a sound, stops the wind
 * ambience and requests the dialog's destruction before it runs the handler. Cancel runs its
 * handler, which closes the dialog by default. Awake plays a scale bump and a popup sound.
 */
using UnityEngine;
using System;

public class MessageNetErrorDlg : MonoBehaviour {
    public UILabel YesLabel;
    public UILabel Description;
    public GameObject NoButton;
    public GameObject YesButton;
    public GameObject OKButton;
    public UILabel OKLabel;
    private Action _confirmHandler;
    private Action _cancelHandler;
    public GameObject GlobalWindow;
    /// <summary>
    /// None shows no buttons, YesNo shows Yes and No, and Yes shows only OK.
    /// </summary>
    public enum ValidationType
    {
        None,
        YesNo,
        Yes
    }

    public void Awake()
    {
        Bump();
    }

    public void Bump()
    {
        GenericTool.TweenScaleBump(GlobalWindow, Vector3.one, 0.3f, 1.2f, 0.9f);
        AudioController.Play("Gui_Shop_Popup_In");
    }

	public void OnConfirmClick()
    {
        if (_confirmHandler != null)
        {
            AudioController.Play("Gui_Shop_Popup_Yes");
            AudioController.Stop("Amb_Wind01_Lp");
            // The close request comes before the handler, but Unity defers Destroy to the end of
            // the frame, so the handler still runs.
            OnClose();
            _confirmHandler();
        }
    }

    public void OnCancelClick()
    {
        if (_cancelHandler != null)
        {
            AudioController.Play("Gui_Shop_Popup_No");
            _cancelHandler();
        }
    }

    public MessageNetErrorDlg SetContent(string des)
    {
        Description.OriginalText = des;
        return this;
    }

    public MessageNetErrorDlg SetYesButLabel(string text)
    {
        YesLabel.OriginalText = text;
        return this;
    }
    

    public MessageNetErrorDlg SetType(ValidationType validaType)
    {
        // Every button is hidden first, so each call fully replaces the previous mode.
        NoButton.SetActive(false);
        YesButton.SetActive(false);
        OKButton.SetActive(false);
        switch (validaType)
        {
            case ValidationType.YesNo:
                NoButton.SetActive(true);
                YesButton.SetActive(true);
                break;

            case ValidationType.Yes:
                OKButton.SetActive(true);
                break;

            default:
                break;
        }
        return this;
    }
    public MessageNetErrorDlg SetConfirmEvent(Action confirmEvent, string value = "")
    {

        // An empty value keeps the OK label's current text.
        if (!string.IsNullOrEmpty(value))
        {
            OKLabel.text = value;
        }

        // A null handler falls back to OnClose, so confirming closes the dialog at least.
        _confirmHandler = confirmEvent != null ? confirmEvent : OnClose;
        return this;
    }

    public MessageNetErrorDlg SetCancelEvent(Action cancelEvent)
    {
        _cancelHandler = cancelEvent != null ? cancelEvent : OnClose;
        return this;
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Toggles only the inner window; the dialog object stays alive.
    /// </summary>
    public void EnableWindow(bool b)
    {
        GlobalWindow.SetActive(b);
    }

    public static MessageNetErrorDlg CreateYesNoValidation(string content, Action confirmEvent = null, Action cancelEvent = null, GameObject parent = null)
    {
        GameObject original = Resources.Load("Prefab/MessageDlg/MessageNetErrorDlg") as GameObject;
        if (parent == null) parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        GameObject go = NGUITools.AddChild(parent, original);
        go.transform.localPosition = original.transform.localPosition;

        MessageNetErrorDlg dlg = go.GetComponent<MessageNetErrorDlg>();
        // An empty label leaves the OK text unchanged; that button is hidden in YesNo mode.
        return dlg.SetContent(content)
            .SetType(ValidationType.YesNo)
            .SetConfirmEvent(confirmEvent, string.Empty)
            .SetCancelEvent(cancelEvent);
    }

    /// <summary>
    /// A non-empty value becomes the OK button text.
    /// </summary>
    public static MessageNetErrorDlg CreateYesValidation(string content, string value = "", Action confirmEvent = null, Action cancelEvent = null, GameObject parent = null)
    {
        GameObject original = Resources.Load("Prefab/MessageDlg/MessageNetErrorDlg") as GameObject;
        if (parent == null) parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        GameObject go = NGUITools.AddChild(parent, original);
        go.transform.localPosition = original.transform.localPosition;

        if (GuideManage.Instance != null)
        {
            GameObject comRootUI = GameObject.Find("ComRootUI(Clone)");
            if (comRootUI != null)
            {
                Transform okBtn = comRootUI.transform.Find("ComRootUICamera/ComAnchorCenter/MessageNetErrorDlg(Clone)/GlobalWindow/OK");
            }
            
        }

        MessageNetErrorDlg dlg = go.GetComponent<MessageNetErrorDlg>();
        return dlg.SetContent(content)
            .SetType(ValidationType.Yes)
            .SetConfirmEvent(confirmEvent,value)
            .SetCancelEvent(cancelEvent);
    }
}
