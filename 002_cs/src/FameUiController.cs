/*
 * Fills the fame widgets handed to its constructor: medal sprites by id, the title sprite, and the
 * name labels inside the gold sprite group.
 */
using System.Collections.Generic;
using UnityEngine;

public class FameUiController {

    List<UISprite> m_medals;
    UILabel m_titleLabel;
    UISprite m_titleSprite;
    GameObject m_goldSprites;

    public FameUiController(List<UISprite> medals, UILabel titleLabel, UISprite titleSprite, GameObject GoldSprites)
    {
        m_medals = medals;
        m_titleLabel = titleLabel;
        m_titleSprite = titleSprite;
        m_goldSprites = GoldSprites;
    }

    /// <summary>
    /// Slots past the end of the supplied list, or holding id -1, are hidden; e.g. [3, -1] over
    /// three slots shows medal_3 and hides slots 2 and 3.
    /// </summary>
    public void InitialiseMedal(List<int> medals)
    {

        for (int i = 0; i < m_medals.Count; i++)
        {
            int medalId = -1;
            if (medals != null && medals.Count > i)
                medalId = medals[i];

            if (medalId != -1)
            {
                m_medals[i].spriteName = "medal_" + medalId;
                m_medals[i].gameObject.SetActive(true);
            }
            else
                m_medals[i].gameObject.SetActive(false);
        }

    }

    public void InitialiseTitle(int titleID)
    {
        // Title 0 clears the label and hides the sprite; any other id only shows the sprite and
        // sets no text.
        if (titleID == 0)
        {
            m_titleLabel.text = string.Empty;
            m_titleSprite.gameObject.SetActive(false);
        }
        else
        {
            m_titleSprite.gameObject.SetActive(true);
        }
    }

    public void InitialiseName(string name, bool setGold)
    {
        m_goldSprites.SetActive(setGold);
        // GetComponentsInChildren skips inactive objects by default, so the labels are written
        // only when setGold is true and the group is active in the hierarchy.
        foreach (UILabel labelName in m_goldSprites.GetComponentsInChildren<UILabel>())
        {
            labelName.text = name;
        }
    }
}
