/*
 * Popup for a missing resource, built from a prefab by Create under the center anchor unless a
 * parent is given. Awake plays a scale bump and a popup sound. By default, confirm closes the
 * dialog and shows a money-charge error tip, and cancel destroys the dialog. Each setter returns
 * the dialog so Create can chain them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// dialog jump to open shop panel
/// </summary>
public class MessageLackDlg : MonoBehaviour {
	/// <summary>
	/// title tips
	/// </summary>
	public UILabel lbTitle;
	
	/// <summary>
	/// display content infomation
	/// </summary>
	public UILabel lbContent;

	/// <summary>
	/// message tips confirm button click event handler method
	/// </summary>
	private Action _confirmHandler;
	
	/// <summary>
	/// message tips cancel button click event handler method
	/// </summary>
	private Action _cancelHandler;

    /// <summary>
    /// Window that Bump scales when the dialog appears.
    /// </summary>
    public GameObject GlobalWindow;

    public void Awake()
    {
        Bump();
    }

    public void Bump()
    {
        GenericTool.TweenScaleBump(GlobalWindow, Vector3.one, 0.3f, 1.2f, 0.9f);
        AudioController.Play("Gui_Shop_Popup_In");
    }
	
	/// <summary>
	/// ste title
	/// </summary>
	public MessageLackDlg SetTitle(string title)
	{
		lbTitle.text = title;
		return this;
	}

    public MessageLackDlg SetContent(string content)
	{
		lbContent.text = content;
		return this;
	}
	
	public MessageLackDlg SetConfirmEvent(Action confirmEvent)
	{
		
		// A null handler falls back to OpenShop, so a dialog made by Create always has a confirm
		// action.
		_confirmHandler = confirmEvent!=null ? confirmEvent : OpenShop;
		return this;
	}
	
	public MessageLackDlg SetCancelEvent(Action cancelEvent)
	{
		_cancelHandler = cancelEvent!=null ? cancelEvent : OnClose;
		return this;
	}
	
	/// <summary>
	/// confirm click
	/// </summary>
	public void OnConfirmClick()
	{
		// The null check only matters for a dialog whose events were never set.
		if(_confirmHandler != null) _confirmHandler();
	}
	
	public void OnCancelClick()
	{
	
        if(_cancelHandler != null)
            _cancelHandler();
	}

    private void OnClose()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// open shop window
    /// </summary>
    private void OpenShop()
    {
        // Unity defers Destroy to the end of the frame, so the tip is still created after the
        // close is requested.
        OnClose();
        MessageTips.CreateNormalTips(GameTools.GetText("Shop_moneycharge_error"), null);
    }

    /// <summary>
    /// Immediately deactivates the tech lab of every tree that FindActiveTrees returns.
    /// </summary>
    private void DeActiveTree()
    {
        List<MenuDisableOtherTask> actifTrees = FindActiveTrees();
       
        foreach (MenuDisableOtherTask item in actifTrees)
        {
           item.DesactivateTechLabImmediately();
        }
    }

    /// <summary>
    /// Looks up the attack, base and defense tech roots by path and collects the
    /// MenuDisableOtherTask on each found root's parent; trees that are not found are skipped.
    /// </summary>
    private List<MenuDisableOtherTask> FindActiveTrees()
    {
        List<MenuDisableOtherTask> result = new List<MenuDisableOtherTask>();
        string[] treeNameKeys = new string[]{"AttackTechRoot/UI Root (2D)", "BaseTechRoot/UI Root (2D)", "DefenseTechRoot/UI Root (2D)"};
        foreach(string key in treeNameKeys)
        {
            GameObject tree = GameObject.Find(key);
            if (tree != null)
            {
                MenuDisableOtherTask menu = tree.transform.parent.GetComponent<MenuDisableOtherTask>();
                result.Add(menu);
            }            
        }

        return result;
    }

	/// <summary>
	/// static create method
	/// </summary>
	public static MessageLackDlg Create(string title, string content,
	                                    Action confirmEvent=null, Action cancelEvent=null, GameObject parent=null)
	{
		GameObject original = Resources.Load("Prefab/MessageDlg/MessageLackDlg") as GameObject;
		if(parent == null) parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
		GameObject go = NGUITools.AddChild(parent, original);
		// Copies the prefab's local position onto the new child.
		go.transform.localPosition = original.transform.localPosition;
		
		MessageLackDlg dlg = go.GetComponent<MessageLackDlg>();
		return dlg.SetTitle(title).SetContent(content).SetConfirmEvent(confirmEvent).SetCancelEvent(cancelEvent);
	}
}
