/*
 * Shows a notice text on a panel. The login notice fades in; the map notice appears at full
 * opacity. The callback passed with the login notice is called with true once, when CloseNotice
 * hides the panel, and is then cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoticeSystemUI : MonoBehaviour
{
    public UIPanel m_panel;
    public UILabel m_content;

    private System.Action<bool> m_bCallback;

    public IEnumerator StartAnimation(float delay = 2.0f)
    {
        // 30 frames of 0.033 take the alpha from 0 to 0.99.
        for (int i = 0; i < 30; ++i)
        {
            m_panel.alpha += 0.033f;
            yield return null;
        }
    }

    public void ShowNoticeInLogin(string strContent, System.Action<bool> callback)
    {
        m_bCallback = callback;
        m_content.text = strContent;
        m_panel.gameObject.SetActive(true);
        m_panel.alpha = 0;
        StartCoroutine(StartAnimation());
    }

    public void ShowNoticeInMap(string strContent)
    {
        m_content.text = strContent;
        m_panel.gameObject.SetActive(true);
        // Leaves m_bCallback untouched, so a pending login callback still fires on the next close.
        m_panel.alpha = 1f;
    }

    public void CloseNotice()
    {
        m_panel.gameObject.SetActive(false);
        if(m_bCallback != null)
        {
            m_bCallback(true);
            m_bCallback = null;
        }
    }
}
