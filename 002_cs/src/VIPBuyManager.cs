/*
 * Holds the VIP purchase view's close button, which hides the whole view. It opens the gift bag
 * dialog on request, creating it once and replaying its show animation on every later call.
 */
using UnityEngine;

public class VipBuyManager : MonoBehaviour {
	public GameObject CloseBtn;
	public UILabel diamond_txt;
	public UILabel money_txt;
	public UILabel alloy_txt;
	public UILabel dye_txt;
	VipBuyDialog _bugDlg; 
	// Use this for initialization
	void Start () {
		UIEventListener.Get (CloseBtn).onClick = this.OnClick;
	}
	void OnClick(GameObject go){
		string gname=go.name;
		switch(gname){
				case "BtnClose":
				CloseView();
					break;
		}
	}
	public void CloseView(){
		gameObject.SetActive (false);
	}
	public void ShowPowerBuyDialog(){
		if (this._bugDlg == null) {
			this._bugDlg = VipBuyDialog.Create();
		}
		this._bugDlg.OnCreate();
	}
	// Update is called once per frame
	void Update () {
	
	}
	
		
}
