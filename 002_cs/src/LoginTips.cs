/*
 * Shows a localized one-line tip and animates one to three dots after it until hidden. m_bShowing
 * keeps a single animation coroutine alive, and that coroutine ends by itself once Hide clears
 * m_bShowed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LoginTips : MonoBehaviour
{
    public UILabel m_toolTipsText;
    string m_strText;
    bool m_bShowed;
    bool m_bShowing;

    public void Show(string text)
    {
        m_strText = text;
        m_strText = ResBinData.Instance.GetDictionary(m_strText);
        m_toolTipsText.text = m_strText;
        m_bShowed = true;
        gameObject.SetActive(true);
        if (!m_bShowing)
        {
            Framework.GameKernel.StartMonoCoroutine(ShowTipsAnimation());
        }
    }

    public void Hide()
    {
        m_bShowed = false;
        gameObject.SetActive(false);
    }

    IEnumerator ShowTipsAnimation()
    {
        m_bShowing = true;
        int i = 0;
        // Every 0.3 s the suffix steps through ".", "..", "..." and starts over, because i returns
        // to 0 after three.
        while (m_bShowed)
        {
            i += 1;
            switch (i)
            {
                case 1: m_toolTipsText.text = m_strText + "."; break;
                case 2: m_toolTipsText.text = m_strText + ".."; break;
                case 3: m_toolTipsText.text = m_strText + "..."; i = 0; break;
                default: break;
            }

            yield return new WaitForSeconds(0.3f);
        }
        m_bShowing = false;
    }
}
