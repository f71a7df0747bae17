/*
 * Owns the achievement list grid and its three category tabs. Containers caches one board per
 * success id; SuccesManager.BuildAchievementView fills and reuses it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuccesGridManager : MonoBehaviour
{
    public Dictionary<string, SuccessUIContainer>    Containers; 
    public SuccesCatergoryButton     AttBtn;
    public SuccesCatergoryButton     DefBtn;
    public SuccesCatergoryButton     ProBtn;

    void Awake()
    {
        Containers = new Dictionary<string, SuccessUIContainer>();
    }

    public void ShowCategory(SuccesCat category)
    {
        UIDraggablePanel diaryPanel = gameObject.GetComponentInParent<UIDraggablePanel>();
        // Does nothing unless the grid sits under a UIDraggablePanel.
        if (diaryPanel == null)
            return;

        AttBtn.SetActive(category == SuccesCat.Attack);
        DefBtn.SetActive(category == SuccesCat.Defence);
        ProBtn.SetActive(category == SuccesCat.Progress);

        SuccesManager.Instance.BuildAchievementView(category);
        
        // The grid is repositioned and the scroll panel reset after board visibility changes, so
        // the layout follows the new set of visible boards.
        GetComponent<UIGrid>().repositionNow = true;
        diaryPanel.ResetPosition();
    }

    public void VerifyUnlockedAchievment()
    {
        AttBtn.VerifyUnlockedAchievments();
        DefBtn.VerifyUnlockedAchievments();
        ProBtn.VerifyUnlockedAchievments();
    }
}
