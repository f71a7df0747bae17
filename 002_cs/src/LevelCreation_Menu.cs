/*
 * Builds and maintains the level-creation item picker. On start it fills ChooseItemGrid with one
 * ItemSelector copy per entry in MacroLevelCommon.Instance.Items, then refreshes cost labels and
 * inventory counts. m_selectors holds the grid entries that got a sprite, and UpdateCost,
 * UpdateInventoryCount and OnEndDragItem walk only that list. Awake must run first, because it
 * creates m_selectors and publishes the static Instance; Start then rebuilds the grid through
 * ResetLevel and sets Initialized. Front-menu show and hide calls go to the LevelCreation
 * component under CreationMapRoot/Code, and the bottom bar slides in or out with short position
 * tweens.
 */
using System.Collections;
using System.Collections.Generic;
using Framework;
using cs;
using UnityEngine;

public class LevelCreation_Menu : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before Awake and after the menu is
	/// destroyed.
	/// </summary>
	public static LevelCreation_Menu Instance;
	public GameObject ChooseItemGrid;
	public GameObject ItemSelector;
	public List<UIButton> ButtonToColorList;
	public GameObject UIRoot;
	public bool Initialized;
	
	public GameObject BottomBarSelector;
	
	void OnDestroy()
	{
		Instance.ChooseItemGrid = null;
		Instance.ItemSelector = null;
		Instance = null;
		
	}

	private LevelCreation m_codeUpdater;
	private bool m_disableEvents;
	
	void Awake()
	{
		Instance = this;
		Initialized = false;
		m_selectors = new List<GameObject>();
		
		TweenPositionUnit[] matches = UIRoot.GetComponentsInChildren<TweenPositionUnit>();
		foreach(TweenPositionUnit match in matches)
		{
			// Ratio of the current aspect to 16:9. For a 1280x1024 screen it is 1.25 / 1.778 ≈
			// 0.70, and for any 16:9 screen it is exactly 1.
			float ScreenRatio = (float)Screen.width / (float)Screen.height /(1920.0f / 1080.0f);
			match.setScreenRatio(ScreenRatio);
		}
		
		Color colorButton = Color.white;
		
		// Hover and pressed colors are both set to white, so these buttons keep a white tint when
		// hovered or pressed.
		foreach(UIButton button in ButtonToColorList)
		{
			button.hover = colorButton;
			button.pressed = colorButton;
		}
		
		// GetComponent is called directly on the Find result, so this throws if
		// CreationMapRoot/Code is missing when Awake runs.
		m_codeUpdater = GameObject.Find("CreationMapRoot/Code").GetComponent<LevelCreation>();
	}
	
	void Start()
	{
		m_codeUpdater = GameObject.Find("CreationMapRoot/Code").GetComponent<LevelCreation>();
		m_disableEvents = false;
		
		ResetLevel();

		Initialized = true;
	}
	
	public void ResetLevel()
	{
		InitializeUI();
	}
	
	public void ClearChild()
	{
		ClearInitializeUI();
	}
	
	public void SetBottomBarSelectorTrue()
	{
		// Slides the bar from y = -150 up to y = 0 over 0.05 s, after a 0.05 s delay, and keeps
		// the current x and z.
		TweenPosition tween = UITweener.Begin<TweenPosition>(BottomBarSelector, 0.05f);
		tween.delay = 0.05f;
		tween.from = new Vector3(BottomBarSelector.transform.localPosition.x,-150.0f,BottomBarSelector.transform.localPosition.z);
		tween.to = new Vector3(BottomBarSelector.transform.localPosition.x,0.0f,BottomBarSelector.transform.localPosition.z);
	}
	
	public void SetBottomBarSelectorFalse()
	{
		// Mirror of the show tween: y goes from 0 down to -150 with the same timing.
		TweenPosition tween = UITweener.Begin<TweenPosition>(BottomBarSelector, 0.05f);
		tween.delay = 0.05f;
		tween.from = new Vector3(BottomBarSelector.transform.localPosition.x,0.0f,BottomBarSelector.transform.localPosition.z);
		tween.to = new Vector3(BottomBarSelector.transform.localPosition.x,-150.0f,BottomBarSelector.transform.localPosition.z);
	}
	
	#region UI & GRID
	
	private void ClearInitializeUI()
	{
		// childCount is read once. Destroy only takes effect at the end of the frame, so
		// GetChild(i) stays valid for every index in the loop.
		int childCount = ChooseItemGrid.transform.childCount;
		for (int i = 0; i < childCount; ++i)
		{
			GameObject.Destroy(ChooseItemGrid.transform.GetChild(i).gameObject);
		}
	}
	
	/// <summary>
	/// Rebuilds the picker from scratch. The old children are only marked for destruction, so the
	/// new entries sit beside them for the rest of the frame. The delayed reposition in
	/// FinishInitialiseUI lays out the grid once the old children are gone.
	/// </summary>
	private void InitializeUI()
	{
		ClearGrid();
		
		List<ItemInfos> items = MacroLevelCommon.Instance.Items;
		List<ItemInfos> itemsSorted = new List<ItemInfos>(MacroLevelCommon.Instance.Items);
		int i = 0;
		
		foreach (ItemInfos infos in itemsSorted)
		{
			GameObject itemRoot = Instantiate(ItemSelector) as GameObject;
			itemRoot.name = infos.TextureName.ToString();
			// When a guide manager exists, the entry named ItemTurret1 is registered as one of its
			// target buttons.
			if (GuideManage.Instance != null)
			{
				if (itemRoot.name == "ItemTurret1")
				{
					GuideManage.Instance.GuideFinderHelper.Buttons.Add(itemRoot);
				}
			}
			ItemSelector selectorItem = itemRoot.GetComponent<ItemSelector>();
			
			Transform itemObj = selectorItem.TweenScaleObj.transform.FindChild("ItemSelector");
			
			itemRoot.transform.parent = ChooseItemGrid.transform;
			itemRoot.transform.localScale = Vector3.one;
			
			// The selector visual is lifted 50 units above the item's own ItemSelectionOffset. For
			// example, an offset of (0, 10, 0) gives (0, 60, 0).
			itemObj.localPosition = infos.ItemSelectionOffset + new Vector3(0.0f, 50.0f, 0.0f);
			itemRoot.transform.localPosition = Vector3.zero;
			
			UISprite uiSprite = itemObj.GetComponentInChildren<UISprite>();
			// An entry without a UISprite stays in the grid but is never added to m_selectors, so
			// cost, inventory and drag refreshes skip it.
			if(uiSprite == null)
			{
	            Logger.Log(infos.TextureName + " spritenot found ", LogLevel.Debug, "NONE");
			}
			else
			{
				itemObj.localScale = new Vector3(infos.Scale, infos.Scale, infos.Scale);

				// If the atlas has no sprite of that name, the UISprite keeps its prefab look.
				// Otherwise it switches to that texture and is sized to the sprite's inner
				// rectangle.
				UIAtlas.Sprite sprite = uiSprite.atlas.GetSprite(infos.TextureName);
				if(sprite == null)
				{
				}
				else
				{
					uiSprite.spriteName = infos.TextureName;
					uiSprite.width = (int)sprite.inner.width;
					uiSprite.height = (int)sprite.inner.height;
				}

				itemRoot.GetComponentInChildren<ItemSelector>().ItemInfos = infos;
			    
				m_selectors.Add(itemRoot);
			
				++i;
			}
		}
		
		// Costs and inventory are refreshed only after every entry is in m_selectors, since both
		// walk that list.
		UpdateCost();
		LevelCreationDefense.Instance.ForceUpdateCost();
		LevelCreationDefense.Instance.UpdateInventoryCount(null);
		StartCoroutine(FinishInitialiseUI());
	}
	
	public void UpdateCost()
	{
		foreach(GameObject go in m_selectors)
		{
			// GetComponentInChildren also checks the root object itself; GetComponent on the root
			// is a second try.
			ItemSelector selector = go.GetComponentInChildren<ItemSelector>();
			if(selector == null)
			{
				selector = go.GetComponent<ItemSelector>();
			}
			
			int cost = selector.ItemInfos.GetCost();
			Transform root = selector.TweenScaleObj.gameObject.transform;
			// Expects a CostSprite/CostLabel child chain under TweenScaleObj. The label shows the
			// value returned by the item's GetCost.
			UILabel costLabel = root.FindChild("CostSprite").FindChild("CostLabel").GetComponentInChildren<UILabel>();
			if(costLabel != null)
			{
				costLabel.text = cost.ToString();
			}
		}
	}
	
	private void AddEmptyItemToGrid()
	{
		GameObject emptyItem = Instantiate(ItemSelector) as GameObject;
		emptyItem.transform.parent = ChooseItemGrid.transform;
		
		UILabel[] labels = emptyItem.GetComponentsInChildren<UILabel>();
		foreach (UILabel label in labels)
		{
			label.text = string.Empty;
		}
		UISprite[] sprites = emptyItem.GetComponentsInChildren<UISprite>();
		foreach (UISprite sprite in sprites)
		{
			sprite.enabled = false;
		}
		
		emptyItem.transform.localScale = Vector3.one;
	}
	
	
	/// <summary>
	/// Reactivates every entry, passes the inventory and the optional newItems map to each entry's
	/// ItemSelector, and then asks the UIGrid to lay out again.
	/// </summary>
	public void UpdateInventoryCount(Inventory inventory, Dictionary<ItemInfos, int> newItems = null)
	{
		int index = 0;
		
		for (int i = 0; i < m_selectors.Count; i++)
		{
			m_selectors[i].SetActive(true);
		}
		
		for (int i = 0; i < m_selectors.Count; i++)
		{
			ItemSelector selectorInGrid = m_selectors[i].GetComponentInChildren<ItemSelector>();
			UpdateInventoryItem(inventory, newItems, m_selectors[i], selectorInGrid);			
			index++;
		}

        for (int i = 0; i < m_selectors.Count; i++)
        {
            if (m_selectors[i].GetComponent<ItemSelector>().MyInventory != null)
            {
                int count = 0;
                if (m_selectors[i].GetComponent<ItemSelector>().MyInventory.inventoryTotalCount.TryGetValue(m_selectors[i].GetComponent<ItemSelector>().ItemInfos, out count))
                {
                    if (count > 0) m_selectors[i].SetActive(true);
                }
            }
        }

        ChooseItemGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void UpdateInventoryItem(Inventory inventory, Dictionary<ItemInfos, int> newItems, GameObject item, ItemSelector selector)
	{
		if (selector == null)
		{
			return;
		}

		selector.MyInventory = inventory;
		selector.UpdateInventoryItem(newItems);
	}
	
	private void ClearGrid()
	{
		m_selectors.Clear();
		
		// The list is cleared first, so no entry is reached through m_selectors after its object
		// is destroyed at the end of the frame.
		for (int i = 0; i < ChooseItemGrid.transform.childCount; ++i)
		{
			Transform itemSelector = ChooseItemGrid.transform.GetChild(i);
			Destroy(itemSelector.gameObject);
		}
	}
	
	private IEnumerator FinishInitialiseUI()
	{
		// Waits 0.1 s so the entries destroyed by ClearGrid are gone before the grid repositions.
		yield return new WaitForSeconds(0.1f);
		
		ChooseItemGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	#endregion UI & GRID
	
	public void UpdateItemSelectorTextures()
	{
	}
	
	private List<GameObject> m_selectors;
	
	
	public void OnEndDragItem()
	{
		// Returns at the first entry that has no CustomDraggableItem, so entries after it are not
		// flagged for refresh.
		foreach(GameObject selector in m_selectors)
		{
			CustomDraggableItem drag = selector.GetComponentInChildren<CustomDraggableItem>();
			
			if (drag == null)
			{		
				return;
			}
			
			drag.Refresh = true;
		}
	}
	
	public void OnShowFrontMenu()
	{
		m_codeUpdater.OnShowFrontMenu();
	}
	
	public void OnHideFrontMenu()	
	{
		// While a revenge lock is active, hide requests are ignored and the front menu stays as it
		// is.
		if (ButtonRevenge.LockRevengeStarted)
		{
			return;
		}
		m_codeUpdater.OnHideFrontMenu();
	}
}
