/*
 * Shows a board previewing up to eight soldiers of an AI-defended level, and collapses or reopens
 * it on click. RefershAISprite finds the level from the area, difficulty and AI IDs, sizes the
 * board, fills slots previewSoldier1 to previewSoldier8, and in opponent preview labels each slot
 * with a level from the map's defender list. The view is hidden when there are no soldiers or the
 * map thumbnail is off.
 */
using UnityEngine;

public class PreviewAIMgr : MonoBehaviour
{
    /// <summary>
    /// Number of slots filled, capped at 8.
    /// </summary>
    public int m_soldierCount;
    private bool m_isShow = true;
    /// <summary>
    /// init
    /// </summary> 
    void Start()
    {
    }


    void Update()
    {
    }
    /// <summary>
    /// Flips between collapsed and open, based on m_isShow.
    /// </summary>
    public void ClickPreviewAIButton()
    {
        if (m_isShow)
        {
            HideAllUI();
        }
        else
        {
            ShowAllUI();
        }
    }

    void HideAllUI()
    {
        m_isShow = false;
        Transform previewBoard = transform.Find("previewBoard");
        // Scaling x to 0 over 0.2 s collapses the board sideways while keeping its height.
        TweenScale.Begin(previewBoard.gameObject, 0.2f, new Vector3(0, 1, 1));
    }
    void ShowAllUI()
    {
        m_isShow = true;
        Transform previewBoard = transform.Find("previewBoard");
        TweenScale.Begin(previewBoard.gameObject, 0.2f, new Vector3(1, 1, 1));
    }

    public void RefershAISprite(int areaID, int difficultyID, int AIID)
    {
        Transform previewBoard = transform.Find("previewBoard");
        UISprite board = previewBoard.GetComponent<UISprite>();

        int levelID = ResBinData.Instance.GetAreaAIConfig(areaID, difficultyID, AIID).levelId;
        System.Collections.Generic.List<int> soldierIDs = ResBinData.Instance.GetLevelInfoByID(levelID).previewAISoldier;
        m_soldierCount = soldierIDs.Count;

        if (m_soldierCount == 0 || !Framework.GameKernel.Get<MapThumbController>().isThumb)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }

        // Only the first eight IDs are shown; any extra IDs are logged and skipped.
        if (soldierIDs.Count > 8)
        {
            UnityEngine.Logger.LogError("配表士兵预览数量大于8");
            m_soldierCount = 8;
        }

        // Width grows by 30 per column, up to 4 columns: 3 soldiers give 115, and 6 give 145.
        int col_count = soldierIDs.Count;
        if (col_count > 4)
        {
            col_count = 4;
        }
        board.width = 25 + col_count * 30;
        // Integer division adds a row: 1–4 soldiers give height 50, and 5–8 give 90.
        board.height = 50 + m_soldierCount / 5 * 40;

        // All eight slots are visited, so slots left over from an earlier call are hidden.
        for (int i = 1; i <= 8; i++)
        {
            GameObject soldierGo = previewBoard.Find("previewSoldier" + i.ToString()).gameObject;
            if (i <= m_soldierCount)
            {
                soldierGo.SetActive(true);
                UISprite soldierIcon = soldierGo.transform.Find("solderIcon").GetComponent<UISprite>();
                PreviewSoldierEvent ev = soldierGo.transform.Find("solderIcon").GetComponent<PreviewSoldierEvent>();
                ev.SoldierID = soldierIDs[i - 1];
                soldierIcon.spriteName = ResBinData.Instance.GetCorpsConfig(soldierIDs[i - 1], 1).thumbName;
                soldierIcon.MakePixelPerfect();
                // MakePixelPerfect restores the sprite's native size before the 0.2 scale shrinks
                // it.
                soldierIcon.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

				//pvp 状态下，敌方部队展示士兵等级
                if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PreviewOpponentPlayer)
                {
                    UILabel soldierLevelLabel = soldierGo.transform.Find("solderLevel/soldierLevelLabel").GetComponent<UILabel>();
                    soldierLevelLabel.transform.parent.gameObject.SetActive(true);
                    soldierLevelLabel.text = GetSoldierLevel(ev.SoldierID).ToString();
                }

            }
            else
            {
                soldierGo.SetActive(false);
            }

        }
    }


    /// <summary>
    /// 根据士兵ID，获取士兵等级
    /// </summary>
    /// <param name="soldierID"></param>
    /// <returns></returns>
    int GetSoldierLevel(int soldierID)
    {
        // Returns the level of the first defender with a matching ID, or 1 when none matches.
        for (int i = 0; i < MapController.Instance.curDefenderSoldierInfo.Count;i++ )
        {
            int curSoldierID = MapController.Instance.curDefenderSoldierInfo[i].SolderId;
            if (curSoldierID == soldierID)
            {
                return MapController.Instance.curDefenderSoldierInfo[i].SolderLevel;
            }
        }
        return 1;
    }



}
