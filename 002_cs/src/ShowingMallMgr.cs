/*
 * Holds shared shop state and sends the shop's network requests, turning replies into broadcasts,
 * one-shot callbacks and battle-unit updates. Initialize must run first: it fetches the network
 * server every request uses and subscribes CSGetBuyDefenseNum to "MSG_DEFENCE_MALL_NUM", which
 * UnInitialize removes. InitData loads the category tables, and ShowingMallSystem writes its
 * menus, grids, mask and anchors into the public fields here. Purchases go through ShopBuyReq or
 * ShopTransformBuyReq with an optional callback, or through GetItemId, which may first ask the
 * player to confirm a diamond payment.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using cs;
using dataconfig;
using Framework;
using Logger = UnityEngine.Logger;

public class ShowingMallMgr :IInitializeable 
{
	public GameObject FirstShowMenu;
	public GameObject SecondShowMenu;
	public GameObject ThridShowMenu;
	public dataconfig.shopTopCategoryArray shopTopArr;
	public shopSencondCategoryArray shopSencondArr;
	public shopItemTypeArray shopMallItemTypeArr;
	public GameObject ParentSecondMenuOneGrid;
	public GameObject ParentSecondMenuTwoGrid;
	public GameObject SecondTypeOnePrefab;
	public GameObject SecondTypeSecondPrefab;
	public UILabel TopLabel;
	public List<CSBattleUnitInfo> UnitList = new List<CSBattleUnitInfo>();
	public List<int> MallListItem = new List<int>();
		
	/// <summary>
	/// Shared request used by GetItemId and PayWayPassFunction, so the goods id and AutoConvHD set
	/// in GetItemId are still in place when the player confirms the payment dialog.
	/// </summary>
	CSShopBuyReq csShopBuyReq = new CSShopBuyReq();
	Network.BussicnessServer m_netWork; 
	public Vector3 MenuOneGridVector;
	public GameObject FrontUI;
	//初始化
	public void Initialize ()
	{
		m_netWork = Framework.GameKernel.Get<Network.BussicnessServer>();
		Messenger.AddListener("MSG_DEFENCE_MALL_NUM", CSGetBuyDefenseNum);
	}

	public void UnInitialize()
	{
		Messenger.RemoveListener("MSG_DEFENCE_MALL_NUM", CSGetBuyDefenseNum);
	}

	public void InitData() {
		shopTopArr = ResBinData.Instance.GetMallTopArray();
		shopSencondArr = ResBinData.Instance.GetMallSencondArray();
		shopMallItemTypeArr = ResBinData.Instance.GetMallItemTypeArray();
	}

    public delegate void ResFunctionVip(int id = 0, string picName = null);
	public ResFunctionVip m_saveCallBack = null;
	string itemIdentifyString;
	int itemId;
	string itemPic;
	MessageValidationDlg m_messageValidationDlg;
	/// <summary>
	/// Item type from the last GetItemId call; OnGetShopBuyWayRes maps it to the defence subtype it
	/// unlocks.
	/// </summary>
	int m_cacheItemTypeId = 0;
	/// <summary>
	/// Read with int.Parse in CSGetDefenceUnitInfoRes, so it must hold a number before
	/// CSGetDefenceUnitInfoReq is sent, or that parse throws.
	/// </summary>
	public string DefencesubType;


	/// <summary>
	/// Sends a purchase without automatic conversion, using a fresh request rather than the shared
	/// csShopBuyReq field. The callback is kept only when itemIdentify is "vip" or "defence" in any
	/// letter case; for other goods it is dropped and the reply shows the generic tip. A null
	/// itemIdentify throws on ToLower.
	/// </summary>
	public void ShopBuyReq(int GoodsId, string itemIdentify, string itemPicName, ResFunctionVip callFunction = null ) {
		CSShopBuyReq csShopBuyReq = new CSShopBuyReq();
		csShopBuyReq.GoodsId = GoodsId;
		itemId = GoodsId;
		itemPic = itemPicName;
		m_saveCallBack = null;
		if(itemIdentify.ToLower() == "vip" || itemIdentify.ToLower() == "defence" )
        {
			m_saveCallBack = callFunction;
			itemIdentifyString = itemIdentify;
		}
		m_netWork.SendMsg(11101u, csShopBuyReq, new Network.CMsgDelegate(OnGetShopBuyRes), "GetShopInfo");
	}

	/// <summary>
	/// Acts only when the transport result is success and the reply Status is 0; anything else is
	/// ignored silently. With a stored callback it broadcasts "MSG_DEFENCE_GET", calls back once
	/// with the remembered id and picture, then clears it.
	/// </summary>
	void OnGetShopBuyRes (uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg) {
		if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC) {
			CSShopBuyRes csShopBuyRes = Network.PackCodec.Deserialize<CSShopBuyRes>(recvMsg);
			if(csShopBuyRes.Status == 0) {
				if(m_saveCallBack != null && (itemIdentifyString.ToLower() == "vip" || itemIdentifyString.ToLower() == "defence")) {
					Messenger.Broadcast("MSG_DEFENCE_GET");
					m_saveCallBack(itemId, itemPic);
					m_saveCallBack = null;
				}
				else {
					  MessageTips.CreateNormalTips(GameTools.GetText("Mall_Buy_Tip"), null);
				}
			}
		}
	}

	/// <summary>
	/// The item type gives the goods id, and that goods row gives currency and price. "HD" goods
	/// are sent at once; "GOLD" goods are sent at once when gold covers the price, otherwise a
	/// payment dialog opens; any other currency sends nothing. Replies go to OnGetShopBuyWayRes.
	/// </summary>
	public void GetItemId(int itemTypeId,bool type) {
		m_cacheItemTypeId = itemTypeId;
		
		int GoodsId = ResBinData.Instance.GetMallSencondInfoByItemTypeId((uint)itemTypeId).goodsId;
        string currencyType = ResBinData.Instance.GetMallSencondInfoByID((uint)GoodsId).currency;
        int currencyCount = ResBinData.Instance.GetMallSencondInfoByID((uint)(GoodsId)).price;
		csShopBuyReq.GoodsId = GoodsId;
		csShopBuyReq.AutoConvHD = false;
		switch(currencyType) {
		case "HD":
			csShopBuyReq.AutoConvHD = false;
			m_netWork.SendMsg(11101u, csShopBuyReq, new Network.CMsgDelegate(OnGetShopBuyWayRes), "GetShopInfo");
			break;
		case "GOLD":
               if(currencyCount <= DataCenter.Instance.itemData.Gold)
				{
				  csShopBuyReq.AutoConvHD = false;
					m_netWork.SendMsg(11101u, csShopBuyReq, new Network.CMsgDelegate(OnGetShopBuyWayRes), "GetShopInfo");
				}
				else
				{
					csShopBuyReq.AutoConvHD = true;
					cs.EnmCurrencyType enmCurrencyType = cs.EnmCurrencyType.DIAMOND;
					float PayDiamondCount = 0;
				
					// Only the missing gold is converted: price 500 with 320 gold leaves 180,
					// which EconomicConversionTool turns into the diamond count shown in the
					// dialog text.
					int currencyCha = currencyCount - DataCenter.Instance.itemData.Gold;
					PayDiamondCount = currencyCha;
					enmCurrencyType = cs.EnmCurrencyType.GOLD;
					int convertCount = EconomicConversionTool.SourceConversionDiamond(PayDiamondCount, enmCurrencyType);
					string str = GameTools.GetText("shop_unlock_res", new object[] { convertCount });
					// Confirming resends the shared request, now with AutoConvHD true, through
					// PayWayPassFunction; cancelling destroys the dialog in MessageDestroy.
					m_messageValidationDlg = MessageValidationDlg.CreatePayValidation(string.Empty, str, MessageValidationDlg.PurchaseType.Diamond, convertCount, PayWayPassFunction, MessageDestroy, null);
				}
			break;
		}
	}

	void PayWayPassFunction() {
		m_netWork.SendMsg(11101u, csShopBuyReq, new Network.CMsgDelegate(OnGetShopBuyWayRes), "GetShopInfo");
	}
	
	void MessageDestroy() {
		GameObject.Destroy(m_messageValidationDlg.gameObject);
	}
	/// <summary>
	/// On success, the cached item type's item id is used as the defence subtype:
	/// UIBattleUnitManager is refreshed with it and "MSG_BATTLE_UNIT_UNLOCKED" is broadcast
	/// carrying it.
	/// </summary>
	void OnGetShopBuyWayRes (uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg) {
		if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC) {
			CSShopBuyRes csShopBuyRes = Network.PackCodec.Deserialize<CSShopBuyRes>(recvMsg);
			if(csShopBuyRes.Status == 0) {
				Messenger.Broadcast("MSG_DEFENCE_GET");
				int defenceSubType = ResBinData.Instance.GetMallItemTypeInfoByID((uint)m_cacheItemTypeId).itemId;
				UIBattleUnitManager uiBattleUnitManager = Framework.GameKernel.Get<UIBattleUnitManager>();
				uiBattleUnitManager.UpdateDefenceData(defenceSubType);

				Messenger.Broadcast<int>("MSG_BATTLE_UNIT_UNLOCKED",defenceSubType);

			}
		}
	}

	/// <summary>
	/// Same as ShopBuyReq except that AutoConvHD is set; the reply goes to the same
	/// OnGetShopBuyRes.
	/// </summary>
	public void ShopTransformBuyReq(int GoodsId, string itemIdentify, string itemPicName, ResFunctionVip callFunction = null ) {
		CSShopBuyReq csShopBuyReq = new CSShopBuyReq();
		csShopBuyReq.GoodsId = GoodsId;
		itemId = GoodsId;
		itemPic = itemPicName;
		m_saveCallBack = null;
        csShopBuyReq.AutoConvHD = true;
		if(itemIdentify.ToLower() == "vip" || itemIdentify.ToLower() == "defence" )
        {
			m_saveCallBack = callFunction;
			itemIdentifyString = itemIdentify;
		}
		m_netWork.SendMsg(11101u, csShopBuyReq, new Network.CMsgDelegate(OnGetShopBuyRes), "GetShopInfo");
	}


    
	
	#region 限时购买物品剩余量
	public void CSGetBuyDefenseNum() {
		CSSGetBuyDenfenceReq(null);
	}

	public delegate void ResFunction1(List<int> DefenseList = null);
	public ResFunction1 m_saveCallBack1 = null;
	/// <summary>
	/// The callback is stored before sending, so a second call before the reply replaces the first
	/// caller's callback.
	/// </summary>
	public void CSSGetBuyDenfenceReq(ResFunction1 callFunction = null) {
		CSSGetBuyDenfenceReq csSGetBuyDenfenceReq = new CSSGetBuyDenfenceReq();
		m_saveCallBack1 = callFunction;
		m_netWork.SendMsg(11103u, csSGetBuyDenfenceReq, new Network.CMsgDelegate(CSSGetBuyDenfenceRes), "GetShopInfo");
	}

	/// <summary>
	/// On success MallListItem takes the reply's ItemId list, while the one-shot callback gets the
	/// separate ItemTypeId list and is then cleared.
	/// </summary>
	void CSSGetBuyDenfenceRes (uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg) {
		if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC) {
			CSSGetBuyDenfenceRes csSGetBuyDenfenceRes = Network.PackCodec.Deserialize<CSSGetBuyDenfenceRes>(recvMsg);
			MallListItem.Clear();
			MallListItem = csSGetBuyDenfenceRes.ItemId;
			if(m_saveCallBack1 != null) {
				m_saveCallBack1(csSGetBuyDenfenceRes.ItemTypeId);
				m_saveCallBack1 = null;
			}
		}
	}
	
	public void CSGetDefenceUnitInfoReq()
	{
	    CSGetDefenceUnitInfoReq _getDefenceUnitInfoReq = new CSGetDefenceUnitInfoReq();
		m_netWork.SendMsg(10527u, _getDefenceUnitInfoReq, new Network.CMsgDelegate(CSGetDefenceUnitInfoRes), "GetUnit");
	}
	
	/// <summary>
	/// Stores the reply's units and opens the unit dialog under the mall only while a mall dialog
	/// exists.
	/// </summary>
	void CSGetDefenceUnitInfoRes (uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg) {
		if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC) {
			CSGetDefenceUnitInfoRes  csGetDefenceUnitInfoRes = Network.PackCodec.Deserialize<CSGetDefenceUnitInfoRes>(recvMsg);
			UnitList = csGetDefenceUnitInfoRes.Unit;
			if(ShowingMallSystem._showingMallSystem!=null)
			{
		                DefenseAttackUnitDialog.CreateByMall(ShowingMallSystem._showingMallSystem.gameObject,int.Parse(DefencesubType));
			}
		}
	}
	#endregion
	#region MallShow

	public GameObject MaskSprite;
	public float sizeX;
	public float posX;
	public float posXOne;

	public float sizeXR;
	public float posXR;
	public Transform AnchorLeft;
	public Transform AnchorRight;

	public float sizeX1;
	public float posX1;
	public float posXOne1;

	public float sizeXR1;
	public float posXR1;
	public GameObject OnClickOb;

	/// <summary>
	/// Splits the list into runs of adjacent entries with the same defencesubType, in input order;
	/// equal subtypes that are not adjacent end up in separate groups. Example: subtypes 3, 3, 5, 3
	/// give [[3, 3], [5], [3]]. An empty list gives an empty result; a non-numeric defencesubType
	/// makes int.Parse throw.
	/// </summary>
	public List<List<shopSencondCategory>> ClassifyShopSencondCategory(List<shopSencondCategory> shopSecondCategoryMenu) {
		int classifyID = 0;
		int  groupIndex = -1;
		List<List<shopSencondCategory>> shopSencondMenu =  new List<List<shopSencondCategory>>();
		for(int i = 0 ; i < shopSecondCategoryMenu.Count; i++) {
			if(classifyID == int.Parse(shopSecondCategoryMenu[i].defencesubType)) {
				shopSencondMenu[groupIndex].Add(shopSecondCategoryMenu[i]);
			}
			else {
				groupIndex ++;
				shopSencondMenu.Add(new List<shopSencondCategory>());
				shopSencondMenu[groupIndex].Add(shopSecondCategoryMenu[i]);
			}
			classifyID = int.Parse(shopSecondCategoryMenu[i].defencesubType);
		}
		return shopSencondMenu;
	}
	#endregion

}
