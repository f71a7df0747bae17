/*
 * Category tab button. A press plays a focus sound and asks the grid manager to show this button's
 * category, unless the tab is already active. SetActive records the active flag and raises the
 * widget depths so that an active tab draws above inactive ones.
 */
using UnityEngine;

public class BossCatergoryButton : MonoBehaviour
{
    public BossCat Category;
    public BossGridManager Grid;
    public UISprite IconSprite;
    public UISprite IconSpriteBorder;
    public UISprite Thumbnail;
    public UISprite Outline;
    public UISprite ProgressBar_BG;
    public UISprite ProgressBar_FG;
    public BossCatergoryButton other_1;
    public BossCatergoryButton other_2;
    public GameObject UnlockedItemIndicator;

    private bool m_isActive = false;

    public void OnEnable()
    {
        VerifyUnlockedAchievments();
    }

    public void VerifyUnlockedAchievments()
    {
    }

    public void OnPress(bool pressed)
    {
        if (!pressed) return;
        // A tab that is already active ignores presses, so pressing it again neither replays the
        // sound nor requests the list again.
        if (m_isActive) return;

        AudioController.Play("Gui_TechTree_Slot_Focus");
        Grid.ShowCategory(Category);
    }

    public void SetActive(bool active)
    {
        m_isActive = active;

        IconSprite.depth = !active ? 998 : 1020;
        IconSpriteBorder.depth = !active ? 999 : 1021;
        Thumbnail.depth = !active ? 96 : 1003;
        Outline.depth = !active ? 94 : 1002;
        ProgressBar_BG.depth = !active ? 150 : 1010;
        // The foreground always sits one depth above its background: 151 when inactive, 1011 when
        // active.
        ProgressBar_FG.depth = ProgressBar_BG.depth + 1;
    }
}
