/*
 * Star button of the difficulty selector: InitData sets its number, and a click reselects the
 * difficulty itself and prices the unlock of the next difficulty.
 */
using UnityEngine;

public class TerritoryDifficultySelector : MonoBehaviour
{
    public int Difficulty;
    public UISprite DifficultyViewer;
    public UILabel IdText;
    public GameObject ChooseImg;
    public ShowDifficultySelector DifficultySelector;

    public int AreaLv;
    public int Index;
    public bool unLocked = false;

    public void InitData(int areaLv)
    {
        this.AreaLv = areaLv;
        IdText.text = areaLv.ToString();
    }
    public void OnClick()
    {
        // Ignored while the manager disables touch. Setting chooseLevel to -1 clears the level
        // highlights and switches to the price panel with AiId -1.
        if (DifficultySelector.manager.GetDisableTouch())
            return;
        DifficultySelector.SetChooseLevel(-1);
        DifficultySelector.RefreshStarsButton();
        DifficultySelector.ShowTerritoryPrise(true);
        DifficultySelector.SetTerritoryPriceData(DifficultySelector.manager.AreaId, AreaLv,-1);
    }

    //选中动画显示
    public void SetChooseState(bool choose)
    {
        // Both branches set the same scale and sprite, so only ChooseImg shows the selection.
        ChooseImg.SetActive(choose);

        if(choose){
            transform.localScale = new Vector3(1f, 1f, 1f);
            GetComponent<UISprite>().spriteName = "Switch_Map_0002";
        }
        else{
            transform.localScale = new Vector3(1f, 1f, 1f);
            GetComponent<UISprite>().spriteName = "Switch_Map_0002";
        }
    }
}
