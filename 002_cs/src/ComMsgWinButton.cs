/*
 * A message-window button that stays visible only when given a non-empty label, and forwards
 * clicks to ClickEvent.
 */
using System;
using UnityEngine;

public class ComMsgWinButton : MonoBehaviour
{
    private UISprite m_bakSpr;

    private UILabel m_label;

    public Action ClickEvent;

    void Awake()
    {
        m_label = GetComponentInChildren<UILabel>();
        m_bakSpr = GetComponentInChildren<UISprite>();
    }

    public int Depth
    {
        set
        {
            m_bakSpr.depth = value;
            m_label.depth = value + 1;
        }

    }

    public void Init(string name, Action callBack)
    {
        if (!string.IsNullOrEmpty(name))
        {
            gameObject.SetActive(true);
            m_label.text = name;
            // Adds rather than replaces, so calling Init again piles up callbacks. An empty name
            // hides the button and leaves the handlers unchanged.
            ClickEvent += callBack;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        if (ClickEvent != null)
        {
            ClickEvent();
        }
    }

}
