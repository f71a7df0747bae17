using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a flipbook on an NGUI sprite by stepping through sprite names every Frequency seconds,
/// either looping or stopping.
/// </summary>
public class NGUIAnimable : MonoBehaviour
{
    public List<string> Sprites;
    public float Frequency;
    public bool Loop = true;
    private int m_currentSprite;

    private UISprite m_sprite;

    private void Start()
    {
        m_sprite = GetComponent<UISprite>();
        // Start caches the UISprite before the coroutine reads it.
        StartCoroutine(UpdateAnimation());
    }
    
    private IEnumerator UpdateAnimation()
    {
        while (gameObject != null)
        {
            // With 3 sprites and Loop off, it shows names 0, 1 and 2. After showing 2 the index
            // reaches 3, so the coroutine ends without waiting and the last frame stays on screen.
            m_sprite.spriteName = Sprites[m_currentSprite];
            m_currentSprite++;
            if (m_currentSprite >= Sprites.Count)
            {
                if (!Loop)
                    yield break;

                // With Loop on, the index wraps to 0 and the wait still happens before the first
                // frame is shown again.
                m_currentSprite = 0;
            }
            

            yield return new WaitForSeconds(Frequency);
        }
    }
}
