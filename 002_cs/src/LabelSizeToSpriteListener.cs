/*
 * Keeps a sprite sized to a label's width or height plus a margin, in edit mode as well as play
 * mode. The first Update records the sprite's starting position as a base point. Each later Update
 * with non-empty label text resizes the sprite and, when FromBottom is set, moves it relative to
 * that base.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LabelSizeToSpriteListener : MonoBehaviour
{
    public UILabel LabelToCheck;
    public UISprite SpriteToResize;
    public bool FromBottom;
    public bool Horizontal;
    public int SizeMargin = 72;
    public int PositionNormal = 0;

    bool m_initialise;
    Vector3 m_basePosition;

    void Start()
    {

    }

    /// <summary>
    /// In vertical mode the base is the sprite's bottom edge: its centre minus half its height,
    /// using integer division. For example, a sprite at y=100 with height 50 gives a base y of 75.
    /// PositionNormal is reset to 0 here, so any value set in the inspector is replaced on the
    /// first run.
    /// </summary>
    void Initialise()
    {
        if (Horizontal)
        {
            m_basePosition = SpriteToResize.transform.localPosition;
        }
        else
        {
            m_basePosition = SpriteToResize.transform.localPosition - new Vector3(0, SpriteToResize.height / 2, 0);
        }
        PositionNormal = 0;
        m_initialise = true;
    }

    void Update()
    {
        if (!m_initialise)
        {
            Initialise();
        }

        // Empty label text leaves the sprite unchanged.
        if (LabelToCheck.text.Length == 0)
        {
            return;
        }

        if (Horizontal)
        {
            SpriteToResize.width = LabelToCheck.width + SizeMargin;
            if (FromBottom)
            {
                // Horizontal mode keeps only the base y and places the sprite at x = -SizeMargin.
                SpriteToResize.transform.localPosition = new Vector3(-SizeMargin, m_basePosition.y, 0);
            }
        }
        else
        {
            SpriteToResize.height = LabelToCheck.height + SizeMargin;
            if (FromBottom)
            {
                // With PositionNormal 0 the centre sits half the new height above the base, so the
                // bottom edge stays fixed. For example, base y 75, label height 30 and margin 72
                // give height 102 and centre y 126.
                if (PositionNormal == 0)
                {
                    SpriteToResize.transform.localPosition = (m_basePosition + new Vector3(0, SpriteToResize.height / 2f, 0));
                }
                    if (PositionNormal == 1)
                {
                    SpriteToResize.transform.localPosition = (m_basePosition + new Vector3(0, SpriteToResize.height, 0));
                }
                if (PositionNormal == 2)
                {
                    SpriteToResize.transform.localPosition = m_basePosition + new Vector3(0, 650, 0) - new Vector3(0, SpriteToResize.height / 2f, 0);
                }
            }
        }
    }

}
