/*
 * Builds a horizontally paged list with one page per VIP config type. Each page holds three cards:
 * two claimable rewards (diamonds and a resource) and a purchasable gift bag. Config entries are
 * kept by type in items_data, and each new type gets a panel offset in Stander_Point. Server VIP
 * info passed to RefreshViews sets each card's claimed state. Releasing a drag raises a flag, and
 * Update then snaps the panel to a page, moving CUR_INDEX by at most one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Framework;

public class VIPGridMgr : MonoBehaviour {
	GameObject item;
	public static VIPGridMgr Instance;
	UIPanel mPanel;
	/// <summary>
	/// Panel x offset for each page; page n sits at -n*1280, e.g. the third page at -2560.
	/// </summary>
	List<float> Stander_Point=new List<float>();
	/// <summary>
	/// Shared by all instances; every set, including those from Update and SlideToIndex, calls
	/// VipShowManager.Instance.RefreshDatas.
	/// </summary>
	public static int CUR_INDEX{
		get{
			return _cur_index;
		}set{
			_cur_index=value;
			VipShowManager.Instance.RefreshDatas(null);
		}
	}
	static int _cur_index = 0;
	
	
	List<GameObject> items = new List<GameObject>(); //分享奖励组道具
	List<PrivilegeGridMgr> items_des = new List<PrivilegeGridMgr>();

	cs.CSGetVipInfoRes server_info;

	/// <summary>
	/// Loads the config before Start so ItemCount is known when ShowPrivilegeList builds the pages.
	/// </summary>
	void Awake(){
		if(Instance==null)
			Instance=this;
		RefreshDatas();
	}
	void Start(){
		ShowPrivilegeList ();
		SetViews ();
	}

	public void RefreshViews(cs.CSGetVipInfoRes _info){
		server_info = _info;
		RefreshDatas ();
		SetViews ();
	}
	public Dictionary<int,dataconfig.VIPConfig> items_data=new Dictionary<int, dataconfig.VIPConfig>();
	bool If_slide=false;
	List<dataconfig.VIPConfig> datalist;
	public int ItemCount=0;

	/// <summary>
	/// Only the first entry of each type is added, and existing entries are never replaced, so a
	/// reload only adds new types. Each added type writes its offset at config index i from the
	/// dictionary count, e.g. the third added type gets -2*1280 = -2560.
	/// </summary>
	void RefreshDatas(){
		datalist=ResBinData.Instance.GetVIPConfigArray().items;
		for(int i=0;i<datalist.Count;i++){
			if(!items_data.ContainsKey(datalist[i].type)){//可能升级状态
				items_data.Add(datalist[i].type,datalist[i]);
				if(i<Stander_Point.Count)
					Stander_Point[i]=-(items_data.Count-1)*1280;
				else
					Stander_Point.Add(-(items_data.Count-1)*1280);
			}
		}
		ItemCount = items_data.Count;
	}
	
	/// <summary>
	/// Reuses page objects already in items and instantiates only missing ones. Each page is named
	/// item{i}, and OnClick reads the last character of that name as the page index.
	/// </summary>
	public void ShowPrivilegeList(){
		item=Resources.Load("Prefab/VIP/VIPContentItem") as GameObject;
        for (var i = 0; i < ItemCount; i++) {
			GameObject parent;
			if(items.Count<(i+1))
            	parent = Instantiate(item) as GameObject;
			else 
				parent = items[i];
			GenericTool.SetParentNGUI(parent,this.gameObject);
			parent.transform.localPosition = Vector3.zero;
            parent.transform.name = "item" + i;
			UIEventListener.Get(parent).onPress=OnPress;
			PrivilegeGridMgr daily_des=parent.transform.FindChild("TextContent/Panel/Grid").GetComponent<PrivilegeGridMgr>();
			if(items.Count<(i+1)){
				items.Add(parent);
				items_des.Add(daily_des);
			}
			else{
				items[i]=parent;
				items_des[i]=daily_des;
			}
		}
		UIDraggablePanel drag_panel=this.gameObject.GetComponentInParent<UIDraggablePanel>();
		mPanel=this.gameObject.GetComponentInParent<UIPanel>();
		// Without a draggable panel above, the grid is not repositioned.
		if(drag_panel==null)
			return;
		this.GetComponent<UIGrid>().repositionNow=true;
		drag_panel.ResetPosition();
	}
	
	/// <summary>
	/// Page i looks up config type i+1, so types are expected to run from 1 in page order.
	/// </summary>
	public void SetViews(){
		if(items.Count<=0)
			return;
		for(int i=0;i<items.Count;i++){
			for(int j=0;j<3;j++){//每个特权3个item选项	
				GameObject cards=items[i].transform.FindChild("Card"+j).gameObject;
				SetCardOfIndex(cards,i,j,true);
			}
			items_des[i].ShowPrivilegeList(GameTools.GetText(items_data[i+1].description));
		}
	}
	
	
	/// <summary>
	/// Card 0 shows the diamond award, card 1 a resource award sized from max storage, and card 2
	/// the gift bag. Server info, when present, overrides the amount, currency and claimed state.
	/// With focus_state_info true, the front (info, reward, icon) is shown; false flips the card
	/// between front and back.
	/// </summary>
	void SetCardOfIndex(GameObject cards,int grid_index,int index,bool focus_state_info=false){//每个grid有三个状态部分组成  降落伞 等等
		dataconfig.VIPConfig data = items_data[grid_index+1];
		Transform info,info_back,Btn,gift_icon,RwContent;
		UILabel gift_Des=cards.transform.FindChild("gift_Des").GetComponent<UILabel>();
		gift_icon=cards.transform.FindChild("gift_icon");

		info=cards.transform.FindChild("info"+index);
		info_back=cards.transform.FindChild("back"+index);
		
		RwContent=cards.transform.FindChild("RwContent");
		Btn=cards.transform.FindChild("BtnGet"+index);
		UILabel Btn_txt=cards.transform.FindChild("BtnGet"+index+"/BtnText").GetComponent<UILabel>();
		UILabel rw_num=cards.transform.FindChild("RwContent/NumText").GetComponent<UILabel>();
		UIEventListener.Get(info.gameObject).onClick=OnClick;
		UIEventListener.Get(info_back.gameObject).onClick=OnClick;
		UIEventListener.Get(Btn.gameObject).onClick=OnClick;
		// Always called with true, which only tints the sprite gray; whether the button is
		// clickable is set below.
		SetGrayOrNo(Btn.gameObject,true);

		if(index<2){//是领取按钮
			if(index==0){
				gift_Des.text=ResBinData.Instance.GetLanguage(data.diamonddesc);
				rw_num.text=""+data.diamondAward;
				SetButtonView(RwContent.gameObject,cs.EnmCurrencyType.DIAMOND);
			}else{
				gift_Des.text=ResBinData.Instance.GetLanguage(data.resourcedesc);
				float max = PlayerItemsView.GetMaxStorage((cs.EnmCurrencyType)data.resource[0].resourceType);
				// Rate percent of max storage, truncated, plus base; e.g. max 10000, rate 5 and
				// base 200 give 500 + 200 = 700.
				rw_num.text=""+((int)(max*(data.resource[0].rate/100f))+data.resource[0].@base);
				SetButtonView(RwContent.gameObject,(cs.EnmCurrencyType)data.resource[0].resourceType);
			}	
			if(server_info!=null){
				List<cs.AwardInfo> award_data = server_info.AwardData;
				// Award entries are matched to cards by list position; with too few entries, the
				// button stays claimable with the config amount.
				if(award_data!=null&&award_data.Count>index){
					cs.AwardInfo _info = award_data[index];
					if(!_info.IsAward){
						Btn_txt.text=GameTools.GetText("Vip_Get");
						Btn.GetComponent<UIButton>().enabled=true;
					}else	
					{	
						Btn.GetComponent<UIButton>().enabled=false;
						Btn_txt.text="[898989]"+GameTools.GetText("Vip_HadGet");
					}
					SetButtonView(RwContent.gameObject,_info.CurrencyType);
					rw_num.text=""+_info.AwardNum;
				}else{
					Btn_txt.text=GameTools.GetText("Vip_Get");
					Btn.GetComponent<UIButton>().enabled=true;
				}
			}else{
				Btn.GetComponent<UIButton>().enabled=true;
				Btn_txt.text=GameTools.GetText("Vip_Get");				
			}
		}
		else{//为礼包
			gift_Des.text=ResBinData.Instance.GetLanguage(data.giftdesc);
			Btn_txt.text=GameTools.GetText("Vip_BuyText");	
			SetButtonView(RwContent.gameObject,0);
			if(server_info!=null){
				cs.GiftInfo info0=server_info.Gift;
				// With no gift info, the button keeps the buy text and its current enabled state.
				if(info0!=null){
					if(!info0.IsAward){
						Btn_txt.text=GameTools.GetText("Vip_BuyText");
						Btn.GetComponent<UIButton>().enabled=true;
					}else{
						Btn_txt.text="[898989]"+GameTools.GetText("Vip_HadBuy");
						Btn.GetComponent<UIButton>().enabled=false;
					}
				}
			}
			rw_num.text=GameTools.GetText("Vip_Gift");
		}
		
		if(focus_state_info){
			info.gameObject.SetActive(true);
			info_back.gameObject.SetActive(false);
			
			RwContent.gameObject.SetActive(true);
			gift_icon.gameObject.SetActive(true);
			gift_Des.gameObject.SetActive(false);
		}
		else {
			// Flips the card: a visible front switches to the back with the description, and
			// otherwise the front comes back.
			if(info.gameObject.activeSelf){
				info.gameObject.SetActive(false);
				info_back.gameObject.SetActive(true);
				RwContent.gameObject.SetActive(false);
				gift_icon.gameObject.SetActive(false);
				gift_Des.gameObject.SetActive(true);
			}else{
				info.gameObject.SetActive(true);
				info_back.gameObject.SetActive(false);
				RwContent.gameObject.SetActive(true);
				gift_icon.gameObject.SetActive(true);
				gift_Des.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides all four icons, then shows the one for the currency: money for GOLD, diamond for
	/// DIAMOND, alloy for STONE, sye for STEEL. NONE and unlisted types leave all four hidden.
	/// </summary>
	void SetButtonView(GameObject btn , cs.EnmCurrencyType _type){
		GameObject gold = btn.transform.FindChild("money").gameObject;
		GameObject diam = btn.transform.FindChild("diamond").gameObject;
		GameObject stonestaff = btn.transform.FindChild("alloy").gameObject;
		GameObject catechu = btn.transform.FindChild("sye").gameObject;
		gold.SetActive(false);
		diam.SetActive(false);
		stonestaff.SetActive(false);
		catechu.SetActive(false);
		if (_type == cs.EnmCurrencyType.NONE)
			return;
		switch (_type) {
			case cs.EnmCurrencyType.GOLD:
				gold.SetActive(true);
				break;
			case cs.EnmCurrencyType.DIAMOND:
				diam.SetActive(true);
				break;
			case cs.EnmCurrencyType.STONE:
				stonestaff.SetActive(true);
				break;
			case cs.EnmCurrencyType.STEEL:
				catechu.SetActive(true);
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Gray only recolours the sprite; full colour also re-enables the button.
	/// </summary>
	void SetGrayOrNo(GameObject Btn,bool if_gray){
		UISprite sprite=Btn.GetComponent<UISprite>();
		UIButton btn=Btn.GetComponent<UIButton>();
		if(sprite!=null){
			if(if_gray){
				sprite.color=new Color(0.5f,0.5f,0.5f);
			}
			else{
				sprite.color=new Color(1,1,1);
				if(btn!=null)
					btn.enabled=true;
			}
		}
	}
	
	
	/// <summary>
	/// The clicked object sits in a Card under a page named item{i}, so its grandparent's last
	/// character gives the page. Reward buttons only show a tip, while info and back objects flip
	/// their card.
	/// </summary>
	void OnClick(GameObject go){
		string gname=go.name;
		int index=-1;
		int pindex=-1;

		string parentName=go.transform.parent.parent.name;
		pindex = int.Parse(parentName.Substring(parentName.Length-1));

		switch (gname) {
			case "BtnGet0":
				index = int.Parse (gname.Substring (gname.Length - 1));
				MessageTips.CreateNormalTips (GameTools.GetText ("NoVip_Tip"), null);
				break;
			case "BtnGet1":
				index = int.Parse (gname.Substring (gname.Length - 1));
				MessageTips.CreateNormalTips (GameTools.GetText ("NoVip_Tip"), null);
				break;
			case "BtnGet2":
				index = int.Parse (gname.Substring (gname.Length - 1));
				MessageTips.CreateNormalTips (GameTools.GetText ("NoVip_Tip"), null);
				break;
			case "info0":
				index = int.Parse (gname.Substring (gname.Length - 1));
				SetCardOfIndex (go.transform.parent.gameObject, pindex, index, false);
				break;
			case "info1":
				index = int.Parse (gname.Substring (gname.Length - 1));
				SetCardOfIndex (go.transform.parent.gameObject, pindex, index, false);
				break;
			case "info2":
				index = int.Parse (gname.Substring (gname.Length - 1));
				SetCardOfIndex (go.transform.parent.gameObject, pindex, index, false);
				break;
			case "back0":
				index = int.Parse (gname.Substring (gname.Length - 1));
				SetCardOfIndex (go.transform.parent.gameObject, pindex, index, false);
				break;
			case "back1":
				index = int.Parse (gname.Substring (gname.Length - 1));
				SetCardOfIndex (go.transform.parent.gameObject, pindex, index, false);
				break;
			case "back2":				
				index = int.Parse (gname.Substring (gname.Length - 1));
				SetCardOfIndex (go.transform.parent.gameObject, pindex, index, false);
				break;		
		}
	}
	
	/// <summary>
	/// Only the release sets the flag; Update handles the snap.
	/// </summary>
	void OnPress(GameObject go,bool state){
		if(!state){
			If_slide=true;
		}
	}
	
	/// <summary>
	/// Changes CUR_INDEX, which refreshes VipShowManager, then tweens the panel to that page over
	/// 0.4 s and keeps the clip range aligned with it.
	/// </summary>
	public void SlideToIndex(int index){
		if(mPanel==null)
			return;
		Vector3 t_poss = mPanel.transform.localPosition;
		VIPGridMgr.CUR_INDEX=index;
		if(index>=0&&index<=items.Count)
			TweenPosition.Begin(mPanel.gameObject,0.4f,new Vector3(Stander_Point[VIPGridMgr.CUR_INDEX],t_poss.y,t_poss.z));
		// The clip centre is the negated panel offset, e.g. page 2 at -2560 clips around x = 2560
		// in a 1280-wide window.
		if(mPanel.clipRange.x!=-Stander_Point[VIPGridMgr.CUR_INDEX])
			mPanel.clipRange=new Vector4(-Stander_Point[VIPGridMgr.CUR_INDEX],34,1280,2000);
	}
	
	
	/// <summary>
	/// After a release, if the panel is more than 240 units from the current page's offset, it
	/// moves one page within 0..ItemCount-1, then tweens there. E.g. on page 1 (offset -1280), a
	/// release at x = -1600 gives -1280 - (-1600) = 320 &gt; 240, which is positive, so it moves to
	/// page 2.
	/// </summary>
	void Update () {
		if(If_slide==true&&mPanel!=null){
			If_slide=false;
			Vector3 t_poss=mPanel.transform.localPosition;
			if(Math.Abs(Stander_Point[VIPGridMgr.CUR_INDEX]-t_poss.x)>240){
				if(Stander_Point[VIPGridMgr.CUR_INDEX]-t_poss.x<0){//user左滑 
					if(VIPGridMgr.CUR_INDEX>0)
						VIPGridMgr.CUR_INDEX-=1;
				}
				else{
					if(VIPGridMgr.CUR_INDEX<(ItemCount-1))
						VIPGridMgr.CUR_INDEX+=1;
				}
				
			}
			TweenPosition.Begin(mPanel.gameObject,0.4f,new Vector3(Stander_Point[VIPGridMgr.CUR_INDEX],0,t_poss.z));
		}
		// Runs every frame, so the clip window follows CUR_INDEX even without a drag.
		if(mPanel.clipRange.x!=-Stander_Point[VIPGridMgr.CUR_INDEX])
			mPanel.clipRange=new Vector4(-Stander_Point[VIPGridMgr.CUR_INDEX],34,1280,2000);
	}
}
