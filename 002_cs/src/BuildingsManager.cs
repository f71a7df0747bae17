/*
 * Caches the building data of whichever player's base is shown and keeps the scene's building
 * objects in step with it. InitData selects the player, redraws from the cache and asks the server
 * for fresh data when needed. The reply fills dicBuidings, draws every "Building_<id>" object and
 * triggers the unlock airdrop. New unlocks are flagged only after the first load and only on the
 * player's own base, and playBuildingUnlock hands them to BuildingUnlockEffect once the territory
 * unlock effect is done. The rest answers upgrade and status queries from the cache and creates
 * the building menu and dialog on demand.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Network;

public class BuildingsManager : Framework.IInitializeable
{
    bool _isNeedUpdate = true;
    private BuildingMenu _buildingMenu = null;
    private BuildingDialog _buildingDialog = null;
    /// <summary>
    /// Building whose menu is shown; assigning through currentBuilding refreshes the menu.
    /// </summary>
    private BuildingBehavior _currentBuilding = null;

    public int BuildingMenuInGuideMode = 0;

    private Transform _buildingPath;
    public Dictionary<int,BuildingData> dicBuidings;
    /// <summary>
    /// Created on first access, so reading this property builds the menu; GetBuildingMenu returns
    /// the field without creating it.
    /// </summary>
    public BuildingMenu buildingMenu
    {
        get
        {
            if (_buildingMenu == null)
            {
                _buildingMenu = BuildingMenu.Create();
            }
            return _buildingMenu;
        }
    }

    public BuildingDialog buildingDialog
    {
        get
        {
            if (_buildingDialog == null)
            {
                _buildingDialog = UIDialog.Create<BuildingDialog>("Prefab/Dialog/BuildingDialog");
            }
            return _buildingDialog;
        }
    }

    public BuildingBehavior currentBuilding
    {
        get
        {
            return _currentBuilding;
        }
        set
        {
            // The previously selected building gets UpdateSpeedupEffect(true) before the selection
            // moves.
            if (_currentBuilding != null)
            {
                _currentBuilding.UpdateSpeedupEffect(true);
            }
            _currentBuilding = value;
            buildingMenu.UpdateMenu(true);
        }
    }

    /// <summary>
    /// Looked up lazily under "CreationMapRoot"; when that root is absent it stays null, the lookup
    /// is retried on the next access, and DrawBuildings draws nothing.
    /// </summary>
    public Transform buildingPath
    {
        get
        {
            if (_buildingPath == null)
            {
                GameObject rootGo = GameObject.Find("CreationMapRoot");
                if (rootGo != null)
                {
					_buildingPath = rootGo.transform.Find ("Root_Gameplay/Anchor/Panel_building");
                }
            }
            return _buildingPath;
        }
    }

    private int _playerID;
    public bool isSelf
    {
        get
        {
            // Compares against the logged-in player, so viewing another player's base makes this
            // false.
            return _playerID == DataCenter.Instance.player.playerID;
        }
    }

    private bool _isInitialize = false;
    private bool _isListening = false;

    public void Initialize()
    {
        // InitData and the server reply both use dicBuidings, so Initialize runs first;
        // UnInitialize sets it back to null.
        dicBuidings = new Dictionary<int, BuildingData>();
        _isListening = true;
        Messenger.AddListener<cs.EnmStatusType>("MSG_DATACENTER_GAMESTATUS_CHANGED", OnGameStatusChanged);
        Messenger.AddListener<int>("MSG_TERRITORY_UNLOCK_EFFECT_FINISHED", OnTerritoryUnlock);
    }

    public void UnInitialize()
    {
        dicBuidings.Clear();
        dicBuidings = null;
        Messenger.RemoveListener<cs.EnmStatusType>("MSG_DATACENTER_GAMESTATUS_CHANGED", OnGameStatusChanged);
        Messenger.RemoveListener<int>("MSG_TERRITORY_UNLOCK_EFFECT_FINISHED", OnTerritoryUnlock);
    }

    public void InitData(int playerId)
    {
        // Switching player discards the cached buildings and forces a fresh request, with
        // new-unlock flagging off until that request succeeds.
        if (playerId != _playerID)
        {
            dicBuidings.Clear();
            _isInitialize = false;
            _isNeedUpdate = true;
        }
        _playerID = playerId;
        // Viewing another player's base drops the unlock listeners, so no unlock animation is
        // triggered there. They are re-added when the own base is viewed again.
        if (!isSelf && _isListening)  // 非己方内城不需要监听相关事件
        {
            Messenger.RemoveListener<cs.EnmStatusType>("MSG_DATACENTER_GAMESTATUS_CHANGED", OnGameStatusChanged);
            Messenger.RemoveListener<int>("MSG_TERRITORY_UNLOCK_EFFECT_FINISHED", OnTerritoryUnlock); 
            _isListening = false;
        }
        else if (isSelf && !_isListening)
        {
            Messenger.AddListener<cs.EnmStatusType>("MSG_DATACENTER_GAMESTATUS_CHANGED", OnGameStatusChanged);
            Messenger.AddListener<int>("MSG_TERRITORY_UNLOCK_EFFECT_FINISHED", OnTerritoryUnlock);
            _isListening = true;
        }
        // Cached data is redrawn at once, so the scene is populated while any fresh request is
        // pending.
        if (dicBuidings.Count > 0)  // 已经发过协议获取过一次
        {
            DrawBuildings();  // 重画内城建筑
        }

        if (_isNeedUpdate)
            GetBuildingInfo();
    }

    private void OnGameStatusChanged(cs.EnmStatusType status)
    {
        // In the level scene the data is fetched at once; otherwise the fetch waits for the next
        // InitData.
        if (status == cs.EnmStatusType.NewBuildingUnlocked)
        {
            if (LevelCreation.Instance != null)
            {
                GetBuildingInfo();
            }
            else
            {
                _isNeedUpdate = true;
            }
        }
    }

    private void OnTerritoryUnlock(int nTerritoryID)
    {
        // An airdrop that playBuildingUnlock held back while the territory effect was running is
        // retried here.
        playBuildingUnlock();
    }

    public BuildingMenu GetBuildingMenu()
    {
        return _buildingMenu;
    }

    public void GetBuildingInfo()
    {
        // No request is sent before a player has been selected through InitData.
        if (_playerID == 0)
            return;

        cs.CSGetBuildingsInfoReq req = new cs.CSGetBuildingsInfoReq();
        req.PlayerId = _playerID;
        BussicnessServer server = Framework.GameKernel.Get<BussicnessServer>();
        server.SendMsg((uint)cs.EnmCmdID.CS_GET_BUILDINGS_INFO_REQ, req, OnBuildingsInfoResult, string.Empty);
    }

    private void OnBuildingsInfoResult(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        // Failed replies change nothing; _isNeedUpdate stays true, so the next InitData asks
        // again.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            cs.CSGetBuildingsInfoRes lstInfo = PackCodec.Deserialize<cs.CSGetBuildingsInfoRes>(RecvMsg);
            InitBuildings(lstInfo.Buildings);
            DrawBuildings();
            Messenger.Broadcast("MSG_BUILDING_LOADCOMPLETE");
            // Set only after the first successful load, which is why buildings already unlocked in
            // that first reply are not flagged as new.
            _isInitialize = true;
            _isNeedUpdate = false;
        }
    }

    private void InitBuildings(List<cs.BuildingInfo> lstInfo)
    {
        foreach (cs.BuildingInfo info in lstInfo)
        {
            BuildingData data;
            if (dicBuidings.TryGetValue(info.BuildingId, out data))
            {
                data.SetData(info);
            }
            else
            {
                data = new BuildingData(info);
                // Flagged only when the cache was loaded before, the building is unlocked and this
                // is the own base; a building that arrives unlocked on the first load is drawn
                // without an airdrop.
                data.isNewUnlock = (_isInitialize && data.IsUnlock()) && isSelf;
                dicBuidings.Add(data.id, data);
            }
            if(isSelf)
                DataCenter.Instance.SetBuilding(data.id, data.level);
        }
    }

    private void DrawBuildings()
    {
        if (buildingPath == null)
        {
            return;
        }
        BuildingBehavior buildingBe = null;
        foreach (KeyValuePair<int, BuildingData> kvp in dicBuidings)
        {
            string name = "Building_" + kvp.Key;
            Transform trans = buildingPath.Find(name);
            if (trans != null)
            {
                buildingBe = trans.gameObject.GetComponent<BuildingBehavior>();
                buildingBe.SetView(kvp.Value);
            }
            else
            {
                // A cached building without a scene object is logged and skipped; the others are
                // still drawn.
                Logger.LogError("can not find " + name);
            }
        }

        playBuildingUnlock();
    }

    private void playBuildingUnlock()
    {
        TerritoriesMgr territoriesMgr = MapController.Instance.GetManager<TerritoriesMgr>();
        // While the highest territory's unlock effect is unfinished, nothing is collected and the
        // flags stay set; OnTerritoryUnlock calls back here when
        // MSG_TERRITORY_UNLOCK_EFFECT_FINISHED arrives.
        if (!territoriesMgr.IsUnlockedEffectDone(territoriesMgr.UnlockedMaxID))
        {
            return;
        }

        List<BuildingBehavior> needUnlockedBuildingData = new List<BuildingBehavior>();
        foreach (KeyValuePair<int, BuildingData> kvp in dicBuidings)
        {
            if (kvp.Value.isNewUnlock)
            {
                Transform trans = buildingPath.Find("Building_" + kvp.Key);
                if (trans != null)
                {
                    needUnlockedBuildingData.Add(trans.GetComponent<BuildingBehavior>());
                    // The flag is cleared only for buildings found in the scene, so each is
                    // dropped once and those without an object stay flagged for a later call.
                    kvp.Value.isNewUnlock = false;
                }
            }
        }
        if (needUnlockedBuildingData.Count > 0)
        {
            BuildingUnlockEffect effect = BuildingUnlockEffect.Create();
            if (effect != null)
                effect.StartAnimation(needUnlockedBuildingData);
        }

        // Sent even when the count is 0, so listeners learn whether an airdrop is coming.
        Messenger.Broadcast<int>("MSG_BUILDING_UNLOCKED_ANIMATION", needUnlockedBuildingData.Count);
    }

    // 获取建筑列表
    public List<BuildingData> GetBuildingByType(BuildingType type)
    {
        List<BuildingData> lstBuild = new List<BuildingData>();
        foreach (KeyValuePair<int, BuildingData> kvp in dicBuidings)
        {
            if (kvp.Value.type == type)
            {
                lstBuild.Add(kvp.Value);
            }
        }

        return lstBuild;
    }

    // 获得升级中的建筑
    public BuildingData GetUpgradeBuilding()
    {
        // Returns the first building in dictionary order whose status is Upgrade, or null when
        // none is upgrading.
        foreach (KeyValuePair<int, BuildingData> item in dicBuidings)
        {
            if (item.Value.status == BuildingStatus.Upgrade)
            {
                return item.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Rejects a building that is already upgrading, is at max level or lacks resources, before the
    /// configured prerequisites are checked.
    /// </summary>
    public bool IsCanUpgrade(BuildingData data)
    {
        // 条件1： 是否正在升级
        if (data.IsUpgradeNow() || data.level == data.GetMaxLevel() || !data.IsCanUpgradeRes())
        {
            return false;
        }
        // 条件2： 升级所需其他升级条件
        return IsMatchUpgrade(data);
    }
    
    /// <summary>
    /// Every prerequisite has to hold; a building with no configured prerequisites passes.
    /// </summary>
    public bool IsMatchUpgrade(BuildingData data)
    {
        List<UpgradeFactor> upgradeFactors = GetUpgradeFactors(data);
        foreach (UpgradeFactor factor in upgradeFactors)
        {
            if (!IsMatchUpgradeFactor(factor))
            {
                return false;
            }
        }
        return true;
    }

    public List<UpgradeFactor> GetUpgradeFactors(BuildingData data)
    {
		List<UpgradeFactor> factors = new List<UpgradeFactor>();
		// Each string in the config's arrUpRequired becomes one UpgradeFactor, parsed by its
		// constructor.
		foreach (string item in data.config.arrUpRequired)
		{
			factors.Add(new UpgradeFactor(item));
		}

		return factors;
    }

    public bool IsMatchUpgradeFactor(UpgradeFactor factor)
    {
        // Factor types other than "B", "P" and "A" leave this false and block the upgrade.
        bool isMatch = false;
        switch (factor.type)
        {
            case "B":  // 建筑前置等级是否到达
                List<dataconfig.Building> buildData = ResBinData.Instance.GetBuildingsByType(factor.id);
                // Any cached building of the required type at or above the required level
                // satisfies the factor; e.g. with two at levels 2 and 5, a requirement of 4 is
                // met.
                foreach (dataconfig.Building item in buildData)
                {
                    if (dicBuidings.ContainsKey(item.id) && dicBuidings[item.id].level >= factor.value)
                    {
                        isMatch = true;
                    }
                }

                break;
            case "P":  // 玩家等级是否到达前置等级
                isMatch = DataCenter.Instance.player.level >= factor.value;
                break;
            case "A":  // 缺少时代等级
                {
                    TerritoriesMgr territoriesMgr = MapController.Instance.GetManager<TerritoriesMgr>();
                    isMatch = territoriesMgr.UnlockedMaxID >= factor.value;
                }
                break;
        }
        return isMatch;
    }

    /// <summary>
    /// Applies pushed building updates. Existing entries are refreshed and announced with
    /// "MSG_BUILDING_UPDATE", while new ones are cached, flagged and drawn at once. Any pending
    /// airdrop is then started.
    /// </summary>
    public void UpdateBuilding(List<cs.BuildingInfo> lstInfo)
    {
        foreach (cs.BuildingInfo info in lstInfo)
        {
            BuildingData data;
            if (dicBuidings.TryGetValue(info.BuildingId, out data))
            {
                data.SetData(info);

                Messenger.Broadcast("MSG_BUILDING_UPDATE", data.id);
            }
            else
            {
                data = new BuildingData(info);
                data.isNewUnlock = (_isInitialize && data.IsUnlock()) && isSelf;
                dicBuidings.Add(data.id, data);

                string name = "Building_" + data.id;
                Transform trans = buildingPath.Find(name);
                if (trans != null)
                {
                    BuildingBehavior buildingBe = trans.GetComponent<BuildingBehavior>();
                    buildingBe.SetView(data);
                }
            }
            if(isSelf)
                DataCenter.Instance.SetBuilding(data.id, data.level);
        }

        playBuildingUnlock();
    }

    public Dictionary<int, int> GetBuildingSoldier()
    {
        Dictionary<int, int> dicArmy = new Dictionary<int, int>();
        foreach (BuildingData data in dicBuidings.Values)
        {
            if (data.IsUnlock())
            {
                string army = "0";
                // Every unlocked building maps to key 0, so their stores are summed under that key.
                int key = int.Parse(army);
                int count;
                dicArmy.TryGetValue(key, out count);
                // e.g. unlocked buildings with stores 5 and 7 give {0: 12}; with none unlocked the
                // dictionary is empty.
                dicArmy[key] = count + data.store;
            }
        }
        return dicArmy;
    }

    // 点击上建筑的按钮
    public static void SelectAndShowBuildingDlg(BuildingData data, BuildingDialog.ViewType view) 
    {
        // Goes through the manager registered with MapController, so it can be called without
        // holding an instance.
        BuildingsManager manager = MapController.Instance.GetManager<BuildingsManager>();
        manager.ShowBuildingDlg(data, view);
    }

    public void ShowBuildingDlg(BuildingData data, BuildingDialog.ViewType view)
    {
        // Reading buildingDialog creates the dialog on first use.
        buildingDialog.OnCreate(data, view);
        if (GuideManage.Instance != null)
        {
            // During a guide, the dialog's upgrade button is registered with the scene's guide
            // finder so the guide can point at it.
            GuideFinderInScenes guideFinderHelper = GameObject.Find("GuideFinderHelper").GetComponent<GuideFinderInScenes>();
            guideFinderHelper.Buttons.Add(buildingDialog.transform.Find("BtnContainer/UpBuilding/BtnUpgrade_1").gameObject);
        }

        data.DoUpdateBuilding();  // 同步建筑数据，如升级状态
    }

    public bool IsOpenMenu(int id)
    {
        // True only when a building is selected and its data id matches.
        return currentBuilding != null && currentBuilding.buildingData != null && currentBuilding.buildingData.id == id;
    }

    /// <summary>
    /// These lookups return false for ids not in the cache, such as before the first load or after
    /// switching player.
    /// </summary>
    public bool IsAtLevel(int id, int level)
    {
        return dicBuidings.ContainsKey(id) && dicBuidings[id].level == level;
    }

    public bool IsUpgrade(int id)
    {
        return dicBuidings.ContainsKey(id) && dicBuidings[id].status == BuildingStatus.Upgrade;
    }

    public bool IsUnlock(int id)
    {
        return dicBuidings.ContainsKey(id) && dicBuidings[id].IsUnlock();
    }

    public bool HasStore(int id)
    {
        return dicBuidings.ContainsKey(id) && dicBuidings[id].store > 0;
    }
}
