/*
 * A singleton, created on first access, that decides whose creation map is shown and loads its
 * data. EnterMap resets state and records the target player and entry mode. For the two preview
 * modes it first queries the server and loads the CreationMap scene only on success; own-map entry
 * loads the scene directly. InitMap later sends the request for the stored mode, fills territory,
 * building, unit and preview-UI state from the reply, and sets isDone. Managers come from bind and
 * GetManager: outside PlayerCreation they are fresh instances kept in _managers and torn down by
 * Reset, otherwise the shared GameKernel ones. Initialize must run before EnterMap or Reset, since
 * it creates _managers.
 */
using System;
using System.Collections.Generic;
using cs;
using dataconfig;
using Framework;
using Network;

using UnityEngine;

public class MapController
{
    private static MapController _instance;
    private int _playerID;
    /// <summary>
    /// Sent as DefenderAreaId in opponent previews and used to pick the area whose data is shown;
    /// it starts at 2.
    /// </summary>
    public int curPreviewArea = 2;
    public int attackAreaID = 0;
    
    private EnumCreationType m_enterCreationType;
    
    /// <summary>
    /// Read only in the opponent-preview reply. Modes 1 and 2 clear the defense layout, 3 and 4
    /// replace it with one fixed unit, and any other value keeps the server layout.
    /// </summary>
    public int m_guideRobotMode = 0;
    
    public BaseInfoType currentPlayer;
    public BaseInfoType targetPlayer;

    public int curPreviweDifficulty = 0;
    public int curPreviewAI = 0;
    public List<SoldersInfo> curDefenderSoldierInfo;
    public List<SoldersInfo> curDefenderDefenceInfo;
    
    /// <summary>
    /// Set false by Reset and true at the end of an InitMap reply handler. Failed preview replies
    /// leave it false.
    /// </summary>
    public bool isDone = false;
    
    public enum EnumCreationType
    {
        PlayerCreation = 0,
        CheckOtherPlayer = 1,
        PreviewOpponentPlayer = 2,
    }
    
    public static MapController Instance
    {
        get{
            if (_instance == null)
            {
                _instance = new MapController();
            }

            return _instance;
        }
    }
    
    public int playerID
    {
        get{ return _playerID; }
    }
    
    
    public bool isPreview
    {
        // True whenever the shown map's player id differs from the local player's, whatever
        // enterCreationType is.
        get { return _playerID != DataCenter.Instance.player.playerID; }
    }
    
    public EnumCreationType enterCreationType
    {
        get { return m_enterCreationType; }
        set { m_enterCreationType = value; }
    }
    
    /// <summary>
    /// Per-type managers created by bind outside PlayerCreation. GetManager prefers these over the
    /// GameKernel instances.
    /// </summary>
    private Dictionary<Type, IInitializeable> _managers;

    public void Initialize()
    {
        _playerID = DataCenter.Instance.player.playerID;
        _managers = new Dictionary<Type, IInitializeable>();
    }

    public void EnterMap(int playerId, EnumCreationType enterCreationMapParm, int robotMode = 0)
    {
        // Reset runs before the new mode is stored, so it tears down managers according to the
        // previous mode.
        Reset();
        _playerID = playerId;
        m_enterCreationType = enterCreationMapParm;
        m_guideRobotMode = robotMode;

        if (enterCreationType == EnumCreationType.CheckOtherPlayer)
        {
            CSPreviewPlayerReq request = new CSPreviewPlayerReq();
            request.PlayerID = _playerID;

            BussicnessServer bussicnessServer = GameKernel.Get<BussicnessServer>();
            // On failure nothing happens: no scene is loaded and the state stays reset.
            bussicnessServer.SendMsg((uint)EnmCmdID.CS_PREVIEW_PLAYER_REQ, request, delegate(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
            {
                if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
                {
                    var response = PackCodec.Deserialize<CSPreviewPlayerRes>(RecvMsg);
					
                    currentPlayer = response.CurrentPlayerInfo;
                    targetPlayer = response.TargetPlayerInfo;
                    SceneSwitch.StartLoading("CreationMap");
                }
            }, string.Empty);
        }
        else if(enterCreationType == EnumCreationType.PreviewOpponentPlayer)
        {
            CSPullBattlePreviewInfoReq request = new CSPullBattlePreviewInfoReq();
            request.DefenderPlayerID = _playerID;
            request.DefenderAreaId = Instance.curPreviewArea;

            BussicnessServer bussicnessServer = GameKernel.Get<BussicnessServer>();
            bussicnessServer.SendMsg((uint)EnmCmdID.CS_PULL_BATTLE_PREVIEW_INFO_REQ, request, delegate(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
            {
                if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
                {
                    var response = PackCodec.Deserialize<CSPullBattlePreviewInfoRes>(RecvMsg);

                    currentPlayer = response.PlayerBaseInfo;
                    targetPlayer = response.DefenderBaseInfo;
                    SceneSwitch.StartLoading("CreationMap");
                }
                else
                {
                    // A failed opponent preview falls back to re-entering the local player's own
                    // map.
                    Instance.EnterMap(DataCenter.Instance.player.playerID, EnumCreationType.PlayerCreation);
                }

            }, string.Empty);
        }
        else
            SceneSwitch.StartLoading("CreationMap");
    }

    /// <summary>
    /// Branches on the mode stored by EnterMap and reuses its _playerID and curPreviewArea, so
    /// EnterMap must come first.
    /// </summary>
    public void InitMap()
    {
        if (enterCreationType == EnumCreationType.PlayerCreation)
        {
            CSGetCreationAreaInfoReq request = new CSGetCreationAreaInfoReq();

            BussicnessServer bussicnessServer = GameKernel.Get<BussicnessServer>();
            bussicnessServer.SendMsg((uint)EnmCmdID.CS_GET_CREATION_AREA_INFO_REQ, request, delegate(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
            {
                if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
                {
                    var response = PackCodec.Deserialize<CSGetCreationAreaInfoRes>(RecvMsg);

                    GameKernel.Get<MapThumbController>().InitData();
                    
                    // bind is used for the first access and GetManager afterwards. In
                    // PlayerCreation both resolve to the GameKernel instance.
                    bind<TerritoriesMgr>().curAreaList = response.CurAreaList;
                    GetManager<TerritoriesMgr>().curDefenceList = response.DefenceList;
                    GetManager<TerritoriesMgr>().SetAreasData();

                    // Passes each area's id and unlock difficulty to the territory UI root.
                    for (int i = 0; i < response.CurAreaList.Count; i++)
                        GameKernel.Get<TerritoryUIRootMgr>().SetAllChooseList(response.CurAreaList[i].AreaId, response.CurAreaList[i].UnlockDifficult);
                    
                    GetManager<TerritoriesMgr>().InitUI();
                }

                // These steps run even when the request failed, so unit data, buildings and isDone
                // are set for the own map in every case.
                GetManager<UIBattleUnitManager>().InitUnitData();
                
                bind<BuildingsManager>().InitData(_playerID);

                isDone = true;
            }, string.Empty);
        }
        else if (enterCreationType == EnumCreationType.CheckOtherPlayer)
        {
            CSPreviewPlayerReq request = new CSPreviewPlayerReq();
            request.PlayerID = _playerID;

            BussicnessServer bussicnessServer = GameKernel.Get<BussicnessServer>();
            bussicnessServer.SendMsg((uint)EnmCmdID.CS_PREVIEW_PLAYER_REQ, request, delegate(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
            {
                if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
                {
                    var response = PackCodec.Deserialize<CSPreviewPlayerRes>(RecvMsg);
					
                    currentPlayer = response.CurrentPlayerInfo;
                    targetPlayer = response.TargetPlayerInfo;

                    // bind creates a new TerritoriesMgr here, and the GetManager calls that follow
                    // return that same instance from _managers.
                    bind<TerritoriesMgr>().curAreaList = response.CurAreaList;
                    GetManager<TerritoriesMgr>().SetAreasData();
                    // Territory info is limited by the previewed player's highest unlocked
                    // territory id.
                    GetManager<TerritoriesMgr>().UpdateInfoFast(targetPlayer.UnlockedTerritoryMaxID);

                    setPlayerPreview();
                    
                    Transform anchorRightLocation = LevelCreation.Instance.PreviewUI.transform.FindChild("AnchorRight");
                    // Loads the PreviewRightView prefab from Resources and adds it under the
                    // preview UI's AnchorRight.
                    NGUITools.AddChild(anchorRightLocation.gameObject, Resources.Load("PreviewRightView") as GameObject);
                    
                    bind<BuildingsManager>().InitData(_playerID);

                    isDone = true;
                }
            }, string.Empty);
        }
        else if(enterCreationType == EnumCreationType.PreviewOpponentPlayer)
        {
            CSPullBattlePreviewInfoReq request = new CSPullBattlePreviewInfoReq();
            request.DefenderPlayerID = _playerID;
            request.DefenderAreaId = Instance.curPreviewArea;

            BussicnessServer bussicnessServer = GameKernel.Get<BussicnessServer>();
            bussicnessServer.SendMsg((uint)EnmCmdID.CS_PULL_BATTLE_PREVIEW_INFO_REQ, request, delegate(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
            {
                if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
                {
                    var response = PackCodec.Deserialize<CSPullBattlePreviewInfoRes>(RecvMsg);
					
                    currentPlayer = response.PlayerBaseInfo;
                    targetPlayer = response.DefenderBaseInfo;

                    // The pillage limits are copied as received: PillageMaxAlloy goes to
                    // PillageMaxStone and PillageMaxDye goes to PillageMaxSteel.
                    PreviewUIView.PillageMaxMoney = response.PillageMaxMoney;
                    PreviewUIView.PillageMaxStone = response.PillageMaxAlloy;
                    PreviewUIView.PillageMaxSteel = response.PillageMaxDye;

                    curPreviweDifficulty = response.AreaDifficulty;
                    curPreviewAI = response.AreaAI;

                    curDefenderSoldierInfo = response.DefenderAttackSoldersInfo;
                    curDefenderDefenceInfo = response.DefenderDefenceSoldersInfo;
                    
                    // The fresh TerritoriesMgr gets only the previewed area's data, then shows
                    // that area's operator preview and defense points.
                    bind<TerritoriesMgr>().SetSingleAreasData(Instance.curPreviewArea, Instance.curPreviweDifficulty, Instance.curPreviewAI);
                    GetManager<TerritoriesMgr>().ShowOpperatorPreview(Instance.curPreviewArea);
                    GetManager<TerritoriesMgr>().ShowDefencePointByID(Instance.curPreviewArea);
                    
                    // The player's attack soldiers are copied with only their id and level kept.
                    // This copy drives the preselection in SetPreviewBattleChoose.
                    List<SoldersInfo> tempSolder = response.PlayerAttackSoldersInfo;

                    List<SoldersInfo> TestInfo = new List<SoldersInfo>();
                    for (int i = 0; i < tempSolder.Count; i++)
                    {
                        SoldersInfo army = new SoldersInfo();
                        army.SolderId = tempSolder[i].SolderId;
                        army.SolderLevel = tempSolder[i].SolderLevel;
                        TestInfo.Add(army);
                    }
                    //defender
                    setPlayerPreviewOpponent();
                    
                    //player
                    setAttckButtonShow();
                    SetBackButtonShow();
                    
                    SetPreviewBattleChoose(TestInfo);

                    // Guide modes rewrite the player's defense layout before it is loaded. Mode 3
                    // leaves unit 303 at point 6, and mode 4 leaves unit 303 at point 2.
                    if (m_guideRobotMode == 1)
                    {
                        response.PlayerDefenseLayout.DefensePoint.Clear();
                    }
                    else if(m_guideRobotMode == 2)
                    {
                        response.PlayerDefenseLayout.DefensePoint.Clear();
                    }
                    else if(m_guideRobotMode == 3)
                    {
                        response.PlayerDefenseLayout.DefensePoint.Clear();
                        DefensePoint defensePoint = new DefensePoint();
                        defensePoint.Point = 6;
                        defensePoint.UnitId = 303;
                        response.PlayerDefenseLayout.DefensePoint.Add(defensePoint);
                    }
                    else if(m_guideRobotMode == 4)
                    {
                        response.PlayerDefenseLayout.DefensePoint.Clear();
                        DefensePoint defensePoint = new DefensePoint();
                        defensePoint.Point = 2;
                        defensePoint.UnitId = 303;
                        response.PlayerDefenseLayout.DefensePoint.Add(defensePoint);
                    }
                    
                    // Loads the battle level with the layout, which the guide modes above may have
                    // rewritten.
                    MacroLevelCommon.Instance.LoadMainBattleLevel(response.PlayerDefenseLayout);

                    isDone = true;
                }
                else
                {
                    Instance.EnterMap(DataCenter.Instance.player.playerID, EnumCreationType.PlayerCreation);
                    return;
                }
            }, string.Empty);

        }
    }

    public void Reset()
    {
        // UnInitialize runs only when leaving a mode other than PlayerCreation. The map is cleared
        // in every mode, and the player id goes back to the local player.
        foreach (var item in _managers)
            if (enterCreationType != EnumCreationType.PlayerCreation) item.Value.UnInitialize();

        _managers.Clear();
        _playerID = DataCenter.Instance.player.playerID;
        
        isDone = false;
    }

    public T GetManager<T>() where T : class
    {
        Type type = typeof(T);

        // Falls back to the shared GameKernel instance when no per-map manager of that type was
        // bound.
        if (_managers.ContainsKey(type))
            return _managers[type] as T;

        return GameKernel.Get<T>();
    }
    
    public T bind<T>() where T : class
    {
        // Each call builds and initializes a new instance and replaces any earlier one of the same
        // type. T needs a public parameterless constructor and must implement IInitializeable;
        // otherwise CreateInstance or the cast throws.
        if (enterCreationType != EnumCreationType.PlayerCreation)
        {
            IInitializeable rval;
            Type type = typeof(T);
            rval = (IInitializeable)Activator.CreateInstance(type);
            rval.Initialize();

            if (!_managers.ContainsKey(type))
                _managers.Add(type, rval);
            else
                _managers[type] = rval;
            return rval as T;
        }

        return GameKernel.Get<T>();

    }
    
    private void setAttckButtonShow()
    {
        LevelCreation.Instance.PreviewAttackUI.SetActive(true);
    }

    public void SetBackButtonShow()
    {
        LevelCreation.Instance.PreviewBackUI.SetActive(true);
    }
    
    /// <summary>
    /// Shows the preview UI in place of the whole front UI.
    /// </summary>
    private void setPlayerPreviewOpponent()
    {
        PreviewUIView.PlayerInfo = currentPlayer;
        PreviewUIView.DefenderInfo = targetPlayer;
        LevelCreation.Instance.PreviewUI.SetActive(true);
        LevelCreation.Instance.FrontUI.SetActive(false);
    }

    private void setPlayerPreview()
    {
        PreviewUIView.PlayerInfo = currentPlayer;
        PreviewUIView.DefenderInfo = targetPlayer;
        LevelCreation.Instance.PreviewUI.SetActive(true);

        // Every front-UI child except AnchorTopLeft is hidden. Inside AnchorTopLeft, only
        // ButtonDefence and ButtonBack keep their state.
        for (int i = 0; i < LevelCreation.Instance.FrontUI.transform.childCount; i++)
        {
             GameObject showObj = LevelCreation.Instance.FrontUI.transform.GetChild(i).gameObject;
            if (showObj.name!= "AnchorTopLeft")
            {
                showObj.SetActive(false);
            }
            else
            {
                for (int j = 0; j < showObj.transform.childCount; j++)
                {
                    GameObject child = showObj.transform.GetChild(j).gameObject;
                    if (child.name == "ButtonDefence" || child.name == "ButtonBack")
                        continue;
                    else
                    {
                        child.SetActive(false);
                    }
                }
            }
        }
    }

    private void SetPreviewBattleChoose(List<SoldersInfo> slist)
    {
        // Every shop unit is offered at level 1, and the player's soldiers are preselected up to a
        // cap of 4: 6 soldiers give 4, and 2 give 2.
        List<BattleUnitShop> alist = ResBinData.Instance.GetBattleUnitShops();
        List<SoldersInfo> tempList = new List<SoldersInfo>();
        
        for (int i = 0; i < alist.Count; i++)
        {
            SoldersInfo army = new SoldersInfo();
            army.SolderId = alist[i].subType;
            army.SolderLevel = 1;
            tempList.Add(army);
        }

        int autoselectCount = slist.Count;
        if (autoselectCount > 4) { autoselectCount = 4; }
        Instance.GetManager<PreviewBattleChoose>().InitData(tempList, slist, autoselectCount);
        Instance.GetManager<PreviewBattleChoose>().CreateDialog();
    }

    public int GetColorIndex()
    {
        // In a preview mode before any reply has set targetPlayer, the local player's color index
        // is used. Otherwise preview modes use the previewed player's PlayerColor.
        if (enterCreationType != EnumCreationType.PlayerCreation && targetPlayer == null)
        {
            return DataCenter.Instance.player.colorIndex;
        }

        return (enterCreationType != EnumCreationType.PlayerCreation ? targetPlayer.PlayerColor : DataCenter.Instance.player.colorIndex);
    }
}
