/*
 * Switches a shop entry between its description view and its purchase view when the button is
 * released. With ShowInfo set, the info label and background are shown and the out-of-stock panel,
 * cost and box are hidden. With ShowInfo clear, the reverse happens and the parent ShopBranchUI is
 * asked to re-check whether the sale can be enabled.
 */
using UnityEngine;

public class ShopInfoPackButton : MonoBehaviour {

    public GameObject InfoTextLabel;
    public GameObject InfoBG;
    public GameObject OOSPanel;
    public GameObject CostObj;
    public GameObject ShopBox;
    public bool ShowInfo = false;

    public void OnPress(bool pressed)
    {
        // Acts only on release (pressed false), so one tap gives one switch.
        if (!pressed)
        {
            if (ShowInfo)
                AudioController.Play("Gui_Collection_Popup_Description_In");
            else
                AudioController.Play("Gui_Click_Gen");

            // Enable the info tab 
            SetInfoVisible(ShowInfo);
            if (ShowInfo == false)
                GetComponentInParent<ShopBranchUI>().CheckSaleEnable(true);
        }       
    }

    public void SetInfoVisible(bool visible)
    {
        InfoTextLabel.SetActive(visible);
        InfoBG.SetActive(visible);
        OOSPanel.SetActive(!visible);
        CostObj.SetActive(!visible);
        ShopBox.SetActive(!visible);
    }
}
