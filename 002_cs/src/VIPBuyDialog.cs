/*
 * Shows a VIP gift-bag purchase dialog under the VIP camera's center anchor, reusing an existing
 * instance or instantiating the prefab. OnCreate plays the fade-and-bump show animation and fills
 * the views; Start wires the two buttons and fills them again. SetViews reads the gift-bag price
 * and the four reward amounts, hides reward slots whose amount is zero and re-centres the visible
 * ones. Buying sends a network request, then closes the dialog and refreshes the VIP screen at
 * once, while the callback plays the success animation only when the server reports success.
 */
using UnityEngine;
using System.Collections;
using Framework;
using System.Collections.Generic;
using System;
public class VipBuyDialog : UIDialog {
	
	static Vector3 ShowPos=new Vector3(0,0,-150);
	static Vector3 HidePos=new Vector3(-10000,0,0);

	public GameObject NoBtn;
	public GameObject BuyBtn;
	public UILabel buyDiamondNumTxt;

	public UILabel diamond_txt;
	public UILabel money_txt;
	public UILabel alloy_txt;
	public UILabel dye_txt;

	int price_num;
	/// <summary>
	/// True once a close has started; OnCreate sets it back to false.
	/// </summary>
	bool m_hiding;
	List<GameObject> currency_list = new List<GameObject>();
	/// <summary>
	/// Positions of the four reward slots in the order diamond, gold, dye, alloy, as they stood at
	/// the first SetViews call.
	/// </summary>
	List<Vector3> currency_pos_list = new List<Vector3>();

	public static VipBuyDialog Create(){
		GameObject Panel=GameObject.Find("VIPShow/VIPCamera/AnchorCenter");
		Transform bag=Panel.transform.FindChild("VIPBuyDialog");
		// Repeated calls reuse the one dialog already under the panel.
		if(bag!=null)
			return bag.GetComponent<VipBuyDialog>();

		GameObject prefab=(GameObject)Resources.Load("Prefab/Dialog/VIPBuyDialog");
		GameObject obj=(GameObject)GameObject.Instantiate(prefab);
		obj.transform.SetParent(Panel.transform);
		obj.transform.name="VIPBuyDialog";
		return obj.GetComponent<VipBuyDialog>();
	}
	// Use this for initialization
	
	public override void OnCreate()
	{
		m_hiding = false;
		Framework.GameKernel.StartMonoCoroutine(AnimationShow());
		SetViews ();
	}
	void SetViews(){
		dataconfig.VIPConfig vip_item = ResBinData.Instance.GetVIPConfigById (DataCenter.Instance.player.vipId);
		price_num = vip_item.giftBagPrice;
		if (diamond_txt == null)
			return;
		currency_list.Clear ();
		SetCurrencyViews (diamond_txt,VipShowManager.Instance.giftInfo.Diamond);
		SetCurrencyViews (money_txt,VipShowManager.Instance.giftInfo.Gold);
		SetCurrencyViews (dye_txt,VipShowManager.Instance.giftInfo.Dye);
		SetCurrencyViews (alloy_txt , VipShowManager.Instance.giftInfo.Alloy);
		SetCurrencyPosition ();

		// An equal balance counts as affordable; a shortfall shows the price in red markup.
		if(vip_item.giftBagPrice<=DataCenter.Instance.itemData.Diamond)
			buyDiamondNumTxt.text=""+vip_item.giftBagPrice;
		else
			buyDiamondNumTxt.text="[ff0000]"+vip_item.giftBagPrice;
	}
	void SetCurrencyPosition(){
		
		int count = currency_list.Count;
		// One visible slot sits at the average of all four saved positions. With two, slot i takes
		// the midpoint of saved positions i and i+2, so the first lands halfway between the
		// diamond and dye spots. Three or four visible slots take the saved positions in order,
		// and zero places nothing.
		if (count == 1) {
			currency_list [0].transform.localPosition = (currency_pos_list [0] 
			                                            + currency_pos_list [1] + currency_pos_list [2] + currency_pos_list [3]) / 4;
		} else if (count == 2) {
			for (int i = 0; i < count; i++) {
				currency_list [i].transform.localPosition = (currency_pos_list [i] 
				                                             + currency_pos_list [i + 2]) / 2;
			}
		} else {
			for (int i = 0; i < currency_list.Count; i++) {
				currency_list [i].transform.localPosition = currency_pos_list [i];
			}
		}
	}

	IEnumerator AnimationShow()
	{
		TweenAlpha.Begin(gameObject, 0, 0);
		gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0);
		transform.localPosition = ShowPos;
		yield return new WaitForSeconds(0.2f);
		TweenAlpha.Begin(gameObject, 0.15f, 1);
		GenericTool.TweenScaleBump(gameObject, Vector3.one, 0.15f, 1.2f, 0.94f);
		yield return new WaitForSeconds(0.15f);
		
	}
	IEnumerator AnimationHide()
	{
		AudioController.Play ("Gui_Menu_Closing_Gen");
		TweenScale.Begin(gameObject, 0.15f, Vector3.one * 0.95f);
		TweenAlpha.Begin(gameObject, 0.15f, 0);
		yield return new WaitForSeconds(0.15f);
		// Moved off screen and deactivated, unless it was opened again meanwhile.
		if (m_hiding) {
			transform.localPosition = HidePos;
			gameObject.SetActive(false);
		}
	}
	void Start () {
		UIEventListener.Get (BuyBtn).onClick = this.onClickPayButton;
		UIEventListener.Get (NoBtn).onClick = this.onClickExitButton;
		
		SetViews ();
	}
	void SetCurrencyViews(UILabel lb , int num){
		Transform trans= lb.transform.parent;
		// Only the first four calls record positions. The second SetViews from Start therefore
		// keeps the unmoved layout rather than positions already shifted by SetCurrencyPosition.
		if (currency_pos_list.Count < 4) {
			currency_pos_list.Add (trans.transform.localPosition);
		}
		if (num > 0) {
			trans.gameObject.SetActive (true);
			currency_list.Add(trans.gameObject);
			lb.text=""+num;
		} else {
			trans.gameObject.SetActive(false);
		}
	}
	void onClickExitButton(GameObject go)
	{
		m_hiding = true;
		Framework.GameKernel.StartMonoCoroutine(AnimationHide());
	}
	void onClickPayButton(GameObject go)
	{
		BuyVIPGiftBag ();
		// Closes and refreshes without waiting for the server reply that OnBuyVIPGiftCallback
		// handles.
		onClickExitButton (null);
		VipShowManager.Instance.RefreshDatas (null);
	}
	void BuyVIPGiftBag(){
		cs.CSBuyVipGiftbagReq msg = new cs.CSBuyVipGiftbagReq();
		Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(20005u, msg, this.OnBuyVIPGiftCallback, string.Empty);
		}
	void OnBuyVIPGiftCallback(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg){
		// Non-success status codes do nothing here.
		if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC) {
						StartCoroutine(VipShowManager.Instance.SuccessAnimation());
						VipShowManager.Instance.GetVIPInfo ();
				}
	}
	void Destroy(){
		currency_list.Clear ();
		currency_pos_list.Clear ();
	}
}
