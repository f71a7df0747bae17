/*
 * Tab button for one activity category. Pressing it asks the grid to show that category, and the
 * grid then calls SetActive to raise or restore the tab's sprite depths. Whenever it is enabled,
 * it shows an indicator if its category has an Unlocked activity.
 */
using cs;
using Framework;
using UnityEngine;

public class ActivityCatergoryButton : MonoBehaviour
{
    public ActivityGridManager Grid;
    public EnmActConType Category;
    public UISprite IconSprite;
    public UISprite IconSpriteBorder;
    public UISprite Thumbnail;
    public UISprite Outline;
    public UISprite TitleBoard;
    public ActivityCatergoryButton other_1;
    public GameObject UnlockedItemIndicator;

    bool m_isActive = false;

    public void OnEnable()
    {
        VerifyUnlockedActivity();
    }

    public void VerifyUnlockedActivity()
    {
        ActivitySystem system = GameKernel.Get<ActivitySystem>();
        UnlockedItemIndicator.SetActive(system.IsPastille(Category));
    }

    public void OnPress(bool pressed)
    {
        if (!pressed)
            return;
        // Pressing the tab that is already active does nothing, which avoids a rebuild and a
        // repeated sound.
        if (m_isActive)
            return;

        AudioController.Play("Gui_TechTree_Slot_Focus");

        Grid.ShowCategory(Category);
    }

    public void SetActive(bool active)
    {
        m_isActive = active;
        // The active tab's sprites get higher depths so they draw above the other tab. For
        // example, the icon depth of 998 becomes 1020.
        IconSprite.depth = active ? 998 + 22 : 998;
        IconSpriteBorder.depth = active ? 999 + 22 : 999;
        Thumbnail.depth = active ? 96 + 907 : 96;
        Outline.depth = active ? 94 + 908 : 94;
        TitleBoard.depth = active ? 997 + 7 : 997;
    }
}
