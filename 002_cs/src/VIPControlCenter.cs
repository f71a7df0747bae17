/*
 * Drives the VIP button, expiry notice and purchase effect, and keeps the player's VIP state in
 * step with the server. Clicking VIPBtn requests VIP info and, on success, shows the reused or
 * newly created VIPShow page. A VIP timeout message triggers a base-info request whose reply
 * updates DataCenter's vipId and vipTime, refreshes that page and toggles the notice and AddVip.
 * Instance stays unset until Start runs.
 */
using UnityEngine;

public class VIPControlCenter : MonoBehaviour {
	
	public static VIPControlCenter Instance;
	
	#region fields
	
	private GameObject VIPBuy;//Vip购买页面
	
	private GameObject VIPAttri;//Vip展示页面
	
	public GameObject VIPBtn;//Vip购买按钮
	
	public GameObject Promote;//Vip过期提示
	private bool mPromoteShow;
	/// <summary>
	/// The value is stored even when no notice object exists; the view refreshes only once Promote
	/// is assigned or found as the child NoticeItemPastille. The this != null test uses Unity's
	/// overloaded check, which is false once the component is destroyed.
	/// </summary>
	public bool PromoteShow{
		get {return mPromoteShow;}
		set{
			mPromoteShow = value;
			if(Promote == null && this != null){
				Transform tran = transform.FindChild("NoticeItemPastille");
				if(tran != null){
					Promote = tran.gameObject;
				} else {
					return;
				}
			}
			if(Promote != null){
				RefreshView();
			}
		}	
	}
	
	private GameObject VipBuyEffect;//点击VIP后的特效
	public GameObject AddVip;
	
	#endregion
	
	
	void Start () {
		Instance = this;
		UIEventListener.Get(VIPBtn).onClick = OnClickVIP;
		Messenger.AddListener("MSG_DATACENTER_VIP_TIMEOUT",VIP_TimeOut);
	}
	
	#region VIP购买按钮刷新
	
	public void RefreshView () {
		Promote.SetActive(mPromoteShow);
	}
	
	#endregion
	
	#region 购买VIP会员或礼包的实时特效
	
	/// <summary>礼包id
	/// 指定购买礼包或VIP的实时效果
	/// </summary>
	public void ShowVipBuyEffect(int id,string Name) 
	{
		// Does nothing unless a mall system is showing. The ef_vip effect is looked up under that
		// system's camera once and cached, and a click on its Grey child hides it again.
		if (LevelCreation.Instance._showingMallSystem != null) {
			Transform camera = LevelCreation.Instance._showingMallSystem.transform.FindChild ("UI Root (2D)/Camera");
			if (VipBuyEffect == null) {
				VipBuyEffect = camera.FindChild ("ef_vip").gameObject;
				GameObject Grey = VipBuyEffect.transform.FindChild ("Grey").gameObject;
				GameObject TouchCollider = Grey.transform.FindChild ("TouchCollider").gameObject;
				UIEventListener.Get (Grey).onClick = delegate {
					VipBuyEffect.SetActive (false);
				};
				UIEventListener.Get (Grey).onClick = delegate {
					VipBuyEffect.SetActive (false);
				};
			}
			UILabel label = VipBuyEffect.transform.FindChild ("Label").GetComponent<UILabel> ();
			UISprite icon1 = VipBuyEffect.transform.FindChild ("gift_icon").GetComponent<UISprite> ();
			UISprite icon2 = VipBuyEffect.transform.FindChild ("gift_icon/gift_icon").GetComponent<UISprite> ();
			
			// Exactly "VIP" shows the outer icon; any other name shows the nested one.
			if (Name == "VIP") {
				icon1.enabled = true;
				icon2.enabled = false;
			} else {
				icon1.enabled = false;
				icon2.enabled = true;
			}
			label.text = string.Format (GameTools.GetText ("Vip_Effect_Des"), Name);
			VipBuyEffect.SetActive (true);
			
			AudioController.Play ("gain_units");
		}
	}
	#endregion
	
	private void Destroy() {
		Messenger.RemoveListener("MSG_DATACENTER_VIP_TIMEOUT",VIP_TimeOut);
	}
	#region VIP过期清除状态
	//Vip过期与BaseInfo里的VIP实时状态比较,不一样则清除状态
	private void VIP_TimeOut() {
		cs.CSGetBaseInfoReq req = new cs.CSGetBaseInfoReq();
		Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(10201u, req, OnGetBaseInfoCallback, string.Empty);
	}
	
	private void OnGetBaseInfoCallback(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg) 
	{
		// Only a zero status is handled; any other result leaves local VIP state unchanged.
		if ((int)result == 0) {
			cs.CSGetBaseInfoRes res = Network.PackCodec.Deserialize<cs.CSGetBaseInfoRes>(RecvMsg);
			if(res.BaseInfo.VipID != DataCenter.Instance.player.vipId) {
				// Read before the refresh below, so the tip uses the name VipShowManager held
				// before this update, or an empty string when it or its data is missing.
				object vipName = (VipShowManager.Instance != null && VipShowManager.Instance.xmlData != null) ? (object)VipShowManager.Instance.xmlData.name : string.Empty;
				MessageTips.CreateWarningTips(string.Format(GameTools.GetText("Vip_Outoftime"),vipName), null);
				DataCenter.Instance.player.vipId = res.BaseInfo.VipID;
				DataCenter.Instance.player.vipTime = res.BaseInfo.VipTime;
				if(VIPBuy!= null){
					VIPBuy.GetComponent <VipShowManager>().RefreshDatas(null);
					VIPBuy.GetComponent <VipShowManager>().ResetVIPListViews(null);
				}else {
					// Falls back to a scene search by the name that ShowVIPList gives its
					// instance.
					VIPBuy = GameObject.Find("VIPShow");
					if(VIPBuy != null){
						VIPBuy.GetComponent <VipShowManager>().RefreshDatas(null);
						VIPBuy.GetComponent <VipShowManager>().ResetVIPListViews(null);
					}
				}
				//成为白金VIP右上角弹窗失效
				if(DataCenter.Instance.player.vipId == 0) {
					PromoteShow = false;
					//左下角购买VIP显示
					if(AddVip != null){
						AddVip.SetActive(true);
					}
				} else {
					if(AddVip != null){
						AddVip.SetActive(false);
					}
				}
				
			}else {
				// Same VIP id: only the expiry time is refreshed, with no tip and no view change.
				DataCenter.Instance.player.vipTime = res.BaseInfo.VipTime;
			}
			
		}
	}
	#endregion
	
	#region VIP的详细信息
	
	public void OnClickVIP(GameObject go)
	{
		GetVIPInfo();
	}
	
	private void GetVIPInfo()
	{
		cs.CSGetVipInfoReq req = new cs.CSGetVipInfoReq();
		Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(20001u, req, OnGetVIPInfoCallback, string.Empty);
	}
	
	private void OnGetVIPInfoCallback(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg) 
	{
		if ((int)result == 0) {
			cs.CSGetVipInfoRes res = Network.PackCodec.Deserialize<cs.CSGetVipInfoRes>(RecvMsg);
			ShowVIPList(res);
			// Registered with LevelCreation without a UIDialog instance, after the page is shown.
			LevelCreation.Instance.ReadyShowDailog(null);
		}
	}
	
	/// <summary>
	/// 展示VIP购买页面与VIP属性展示页面
	/// </summary>
	public void ShowVIPList(cs.CSGetVipInfoRes res)
	{
		// The page is created once and reused; later calls reactivate it and refresh it with the
		// new response.
		if(VIPBuy!=null)
		{
			VIPBuy.SetActive(true);
			VIPBuy.GetComponent <VipShowManager>().RefreshDatas(res);
			VIPBuy.GetComponent <VipShowManager>().ResetVIPListViews(res);
		}
		else
		{
			GameObject obj = Resources.Load("Prefab/VIP/VIPShow") as GameObject;
			VIPBuy = GameObject.Instantiate(obj) as GameObject;
			VIPBuy.transform.name = "VIPShow";
			VIPBuy.GetComponent <VipShowManager>().RefreshDatas(res);
			VIPBuy.GetComponent <VipShowManager>().ResetVIPListViews(res);
		}
	}
	
	public void ShowVIPAttri()
	{
		if(VIPAttri!=null)
		{
			VIPAttri.SetActive(true);
			VIPAttri.GetComponent <VipMenuManager>().RefreshData();
		}
		else
		{
			GameObject obj = Resources.Load("Prefab/VIP/VIPMain") as GameObject;
			VIPAttri = GameObject.Instantiate(obj) as GameObject;
			VIPAttri.transform.name = "VIPMain";
			VIPAttri.GetComponent <VipMenuManager>().RefreshData();
		}
	}
	
	#endregion
}
