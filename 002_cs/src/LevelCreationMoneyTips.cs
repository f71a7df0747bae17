/*
 * Shows a tooltip for a currency. ShowTipsBoard activates the board and fills the name,
 * base-center storage cap and hourly production labels for gold, stone or steel. It then starts a
 * coroutine that resizes the background to fit the content. Hourly production is summed over every
 * mine of the matching type.
 */
using UnityEngine;
using System.Collections;
using Framework;
using cs;

public class LevelCreationMoneyTips : MonoBehaviour 
{
	public Transform content;

	public UILabel lbName;
	public UILabel lbCenterStore;
	public UILabel lbProduct;

	public void ShowTipsBoard(EnmCurrencyType type)
	{
	    gameObject.SetActive(true);
            // Any other currency type leaves all three labels unchanged.
            switch (type)
            {
                case EnmCurrencyType.GOLD:
				    lbName.text=GameTools.GetText("Money_Tips_5");
                    lbCenterStore.text = GameTools.GetText("Money_Tips_2")+PlayerItemsView.GetMaxStorage(BuildingType.BaseCenter, type);
                    lbProduct.text = GameTools.GetText("Money_Tips_4") + GetHourProduct(type);
                    break;
                case EnmCurrencyType.STONE:
				    lbName.text=GameTools.GetText("Money_Tips_6");
    				lbCenterStore.text = GameTools.GetText("Money_Tips_2")+PlayerItemsView.GetMaxStorage(BuildingType.BaseCenter, type);
                    lbProduct.text = GameTools.GetText("Money_Tips_4") + GetHourProduct(type);
                    break;
                case EnmCurrencyType.STEEL:
				    lbName.text=GameTools.GetText("Money_Tips_7");
    				lbCenterStore.text = GameTools.GetText("Money_Tips_2")+PlayerItemsView.GetMaxStorage(BuildingType.BaseCenter, type);
                    lbProduct.text = GameTools.GetText("Money_Tips_4") + GetHourProduct(type);
                    break;
            }
		StartCoroutine (layout ());
	}

	// layout tips
    private IEnumerator layout()
    {
        // Waits two frames before measuring, so the new label text is reflected in the widget
        // bounds.
        yield return 0;

        yield return 0;

        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform, content);
        UISprite background = GetComponent<UISprite>();

        // Pads the content by 60 horizontally and 30 vertically: content 200×40 gives a 260×70
        // background, and the content x is then set to −260 + 20 = −240.
        background.width = (int)bounds.size.x + 60;
        background.height = (int)bounds.size.y + 30;

        Vector3 pos = content.localPosition;
        pos.x = -background.width + 20;
        content.localPosition = pos;
    }

	private int GetHourProduct(EnmCurrencyType type)
    {
        // GoldMine is also the building type used for any currency not listed below.
        BuildingType buildingType = BuildingType.GoldMine;
        switch (type)
        {
            case EnmCurrencyType.GOLD:
                buildingType = BuildingType.GoldMine;
                break;
            case EnmCurrencyType.STONE:
                buildingType = BuildingType.StoneMine;
                break;
            case EnmCurrencyType.STEEL:
                buildingType = BuildingType.SteelMine;
                break;
        }

        BuildingsManager manager = Framework.GameKernel.Get<BuildingsManager>();
        var gameObjects = manager.GetBuildingByType(buildingType);

        int hourProduct = 0;
        foreach (BuildingData data in gameObjects)
        {
            // Each mine yields perUnit every perTime seconds, so per hour that is 3600 / perTime ×
            // perUnit, truncated for each building: perTime 60 and perUnit 5 give 300.
            hourProduct += (int)(3600f/data.perTime*data.perUnit);
        }

        return hourProduct;
    }
}
