/*
 * Shows a confirmation dialog that asks for a plain yes/no, a single OK, or a payment in one
 * currency. A factory picks the prefab, parents it under the centre anchor by default, stores the
 * currency and cost, then chains SetContent, SetCost, SetType and the event setters. SetType
 * decides which of the four buttons are shown, and SetCost tints the price red when the player's
 * stock is below it. A missing confirm or cancel handler is replaced by OnClose, so the button
 * still closes the dialog.
 */
using System;
using UnityEngine;

public class MessageValidationDlg : MonoBehaviour
{
    /// <summary>
    /// Chooses the visible buttons in SetType: Pay shows No plus the priced yes button, YesNo shows
    /// No and Yes, Yes shows only OK, and None shows no button.
    /// </summary>
    public enum ValidationType
    {
        None,
        Pay,
        YesNo,
        Yes,
    }
    public enum PurchaseType
    {
        None,
        Gold,
        Diamond,
        Stone,
        Steel,
        Honor,
    }

    /// <summary>
    /// Currency and cost used by IsEnough; only CreatePayValidation assigns them, so other dialogs
    /// keep None and 0.
    /// </summary>
    private PurchaseType m_type;

    private int m_costNum;

    public UILayoutGroup LayoutGroup;

    public UISprite MoneySprite;

    public UILabel YesButtonLabel, YesLabel, Description;

    public GameObject NoButton,YesButton,YesMoneyButton,OKButton;

    public UILabel OKLabel;

    public GameObject GlobalWindow;

    Action _confirmHandler, _cancelHandler;

    public void Awake()
    {
        Bump();
    }

    public void Bump()
    {
        // Scale bump of the window plus an opening sound, run once from Awake when the prefab is
        // instantiated.
        GenericTool.TweenScaleBump(GlobalWindow, Vector3.one, 0.3f, 1.2f, 0.9f);

        AudioController.Play("Gui_Shop_Popup_In");
    }

    /// <summary>
    /// Compares the player's amount of the selected currency with m_costNum. None, Gold and any
    /// other type without a case keep the initial true, so only Diamond, Steel, Honor and Stone can
    /// report a shortfall.
    /// </summary>
    private bool IsEnough()
    {
        bool b = true;

        switch (m_type)
        {
            case PurchaseType.None:
                b = true;
                break;

            case PurchaseType.Diamond:
                b = DataCenter.Instance.itemData.Diamond >= m_costNum;
                break;

            case PurchaseType.Steel:
                b = DataCenter.Instance.itemData.Steel >= m_costNum;
                break;

            case PurchaseType.Honor:
                b = DataCenter.Instance.itemData.Honor >= m_costNum;
                break;

            case PurchaseType.Stone:
                b = DataCenter.Instance.itemData.Stone >= m_costNum;
                break;
        }

        return b;
    }

    public void OnConfirmClick()
    {
        if (_confirmHandler != null)
        {
            AudioController.Play("Gui_Shop_Popup_Yes");
            AudioController.Stop("Amb_Wind01_Lp");

            // The dialog is destroyed before the handler runs; Unity removes the object only at
            // the end of the frame, so the handler still executes.
            OnClose();
            _confirmHandler();
        }
    }

    /// <summary>
    /// Unlike confirm, cancel does not close the dialog itself. The default handler OnClose does,
    /// but a cancel handler passed in by the caller must close the dialog if it should disappear.
    /// </summary>
    public void OnCancelClick()
    {
        if (_cancelHandler != null)
        {
            AudioController.Play("Gui_Shop_Popup_No");

			_cancelHandler();
        }
    }

    public MessageValidationDlg SetContent(string des)
    {
        Description.OriginalText = des;
        return this;
    }

    public MessageValidationDlg SetYesButLabel(string text)
    {
        YesLabel.OriginalText = text;
        return this;
    }

    public MessageValidationDlg SetType(ValidationType validaType, PurchaseType purtype = PurchaseType.None)
    {
        // Every button is hidden first, so a repeated SetType call never leaves buttons from the
        // previous type visible.
        NoButton.SetActive(false);
        YesButton.SetActive(false);
        YesMoneyButton.SetActive(false);
        OKButton.SetActive(false);

        switch (validaType)
        {
            case ValidationType.Pay:
                NoButton.SetActive(true);
                YesMoneyButton.SetActive(true);
                if (purtype == PurchaseType.Gold)
                {
                    MoneySprite.spriteName = "Weak_currency";
                }
                else if (purtype == PurchaseType.Diamond)
                {
                    MoneySprite.spriteName = "Strong_currency";
                }
                else if (purtype == PurchaseType.Honor)
                {
                    MoneySprite.spriteName = "Integral";
                }
                else if (purtype == PurchaseType.Steel)
                {
                    MoneySprite.spriteName = "icon_metal";
                }
                else if (purtype == PurchaseType.Stone)
                {
                    MoneySprite.spriteName = "icon_water";
                }
                // After the currency icon changes, the layout is rebuilt and the group is shifted
                // so its bounds are centred on x = 0. For example, a bounds centre at x = 30 moves
                // the group to x = -30, and y is reset to 0.
                LayoutGroup.UpdateLayout();
                Bounds bounds = LayoutGroup.GetBounds();
                LayoutGroup.transform.localPosition = new Vector3(-bounds.center.x, 0);
                break;

            case ValidationType.YesNo:
                NoButton.SetActive(true);
                YesButton.SetActive(true);
                break;

            case ValidationType.Yes:
                OKButton.SetActive(true);
                break;
        }

        return this;
    }

    public MessageValidationDlg SetCost(int cost)
    {
        // Relies on m_type and m_costNum already being set; the shown text uses the cost argument.
        // Example: a Steel cost of 50 with 30 steel in stock gives a red "50".
        string c = (IsEnough() == false) ? GameTools.DrawStringColor(cost.ToString(), STRING_COLOR.RED) : cost.ToString();
        YesButtonLabel.GetComponent<UILabel>().text = c;
        return this;
    }
    public MessageValidationDlg SetConfirmEvent(Action confirmEvent, string value = "")
    {
        // An empty value leaves the OK label as the prefab defines it.
        if (!string.IsNullOrEmpty(value))
        {
            OKLabel.text = value;
        }

        // A null handler falls back to OnClose, which is why OnConfirmClick always finds a handler
        // after the factories run.
        _confirmHandler = confirmEvent != null ? confirmEvent : OnClose;

        return this;
    }

    public MessageValidationDlg SetCancelEvent(Action cancelEvent)
    {
        _cancelHandler = cancelEvent != null ? cancelEvent : OnClose;

        return this;
    }

    public void OnClose()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    ///   启用/屏蔽主窗口
    /// </summary>
    /// <param name="b"> 是否启用窗口 </param>
    public void EnableWindow(bool b)
    {
        GlobalWindow.SetActive(b);
    }

    public static MessageValidationDlg CreatePayValidation(string title, string content, PurchaseType type, int CostNum, Action confirmEvent = null, Action cancelEvent = null, GameObject parent = null)
    {
        GameObject tmp;

        // Diamond payments use their own prefab; every other currency, including None, uses the
        // standard one.
        switch (type)
        {
            case PurchaseType.Diamond:
                tmp = Resources.Load("Prefab/MessageDlg/MessageValidationDlgTypeOne") as GameObject;
                break;

            default:
                tmp = Resources.Load("Prefab/MessageDlg/MessageValidationDlg") as GameObject;
                break;

        }

        if (parent == null)
        {
            parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        }


        GameObject obj = NGUITools.AddChild(parent, tmp);
        obj.transform.localPosition = tmp.transform.localPosition;
        MessageValidationDlg dlg = obj.GetComponent<MessageValidationDlg>();
        dlg.m_type = type;
        dlg.m_costNum = CostNum;

        // A zero or negative cost turns the payment into a plain yes/no question with no price or
        // currency icon.
        if (CostNum <= 0)
        {
            return dlg.SetContent(content).SetType(ValidationType.YesNo).SetConfirmEvent(confirmEvent, string.Empty).SetCancelEvent(cancelEvent);
        }
        else
        {
            return dlg.SetContent(content).SetCost(CostNum).SetType(ValidationType.Pay, type).SetConfirmEvent(confirmEvent, string.Empty).SetCancelEvent(cancelEvent);
        }
    }

    public static MessageValidationDlg CreateYesNoValidation(string title, string content, Action confirmEvent = null, Action cancelEvent = null, GameObject parent=null)
    {
        GameObject tmp = Resources.Load("Prefab/MessageDlg/MessageValidationDlg") as GameObject;

        if (parent == null){
            parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        }

        GameObject obj = NGUITools.AddChild(parent, tmp);
        obj.transform.localPosition = tmp.transform.localPosition;
        MessageValidationDlg dlg = obj.GetComponent<MessageValidationDlg>();

        return dlg.SetContent(content).SetType(ValidationType.YesNo).SetConfirmEvent(confirmEvent,string.Empty).SetCancelEvent(cancelEvent);
    }

    public static MessageValidationDlg CreateYesValidation(string title, string content, string value = "", Action confirmEvent = null, Action cancelEvent = null, GameObject parent = null)
    {
        GameObject tmp = Resources.Load("Prefab/MessageDlg/MessageValidationDlg") as GameObject;

        if (parent == null)
        {
            parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        }

        GameObject obj = NGUITools.AddChild(parent, tmp);
        obj.transform.localPosition = tmp.transform.localPosition;

        if( GuideManage.Instance!=null )
        {
            GameObject Canvas = GameObject.Find("ComRootUI(Clone)");
            if( obj != null )
            {
                Transform child = Canvas.transform.Find("ComRootUICamera/ComAnchorCenter/MessageValidationDlg(Clone)/GlobalWindow/OK");
            }
        }
        MessageValidationDlg dlg = obj.GetComponent<MessageValidationDlg>();

        // Shows only the OK button; a non-empty value replaces its label text.
        return dlg.SetContent(content).SetType(ValidationType.Yes).SetConfirmEvent(confirmEvent, value).SetCancelEvent(cancelEvent);
    }
}
