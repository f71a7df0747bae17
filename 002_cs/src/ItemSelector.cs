/*
 * Drives one inventory slot in a defense-layout UI. It shows the slot's remaining count, a "+N
 * new" badge or a new-item box state, a plus sprite when stock or mall offers say so, and the
 * unit's level. Alpha is faded in while the slot is inside the panel and cleared outside it, then
 * pushed to every child widget by NeedUpdate. A vertical scroll spawns a draggable copy through
 * CreateItem when stock remains. CreateItem then refreshes the slot through UpdateInventoryItem.
 * CategoryMallSystem decides whether the plus sprite appears by comparing mall entries for this
 * item's Index.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Framework;
using dataconfig;
using System.Linq;
using cs;

public class ItemSelector : DefenseiveLayoutBase, ICustomDraggable
{
	private float plusApla;
	private float? m_lastTime;
	private float startAlpha;
	private float timeEllapsed;
	/// <summary>
	/// 是否是新的物体
	/// </summary>
	private bool m_isNew = true;
	/// <summary>
	/// Setting this also enables or disables the UIPlayTween on the same object, so the new-item
	/// animation follows the flag.
	/// </summary>
	public bool HasNewItem {
		get { return m_isNew; }
		set 
		{
			m_isNew = value;
			GetComponent<UIPlayTween>().enabled = m_isNew;
		}
	}
	
	private int itemMallSum;
	
	private int itemMallNum;
	
	/// <summary>
	/// 点击选择防御塔后清空全部动画
	/// </summary>
	public void OnSingleClick ()
	{
		if (HasNewItem) {
			AudioController.Play ("Gui_Click_Gen");
			m_itemAddCount = 0;
			transform.FindChild ("SpriteAdd").GetComponent<TweenPosition>().enabled = false;
		}
		// The first click after the box state was set plays the open-box sound once and clears the
		// flag.
		if (m_isInBox)
		{
			m_isInBox = false;
			AudioController.Play("Gui_Macro_Inventory_OpenBox");
		}
	}
		
	public void OutOfPanelAction ()
	{
		m_curentAlpha = 0f;
		plusApla = 0f;
	}

	public void InPanelAction ()
	{
		// A null m_lastTime marks the start of a fade. The start time and start alpha are captured
		// once, and UpdateAlpha clears m_lastTime after the fade time has passed.
		if (m_lastTime == null) {
			m_lastTime = Time.realtimeSinceStartup;
			startAlpha = m_curentAlpha;
			timeEllapsed = 0f;
		}
		
		// deltaTime is measured from the fade's start time, not from the previous call.
		float deltaTime = Time.realtimeSinceStartup - (float)m_lastTime;
		plusApla = 1f;
		UpdateAlpha (m_maxAplha, deltaTime, 2f);
	}
	
	private void UpdateAlpha (float targetValue, float deltaTime, float totalTime)
	{
		// Moves alpha by a share of the whole distance. For example, start 0, target 1, totalTime
		// 2 and deltaTime 0.5 add 0.25.
		m_curentAlpha += (targetValue - startAlpha) * deltaTime / totalTime;
		timeEllapsed += deltaTime;
		if (timeEllapsed > totalTime) {
			m_lastTime = null;
		}
		
	}
	//水平滚动直接不管
	public void OnHorizontalScroll ()
	{
            
	}
	//需要垂直滚动放置物体的时候才会调用此函数
	public void OnVerticalScroll ()
	{
		if (this.ItemInfos == null) {
			return;
		}

		AudioController.Play ("Gui_Macro_Undrop");
		CreateItem ();
	}
	
	
	public void InBorder (float borderRatio)
	{
		// borderRatio is clamped to the range 0 to m_maxAplha, so a slot at the border never
		// passes its allowed maximum.
		m_curentAlpha = Mathf.Clamp (borderRatio, 0f, m_maxAplha);
	}
	
	/// <summary>
	/// 更新物品数量 toggleEvent() & LoadInventoryFromCharacteristics() & UpdateInventoryForAdd() & RevertDraggingItem()
	/// </summary>
	/// <param name="newItems">
	///  int：新增防御塔的数量
	/// </param>
	public Inventory UpdateInventoryItem (Dictionary<ItemInfos, int> newItems, bool useNewItem = true)
	{
		GameObject newObj = this.gameObject;
		
		int remain = 0;
		
		// Missing total or used entries are added as 0, so the GetItemTotalCount and
		// GetRemainingItem calls below do not hit a missing key.
		if (!MyInventory.inventoryTotalCount.ContainsKey (ItemInfos)) {
			//如果物品清单里本物体不存在则，初始化
			MyInventory.inventoryTotalCount.Add (ItemInfos, 0);
		}
		if (!MyInventory.usedItem.ContainsKey (ItemInfos)) {
			//如果物品清单里本物体不存在则，初始化
			MyInventory.usedItem.Add (ItemInfos, 0);
		}
		int left = MyInventory.GetItemTotalCount (ItemInfos);
		//新增物体的处理
		if (newItems != null) {
			if (useNewItem)
			{
                m_itemAddCount = 0;
				// TryGetValue sets m_itemAddCount to 0 when this item is absent. When newItems is
				// null or useNewItem is false, the field keeps its earlier value and is still
				// subtracted below.
				newItems.TryGetValue (this.ItemInfos, out m_itemAddCount);
                if (m_itemAddCount > 0 || m_isInBox)
                {
                    // The "+N" badge shows only when stock exceeds the new amount and the box
                    // state is off. For example, a total of 5 with 2 new shows "+2". A total of 2
                    // with 2 new means all stock is new, so the box state with SpriteNew is shown
                    // instead.
                    if (left - m_itemAddCount > 0 && !m_isInBox)
                    {
                        newObj.transform.Find("SpriteNew").gameObject.SetActive(false);
                        newObj.transform.Find("SpriteAdd").localScale = Vector3.one * 1.5f;
                        newObj.transform.Find("SpriteAdd").gameObject.SetActive(true);
                        transform.FindChild("SpriteAdd").GetComponent<TweenPosition>().enabled = true;

                        TweenScaleObj.transform.Find("CountSprite").GetComponent<TweenScale>().Reset();
                        NewItemCount.text = "+" + m_itemAddCount;
                        DisableScaleAnimation();

                        HasNewItem = true;
                    }
                    else
                    {
                        TweenScaleObj.gameObject.transform.localScale = Vector3.zero;
                        newObj.transform.Find("SpriteAdd").gameObject.SetActive(false);
                        GetComponent<UIPlayTween>().tweenGroup = 0;
                        HasNewItem = true;
                        m_isInBox = true;


                        Transform spriteNew = newObj.transform.Find("SpriteNew");
                        spriteNew.gameObject.SetActive(true);
                        spriteNew.localScale = Vector3.one;
                        spriteNew.GetComponent<UISprite>().color = Color.white;
                    }
                }
                else
                {
                    newObj.transform.Find("SpriteNew").gameObject.SetActive(false);
                    newObj.transform.Find("SpriteAdd").gameObject.SetActive(false);
                    DisableScaleAnimation();
                }
		    }
		}
		
		// New items are left out of the shown count. With 5 total, 0 used and 2 new, the label
		// reads 3.
		remain = MyInventory.GetRemainingItem (ItemInfos) - m_itemAddCount;


		LabelCount.transform.parent.gameObject.SetActive (true);
		PlusSprite.gameObject.SetActive (false);
		//没有物体显示为加号
		if (MyInventory.GetItemTotalCount (ItemInfos) <= 0) {
			m_maxAplha = 0.4f;
			PlusSprite.gameObject.SetActive (true);
			LabelCount.transform.parent.gameObject.SetActive (false);
			plusApla = 1f;
			

		}
		// Dimming and the plus sprite apply only while no item can be dropped. When a drop is
		// possible, the maximum alpha is 1.
		if (left > 0) {			
			if (!IsDropItemEnable()) {
				//数量不为零,并且在拖曳中
				if (remain == 0) {
					//剩余数量为0
					m_maxAplha = 0.4f;
					if(CategoryMallSystem()) {
						PlusSprite.gameObject.SetActive (true);
						LabelCount.transform.parent.gameObject.SetActive (false);
						plusApla = 1f;
					}
				}else if(remain < 0) {
					if(CategoryMallSystem()) {
						LabelCount.transform.parent.gameObject.SetActive (false);
						PlusSprite.gameObject.SetActive (true);
						plusApla = 1f;
					}
					// A negative remainder is shown as 0.
					remain = 0;
					m_maxAplha = 0.4f;
				}
			}else {
				m_maxAplha = 1f;
			}
		}

		TweenScaleObj.gameObject.transform.FindChild ("CountSprite").FindChild ("inventoryCount").GetComponent<UILabel> ().text = remain.ToString ();

		bool judge = false;
		//给新兵种添加标记
		if (DataCenter.Instance.unitData != null)
		{
			newObj.transform.Find("Dengji").gameObject.SetActive(true);
			// Looks for this item's unit type in unitData. A stored level of 0 is shown as 1, and
			// the level badge is hidden when no unit matches.
			for (int i = 0; i < DataCenter.Instance.unitData.Count; i++)
			{
				if (ItemInfos.Index == DataCenter.Instance.unitData[i].Type)
				{
				    int lv = 1;
				    if (DataCenter.Instance.unitData[i].Level != 0)
				    {
				        lv = DataCenter.Instance.unitData[i].Level;
				    }
				    newObj.transform.Find("Dengji").Find("LabelLv").GetComponent<UILabel>().text = lv.ToString();
					judge = true;
					break;
				}
			}
		}

		if (judge)
		{
			newObj.transform.Find("Dengji").gameObject.SetActive(true);
		}
		else
		{
			newObj.transform.Find("Dengji").gameObject.SetActive(false);
		}
		return MyInventory;
	}
	
	/// <summary>
	/// 有关运营活动中ařMallListItem查找防御塔的用户选择
	/// </summary>
	public void CategoryMallNum()
	{
		ShowingMallMgr showingMallMgr = Framework.GameKernel.Get<ShowingMallMgr>();
		int sum = 0;
		// Counts how often this item's Index appears in MallListItem and stores it in itemMallNum.
		for (int a = 0; a < showingMallMgr.MallListItem.Count; a++)
		{
			if (ItemInfos.Index == showingMallMgr.MallListItem[a])
			{
				sum++;
			}
		}
		itemMallNum = sum;
	}
	
	/// <summary>
	/// 解决 差异塔中运营活动中塔装备中同类id可重复的问题
	/// </summary>
	public bool CategoryMallSystem()
	{
		ShowingMallMgr showingMallMgr = Framework.GameKernel.Get<ShowingMallMgr>();
		showingMallMgr.InitData();
		List<shopSencondCategory> shopSencondCategoryList = new List<shopSencondCategory>();
		shopSencondCategoryList.Clear();

		bool judge = false;
		for (int i = 0; i < showingMallMgr.shopSencondArr.items.Count; i++)
		{		
			// Entries with an empty defencesubType are skipped before parsing. Without any entry
			// for this Index, the method returns false without counting.
			if (string.IsNullOrEmpty(showingMallMgr.shopSencondArr.items[i].defencesubType) == false
			    && ItemInfos.Index == int.Parse(showingMallMgr.shopSencondArr.items[i].defencesubType))
			{
				judge = true;
				break;
			}
		}
		if (judge == false)
		{
			return false;
		}
		for (int a = 0; a < showingMallMgr.shopSencondArr.items.Count; a++)
		{
			if (showingMallMgr.shopSencondArr.items[a].categoryId == ResBinData.Instance.GetToSencondCategory(JumpShopSystem.UnitDefenseUI.ToString()).categoryId)
			{
				shopSencondCategoryList.Add(showingMallMgr.shopSencondArr.items[a]);
			}
		}
		// Entries are kept only when their categoryId matches the unit-defense shop category;
		// ClassifyShopSencondCategory then groups them. The group whose first entry parses to this
		// Index gives itemMallSum. If no group matches, itemMallSum keeps its value from an
		// earlier call.
		List<List<shopSencondCategory>> shopClassifyItems = showingMallMgr.ClassifyShopSencondCategory(shopSencondCategoryList);

		CategoryMallNum();

		if (shopClassifyItems.Count != 0)
		{
			for (int a = 0; a < shopClassifyItems.Count; a++)
			{
				if (shopClassifyItems[a].Count != 0)
				{
					if (ItemInfos.Index == int.Parse(shopClassifyItems[a][0].defencesubType))
					{
						itemMallSum = shopClassifyItems[a].Count;
						break;
					}					
				}
			}
			// Returns true only when the mall offers more entries for this item than MallListItem
			// holds. For example, 3 offered and 1 listed gives true.
			if (itemMallSum - itemMallNum > 0)
			{
				return true;
			} 
			else
			{
				return false;
			}
	
		}
		return false;
	}
	
	public void NeedUpdate ()
	{
		m_curentAlpha = Mathf.Clamp01 (m_curentAlpha);
		UIWidget[] renders = GetComponentsInChildren<UIWidget>();
		foreach (UIWidget r in renders)
		{
			r.alpha = m_curentAlpha;
		}
	}
	
	public void DefenseUnitPlus()
	{
		if(PlusSprite.gameObject.activeSelf)
		{
			Color aColor = PlusSprite.GetComponent<UISprite>().color;
			// Only the alpha channel changes; the plus sprite keeps its color.
			PlusSprite.GetComponent<UISprite>().color = new Color(aColor.r,aColor.g,aColor.b,plusApla);
		}
	}

	private void CreateItem ()
	{
		//数量足够才会生成
		if (!IsDropItemEnable ()) {
			return;
		}		
		// No item is spawned while the first screen input is held down.
		if (InputsManager.Instance.InputScreen1.IsDown) {
			return;
		}
		
		GameObject MainObj = Instantiate (Resources.Load ("Macro3/UIDropableItem"), Vector3.zero, Quaternion.identity) as GameObject;
		UISprite sprite = MainObj.GetComponentInChildren<UISprite> ();
		Messenger.Broadcast("MSG_DRAG_DEFENCE_ITEM");
		sprite.spriteName = ItemInfos.TextureName;
		// The sprite is sized to the atlas sprite's inner rectangle.
		sprite.width = (int)sprite.GetAtlasSprite().inner.width;
		sprite.height = (int)sprite.GetAtlasSprite().inner.height;
		
		MainObj.GetComponent<UIDropableItem> ().ItemInfos = ItemInfos;
		MainObj.GetComponent<UIDropableItem> ().StartDragging ();
		sprite.transform.localPosition = new Vector3 (0, 0, -100);
		//放大防御塔
		MainObj.transform.localScale = Vector3.one * ItemInfos.Scale;
		// The larger of the item's UI scale and its map scale is used, adjusted by camera zoom.
		// For example, Scale 1, OnMapScale 5 and orthographicSize 4 give max(1, 6/4) = 1.5.
		float scale = Mathf.Max(ItemInfos.Scale, (1.2f * ItemInfos.OnMapScale) / Camera.main.orthographicSize);
		MainObj.transform.localScale = Vector3.one * scale;
		//每次点击都会加一个数
		ItemInfos.CurrentCount += 1;
		LevelCreationDefense.Instance.StartDragging (MainObj);
		// An empty dictionary with useNewItem true resets m_itemAddCount to 0. The "+N" badge
		// therefore clears unless the box state is set, and the count label is refreshed.
		UpdateInventoryItem (new Dictionary<ItemInfos, int> (), true);
	}

	
	private bool IsDropItemEnable ()
	{
		if (ItemInfos == null) {
			Logger.LogError ("--==-===-==-=-=-=-=-=-=-=-=-=--=", LogLevel.Error, "NONE");
		}
		
		if (MyInventory == null) {
			Logger.LogError ("--*---??????===-=-=-=-=-=-=-=-=-=--=*-=", LogLevel.Error, "NONE");
		}		

		// Logging the errors above does not stop the method. A drop needs both a positive
		// remainder and a positive total.
		return MyInventory.GetRemainingItem (ItemInfos) > 0 && MyInventory.GetItemTotalCount (ItemInfos) > 0;
	}
	/// <summary>
	/// 禁用动画
	/// </summary>
	void DisableScaleAnimation ()
	{
		// Restores the count object's scale, selects tween group 1, and clears HasNewItem, which
		// also disables the UIPlayTween.
		TweenScaleObj.gameObject.transform.localScale = Vector3.one;
		GetComponent<UIPlayTween>().tweenGroup = 1;
		HasNewItem = false;
	}
}
