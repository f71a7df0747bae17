/*
 * Builds and holds the tech tree: a lab per building type, each split into types, branches and
 * spot nodes, plus a flat map from tech id to node. InitTechStructure builds the structure once
 * from the config table. CallTechTreeInfo then asks the server for the player's progress, and
 * ReceiveTechTree pushes each entry into its node and broadcasts the overall state. Nodes call
 * back into this system for modifier and prerequisite lookups.
 */
using System.Collections.Generic;
using Framework;
using Network;
using cs;
using dataconfig;

public class TechTreeSystem:IInitializeable
{
    private const uint CmdGetTechTreeInfo = 10501u;

    /// <summary>
    /// Guards InitTechStructure so the tree is built only once; a second CreateTechLab over the
    /// same table would hit duplicate keys in Dictionary.Add and throw.
    /// </summary>
    public bool m_isInitialize = false;


    // 总科技
    public Dictionary<BuildingType ,TechLab> m_techTreeDic = new Dictionary<BuildingType,TechLab>();

    //从科技节点ID映射树节点
    public Dictionary<int, TechNode> m_noods = new Dictionary<int, TechNode>();

    public void Initialize()
    {

    }

    public void UnInitialize()
    {

    }

    /// 拿到科技树结构表格
    public void InitTechStructure()
    {
        //创建数据
        if (m_isInitialize == false)
        {
            BaseTechTreeArray techTreeArray = ResBinData.Instance.GetBaseTTArray();
            CreateTechLab(techTreeArray);
            m_isInitialize = true;
        }
    }

    public void CallTechTreeInfo() {
        CSGetTechTreeInfoReq req = new CSGetTechTreeInfoReq();
        GameKernel.Get<BussicnessServer>().SendMsg(CmdGetTechTreeInfo, req, ReceiveTechTree, string.Empty);
    }

    /// <summary>
    /// Walks the rows once, comparing each with the lab, type, branch and spot ids of the current
    /// group. A change at one level starts new containers for that level and every level below it,
    /// so rows must be grouped contiguously by lab, type, branch and spot. A lab id or a
    /// node-starting tech id seen a second time makes Dictionary.Add throw.
    /// </summary>
    public void CreateTechLab(BaseTechTreeArray baseArr)
    {
        if (baseArr.items.Count == 0)
        {
            return;
        }
        int currentL = baseArr.items[0].techtree_id;
        int currentT = baseArr.items[0].tech_typeId;
        int currentB = baseArr.items[0].tech_branchId;
        int currentS = baseArr.items[0].tech_spotId;

     
            // The first row's containers are built before the loop; the loop then visits that row
            // again, finds every id matching, and adds it as level data to this node.
            TechNode node = new TechNode();
            // Nodes are keyed by the tech_id of the row that starts their spot.
            m_noods.Add(baseArr.items[0].tech_id, node);
            TechBranch branch = new TechBranch();
            branch.Sons.Add(node);
            TechType type = new TechType();
            type.Sons.Add(branch);
            TechLab l = new TechLab();
            l.Sons.Add(type);
            m_techTreeDic.Add((BuildingType)(currentL), l);
        
           foreach (BaseTechTree data in baseArr.items) {
            if (data.techtree_id == currentL)
            {
                if (data.tech_typeId == currentT)
                {
                    if (data.tech_branchId == currentB)
                    {
                        // Same spot, so the row is another level of the current node.
                        if (data.tech_spotId == currentS)
                        {
                            node.AddLvData(data);
                        }
                        else {
                            currentS = data.tech_spotId;
                            node = new TechNode();
                            m_noods.Add(data.tech_id, node);
                            node.AddLvData(data);        
                            branch.Sons.Add(node);
                        }
                    }
                    else {
                        currentS = data.tech_spotId;
                        node = new TechNode();
                        m_noods.Add(data.tech_id, node);
                        node.AddLvData(data);  
                        currentB = data.tech_branchId;
                        branch = new TechBranch();
                        branch.Sons.Add(node);
                       type.Sons.Add(branch);
                    }

                }
                else {
                    currentS = data.tech_spotId;
                    node = new TechNode();
                    m_noods.Add(data.tech_id, node);
                    node.AddLvData(data);  
                    currentB = data.tech_branchId;
                    branch = new TechBranch();
                    branch.Sons.Add(node);
                    currentT = data.tech_typeId;
                    type = new TechType();
                    type.Sons.Add(branch);
                    l.Sons.Add(type);
                }
            }
            else {
                // New lab: every container is new, and the lab is registered under its building
                // type.
                currentS = data.tech_spotId;
                node = new TechNode();
                m_noods.Add(data.tech_id, node);
                node.AddLvData(data);  
                currentB = data.tech_branchId;
                branch = new TechBranch();
                branch.Sons.Add(node);
                currentT = data.tech_typeId;
                type = new TechType();
                type.Sons.Add(branch);
                currentL = data.techtree_id;
                l = new TechLab();
                l.Sons.Add(type);
                m_techTreeDic.Add((BuildingType)(currentL), l);
            }
            
        }       
    }

    /// <summary>
    /// Entries whose TechKey has no node are skipped. Both broadcasts run on any successful reply,
    /// even when the list is empty or missing.
    /// </summary>
    public void ReceiveTechTree(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetTechTreeInfoRes data= PackCodec.Deserialize<CSGetTechTreeInfoRes>(RecvMsg);

            if (data.PlayerTechInfo != null) {
                for (int i = 0; i < data.PlayerTechInfo.Count; i++) {

                    if (m_noods.ContainsKey(data.PlayerTechInfo[i].TechKey))
                    {
                        TechInfo info = data.PlayerTechInfo[i];
                        m_noods[info.TechKey].Refresh(info.TechLevel, info.RemainTime);
                    }
                   
                }
 
            }
         
            Messenger.Broadcast("MSG_TECHTREE_UPDATEINFO");

            SendTechTreeTotalState();
        }
    }

    //清空科技
    public void ResetTechTree() {
        // Re-runs InitTechNode on every node, which rereads level-1 data, recomputes next-level
        // requirements from each node's current level and removes running timers.
        foreach (var item in m_noods)
        {
            item.Value.InitTechNode();
        }  
    }


    //發送科技樹總體狀態
    public void SendTechTreeTotalState() {
        // Listeners get a new list holding the nodes, not the dictionary's value collection.
        List<TechNode> nodes = new List<TechNode>(m_noods.Values);
        Messenger.Broadcast<List<TechNode>>("MSG_TECHTREENEW_TOTALSTATE", nodes);
    }

    //根據科技Id 獲取節點信息
    public TechNode GetTechNodeByTechId(int TechId)
    {
        if (m_noods.ContainsKey(TechId))
        {
            return m_noods[TechId];
        }
        return null;
    }

    public TechLab GetLabByType(BuildingType type)
    {
        if (m_techTreeDic.ContainsKey(type))
        {
            return m_techTreeDic[type];
        }
        return null;
    }

    /// <summary>
    /// Searches depth-first through types, branches and nodes and returns the first node with a
    /// running timer, or null when the lab is unknown or nothing is being researched.
    /// </summary>
    public TechNode GetCurUpgradTechByLab(BuildingType type)
    {
        if (m_techTreeDic.ContainsKey(type))
        {
            TechLab lab = m_techTreeDic[type];
            for (int j = 0; j < lab.Sons.Count; j++)
            {
                TechType brach = lab.Sons[j];

                for (int p = 0; p < brach.Sons.Count; p++)
                {
                    TechBranch tech = brach.Sons[p];
                    for (int k = 0; k < tech.Sons.Count; k++)
                    {
                        TechNode node = tech.Sons[k];
                        if (node.IsUpgrading())
                        {
                            return node;
                        }
                    }
                }
            }
        }
        return null;
    }

}
