/*
 * Drives one shop entry. It fills the entry's labels and sprites from shop data, tracks whether
 * the entry can be bought, and turns a click into a purchase request through ShowingMallMgr.
 * UpdateShowOne prepares top-level entries. For resource entries it derives the amount and diamond
 * price from the player's storage, and Update recomputes both every frame. UpdateShowSecond
 * prepares second-level entries, where PossessIndex walks through ShopSencondItem and
 * ControllShowLock gates the entry by base-center level. A click locks every sibling entry, opens
 * a confirmation chosen by purchase type and lock state, and unlocks the siblings again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dataconfig;

public class MallItem : MonoBehaviour
{
    /// <summary>
    /// Lock state of second-level entries, set by ControllShowLock: Unlock when the base center is
    /// high enough, Lock when it is below CenterLevel, FullLock once every entry in ShopSencondItem
    /// is owned.
    /// </summary>
    public enum ButtonShowType
    {
        Unlock,
        Lock,
        FullLock,
    }

    /// <summary>
    /// Click gate for resource entries, recomputed by UpdateShowOne and Update: Deblocking allows
    /// buying, NotUnlock means the resource reads -1 in DataCenter, FullSource means the computed
    /// top-up amount is 1 or less.
    /// </summary>
    public enum ConditionType
    {
        Deblocking,
        NotUnlock,
        FullSource,
    }

    public UISprite ItemBg;
    public UILabel ItemDescription;
    public UILabel ItemDescription1;
    public UISprite ItemSprite;
    public UILabel MallNum;
    public UISprite MallSprite;
    public UISprite CostSprite;//消费类型图片
    public UILabel CostNum;
    public UILabel CostNumRMB;//人民币符号
    public UILabel MallItemName;
    /// <summary>
    /// Click gate shared among siblings: OnClickSelf clears it on every entry under the same parent
    /// and OnClickEvent sets it back, so further clicks are ignored while a click is being handled.
    /// </summary>
    public bool Enable = true;
    public string MallWindowName;
    public string MallWindowNum;
    /// <summary>
    /// Used as the displayed price by SetShowCost, and as the amount the player's balance is
    /// subtracted from in the Gold, Stone and Steel shortfall checks of OnClickEvent.
    /// </summary>
    public int CostNumSave;//消费数量
    /// <summary>
    /// For resource entries, a percentage of max storage used to compute the top-up amount; for
    /// other entries it is shown as the quantity, except for VIP entries.
    /// </summary>
    public int MallNumItem;
    public bool MallSourceItem = false;//判断是否是资源类型，若是p就属于计算资源类型
    public int ItemID;
    public string CostType;
    public int MallItemID;
    /// <summary>
    /// Identify string of the matching shopMallItemTypeArr entry, resolved in SetShowCost and
    /// GetItem and compared case-insensitively by PassFunction, UpdateShowOne and
    /// SetMallItemSprite, so one of those lookups must have run before they are called.
    /// </summary>
    private string itemIdentify;
    public ShowingMallMgr showingMallMgr;
    public GameObject SalesOb;
    public UISprite VipTime;//倒计时
    public UILabel VipLabel;
    public long diffTime;

    public GameObject PromoteButton;
    public GameObject PromoteButtonBack;
    public UILabel PromoteButtonVipLabel;
    public GameObject PromoteGameObject;
    public GameObject PromoteDisplayGameObject;
    public string PromoteButtonVipString;

    /// <summary>
    /// Starts as Deblocking, so entries that are not resource entries can reach the purchase
    /// branch.
    /// </summary>
    private ConditionType clickBool = ConditionType.Deblocking;

    public string defencesubType; //防御单位的类型

    public GameObject TipNumButton;

    public GameObject LockGameObject;
    public UILabel LockNumLable;
    public UILabel NumTip;
    public int ItemTypeId;
    public int ItemId;
    public int CenterLevel;
    /// <summary>
    /// Defaults to Unlock, the first enum member, until ControllShowLock sets it; UpdateShowOne
    /// does not change it.
    /// </summary>
    private ButtonShowType LockState;
    
    public List<shopSencondCategory> ShopSencondItem;

    /// <summary>
    /// Chosen by SetShowCost from CostType and overridden to Gold, Stone or Steel for resource
    /// entries; None leads to a plain yes/no dialog in OnClickEvent.
    /// </summary>
    private MessageValidationDlg.PurchaseType MallItemPurchaseType;
    private MessageValidationDlg m_messageValidationDlg;
    /// <summary>
    /// Count of second-level entries already owned, which is also the index of the next entry to
    /// offer; initilizeTwo clamps it to ShopSencondItem.Count.
    /// </summary>
    public int PossessIndex = 0;

    public cs.EnmCurrencyType currencyType = cs.EnmCurrencyType.DIAMOND;

    public string itemName = ""; //名称

    /// <summary>
    /// Binds click handlers to the entry and its optional buttons, then hides the promotion panel;
    /// PromoteGameObject is used without a null check, so every object carrying this component must
    /// assign it.
    /// </summary>
    private void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = OnClickSelf;
        if (PromoteButton != null)
        {
            UIEventListener.Get(PromoteButton).onClick = OnClickPromote;
        }
        if (PromoteButtonBack != null)
        {
            UIEventListener.Get(PromoteButtonBack).onClick = OnClickPromoteBack;
        }
        if (PromoteDisplayGameObject != null)
        {
            UIEventListener.Get(PromoteDisplayGameObject).onClick = OnClickDisplayer;
        }
        if (TipNumButton != null)
        {
            UIEventListener.Get(TipNumButton).onClick = OnClickTipNum;
        }

        PromoteGameObject.SetActive(false);
    }

    /// <summary>
    /// Ignores clicks while Enable is false, then locks every sibling entry and its display
    /// collider before the delayed handling in OnClickEvent; each child of the parent is read as a
    /// MallItem.
    /// </summary>
    public void OnClickSelf(GameObject go)
    {
        if (Enable == false)
        {
            return;
        }
        for (int i = 0; i < this.gameObject.transform.parent.childCount; i++)
        {
            this.gameObject.transform.parent.GetChild(i).GetComponent<MallItem>().Enable = false;
            if (this.gameObject.transform.parent.GetChild(i).GetComponent<MallItem>().PromoteDisplayGameObject != null)
            {
                this.gameObject.transform.parent.GetChild(i).GetComponent<MallItem>().PromoteDisplayGameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        StartCoroutine(OnClickEvent(go));
    }
    private void OnClickTipNum(GameObject go)
    {
        // Formats the Shop_unit_bug text with PossessIndex, the number of second-level entries
        // owned.
        MessageTips.CreateNormalTips(string.Format(GameTools.GetText("Shop_unit_bug"),PossessIndex), null);
    }
    /// <summary>
    /// Plays a bounce, waits 0.2 seconds so it is visible, hides the manager's mask, then acts on
    /// clickBool first and LockState second; siblings are unlocked again at the end whichever
    /// branch ran.
    /// </summary>
    private IEnumerator OnClickEvent(GameObject go)
    {
        GenericTool.TweenBumpBounce(gameObject, 0.15f, 1f, 0.9f, true);

        int childCount = this.gameObject.transform.parent.childCount;

        yield return new WaitForSeconds(0.2f);
        showingMallMgr.MaskSprite.SetActive(false);
        if (clickBool == ConditionType.Deblocking)
        {
            if (LockState == ButtonShowType.Unlock)
            {
                // Without a guide running, the player confirms through a dialog; during the guide
                // the purchase goes straight to PassFunction and the guide is told the button was
                // clicked.
                if (GuideManage.Instance == null)
                {
                    // MallWindowNum becomes the shown quantity, or empty when there is no label or
                    // no text, and fills the SecConfirm_Mall message.
                    if (MallNum == null)
                    {
                        MallWindowNum = string.Empty;
                    }
                    else if (!string.IsNullOrEmpty(MallNum.text))
                    {
                        MallWindowNum = MallNum.text;
                    }
                    else
                    {
                        MallWindowNum = string.Empty;
                    }

                    if (MallItemPurchaseType != MessageValidationDlg.PurchaseType.None)
                    {
                        if (MallItemPurchaseType == MessageValidationDlg.PurchaseType.Diamond)
                        {
                            m_messageValidationDlg = MessageValidationDlg.CreatePayValidation(
                            string.Empty,
                                                    string.Format(GameTools.GetText("SecConfirm_Mall"), MallWindowNum, GameTools.GetText(MallWindowName)),
                            MallItemPurchaseType,
                            int.Parse(CostNum.text),
                            new System.Action(PassFunction),
                                            new System.Action(MessageDestroy),
                            null
                            );
                        }
                        else
                        {
                            // For resources the shortfall against the current balance decides the
                            // dialog. Example: CostNumSave 500 with 200 gold gives 300, so
                            // switchWindow is set and those 300 gold are converted to a diamond
                            // price paid through PassTransformFunction; with 600 gold the
                            // difference is -100 and the normal pay dialog is used.
                            cs.EnmCurrencyType TypeTransfor = cs.EnmCurrencyType.DIAMOND;
                            float costSum = 0;
                            bool switchWindow = false;

                            if (MallItemPurchaseType == MessageValidationDlg.PurchaseType.Gold)
                            {
                                int gold = CostNumSave - DataCenter.Instance.itemData.Gold;
                                if (gold > 0)
                                {
                                    switchWindow = true;
                                }
                                costSum = gold;
                                TypeTransfor = cs.EnmCurrencyType.GOLD;
                            }
                            if (MallItemPurchaseType == MessageValidationDlg.PurchaseType.Stone)
                            {
                                int stone = CostNumSave - DataCenter.Instance.itemData.Stone;
                                if (stone > 0)
                                {
                                    switchWindow = true;
                                }
                                costSum = stone;
                                TypeTransfor = cs.EnmCurrencyType.STONE;
                            }

                            if (MallItemPurchaseType == MessageValidationDlg.PurchaseType.Steel)
                            {
                                int steel = CostNumSave - DataCenter.Instance.itemData.Steel;
                                if (steel > 0)
                                {
                                    switchWindow = true;
                                }
                                costSum = steel;
                                TypeTransfor = cs.EnmCurrencyType.STEEL;
                            }

                            // payValue is computed in both cases, but only the conversion dialog
                            // uses it.
                            int payValue = EconomicConversionTool.SourceConversionDiamond(costSum, TypeTransfor);

                            string msg = GameTools.GetText("shop_unlock_res", payValue);
                            if (switchWindow)
                            {
                                m_messageValidationDlg = MessageValidationDlg.CreatePayValidation(
                                string.Empty,
                                msg,
                                MessageValidationDlg.PurchaseType.Diamond,
                                payValue,
                                new System.Action(PassTransformFunction),
                                    new System.Action(MessageDestroy),
                                null
                                );
                            }
                            else
                            {
                                m_messageValidationDlg = MessageValidationDlg.CreatePayValidation(
                                string.Empty,
                                                        string.Format(GameTools.GetText("SecConfirm_Mall"), MallWindowNum, GameTools.GetText(MallWindowName)),
                                MallItemPurchaseType,
                                int.Parse(CostNum.text),
                                    new System.Action(PassFunction),
                                                    new System.Action(MessageDestroy),
                                null
                                );
                            }
                        }
                    }
                    else
                    {
                        // PurchaseType None comes from RMB pricing in SetShowCost and gets a plain
                        // yes/no confirmation.
                        m_messageValidationDlg = MessageValidationDlg.CreateYesNoValidation(
                        string.Empty,
                        GameTools.GetText("确定购买"),
                        new System.Action(PassFunction),
                            new System.Action(MessageDestroy),
                        null
                        );
                    }
                }
                else
                {
                    PassFunction();
                    Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", "Entry_000");
                }
            }
            else if (LockState == ButtonShowType.Lock)
            {
                // The warning shows the required base-center level that ControllShowLock stored in
                // CenterLevel.
                MessageTips.CreateWarningTips(string.Format(GameTools.GetText("Shop_error3"), CenterLevel), null);
            }
            else if (LockState == ButtonShowType.FullLock)
            {
                // FullLock means every second-level entry is already owned.
                MessageTips.CreateWarningTips(GameTools.GetText("Shop_error4"), null);
            }
        }
        else if (clickBool == ConditionType.FullSource)
        {
            // The resource is already at or within 1 of the target amount.
            MessageTips.CreateWarningTips(GameTools.GetText("Shop_error1"), null);
        }
        else if (clickBool == ConditionType.NotUnlock)
        {
            // The resource balance reads -1, treated here as not unlocked.
            MessageTips.CreateWarningTips(GameTools.GetText("Shop_error2"), null);
        }

        // Runs after every branch, even while a dialog is still open, so siblings become clickable
        // again as soon as the dialog exists.
        for (int i = 0; i < this.gameObject.transform.parent.childCount; i++)
        {
            this.gameObject.transform.parent.GetChild(i).GetComponent<MallItem>().Enable = true;
            if (this.gameObject.transform.parent.GetChild(i).GetComponent<MallItem>().PromoteDisplayGameObject != null)
            {
                this.gameObject.transform.parent.GetChild(i).GetComponent<MallItem>().PromoteDisplayGameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }


    /// <summary>
    /// Opens a diamond pay dialog with no message for the price shown in CostNum, and calls
    /// PassFunction on confirmation; CostNum.text must parse as an int.
    /// </summary>
    private void TransformCost()
    {
        MessageValidationDlg messageValidationDlg =  MessageValidationDlg.CreatePayValidation(
            string.Empty,
            string.Empty,
            MessageValidationDlg.PurchaseType.Diamond,
            int.Parse(CostNum.text),
            new System.Action(PassFunction),
                new System.Action(MessageDestroy),
            null
            );
    }

    private void OnClickDisplayer(GameObject go)
    {
        // Asks the manager for defence unit info and records this entry's defence subtype on it.
        showingMallMgr.CSGetDefenceUnitInfoReq();
        showingMallMgr.DefencesubType = defencesubType;
    }
    //点击出现促销内容
    private void OnClickPromote(GameObject go)
    {
        // Swaps the promote button for its back button and replaces the item picture and
        // description with the promotion panel and VIP text; OnClickPromoteBack reverses each
        // step.
        PromoteButtonBack.SetActive(true);
        PromoteButton.SetActive(false);
        PromoteGameObject.SetActive(true);
        ItemSprite.gameObject.SetActive(false);
        ItemDescription1.gameObject.SetActive(false);
        PromoteButtonVipLabel.text = PromoteButtonVipString;
    }

    //促销内容退回
    private void OnClickPromoteBack(GameObject go)
    {
        PromoteButton.SetActive(true);
        PromoteButtonBack.SetActive(false);
        PromoteGameObject.SetActive(false);
        ItemSprite.gameObject.SetActive(true);
        ItemDescription1.gameObject.SetActive(true);
        PromoteButtonVipLabel.text = string.Empty;
    }

    private void PassFunction()
    {

        // Sends the buy request: VIP items use the VIP purchase effect as the response callback,
        // all others refresh the second-level state through UpdateSecondItem.
        if (itemIdentify.ToLower() == "vip")
        {
            showingMallMgr.ShopBuyReq(
                ItemID,
                itemIdentify,
                itemName,
                new ShowingMallMgr.ResFunctionVip(VIPControlCenter.Instance.ShowVipBuyEffect)
            );
        }
        else
        {
            showingMallMgr.ShopBuyReq(ItemID, itemIdentify, itemName, new ShowingMallMgr.ResFunctionVip(this.UpdateSecondItem));
        }

    }

    //资源转化代价
    private void PassTransformFunction()
    {
        // Same request through the resource-to-diamond conversion route, used when the player's
        // balance is short.
        showingMallMgr.ShopTransformBuyReq(ItemID, itemIdentify, itemName, new ShowingMallMgr.ResFunctionVip(this.UpdateSecondItem));
    }

    //更新第二级菜单（兵营）
    private void UpdateSecondItem(int id, string Name)
    {
        // Advances to the next second-level entry first, so PossessIndex is 1 right after the
        // first purchase, the only case that plays the unlock effect; later purchases show the
        // Mall_Buy_Tip warning instead.
        initilizeTwo(this.gameObject, this.ShopSencondItem);
        if (PossessIndex == 1)
        {
            ShowEffectMall(id, Name);
        }
        else
        {
            MessageTips.CreateWarningTips(GameTools.GetText("Mall_Buy_Tip"), null);
        }
    }

    private void ShowEffectMall(int id, string Name)
    {
        // Plays the gain sound and shows the shared unlock effect object with the purchased name
        // and the sprite name ItemSprite holds after initilizeTwo has run.
        AudioController.Play("gain_units");
        GameObject MallShowing = ShowingMallSystem._showingMallSystem.EffectMallItem;
        MallShowing.SetActive(true);
        MallShowing.GetComponent<UIUnlockEffect>().lbName.text = Name;
        MallShowing.GetComponent<UIUnlockEffect>().thumbSprite.spriteName = ItemSprite.spriteName;
        MallShowing.GetComponent<UIUnlockEffect>().thumbSprite.MakePixelPerfect();
    }

    public int GetUnlockCount(List<shopSencondCategory> shopSencondItem, List<int> DefenseList = null)
    {
        // Counts entries of shopSencondItem whose first goods itemTypeId occurs in DefenseList,
        // each entry at most once because of the break. Example: types 10, 11, 12 against list 11,
        // 12, 12 gives 2. A null or empty list gives 0.
        int Count = 0;
        if (DefenseList == null)
        {
            return Count = 0;
        }
        for (int i = 0; i < shopSencondItem.Count; i++)
        {
            // Only goods[0] is checked, so each entry needs at least one goods item.
            int itemTypeId = shopSencondItem[i].goods[0].itemTypeId;
            for (int j = 0; j < DefenseList.Count; j++)
            {
                if (DefenseList[j] == itemTypeId)
                {
                    Count++;
                    break;
                }
            }
        }
        if (DefenseList.Count == 0)
        {
            return Count = 0;
        }
        return Count;
    }

    //初始化第二级菜单
    void initilizeTwo(GameObject item, List<shopSencondCategory> shopSencondItem)
    {
        // Moves PossessIndex one step, clamps it to the list size, updates the owned/total tip,
        // then loads entry PossessIndex or, once all are owned, keeps the current data so
        // ControllShowLock shows FullLock. Example with 3 entries: 0 becomes 1 and loads entry 1;
        // 2 becomes 3, is clamped to 3 and nothing new is loaded.
        MallItem itemObj = item.GetComponent<MallItem>();
        itemObj.ShopSencondItem = shopSencondItem;
        PossessIndex++;
        if (PossessIndex >= shopSencondItem.Count)
        {
            PossessIndex = shopSencondItem.Count;
        }
        itemObj.NumTip.text = string.Format(GameTools.GetText("defence_num_desc2"),PossessIndex, shopSencondItem.Count);
        itemObj.showingMallMgr = showingMallMgr;
        if (PossessIndex >= shopSencondItem.Count)
        {
            PossessIndex = shopSencondItem.Count;
            itemObj.UpdateShowSecond();
        }
        else
        {
            int Index = PossessIndex;
            itemObj.ItemID = shopSencondItem[Index].goodsId;
            itemObj.itemName = shopSencondItem[Index].goodsName;
            itemObj.ItemSprite.spriteName = shopSencondItem[Index].pic;
            itemObj.CostNumSave = shopSencondItem[Index].price;
            itemObj.CostType = shopSencondItem[Index].currency;
            itemObj.ItemTypeId = shopSencondItem[Index].goods[0].itemTypeId;
            itemObj.defencesubType = shopSencondItem[Index].defencesubType;
            itemObj.UpdateShowSecond();
        }
    }

    private void MessageDestroy()
    {
        // Destroys the dialog last stored in m_messageValidationDlg by OnClickEvent.
        Destroy(m_messageValidationDlg.gameObject);
    }

    //更新二级菜单--兵营
    public void UpdateShowSecond()
    {
        // Refreshes a second-level entry from the fields initilizeTwo filled: hides the promotion
        // buttons, shows name and price, sets the sprite scale to 0.85 after MakePixelPerfect,
        // then applies the lock rules.
        PromoteButtonBack.SetActive(false);
        PromoteButton.SetActive(false);
        PromoteButton.SetActive(false);
        ItemSprite.gameObject.SetActive(true);
        MallItemName.text = itemName;
        MallWindowName = itemName;
        SetShowCost(CostNumSave);
        ItemSprite.MakePixelPerfect();
        ItemSprite.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

        ControllShowLock(ItemTypeId);

    }

    public void ControllShowLock(int itemTypeId)
    {

        // Takes itemId and CenterLevel from the first shopMallItemTypeArr entry matching the
        // ItemTypeId field; with no match CenterLevel keeps its previous value. Example:
        // CenterLevel 5 with base level 4 gives Lock and 5 on the lock label; base level 5 gives
        // Unlock.
        for (int i = 0; i < showingMallMgr.shopMallItemTypeArr.items.Count; i++)
        {
            if (ItemTypeId == showingMallMgr.shopMallItemTypeArr.items[i].itemTypeId)
            {
                ItemId = showingMallMgr.shopMallItemTypeArr.items[i].itemId;
                CenterLevel = showingMallMgr.shopMallItemTypeArr.items[i].centerLevel;
                break;
            }
        }
        //	军事中心的ID
        List<BuildingData> List = Framework.GameKernel.Get<BuildingsManager>().GetBuildingByType(BuildingType.BaseCenter);
        // Requires at least one BaseCenter building; only the first one is compared.
        if (List[0].level >= CenterLevel)
        {
            LockGameObject.SetActive(false);
            LockState = ButtonShowType.Unlock;
            CostNum.color = Color.white;
        }
        else
        {
            LockGameObject.SetActive(true);
            LockNumLable.text = CenterLevel.ToString();
            LockState = ButtonShowType.Lock;
            CostNum.color = Color.gray;
        }
        // FullLock overrides the level result: the price label shows the total count in gray and
        // the entry is darkened.
        if (PossessIndex == ShopSencondItem.Count)
        {
            CostNum.color = Color.white;
            if (CostNum != null)
            {
                CostNum.text = ShopSencondItem.Count.ToString();
                CostNum.color = Color.gray;
            }


            ItemBg.color = Color.black;
            ItemSprite.color = Color.black;
            LockState = ButtonShowType.FullLock;
        }
        else
        {
            ItemBg.color = Color.white;
            ItemSprite.color = Color.white;
        }
    }

    public void UpdateShowOne()
    {
        // Prepares a top-level entry. GetItem runs first because it sets itemIdentify and, through
        // SetMallItemSprite, currencyType, both read below. Resource entries then compute the
        // top-up as max storage × MallNumItem / 100 minus the balance; example: storage 10000,
        // MallNumItem 50 and 3000 gold give 2000, priced by SourceConversionDiamond.
        PromoteButtonBack.SetActive(false);
        PromoteButton.SetActive(false);
        PromoteGameObject.SetActive(false);
        ItemSprite.gameObject.SetActive(true);
        ItemBg.color = Color.white;
        ItemSprite.color = Color.white;
        GetItem();
        PromoteButtonVipLabel.text = string.Empty;
        if (MallSourceItem == true)
        {
            float number = 0;
            float maxResourceStorage = PlayerItemsView.GetMaxStorage(currencyType);
            if (currencyType == cs.EnmCurrencyType.GOLD)
            {
                // The SetShowCost call below resets this again if CostType is HD, RMB or GOLD.
                MallItemPurchaseType = MessageValidationDlg.PurchaseType.Gold;  
                // -1 marks a resource that is not unlocked; number stays 0 and the entry is
                // darkened.
                if (DataCenter.Instance.itemData.Gold == -1)
                {
                    clickBool = ConditionType.NotUnlock;
                    MallNum.text = 0.ToString();
                    ItemBg.color = Color.black;
                    ItemSprite.color = Color.black;
                }
                else
                {
                    number = maxResourceStorage * MallNumItem  / 100 - DataCenter.Instance.itemData.Gold;       
                }
                SetShowCost(EconomicConversionTool.SourceConversionDiamond(number,cs.EnmCurrencyType.GOLD));
            }
            else if (currencyType == cs.EnmCurrencyType.STONE)
            {
                MallItemPurchaseType = MessageValidationDlg.PurchaseType.Stone;
                if (DataCenter.Instance.itemData.Stone == -1)
                {
                    clickBool = ConditionType.NotUnlock;
                    MallNum.text = 0.ToString();
                    ItemBg.color = Color.black;
                    ItemSprite.color = Color.black;
                }
                else
                {
                    number = maxResourceStorage * MallNumItem  / 100 - DataCenter.Instance.itemData.Stone;    
                }
                SetShowCost(EconomicConversionTool.SourceConversionDiamond(number, cs.EnmCurrencyType.STONE));
            }
            else if (currencyType == cs.EnmCurrencyType.STEEL)
            {
                MallItemPurchaseType = MessageValidationDlg.PurchaseType.Steel;
                if (DataCenter.Instance.itemData.Steel == -1)
                {
                    clickBool =ConditionType.NotUnlock;
                    MallNum.text = 0.ToString();
                    ItemBg.color = Color.black;
                    ItemSprite.color = Color.black;
                }
                else
                {
                    number =maxResourceStorage * MallNumItem / 100 - DataCenter.Instance.itemData.Steel;
                }
                SetShowCost(EconomicConversionTool.SourceConversionDiamond(number, cs.EnmCurrencyType.STEEL));
            }
          

            // At 1 or less there is nothing worth buying, so the entry becomes FullSource with no
            // price, while NotUnlock keeps its own state; above 1 the amount is rounded up, so
            // 1999.4 shows 2000.
            if (number <= 1 && clickBool != ConditionType.NotUnlock)
            {
                MallNum.text = 0.ToString();
                ItemBg.color = Color.black;
                ItemSprite.color = Color.black;
                clickBool = ConditionType.FullSource;
                CostNum.text = string.Empty;
                if (CostNumRMB != null)
                {
                    CostNumRMB.text = string.Empty;
                }
            }
            else if (number > 1)
            {
                ItemBg.color = Color.white;
                ItemSprite.color = Color.white;
                MallNum.text = ((int)Mathf.Ceil(number)).ToString();
                clickBool = ConditionType.Deblocking;
            }

        }
        else
        {
            // Non-resource entries are always clickable; VIP entries show no quantity.
            clickBool = ConditionType.Deblocking;
            if (itemIdentify.ToLower() == "vip")
            {
                MallNum.text = string.Empty;
            }
            else
            {
                MallNum.text = MallNumItem.ToString();
            }
        }
    }

    private void SetShowCost(int CostNumSave)
    {
        // Maps CostType to the price display and purchase type: HD uses the diamond sprite, RMB
        // hides the sprite and writes a yuan price with type None, GOLD uses the gold sprite. Any
        // other CostType leaves sprite, label and purchase type as they were. The lookup below
        // resolves itemIdentify, the last matching entry winning.
        if (CostType == "HD")
        {
            CostSprite.gameObject.SetActive(true);
            CostSprite.spriteName = "Strong_currency";

            CostSprite.MakePixelPerfect();
            CostNum.text = CostNumSave.ToString();
            MallItemPurchaseType = MessageValidationDlg.PurchaseType.Diamond;
            if (CostNumRMB != null)
            {
                CostNumRMB.text = string.Empty;
            }

        }
        else if (CostType == "RMB")
        {
            CostSprite.gameObject.SetActive(false);
            CostNum.text = string.Empty;
            if (CostNumRMB != null)
            {
                CostNumRMB.text = "￥ " + CostNumSave.ToString();
            }
            MallItemPurchaseType = MessageValidationDlg.PurchaseType.None;
        }
        else if (CostType == "GOLD")
        {
            CostSprite.gameObject.SetActive(true);
            CostSprite.spriteName = "Weak_currency";

            CostSprite.MakePixelPerfect();
            CostNum.text = CostNumSave.ToString();
            MallItemPurchaseType = MessageValidationDlg.PurchaseType.Gold;
        }
        for (int i = 0; i < showingMallMgr.shopMallItemTypeArr.items.Count; i++)
        {
            if (MallItemID == showingMallMgr.shopMallItemTypeArr.items[i].itemTypeId)
            {
                itemIdentify = showingMallMgr.shopMallItemTypeArr.items[i].identify;
            }
        }
    }

    private void GetItem()
    {
        // Sets price and itemIdentify before SetMallItemSprite, which depends on itemIdentify.
        SetShowCost(CostNumSave);

        for (int i = 0; i < showingMallMgr.shopMallItemTypeArr.items.Count; i++)
        {
            if (MallItemID == showingMallMgr.shopMallItemTypeArr.items[i].itemTypeId)
            {
                itemIdentify = showingMallMgr.shopMallItemTypeArr.items[i].identify;
            }
        }
        SetMallItemSprite();
    }

    private void Update()
    {
        // Each frame, resource entries recompute amount, price and clickable state as
        // UpdateShowOne does, except that a full resource shows 0 in gray; CostNum.text must parse
        // as an int for HD and GOLD pricing.
        if (MallSourceItem == true)
        {
            CostNum.color = Color.white;
            float number = 0;
            float maxResourceStorage = PlayerItemsView.GetMaxStorage(currencyType);
            // Reset every frame so an entry can leave NotUnlock or FullSource when balances
            // change.
            clickBool = ConditionType.Deblocking;
            if (currencyType == cs.EnmCurrencyType.GOLD)
            {
                if (DataCenter.Instance.itemData.Gold == -1)
                {
                    clickBool = ConditionType.NotUnlock;
                    MallNum.text = 0.ToString();
                    ItemBg.color = Color.black;
                    ItemSprite.color = Color.black;
                }
                else
                {
                    number = maxResourceStorage * MallNumItem / 100 - DataCenter.Instance.itemData.Gold;   
                }
                SetShowCost(EconomicConversionTool.SourceConversionDiamond(number, cs.EnmCurrencyType.GOLD));
            }
            else if (currencyType == cs.EnmCurrencyType.STONE)
            {
                if (DataCenter.Instance.itemData.Stone == -1)
                {
                    clickBool = ConditionType.NotUnlock;
                    MallNum.text = 0.ToString();
                    ItemBg.color = Color.black;
                    ItemSprite.color = Color.black;
                }
                else
                {
                    number = maxResourceStorage * MallNumItem  / 100 - DataCenter.Instance.itemData.Stone;  
                }
                SetShowCost(EconomicConversionTool.SourceConversionDiamond(number,cs.EnmCurrencyType.STONE));
            }
            else if (currencyType == cs.EnmCurrencyType.STEEL)
            {
                if (DataCenter.Instance.itemData.Steel == -1)
                {
                    clickBool = ConditionType.NotUnlock;
                    MallNum.text = 0.ToString();
                    ItemBg.color = Color.black;
                    ItemSprite.color = Color.black;
                }
                else
                {
                    number = maxResourceStorage * MallNumItem / 100 - DataCenter.Instance.itemData.Steel;
                }
                SetShowCost(EconomicConversionTool.SourceConversionDiamond(number, cs.EnmCurrencyType.STEEL));
            }
          

            if (number <= 1 && clickBool != ConditionType.NotUnlock)
            {
                MallNum.text = 0.ToString();
                ItemBg.color = Color.black;
                ItemSprite.color = Color.black;
                clickBool = ConditionType.FullSource;
                CostNum.text = "0";
                CostNum.color = Color.gray;
                if (CostNumRMB != null)
                {
                    CostNumRMB.text = string.Empty;
                }
            }
            else if (number > 1)
            {
                ItemBg.color = Color.white;
                ItemSprite.color = Color.white;
                MallNum.text = ((int)Mathf.Ceil(number)).ToString();
                clickBool = ConditionType.Deblocking;
            }

        }

        // Red is applied after the white set above, so the price stays red only while the diamond
        // or gold balance is below it.
        if(CostType == "HD")
        {
            if(DataCenter.Instance.itemData.Diamond < int.Parse(CostNum.text))
            {
                CostNum.color = Color.red;
            }
        }
        else if(CostType =="GOLD")
        {
            if (DataCenter.Instance.itemData.Gold < int.Parse(CostNum.text))
            {
                CostNum.color = Color.red;
            }
        }
    }

    private void SetMallItemSprite()
    {
        // Shows a currency icon and sets currencyType and the confirmation title key from
        // itemIdentify, compared case-insensitively; SKIN clears the price, VIP shows the promote
        // button and the item name, and other identifies leave currencyType unchanged.
        MallItemName.text = string.Empty;
        MallSprite.gameObject.SetActive(false);
        if (itemIdentify.ToUpper() == "HD")
        {
            MallSprite.gameObject.SetActive(true);
            MallSprite.spriteName = "Strong_currency";
            MallSprite.MakePixelPerfect();
            MallWindowName = "SecConfirm_Diamond";
        }
        else if (itemIdentify.ToUpper() == "GOLD")
        {
            MallSprite.gameObject.SetActive(true);
            MallSprite.spriteName = "Weak_currency";
            MallSprite.MakePixelPerfect();
            currencyType = cs.EnmCurrencyType.GOLD;
            MallWindowName = "SecConfirm_Gold";
        }
        else if (itemIdentify.ToUpper() == "STONE")
        {
            MallSprite.gameObject.SetActive(true);
            MallSprite.spriteName = "Metal";
            MallSprite.MakePixelPerfect();
            currencyType = cs.EnmCurrencyType.STONE;
            MallWindowName = "SecConfirm_Color";
        }
        else if (itemIdentify.ToUpper() == "STEEL")
        {
            MallSprite.gameObject.SetActive(true);
            MallSprite.spriteName = "Fuel";
            MallSprite.MakePixelPerfect();
            currencyType = cs.EnmCurrencyType.STEEL;
            MallWindowName = "SecConfirm_Alloy";
        }
        else if (itemIdentify.ToUpper() == "SKIN")
        {
            MallSprite.gameObject.SetActive(false);
            CostNum.text = string.Empty;
            if (CostNumRMB != null)
            {
                CostNumRMB.text = string.Empty;
            }     
            MallWindowName = string.Empty;
        }
        else if (itemIdentify.ToUpper() == "VIP")
        {
            MallSprite.gameObject.SetActive(false);
            PromoteButton.SetActive(true);
            MallItemName.text = itemName;

            MallWindowName =  string.Empty;
        }

        ItemSprite.MakePixelPerfect();
    }
}
