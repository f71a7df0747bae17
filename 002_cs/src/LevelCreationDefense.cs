/*
 * Drives the defense-layout editing mode of a level editor and keeps its inventory counts in step
 * with the menu. On startup it waits for the shared level data, then builds an inventory, reads
 * the map cost limit and pushes counts to the menu; a "MSG_DEFENCE_NEW" message repeats this and
 * also reloads area tiles and costs. Each frame it lets a long single-finger press pick up the
 * item on the tile under the finger, and EndDragging releases it. A separate path chooses a random
 * unit, area and free tile within the area's cost limit through the shared fields unitDefense,
 * areaData and TempDefenseLayout, then sends that layout to the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cs;
using Network;

public class LevelCreationDefense : MonoBehaviour
{
    /// <summary>
    /// Receives each entry of DataCenter's defense data in Awake.
    /// </summary>
    List<PlayerUnit> ForwardListUnit = new List<PlayerUnit>();
    /// <summary>
    /// Pool of candidate units that RandSetDefenseUnit draws from; units that fit no area are
    /// removed from it for good.
    /// </summary>
    List<PlayerUnit> NewListUnit = new List<PlayerUnit>();
    /// <summary>
    /// Scratch list of the chosen area's free points (UnitId 0), rebuilt by each RandTileIndex
    /// call.
    /// </summary>
    List<DefensePoint> TempLevelDefenseLayout = new List<DefensePoint>();
    /// <summary>
    /// Layout of the area last matched by RandTileIndex; SetDefenceNet sends this same object as
    /// the request body and edits it in place.
    /// </summary>
    LevelDefenseLayout TempDefenseLayout = new LevelDefenseLayout();

    public static LevelCreationDefense Instance;
    public GameObject MacroDropableCurrent;
    public GameObject TileCurrent;
    GameObject m_currentItem = null;
    public GameObject CurrentItem { get { return m_currentItem; } }
    [HideInInspector]
    public int CostMax = 0;
    [HideInInspector]
    public Inventory Inventory;
    public string SelectionItemData = "{\"id0\":{\"count\":\"8\"}, \"id6\":{\"count\":\"5\"}}";

    /// <summary>
    /// Item counts gathered while this object is inactive, summed per item by UpdateInventoryCount.
    /// </summary>
    public Dictionary<ItemInfos, int> m_WaitingInventoryItems;

    /// <summary>
    /// Working copy of the territory manager's area list; AnalysisAreaData removes areas from it as
    /// they are ruled out.
    /// </summary>
    List<TerritoryArea> curAreaList;
    /// <summary>
    /// Unit chosen by RandSetDefenseUnit, or null when none fits; its Type becomes the UnitId of
    /// the point that SetDefenceNet sends.
    /// </summary>
    PlayerUnit unitDefense;
    /// <summary>
    /// Area chosen by AnalysisAreaData, or null when every area failed the cost check.
    /// </summary>
    TerritoryArea areaData;

    void Awake()
    {
        Instance = this;
        ForwardListUnit.Clear();
        // The PlayerUnit built in each pass is not what gets stored; the list receives the
        // DataCenter entry itself.
        for (int i = 0; i < DataCenter.Instance.DefenseData.Count; i++)
        {
            PlayerUnit playerUnit = new PlayerUnit();
            playerUnit.Type = DataCenter.Instance.DefenseData[i].Type;
            playerUnit.Num = DataCenter.Instance.DefenseData[i].Num;
            ForwardListUnit.Add(DataCenter.Instance.DefenseData[i]);
        }
        AreaLevelDataLoad();
        // The explicit cast produces a Callback<List<PlayerUnit>> delegate, and OnDestroy repeats
        // the same cast so that RemoveListener is given a delegate equal to the one added here.
        Messenger.AddListener<List<PlayerUnit>>("MSG_DEFENCE_NEW", (Callback<List<PlayerUnit>>)AreaLevelDataLoad);
        Messenger.AddListener<int>("MSG_BATTLE_UNIT_UPGRADED", UpdateLv);
    }
    void OnDestroy()
    {
        Messenger.RemoveListener<List<PlayerUnit>>("MSG_DEFENCE_NEW", (Callback<List<PlayerUnit>>)AreaLevelDataLoad);
        Messenger.RemoveListener<int>("MSG_BATTLE_UNIT_UPGRADED", UpdateLv);
        Instance = null;
    }
    void UpdateLv(int id)
    {
        LevelCreation_Menu.Instance.UpdateInventoryCount(Inventory);
    }
	void Update()
	{
		if (LevelCreation.Instance.BlockMapModification == true)
			return;
		// New picking is skipped while an item is held, while the editor's stop timer is still
		// positive, or while a menu is open.
		if (CurrentItem == null && LevelCreation.Instance.m_stopUpdateTimer <= 0 && !MenusManager.Instance.IsUsed)
		{
            LevelCreation.Instance.m_camera.ManualUpdate();
			if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
			{
                // Counts as a long press only with exactly one finger down for over 0.15 s that
                // has moved less than 10 screen units from where it was pressed, so pans and
                // pinches do not pick items.
                if (InputsManager.Instance.InputScreen0.IsDown && !InputsManager.Instance.InputScreen1.IsDown && InputsManager.Instance.InputScreen0.PressedTimer > 0.15f && !MenusManager.Instance.IsUsed && Vector2.Distance(InputsManager.Instance.InputScreen0.Position, InputsManager.Instance.InputScreen0.PressedPosition) < 10.0f)
				{
					TileMacro tile = GetCurrentTile();
					if (tile != null)
					{
						if (LevelCreation.Instance.m_frontMenuVisible == false)
						{
							GameObject item = tile.GetTileItem();
							if (item != null)
							{
								m_currentItem = item;							
								// Once m_currentItem is set, the CurrentItem == null guard stops
								// Update from picking again until EndDragging clears it.
								CurrentItem.GetComponent<MacroDropableItem>().IsDragging = true;
							}
						}
					}
				}
			}
		}
	}
	TileMacro GetCurrentTile()
	{
		if (InputsManager.Instance.InputScreen0 == null || Camera.main == null)
			return null;
		// Casts a ray from the main camera through the first touch position and takes the nearest
		// collider.
		Ray ray = Camera.main.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			// As a side effect, moves this component's own object to the hit point, raised 0.1
			// units.
			transform.position = hit.point + 0.1f * Vector3.up;
			// Gives null when the hit object has no TileMacro, which Update treats as "no tile".
			return hit.collider.gameObject.GetComponent<TileMacro>();
		}
		return null;
	}

    public void AreaLevelDataLoad(List<PlayerUnit> CurrentListUnit = null)
    {
        // Null is the startup call from Awake, which waits for MacroLevelCommon; the message path
        // passes a list, but only its presence matters because the contents are never read.
        if (CurrentListUnit == null)
        {
            StartCoroutine(AreaLevelData());
        }
        else
        {
            InventoryReceived();
            SetCostMaxValue();

            StartFeedbacks();

            LevelCreation_Menu.Instance.UpdateInventoryCount(Inventory);
        }
    }
    IEnumerator GenerateDefenseData()
    {
        // Depends on RandSetDefenseUnit having set unitDefense and areaData first.
        if (unitDefense != null)
        {
            TerritoriesMgr territoriesMgr = MapController.Instance.GetManager<TerritoriesMgr>();
            string mainBattleLevel = territoriesMgr.GetAreaNameFormID(areaData.AreaId);
            GameObject PlayableLevel = GameObject.Find(mainBattleLevel);
            // Polls every 0.1 s until the scene object named after the area exists.
            while (PlayableLevel == null)
            {
                yield return new WaitForSeconds(0.1f);
                PlayableLevel = GameObject.Find(mainBattleLevel);
            }
            AreaBehavior areaBehavior = null;
            if (PlayableLevel != null)
            {
                areaBehavior = PlayableLevel.transform.Find("Points").GetComponent<AreaBehavior>();
            }
            List<TileMacro> tileMacro = areaBehavior.Tiles;
            // Keeps asking the area to build its tiles until it has at least one, so SetDefenceNet
            // always gets a non-empty list.
            while (areaBehavior.Tiles == null || areaBehavior.Tiles.Count == 0)
            {
                areaBehavior.AddTiles();
                tileMacro = areaBehavior.Tiles;
                yield return new WaitForSeconds(0.1f);
            }
            SetDefenceNet(new DefensePoint(), tileMacro);
        }
    }

    public void SetDefenceNet(DefensePoint defensePoint, List<TileMacro> tileMacro = null)
    {
        CSSetDefenceInfoReq csSetDefenceInfoReq = new CSSetDefenceInfoReq();
        // Assigns by reference, so the Clear and Add calls below rewrite TempDefenseLayout itself.
        csSetDefenceInfoReq.DefenceSet = TempDefenseLayout;
        if (tileMacro != null)
        {
            csSetDefenceInfoReq.DefenceSet.DefensePoint.Clear();
            // Picks one tile to hold the unit, and every other tile gets a point with no unit.
            // With 3 tiles and rand = 1, the list becomes tile 0 and tile 2 empty, then tile 1
            // carrying unitDefense.Type as the last entry.
            int rand = Random.Range(0, tileMacro.Count);
            TileMacro tile1 = tileMacro[rand];
            defensePoint.Point = tile1.Index;

            for (int i = 0; i < tileMacro.Count; i++)
            {
                DefensePoint defensePoint1 = new DefensePoint();
                defensePoint1.Point = tileMacro[i].Index;
                if (i != rand)
                {
                    csSetDefenceInfoReq.DefenceSet.DefensePoint.Add(defensePoint1);
                }
            }

            defensePoint.UnitId = unitDefense.Type;
            csSetDefenceInfoReq.DefenceSet.DefensePoint.Add(defensePoint);
        }
        else
        {
            // With no tiles given, the list is left as it is; the unit type is written onto the
            // passed point only when some layout point has the same Point value, which edits the
            // list when the passed point is one of its entries, as RandTileIndex returns.
            for (int i = 0; i < csSetDefenceInfoReq.DefenceSet.DefensePoint.Count; i++)
            {
                if (defensePoint.Point == csSetDefenceInfoReq.DefenceSet.DefensePoint[i].Point)
                {
                    defensePoint.UnitId = unitDefense.Type;
                }
            }
        }

        SetDefenceInfoReq(csSetDefenceInfoReq);        
    }

    public void SetDefenceInfoReq(CSSetDefenceInfoReq csSetDefenceInfoReq)
    {
        Framework.GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ, csSetDefenceInfoReq, OnCSSetDefenceInfoRes, "GetLegionInfo");
    }
    void OnCSSetDefenceInfoRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        // Only success releases the drag; any other status leaves the current item and the panels
        // untouched.
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            Instance.EndDragging();
        }
    }
    PlayerUnit RandSetDefenseUnit()
    {
        // Tries random units until one fits an area; each failure shrinks NewListUnit, so the loop
        // always ends and gives null once the pool is empty.
        while (NewListUnit.Count > 0)
        {
            int rand = Random.Range(0, NewListUnit.Count);
            unitDefense = NewListUnit[rand];

            if (AnalysisAreaData(unitDefense) == false)
            {
                NewListUnit.Remove(unitDefense);
            }
            else
            {
                return unitDefense;
            }
        }
        unitDefense = null;
        return unitDefense;
    }
    bool AnalysisAreaData(PlayerUnit unitDefense)
    {
        curAreaList = new List<TerritoryArea>();
        
        // Copies the list so that removing rejected areas does not change the territory manager's
        // own list.
        for (int i = 0; i < MapController.Instance.GetManager<TerritoriesMgr>().curAreaList.Count; i++)
        {
            curAreaList.Add(MapController.Instance.GetManager<TerritoriesMgr>().curAreaList[i]);
        }
        
        while (curAreaList.Count > 0)
        {
            if (curAreaList != null && curAreaList.Count != 0)
            {
                int rand = Random.Range(0, curAreaList.Count);
                areaData = curAreaList[rand];

                int curCost = TotalCapability(areaData.AreaId);
                int curMaxCost = Framework.GameKernel.Get<TerritoryUIRootMgr>().GetMapCostMax2(areaData.AreaId);
                int unitCost = CostCapability(unitDefense);
                // A cost of 0 means the unit type matches no item in the catalog, so the unit is
                // rejected without trying any area.
                if (unitCost == 0)
                {
                    Logger.LogError("UnitDefense is error id");
                    return false;
                }
                // Rejects only this area. With curCost 8, unitCost 3 and curMaxCost 10, 11 > 10
                // removes the area, and the loop tries another random one.
                if ((curCost + unitCost) > curMaxCost)
                {
                    curAreaList.Remove(curAreaList[rand]);
                }
                else
                {
                    // The first area within budget decides the result: the point found is not
                    // kept, only whether one exists, and a null result returns false without
                    // trying other areas.
                    var tileMacro = RandTileIndex();
                    if (tileMacro != null)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        areaData = null;
        return false;
    }

    DefensePoint RandTileIndex()
    {
        List<LevelDefenseLayout> curDefenceList = MapController.Instance.GetManager<TerritoriesMgr>().curDefenceList;

        if (areaData != null)
        {
            for (int i = 0; i < curDefenceList.Count;i++ )
            {
                // Cleared on every pass, so only the matching layout's free points remain when one
                // is found.
                TempLevelDefenseLayout.Clear();
                if (curDefenceList[i].TerritoryId == areaData.AreaId)
                {
                    // Recorded before the free-point check, so it is set even when this call
                    // returns null.
                    TempDefenseLayout = curDefenceList[i];
                    if (curDefenceList[i].DefensePoint != null && curDefenceList[i].DefensePoint.Count != 0)
                    {
                        for (int j = 0; j < curDefenceList[i].DefensePoint.Count; j++)
                        {
                            // A UnitId of 0 marks an unoccupied point.
                            if (curDefenceList[i].DefensePoint[j].UnitId == 0)
                            {
                                TempLevelDefenseLayout.Add(curDefenceList[i].DefensePoint[j]);
                            }
                        }
                        if (TempLevelDefenseLayout.Count != 0)
                        {
                            int rand = Random.Range(0, TempLevelDefenseLayout.Count);
                            DefensePoint point = TempLevelDefenseLayout[rand];
                            return point;
                        }
                        // The area has points, but all are taken.
                        return null;
                    }
                    else
                    {
                        DefensePoint point = new DefensePoint();
                        // A point with UnitId -1 is the sign that the area's layout has no points
                        // yet, which callers count as a success because it is non-null.
                        point.UnitId = -1;
                        return point;
                    }
                }
            }
        }
        return null;
    }
    
    int TotalCapability(int areaId)
    {
        List<LevelDefenseLayout> curDefenceList = MapController.Instance.GetManager<TerritoriesMgr>().curDefenceList;
        int totalCost = 0;

        for (int i = 0; i < curDefenceList.Count; i++)
        {
            // Reset on each pass but returned only for the matching territory, or 0 when no
            // territory matches.
            totalCost = 0;
            if (curDefenceList[i].TerritoryId == areaId)
            {
                if (curDefenceList[i].DefensePoint != null)
                {
                    for (int j = 0; j < curDefenceList[i].DefensePoint.Count; j++)
                    {
                        var itemdata = MacroLevelCommon.Instance.Items;
                        for (int k = 0; k < itemdata.Count; k++)
                        {
                            // Adds the cost of the first catalog item whose Index equals the unit
                            // on the point. Units 3, 3 and 5 costing 2, 2 and 4 give 8; empty
                            // points count only if some item has that Index.
                            if (curDefenceList[i].DefensePoint[j].UnitId == itemdata[k].Index)
                            {
                                totalCost += itemdata[k].Cost;
                                break;
                            }
                        }
                    }
                }
                return totalCost;
            }
        }
        return totalCost;
    }
    int CostCapability(PlayerUnit unitDefense)
    {
        var itemdata = MacroLevelCommon.Instance.Items;
        for (int i = 0; i < itemdata.Count; i++)
        {
            if (unitDefense.Type == itemdata[i].Index)
            {                
                return itemdata[i].Cost; 
            }
        }
        // Callers treat 0 as an unknown unit type.
        return 0;
    }

    IEnumerator AreaLevelData()
    {
        while (MacroLevelCommon.Instance == null)
        {
            yield return new WaitForSeconds(0.1f); //keep waiting for initialisation
        }
        InitialiseFromPlayer();
    }

    /// <summary>
    /// Generate the levels defense data 
    /// </summary>
    public void UpdateSelectionDefense()
    {
        // Unlike InitialiseFromPlayer, this builds the inventory with the int constructor and
        // argument 0.
        Inventory = new Inventory(0);
        SetCostMaxValue();

        StartCoroutine(LevelSelectData());
    }

    public void InitialiseFromPlayer()
    {
        InventoryReceived();
        SetCostMaxValue();

        StartCoroutine(LevelSelectData());
    }

    IEnumerator LevelSelectData()
    {
        while (LevelCreation_Menu.Instance == null)
        {
            yield return new WaitForSeconds(0.1f); //keep waiting for initialisation
        }

        // Waits for the menu first because the menu shows the counts and may not exist yet.
        LevelCreation_Menu.Instance.UpdateInventoryCount(Inventory);
    }

    void InventoryReceived()
    {
        Inventory = new Inventory();
    }

    void SetCostMaxValue()
    {
        CostMax = PlayerProgression.Instance.DefaultMapCost;
    }

    public void StartFeedbacks(List<LevelDefenseLayout> levelDefenseLayouts = null)
    {
        StartCoroutine(LevelReceived(levelDefenseLayouts));
    }

    /// <summary>
    /// StartCoroutine runs this body at once up to its first yield, so when the menu is already
    /// initialized all of it runs inside the StartFeedbacks call.
    /// </summary>
    IEnumerator LevelReceived(List<LevelDefenseLayout> levelDefenseLayouts = null)
    {
        for (int i = 0; i < MacroLevelCommon.Instance.Areas.Count; i++)
        {
            if (MacroLevelCommon.Instance.Areas[i] != null)
            {
                // Builds tiles for each area first, so the layouts added next have tiles to match.
                MacroLevelCommon.Instance.Areas[i].AddTiles();
            }
        }

        if (levelDefenseLayouts != null)
        {
            for (int i = 0; i < levelDefenseLayouts.Count; i++)
            {
                MacroLevelCommon.Instance.AddLevelDefenseData(levelDefenseLayouts[i]);
            }
        }

        Vector3 position = Vector3.zero;
        foreach (AreaBehavior area in MacroLevelCommon.Instance.Areas)
        {
            if (area != null)
            {
                position += area.transform.position;
            }
        }

        //waiting for the LevelCreation_Menu instance to be initialized
        while (LevelCreation_Menu.Instance.Initialized == false)
        {
            Logger.Log("TIME waiting for initialisation " + Time.realtimeSinceStartup, LogLevel.Normal, "Timer");
            yield return new WaitForSeconds(0.1f);
        }

        // Costs are refreshed before counts, and both happen only after the menu reports
        // Initialized.
        ForceUpdateCost();
        // An empty dictionary means "no newly gained items", which is different from null.
        UpdateInventoryCount(new Dictionary<ItemInfos, int>());
    }

    public void RefreshPanels()
    {
		{
			// Goes through both UI roots, found by name, and marks every panel's material as
			// changed so the panels are rebuilt.
			UIRoot root = GameObject.Find("Root_Gameplay").GetComponent<UIRoot>();
			UIPanel[] panels = root.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel p in panels)
				p.MarkMaterialAsChanged(null, false);
		}
	    {
			UIRoot root = GameObject.Find("Root_Front").GetComponent<UIRoot>();
			UIPanel[] panels = root.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel p in panels)
				p.MarkMaterialAsChanged(null, false);
		}
    }

    public void StartDragging(GameObject item)
    {
        // Counts are refreshed before the item is recorded as held.
        UpdateInventoryCount(null);
        m_currentItem = item;
    }

    public void EndDragging()
    {
        GameObject go = GameObject.Find("ItemPanel");
        // Turns scrolling of the item list back on once the drag is over.
        go.GetComponent<UIDraggablePanel>().enabled = true;

        Instance.ForceUpdateCost();
        Instance.UpdateInventoryCount(null);

        // Cleared last, after costs and counts are refreshed, which lets Update pick a new item.
        m_currentItem = null;
    }

    public void UpdateInventoryCount(Dictionary<ItemInfos, int> newItems = null)
    {
        if (Inventory == null)
        {
            Debug.Log("inventory error ?");
            return;
        }

        //store newItems to display for LevelCreationMenu.Start();
        if (!gameObject.activeInHierarchy)
        {
            //lazy: create new
            if (m_WaitingInventoryItems == null)
            {
                m_WaitingInventoryItems = new Dictionary<ItemInfos, int>();
            }

            if (newItems != null)
            {
                foreach (KeyValuePair<ItemInfos, int> pair in newItems)
                {
                    if (m_WaitingInventoryItems.ContainsKey(pair.Key))
                    {
                        m_WaitingInventoryItems[pair.Key] += pair.Value;
                    }
                    else
                    {
                        m_WaitingInventoryItems.Add(pair.Key, pair.Value);
                    }
                }
            }
            
            // A null newItems still creates the waiting dictionary but adds nothing to it.
            return;
        }

        foreach (ItemInfos item in MacroLevelCommon.Instance.Items)
        {
            // Copies each catalog item's current count into the inventory before the menu reads
            // it.
            Inventory.usedItem[item] = item.CurrentCount;
        }

        LevelCreation_Menu.Instance.UpdateInventoryCount(Inventory,newItems);
    }

    //force an update for the all area
    public void ForceUpdateCost()
    {
        // Unlike LevelReceived, this loop does not skip null area entries.
        foreach (AreaBehavior a in MacroLevelCommon.Instance.Areas)
        {
            a.UpdateCost();
        }
    }
}
