using UnityEngine;
using System;

/// <summary>
/// dialog display purchase help
/// </summary>
public class MessagePayDlg : MonoBehaviour {
	
	/// <summary>
	/// Picks the currency icon. Any type other than Stone shows the weak currency.
	/// </summary>
	public enum PurchaseType
	{
		Gold, // money resource
		Stone  // powerstone resource
	}
	
	/// <summary>
	/// title tips
	/// </summary>
	public UILabel lbTitle;
	
	/// <summary>
	/// display content infomation
	/// </summary>
	public UILabel lbContent;
	
	/// <summary>
	/// display purchase mount, 
	/// </summary>
	public UILabel lbValue;
	
	public UISprite iconSprite;
	
	/// <summary>
	/// message tips confirm button click event handler method
	/// </summary>
	private Action _confirmHandler;
	
	/// <summary>
	/// message tips cancel button click event handler method
	/// </summary>
	private Action _cancelHandler;
	
	/// <summary>
	/// set title information
	/// </summary>
	public MessagePayDlg SetTitle(string title)
	{
		lbTitle.text = title;
		return this;
	}
	
	/// <summary>
	/// set content information
	/// </summary>
	public MessagePayDlg SetContent(string content)
	{
		lbContent.text = content;
		return this;
	}
	
	/// <summary>
	/// set purchase value infomation
	/// </summary>
	public MessagePayDlg SetValue(string value)
	{
		lbValue.text = value;
		return this;
	}
	
	/// <summary>
	/// set purchase type 
	/// </summary>
	public MessagePayDlg SetType(PurchaseType type)
	{
		iconSprite.spriteName = type == PurchaseType.Stone ? "Strong_currency" : "Weak_currency";
		
		return this;
	}
	
	/// <summary>
	/// set confirm event handler
	/// </summary>
	public MessagePayDlg SetConfirmEvent(Action confirmEvent)
	{
		// Unlike the other dialogs, a null action is stored as is; clicking then just closes the
		// dialog.
		_confirmHandler = confirmEvent;
		return this;
	}
	
	/// <summary>
	/// set cancel event handler
	/// </summary>
	public MessagePayDlg SetCancelEvent(Action cancelEvent)
	{
		_cancelHandler = cancelEvent;
		return this;
	}
	
	/// <summary>
	/// confirm click
	/// </summary>
	public void OnConfirmClick()
	{
		// The handler runs before the dialog is destroyed, so it can still read the dialog during
		// the call.
		if(_confirmHandler != null)
            _confirmHandler();
		Destroy(gameObject);
	}
	
	/// <summary>
	/// cancel click
	/// </summary>
	public void OnCancelClick()
	{
		// Cancel always closes the dialog as well, whether or not a handler was given.
		if(_cancelHandler != null) _cancelHandler();
        Destroy(gameObject);
	}
	
	/// <summary>
	/// static create methdo
	/// </summary>
	public static MessagePayDlg Create(string title, string content, string value, PurchaseType type,
	                                   Action confirmEvent=null, Action cancelEvent=null, GameObject parent=null)
	{
		GameObject original = Resources.Load("Prefab/MessageDlg/MessagePayDlg") as GameObject;
		if(parent == null) parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
		GameObject go = NGUITools.AddChild(parent, original);
		go.transform.localPosition = original.transform.localPosition;
		
		MessagePayDlg dlg = go.GetComponent<MessagePayDlg>();
		return dlg.SetTitle(title).SetContent(content).SetValue(value).SetType(type)
			.SetConfirmEvent(confirmEvent).SetCancelEvent(cancelEvent);
	}
}
