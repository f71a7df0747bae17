/*
 * An animated tip ribbon. Show slides it up into place and starts a loop that pulses the timer
 * icon and swaps the tip text; Hide stops that loop and deactivates the ribbon. m_bShow makes
 * repeated Show or Hide calls do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToolTipRibbon : MonoBehaviour
{
    public UILabel m_toolTipsText;
    public GameObject ToolTipTimer;
    /// <summary>
    /// These hold the real times of the last icon pulse and the last text change. Both start at 0,
    /// so the first loop pass usually changes both at once.
    /// </summary>
    private float m_lastLoadingChange = 0f;
    private int m_currentIndex = 0;
    private float m_lastLoadingText = 0f;
    private int m_currentIndexText = 0;

    private bool m_bShow = false;

    private List<string> Tips = new List<string>()
    {
        "Tip_14",
        "Tip_15",
        "Tip_16",
        "Tip_Test",
    };

    public void Show()
    {
        if (m_bShow)
        {
            return;
        }

        gameObject.SetActive(true);
        m_bShow = true;
        StartCoroutine(ShowTipsAnimation());
    }

    public void Hide()
    {
        if (m_bShow)
        {
            StopAllCoroutines();
            gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    IEnumerator ShowTipsAnimation()
    {
        Vector3 expectedPosition = gameObject.transform.localPosition;
        // The ribbon starts 100 units below its current local position and tweens back up over 0.3
        // s; the added keys raise the curve to 1.25 at 0.6 and 0.9 at 0.9.
        Vector3 originalPosition = new Vector3(expectedPosition.x, expectedPosition.y - 100, 0);

        gameObject.SetActive(true);
        gameObject.transform.localPosition = originalPosition;
        TweenPosition tweener = TweenPosition.Begin(gameObject, 0.3f, expectedPosition);
        tweener.ignoreTimeScale = false;
        tweener.from = originalPosition;
        tweener.animationCurve.AddKey(0.6f, 1.25f);
        tweener.animationCurve.AddKey(0.9f, 0.9f);

        while (m_bShow && ToolTipTimer != null && ToolTipTimer.transform != null)
        {
            if (Time.realtimeSinceStartup - m_lastLoadingChange > 0.1f)
            {
                m_lastLoadingChange = Time.realtimeSinceStartup;
                m_currentIndex += 1;
                // Odd ticks give scale 1 and even ticks 1.5, so the icon pulses on each pass that
                // comes more than 0.1 s after the last pulse.
                float size = m_currentIndex % 2 == 1 ? 1f : 1.5f;
                ToolTipTimer.transform.localScale = Vector3.one * size;
            }
            if (Time.realtimeSinceStartup - m_lastLoadingText > 1.5f)
            {
                m_lastLoadingText = Time.realtimeSinceStartup;
                m_currentIndexText += 1;
                // Random.value times the count, truncated, picks the key; e.g. 0.6 × 4 = 2.4 gives
                // "Tip_16".
                m_toolTipsText.text = Tips[(int)(UnityEngine.Random.value * Tips.Count)];
            }
            yield return new WaitForSeconds(0.1f);
        }

        // This line is reached only when ToolTipTimer is gone, because Hide stops the coroutine
        // before m_bShow can end the loop.
        gameObject.SetActive(false);
    }
}
