/*
 * Drives one category tab of the achievement board. It shows an indicator when its category holds
 * an unlocked achievement and fills a progress bar with the completed share. On press it asks the
 * grid to switch to its category, and the grid then calls SetActive on every tab.
 */
using UnityEngine;
using Framework;

public class SuccesCatergoryButton : MonoBehaviour
{
    public SuccesCat        Category;
    public SuccesGridManager    Grid;

    public UISprite         IconSprite;
    public UISprite         IconSpriteBorder;
    public UISprite         Thumbnail;
    public UISprite         Outline;
    public UISprite         ProgressBar_BG;
    public UISprite         ProgressBar_FG;

    public UISlider         progressBar;

    public SuccesCatergoryButton   other_1;
    public SuccesCatergoryButton   other_2;

    public GameObject UnlockedItemIndicator;

    private bool            m_isActive;

    public SuccesCatergoryButton()
    {
    }

    public void OnEnable()
    {
        VerifyUnlockedAchievments();
    }

    public void VerifyUnlockedAchievments()
    {
        if (SuccesManager.Instance != null)
            UnlockedItemIndicator.SetActive(SuccesManager.Instance.HasUnlockedInCategory(Category));

        SetProgressBar();
    }

    public void OnPress(bool pressed)
    {
        // Ignores releases, and presses on the tab that is already selected.
        if (!pressed || m_isActive)
            return;

        AudioController.Play("Gui_TechTree_Slot_Focus");

        Grid.ShowCategory(Category);

        Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED",name);
    }

    public void SetActive(bool active)
    {
        m_isActive = active;

        // The selected tab's sprites move to depths above 1000 so they draw over the other tabs.
        IconSprite.depth        = ((active == false) ?  998 : 1020);
        IconSpriteBorder.depth  = ((active == false) ?  999 : 1021);
        Thumbnail.depth         = ((active == false) ?  96 : 1003);
        Outline.depth           = ((active == false) ?  94 : 1002);
        ProgressBar_BG.depth    = ((active == false) ?  150 : 1010);
        ProgressBar_FG.depth    = ((active == false) ?  153 : 1012);

        SetProgressBar();
    }

    private void SetProgressBar()
    {
        AchievementManager mgr = GameKernel.Get<AchievementManager>();

        // Completed over total for this category, e.g. 3 of 12 gives 0.25; a total of 0 makes the
        // float division give NaN or infinity instead of throwing.
        float progress = ((float)mgr.GetCompletedByType(Category)) / ((float)mgr.GetTotalByType(Category));

        progressBar.value = progress;
    }
}
