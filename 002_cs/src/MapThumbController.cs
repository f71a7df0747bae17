/*
 * Switches the creation map between its normal building view and a defence view, and loads
 * per-area defence data from the server for that view. SwitchThumb(true), or the
 * "MSG_DEFENCE_GET_DEFAULT" message registered in Initialize, sends one CS_GET_DEFENCE_INFO_REQ.
 * On a successful reply it reloads area data, updates each listed area's cost cap, starts defence
 * feedbacks and runs startSwitchThumb; SwitchThumb(false) runs startSwitchMap without any request.
 * maxDiffcultyInfo keeps the area list from the last reply and is what both clear methods walk.
 * isDone is false while a switch coroutine runs and true once it ends.
 */
using UnityEngine;
using Framework;
using System.Collections.Generic;
using cs;
using Network;
using System.Collections;

public class MapThumbController: IInitializeable
{
	private const float Min_Distanse_Sqr = 6400;
	private Transform _mapRoot;
	private GameObject _itemPrefab;
	public bool isThumb;
	public bool isDone;
	/// <summary>
	/// Per-corps-type level table read by GetDefenseLevel.
	/// </summary>
	private Dictionary<EnmCorpsType, int> _corpsTech;
	public int playerId;
	
	private bool m_canSwitchThumb = true;

    /// <summary>
    /// Starts empty, so either clear method does nothing before the first successful reply.
    /// </summary>
    private List<MaxUnlockDiffculty> maxDiffcultyInfo = new List<MaxUnlockDiffculty>();

	public bool CanSwitchThumb{
		get{
			return m_canSwitchThumb;
		}
		set{
			m_canSwitchThumb = value;
		}
	}

	/// <summary>
	/// Lazily resolves the area panel under the "CreationMapRoot" scene object; if that object is
	/// missing, the field stays null and the search repeats on the next access.
	/// </summary>
	public Transform mapRoot {
		get {
			if (_mapRoot == null) {
				GameObject go = GameObject.Find ("CreationMapRoot");
				if (go != null) {
					_mapRoot = go.transform.Find ("Root_Gameplay/Anchor/Panel_area");
				}
			}
			return _mapRoot;
		}
	}
	
	/// <summary>
	/// Loaded from Resources on first access and cached afterwards.
	/// </summary>
	public GameObject itemPrefab {
		get { 
			if (_itemPrefab == null) {
				_itemPrefab = (GameObject)Resources.Load ("MapThumb/ThumbItemView");
			}
			return _itemPrefab; 
		}
		
	}

	/// <summary>
	/// GetDefaultDefense is added here and removed by UnInitialize with the same delegate, so the
	/// two calls should be made in pairs.
	/// </summary>
	public void Initialize()
	{
		Messenger.AddListener("MSG_DEFENCE_GET_DEFAULT", GetDefaultDefense);
	}

	public void UnInitialize()
	{
		Messenger.RemoveListener("MSG_DEFENCE_GET_DEFAULT", GetDefaultDefense);
	}
	
	public override string ToString ()
	{
		return playerId.ToString();
	}
	
	public void InitData()
	{
		isThumb = false;
		isDone = false;
	}

	/// <summary>
	/// Gets the defense level of the center.
	/// </summary>
	/// <returns>The defense level.</returns>
	/// <param name="type">Corps type.</param>
	private int GetDefenseLevel( EnmCorpsType type )
	{
		int level;
		// A corps type with no entry falls back to level 1.
		if (_corpsTech.TryGetValue(type, out level))
		{
			return level;
		}
		return 1;
	}
	
	/// <summary>
	/// With thumb true the view changes only when the server reply succeeds, so a failed request
	/// leaves the map as it was; with false the switch back starts at once.
	/// </summary>
	public void SwitchThumb(bool thumb = false)
	{
		isThumb = thumb;
		if(isThumb)
		{
			Messenger.Broadcast("MSG_DEFENCE_MALL_NUM");
			Messenger.Broadcast("MSG_DEFENCE_BOTTOM_BAR");
			CSGetDefenceInfoReq req = new CSGetDefenceInfoReq();
			BussicnessServer bs = GameKernel.Get<BussicnessServer>();
			// The lambda runs when the reply arrives, and only the success status is handled.
			bs.SendMsg((uint)EnmCmdID.CS_GET_DEFENCE_INFO_REQ, req, (cmdId, uSeqID, result, RecvMsg, SendMsg) =>
			{
				if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
                {
					CSGetDefenceInfoRes res = PackCodec.Deserialize<CSGetDefenceInfoRes>(RecvMsg);
                    LevelCreationDefense.Instance.AreaLevelDataLoad(null);
                    // Each entry caps the map cost of its AreaID at that area's MaxDiffculty.
                    for (int i = 0; i < res.MaxDiffcultyInfo.Count; i++)
                    {
					Framework.GameKernel.Get<TerritoryUIRootMgr> ().UpdateMapCostMaxByDifficulty (res.MaxDiffcultyInfo[i].AreaID, res.MaxDiffcultyInfo[i].MaxDiffculty);
                    }
				
                    LevelCreationDefense.Instance.StartFeedbacks(res.DefenceList);
                    
					GameKernel.StartMonoCoroutine( startSwitchThumb() );
                    // Replaced only after the coroutine has been started; the coroutine itself
                    // does not read this list.
                    maxDiffcultyInfo = res.MaxDiffcultyInfo;
                }
			},string.Empty);
		}
		else
		{
            GameKernel.StartMonoCoroutine(startSwitchMap());
		}
	}

	public void GetDefaultDefense()
	{
        CSGetDefenceInfoReq req = new CSGetDefenceInfoReq();
        BussicnessServer bs = GameKernel.Get<BussicnessServer>();
        bs.SendMsg((uint)EnmCmdID.CS_GET_DEFENCE_INFO_REQ, req, (cmdId, uSeqID, result, RecvMsg, SendMsg) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
				CSGetDefenceInfoRes res = PackCodec.Deserialize<CSGetDefenceInfoRes>(RecvMsg);
                // Stored before ClearAllDefense, so the clear walks the areas named in this new
                // reply.
                maxDiffcultyInfo = res.MaxDiffcultyInfo;
                ClearAllDefense();
                LevelCreationDefense.Instance.AreaLevelDataLoad(null);
                for (int i = 0; i < res.MaxDiffcultyInfo.Count; i++)
                {
					Framework.GameKernel.Get<TerritoryUIRootMgr> ().UpdateMapCostMaxByDifficulty (res.MaxDiffcultyInfo[i].AreaID, res.MaxDiffcultyInfo[i].MaxDiffculty);
                }
                LevelCreationDefense.Instance.StartFeedbacks(res.DefenceList);
                GameKernel.StartMonoCoroutine(startSwitchThumb());
            }
        }, string.Empty);
	}

    public void ClearAllDefenseGuild()
    {
        for (int i = 0; i < maxDiffcultyInfo.Count; i++)
        {
            MacroLevelCommon.Instance.ClearLoadMainBattle(maxDiffcultyInfo[i].AreaID);
        }
    }

    public void ClearAllDefense()
    {
        for (int i = 0; i < maxDiffcultyInfo.Count; i++)
        {
            MacroLevelCommon.Instance.ClearDefenseLoadMainBattle(maxDiffcultyInfo[i].AreaID);
        }
    }

    /// <summary>
    /// Disables touch under the "MapThumbController" key and re-enables it with the same key at the
    /// end, so input stays blocked for the whole transition.
    /// </summary>
    IEnumerator startSwitchThumb()
    {
        isDone = false;
        UICamera.DisableTouch("MapThumbController");
        MapController.Instance.GetManager<TerritoriesMgr>().ShowDefencePoint();
        // Center不隐藏
        BuildingsManager mgrBuildings = MapController.Instance.GetManager<BuildingsManager>();
        // Hides every building except Center and Study, one per 0.01 s wait; for example, 40
        // hidden buildings take at least 0.4 s before the chests are handled.
        foreach (var item in mgrBuildings.dicBuidings)
        {
            if (item.Value.baseType==BaseBuilding.Center || item.Value.baseType==BaseBuilding.Study)
            {
                continue;
            }
            Messenger.Broadcast<int, bool>("MSG_BUILDING_VISIBLE", item.Value.id, false);
            yield return new WaitForSeconds(0.01f);
        }
        if (null != BuildingUnlockEffect.Instance)
        {
            // Waits for the chest coroutine to finish before the area UI is shown.
            yield return GameKernel.StartMonoCoroutine( BuildingUnlockEffect.Instance.SetChestVisible(false) );
        }
        AreaUIRootManager[] uiRootList = mapRoot.GetComponentsInChildren<AreaUIRootManager>();
        foreach (var uiRoot in uiRootList)
        {
            uiRoot.ShowAllUI();
        }
        LevelCreation_Menu.Instance.SetBottomBarSelectorTrue();
        Messenger.Broadcast<bool>("MSG_CREATIONMAP_SWITCH_TO_DEFENCE", true);
        // Fixed one-second pause after the switch message before touch returns and isDone becomes
        // true.
        yield return new WaitForSeconds(1f);
        UICamera.EnableTouch("MapThumbController");
        LevelCreation.Instance.RealCreationMapHidden = true;
        isDone = true;
    }

    /// <summary>
    /// Mirror of startSwitchThumb, but it shows every building with no type exceptions and hides
    /// the area UI.
    /// </summary>
    IEnumerator startSwitchMap()
    {
        isDone = false;
        UICamera.DisableTouch("MapThumbController");
        MapController.Instance.GetManager<TerritoriesMgr>().HideDefencePoint();
        BuildingsManager mgrBuildings = MapController.Instance.GetManager<BuildingsManager>();
        foreach (var item in mgrBuildings.dicBuidings)
        {
            Messenger.Broadcast<int, bool>("MSG_BUILDING_VISIBLE", item.Value.id, true);
            yield return new WaitForSeconds(0.01f);
        }
        if (null != BuildingUnlockEffect.Instance)
        {
            yield return GameKernel.StartMonoCoroutine( BuildingUnlockEffect.Instance.SetChestVisible(true) );
        }
        AreaUIRootManager[] uiRootList = mapRoot.GetComponentsInChildren<AreaUIRootManager>();
        foreach (var uiRoot in uiRootList)
        {
            uiRoot.HideAllUI();
        }
        LevelCreation_Menu.Instance.SetBottomBarSelectorFalse();
        Messenger.Broadcast<bool>("MSG_CREATIONMAP_SWITCH_TO_DEFENCE", false);
        yield return new WaitForSeconds(1f);
        UICamera.EnableTouch("MapThumbController");
        LevelCreation.Instance.RealCreationMapHidden = false;
        isDone = true;
    }
}
