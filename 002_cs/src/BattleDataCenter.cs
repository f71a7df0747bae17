/*
 * Holds shared battle state in one lazily created instance: the battle mode and opponent details,
 * alive and animation flags for key buildings, tech data cached for both sides, and the faction
 * and legion roster. LoadBattleTechInfo turns raw TechInfo lists into lookup tables that
 * GetTechLevel, GetCorpsLevel and GetCorpsAttributeNum then read, picking the player side or the
 * opponent side. Building flags are seeded by the Init methods and then changed through the Set
 * methods. The roster maps faction ids to BattleFieldPlayer records, and every ally or enemy query
 * compares legion ids. ClearBattleCache and ClearAllCache reset this state between battles, and
 * ClearLegionInfo resets the roster.
 */
using cs;
using dataconfig;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

//系统基地的Key都是1

public class BattleDataCenter
{
    /// <summary>
    /// ClearAllCache writes this value into CtrledPlayerFactionId and OpponentPlayerId, so -1 marks
    /// that no faction is assigned.
    /// </summary>
    public const int neutralFactionsId = -1;

    static BattleDataCenter s_instance = null;

    /// <summary>
    /// The constructor is private, so this getter is the only way to get an instance; it creates
    /// the instance on the first read.
    /// </summary>
    public static BattleDataCenter Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new BattleDataCenter();
            }
            return s_instance;
        }
    }


    public EnumBattleMode BattleMode { get; set; }

    public CoreplayWorkMode WorkMode { get ; set; }

    /// <summary>
    /// 是否是战斗模式，否的话，就是和教程建筑交互的模式
    /// </summary>
    public bool IsBattleMode { get; set; }


    /// <summary>
    /// Starts at 1, and neither clear method resets it.
    /// </summary>
    int m_battleLevel = 1;
    public int BattleLevel
    {
        get { return m_battleLevel; }
        set { m_battleLevel = value;}
    }

    public FInt BossInitLife;

    public EnumPVPMode PVPMode { get; set; }
    /// <summary>
    /// 对方玩家ID，如果是非PVP还是-1
    /// </summary>
    public int OpponentPlayerId { get; set; }
    public string OpponentPlayerName { get; set; }
    public Color OpponentColor { get; set; }
    /// <summary>
    /// 控制玩家的序列化玩家ID
    /// </summary>
    public int CtrledPlayerFactionId { get; set; }
    //房间ID
    public ulong RoomId { get; set; }
    /// <summary>
    /// 对方玩家有多少领土城
    /// </summary>
    public int OppoentPlayerTerritoryCount { get; set; }
    //Boss的ID
    public string BossId { get; set; }
    public Unit BossUnit { get; set; }
    /// <summary>
    /// Neither ClearBattleCache nor ClearAllCache touches these two lists, so their contents carry
    /// over from one battle to the next.
    /// </summary>
    public List<CSBattleCard> pvpSelectedMercernaries = new List<CSBattleCard>();
    public List<CSBattleCard> tvtSelectedMercernaries = new List<CSBattleCard>();
    //战斗的ID
    public string BattleId { get; set; }
    //战斗复仇的ID
    public string RevengeBattleId { get; set; }
    public int m_maxComboCount = 0;

    HeadquarterUnit m_headQuater; // attacker's headquater
    public HeadquarterUnit Headquater
    {
        get
        {
            return m_headQuater;
        }
        set
        {
            this.m_headQuater = value;
        }
    }
    /// <summary>
    /// Because ClearAllCache runs here, a new instance starts with both faction ids at -1 and all
    /// building and tech caches empty.
    /// </summary>
    private BattleDataCenter()
    {
        WorkMode = CoreplayWorkMode.Normal;
        ClearAllCache();
    }

    public void ClearAllCache()
    {
        CtrledPlayerFactionId = neutralFactionsId;
        OpponentPlayerId = neutralFactionsId;
        ClearBattleCache();
    }

    /// <summary>
    /// The level dictionaries are set to null rather than emptied, so LoadBattleTechInfo must run
    /// again before GetCorpsLevel is used.
    /// </summary>
    public void ClearBattleCache()
    {
        m_headQuater = null;
        m_buildingStateDic.Clear();
        m_buildingAnimationStateDic.Clear();
        m_destroyList.Clear();

        m_playerCorpsTechDic.Clear();
        m_opponentCorpsTechDic.Clear();
        m_playerAllTechDic.Clear();
        m_opponentAllTechDic.Clear();

        m_playerLevelDic = null;
        m_opponentLevelDic = null;

        m_maxComboCount = 0;
    }

    #region 记录建筑状态

    //几个重要的建筑有运行状态，这里只有三个重要的有记录，动态创建的建筑应该不用记录
    /// <summary>
    /// dictionary for temporary save building state, true for alive; false for dead
    /// </summary>
    Dictionary<int, bool> m_buildingStateDic = new Dictionary<int, bool>();
    /// <summary>
    /// Kept apart from m_buildingStateDic so a building's logical death and its animation state can
    /// change at different times; IsMainBuildingDestroyAnimationOver reads only this one.
    /// </summary>
    Dictionary<int, bool> m_buildingAnimationStateDic = new Dictionary<int, bool>();
    /// <summary>
    /// Records building ids in the order SetBuildingDataState marked them dead.
    /// </summary>
    List<int> m_destroyList = new List<int>();

    public Dictionary<int, bool> BuildingStateDic
    {
        get
        {
            return this.m_buildingStateDic;
        }
    }

    public Dictionary<int, bool> BuildingAnimationStateDic
    {
        get
        {
            return this.m_buildingAnimationStateDic;
        }
    }

    /// <summary>
    /// Iniate m_buildingStateDic, witch is used to record the tutorial buildings states, like alive.
    /// </summary>
    public void InitBuildingState(List<int> unlockedVaultIdList)
    {
        // Dictionary.Add throws on a key that is already present, so this expects empty
        // dictionaries, for example after ClearBattleCache.
        for (int i = 0; i < unlockedVaultIdList.Count; i++)
        {
            m_buildingStateDic.Add(unlockedVaultIdList[i], true);
        }

        for (int i = 0; i < unlockedVaultIdList.Count; i++)
        {
            m_buildingAnimationStateDic.Add(unlockedVaultIdList[i], true);
        }
    }

    public void AddBuildingState(int id)
    {
        m_buildingStateDic.Add(id, true);
        m_buildingAnimationStateDic.Add(id, true);
    }

    /// <summary>
    /// Iniate the guider buildings
    /// </summary>
    public void InitGuideBuildingState()
    {
        // GameObject.Find returns null when no active object has this name, so the scene must
        // contain an active Triggers object.
        GameObject Triggers = GameObject.Find("Triggers");
        foreach (Transform trans in Triggers.transform)
        {
            trans.gameObject.SetActive(true);
        }
    }

    public void InitPVEBuildingState()
    {
        GameObject Triggers = GameObject.Find("Triggers");
        foreach (Transform trans in Triggers.transform)
        {
            trans.gameObject.SetActive(true);

            // Expects names that start with the seven letters of Defense followed by digits:
            // Defense12 gives id 12, and any other shape makes int.Parse throw.
            if (trans.name.Contains("Defense"))
            {
                string st = trans.name;
                string idText = st.Substring(7);
                int id = int.Parse(idText);
                m_buildingStateDic.Add(id, true);
            }
        }
    }

    public bool IsMainBuildingDestroyAnimationOver()
    {
        // Reads base key 1 and returns true once its animation flag is set to false; it throws
        // KeyNotFoundException if key 1 was never registered.
        return !m_buildingAnimationStateDic[1];
    }

    public void SetBuildingAnimationState(int buildingId, bool isAlive)
    {
        // The indexer adds a missing key or overwrites an existing one, unlike the Add calls in
        // the Init methods.
        m_buildingAnimationStateDic[buildingId] = isAlive;
    }

    public void SetBuildingDataState(int buildingId, bool isAlive)
    {
        // Each call with false appends the id, so marking one building dead twice lists it twice.
        m_buildingStateDic[buildingId] = isAlive;
        if (!isAlive)
        {
            m_destroyList.Add(buildingId);
        }
    }

    public IList<int> GetBuildingDestroyOrderList()
    {
        // Returns a read-only wrapper over the live list, so destroys recorded later still show up
        // through it.
        return m_destroyList.AsReadOnly();
    }

    public FInt GetHeadquaterLifePercentage()
    {
        // Reads the base building at key 1 and throws KeyNotFoundException if it was never
        // registered.
        if (m_buildingStateDic[1])  //alive
        {
            if (m_headQuater != null)
            {

                // Gives the remaining share of the base's life, for example Life 300 of
                // InitialLife 1200 gives 0.25.
                return m_headQuater.Life / m_headQuater.InitialLife;
            }
            else
            {
                Logger.LogError("Wrong! Headquater is alive, but its point is null! Maybe you call this method too early!");
                return FInt.Zero;
            }
        }
        else
        {
            return FInt.Zero;
        }
    }
    #endregion

    #region 缓存TechInfo已增加可读性,数据摘自ResourceMode.cs

    /// <summary>
    /// 读取过来的TechList
    /// </summary>
    public List<TechInfo> cachedTechInfo;
    public List<TechInfo> cachedEnemyTechInfo;
    /// <summary>
    /// 兵种科技
    /// </summary>
    CorpsTechCache m_corpsTechRef;
    /// <summary>
    /// 玩家兵种科技字典缓存
    /// </summary>
    Dictionary<CorpsTechCache, float> m_playerCorpsTechDic = new Dictionary<CorpsTechCache, float>(new CorpsTechCacheComparer());
    /// <summary>
    /// 敌人兵种科技字典缓存
    /// </summary>
    Dictionary<CorpsTechCache, float> m_opponentCorpsTechDic = new Dictionary<CorpsTechCache, float>(new CorpsTechCacheComparer());
    /// <summary>
    /// 玩家所有科技字典，数值科技和功能科技都算
    /// </summary>
    Dictionary<int, int> m_playerAllTechDic = new Dictionary<int, int>();
    /// <summary>
    /// 敌人所有科技字典缓存，数值科技和功能科技都算
    /// </summary>
    Dictionary<int, int> m_opponentAllTechDic = new Dictionary<int, int>();
    /// <summary>
    /// Each corps' level is related with their "LevelUpSoldier".
    /// </summary>
    Dictionary<EnmCorpsType, int> m_playerLevelDic;
    /// <summary>
    /// Both are null after ClearBattleCache until LoadBattleTechInfo fills them again.
    /// </summary>
    Dictionary<EnmCorpsType, int> m_opponentLevelDic;
    #endregion
    /// <summary>
    /// 读取科技相关数据，供战斗使用
    /// </summary>
    /// <param name="playerTechList"></param>
    /// <param name="opponentTechList">为空的话，opponent的数据不会改变</param>
    public void LoadBattleTechInfo(List<TechInfo> playerTechList, List<TechInfo> opponentTechList = null)
    {

        // LoadAllTechDic clears first, so a null player list leaves the player's all-tech
        // dictionary empty.
        LoadAllTechDic(playerTechList, m_playerAllTechDic);
        if (opponentTechList != null)
        {
            LoadAllTechDic(opponentTechList, m_opponentAllTechDic);
        }



        // This one key is reused and changed by every GetCorpsAttributeNum call instead of
        // building a new key per lookup, so this method must run before that one.
        m_corpsTechRef = new CorpsTechCache(0, 0, 0, 0, 0.0f);//初始化，提高性能

        // LoadCorpsTechList returns before clearing when the list is null, so a null player list
        // keeps the previous corps bonuses.
        LoadCorpsTechList(playerTechList, m_playerCorpsTechDic);
        if (opponentTechList!= null)
        {
            LoadCorpsTechList(opponentTechList, m_opponentCorpsTechDic);
        }

        
        m_playerLevelDic = GetCorpsLevelDic(playerTechList);
        if (opponentTechList != null)
        {
            m_opponentLevelDic = GetCorpsLevelDic(opponentTechList);
        }

    }

    void LoadAllTechDic(List<TechInfo> techList, Dictionary<int, int> dic)
    {

        dic.Clear();
        if (techList == null)
        {
            return;
        }
        for (int i = 0; i < techList.Count; i++)
        {
            TechInfo tech = techList[i];
            // Add throws if one TechKey appears twice in the list.
            dic.Add(tech.TechKey, tech.TechLevel);
        }
    }

    /// <summary>
    /// 读取每一种兵的增益Buff
    /// </summary>
    /// <param name="techList"></param>
    void LoadCorpsTechList(List<TechInfo> techList, Dictionary<CorpsTechCache, float> techDic)
    {
        if (techList == null)
        {
            return;
        }
        techDic.Clear();
        for (int i = 0; i < techList.Count; i++)
        {
            // Techs with level 0 or below are not unlocked and add no bonus.
            if (techList[i].TechLevel <= 0)
            {
                continue;
            }
            BaseTechTree techTree = ResBinData.Instance.GetBaseTTByIdAndLv(techList[i].TechKey, techList[i].TechLevel);
            if (techTree == null)
            {
                StringBuilder sb = Utility.GetLogBuilder();
                sb.AppendFormat("Can't find tech: TechKey-{0}, TechLevel-{1}", techList[i].TechKey, techList[i].TechLevel);
                Logger.LogError(sb.ToString()); ;
                continue; ;
            }
            // Only rows whose attri_kind_1 is 1 are stored, the same filter GetCorpsLevelDic
            // applies.
            if (techTree.attri_kind_1 != 1)
            {
                continue;
            }
            if (techTree.attri_kind_3 == 9901
                || techTree.attri_kind_3 == 9902
                || techTree.attri_kind_3 == 9903)
            {   //围杀、剑舞、天下无敌
                continue;
            }
            CorpsTechCache cct = new CorpsTechCache(
                techTree.attri_kind_2,
                techTree.attri_kind_3,
                techTree.state_soldier,
                techTree.attri_pos,
                techTree.attri_realnum);
            // Repeated rows are summed, for example two matching rows worth 5 and 3 store 8.
            if (techDic.ContainsKey(cct))
            {   //正常来说，相同的科技，在科技表中不应该出现两行
                //但是策划给的资料不精确，导致表中可能会有同一科技增益的多行重复项，所以这里先判断一下，有则把多行相加
                StringBuilder sb = Utility.GetLogBuilder();
                sb.AppendFormat("Same tech is found: attri_kind_2{0}|attri_kind_3{1}|state_soldier{2}|attri_realnum{3}", techTree.attri_kind_2, techTree.attri_kind_3, techTree.state_soldier, techTree.attri_pos);
                Logger.LogError(sb.ToString());
                techDic[cct] += techTree.attri_realnum;
            }
            else
            {
                techDic.Add(cct, techTree.attri_realnum);
            }
        }
    }


    /// <summary>
    /// Static and free of instance state, so it can build a level table from any tech list; a null
    /// list yields an empty dictionary.
    /// </summary>
    public static Dictionary<EnmCorpsType, int> GetCorpsLevelDic(List<TechInfo> techList)
    {
        Dictionary<EnmCorpsType, int> dic = new Dictionary<EnmCorpsType, int>();
        if (techList == null)
        {
            return dic;
        }
        ResBinData resBinData = ResBinData.Instance;
        for (int i = 0; i < techList.Count; i++)
        {
            TechInfo tech = techList[i];
            if (tech.TechLevel <= 0)
            {
                continue;
            }

            // These three keys give their corps level 1 directly, without any table lookup, and
            // Add throws if the same corps type is added twice.
            if (tech.TechKey == 13110303)
            {   //工兵地雷特殊处理
                dic.Add(EnmCorpsType.DALLE_TRAP, 1);
                continue;
            }
            if (tech.TechKey == 13110102)
            {   //集束轰炸特殊处理
                dic.Add(EnmCorpsType.BOMB, 1);
                continue;
            }
            if (tech.TechKey == 13110403)
            {   //telsa特殊处理
                dic.Add(EnmCorpsType.TESLA, 1);
                continue;
            }
            BaseTechTree bt = resBinData.GetBaseTTByIdAndLv(techList[i].TechKey, techList[i].TechLevel);
            if (bt == null)
            {
                StringBuilder sb = Utility.GetLogBuilder();
                sb.AppendFormat("Can't find tech: TechKey-{0}, TechLevel-{1}", techList[i].TechKey, techList[i].TechLevel);
                Logger.LogError(sb.ToString()); ;
                continue; ;
            }
            if (bt.attri_kind_1 != 1)
            {
                continue;
            }
            EnmCorpsType corps = (EnmCorpsType)bt.attri_kind_2;
            CorePlayStatsAttributeType attriType = (CorePlayStatsAttributeType)bt.attri_kind_3;
            // Only LevelUp techs count, and the tech's level becomes the corps level: a LevelUp
            // tech at level 3 sets that corps to 3.
            if (attriType == CorePlayStatsAttributeType.LevelUp)
            {
                dic.Add(corps, techList[i].TechLevel);
            }
        }
        return dic;
    }

    /// <summary>
    /// Any tag other than Player reads the opponent table, and a tech not in the table returns 0.
    /// </summary>
    public int GetTechLevel(int techId, CorePlayPlayerTag playerTag)
    {
        Dictionary<int, int> dicTemp;
        if (playerTag == CorePlayPlayerTag.Player)
        {
            dicTemp = m_playerAllTechDic;
        }
        else
        {
            dicTemp = m_opponentAllTechDic;
        }
        if (dicTemp.ContainsKey(techId))
        {
            return dicTemp[techId];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Same side choice as GetTechLevel; a missing corps type is logged and returns 0.
    /// </summary>
    public int GetCorpsLevel(CorePlayPlayerTag tag, EnmCorpsType type)
    {
        Dictionary<EnmCorpsType, int> dic;
        if (tag == CorePlayPlayerTag.Player)
        {
            dic = m_playerLevelDic;
        }
        else
        {
            dic = m_opponentLevelDic;
        }
        if (dic.ContainsKey(type))
        {
            return dic[type];
        }
        else
        {
            Logger.LogError("Wong! Can't find CorpsType: " + type + "in " + tag);
            return 0;
        }
    }

    /// <summary>
    /// 取得相应的兵种科技增益数值，科技增益叠加在一起，带buff过来的要手动把相加
    /// </summary>
    /// <param name="factionsId"></param>
    /// <param name="soldierAttri_2"></param>
    /// <param name="soldierAttri_3"></param>
    /// <param name="soliderState">0 for weapon/skill; 1 for soldier; 99 for both</param>
    /// <param name="calPos">0  for +; 1  for *</param>
    /// <returns></returns>
    public float GetCorpsAttributeNum(int factionsId, int attri_2, int attri_3, int soliderState, int calPos)
    {
        float bonus = 0.0f;
        Dictionary<CorpsTechCache, float> corpsTechDic;

        // Only the controlled player's faction uses the player table; every other faction id,
        // neutral -1 included, reads the opponent table.
        if (factionsId == Instance.CtrledPlayerFactionId)
        {
            corpsTechDic = m_playerCorpsTechDic;
        }
        else
        {
            corpsTechDic = m_opponentCorpsTechDic;
        }

        m_corpsTechRef.Attri_2 = attri_2;
        m_corpsTechRef.Attri_3 = attri_3;
        m_corpsTechRef.CalPos = calPos;
        m_corpsTechRef.SoldierState = soliderState;

        // The first lookup matches the exact soldier state. For example, with entries state 1 = 10
        // and state 99 = 3, a query for state 1 returns 13.
        if (corpsTechDic.ContainsKey(m_corpsTechRef))
        {
            bonus += corpsTechDic[m_corpsTechRef];
        }

        // Then the entry for state 99 (both) is added. The check is skipped when the caller
        // already asked for 99, so a query for 99 returns 3 and not 6.
        m_corpsTechRef.SoldierState = 99;
        if (soliderState != 99 && corpsTechDic.ContainsKey(m_corpsTechRef))
        {
            bonus += corpsTechDic[m_corpsTechRef];
        }

        return bonus;
    }

    #region factions,都是以factionId查找

    /// <summary>
    /// One participant in the battle, looked up by FactionId in m_bfpDic; factions with the same
    /// LegionId are allies.
    /// </summary>
    public class BattleFieldPlayer
    {
        public int FactionId;
        public int LegionId;
        public Color Color;
        public int Level;
        public string Name;
        public EnumFactionsType FactionsType;
    }

    int LEGION_START_ID;
    /// <summary>
    /// Next legion id to hand out; ClearLegionInfo resets it to LEGION_START_ID.
    /// </summary>
    int m_legionIdCounter;
    Dictionary<int, BattleFieldPlayer> m_bfpDic = new Dictionary<int, BattleFieldPlayer>();

    public void ClearLegionInfo()
    {
        m_legionIdCounter = LEGION_START_ID;
        m_bfpDic.Clear();
    }


    public int AddOneNewLegion()
    {
        // Returns the current value and then increments it: starting from S, three calls return S,
        // S+1 and S+2.
        return m_legionIdCounter++;
    }

    public List<int> GetAllLegionIds()
    {
        List<int> ids = new List<int>();
        // Lists every id handed out since ClearLegionInfo, from LEGION_START_ID up to one less
        // than the counter.
        for (int i = LEGION_START_ID; i < m_legionIdCounter; i++)
        {
            ids.Add(i);
        }
        return ids;
    }

    public Color GetLegionColor(int legionId)
    {
        // Returns the color of the first legion member the dictionary yields, and falls back to
        // black when the legion has no members.
        foreach (var v in m_bfpDic.Values)
        {
            if (v.LegionId == legionId)
                return v.Color;
        }
        Logger.LogError("Can't find any legion member by legionId: " + legionId);
        return Color.black;
    }

    public void AddBattleFieldPlayer(int legionId,int factionID, string name, Color color, EnumFactionsType type = EnumFactionsType.Player)
    {
        int legionID = legionId;
        BattleFieldPlayer bfp = new BattleFieldPlayer();
        bfp.FactionId = factionID;
        bfp.LegionId = legionId;
        bfp.Color = color;
        bfp.Name = name;
        bfp.FactionsType = type;
        AddBattleFieldPlayer(legionID, bfp);
    }

    public void AddBattleFieldPlayer(int legionID, BattleFieldPlayer player)
    {
        // The legionID argument overwrites any LegionId already on the record, and Add throws if
        // the faction id is already registered.
        player.LegionId = legionID;
        m_bfpDic.Add(player.FactionId, player);
    }


    public void GetEnemiesIds(int factionId, List<int> enemyList)
    {
        GetPlayerIds(factionId, enemyList, true);
    }


    public List<int> GetEnemiesIds(int factionId)
    {
        List<int> enemyList = new List<int>();
        GetPlayerIds(factionId, enemyList, true);
        return enemyList;
    }

    /// <summary>
    /// The ally list includes the faction itself, since its own legion matches.
    /// </summary>
    public void GetAlliesIds(int factionId, List<int> alliesList)
    {
        GetPlayerIds(factionId, alliesList, false);
    }

    public List<int> GetAllFactionIds()
    {
        List<int> ids = new List<int>();
        foreach (int key in m_bfpDic.Keys)
        {
            ids.Add(key);
        }

        return ids;
    }

    public List<int> GetAlliesIds(int factionId)
    {
        List<int> enemyList = new List<int>();
        GetPlayerIds(factionId, enemyList, false);
        return enemyList;
    }

    public List<int> GetPlayerIds(int legionId) //谁的军团，方便增加玩家
    {
        List<int> ids = new List<int>();
        foreach (var v in m_bfpDic.Values)
        {
            if (v.LegionId == legionId)
            {
                ids.Add(v.FactionId);
            }
        }
        return ids;
    }

    /// <summary>
    /// Clears the given list first, so callers can reuse one buffer; the faction must be
    /// registered, because its record is read directly.
    /// </summary>
    void GetPlayerIds(int factionId, List<int> playerList, bool enemy)
    {
        playerList.Clear();
        int legionId = GetBattleFieldPlayer(factionId).LegionId;
        foreach (var v in m_bfpDic.Values)
        {
            if (enemy && v.LegionId != legionId)
            {
                playerList.Add(v.FactionId);
            }
            else if (!enemy && v.LegionId == legionId)
            {
                playerList.Add(v.FactionId);
            }
        }
    }

    public int GetOneEnemyId(int factionId)
    {
        int legionId = GetBattleFieldPlayer(factionId).LegionId;
        // Returns whichever other-legion faction the dictionary yields first, and throws when
        // every registered faction is in the same legion.
        foreach (var v in m_bfpDic.Values)
        {
            if (v.LegionId != legionId)
            {
                return v.FactionId;
            }
        }
        throw new System.Exception("Can't find player by factionId:" + factionId);
    }

    public int GetOneCtrledPlayersEnemyId()
    {
        return GetOneEnemyId(this.CtrledPlayerFactionId);
    }

    public BattleFieldPlayer GetBattleFieldPlayer(int factionId)
    {
        BattleFieldPlayer bfp = null;
        if (m_bfpDic.TryGetValue(factionId, out bfp))
        {
            return bfp;
        }
        Logger.LogError("Can't find player by factionId:" + factionId);
        return null;
    }

    public Color GetColor(int factionId)
    {
        // Expects a registered faction, because the record returned by the lookup is read with no
        // null check.
        BattleFieldPlayer bfp = GetBattleFieldPlayer(factionId);
        return bfp.Color;
    }

    public Color GetEnemyColor(int factionId)
    {
        int legionId = GetBattleFieldPlayer(factionId).LegionId;
        foreach (var v in m_bfpDic.Values)
        {
            if (v.LegionId != legionId)
            {
                return v.Color;
            }
        }
        throw new System.Exception("Can't find an enemy color by factionId: " + factionId);
    }

    public bool IsEnemey(int facionOne, int factionTwo) //在战斗中判断是否是敌人
    {
        BattleFieldPlayer p1 = GetBattleFieldPlayer(facionOne);
        BattleFieldPlayer p2 = GetBattleFieldPlayer(factionTwo);
        // A faction id that is not registered is logged by GetBattleFieldPlayer and counted as an
        // enemy.
        if (p1 == null || p2 == null)
        {
            return true;
        }
        return p1.LegionId != p2.LegionId;
    }
    #endregion

    public enum EnumBattleMode
    {
        /// <summary>
        /// Numbering starts at 1, so TutoScene is 2, MainBattle 3, Level1V1 4 and Level3V3 5.
        /// </summary>
        None = 1,
        TutoScene,
        MainBattle,
        Level1V1,
        Level3V3,
    }

    public enum EnumFactionsType
    {
        Player,
        AI,
    }
    public enum EnumPVPMode
    {
        OffLine,
        PlayerVPlayer,
        PlayerVRobot,
        GuideOffLine,
        None,
        GuideTest,
    }
}
