using UnityEngine;
using System;

/// <summary>
/// dialog display error code infomation helper
/// </summary>
public class MessageErrorDlg : MonoBehaviour {
	/// <summary>
	/// title tips
	/// </summary>
	public UILabel lbTitle;
	
	/// <summary>
	/// display content infomation
	/// </summary>
	public UILabel lbContent;
	
	/// <summary>
	/// display confirm button information
	/// </summary>
	public UILabel lbButton;
	
	/// <summary>
	/// message tips confirm button click event handler method
	/// </summary>
	private Action _confirmHandler;
	
	/// <summary>
	/// message tips cancel button click event handler method
	/// </summary>
	private Action _cancelHandler;
	
	/// <summary>
	/// ste title
	/// </summary>
	public MessageErrorDlg SetTitle(string title)
	{
		lbTitle.text = title;
		return this;
	}
	
	/// <summary>
	/// set content
	/// </summary>
	public MessageErrorDlg SetContent(string content)
	{
		lbContent.text = content;
		return this;
	}
	
	/// <summary>
	/// set confirm text and event 
	/// </summary>
	public MessageErrorDlg SetConfirmButton(string value, Action buttonEvent)
	{
		lbButton.text = value;
		
		// A null confirm action falls back to closing the dialog, so the button always does
		// something.
		_confirmHandler = buttonEvent!=null ? buttonEvent : OnClose;
		return this;
	}
	
	/// <summary>
	/// set cancel button event
	/// </summary>
	public MessageErrorDlg SetCancelEvent(Action cancelEvent)
	{
		// A null cancel action falls back to closing, the same as confirm.
		_cancelHandler = cancelEvent!=null ? cancelEvent : OnClose;
		return this;
	}
	
	/// <summary>
	/// confirm button click
	/// </summary>
	public void OnConfirmClick()
	{
		// Custom handlers do not close the dialog; they must destroy it themselves.
		if(_confirmHandler!=null) _confirmHandler();
	}
	
	/// <summary>
	/// cancel button click
	/// </summary>
	public void OnCancelClick()
	{
		if(_cancelHandler!=null) _cancelHandler();
	}
	
	/// <summary>
	/// close dialog
	/// </summary>
	private void OnClose()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// static create method
	/// </summary>
	public static MessageErrorDlg Create(string title, string content, string value,
	                                     Action confirmEvent=null, Action cancelEvent=null, GameObject parent=null)
	{
		GameObject original = Resources.Load("Prefab/MessageDlg/MessageErrorDlg") as GameObject;
		// With no parent given, the dialog goes under the shared centre anchor.
		if(parent == null) parent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
		GameObject go = NGUITools.AddChild(parent, original);
		// Keeps the prefab's local position, which AddChild would otherwise reset.
		go.transform.localPosition = original.transform.localPosition;
		
		MessageErrorDlg dlg = go.GetComponent<MessageErrorDlg>();
		// Setters return this, so the chain fills in every field before the caller gets the
		// dialog.
		return dlg.SetTitle(title).SetContent(content).SetConfirmButton(value, confirmEvent).SetCancelEvent(cancelEvent);
	}
}
