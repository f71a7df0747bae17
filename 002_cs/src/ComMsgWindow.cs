/*
 * Builds a message box from a prefab, with a title, a text and either a left/right button pair or
 * a single middle button. Each public Show overload calls LoadWindow to create the window and fill
 * its labels, then InitButton to give all three buttons a label and a callback, passing null for
 * the unused ones. Awake points every button's ClickEvent at OnClick. While AutoClose is true,
 * which is the default, any button press therefore destroys the whole window; set it false to keep
 * the window open and call Close yourself.
 */
using System;
using UnityEngine;

public class ComMsgWindow : MonoBehaviour
{
    [SerializeField] private UILabel            m_title;
    [SerializeField] private UILabel            m_text;
    [SerializeField] private ComMsgWinButton    m_btnL;
    [SerializeField] private ComMsgWinButton    m_btnR;
    [SerializeField] private ComMsgWinButton    m_btnM;

    /// <summary>
    /// Read only in OnClick, so changing it after Show affects the next press.
    /// </summary>
    private bool m_autoClose = true;
    public bool AutoClose { set { m_autoClose = value; } get { return m_autoClose; } }

    public static ComMsgWindow Show(
        GameObject  parent,
        string      title,
        string      text,
        string      LbtnLabel,
        string      RbtnLabel,
        Action      LbtnCB,
        Action      RbtnCB)
    {
        ComMsgWindow window = LoadWindow(parent, title, text);
        window.InitButton(LbtnLabel, RbtnLabel, null, LbtnCB, RbtnCB, null);
        return window;
    }

    /// <summary>
    /// Without a parent, the window goes under the center anchor of ComRootUI, which creates that
    /// root on first use.
    /// </summary>
    public static ComMsgWindow Show(
        string      title,
        string      text,
        string      LbtnLabel,
        string      RbtnLabel,
        Action      LbtnCB,
        Action      RbtnCB)
    {
        ComMsgWindow window = LoadWindow(null, title, text);
        window.InitButton(LbtnLabel, RbtnLabel, null, LbtnCB, RbtnCB, null);
        return window;
    }

    /// <summary>
    /// Single-button form: only the middle button gets a label and a callback; left and right get
    /// null for both.
    /// </summary>
    public static ComMsgWindow Show(
        GameObject  parent,
        string      title,
        string      text,
        string      btnLabel,
        Action      btnCB)
    {
        ComMsgWindow window = LoadWindow(parent, title, text);
        window.InitButton(null, null, btnLabel, null, null, btnCB);
        return window;
    }

    public static ComMsgWindow Show(
        string      title,
        string      text,
        string      btnLabel,
        Action      btnCB)
    {
        ComMsgWindow window = LoadWindow(null, title, text);
        window.InitButton(null, null, btnLabel, null, null, btnCB);
        return window;
    }

    private static ComMsgWindow LoadWindow(GameObject parent, string title, string text)
    {
        GameObject res = Resources.Load("UI/Common/ComMsgWindow") as GameObject;

        Vector3 position = res.transform.localPosition;

        GameObject windowObject;
        if (parent != null)
        {
            windowObject = NGUITools.AddChild(parent, res);
        }
        else
        {
            windowObject = NGUITools.AddChild(ComRootUI.Instance.GetAnchor(), res);
        }

        // AddChild places the copy at the parent's origin, so this puts back the offset authored
        // in the prefab.
        windowObject.transform.localPosition = position;
        ComMsgWindow window = windowObject.GetComponent<ComMsgWindow>();
        window.m_title.text = title;
        window.m_text.text = text;
        return window;
    }

    void Awake()
    {
        m_btnL.ClickEvent = OnClick;
        m_btnR.ClickEvent = OnClick;
        m_btnM.ClickEvent = OnClick;
    }

    private void InitButton(
        string LbtnLabel,
        string RbtnLabel,
        string MbtnLabel,
        Action LbtnCB,
        Action RbtnCB,
        Action MbtnCB)
    {
        m_btnL.Init(LbtnLabel, LbtnCB);
        m_btnR.Init(RbtnLabel, RbtnCB);
        m_btnM.Init(MbtnLabel, MbtnCB);
    }

    private void OnClick()
    {
        if (m_autoClose)
            Close();
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }
}
