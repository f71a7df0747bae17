/*
 * A vertical recycling list built on NGUI: it fills a draggable panel with item objects only
 * around the visible area and binds each one to an entry of DatasList through a callback. Each
 * frame, Update marks items visible or not from their world y against borders computed once in
 * Start, then Validate adds an item past whichever edge item is visible and recycles an edge item
 * once it and its neighbour are both hidden. Recycled items go to a queue of up to three inactive
 * items, then to an inactive cache parent, and are reused before new ones are instantiated. An
 * optional custom scroll bar is sized from how many data entries fit on screen, and Validate2 lays
 * out items starting from the last data entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LoopScrollView : MonoBehaviour
{
    public enum ArrangeDirection
    {
		/// <summary>
		/// Up to down.
		/// </summary>
		Up_to_Down,
        Down_to_Up,
    }
	/// <summary>
	/// Called whenever an item is bound to a data entry; it receives the item and the data to fill
	/// it with.
	/// </summary>
	public delegate void DelegateHandler(LoopItemObject item,LoopItemData data);
	/// <summary>
	/// Builds an item under the given parent from the given prefab; when none is set, CreateItem
	/// uses NGUITools.AddChild.
	/// </summary>
	public delegate GameObject DelegateHandlerInstantiate(GameObject parent,GameObject prefab);

    public ArrangeDirection arrangeDirection;
    
    /// <summary>
    /// _item prefab
    /// </summary>
    public GameObject ItemPrefab;
    /// <summary>
    /// item list
    /// </summary> 
    public List<LoopItemObject> ItemsList;
    public List<LoopItemData> DatasList;
    /// <summary>
    /// scroll view
    /// </summary>
    public UIDraggablePanel ScrollView;

    /// <summary>
    /// _item parent
    /// </summary>
    public GameObject itemParent; 

    /// <summary>
    /// The items holding the lowest and highest DataIndex currently placed; Validate grows or
    /// shrinks the list only at these two ends.
    /// </summary>
    private LoopItemObject firstItem;
    private LoopItemObject lastItem;
    
    public DelegateHandler OnItemInit;
    public DelegateHandlerInstantiate OnItemInstantiate;
   
    /// <summary>
    /// Vertical space added between neighbouring items, on top of half of each item's scaled
    /// height.
    /// </summary>
    public float GapDis;
    
    /// <summary>
    /// Set the offset
    /// </summary>
    public float TopOffset = 80;
    /// <summary>
    /// Extra room beyond the clip area's top and bottom edges, so items just outside the clip still
    /// count as visible and are built ahead of scrolling.
    /// </summary>
    public float BottomOffset = 80;
    /// <summary>
    /// Item start position
    /// </summary>
    private Vector3 ItemStartPos = Vector3.zero;
    /// <summary>
    /// Visible Scroll _item object area boundaries y up, down
    /// </summary>
    private float YTopBorder;
    private float YBottomBorder;

    /// <summary>
    /// World-space y of the two visibility borders, converted from the local YTopBorder and
    /// YBottomBorder in ChangeCoordinate.
    /// </summary>
    private float ClippingYTopBorder;
    private float ClippingYBottomBorder;
    /// <summary>
    /// cacheobject
    /// </summary>
    private GameObject CacheParentOj;
    /// <summary>
    /// How many items are parked under CacheParentOj; GetItemFromLoop only uses the cache while
    /// this is above zero.
    /// </summary>
    private int CacheNum;

    /// <summary>
    /// Inactive items ready for reuse, with DataIndex set to -1; PutItemToLoop keeps at most three
    /// here unless VariableLengthItem is set.
    /// </summary>
    private Queue<LoopItemObject> itemLoop = new Queue<LoopItemObject>();

	public bool InitFlag = false; 

	public UISprite ScrollBarBg;
	public UISprite ScrollBarFw;
	//Variable item size length can not be circular capacity!!!
	public bool VariableLengthItem;
	/// <summary>
	/// Number of data entries shown at once; it sets the scroll bar's foreground height and is
	/// frozen once InitScrollBarFlag is set.
	/// </summary>
	public int ScrollBarSizeNum = 0;
	bool InitScrollBarFlag = false;

    /// <summary>
    /// itemParent's target y, lowered by UnitItemY in OnClickAutoSet each time an item is appended
    /// in Down_to_Up order.
    /// </summary>
    private float GridSaveY;
	private float UnitItemY;
    public Vector3 StartPos;
    public Vector4 ClipRange;
    public Vector3 itemParentlocalPosition;

    Vector3 panelLocalPosition = new Vector3();
    Vector4 panelLocalXYZW = new Vector4();

    float ScrollBarBgSize;
    float ScrollBarFwSize;
	float UnitSize;

	/// <summary>
	/// min and AgePosition keep the scroll bar foreground's first y; AfterPosition is the y it
	/// tweens to.
	/// </summary>
	float min;
	float AgePosition;
	float AfterPosition;

	//SpringPanel运动开关
	public bool SpringPanelBool = false;
	public bool switchAutoSetFunction = false;

	/// <summary>
	/// Saves the panel position, clip range and item parent position before any scrolling, so
	/// DestroyChildrenItem can restore the item parent.
	/// </summary>
	void Awake()
	{	
		if(ScrollBarBg != null && ScrollBarFw != null)
		{
			SetInitCustomerScrollBar();
		}

		StartPos					= ScrollView.gameObject.transform.localPosition;
		ClipRange					= ScrollView.gameObject.transform.GetComponent<UIPanel>().clipRange;
		itemParentlocalPosition		= itemParent.transform.localPosition;
	}

    /// <summary>
    /// Saves the panel's position and clip range, which InitOnClick and DestroyChildrenItem
    /// restore.
    /// </summary>
    private void SetPanel()
    {
        panelLocalPosition = ScrollView.transform.localPosition;
        panelLocalXYZW = ScrollView.GetComponent<UIPanel>().clipRange;
    }
	/// <summary>
	/// 新滚动条初始化
	/// </summary>
	void SetInitCustomerScrollBar()
	{
		// Only the second pivot assignment of each pair is left in effect: Center for the
		// background, Top for the foreground.
		ScrollBarBg.pivot = UIWidget.Pivot.Top;
		ScrollBarBg.pivot = UIWidget.Pivot.Center;

		ScrollBarFw.pivot = UIWidget.Pivot.Center;
		ScrollBarFw.pivot = UIWidget.Pivot.Top;
	}
	/// <summary>
	/// 设置滚动条(VariableLengthItem not use!!)
	/// </summary>
	void SetCustomerScrollBar()
	{
        if(ScrollBarBg != null && ScrollBarFw != null && ScrollBarSizeNum != 0)
        {
            // When every data entry fits on screen, the foreground is hidden because there is
            // nothing to scroll.
            if(ScrollBarSizeNum == DatasList.Count)
            {
                ScrollBarFw.alpha = 0;
            }
            else if(DatasList.Count == 0)
            {
                ScrollBarFw.transform.localPosition = new Vector3 (0, 0, 0);
                ScrollBarFw.alpha = 0;
            }
            else
            {
                ScrollBarFw.alpha = 1;
                // The first pass fixes the sizes; later passes only move the foreground.
                if(!InitScrollBarFlag)
                {
                    ScrollBarBgSize = ScrollBarBg.height * ScrollBarBg.transform.localScale.y;
                    // Example: a background 300 high at scale 1 with 10 entries gives UnitSize 30;
                    // with 4 entries on screen the foreground is 120 high.
                    UnitSize = ScrollBarBgSize / DatasList.Count;
                    ScrollBarFwSize = ScrollBarSizeNum * UnitSize;
                    ScrollBarFw.height = Mathf.RoundToInt (ScrollBarFwSize);

                    if(lastItem != null)
                    {
                        // Continuing the example, a last item with DataIndex 5 gives y = (5 + 1 -
                        // 4) * 30 * 1 * -1 = -60.
                        ScrollBarFw.transform.localPosition = 
                            new Vector3 (0, (lastItem.DataIndex  + 1 - ScrollBarSizeNum) * UnitSize * ScrollBarBg.transform.localScale.y * -1, 0);
                    }
                    else{ScrollBarFw.transform.localPosition = new Vector3 (0, 0, 0);}

                    min = AgePosition = AfterPosition = ScrollBarFw.transform.localPosition.y;
                }
                else
                {
                    // Mathf.Min keeps the target at or below the y stored in min on the first
                    // pass, and the tween moves there over 0.1 seconds.
                    AfterPosition = Mathf.Min ( 
                        min,
                        (lastItem.DataIndex  + 1 - ScrollBarSizeNum) * UnitSize * ScrollBarBg.transform.localScale.y * -1
                    );

                    TweenPosition.Begin(ScrollBarFw.gameObject, 0.1f, new Vector3(
                                                                      ScrollBarFw.transform.localPosition.x,
                                                                      AfterPosition,
                                                                      ScrollBarFw.transform.localPosition.z));
                }
            }
        }
        else if(ScrollBarBg != null && ScrollBarFw != null)
        {
            // With no known on-screen count the foreground stays hidden.
            if(ScrollBarSizeNum == 0)
            {
                ScrollBarFw.alpha = 0;
            }
        }
	}
    void Start()
    {
        // Must run before the first Update, because ComtrollerIsVisible compares against the
        // borders that ChangeCoordinate sets.
        SetPanel();
        ChangeCoordinate();
        GridSaveY = itemParent.transform.localPosition.y;
    }
    private void ChangeCoordinate()
    {
        Vector3 PanelViewWidgetPosition = ScrollView.transform.localPosition;
        Vector4 ClipRange = ScrollView.GetComponent<UIPanel>().clipRange;
        // Example: panel y 0, clip centre y 0, clip height 400 and TopOffset 80 give YTopBorder 0
        // + 200 + 80 = 280; with BottomOffset 80, YBottomBorder is -280.
        YTopBorder = PanelViewWidgetPosition.y + ClipRange.y;
        YTopBorder += ClipRange.w / 2;
        YTopBorder += TopOffset;
        YBottomBorder = PanelViewWidgetPosition.y + ClipRange.y;
        YBottomBorder -= ClipRange.w / 2;
        YBottomBorder -= BottomOffset;
        // A temporary object under the panel's parent turns each local border into a world y
        // through its transform, then is destroyed.
        GameObject coordinate = new GameObject("Coordinate");
        coordinate.transform.parent = ScrollView.transform.parent;
        //Coordinate reduction to (0,0,0)
        coordinate.transform.localPosition = Vector3.zero;
        coordinate.transform.localPosition = new Vector3(0, YTopBorder, 0);
        ClippingYTopBorder = coordinate.transform.position.y;

        coordinate.transform.localPosition = Vector3.zero;
        coordinate.transform.localPosition = new Vector3(0, YBottomBorder, 0);
        ClippingYBottomBorder = coordinate.transform.position.y;

        Destroy(coordinate);
    }
    void Update()
    {
        if (itemParent.activeSelf)
        {
            // Visibility flags are refreshed first because Validate decides what to add or recycle
            // from them.
            ComtrollerIsVisible();
            Validate();
			SetCustomerScrollBar();
        }
    }
	/// <summary>
	/// Down_to_Up设置是否回弹
	/// </summary>
	void SetSpringPanelBool()
	{
		if(arrangeDirection == ArrangeDirection.Down_to_Up)
		{
			// True only when the item showing the last data entry has been placed.
			if(lastItem.DataIndex == DatasList.Count -1)
			{
				SpringPanelBool = true;
			}
			else 
			{
				SpringPanelBool = false;
			}
		}
	}
    private void ComtrollerIsVisible()
    {
	    for (int i = 0; i < itemParent.transform.childCount; i++)
	    {
			LoopItemObject go = itemParent.transform.GetChild(i).GetComponent<LoopItemObject>();
				
				if(go != null)
				{
					Vector3 VectorTmp =  go.transform.position;
						
						// An item is visible only when its world y lies strictly between the
						// bottom and top borders.
						if(VectorTmp.y < ClippingYTopBorder )
						{
							if( go.transform.position.y > ClippingYBottomBorder ) 
								go.isVisible = true;
							else
								go.isVisible = false;
						}else{
							go.isVisible = false;
						}
				}
	    }
    }
	/// <summary>
	/// reset
	/// </summary>
	public void InitOnClick()
	{
        // Puts the panel back where Start saved it and clears the item and pool lists, so the next
        // Validate starts again with one item at DataIndex 0; the scroll bar is also allowed to
        // size itself again.
        ScrollView.transform.localPosition                  = panelLocalPosition;
        ScrollView.GetComponent<UIPanel>().clipRange        = panelLocalXYZW;
		ItemsList.Clear();
		itemLoop.Clear();
        InitScrollBarFlag                                   = false;
		ScrollView.ResetPosition();
	}
	/// <summary>
	/// If there is no ItemsList, one by one created
	/// </summary>
	public void Validate()
    {
        // With no data nothing is built or recycled.
        if (DatasList == null || DatasList.Count == 0)
        {
            return;
        }
        
        // An empty item list means a fresh start: one item is bound to entry 0 at ItemStartPos and
        // is both first and last.
        if (ItemsList == null || ItemsList.Count == 0)
        {
            ItemsList = new List<LoopItemObject>();
            LoopItemObject item = GetItemFromLoop();
            InitItem(item, 0, DatasList[0]);
            firstItem = lastItem = item;
            ItemsList.Add(item);
			if(switchAutoSetFunction)
			UnitItemY = ItemPrefab.GetComponent<UISprite>().height * ItemPrefab.transform.localScale.y + GapDis;
        }

        // The flag ends true only when no item is visible; the method then stops so it does not
        // grow or recycle against a list that is off screen.
        bool haveVisibleItems = true;
        foreach (LoopItemObject item in ItemsList)
        {
            if (item.isVisible)
            {
                haveVisibleItems = false;
            }
        } 
        if (haveVisibleItems)
        {
            return;
        }
        
        // A visible first item means space is showing above it, so the previous data entry is
        // added in front, one per frame.
        if (firstItem.isVisible)
        {
            if (firstItem.DataIndex > 0)
            { 
                LoopItemObject newItem = GetItemFromLoop();
                int dataIndex = firstItem.DataIndex - 1;
                AddToFront(firstItem, newItem, dataIndex, DatasList[dataIndex]);
                firstItem = newItem;		
				ItemsList.Insert(0,newItem);
            } 
        }
        else if (ItemsList.Count >= 2 && !ItemsList[0].isVisible && !ItemsList[1].isVisible)
        {
			ItemsList.Remove(firstItem);
            PutItemToLoop(firstItem);
			firstItem = ItemsList[0];
        }
        
        // Same rule at the back: a visible last item pulls in the next data entry, two hidden last
        // items release one.
        if (lastItem.isVisible)
        {
			if(lastItem.DataIndex <  DatasList.Count - 1)
			{
	            LoopItemObject newItem = GetItemFromLoop();
	            int dataIndex = lastItem.DataIndex + 1;

	            AddToBack(lastItem, newItem, dataIndex, DatasList[dataIndex]);
	            lastItem = newItem;
				ItemsList.Add(newItem);
				if(arrangeDirection == ArrangeDirection.Down_to_Up)
				OnClickAutoSet();
			}
			if(!InitScrollBarFlag)
			ScrollBarSizeNum = lastItem.DataIndex - firstItem.DataIndex + 1;
        }else {
            if ( ItemsList.Count >= 2 &&
                !ItemsList[ItemsList.Count - 1].isVisible &&
                !ItemsList[ItemsList.Count - 2].isVisible)
            {
                ItemsList.Remove(lastItem);
                PutItemToLoop(lastItem);

                lastItem = ItemsList[ItemsList.Count - 1];
            }

			// Once the last item is off screen the span covers the viewport, so the count is
			// frozen and the scroll bar is sized once.
			if(!InitScrollBarFlag)
			{
				ScrollBarSizeNum = lastItem.DataIndex - firstItem.DataIndex + 1;
				SetCustomerScrollBar();
				InitScrollBarFlag = true;
			}
        }

		SetSpringPanelBool();
    }

	/// <summary>
	/// Sorts items by descending DataIndex: the higher index comes first.
	/// </summary>
	private int CompareDinosByLength(LoopItemObject a, LoopItemObject b)
	{
		if (a.DataIndex < b.DataIndex)
			return 1;
		return -1;
	}

	public void DestroyChildrenItem()
	{
		int childCount = itemParent.transform.childCount;
		
		List<GameObject> ItemChild = new List<GameObject> ();
		
		// Children are collected before destroying because DestroyImmediate removes each one from
		// the hierarchy at once, which would shift the GetChild indices.
		for(int i = 0; i < childCount;i++)
		{
			ItemChild.Add(itemParent.transform.GetChild(i).gameObject);
		}
		
		for(int i = 0;i < ItemChild.Count;i++)
		{
			DestroyImmediate(ItemChild[i]);
		}

        ScrollView.transform.localPosition							= panelLocalPosition;
        ScrollView.GetComponent<UIPanel>().clipRange				= panelLocalXYZW;

		// Restores the item parent to the position saved in Awake and restarts GridSaveY and
		// UnitItemY from there.
		itemParent.transform.localPosition = itemParentlocalPosition;

		UnitItemY 			= 0;
		GridSaveY 			= itemParent.transform.localPosition.y;
	}

	/// <summary>
	/// 不需要轮循！如果需要照此修改1
	/// Only when the index occurred Castup
	/// 数据索引列
	/// </summary>
	public void Validate2()
	{
		// Rebuilds the list from the last data entry backwards, for lists that start at the end;
		// pools are cleared and the auto shift is turned off.
		ItemsList.Clear();
		itemLoop.Clear();

		switchAutoSetFunction = false;

		int childCount = itemParent.transform.childCount;

		List<LoopItemObject> ActivityObj = new List<LoopItemObject>();

		for(int i = 0;i < childCount;i++)
		{
			LoopItemObject TmpObj = itemParent.transform.GetChild(i).GetComponent<LoopItemObject>();

			if(TmpObj.gameObject.activeSelf)
			{
				ActivityObj.Add(TmpObj);
			}
		}

		// Active children are reused highest DataIndex first, so the first of them takes the last
		// data entry.
		ActivityObj.Sort(CompareDinosByLength);

		if(childCount == 0)
		{
			// With no children, the loop index only bounds how many steps run; each step adds the
			// previous entry in front while the first item is visible.
			for(int i = (DatasList.Count -1);i > 0;i--)
			{
				ComtrollerIsVisible();
				
				if (ItemsList == null || ItemsList.Count == 0)
				{
					LoopItemObject item = GetItemFromLoop();
					InitItem(item, i , DatasList[i]);
					firstItem = lastItem = item;
					ItemsList.Add(item);
				}
				
				bool haveVisibleItems = true;
				foreach (LoopItemObject item in ItemsList)
				{
					if (item.isVisible)
					{
						haveVisibleItems = false;
					}
				} 
				if (haveVisibleItems)
				{
					return;
				}
				
				if (firstItem.isVisible)
				{
					if (firstItem.DataIndex > 0)
					{ 
						LoopItemObject newItem = GetItemFromLoop();
						int dataIndex = firstItem.DataIndex - 1;
						AddToFront(firstItem, newItem, dataIndex, DatasList[dataIndex]);
						firstItem = newItem;		
						ItemsList.Insert(0,newItem);
					} 
				}else{
					return;
				}
			}

		}else{
			// When more items are active than there are entries, all children are destroyed
			// instead of being rebound.
			if(ActivityObj.Count > DatasList.Count)
			{
				for(int i = 0;i < childCount;i++)
				{
					LoopItemObject TmpObj = itemParent.transform.GetChild(i).GetComponent<LoopItemObject>();

					Destroy(TmpObj.gameObject);
				}
			}else{
				int initCount = ActivityObj.Count;

				for(int i = 0;i < ActivityObj.Count;i++)
				{
					ComtrollerIsVisible();

						if(ActivityObj[i])
						{
							if(i == 0)
							{
								// InitItem2 rebinds data without moving the item, so existing
								// children keep their positions.
								InitItem2(ActivityObj[i] , DatasList.Count -1, DatasList[DatasList.Count -1]);
	            				firstItem = lastItem = ActivityObj[i];
								ItemsList.Add(ActivityObj[i]);
							}else{
								InitItem2(ActivityObj[i] , DatasList.Count -1 - i, DatasList[DatasList.Count -1 - i]);
								firstItem = ActivityObj[i];
								ItemsList.Insert(0 , firstItem);
							}
						}
						
						// Rebinding stops at the first item that falls outside the borders;
						// initCount then holds how many were used.
						if (!firstItem.isVisible)
						{
							initCount = i;
							break;
						}
				}

				// Keeps prepending earlier entries while the first item is visible, stopping as
				// soon as it is hidden.
				for(int i = DatasList.Count - initCount;i > 0;i--)
				{
					ComtrollerIsVisible();

				    if (firstItem.isVisible)
					{
						if (firstItem.DataIndex > 0)
						{ 
							int dataIndex = firstItem.DataIndex - 1;

							if(dataIndex > 0)
							{
								LoopItemObject newItem = GetItemFromLoop();
								AddToFront(firstItem, newItem, dataIndex, DatasList[dataIndex]);
								firstItem = newItem;		
								ItemsList.Insert(0,newItem);
							}
						} 
					}
					
					if (!firstItem.isVisible)
					{
						break;
					}
				}
			}
		}

		ScrollView.ResetPosition();
	}
	/// <summary>
	/// 初始化数据
	/// </summary>
	/// <param name="datas">new datalist</param>
	public void InitData(List<LoopItemData> datas)
	{
		// Replaces the data only; the callbacks and flags are left as they are.
		DatasList = datas;
	}
    //数据  单条对象初始化回调  滚动对象创建回调
    public void Init(List<LoopItemData> datas, DelegateHandler OnItemInitCallback, DelegateHandlerInstantiate OnItemInstantiateCallback = null)
    {
        DatasList = datas;
		InitFlag = true;
        OnItemInit = OnItemInitCallback;
        OnItemInstantiate = OnItemInstantiateCallback;
    }

    public void InitVariableLength(List<LoopItemData> datas ,DelegateHandler OnItemInitCallback,bool variableLengthItem = false)
    {
        DatasList = datas;
        InitFlag = true;
        VariableLengthItem = variableLengthItem;
        OnItemInit = OnItemInitCallback;
        // Turns on the automatic shift of itemParent and UnitItemY tracking used for Down_to_Up
        // lists.
        switchAutoSetFunction = true;
    }
	/// <summary>
	/// 思念第一行数据位置不计算UI数据
	/// </summary>
	public void OnClickAutoSet()
	{
        if(switchAutoSetFunction)
        {
		// Each call lowers the parent by one item step, e.g. GridSaveY 0 and UnitItemY 110 give
		// -110, then -220.
		GridSaveY -= UnitItemY;
		itemParent.transform.localPosition = new Vector3 (itemParent.transform.localPosition.x, GridSaveY, itemParent.transform.localPosition.z);
        }
    }
    //更新item数据
    private void InitItem(LoopItemObject item, int dataIndex, LoopItemData data)
    {
        // Position is set after the callback, so anything the callback does to the position is
        // overwritten by ItemStartPos.
        item.DataIndex = dataIndex;
        if (OnItemInit != null)
        {
            OnItemInit(item, data);
        }
        item.Widget.transform.localPosition = ItemStartPos;
    }

    /// <summary>
    /// Binds data like InitItem but leaves the item where it is.
    /// </summary>
    private void InitItem2(LoopItemObject item, int dataIndex, LoopItemData data)
    {
        item.DataIndex = dataIndex;
        if (OnItemInit != null)
        {
            OnItemInit(item, data);
        }
    }

    private LoopItemObject CreateItem()
    {
        GameObject itemObj;

        if ( OnItemInstantiate != null)
        {
            itemObj = OnItemInstantiate(itemParent, ItemPrefab);
        }
        else
        {
            itemObj = NGUITools.AddChild(itemParent, ItemPrefab);
        }

        UIWidget widget = itemObj.GetComponent<UIWidget>();
        // The UIWidget is stored on LoopItemObject because layout and pooling read heights and
        // activation through item.Widget.
        itemObj.GetComponent<LoopItemObject>().Widget = widget;
        
        itemObj.SetActive(true);
        return itemObj.GetComponent<LoopItemObject>();
    }
    
    private void AddToFront(LoopItemObject priorItem, LoopItemObject newItem, int newIndex, LoopItemData newData)
    {
        InitItem(newItem, newIndex, newData);
        // Centre-to-centre distance: example, two items 100 high at scale 1 with GapDis 10 give 50
        // + 10 + 50 = 110, placed above the prior item for Up_to_Down and below it for Down_to_Up.
        float dist_y = priorItem.Widget.height * priorItem.transform.localScale.y * 0.5f + GapDis + newItem.Widget.height * newItem.transform.localScale.y * 0.5f;
        if (arrangeDirection == ArrangeDirection.Down_to_Up)
        {
            dist_y = -dist_y;
        }
        newItem.Widget.transform.localPosition = priorItem.Widget.cachedTransform.localPosition + new Vector3(0, dist_y, 0);
    }

    private void AddToBack(LoopItemObject backItem, LoopItemObject newItem, int newIndex, LoopItemData newData)
    {
        InitItem(newItem, newIndex, newData);
        float dist_y = backItem.Widget.height * backItem.transform.localScale.y * 0.5f + GapDis + newItem.Widget.height * newItem.transform.localScale.y * 0.5f;
        if (arrangeDirection == ArrangeDirection.Down_to_Up)
        {
            dist_y = -dist_y;
        }
        // Back items go the opposite way from front items, so for Up_to_Down the next entry sits
        // 110 below.
        newItem.Widget.transform.localPosition = backItem.Widget.cachedTransform.localPosition - new Vector3(0, dist_y, 0);
        if(switchAutoSetFunction)
        UnitItemY = newItem.Widget.height * newItem.transform.localScale.y + GapDis;
    }

    private void dragFinished()
    {      
        if (ScrollView != null)
        {
			// Springs the panel back to where the drag began when it is not set to move vertically
			// and uses momentum with spring.
			if (!ScrollView.shouldMoveVertically)
			{
    			if( ScrollView.dragEffect == UIDraggablePanel.DragEffect.MomentumAndSpring )
                    SpringPanel.Begin(ScrollView.GetComponent<UIPanel>().gameObject, startPos, 13f).strength = 8f;
			}
        }
        else
        {
              Debug.Log("grid or scroll view is null FUNC:dragFinished POS:PackageTypeClick.cs");
        }	
    }

    Vector3 startPos = Vector3.zero; 

    private void dragStart()
    {
        // Saved as the target that dragFinished springs back to.
        startPos = ScrollView.gameObject.transform.localPosition;
    }

    #region 静态池

    /// <summary>
    /// Reuse order: the inactive queue first, then the cache parent, and a new instance only when
    /// both are empty.
    /// </summary>
    private LoopItemObject GetItemFromLoop()
    {
        LoopItemObject item;

        if (itemLoop.Count <= 0)
        {
            if (CacheNum <= 0)
            {
                item = CreateItem();
            }
            else
            {
                item = CacheOutItem();
            }
        }
        else
        {
            item = itemLoop.Dequeue();
        }

        if (item != null)
        {
            item.Widget.gameObject.SetActive(true);
        }
        return item;
    }

    private void PutItemToLoop(LoopItemObject item)
    {
        // Past three queued items, fixed-length items go to the cache parent instead.
        if ( itemLoop.Count >= 3 && !VariableLengthItem)
        {
            CacheParentObject(item);
            return;
        }

        // DataIndex -1 marks an item that shows no data.
        item.DataIndex = -1;
        item.Widget.gameObject.SetActive(false);
        itemLoop.Enqueue(item);
        return;
    }
    #endregion
    #region 缓冲池

    private void CacheParentObject(LoopItemObject item)
    {
        if (CacheParentOj == null)
        {
            CacheParentOj = new GameObject("CacheParentObject");
            // Created lazily under the panel and kept inactive, so parked items are hidden without
            // changing their own active state.
            CacheParentOj.transform.parent = ScrollView.transform;
            CacheParentOj.transform.localPosition = Vector3.zero;
        }

        // The parent is switched on only while reparenting and off again afterwards.
        CacheParentOj.SetActive(true);
        item.transform.parent = CacheParentOj.transform;
        CacheNum++;
        CacheParentOj.SetActive(false);
    }

    private LoopItemObject CacheOutItem()
    {
        CacheParentOj.SetActive(true);
        // Takes the first parked child; CacheNum above zero is what lets GetItemFromLoop call
        // this.
        LoopItemObject go = CacheParentOj.transform.GetChild(0).GetComponent<LoopItemObject>();
        Transform transformTmp = go.transform;
        transformTmp.parent = itemParent.transform;
        transformTmp.localPosition = Vector3.zero;
        transformTmp.localRotation = Quaternion.identity;
        // The item adopts itemParent's layer and a reset local transform before being bound and
        // placed again.
        go.gameObject.layer = itemParent.layer;

        UIWidget widget = go.Widget;
        go.GetComponent<LoopItemObject>().Widget = widget;
        
        go.gameObject.SetActive(true);
        CacheParentOj.SetActive(false);
        CacheNum--;

        return go;
    }
    #endregion
}
