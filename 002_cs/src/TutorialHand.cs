/*
 * Resets the UI line at start; ActivateLineDrawing sets a flag after a 0.1 second delay, and
 * Update returns early until that flag is set.
 */
using Framework;
using System.Collections;
using UnityEngine;

public class TutorialHand : MonoBehaviour
{
    public TutorialHand()
    { }

    bool m_drawLine = false;


    void Start()
    {
        UI.Instance.ResetLine();
    }

    void Update()
    {
        if (!m_drawLine) return;
    }

    void ActivateLineDrawing()
    {
        StartCoroutine(WaitToDraw());
    }

    IEnumerator WaitToDraw()
    {
        yield return new WaitForSeconds(0.1f);
        m_drawLine = true;
    }
}
