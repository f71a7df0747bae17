/*
 * Prices and requests an unlock for one area. SetLevelData stores the area, difficulty and AI id
 * and checks the matching conditions through TerritoryUIRootMgr, which yields canBuy, a tip and a
 * resource cost. The cost picks a money icon and a red or white count. A click then either shows
 * the tip or requests the unlock: the next difficulty when AiId is -1, otherwise that AI level.
 */
using UnityEngine;
using System.Collections.Generic;

public class TerritoryPrice : MonoBehaviour
{
    public GameObject[] moneyList;
    public GameObject Prise;
    public UILabel LbCount;

    public GameObject Condition;

    public GameObject MaxLevelLabel;
    public List<string> conditionList = new List<string>();

    public ShowDifficultySelector DifficultySelector;

    public int AreaId;

    public int AreaLv;

    public int AiId;

    /// <summary>
    /// Result of the last condition check. The max-difficulty case leaves it unchanged and disables
    /// the collider instead.
    /// </summary>
    private bool canBuy = false;

    private string lockTips;

    /// <summary>
    /// Resource type codes, read from the second '_'-separated field of the cost string.
    /// </summary>
    private enum currResType
    {
        Diamond = 1,
        Gold    = 2,
        Stone   = 3,
        Steel   = 4
    }

    public void OnClick()
    {
        Debug.Log("AreaId:  " + AreaId + "  ,  AreaLv:  " + AreaLv +"  ,  AiId:  " + AiId);

        AudioController.Play("upgrade_territory");

        // Without permission, it shows the tip from the last check when there is one and sends no
        // request.
        if (!canBuy)
        {
            //弹出提示不能领取
            if (lockTips != null)
            {
                MessageTips.CreateWarningTips(lockTips, null);
            }
            return;
        }
        // -1 marks a difficulty unlock for AreaLv; otherwise AiId is unlocked within AreaLv.
        if (AiId == -1)
        {
            Framework.GameKernel.Get<TerritoryUIRootMgr>().GetDataFormUnLockDifficulty(AreaId, AreaLv, 1);
        }
        else
        {
           Framework.GameKernel.Get<TerritoryUIRootMgr>().GetDataFormUnLockLevel(AreaId, AreaLv, AiId, 1);
        }
       
    }

    public void SetConditions(int areaId, int areaLv, int aiId)
    {
        // Difficulty unlock: the conditions come from the config of the next difficulty, areaLv +
        // 1.
        if (aiId == -1)//解锁难度
        {
            MaxLevelLabel.SetActive(false);

            List<dataconfig.AreaLevelConfig> dataList = ResBinData.Instance.GetAreaListById(areaId);

            // Highest areaLv configured for the area, at least 1. For example, configs at levels
            // 1, 2 and 3 give 3, so areaLv 3 takes the max branch.
            int maxi = 1;
            for (int i = 0; i < dataList.Count; i++)
            {
                if (maxi < dataList[i].areaLv)
                {
                    maxi = dataList[i].areaLv;
                }
            }

            if (areaLv + 1 <= maxi)
            {
                dataconfig.AreaLevelConfig data = ResBinData.Instance.GetAreaConfigByIdAndLv(areaId, areaLv + 1);

                List<string> conditionList = data.lvCondition;


                string lockResource = string.Empty;
                canBuy = Framework.GameKernel.Get<TerritoryUIRootMgr>().CheckConditions(conditionList, out lockTips, out lockResource);

                // The cost string is split on '_': field 1 is the resource type and field 2 the
                // amount. For example, fields [.., 2, 500] check Gold against 500, show "500" in
                // red if short, and activate only moneyList[1].
                if (lockResource != null)
                {
                    string[] list = lockResource.Split('_');
                    bool flag = CheckTheCurrRes(int.Parse(list[1]), int.Parse(list[2]));
                    if (flag)
                    {
                        LbCount.color = Color.white;
                    }
                    else
                    {
                        LbCount.color = Color.red;
                    }

                    LbCount.text = list[2];

                    for (int i = 0; i < moneyList.Length; i++)
                    {
                        if (i == int.Parse((lockResource.Split('_'))[1]) - 1)
                        {
                            moneyList[i].SetActive(true);
                        }
                        else
                        {
                            moneyList[i].SetActive(false);
                        }
                    }
                }
            }
            else if (areaLv + 1 > maxi)
            {
                // No further difficulty exists: it hides the cost, shows the max label and
                // disables the collider so clicks stop.
                for (int i = 0; i < moneyList.Length; i++)
                {
                    moneyList[i].gameObject.SetActive(false);
                }
                LbCount.gameObject.SetActive(false);

                MaxLevelLabel.SetActive(true);

                GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            // Re-enables the count and the collider that an earlier max-difficulty call may have
            // turned off.
            LbCount.gameObject.SetActive(true);
            MaxLevelLabel.SetActive(false);
            GetComponent<BoxCollider>().enabled = true;
            // Level unlock: the conditions come from the AI config of this exact level.
            dataconfig.AreaAiConfig data = ResBinData.Instance.GetAreaAIConfig(areaId, areaLv, aiId);
            List<string> conditionList = data.levelCondition;

            string lockResource = string.Empty;
            canBuy = Framework.GameKernel.Get<TerritoryUIRootMgr>().CheckConditions(conditionList, out lockTips, out lockResource);

            if (lockResource != null)
            {
                string[] list = lockResource.Split('_');
                bool flag = CheckTheCurrRes(int.Parse(list[1]), int.Parse(list[2]));
                if (flag)
                {
                    LbCount.color = Color.white;
                }
                else
                {
                    LbCount.color = Color.red;
                }
                LbCount.text = list[2];
                for (int i = 0; i < moneyList.Length; i++)
                {

                    if (i == int.Parse((lockResource.Split('_'))[1]) - 1)
                    {
                        moneyList[i].SetActive(true);
                    }
                    else
                    {
                        moneyList[i].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares the player's stock of the given type with count; unknown types return false.
    /// </summary>
    public bool CheckTheCurrRes(int type, int count)
    {
        bool flag = false;
        switch (type)
        {
            case (int)currResType.Diamond:
                if (DataCenter.Instance.itemData.Diamond >= count)
                {
                    flag = true;
                }
                break;
            case (int)currResType.Gold:
                if (DataCenter.Instance.itemData.Gold >= count)
                {
                    flag = true;
                }
                break;
            case (int)currResType.Stone:
                if (DataCenter.Instance.itemData.Stone >= count)
                {
                    flag = true;
                }
                break;
            case (int)currResType.Steel:
                if (DataCenter.Instance.itemData.Steel >= count)
                {
                    flag = true;
                }
                break;
            default:
                break;
        }
        return flag;
    }

    /// <summary>
    /// Stores the values OnClick will send, then refreshes the display through SetConditions.
    /// </summary>
    public void SetLevelData(int areaId, int areaLv, int aiId)
    {
        this.AreaId = areaId;
        this.AreaLv = areaLv;
        this.AiId = aiId;
        SetConditions(areaId, areaLv, aiId);
    }
}
