/*
 * Confirmation popup for a shop purchase. ShopRootUI activates it and calls PreparFromBranch,
 * which stores the branch and fills the cost button. Accept and Deny play a sound and then invoke
 * the Validate and Refuse delegates. Awake sets these delegates to handlers that either buy
 * through the stored branch or re-enable the boosters of its grid, then hide the window.
 */
using UnityEngine;


using System;
 
public class ShopValidationWindow : MonoBehaviour
{
    /// <summary>
    /// Set only by PreparFromBranch; DefaultAccept needs it to have been called first.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public ShopBranchUI CurrentShopBranch;

    /// <summary>
    /// Awake runs once per object and assigns the defaults, so replacing these delegates only takes
    /// effect if done after the first activation.
    /// </summary>
    public ButtonValidate.PressedAction Validate;
    public ButtonValidate.PressedAction Refuse;

    public UISprite MoneySprite;

    public UILabel YesButtonLabel;
    public UILabel Title, Description;


    public GameObject YesButton;
    public GameObject YesMoneyButton;

    public GameObject GlobalWindow; 

    public void Awake()
    {
        Validate = DefaultAccept;
        Refuse = DefaultRefuse;

        Bump();
    }

    public void Bump()
    {
        GenericTool.TweenScaleBump(GlobalWindow, Vector3.one, 0.3f, 1.2f, 0.9f);
        AudioController.Play("Gui_Shop_Popup_In");
    }

    public void Accept()
    {
        AudioController.Play("Gui_Shop_Popup_Yes");
        AudioController.Stop("Amb_Wind01_Lp");
        Validate();
    }

    public void Deny()
    {
        AudioController.Play("Gui_Shop_Popup_No");
        Refuse();
    }

    public void PreparFromBranch(ShopBranchUI branch)
    {
        CurrentShopBranch = branch;
        // Shows the priced yes button and hides the plain one.
        SetMoneyButton(true);
        SetMoneySprite(branch.IsWeakCost());
        SetMoneyLabel(branch.GetCost());
        ChangeText(string.Empty, "SCA1"); // Default one atm
    }

    public void SetMoneyLabel(string cost)
    {
        YesButtonLabel.GetComponent<UILabel>().text = cost; 
    }

    public void SetMoneyButton(bool activate)
    {
        // The two yes buttons are always opposite: exactly one is active.
        YesButton.SetActive(!activate);
        YesMoneyButton.SetActive(activate);
    }

    public void SetMoneySprite(bool isWeak)
    {
        if (isWeak)
            MoneySprite.spriteName = "Weak_currency";
        else
            MoneySprite.spriteName = "Strong_currency";
    }

    public void ChangeText(string title, string newText)
    {
        Title.OriginalText = title;
        Description.OriginalText = newText;
    }

	public void EnableWindow(bool b)
	{
		GlobalWindow.SetActive( b );
	}


    #region Default Actions
    private void DefaultAccept()
    {
        CurrentShopBranch.BuyFakeCurrencyPack();
        CloseWindow();
    }

    private void DefaultRefuse()
    {
        CloseWindow();
        // Refusing re-enables every booster in the ShopGridManager found among the branch's
        // parents.
        if (CurrentShopBranch != null)
            NGUITools.FindInParents<ShopGridManager>(CurrentShopBranch.gameObject).EnableAllBooster(true);
    }
    #endregion

    private void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
