/*
 * Cycles through a set of UITextures, showing one at a time and advancing every swappeTime seconds
 * of real time. Awake gives each texture's material two colors plus the mask and main texture
 * found at the same list index. It also fades and bumps DividePanel in, if one is set, and shows
 * texture 0. Update activates the next texture when the interval passes. The previous texture is
 * hidden at once on the first swap; after that it is hidden on the next frame that falls inside
 * the interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutoSpriteSwapper : MonoBehaviour
{
    public GameObject DividePanel;
    public List<Texture2D> Sprites;
    public List<Texture2D> Maskes;
    public List<UITexture> UITextures;

    public float swappeTime = 0;
    int m_totalTexturesCount = 0;
    private float m_lastTimeSwap;
    private int m_currentTextureIndex = 0;

    // Use this for initialization
    public void Awake()
    {
        m_lastTimeSwap = Time.realtimeSinceStartup;
        int index = 0;

        foreach (var item in UITextures)
        {
            item.material.SetColor("_MyColor", GameTools.EnemyColor);
            item.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
            // Maskes and Sprites are read at each UITexture's index, so both lists need at least
            // as many entries as UITextures.
            item.material.SetTexture("_MaskTex", Maskes[index]);
            item.material.SetTexture("_MainTex", Sprites[index]);
            index++;
        }

        m_totalTexturesCount = index;

        if (DividePanel != null)
        {
            TweenAlpha.Begin(DividePanel, .1f, 1);

            GenericTool.TweenScaleBump(DividePanel, Vector3.one * 1.3f, .3f, 1.4f, .9f);
        }
        SetTexture(0, true);

    }

    private int m_lastTextureIndex = -1;
    private bool m_initialised = false;


    // Update is called once per frame
    void Update()
    {
        if (Time.realtimeSinceStartup > m_lastTimeSwap + swappeTime)
        {
            m_lastTimeSwap = Time.realtimeSinceStartup;
            m_lastTextureIndex = m_currentTextureIndex;
            // Wraps around: with 3 textures the order runs 0, 1, 2, 0.
            m_currentTextureIndex = (m_currentTextureIndex + 1) % m_totalTexturesCount;

            SetTexture(m_currentTextureIndex, true);

            if (!m_initialised)
            {
                SetTexture(m_lastTextureIndex, false);
                m_lastTextureIndex = -1;
                m_initialised = true;
            }
        }
        else
        {
            if (m_lastTextureIndex != -1)
            {
                SetTexture(m_lastTextureIndex, false);
                m_lastTextureIndex = -1;
            }
        }

    }

    private void SetTexture(int index, bool enable)
    {
        UITextures[index].gameObject.SetActive(enable);
    }
}
