/*
 * Implements ICustomDraggable with empty callbacks except OnSingleClick. That method forwards this
 * node's TechNodeGraphic upward to OnNodeSelected and broadcasts the object's name for the guide.
 */
using UnityEngine;



public class TechNodeUiListener : MonoBehaviour, ICustomDraggable {

	// Use this for initialization
	public void Awake () {

	}

	public void InBorder(float borderRatio){}

	public void OutOfPanelAction(){}

	public void InPanelAction(){}

	public void OnVerticalScroll(){}
	
	public void OnHorizontalScroll(){}

	public void NeedUpdate(){}

	public void OnSingleClick()
	{
		SendMessageUpwards("OnNodeSelected",GetComponent<TechNodeGraphic>());
        Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", gameObject.name);
	}
}
