/*
 * Represents one research spot of the tech tree: it collects the per-level config rows for that
 * spot, tracks the player's current level and a running research timer, and exchanges refresh and
 * speed-up messages with the server. TechTreeSystem feeds rows in through AddLvData, which calls
 * InitTechNode once the max-level row arrives. InitTechNode copies the level-1 row's display
 * fields and stores the system reference that the cost and time lookups need. Server data reaches
 * the node through Refresh, which sets the level, rebuilds the next-level requirements, starts or
 * stops the timer and broadcasts an update. When the timer ends the node asks the server for its
 * state, and both that reply and the speed-up reply land in RefreshReceive.
 */
using Framework;
using Network;
using System.Collections.Generic;
using UnityEngine;
using cs;
using dataconfig;
using Debug = UnityEngine.Logger;

public class TechNode{
    private const uint CmdRefreshTechInfo = 10503u;
    private const uint CmdRapidUpgradeTech = 10507u;

    public int m_techId;
    public int m_labId;        
	public int m_techTypeId;
	public string m_techTypeNameKey;
	public int m_branchId;
	public string m_branchNameKey;
    public string m_branchIconImg;
    public int m_spotId;
    public Color m_color;
    public string m_nameKey;
    public string m_imgIcon;
    /// <summary>
    /// Player's level in this tech, where 0 means not yet unlocked; it keeps its default until
    /// Refresh sets it.
    /// </summary>
    public int m_curLv;
    public int m_maxLv;
    public string m_decKey;
    public string m_curLvDecKey=string.Empty;
    /// <summary>
    /// The fields from here through m_studyTime describe the step to level m_curLv + 1 and are
    /// filled by RefreshTechNode; at max level they keep the last next-level values.
    /// </summary>
    public int m_needBuildId;
    public int m_needBuildLv;
    public int m_preTechId;
    public int m_preTechLv;
    public int m_useCoin;
    public float m_studyTime;
    public int m_attriCount;

    //timepro
    
    public TimeProgress timePro;

    /// <summary>
    /// Set only in InitTechNode; realCost and realTime go through GetRealNumByUniqNo, which reads
    /// it, so they need InitTechNode to have run first.
    /// </summary>
    private TechTreeSystem sys;

    /// <summary>
    /// Config rows of this spot, one per level; a level lookup returns the first row whose level
    /// matches, or null.
    /// </summary>
    public List<BaseTechTree> Sons=new List<BaseTechTree>();

    public int realCost
    {
        // Gold cost after any cost-reduction tech the player owns; the float result is truncated
        // to int.
        get { return (int)GetRealNumByUniqNo(Enum_define.EN_techNo.DecreaseTechUseCoin, m_useCoin+0.1f); }
    }
    public float realTime
    {
        get { return GetRealNumByUniqNo(Enum_define.EN_techNo.DecreaseTechStudyTime, m_studyTime); }
    }
    public int preBuildLv
    {
        // The player's level of the required building, or 0 when GetPreBuild finds no config for
        // m_needBuildId.
        get { if (GetPreBuild() != null) { int lv = DataCenter.Instance.GetBuilding(m_needBuildId); return lv; } return 0; }
    }

    public TechNode(){
		
    }

    #region data
    
    /// <summary>
    /// Copies the level-1 row's identity and display fields, refreshes the requirements for the
    /// current level and removes any running timer. It needs the level-1 row already in Sons, so a
    /// spot's level-1 row must be added before its max-level row.
    /// </summary>
    public void InitTechNode()
    {
        BaseTechTree data = GetDataByLv(1);
        if (data != null)
        {
            sys = Framework.GameKernel.Get<TechTreeSystem>();
            m_techId = data.tech_id;
            m_nameKey = data.Tech_name;
            m_imgIcon = data.img_icon;
            m_color = new Color(data.tech_rgb[0], data.tech_rgb[1], data.tech_rgb[2]);
            m_labId = data.techtree_id;
            m_techTypeId = data.tech_typeId;
            m_branchId = data.tech_branchId;
            m_spotId = data.tech_spotId;
            m_techTypeNameKey = data.Tech_typename;
            m_branchNameKey = data.Tech_branchname;
            m_branchIconImg = data.tech_branchIcon;
            m_maxLv = data.max_level;
            m_decKey = data.Tech_dec;

            RefreshTechNode();
            TimeProgress.Destroy(ref timePro);
        }
        else 
        {
            Debug.LogError("table is error"+data);
        }
    }

    public BaseTechTree GetDataByLv(int _lv)
    {
        return Sons.Find((item) => { return item.level == _lv; });
    }

    public void AddLvData(BaseTechTree baseTech)
    {
        this.Sons.Add(baseTech);
        if (baseTech.level > baseTech.max_level)
        {
            Debug.LogError("tech lvel is bigger than max level");
        }
        // A node is initialised when its max-level row arrives, so rows should reach it with the
        // max level last; rows added afterwards are stored but trigger no new init.
        if (baseTech.level == baseTech.max_level)
        {
            InitTechNode();
        }
    }
   

    /// <summary>
    /// Reads two rows: the current level for its description and attribute value, and the next
    /// level for prerequisites, gold and study time. Example: at m_curLv 2 the description comes
    /// from the level-2 row and the costs from the level-3 row; at level 0 there is no current row,
    /// so only next-level fields change, and at max level there is no next row, so the last costs
    /// stay.
    /// </summary>
    public void RefreshTechNode() {
        BaseTechTree curData = GetDataByLv(m_curLv);
        BaseTechTree nextData = GetDataByLv(m_curLv + 1);

        if (curData != null)
        {
            m_curLvDecKey = (m_curLv != 0) ? curData.Tech_lv_dec : string.Empty;
            m_attriCount = curData.attri_num;
        }
        
        if (nextData != null) {
            m_preTechId = nextData.pre_tech_id;
            m_preTechLv=nextData.pre_tech_lv;
            m_needBuildId = nextData.need_build_id;
            m_needBuildLv=nextData.need_build_level;
            m_useCoin = nextData.use_coin;
            m_studyTime = nextData.study_time;
        }
    }
    //實際需求數據
    private float GetRealNumByUniqNo(Enum_define.EN_techNo No, float baseValue)
    {
        float value = baseValue;
        BaseTechTree costConfig = ResBinData.Instance.GetBaseTTByUniqNo((int)No);
        if (costConfig != null && sys.m_noods.ContainsKey(costConfig.tech_id))
        {
            TechNode node = sys.m_noods[costConfig.tech_id];
            if (node != null && node.m_curLv > 0)
            {
                costConfig = ResBinData.Instance.GetBaseTTByIdAndLv(node.m_techId,node.m_curLv);
                value = (int)GameTools.GeneralFormula(baseValue, costConfig.attri_pos, costConfig.attri_realnum);
            }
        }
        return value;
    }
    //刷新科技數據
    public void Refresh(int level, float curTime)
    {
        if (curTime > 0)
        {
            if (timePro != null)
            {
                timePro.Reset(curTime);
            }
            else
            {
                timePro = TimeProgress.Create(curTime, this.realTime, new System.Action(OnTimeOver), true, true);
            }
        }
        else
        {
            TimeProgress.Destroy(ref timePro);
        }

        m_curLv = level;
        RefreshTechNode();

        Messenger.Broadcast("MSG_TECHTREE_UPDATEINFO");
    }
    #endregion

    #region network
    /// <summary>
    /// Returns false and does nothing when curTime is not positive. Otherwise it starts the timer
    /// at the unchanged level and broadcasts state 0 and the start-up time for this tech.
    /// </summary>
    public bool Upgrade(float curTime)
    {
        bool started = false;
        if (curTime > 0) {
            Refresh(this.m_curLv, curTime);

            Messenger.Broadcast<int, int>("MSG_TECHTREENEW_STATE", this.m_techId, 0);
            Messenger.Broadcast<int, int>("MSG_TECHTREE_STARTUP", this.m_techId, (int)curTime);
            started = true;
        }

        return started;
    }

    //倒計時結束  系統自動刷新
    public void OnTimeOver()
    {
        CSRefreshTechInfoReq req = new CSRefreshTechInfoReq();
        req.TechKey = m_techId.ToString();
        GameKernel.Get<BussicnessServer>().SendMsg(CmdRefreshTechInfo, req, RefreshReceive, string.Empty);
    }
     
    //刷新回執
    public void RefreshReceive(System.UInt32 cmdId, System.UInt32 uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            TechInfo res = null;

            if (cmdId == CmdRefreshTechInfo)
            {
                CSRefreshTechInfoRes data = PackCodec.Deserialize<CSRefreshTechInfoRes>(RecvMsg);
                res = data.PlayerTechInfo;
            }

            if (cmdId == CmdRapidUpgradeTech)
            {
                CSRapidupGradeTechRes data = PackCodec.Deserialize<CSRapidupGradeTechRes>(RecvMsg);
                res = data.PlayerTechInfo;
            }

            if (res != null)
            {
                int techId = res.TechKey;
                int curTime = res.RemainTime;
                int level = res.TechLevel;
                if (techId == this.m_techId)
                {
                    // The level is saved before Refresh so a rise can be detected, and only then
                    // are state 1, the tree-wide state and a completion tip sent. Example:
                    // processLv 3 and a reply at level 4 with RemainTime 0 stops the timer and
                    // shows the tip, while a reply still at level 3 only resyncs the timer.
                    int processLv = m_curLv;
                    //发送科技树状态
                    this.Refresh(level, curTime);
                    if (level > processLv)
                    {
                        Messenger.Broadcast<int, int>("MSG_TECHTREENEW_STATE", this.m_techId, 1);
                        sys.SendTechTreeTotalState();
                        MessageTips.CreateNormalTips(string.Format(GameTools.GetText("Tech5"), GameTools.GetText(this.m_nameKey),level), null);
                    }
                }
                else {
                    Debug.LogError("tech id error" + techId);
                }
            }    
        }
    }

    //加速
    public bool Rapid()
    {
        bool upgrading = false;

        if (IsUpgrading())
        {
            int diamond=AccelerateFormule.GetDiamondByFormule((int)timePro.m_curSec,AccelerateFormule.FormuleType.TechUpgrade);
            if (diamond>0)
            {
                MessageValidationDlg.CreatePayValidation(string.Empty, string.Format(GameTools.GetText("building14"), diamond, GameTools.GetText(this.m_nameKey)), MessageValidationDlg.PurchaseType.Diamond, diamond, SendRapidMsg, null, null);                
            }
            else
            {
                SendRapidMsg();
            }

            upgrading = true;
        }
        return upgrading;
    }

    public void SendRapidMsg()
    {
        // The reply is handled by RefreshReceive under the rapid-upgrade command id.
        CSRapidupGradeTechReq req = new CSRapidupGradeTechReq();
        req.TechKey = m_techId.ToString();
        GameKernel.Get<BussicnessServer>().SendMsg(CmdRapidUpgradeTech, req, RefreshReceive, string.Empty);
    }
    #endregion

    #region method
    //是否正在升級
    public bool IsUpgrading() {
     
        return timePro != null;
    }
    //該科技是否已解鎖
    public bool IsUnlock()
    {
        return m_curLv > 0;
    }

    public bool IsMaxLevel()
    {
        return m_curLv >= m_maxLv;
    }

    //前置科技是否满足
    public bool IsPreTechEnough()
    {
        // An m_preTechId of -1 means no prerequisite and passes regardless of the lookup;
        // otherwise the prerequisite node must exist and be at level m_preTechLv or higher.
        bool enough = false;
        TechNode preTech = GetPreTech();
        if (preTech != null  && preTech.m_curLv >= this.m_preTechLv)
        {
            enough = true;
        }

        if (m_preTechId == -1)
        {
            enough = true;
        }
        return enough;   
    }
    //前置建築是否满足
    public bool IsPreBuildEnough()
    {
        // An m_needBuildId of -1 means no building requirement and passes; otherwise the building
        // config must exist and the player's building level must reach m_needBuildLv.
        bool enough=false;
        BuildConfig preBuild = GetPreBuild();
        if (preBuild != null && this.preBuildLv >= m_needBuildLv)
        {
            enough = true;
        }

        if (m_needBuildId == -1)
        {
            enough = true;
        }
        return enough;
    }
    //金錢是否满足
    public bool IsMoneyEnough()
    {
        return (DataCenter.Instance.itemData.Gold >= (realCost));
    }

    /// <summary>
    /// Checks only the level cap and the two prerequisites; gold is checked separately by
    /// IsMoneyEnough.
    /// </summary>
    public bool IsCanUpgrade()
    {
        if (IsMaxLevel())
        {
            return false;
        }
        return IsPreTechEnough() && IsPreBuildEnough() ;
    }

    public TechNode GetPreTech()
    {
        return GameKernel.Get<TechTreeSystem>().GetTechNodeByTechId(m_preTechId);
    }

    public BuildConfig GetPreBuild()
    {
        // Maps the building id to its type and returns that type's level-1 config; an unknown id
        // logs an error and returns null.
        Building build=ResBinData.Instance.GetBuildingById(m_needBuildId);
        if (build != null) { 
           return ResBinData.Instance.GetBuildConfig(build.type, 1);
        }
        Debug.LogError("build is is error");
        return null;
    }
    #endregion

}
