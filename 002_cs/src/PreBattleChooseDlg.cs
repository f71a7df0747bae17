/*
 * Runs a timed pre-battle screen where the player fills a fixed number of soldier slots from a
 * scrollable list, then starts the battle. Initialize builds the list items and three lists of
 * SoldersInfo. selectedList holds one entry per slot, with 0 meaning empty. canChooseList and
 * oriChooseList run in parallel by index over the unlocked soldiers: canChooseList holds 0 while
 * that soldier sits in a slot, and oriChooseList keeps its id and level. The select, unselect and
 * swap methods change only these lists and then call the Refresh methods, which rebuild the list
 * highlights and slot objects from them. OverFunc fills any empty slots at random, hands the final
 * choice to SummonManager and PreviewBattleChoose, and loads the battle level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;
using cs;

public class PreBattleChooseDlg : MonoBehaviour {

    public GameObject itemPanel;
    public GameObject selectedPanel;

    public GameObject dragPanel;

    public TimeProgress m_timeProgress;
    public UILabel m_timeLabel;

    /// <summary>
    /// Callback from Initialize, invoked by OverFunc just before the battle scene is loaded.
    /// </summary>
    private System.Action m_landingFunc;

	private Camera m_cameraUI;

    /// <summary>
    /// One entry per slot, created in Initialize with SolderId 0; its index matches the child index
    /// of selectedPanel that shows it.
    /// </summary>
    List<SoldersInfo> selectedList = new List<SoldersInfo>();
    /// <summary>
    /// Parallel to oriChooseList by index: an entry's SolderId equals the original id while the
    /// soldier is available and is 0 while it occupies a slot.
    /// </summary>
    List<SoldersInfo> canChooseList = new List<SoldersInfo>();
    List<SoldersInfo> oriChooseList = new List<SoldersInfo>();

    /// <summary>
    /// Set through SetDropState; RefreshSelectedList reads it to call SetPosition on the newly
    /// placed slot object, then clears it.
    /// </summary>
    private bool drag = false;
    /// <summary>
    /// Slot that RefreshSelectedList should animate on its next run, or -1 for none; that method
    /// resets it after animating.
    /// </summary>
    private int currentIndex = -1;
    private int chooseNum = 0;

	/// <summary>
	/// Soldier with this id is hidden from the list and cannot be replaced once it is in a slot.
	/// </summary>
	private int defaultCopId = 712;
    /// <summary>
    /// Stays true only while Initialize replays earlier choices, so ShowBackAnimation plays no
    /// sound during setup.
    /// </summary>
    private bool isFirstSelectSoldier = true;

	void Start () {
		m_cameraUI = GameObject.Find("CameraUI").GetComponent<Camera>();
        // Starts a 180-second countdown with OverFunc as its callback; UpdateTimeText reads its
        // remaining seconds every frame.
        m_timeProgress = TimeProgress.Create(180, 180, OverFunc, false, true);
	}

    void Update()
    {
        UpdateTimeText();
    }

    private void UpdateTimeText()
    {
        // The label turns red once fewer than 10 seconds remain and is never set back, because the
        // dialog ends when the timer runs out.
        if (m_timeProgress.m_curSec < 10 && m_timeLabel.color != Color.red)
        {
            m_timeLabel.color = Color.red;
        }
        m_timeLabel.text = m_timeProgress.ToStringWithFormat1();
    }

    /// <summary>
    /// Must run once before any selection call, because it creates the slots and the parallel
    /// lists. allSolderList decides which items appear. solderList decides which of them are
    /// unlocked and supplies their levels. chooseNum sets the number of slots.
    /// </summary>
    public void Initialize(List<SoldersInfo> allSolderList, List<SoldersInfo> solderList, int chooseNum, System.Action overFunc)
    {
        this.chooseNum = chooseNum;
        m_landingFunc = overFunc;

        // Empty padding items come before and after the soldier items. They have no PreChooseItem,
        // so the GetComponentsInChildren calls below skip them.
        GameObject padding = Instantiate(Resources.Load("Prefab/PreviewBattleChoose/PreChooseItemEmpty")) as GameObject;
        padding.SetParentNGUI(itemPanel);
        for (int i = 0; i < allSolderList.Count; i++)
        {
            GameObject item = Instantiate(Resources.Load("Prefab/PreviewBattleChoose/PreChooseItem")) as GameObject;
            item.SetParentNGUI(itemPanel);
            for (int c = 0; c < solderList.Count; c++)
            {
                if (allSolderList[i].SolderId == solderList[c].SolderId)
                {
                    // Copies the owned level onto the shared allSolderList entry before the item
                    // receives it. If an id repeats in solderList, the last match wins.
                    allSolderList[i].SolderLevel = solderList[c].SolderLevel;
                }
            }
            item.name = "PreChooseItem_" + allSolderList[i].SolderId.ToString();
            if (GuideManage.Instance != null && allSolderList[i].SolderId == 713)
            {
                GuideManage.Instance.GuideFinderHelper.Buttons.Add(item);
            }
            item.GetComponent<PreChooseItem>().SetData(allSolderList[i], this);  
        } 

        GameObject padding1 = Instantiate(Resources.Load("Prefab/PreviewBattleChoose/PreChooseItemEmpty")) as GameObject;
        padding1.SetParentNGUI(itemPanel);

        // Entries are added to canChooseList and oriChooseList together, so the same index refers
        // to the same soldier in both lists. Every other method depends on this pairing.
        PreChooseItem[] items = itemPanel.GetComponentsInChildren<PreChooseItem>();
        for (int i = 0; i < items.Length; i++)
        {
            PreChooseItem item = items[i];
            for (int c = 0; c < solderList.Count; c++)
            {
                if (item.CopId == solderList[c].SolderId)
                {
                    item.SetLockState(false);
                
                    // The available copy stores only the id, because levels are looked up in
                    // oriChooseList whenever they are needed.
                    SoldersInfo copy = new SoldersInfo();
                    copy.SolderId = solderList[c].SolderId;
                    canChooseList.Add(copy);

                    SoldersInfo oriCopy = new SoldersInfo();
                    oriCopy.SolderId = solderList[c].SolderId;
                    oriCopy.SolderLevel = solderList[c].SolderLevel;
                    oriChooseList.Add(oriCopy);
                }
            }
        }

        for (int i = 0; i < chooseNum; i++ )
        {
            SoldersInfo selectedInfo = new SoldersInfo();
            selectedInfo.SolderId = 0;
            selectedList.Add(selectedInfo);
        }

        // Choices saved by the last OverFunc are replayed through each item's single-click handler
        // so the slots start out as they were left.
        List<SoldersInfo> preChooseList = Framework.GameKernel.Get<PreviewBattleChoose>().GetPreChooseSoilder();
        if (preChooseList != null && preChooseList.Count > 0)
        {
            for (int i = 0; i < preChooseList.Count; i++)
            {
                for (int c = 0; c < items.Length; c++)
                {
                    PreChooseItem item = items[c];
                    if (preChooseList[i].SolderId == item.CopId)
                    {
                        item.OnSingleClick();
                    }
                }
            }
        }
        else
        {
            // With nothing saved, every unlocked soldier is clicked in only when all of them fit
            // into the slots. Otherwise the slots start empty.
            if (solderList.Count <= chooseNum)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    PreChooseItem item = items[i];
                    for (int c = 0; c < solderList.Count; c++)
                    {
                        if (solderList[c].SolderId == item.CopId)
                        {
                            item.OnSingleClick();
                            break;
                        }
                    }
                }
            }
        }
		HideDefaultSoliderItem();
        RefreshUI();

        // Cleared only after the replayed clicks above, so later returns play their sound.
        isFirstSelectSoldier = false;
    }

    /// <summary>
    /// Plays a copy of a soldier's icon flying between a slot and the list. With formDrag it flies
    /// from the pointer back to the soldier's list item. Without it the icon leaves its slot toward
    /// the pointer, and the slot's own object is hidden.
    /// </summary>
    public void ShowBackAnimation(UISprite spName, int copId, bool formDrag = false)
    {
        if(!isFirstSelectSoldier)
        {
            AudioController.Play("pitchoff_pigments");
        }

        GameObject dropItem = Instantiate(Resources.Load("Prefab/PreviewBattleChoose/PreDropSelectedSoilder")) as GameObject;
        dropItem.name = "PreDropSelectedSoilder";
        UISprite sprite = dropItem.GetComponent<UISprite>();
        // Depth 1000 keeps the flying icon drawn above the list and slot widgets.
        sprite.depth = 1000;
        sprite.spriteName = spName.spriteName;
        if (formDrag)
        {
            GameObject parent = GameObject.Find("ItemPanel");
            foreach (PreChooseItem item in itemPanel.GetComponentsInChildren<PreChooseItem>())
            {
              
                if (item.CopId == copId)
                {
                    // A holder placed at the list item's world position lets the tween target
                    // local zero, which is the item itself. If several items match, the icon ends
                    // up under the last holder made.
                    GameObject holder = new GameObject();
                    holder.SetParentNGUI(parent);
                    holder.transform.position = item.transform.position;
                    dropItem.SetParentNGUI(holder);
                }
            }

			Ray cameraRay = m_cameraUI.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position);
        // The pointer ray meets the z = 0 plane to get a world point; the extra 0.1 up is added to
        // the hit point.
        UnityEngine.Plane mouseUI = new UnityEngine.Plane(new Vector3(0, 0, 1), 0.0f);
        float distance;
        if (mouseUI.Raycast(cameraRay, out distance))
        {
            dropItem.transform.position = cameraRay.origin + distance * cameraRay.direction + 0.1f * Vector3.up;
        }
    
        TweenPosition tweenPos = TweenPosition.Begin(dropItem, 0.3f, new Vector3(0, 0, 0));
        TweenScale tweenScale = TweenScale.Begin(dropItem, 0.3f, new Vector3(0.4f, 0.4f, 1)); 
        // Destroys the holder and the icon with it after 0.3 s, matching the tween length.
        StartCoroutine(DestoryAnimation(dropItem.transform.parent.gameObject));
      }
        else
        {
			dropItem.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            GameObject parent = GameObject.Find("SelectedSoilderPanel");
			// This branch casts the ray from Camera.main, while the branch above uses the UI
			// camera found in Start.
			Ray cameraRay = Camera.main.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position);
    				
    		UnityEngine.Plane mouseUI = new UnityEngine.Plane(new Vector3(0,0,1), 0.0f);
    		float distance;
    		Vector3 worldPos=new Vector3();
    		if( mouseUI.Raycast(cameraRay, out distance))
    		{
    			worldPos = cameraRay.origin + distance * cameraRay.direction + 0.1f * Vector3.up;
    		}
            // Searches only active slots that have children, for the PreSelectedSoilder showing
            // copId; the first match takes the icon.
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                if (parent.transform.GetChild(i).gameObject.activeInHierarchy && parent.transform.GetChild(i).childCount > 0)
                {
                    PreSelectedSoilder item = parent.transform.GetChild(i).GetComponentInChildren<PreSelectedSoilder>();
                    if (item != null && item.CopId == copId)
                    {
                        dropItem.SetParentNGUI(item.transform.parent.gameObject);
                        dropItem.transform.localPosition = new Vector3(0, 30, 0);
                        // A helper object under the slot turns the pointer's world position into
                        // slot-local coordinates for TweenPosition.
                        GameObject tempObj = new GameObject();
                        tempObj.SetParentNGUI(item.transform.parent.gameObject);
                        tempObj.transform.position = worldPos;
                        Vector3 targetLocalPos = tempObj.transform.localPosition;
                        TweenPosition tweenPos = TweenPosition.Begin(dropItem, 0.3f, targetLocalPos);
                        TweenScale tweenScale = TweenScale.Begin(dropItem, 0.3f, new Vector3(0.6f, 0.6f, 1));
                        // The real slot object is hidden so only the flying copy is visible; the
                        // next RefreshSelectedList destroys it.
                        item.gameObject.SetActive(false);
                        break;
                    }
                }
            }
            // Only the icon is destroyed here; its name "PreDropSelectedSoilder" keeps
            // RefreshSelectedList from removing it mid-flight.
            StartCoroutine(DestoryAnimation(dropItem));
        }
    }

    public void HideDefaultSoliderItem(){
		foreach(PreChooseItem item in itemPanel.GetComponentsInChildren<PreChooseItem>())
        {
            if (item.CopId == defaultCopId)
            {
                item.gameObject.SetActive(false);
            }
        }
	}

    /// <summary>
    /// Waits the same 0.3 s as the tweens started in ShowBackAnimation, then destroys the object
    /// passed in.
    /// </summary>
    IEnumerator DestoryAnimation(GameObject item)
    {
        yield return new WaitForSeconds(0.3f);
        Destroy(item);
       
    }

    /// <summary>
    /// Places a soldier from the list into the first empty slot. When every slot is full it
    /// replaces the last one. Example with three slots holding 5, 7 and 9: selecting 11 gives index
    /// 2, so 9 is made available again, the slot becomes 11, and 11's entry in canChooseList drops
    /// to 0.
    /// </summary>
    public void SelectSoilderInList(int copId)
    {
        AudioController.Play("pitchinto_pigments");

        int firstNullIndex = GetFirstNullIndex();
        currentIndex = firstNullIndex;
        // The restore loop also runs when the last slot is merely empty. It then searches for id
        // 0, which matches an oriChooseList entry only if one has id 0.
        if (firstNullIndex == selectedList.Count - 1)
        {
            int oriCopId = selectedList[firstNullIndex].SolderId;
            for (int i = 0; i < oriChooseList.Count; i++)
            {
                if (oriChooseList[i].SolderId == oriCopId)
                {
                    canChooseList[i].SolderId = oriCopId;
                }
            }
        }
        selectedList[firstNullIndex].SolderId = copId;

        foreach (SoldersInfo item in canChooseList)
        {
            if (item.SolderId == copId)
            {
                item.SolderId = 0;
            } 
        }

        RefreshUI();
    }

    /// <summary>
    /// Empties every slot holding copId and makes that soldier available again.
    /// </summary>
    public void UnSelectSoliderInList(int copId)
    {
        currentIndex = -1;
        drag = false;
        // time for playing animation
        for (int i = 0; i < selectedList.Count; i++)
        {
            if (selectedList[i].SolderId == copId)
            {
                selectedList[i].SolderId = 0;
            }
        }

        for (int i = 0; i < oriChooseList.Count; i++)
        {
            if (oriChooseList[i].SolderId == copId)
            {
                canChooseList[i].SolderId = copId;
            }
        }

        float time = 0.3f;
        // The slots redraw at once, but the list highlight waits 0.3 s so the return animation
        // lands first.
        StartCoroutine(DelayToShowAnim(time));
    }

    IEnumerator DelayToShowAnim(float time)
    {
        RefreshSelectedList();

        yield return new WaitForSeconds(time);

        RefreshCanChooseList();
    }

    /// <summary>
    /// Places copId into slot index, for a soldier dropped either from the list or from another
    /// slot. A negative index does nothing. An index past the last slot only refreshes the view.
    /// </summary>
    public void SelectSoliderByIndex(int copId, int index)
    { 
        if (index < 0)
        {
            return;
        }
        currentIndex = index;
        if (index < selectedList.Count)
        {
            // find solder id in canChooseList
            int searchOriSolderId = 0;
            // searchOriSolderId stays 0 when copId is not available, which means it currently sits
            // in another slot.
            for (int i = 0; i < canChooseList.Count; i++)
            {
                if (copId == canChooseList[i].SolderId)
                {
                    searchOriSolderId = canChooseList[i].SolderId;
                }
            }

            int oldSolderId = selectedList[index].SolderId;

			// A slot holding the default soldier is refused with a warning tip, and the refresh
			// puts any dragged object back in its place.
			if (oldSolderId == defaultCopId) 
			{
                RefreshUI();
				MessageTips.CreateWarningTips ("默认上阵士兵无法替换", null);  
                return;		
			}

            // Empty target: copId is removed from any other slot, so a slot-to-slot drag moves it.
            // Its entry in canChooseList is zeroed, which does nothing if it came from a slot.
            if (oldSolderId == 0)
            {
                AudioController.Play("pitchinto_pigments");
                for (int i = 0; i < selectedList.Count; i++)
                {
                    if (selectedList[i].SolderId == copId)
                    {
                        selectedList[i].SolderId = 0;
                    }
                }
                selectedList[index].SolderId = copId;
                for (int i = 0; i < canChooseList.Count; i++)
                {
                    if (copId == canChooseList[i].SolderId)
                    {
                        canChooseList[i].SolderId = 0;
                    }
                }
            }
            else if(oldSolderId != copId)
            {
             // Came from another slot, so the two slots swap. Example: slots [5, 7]; dropping 7
             // onto index 0 sets slot 1 to 5 and slot 0 to 7.
             if (searchOriSolderId == 0)
             {
                      for (int i = 0; i < selectedList.Count; i++)
                        {
                            if (selectedList[i].SolderId == copId)
                            {
                                selectedList[i].SolderId = oldSolderId;
                            }
                        }
                        
                        selectedList[index].SolderId = copId;
						AudioController.Play("switch_attack-unit");

                 } else 
                 {
                     // Came from the list, so it replaces the occupant. copId becomes unavailable
                     // and the old occupant, found through oriChooseList, becomes available again.
                     selectedList[index].SolderId = copId;
                     for (int i = 0; i < canChooseList.Count; i++)
                       {
                           if (copId == canChooseList[i].SolderId)
                           {
                               canChooseList[i].SolderId = 0;
                           }
                       }

                       for(int i = 0; i < oriChooseList.Count; i++)
                       {
                           if (oriChooseList[i].SolderId == oldSolderId)
                           {
                               canChooseList[i].SolderId = oldSolderId;
                           }
                       }
						AudioController.Play("switch_attack-unit");	

                 }
            }
            else
            {
                // Dropping a soldier on its own slot changes nothing, so the pending animation and
                // drag flags are cleared.
                currentIndex = -1;
                drag = false;
            }
        }

        RefreshUI();
    }

    public void RefreshUI()
    {
        RefreshCanChooseList();
        RefreshSelectedList();
    }

    public void RefreshCanChooseList()
    {
        // An item is shown as selected when its entry in canChooseList is 0, meaning it is in a
        // slot. Items whose ids are not in oriChooseList, the locked ones, keep their state.
        foreach (PreChooseItem item in itemPanel.GetComponentsInChildren<PreChooseItem>())
        {
            for (int i = 0; i < oriChooseList.Count; i++)
            {
                if (item.CopId == oriChooseList[i].SolderId)
                {
                    if (canChooseList[i].SolderId == 0)
                    {
                        item.SetSelectedState(true);
                    }
                    else
                    {
                        item.SetSelectedState(false);
                    }
                    break;
                }            
            }
        }
        HideDefaultSoliderItem();
    }

    /// <summary>
    /// Rebuilds every slot object from selectedList. Each slot i appears under child i of
    /// selectedPanel, so the panel needs at least as many children as there are slots.
    /// </summary>
    public void RefreshSelectedList()
    {
        if (selectedPanel == null)
        {
            selectedPanel = GameObject.Find("SelectedSoilderPanel");
        }
	
        for (int i = 0; i < selectedPanel.transform.childCount; i++)
        {
            if (selectedPanel.transform.GetChild(i).childCount > 0)
            {
                for (int j = 0; j < selectedPanel.transform.GetChild(i).childCount; j++)
                {
                    // Flying icons named "PreDropSelectedSoilder" are kept so their animation can
                    // finish. Destroy takes effect at the end of the frame, so the child counts
                    // stay stable during this loop.
                    if (selectedPanel.transform.GetChild(i).GetChild(j).name != "PreDropSelectedSoilder")
                    {
                        Destroy(selectedPanel.transform.GetChild(i).GetChild(j).gameObject);
                    }
                    
                }
            }
           
        }

        for (int i = 0; i < selectedList.Count; i++)
        {
            if (selectedList[i].SolderId != 0)
            {
                GameObject go = Instantiate(Resources.Load("Prefab/PreviewBattleChoose/PreSelectedSoilder")) as GameObject;
                go.SetParentNGUI(selectedPanel.transform.GetChild(i).gameObject);
                for (int c = 0;c < oriChooseList.Count;c++)
                {
                    if (selectedList[i].SolderId == oriChooseList[c].SolderId)
                    {
                        // Refreshes the slot entry's level from oriChooseList before the object
                        // receives the data.
                        selectedList[i].SolderLevel = oriChooseList[c].SolderLevel;
                    }
                }
                go.GetComponent<PreSelectedSoilder>().SetRoot(this);
                go.GetComponent<PreSelectedSoilder>().SetData(selectedList[i], this);
                go.transform.localPosition = new Vector3(0, 30, 0);
                // The newly placed slot drops from y 300 to 30 while shrinking from 1 to 0.4 over
                // 0.2 s. StartItemAnimation then sets scale 0.5 at 0.25 s. currentIndex is reset
                // so this plays only once per placement.
                if (i == currentIndex)
                {
                    go.transform.localPosition = new Vector3(0, 300, 0);
                    if (drag)
                    {
                        go.GetComponent<PreSelectedSoilder>().SetPosition();
                        drag = false;
                    }
                    TweenScale tweenScale = TweenScale.Begin(go, 0.2f, new Vector3(0.4f, 0.4f, 1));
                    tweenScale.from = new Vector3(1, 1, 1);
                    StartItemAnimation(go);
                    TweenPosition tweenPos = TweenPosition.Begin(go, 0.2f, new Vector3(0, 30, 0));
                    currentIndex = -1;
                }
            }
        }
    }

    public void StartItemAnimation(GameObject item)
    {
        StartCoroutine(StartItemAnimate(item));
    }

    IEnumerator StartItemAnimate(GameObject item)
    {
        yield return new WaitForSeconds(0.25f);

        // The object may already be destroyed by a later refresh, hence the null check.
        if (item != null)
        {
            item.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        }
    }

    public void SetDropState(bool drag)
    {
        this.drag = drag;
    }

    /// <summary>
    /// Returns the first slot whose id is 0. When every slot is full it returns the last index,
    /// which is -1 when there are no slots.
    /// </summary>
    private int GetFirstNullIndex()
    {
        for (int i = 0; i < selectedList.Count; i++)
        {
            if (selectedList[i].SolderId == 0)
            {
                return i;
            }
        }
        return selectedList.Count - 1;
    }

    public void SetDraggingEnable(bool canDrag)
    {
        dragPanel.GetComponent<UIDraggablePanel>().enabled = canDrag;
    }

    /// <summary>
    /// Serves as the timer callback. It fills empty slots with random available soldiers, with no
    /// repeats. If fewer are available than slots are empty, the rest stay empty.
    /// </summary>
    public void OverFunc()
    {
        int chooseCount = 0;
        for (int i = 0; i < selectedList.Count; i++)
        {
            if (selectedList[i].SolderId != 0)
            {
                chooseCount++;
            }
        }

        if (chooseCount < chooseNum)
        {
            List<SoldersInfo> canPreChooseList = new List<SoldersInfo>();
            for (int i = 0; i < canChooseList.Count; i++)
            {
                if (canChooseList[i].SolderId != 0)
                {
                    SoldersInfo canCopy = new SoldersInfo();
                    canCopy.SolderId = canChooseList[i].SolderId;
                    canPreChooseList.Add(canCopy);
                }
            }

            int offValue = chooseNum - chooseCount;
            for (int i = 0; i < offValue; i++)
            {
                if (canPreChooseList.Count > 0)
                {
                    // Range with int arguments excludes the upper bound, so randomValue is a valid
                    // index. The pick is removed afterward so it cannot be drawn twice.
                    int randomValue = UnityEngine.Random.Range(0, canPreChooseList.Count);
                    for (int j = 0; j < selectedList.Count; j++)
                    {
                        if (selectedList[j].SolderId == 0)
                        {
                            selectedList[j].SolderId = canPreChooseList[randomValue].SolderId;
                            break;
                        }
                    }

                    canPreChooseList.RemoveAt(randomValue);
                } 
            }
        }

        SummonManager.SelectedMercenaries = new List<SoldersInfo>();
        List<SoldersInfo> selectedPreviewList = new List<SoldersInfo>();
        for (int i = 0; i < selectedList.Count; i++)
        {
            if (selectedList[i].SolderId != 0)
            {
                SoldersInfo info = new SoldersInfo();
                info.SolderId = selectedList[i].SolderId;
                // Level defaults to 1 and is replaced by the level in oriChooseList when the id is
                // found there.
                info.SolderLevel = 1;

                for (int c = 0; c < oriChooseList.Count; c++)
                {
                    if (oriChooseList[c].SolderId == info.SolderId)
                    {
                        info.SolderLevel = oriChooseList[c].SolderLevel;
                    }
                }

                SummonManager.SelectedMercenaries.Add(info);
                selectedPreviewList.Add(info);
            }
        }

        // Saving the final choice here is what lets the next Initialize replay it.
        Framework.GameKernel.Get<PreviewBattleChoose>().SetPreChooseSoilder(selectedPreviewList);
       
        if (m_landingFunc != null)
        {
            m_landingFunc();
        }

        int m_curArea = MapController.Instance.curPreviewArea;
        int m_curDifficulty = MapController.Instance.curPreviweDifficulty;
        int m_curAI = MapController.Instance.curPreviewAI;
        int levelId = -1;
        // A nonzero guide robot mode selects a fixed level id for modes 1 to 4; any other nonzero
        // mode leaves levelId at -1. Mode 0 reads the level id from the area, difficulty and AI
        // configuration.
        if (MapController.Instance.m_guideRobotMode != 0)
        {
            switch (MapController.Instance.m_guideRobotMode)
            {
                case 1:
                    levelId = 100001;
                    break;
                case 2:
                    levelId = 100002;
                    break;
                case 3:
                    levelId = 100003;
                    break;
                case 4:
                    levelId = 100004;
                    break;
            }
        }
        else
        {
            levelId = ResBinData.Instance.GetAreaAIConfig(m_curArea, m_curDifficulty, m_curAI).levelId;
        }
        Messenger.Broadcast("MSG_PREVIEW_START_ATTACK");
        SceneSwitch.GotoBattle(levelId);
        // The dialog is only hidden here; OnDestroy releases the timer when the object is
        // destroyed.
        gameObject.SetActive(false);

    }

    void OnDestroy()
    {
        TimeProgress.Destroy(ref m_timeProgress);
    }
}
