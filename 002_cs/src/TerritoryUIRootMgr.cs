using System.Collections.Generic;
using Framework;
using UnityEngine;

/// <summary>
/// Keeps, per territory area, the chosen difficulty/AI and the defence-cost ceiling, and drives the
/// area UI roots (AreaUIRootManager) of the creation map: cost labels, difficulty selector and
/// training buttons. It also sends the difficulty and AI unlock requests.
/// </summary>
public class TerritoryUIRootMgr : IInitializeable
{
    /// <summary>
    /// Chosen difficulty of each area: one entry whose UnlockAI[0] is the chosen AI.
    /// </summary>
    private Dictionary<int, List<cs.TerrainDifficult>> m_chooseLists = new Dictionary<int, List<cs.TerrainDifficult>>();
    private Dictionary<int, int> m_costMax = new Dictionary<int, int>();
    private bool m_enterSelector = false;

    public void Initialize()
    {
        Messenger.AddListener<bool>("MSG_ENTER_DIFFICULTY_SELECTOR", OnEnterSelector);
    }

    public void UnInitialize()
    {
        Messenger.RemoveListener<bool>("MSG_ENTER_DIFFICULTY_SELECTOR", OnEnterSelector);
        m_chooseLists.Clear();
        m_costMax.Clear();
    }

    void OnEnterSelector(bool enter)
    {
        m_enterSelector = enter;
    }

    /// <summary>
    /// True while a difficulty selector is open on the map.
    /// </summary>
    public bool GetEnterSelectorState()
    {
        return m_enterSelector;
    }

    public void SetAllChooseList(int areaId, List<cs.TerrainDifficult> chooseList)
    {
        m_chooseLists[areaId] = chooseList;
    }

    /// <summary>
    /// Null when the area's choice is not known yet.
    /// </summary>
    public List<cs.TerrainDifficult> GetSingleChooseList(int areaId)
    {
        List<cs.TerrainDifficult> chooseList;
        m_chooseLists.TryGetValue(areaId, out chooseList);
        return chooseList;
    }

    /// <summary>
    /// Without a stored choice, the area's first configured difficulty.
    /// </summary>
    public int GetCurrentChooseDifficulty(int areaId)
    {
        List<cs.TerrainDifficult> chooseList = GetSingleChooseList(areaId);
        if (chooseList != null && chooseList.Count > 0)
        {
            return chooseList[0].DifficultId;
        }
        return ResBinData.Instance.GetAreaListById(areaId)[0].areaLv;
    }

    /// <summary>
    /// Without a stored choice, AI 1.
    /// </summary>
    public int GetCurrentChooseAI(int areaId)
    {
        List<cs.TerrainDifficult> chooseList = GetSingleChooseList(areaId);
        if (chooseList != null && chooseList.Count > 0 && chooseList[0].UnlockAI.Count > 0)
        {
            return chooseList[0].UnlockAI[0];
        }
        return 1;
    }

    /// <summary>
    /// Takes the unlocked difficulties of an area; the highest sets the cost ceiling.
    /// </summary>
    public void SetMaxDifficulty(int areaId, List<cs.TerrainDifficult> unlockList)
    {
        int max = 0;
        foreach (cs.TerrainDifficult item in unlockList)
        {
            if (item.DifficultId > max)
            {
                max = item.DifficultId;
            }
        }
        if (max > 0)
        {
            UpdateMapCostMaxByDifficulty(areaId, max);
        }
    }

    /// <summary>
    /// The defence-cost ceiling of an area grows with its highest unlocked difficulty: one default
    /// map cost per difficulty.
    /// </summary>
    public void UpdateMapCostMaxByDifficulty(int areaId, int difficulty)
    {
        int costMax = PlayerProgression.Instance.DefaultMapCost * difficulty;
        m_costMax[areaId] = costMax;
        AreaUIRootManager area = GetArea(areaId);
        if (area != null)
        {
            area.UpdateMapCostMax(costMax);
        }
    }

    /// <summary>
    /// Shows the area's current defence cost; false when it is over the ceiling.
    /// </summary>
    public bool UpdateMapCost(int areaId, int count)
    {
        AreaUIRootManager area = GetArea(areaId);
        if (area != null)
        {
            return area.UpdateMapCost(count);
        }
        return count <= GetMapCostMax2(areaId);
    }

    /// <summary>
    /// The ceiling shown by the area's cost label.
    /// </summary>
    public int GetMapCostMax(int areaId)
    {
        AreaUIRootManager area = GetArea(areaId);
        if (area != null)
        {
            return area.GetMapCostMax(areaId);
        }
        return GetMapCostMax2(areaId);
    }

    /// <summary>
    /// The stored ceiling, also known while the area UI is not built (thumbnail view).
    /// </summary>
    public int GetMapCostMax2(int areaId)
    {
        int costMax;
        m_costMax.TryGetValue(areaId, out costMax);
        return costMax;
    }

    public void SetDifficultyButtonsClick(bool canClick)
    {
        foreach (AreaUIRootManager area in Object.FindObjectsOfType<AreaUIRootManager>())
        {
            area.SetDiffButtonClick(canClick);
        }
    }

    public void SetTrainingButtonClick(bool canClick)
    {
        foreach (AreaUIRootManager area in Object.FindObjectsOfType<AreaUIRootManager>())
        {
            area.SetTrainingButtonClick(canClick);
        }
    }

    /// <summary>
    /// Unlock conditions are costs "kind_currency_amount" (currency 1 diamond, 2 gold, 3 stone,
    /// 4 steel). lockResource is the cost to show; true when the player can pay every cost.
    /// </summary>
    public bool CheckConditions(List<string> conditionList, out string lockTips, out string lockResource)
    {
        lockTips = null;
        lockResource = null;
        bool canBuy = true;
        foreach (string condition in conditionList)
        {
            string[] parts = condition.Split('_');
            if (parts.Length < 3)
            {
                continue;
            }
            lockResource = condition;
            if (GetCurrency(int.Parse(parts[1])) < int.Parse(parts[2]))
            {
                canBuy = false;
            }
        }
        return canBuy;
    }

    private int GetCurrency(int type)
    {
        ItemData itemData = DataCenter.Instance.itemData;
        switch (type)
        {
            case 1: return itemData.Diamond;
            case 2: return itemData.Gold;
            case 3: return itemData.Stone;
            case 4: return itemData.Steel;
        }
        return 0;
    }

    /// <summary>
    /// Unlocks the next difficulty of an area (the server takes the cost when costFlag is 1).
    /// </summary>
    public void GetDataFormUnLockDifficulty(int areaId, int areaLv, int costFlag)
    {
        cs.CSUnLockAreaDiffcultyReq req = new cs.CSUnLockAreaDiffcultyReq();
        req.AreaID = areaId;
        req.CostFlag = costFlag;
        GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_UNLOCK_AREA_DIFFCULTY_REQ, req, OnUnlockDifficulty, string.Empty);
    }

    /// <summary>
    /// Unlocks an AI level of the area's difficulty.
    /// </summary>
    public void GetDataFormUnLockLevel(int areaId, int areaLv, int aiId, int costFlag)
    {
        cs.CSUnLockAreaAiReq req = new cs.CSUnLockAreaAiReq();
        req.AreaID = areaId;
        req.Ai = aiId;
        req.CostFlag = costFlag;
        GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_UNLOCK_AREA_AI_REQ, req, OnUnlockLevel, string.Empty);
    }

    void OnUnlockDifficulty(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (Util.IsNetworkSuccess(result))
        {
            cs.CSUnLockAreaDiffcultyRes res = Network.PackCodec.Deserialize<cs.CSUnLockAreaDiffcultyRes>(RecvMsg);
            RefreshUnlocked(res.UnlockArea);
        }
        else
        {
            UnityEngine.Logger.LogWarning("Unlock area difficulty failed: " + result);
        }
    }

    void OnUnlockLevel(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (Util.IsNetworkSuccess(result))
        {
            cs.CSUnLockAreaAiRes res = Network.PackCodec.Deserialize<cs.CSUnLockAreaAiRes>(RecvMsg);
            RefreshUnlocked(res.UnlockArea);
        }
        else
        {
            UnityEngine.Logger.LogWarning("Unlock area AI failed: " + result);
        }
    }

    /// <summary>
    /// The reply lists the areas with their unlocked difficulties after the unlock: the open
    /// selectors and cost ceilings follow it. A selector not shown yet has no manager until it
    /// starts; a click on it asks for its area's unlocks.
    /// </summary>
    private void RefreshUnlocked(List<cs.TerritoryArea> areas)
    {
        foreach (cs.TerritoryArea territory in areas)
        {
            AreaUIRootManager area = GetArea(territory.AreaId);
            if (area != null && area.diffSelector.GetComponentInChildren<ShowDifficultySelector>(true).manager != null)
            {
                area.SetData(territory.UnlockDifficult, GetSingleChooseList(territory.AreaId), true);
            }
            SetMaxDifficulty(territory.AreaId, territory.UnlockDifficult);
        }
    }

    private AreaUIRootManager GetArea(int areaId)
    {
        foreach (AreaUIRootManager area in Object.FindObjectsOfType<AreaUIRootManager>())
        {
            if (area.AreaId == areaId)
            {
                return area;
            }
        }
        return null;
    }
}
