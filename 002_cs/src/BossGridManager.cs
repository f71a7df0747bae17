/*
 * Drives the boss list. ShowCategory records the category and requests the boss list from the
 * business server. The reply callback rebuilds bossInfoList from the response and keeps one
 * BossUIContainer per boss ID. Containers are cached by ID across refreshes: they are reused and
 * re-initialised when an ID comes back, instantiated from the BossBoard prefab when an ID is new,
 * and hidden when an ID is absent from the latest list. The grid is then flagged to reposition.
 */
using System.Collections.Generic;
using UnityEngine;
using dataconfig;
using cs;
using Network;

public class BossGridManager : MonoBehaviour
{
    public Dictionary<string, BossUIContainer> Containers;
    public BossCatergoryButton AttBtn;
    public List<BossInfo> bossInfoList;
    public GameObject BossBoard;


    public BossCat currentCat;  // 当前类别，Att，Def等等，每次转换类型，都会设置为category
    /// <summary>
    /// Awake creates both collections, so ShowCategory and the reply callback depend on Awake
    /// having run first.
    /// </summary>
    private void Awake()
    {
        Containers = new Dictionary<string, BossUIContainer>();
        bossInfoList = new List<BossInfo>();
    }

    public void ShowCategory(BossCat category)
    {
        UIDraggablePanel p = this.gameObject.GetComponentInParent<UIDraggablePanel>();
        // Without a draggable panel above this object, nothing is requested or redrawn.
        if (p == null) return;

        AttBtn.SetActive(category == BossCat.Attack);

        BuildAchievementView(category);
        // Repositioning and ResetPosition happen before the asynchronous reply arrives;
        // RefreshBossListView flags the grid again once the boards change.
        GetComponent<UIGrid>().repositionNow = true;
        p.ResetPosition();
    }

    private void BuildAchievementView(BossCat category)
    {
        currentCat = category;
        GetBossListInfo();
    }

    public void GetBossListInfo()
    {
        CSGetBossListInfoReq msg = new CSGetBossListInfoReq();
        Framework.GameKernel.Get<BussicnessServer>().SendMsg(10623u, msg, ReceiveGetBossListInfo, string.Empty);
    }

    private void ReceiveGetBossListInfo(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            // Only a successful reply clears the list; on failure the previous bosses and boards
            // stay as they were.
            bossInfoList.Clear();
            CSGetBossListInfoRes Proto = PackCodec.Deserialize<CSGetBossListInfoRes>(RecvMsg);
            foreach (CSPlayerBossInfo info in Proto.PlayerBossInfo)
            {
                BossInfo b = new BossInfo();
                b.createByBossInfo(info);
                bossInfoList.Add(b);

            }
            RefreshBossListView();
        }
        else
        {
            Logger.LogError("recieve boss list failed : " + result.ToString(), LogLevel.Error, "NONE");
        }
    }

    private void RefreshBossListView()
    {
        for (int i = 0; i < bossInfoList.Count; i++)
        {
            BossInfo b = bossInfoList[i];
            BossUIContainer container;
            if (Containers.ContainsKey(b.ID))
            {
                container = Containers[b.ID];
                container.bossInfo = b;
                container.Initialise();
            }
            else
            {
				GameObject battleBoard = Instantiate (BossBoard) as GameObject;
                battleBoard.SetParentNGUI(gameObject);
                battleBoard.transform.localPosition = Vector3.zero;
                battleBoard.name = string.Format("BossBoard({0})", b.ID);
                container = battleBoard.GetComponent<BossUIContainer>();
                container.bossInfo = b;
                Containers.Add(b.ID, container);
                container.Initialise();
            }
            // Sibling order follows the server order, so the UIGrid lays the boards out in list
            // order; for example, the third boss goes to index 2.
            container.transform.SetSiblingIndex(i);
            container.gameObject.SetActive(true);
        }
        foreach (KeyValuePair<string, BossUIContainer> kv in Containers)
        {
            // Boards for IDs missing from the latest reply are hidden, not destroyed, so they can
            // be reused if the ID returns.
            if (!bossInfoList.Exists(x => x.ID == kv.Key))
                kv.Value.gameObject.SetActive(false);
        }
        GetComponent<UIGrid>().repositionNow = true;
    }

    public void VerifyUnlockedAchievment()
    {
        AttBtn.VerifyUnlockedAchievments();
    }
}
