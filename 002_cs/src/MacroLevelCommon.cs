/*
 * Keeps the catalog of defense items and the defense layout of each territory, and mirrors those
 * layouts onto the map's tile objects. Init fills Items from binary config and indexes the same
 * ItemInfos objects by item id in ItemsCollection. Their CurrentCount rises when an item is placed
 * on a tile and falls when one is removed, and is then copied back into Items by position. Layouts
 * come from LevelDefenses, or are new empty ones, and pass through CreateMainBattleTile into
 * AddItemToTile. SaveMainBattleLevel reads the tiles back into a layout and sends it, and only a
 * successful response stores that layout in LevelDefenses.
 */
using System.Collections.Generic;
using UnityEngine;
using dataconfig;
using Framework;
using Network;
using cs;

public class MacroLevelCommon : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy.
	/// </summary>
	public static MacroLevelCommon Instance;
	public List<ItemInfos> Items = null;
	/// <summary>
	/// Defense layouts keyed by TerritoryId, replaced whole on each insert.
	/// </summary>
	public Dictionary<int, LevelDefenseLayout> LevelDefenses = new Dictionary<int, LevelDefenseLayout> ();
	/// <summary>
	/// Keyed by ItemInfos.Index and holding the same instances as Items, so a count change made
	/// through either one shows in both.
	/// </summary>
	public Dictionary<int, ItemInfos> ItemsCollection = new Dictionary<int, ItemInfos> ();
	public bool CameraMoving;
	private List<AreaBehavior> m_areas = new List<AreaBehavior> ();
	private TerritoriesMgr territoriesMgr;

	/// <summary>
	/// Holds the layout last sent by SetDefenceInfoReq until its response arrives; a second send
	/// before the response overwrites it.
	/// </summary>
	private LevelDefenseLayout LevelDefenseLayoutTemp;

	//基础贴图
	public UIAtlas BaseAtlas;

	void Awake ()
	{
		Instance = this;

		// Init runs before the listeners are registered, so ItemsCollection is filled before any
		// event can arrive. A second Init call would fail, because Dictionary.Add throws on keys
		// that are already present.
		Init ();
		m_areas = new List<AreaBehavior> ();
		Messenger.AddListener<AreaStructData> ("MSG_DEFENCE_SET_VIEW", AddListenerLoadMainBattle);
		Messenger.AddListener<AreaBehavior> ("MSG_DEFENCE_DESTROY_VIEW", DestroyListenerLoadMainBattle);
	}

	void OnDestroy ()
	{
		Messenger.RemoveListener<AreaStructData> ("MSG_DEFENCE_SET_VIEW", AddListenerLoadMainBattle);
		Messenger.RemoveListener<AreaBehavior> ("MSG_DEFENCE_DESTROY_VIEW", DestroyListenerLoadMainBattle);

		BaseAtlas = null;
		Instance = null;
	}

	public void Init ()
	{
		dataconfig.DefenceItemsArray defenceItemsarray = ResBinData.Instance.GetDefenceItemsArray ();

		// Config entries map onto Items by position, so Items needs at least as many entries as
		// the config array.
		for (int index = 0; index < defenceItemsarray.items.Count; index++)
		{
			Items[index].Index = defenceItemsarray.items[index].itemTypeId;
			Items[index].Cost = defenceItemsarray.items[index].CapacityConsume;
			Items[index].TextureName = defenceItemsarray.items[index].TextureName;

			// A zero scale or an empty offset in config leaves the value already set on the
			// ItemInfos in place.
			if (defenceItemsarray.items[index].MapScale != 0)
				Items[index].OnMapScale = defenceItemsarray.items[index].MapScale;
			if (defenceItemsarray.items[index].SelectionScale != 0)
				Items[index].Scale = defenceItemsarray.items[index].SelectionScale;
			// A non-empty offset list is read as x, y, z, so it needs at least three values.
			if (defenceItemsarray.items[index].MapPositionOffset != null && defenceItemsarray.items[index].MapPositionOffset.Count != 0)
				Items[index].PositionOffset = new Vector3(defenceItemsarray.items[index].MapPositionOffset[0], defenceItemsarray.items[index].MapPositionOffset[1], defenceItemsarray.items[index].MapPositionOffset[2]);
			if (defenceItemsarray.items[index].ItemSelectonOffset != null && defenceItemsarray.items[index].ItemSelectonOffset.Count != 0)
				Items[index].ItemSelectionOffset = new Vector3(defenceItemsarray.items[index].ItemSelectonOffset[0], defenceItemsarray.items[index].ItemSelectonOffset[1], defenceItemsarray.items[index].ItemSelectonOffset[2]);
		}

		// Items beyond the config count get their list position as Index, zero cost and texture
		// "0". With 5 config entries and 7 Items, Items[5] and Items[6] get Index 5 and 6; the Add
		// below throws if such an index equals a config item id.
		if (Items.Count > defenceItemsarray.items.Count) {
			for (int index = defenceItemsarray.items.Count; index < Items.Count; index++) {
				Items[index].Index = index;
				Items[index].Cost = 0;
				Items[index].TextureName = "0";
			}
		}

		for (int index = 0; index < Items.Count; index++)
		{
			ItemsCollection.Add(Items[index].Index, Items[index]);
		}
	}

	public List<AreaBehavior> Areas
	{
		get
		{
			return m_areas;
		}
	}

	/// <summary>
	/// Clears an area's tiles, saves the now empty area to the server, then refreshes the cost and
	/// inventory display.
	/// </summary>
	public void ClearLoadMainBattle (int AreaID)
	{
		LevelDefenseLayout levelDefenseLayout = new LevelDefenseLayout ();
		levelDefenseLayout.TerritoryId = AreaID;
		// A new layout's DefensePoint list is empty rather than null (SaveMainBattleLevel calls
		// Clear on it), so AddItemToTile matches no tile, removes every placed item and lowers its
		// count.
		LoadMainBattleLevelNull (levelDefenseLayout);
		
		territoriesMgr = MapController.Instance.GetManager<TerritoriesMgr>();
		string  mainBattleLevel = territoriesMgr.GetAreaNameFormID(levelDefenseLayout.TerritoryId);
		
		GameObject areaObject = GameObject.Find (mainBattleLevel);
		AreaBehavior area = null;
		if (areaObject != null) {
			// The AreaBehavior sits on the "Points" child; if the area object is not found, area
			// stays null and nothing is saved.
			area = areaObject.transform.Find ("Points").GetComponent<AreaBehavior> ();
		}
		SaveMainBattleLevel (area);

		LevelCreationDefense.Instance.ForceUpdateCost ();
		LevelCreationDefense.Instance.UpdateInventoryCount (new Dictionary<ItemInfos, int> ());
	}

	public void ClearDefenseLoadMainBattle (int AreaID)
	{
		LevelDefenseLayout levelDefenseLayout = new LevelDefenseLayout ();
		levelDefenseLayout.TerritoryId = AreaID;
		LoadMainBattleLevelNull (levelDefenseLayout);
	}

	/// <summary>
	/// If the AI config's levelDependent is unchanged from the previous config, the stored layout
	/// for the area is reapplied, if one exists. If it differs, the area's tiles are cleared
	/// without saving.
	/// </summary>
	public void AddListenerLoadMainBattle (AreaStructData areaStructData)
	{
		AreaAiConfig areaAIConfig = ResBinData.Instance.GetAreaAIConfig (areaStructData.m_ID, areaStructData.m_difficultId, areaStructData.m_aiID);
		AreaAiConfig areaAgoAIConfig = ResBinData.Instance.GetAreaAIConfig (areaStructData.m_IDAgo, areaStructData.m_difficultAgoId, areaStructData.m_aiAgoID);
		if (areaAIConfig.levelDependent == areaAgoAIConfig.levelDependent)
		{
			if (LevelDefenses.ContainsKey (areaAIConfig.areaId)) 
			{
				LoadMainBattleLevel (LevelDefenses [areaAIConfig.areaId]);
			}
		} 
		else 
		{
			LevelDefenseLayout levelDefenseLayout = new LevelDefenseLayout ();
			levelDefenseLayout.TerritoryId = areaAIConfig.areaId;
			LoadMainBattleLevelNull (levelDefenseLayout);
		}

		LevelCreationDefense.Instance.ForceUpdateCost ();
		LevelCreationDefense.Instance.UpdateInventoryCount (new Dictionary<ItemInfos, int> ());
	}

	/// <summary>
	/// Subtracts the stored layout's units from the item counts and drops the view from Areas; an
	/// area with no stored layout is left untouched.
	/// </summary>
	public void DestroyListenerLoadMainBattle (AreaBehavior mainBattleLevel)
	{
		if (LevelDefenses.ContainsKey (mainBattleLevel.AreaId))
		{
			AnalysisLevelDefenseData (LevelDefenses [mainBattleLevel.AreaId]);
			
			for (int index = 0; index < Instance.Areas.Count; index++) 
			{
				if (Instance.Areas[index].AreaId == mainBattleLevel.AreaId)
				{
					Instance.Areas.Remove (mainBattleLevel);
				}
			}
		}
	}

	/// <summary>
	/// Each DefensePoint with a known UnitId lowers that item's count by one. Units 3, 3, 7 lower
	/// item 3 by two and item 7 by one, and ids missing from ItemsCollection are skipped.
	/// </summary>
	public void AnalysisLevelDefenseData (LevelDefenseLayout levelDefenseLayout)
	{
		if (levelDefenseLayout != null && levelDefenseLayout.DefensePoint != null) 
		{
			for (int index = 0; index < levelDefenseLayout.DefensePoint.Count; index++) 
			{
				if (ItemsCollection.ContainsKey (levelDefenseLayout.DefensePoint [index].UnitId)) 
				{
					ItemsCollection [levelDefenseLayout.DefensePoint [index].UnitId].CurrentCount -= 1;
				}
			}
			// Copies counts into Items by position, in dictionary enumeration order.
			int count = 0;
			foreach (KeyValuePair<int, ItemInfos> kv in ItemsCollection) 
			{
				Items [count].CurrentCount = kv.Value.CurrentCount;
				count++;
			}
		}
	}

	/// <summary>
	/// Inserts or replaces the layout by TerritoryId; null is ignored.
	/// </summary>
	public void AddLevelDefenseData (LevelDefenseLayout levelDefenseLayout)
	{
		if (levelDefenseLayout != null) 
		{
			if(LevelDefenses.ContainsKey(levelDefenseLayout.TerritoryId))
			{
				LevelDefenses[levelDefenseLayout.TerritoryId] = levelDefenseLayout;
			}
			else
			{
				LevelDefenses.Add (levelDefenseLayout.TerritoryId, levelDefenseLayout);
			}
		}
	}

	/// <summary>
	/// Stores the layout the same way as AddLevelDefenseData, then rebuilds the area's tiles from
	/// it.
	/// </summary>
	public void LoadMainBattleLevel (LevelDefenseLayout levelDefenseLayout)
	{
		if (levelDefenseLayout != null) 
		{
			if(LevelDefenses.ContainsKey(levelDefenseLayout.TerritoryId))
			{
				LevelDefenses[levelDefenseLayout.TerritoryId] = levelDefenseLayout;
			}
			else
			{
				LevelDefenses.Add (levelDefenseLayout.TerritoryId, levelDefenseLayout);
			}

			territoriesMgr = MapController.Instance.GetManager<TerritoriesMgr>();
			string mainBattleLevel = territoriesMgr.GetAreaNameFormID(levelDefenseLayout.TerritoryId);
			GameObject obj = GameObject.Find (mainBattleLevel);
			CreateMainBattleTile (mainBattleLevel , levelDefenseLayout);
		}
	}

	/// <summary>
	/// Rebuilds the area's tiles from the layout without storing it.
	/// </summary>
	public void LoadMainBattleLevelNull (LevelDefenseLayout levelDefenseLayout)
	{
		if (levelDefenseLayout != null) 
		{
			territoriesMgr = MapController.Instance.GetManager<TerritoriesMgr>();
			string  mainBattleLevel = territoriesMgr.GetAreaNameFormID(levelDefenseLayout.TerritoryId);
			GameObject obj = GameObject.Find (mainBattleLevel);
			CreateMainBattleTile (mainBattleLevel , levelDefenseLayout);
		}
	}

	private void CreateMainBattleTile (string mainBattleLevel, LevelDefenseLayout levelDefenseLayout = null)
	{
		GameObject area = FindArea (mainBattleLevel);
		CreateTile (area, levelDefenseLayout);
	}

	private void CreateTile (GameObject area, LevelDefenseLayout levelDefenseLayout)
	{
		// A missing area was already logged by FindArea and is skipped here.
		if (area != null) {
			AreaBehavior pointArea = area.transform.FindChild ("Points").GetComponent<AreaBehavior> ();
			AddItemToTile (pointArea, levelDefenseLayout);
		}
	}

	public void AddArea (AreaBehavior area)
	{
		// A null area is only logged; it can still be added once.
		if (area == null) {
			Logger.LogError ("area is null");
		} 

		if (m_areas.Contains (area)) {
			return;
		}
		m_areas.Add (area);
	}

	public GameObject FindArea (string mainBattleLevel)
	{
		GameObject area = GameObject.Find (mainBattleLevel);

		if (area == null) {
			Logger.LogError ("can't find level Territories/");
			return null;
		}
		GenericTool.SetParentNGUI (area, area.transform.parent.gameObject);
		return area;
	}

	/// <summary>
	/// For each tile, the first DefensePoint whose Point equals the tile Index decides its content.
	/// A positive UnitId places that item, replacing a different one or keeping an equal one. A
	/// UnitId of zero or less empties the tile, as does having no matching point. Each placement
	/// raises the item's count and each removal lowers it. A null DefensePoint list removes
	/// children without changing counts. Always returns null.
	/// </summary>
	public GameObject AddItemToTile (AreaBehavior area, LevelDefenseLayout levelDefenseLayout)
	{
		if (levelDefenseLayout.DefensePoint == null) {
			for (int index = 0; index < area.Tiles.Count; index++) {
				GameObject tile = area.Tiles [index].gameObject;

				// The destroyed child leaves the hierarchy at once, so GetChild(0) moves on to the
				// next child.
				for(int childCount = 0; childCount < tile.transform.childCount; childCount++) {
					GameObject.DestroyImmediate (tile.transform.GetChild(0).gameObject);
				}
			}
		} else {
			List<DefensePoint> defensePoint = levelDefenseLayout.DefensePoint;
			for (int index = 0; index < area.Tiles.Count; index++) {
				GameObject tile = area.Tiles [index].gameObject;
				
				bool bIgnorTile = false;
				
				for (int i1 = 0; i1 < defensePoint.Count; ++ i1) {
					if (defensePoint [i1].Point == area.Tiles [index].Index) {
						int unitId = defensePoint [i1].UnitId;
						if (unitId > 0) {
							if(tile.transform.childCount != 0){
								for (int tileChildCount = 0; tileChildCount < tile.transform.childCount; ++ tileChildCount) {
									// Only child 0 is examined, and either branch breaks on the
									// first pass.
									ItemInfos itemInfos = tile.transform.GetChild(0).GetComponent<TileItem>().ItemInfos;

									if(unitId != itemInfos.Index) {
										// Destroy takes effect only at frame end, so GetChild(0)
										// below still returns the old item and lowers its count.
										GameObject.Destroy(tile.transform.GetChild(0).gameObject);

										ItemsCollection [tile.transform.GetChild(0).GetComponent<MacroDropableItem>().ItemInfos.Index].CurrentCount -= 1;

										// An unitId missing from ItemsCollection throws
										// KeyNotFoundException here and in the branch below.
										GameObject newTile = InstanciateItem(ItemsCollection[unitId]);
										// The new item is parented, positioned and given its
										// ItemInfos while inactive, and activated before SetDepth
										// is called.
										newTile.SetActive(false);
										
										GenericTool.SetParentNGUI (newTile, tile);
										TileItem tileItem = newTile.GetComponent<TileItem> ();
										newTile.transform.localPosition = ItemsCollection[unitId].PositionOffset;
										
										tileItem.SetItemInfos (ItemsCollection[unitId]);

										newTile.SetActive(true);

										tileItem.SetDepth ();
										
										newTile.GetComponent<MacroDropableItem>().SetDirection(0f);
										ItemsCollection [unitId].CurrentCount += 1;

										bIgnorTile = true;
										break;
									}else{
										bIgnorTile = true;
										break;
									}
								}
							} else if(tile.transform.childCount == 0) {
								GameObject newTile = InstanciateItem(ItemsCollection[unitId]);
								newTile.SetActive(false);
								
								GenericTool.SetParentNGUI (newTile, tile);
								TileItem tileItem = newTile.GetComponent<TileItem> ();
								newTile.transform.localPosition = ItemsCollection[unitId].PositionOffset;
								
								tileItem.SetItemInfos (ItemsCollection[unitId]);

								newTile.SetActive(true);

								tileItem.SetDepth ();
								
								newTile.GetComponent<MacroDropableItem>().SetDirection(0f);
								ItemsCollection [unitId].CurrentCount += 1;

								bIgnorTile = true;
							}
						} else {
							// DestroyImmediate removes the child at once, so each pass sees the
							// next child at index 0.
							for(int tileChildCount = 0; tileChildCount < tile.transform.childCount; ++ tileChildCount) {
								tile.transform.GetChild(0).GetComponent<MacroDropableItem>().ItemInfos.CurrentCount -= 1;

								GameObject.DestroyImmediate (tile.transform.GetChild(0).gameObject);
							}

							bIgnorTile = true;
						}

						if(bIgnorTile)
							break;
					}
				}
				
				if (!bIgnorTile) {
					for(int childCount = 0; childCount < tile.transform.childCount; childCount++) {
						tile.transform.GetChild(0).GetComponent<MacroDropableItem>().ItemInfos.CurrentCount -= 1;

						GameObject.DestroyImmediate (tile.transform.GetChild(0).gameObject);
					}
				}
			}

			// Copies the updated counts back into Items by position, as in
			// AnalysisLevelDefenseData.
			int count = 0;
			foreach (KeyValuePair<int, ItemInfos> kv in ItemsCollection) 
			{
				Items [count].CurrentCount = kv.Value.CurrentCount;
				count++;
			}
		}
		
		return null;
	}

	public GameObject InstanciateItem (ItemInfos itemInfos)
	{
		// Loads the prefab on every call and sizes the sprite to the inner rectangle of its atlas
		// entry.
		GameObject itemGo = Instantiate (Resources.Load ("Macro3/Macro_Item"), Vector3.zero, Quaternion.identity) as GameObject;
		
		UISprite uiSprite = itemGo.GetComponentInChildren<UISprite>();
		uiSprite.spriteName = itemInfos.TextureName;
		uiSprite.width = (int)uiSprite.GetAtlasSprite().inner.width;
		uiSprite.height = (int)uiSprite.GetAtlasSprite().inner.height;

		return itemGo;
	}

	/// <summary>
	/// Builds one DefensePoint per tile. Occupied tiles carry the Index of their first child's
	/// item, and empty tiles keep the default UnitId. A null area sends nothing.
	/// </summary>
	public void SaveMainBattleLevel (AreaBehavior area = null)
	{
		if (area != null) {
			CSSetDefenceInfoReq csSetDefenceInfoReq = new CSSetDefenceInfoReq ();

			LevelDefenseLayout levelDefenseLayout = new LevelDefenseLayout ();
			levelDefenseLayout.TerritoryId = area.AreaId;
			
			levelDefenseLayout.DefensePoint.Clear ();
			
			for (int index = 0; index < area.Tiles.Count; index++) {
				DefensePoint defensePoint = new DefensePoint ();
				defensePoint.Point = area.Tiles [index].Index;
				
				if (area.Tiles [index].transform.childCount != 0) {
					MacroDropableItem macroItem = area.Tiles [index].transform.GetChild (0).GetComponent<MacroDropableItem> ();
					if (macroItem != null) {
						defensePoint.UnitId = macroItem.ItemInfos.Index;
					}
				}
				
				levelDefenseLayout.TerritoryId = area.AreaId;
				levelDefenseLayout.DefensePoint.Add (defensePoint);
			}
			
			csSetDefenceInfoReq.DefenceSet = levelDefenseLayout;
			SetDefenceInfoReq (csSetDefenceInfoReq);
		}
	}

	public void SetDefenceInfoReq (CSSetDefenceInfoReq csSetDefenceInfoReq)
	{
		// Kept so the response handler knows which layout the server accepted.
		LevelDefenseLayoutTemp = null;
		LevelDefenseLayoutTemp = csSetDefenceInfoReq.DefenceSet;

		GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ, csSetDefenceInfoReq, OnCSSetDefenceInfoRes, "GetLegionInfo");		
	}

	/// <summary>
	/// On success, the layout is broadcast and stored in LevelDefenses. A defence failure asks for
	/// the default layout, and any other status does nothing.
	/// </summary>
	private void OnCSSetDefenceInfoRes (uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
	{
		if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC) {
			Messenger.Broadcast<List<DefensePoint>> ("MSG_MAP_EDIT_ITEMS", LevelDefenseLayoutTemp.DefensePoint);
			Messenger.Broadcast ("MSG_PUT_DEFENCE");
			if (LevelDefenses.ContainsKey (LevelDefenseLayoutTemp.TerritoryId)) {
				LevelDefenses [LevelDefenseLayoutTemp.TerritoryId] = LevelDefenseLayoutTemp;
			} else {
				LevelDefenses.Add (LevelDefenseLayoutTemp.TerritoryId, LevelDefenseLayoutTemp);
			}
		} else if (result == EnmStatusCode.ENM_STATUS_CODE_SET_DEFENCE_FAIL) {
			Messenger.Broadcast ("MSG_DEFENCE_GET_DEFAULT");
		}
	}
}
