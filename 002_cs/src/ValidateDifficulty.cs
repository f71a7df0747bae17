/*
 * On click, asks the server to switch an area to the stored difficulty and AI. Only after a
 * successful reply does it record that choice in TerritoryUIRootMgr and update the territory map.
 * It then closes the selector whose validate button is this object. SetData must run before the
 * click, because both the request and the reply handler read the stored fields.
 */
using System.Collections.Generic;
using Framework;
using UnityEngine;

/// <summary>
/// Validate button of the difficulty selector: switches the area to the chosen difficulty and AI
/// level (already unlocked), then closes the selector.
/// </summary>
public class ValidateDifficulty : MonoBehaviour
{
    private int m_areaId;
    private int m_areaLv;
    private int m_aiId;

    public void SetData(int areaId, int areaLv, int aiId)
    {
        m_areaId = areaId;
        m_areaLv = areaLv;
        m_aiId = aiId;
    }

    void OnClick()
    {
        cs.CSChangeAreaReq req = new cs.CSChangeAreaReq();
        req.CurArea = m_areaId;
        req.CurAI = m_aiId;
        // Only the area and the AI go to the server; m_areaLv is used only in the reply handler
        // below.
        GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_CHANGE_AREA_REQ, req, OnChangeArea, string.Empty);
    }

    void OnChangeArea(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (!Util.IsNetworkSuccess(result))
        {
            UnityEngine.Logger.LogWarning("Change area failed: " + result);
            return;
        }

        cs.TerrainDifficult choice = new cs.TerrainDifficult();
        choice.DifficultId = m_areaLv;
        choice.UnlockAI.Add(m_aiId);
        List<cs.TerrainDifficult> chooseList = new List<cs.TerrainDifficult>();
        chooseList.Add(choice);
        GameKernel.Get<TerritoryUIRootMgr>().SetAllChooseList(m_areaId, chooseList);

        MapController.Instance.GetManager<TerritoriesMgr>().ChangeTerrainDiffcultyAndAI(m_areaId, m_areaLv, m_aiId);

        // Only the selector that owns this button is updated and closed, and the loop stops at the
        // first match.
        foreach (ShowDifficultySelector selector in Object.FindObjectsOfType<ShowDifficultySelector>())
        {
            if (selector.ValidateButton == gameObject)
            {
                selector.SetData(null, chooseList);
                selector.manager.ShowCloseAnimation(gameObject, selector);
                break;
            }
        }
    }
}
