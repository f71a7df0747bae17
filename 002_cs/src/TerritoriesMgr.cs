/*
 * Tracks seven map territories (IDs 1–7, kept at index ID−1) and the highest unlocked one, and
 * drives their data and UI. Initialize must run first: it creates one Territories per ID and
 * subscribes to the scene-change and map-shown messages that refresh the UI. UpdateInfo records
 * the new maximum; on a fresh unlock it requests area info from the server, fills each territory's
 * difficulty and AI through SetAreasData, then requests defence info and refreshes the UI. Most
 * other methods turn an ID into an index and forward to that territory.
 */
using UnityEngine;
using Framework;
using System.Collections.Generic;

public class TerritoriesMgr : IInitializeable, IUpdateable
{
	public List<cs.TerritoryArea> curAreaList;
	public List<cs.LevelDefenseLayout> curDefenceList;

	const int TERRITORY_ID_MIN = 1;
	const int TERRITORY_ID_MAX = 7;

	List<Territories> m_territories = new List<Territories>();
	/// <summary>
	/// While this is -1, UnlockedCount is 0 and UnlockedMaxID is 0.
	/// </summary>
	int m_nUnlockedMaxIndex = -1;		// 解锁的最大值，index

	public TerritoriesMgr()
	{
	}

	//行管理
	public int UnlockedMaxID
	{
		get { return IndexToID(m_nUnlockedMaxIndex); }
	}
	public int UnlockedCount
	{
		get { return m_nUnlockedMaxIndex + 1; }
	}

	//读取区域当前难度
	public int GetCurTerritoryDifficulty(int areaID)
	{
		// Area 1 is fixed at difficulty 1 and never consults the server list.
		if (areaID == 1)
		{
			return 1;
		}
		// Uses the first unlocked difficulty of the matching server entry; within this class
		// curAreaList is assigned only in UpdateInfo's area-info response handler.
		for (int i = 0; i < curAreaList.Count; i++)
		{
			if (curAreaList[i].AreaId == areaID)
			{
				return curAreaList[i].UnlockDifficult[0].DifficultId;
			}
		}

		//找不到，取配置默认值
		Logger.LogError("can not get the curArea DifficultyId");
		// Falls back to the first configured level's areaLv for this area.
		List<dataconfig.AreaLevelConfig> config = ResBinData.Instance.GetAreaListById(areaID);
		int defaultDifficultyId = config[0].areaLv;
		return defaultDifficultyId;
	}

	//读取区域当前AI
	public int GetCurTerritoryAI(int areaID)
	{
		if (areaID == 1)
		{
			return 1;
		}
		for (int i = 0; i < curAreaList.Count; i++)
		{
			if (curAreaList[i].AreaId == areaID)
			{
				return curAreaList[i].UnlockDifficult[0].UnlockAI[0];
			}
		}

		Logger.LogError("can not get the curArea Aiid");
		// Falls back to AI 1 when the area is absent from the server list.
		return 1;
	}

	/* ------------------- IInitializeable 实现 -------------------- */
	public void Initialize()
	{
		int nTerritoryCount = TERRITORY_ID_MAX;
		// Builds one entry per ID, so index i holds ID i+1 and every index lookup below assumes
		// Initialize has run.
		for (int i = 0; i <= nTerritoryCount - 1; ++i)
		{
			m_territories.Add(new Territories());
		}
		Messenger.AddListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", OnSceneChanged);
		Messenger.AddListener<bool>("MSG_CREATEMAP_SHOWED", OnCreationMapShowed);
	}
	public void UnInitialize()
	{
		m_territories.Clear();
		Messenger.RemoveListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", OnSceneChanged);
		Messenger.RemoveListener<bool>("MSG_CREATEMAP_SHOWED", OnCreationMapShowed);
	}
	

	public void SetAreasData()
	{
		for (int i = 0; i < TERRITORY_ID_MAX; i++)
		{
			int difficultyId;
			int aiId;
			
			// Example with m_nUnlockedMaxIndex 2: indices 0–2 (IDs 1–3) take server values,
			// indices 3–6 take their configured default difficulty with AI 1; the last branch only
			// covers index 0 before anything is unlocked.
			if (i <= m_nUnlockedMaxIndex)
			{
				difficultyId = GetCurTerritoryDifficulty(this.IndexToID(i));
				aiId = GetCurTerritoryAI(this.IndexToID(i));
			}
			else if (i>0)
			{
				List<dataconfig.AreaLevelConfig> config = ResBinData.Instance.GetAreaListById(this.IndexToID(i));
				difficultyId = config[0].areaLv;
				aiId = 1;
			}
			else
			{
				difficultyId = 1;
				aiId = 1;
			}
			m_territories[i].InitData(this.IndexToID(i), difficultyId, aiId);
		}
	}

	public void SetSingleAreasData(int terrainID, int difficultyID,int aiId)
	{
		m_territories[IDToIndex(terrainID)].InitData(terrainID, difficultyID,aiId);
	}

	public void Update()
	{
	}

	public void PlayBump(int territoryId)
	{
		m_territories[IDToIndex(territoryId)].ShowBump();
	}

	//外部接口
	// 获取激活的难度
	public int GetAreaMaxDifficult(int areaID)
	{
		return 1;
	}

	//首页（以后可能的模块化页面）接口
	//处理在对应界面的状态更新
	public void UpdateInfo(int nUnlockedMaxID)
	{
		bool bHasUnlockedNew = false;
		// A new unlock counts only after an earlier update and for an ID other than 1, so the
		// first call after startup always goes straight to RefreshUI.
		if (m_nUnlockedMaxIndex != -1 && nUnlockedMaxID != TERRITORY_ID_MIN)   
			bHasUnlockedNew = true;

		Logger.Log("Territories Unlocked: " + nUnlockedMaxID, LogLevel.Info, "Territories");
		m_nUnlockedMaxIndex = IDToIndex(nUnlockedMaxID);
		int nUnlockedTerritory = GamePref.UNLOCKED_TERRITORY;
		int nMaxID = IndexToID(m_nUnlockedMaxIndex);
		// The stored ID is rewritten when unset, when the new max is at least two above it, or
		// when it drops below it; stored 3 with new max 4 stays 3, while new max 5 sets it to 5.
		// RefreshUI later stores UnlockedMaxID outright.
		if (nUnlockedTerritory == 0 || nMaxID >= nUnlockedTerritory + 2 || nMaxID < nUnlockedTerritory)
		{
			GamePref.UNLOCKED_TERRITORY = nMaxID;
			nUnlockedTerritory = nMaxID;
		}
	
		for (int i = 0; i < TERRITORY_ID_MAX; i++)
		{
			m_territories[i].bUnlocked = (i <= m_nUnlockedMaxIndex);
		}
		if (bHasUnlockedNew)
		{
			cs.CSGetCreationAreaInfoReq req = new cs.CSGetCreationAreaInfoReq();
			Network.BussicnessServer bs = Framework.GameKernel.Get<Network.BussicnessServer>();
			// The defence request is sent even if the area request fails; RefreshUI runs only
			// after a successful defence reply.
			bs.SendMsg((uint)cs.EnmCmdID.CS_GET_CREATION_AREA_INFO_REQ, req, delegate(uint cmdId,uint uSeqID,cs.EnmStatusCode result,byte[] RecvMsg,byte[] SendMsg)
			{
				if(result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
				{
					cs.CSGetCreationAreaInfoRes res = Network.PackCodec.Deserialize<cs.CSGetCreationAreaInfoRes>(RecvMsg);

					curAreaList = res.CurAreaList;
					SetAreasData();
				}

				//获取当前封锁点信息
				cs.CSGetDefenceInfoReq defenceReq = new cs.CSGetDefenceInfoReq();
				Network.BussicnessServer defenceServer = Framework.GameKernel.Get<Network.BussicnessServer>();
				defenceServer.SendMsg((uint)cs.EnmCmdID.CS_GET_DEFENCE_INFO_REQ, defenceReq, delegate(uint _cmdId,uint _uSeqID,cs.EnmStatusCode _result,byte[] _RecvMsg,byte[] _SendMsg)
				{
					if(_result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
					{
						cs.CSGetDefenceInfoRes res = Network.PackCodec.Deserialize<cs.CSGetDefenceInfoRes>(_RecvMsg);
						curDefenceList = res.DefenceList;
						if(LevelCreationDefense.Instance)
						{
							LevelCreationDefense.Instance.StartFeedbacks(res.DefenceList);
						}
						RefreshUI();
					}
				});
			});
		}
		else
		{
			RefreshUI();
		}
	}

	public void InitUI()
	{
		// Uses the stored ID rather than m_nUnlockedMaxIndex, so this UI can trail the real unlock
		// state until RefreshUI stores it.
		if (LevelCreation.Instance == null || LevelCreation.Instance.RealCreationMapHidden)
		{
			return;
		}
		int nMaxID = GamePref.UNLOCKED_TERRITORY;
		int nUnlockedIndex = IDToIndex(nMaxID);
		for (int i = 0; i < TERRITORY_ID_MAX; i++)
		{
			m_territories[i].InitUI(i <= nUnlockedIndex);	
		}
	}

	public string GetAreaNameFormID(int areaID)
	{
		return m_territories[IDToIndex(areaID)].AreaName;
	}

	//获得指定名字区域ID
	public int GetAreaIdFromAreaName(string AreaName)
	{
		// Searches unlocked territories only; returns -1 when none matches.
		for (int i = 0; i <= m_nUnlockedMaxIndex; i++)
		{
			if (m_territories[i].AreaName == AreaName)
				return (m_territories[i].ID);
		}
		return -1;
	}

	public void ChangeTerrainDiffcultyAndAI(int areaID, int difficultyID, int AIid)
	{
		Messenger.Broadcast<bool>("MSG_DISABLE_DIFFICULTY_CLICK", true);
		m_territories[IDToIndex(areaID)].ChangeTerrainDiffcultyAndAI(difficultyID, AIid);
	}

	public void ShowDefencePointByID(int terrainID)
	{
		m_territories[IDToIndex(terrainID)].ShowDefencePoint(false);
	}

	public void ShowDefencePoint()
	{
		for (int i = 0; i <= m_nUnlockedMaxIndex; i++)
		{
			m_territories[i].ShowDefencePoint(true);
		}
	}

	public void HideDefencePoint()
	{
		for (int i = 0; i <= m_nUnlockedMaxIndex; i++)
		{
			m_territories[i].HideDefencePoint();
		}
	}

	//直接使用默认值更新界面
	public void UpdateInfoFast(int nUnlockedMaxID)
	{
		Logger.Log("Territories Unlocked: " + nUnlockedMaxID, LogLevel.Info, "Territories");

		// Unlike UpdateInfo, returns before recording the new maximum when the map is hidden.
		if (LevelCreation.Instance == null || LevelCreation.Instance.RealCreationMapHidden)
		{
			return;
		}

		m_nUnlockedMaxIndex = IDToIndex(nUnlockedMaxID);
		for (int i = 0; i < TERRITORY_ID_MAX; i++)
		{
			m_territories[i].bUnlocked = (i <= m_nUnlockedMaxIndex);
			// Every territory gets InitUI(true), locked or not.
			m_territories[i].InitUI(true);
		}
	}

	public void ShowOpperatorPreview(int terrainID)
	{
		m_territories[IDToIndex(terrainID)].bUnlocked = true;
		m_territories[IDToIndex(terrainID)].InitUI(true);
	}

	public bool IsUnlockedEffectDone(int nTerritoryID)
	{
		// Only the upper bound is checked; IDs of 1 or less map to index 0.
		if (nTerritoryID > TERRITORY_ID_MAX)
		{
			Logger.LogError("[IsTerritoryUnlockedEffectDone] error input:" + nTerritoryID);
			return false;
		}
		return m_territories[IDToIndex(nTerritoryID)].IsUnlockedEffectDone();
	}

	private void RefreshUI()
	{
		// With the map hidden, neither the territories nor the stored ID are updated.
		if (LevelCreation.Instance == null || LevelCreation.Instance.RealCreationMapHidden)
		{
			return;
		}
		for (int i = 0; i < TERRITORY_ID_MAX; i++)
		{
			m_territories[i].RefreshUI();
		}
		GamePref.UNLOCKED_TERRITORY = UnlockedMaxID;
	}

	public Vector3 GetUnlockedCenter()
	{
		// Bounds of the centers the territories report; if none reports one, the sums become
		// MaxValue + MinValue = 0 and the origin is returned.
		float xMin = float.MaxValue;
		float xMax = float.MinValue;
		float yMin = float.MaxValue;
		float yMax = float.MinValue;

		Vector3 pos = Vector3.zero;

		int nTerritoryCount = TERRITORY_ID_MAX;
		for (int i = 0; i <= nTerritoryCount - 1; ++i)
		{
			if (m_territories[i].GetUnlockedCenter(ref pos))       // visible center
			{
				if (pos.x < xMin) xMin = pos.x;
				if (pos.x > xMax) xMax = pos.x;

				if (pos.y < yMin) yMin = pos.y;
				if (pos.y > yMax) yMax = pos.y;
			}
		}

		Vector3 center = new Vector3((xMin+xMax)/2f, (yMin+yMax)/2f, 0);
		return center;
	}
	
	void OnSceneChanged(SceneEnum scene)
	{
		if (scene == SceneEnum.CreationMap && MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
		{//每次转场进入创造模式，都刷新一次地图，避免有解锁了经验，但地图不刷新不显示
			RefreshUI();
		}
	}

	void OnCreationMapShowed(bool bShowed)
	{
		if (bShowed && MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
		{
			RefreshUI();
		}
	}

	private int IDToIndex(int id)
	{
		// IDs of 0 or below clamp to index 0; ID 3 gives index 2.
		return (id <= 1) ? 0 : (id - 1);
	}

	private int IndexToID(int index)
	{
		return (index + 1);
	}
}
