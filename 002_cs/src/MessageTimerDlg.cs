/*
 * Shows a dialog with a title, body text and a countdown clock, built from a prefab and set up
 * through chained setters that each return the same instance. Update drains the remaining seconds
 * by frame time, while updateTime, started by SetTime, redraws the clock label once per second.
 * The repeating call stops once the count drops below zero, or when the dialog is destroyed.
 * Either button runs its optional callback and then destroys the dialog's GameObject.
 */
using System;
using UnityEngine;

public class MessageTimerDlg : MonoBehaviour
{
    public UILabel lbTitle, lbContent, lbTime;

    Action _confirmHandler;
    Action _cancelHandler;

    /// <summary>
    /// Shows one shared overlay over the UI during network calls: a mask plus a spinner for pending
    /// requests, and a timeout panel. A static count of outstanding requests, raised by ShowWaiting
    /// and lowered by HideWaitingUI, drives UpdateShowWaiting. That method shows the waiting state
    /// while the count is positive and waiting is enabled, and hides it otherwise. After
    /// ShowTimeout, callers poll CheckClicked, which reports a click once and hides the overlay.
    /// The click comes from the user or, with auto reconnect on, from a timer. The overlay is
    /// created on first need and survives scene loads.
    /// </summary>
    float _seconds;

    void Update()
    {
        if (_seconds > 0)
        {
            // Frame time can overshoot past zero. For example, 0.02 left minus a 0.033 frame gives
            // -0.013, and that negative value is what makes updateTime stop.
            _seconds -= Time.deltaTime;
        }
    }

    void OnDestroy()
    {
        // Stops the repeating label refresh so it does not keep running after the dialog is gone.
        CancelInvoke("updateTime");
    }

    public MessageTimerDlg SetTitle(string title)
    {
        lbTitle.text = title;
        return this;
    }

    public MessageTimerDlg SetContent(string content)
    {
        lbContent.text = content;
        return this;
    }

    public MessageTimerDlg SetTime(float seconds)
    {
        _seconds = seconds;
        // A zero delay draws the starting value immediately, then the label refreshes every
        // second.
        InvokeRepeating("updateTime", 0, 1.0f);
        return this;
    }


    void updateTime()
    {
        if (_seconds >= 0)
        {
            lbTime.text = GameTools.SecondsToTimeString(_seconds, "HH:mm:ss");
        }
        else
        {
            CancelInvoke("updateTime");
        }
    }

    public MessageTimerDlg SetConfirmEvent(Action confirmEvent)
    {
        _confirmHandler = confirmEvent;

        return this;
    }

    public MessageTimerDlg SetCancelEvent(Action cancelEvent)
    {
        _cancelHandler = cancelEvent;

        return this;
    }

    public void OnConfirmClick()
    {
        if (_confirmHandler != null)
            _confirmHandler();

        Destroy(this.gameObject);
    }

    public void OnCancelClick()
    {
        if (_cancelHandler != null)
            _cancelHandler();

        Destroy(this.gameObject);
    }

    public static MessageTimerDlg Create(string title, string content, float seconds, Action confirmEvent = null, Action cancelEvent = null, GameObject parent=null)
    {
        // The prefab is loaded on every call, and when no parent is given the dialog goes under
        // the center UI anchor.
        GameObject prefab = Resources.Load("Prefab/MessageDlg/MessageTimerDlg") as GameObject;
        
        if (parent == null){
            parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        }
        

        GameObject dialogObject = NGUITools.AddChild(parent, prefab);
        // Keeps the prefab's own local offset instead of the position the new child gets from
        // AddChild.
        dialogObject.transform.localPosition = prefab.transform.localPosition;
        MessageTimerDlg dlg = dialogObject.GetComponent<MessageTimerDlg>();

        return dlg.SetTitle(title).SetContent(content).SetTime(seconds).SetConfirmEvent(confirmEvent).SetCancelEvent(cancelEvent);
    }
}
