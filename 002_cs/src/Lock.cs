/*
 * Switches a lock sprite between its unlockable feedback look and its normal look.
 * StartUnlockableFeedback swaps the sprite, resizes it to the atlas inner size, starts the scale
 * pulse and raises the depth to 50 after saving the old depth. StopUnlockableFeedback reverses
 * each of these steps.
 */
using UnityEngine;

public class Lock : MonoBehaviour
{
    private UISprite m_sprite;
    private int m_lastDepth;

    private void Awake()
    {
        m_sprite = GetComponent<UISprite>();
    }

    public void StartUnlockableFeedback()
    {
        m_sprite.spriteName = "Cell_0006";
        UIAtlas.Sprite atlasSprite = m_sprite.GetAtlasSprite();
        m_sprite.width = (int)atlasSprite.inner.width;
        m_sprite.height = (int)atlasSprite.inner.height;
        GetComponent<TweenScale>().enabled = true;
        // Saved so that StopUnlockableFeedback can restore the depth it had before feedback
        // started.
        m_lastDepth = m_sprite.depth;
        m_sprite.depth = 50;
    }

    public void StopUnlockableFeedback()
    {
        m_sprite.spriteName = "Cell_0004";
        UIAtlas.Sprite atlasSprite = m_sprite.GetAtlasSprite();
        m_sprite.width = (int)atlasSprite.inner.width;
        m_sprite.height = (int)atlasSprite.inner.height;
        GetComponent<TweenScale>().enabled = false;
        m_sprite.depth = m_lastDepth;
    }

    public void StopPulse()
    {
        GetComponent<TweenScale>().enabled = false;
    }

    public void StartPulse()
    {
        GetComponent<TweenScale>().enabled = true;
    }

}
