/*
 * Tracks the player's achievement progress by turning game events from the Messenger bus into
 * updates of per-achievement counters, then pushing changed counters to the business server. The
 * server's achievement list arrives through SetData and is rebuilt into a dictionary keyed by
 * achievement id, with each entry joined to its static config. Event handlers either set a counter
 * directly or broadcast an increment on a message named after an AchievementOption, and then
 * schedule a save. A save gathers the entries flagged waitToSave into one push request. A
 * successful reply applies the server's data and broadcasts MSG_ACHIEVEMENT_UPDATE, which this
 * class also handles to refresh its per-category completed counters. Initialize must run before
 * any other member, because it creates the dictionary and registers the listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;
using dataconfig;
using cs;
using Network;

public class AchievementManager : IInitializeable
{
    /// <summary>
    /// Keyed by the AchievementData Id, which is also the AchievementOption name that the handlers
    /// look up. It stays null until Initialize runs.
    /// </summary>
    Dictionary<string, Achievement> _dicAchievement;
    /// <summary>
    /// Holds the most recent kill seen during the current non-VSMe battle. OnBattleResult reads it
    /// for the turret-barrel check and then replaces it with a fresh empty message, so kills from
    /// one battle do not carry over into the next.
    /// </summary>
    private UnitKilledMsg lastKillMsg = new UnitKilledMsg();

    public AchievementManager()
    {

    }
    /// <summary>
    /// 成就数据
    /// </summary>
    public Dictionary<string, Achievement> DicAchievement
    {
        get { return _dicAchievement; }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {
        // The dictionary is created only here. SetData, UnInitialize and every query would throw
        // on a null reference if they ran before Initialize.
        _dicAchievement = new Dictionary<string, Achievement>();
        registListener();
    }
    /// <summary>
    /// 反初始化
    /// </summary>
    public void UnInitialize()
    {
        _dicAchievement.Clear();
        removeListener();
    }
    /// <summary>
    /// 服务器推送成就信息
    /// </summary>
    /// <param name="lstData"></param>
    public void SetData(List<AchievementData> lstData)
    {
        buildAchievement(lstData);
    }

    /// <summary>
    /// 事件监听
    /// </summary>
    void registListener()
    {
        // Every handler added here has a matching removal in removeListener. Both lists must stay
        // in step, or StatisticsEnabled will leave handlers behind or register them twice.
        Messenger.AddListener<int>(MSG_DEFINE.MSG_DATACENTER_XP_CHANGED, OnXPChanged);
        Messenger.AddListener<UnitKilledMsg>(MSG_DEFINE.MSG_BATTLE_UNIT_KILLED, OnBattleUnitKilled);
        Messenger.AddListener(MSG_DEFINE.MSG_BATTLE_KILL_COMMBO, OnBattleUnitCommbo);
        Messenger.AddListener<int, int, bool>(MSG_DEFINE.MSG_SOLIDER_SUMMONED, OnSummonedSolider);
        Messenger.AddListener<ScoringAwardData>(MSG_DEFINE.MSG_ACCOUNT_BATTLERESULT, OnBattleResult);
        Messenger.AddListener<EnmCurrencyType, int>(MSG_DEFINE.MSG_BUILDING_COLLECT, OnCollectGold);
        Messenger.AddListener<int, UpgradeStatus>(MSG_DEFINE.MSG_BUILDING_UPGRADE, OnBuildingUpgrade);
        Messenger.AddListener<List<TechNode>>(MSG_DEFINE.MSG_TECHTREENEW_TOTALSTATE, OnTechCompleted);
        Messenger.AddListener<string>(MSG_DEFINE.MSG_ACHIEVEMENT_UPDATE, OnAchievementUpdate);
        Messenger.AddListener<int>(MSG_DEFINE.MSG_TASK_TOTAL_STATE, OnTaskCompleted);
        Messenger.AddListener<List<DefensePoint>>(MSG_DEFINE.MSG_MAP_EDIT_ITEMS, OnMapEditer);
        Messenger.AddListener<int>(MSG_DEFINE.MSG_TERRITORY_UNLOCK_EFFECT_FINISHED, OnTerritoryUnlock);
        Messenger.AddListener(MSG_DEFINE.MSG_PVP_ENTER_BATTLE, OnEnterBattleByPVP);
        Messenger.AddListener<List<int>,int, float>(MSG_DEFINE.MSG_PVP_BATTLE_SCORING, OnPVPBattleScoring);
        // MSG_BUILDING_UPGRADE is subscribed twice, once with OnBuildingUpgrade and once with
        // OnBuildingUpdate, so both handlers run for each building upgrade event.
        Messenger.AddListener<int, UpgradeStatus>(MSG_DEFINE.MSG_BUILDING_UPGRADE, OnBuildingUpdate);
        Messenger.AddListener<string>(MSG_DEFINE.MSG_TASK_COMPLETE_TASK, OnTaskComplete);
		Messenger.AddListener<int>(MSG_DEFINE.MSG_BATTLE_SOLDIER_UNLOCKED, OnUnlockSoldier);
        Messenger.AddListener(MSG_DEFINE.MSG_DEFENCE_GET, OnDefenceGet);
        Messenger.AddListener(MSG_DEFINE.MSG_LEGION_UPDATE_UI, OnJoinLegion);
        Messenger.AddListener(MSG_DEFINE.MSG_LEGION_CHAT_SEND, OnLegionChatSend);
		
    }
	/// <summary>
	/// 取消事件监听
	/// </summary>
    void removeListener()
    {
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_DATACENTER_XP_CHANGED, OnXPChanged);
        Messenger.RemoveListener<UnitKilledMsg>(MSG_DEFINE.MSG_BATTLE_UNIT_KILLED, OnBattleUnitKilled);
        Messenger.RemoveListener(MSG_DEFINE.MSG_BATTLE_KILL_COMMBO, OnBattleUnitCommbo);
        Messenger.RemoveListener<int, int, bool>(MSG_DEFINE.MSG_SOLIDER_SUMMONED, OnSummonedSolider);
        Messenger.RemoveListener<ScoringAwardData>(MSG_DEFINE.MSG_ACCOUNT_BATTLERESULT, OnBattleResult);
        Messenger.RemoveListener<EnmCurrencyType, int>(MSG_DEFINE.MSG_BUILDING_COLLECT, OnCollectGold);
        Messenger.RemoveListener<int, UpgradeStatus>(MSG_DEFINE.MSG_BUILDING_UPGRADE, OnBuildingUpgrade);
        Messenger.RemoveListener<List<TechNode>>(MSG_DEFINE.MSG_TECHTREENEW_TOTALSTATE, OnTechCompleted);
        Messenger.RemoveListener<string>(MSG_DEFINE.MSG_ACHIEVEMENT_UPDATE, OnAchievementUpdate);
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_TASK_TOTAL_STATE, OnTaskCompleted);
        Messenger.RemoveListener<List<DefensePoint>>(MSG_DEFINE.MSG_MAP_EDIT_ITEMS, OnMapEditer);
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_TERRITORY_UNLOCK_EFFECT_FINISHED, OnTerritoryUnlock);
        Messenger.RemoveListener(MSG_DEFINE.MSG_PVP_ENTER_BATTLE, OnEnterBattleByPVP);
        Messenger.RemoveListener<List<int>, int, float>(MSG_DEFINE.MSG_PVP_BATTLE_SCORING, OnPVPBattleScoring);
        Messenger.RemoveListener<int, UpgradeStatus>(MSG_DEFINE.MSG_BUILDING_UPGRADE, OnBuildingUpdate);
        Messenger.RemoveListener<string>(MSG_DEFINE.MSG_TASK_COMPLETE_TASK, OnTaskComplete);
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_BATTLE_SOLDIER_UNLOCKED, OnUnlockSoldier);
        Messenger.RemoveListener(MSG_DEFINE.MSG_DEFENCE_GET, OnDefenceGet);
        Messenger.RemoveListener(MSG_DEFINE.MSG_LEGION_UPDATE_UI, OnJoinLegion);
        Messenger.RemoveListener(MSG_DEFINE.MSG_LEGION_CHAT_SEND, OnLegionChatSend);
    }
    /// <summary>
    /// 开启|关闭数据统计
    /// </summary>
    public void StatisticsEnabled(bool isEnabled)
    {
        // Removing first means that turning statistics on while they are already on does not
        // register every handler a second time. Passing false simply leaves the bus with no
        // achievement handlers.
        removeListener();
        if (isEnabled)
        {
            registListener();
        }
    }
    /// <summary>
    /// 获取成就列表
    /// </summary>
    public List<Achievement> GetAchievements()
    {
        List<Achievement> lst = new List<Achievement>(_dicAchievement.Values);
        // Ordering comes from the default comparer of Achievement. The returned list is a new
        // copy, so sorting it does not change the dictionary.
        lst.Sort();
        return lst;
    }
    /// <summary>
    /// 总体成就中已解锁数
    /// </summary>
    public int GetUnLockCount()
    {
        int unlock = 0;
        foreach (var item in _dicAchievement)
        {
            if (item.Value.status == AchievementStatus.Unlocked)
            {
                unlock += 1;
            }
        }
        return unlock;
    }
    /// <summary>
    /// 类型中已完成项
    /// </summary>
    public int GetCompletedByType(SuccesCat cat)
    {
        int ret = 0;
        foreach (var item in _dicAchievement)
        {
            // Only entries in the Completed status count here. GetUnLockCount counts the separate
            // Unlocked status, and GetTotalByType counts entries in the category whatever their
            // status.
            if (item.Value.status == AchievementStatus.Completed && item.Value.config.type == (int)cat)
            {
                ret += 1;
            }
        }
        return ret;
    }
    /// <summary>
    /// 类型中总数
    /// </summary>
    public int GetTotalByType(SuccesCat cat)
    {
        int ret = 0;
        foreach (var item in _dicAchievement)
        {
            if (item.Value.config.type == (int)cat)
            {
                ret += 1;
            }
        }
        return ret;
    }
    //--------------------------------------------------------------------------------
    void buildAchievement(List<AchievementData> lstData)
    {
        // The rebuild always starts from an empty dictionary, so each push from the server fully
        // replaces the previous state. A null or empty list leaves no achievements at all.
        _dicAchievement.Clear();
        if (lstData != null && lstData.Count > 0)
        {
            int count = lstData.Count;
            AchievementData item;
            AchievementConfig config;
            for (int i = 0; i < count; i++)
            {
                item = lstData[i];
                config = ResBinData.Instance.GetAchievementConfig(item.Id, item.Index);
                if (config != null)
                {
                    // Dictionary.Add throws if two entries share an Id. Entries whose config
                    // cannot be found for their Id and Index pair are only logged and are then
                    // left out.
                    _dicAchievement.Add(item.Id, new Achievement(item, config));
                }
                else
                {
                    Logger.LogWarning(string.Format("Achievement error Id:{0}, Index:{1}", item.Id, item.Index));
                }
            }
        }
        else
        {
            Logger.Log("achievement was none!");
        }
    }

    void DoSaveAchievementLater(float delay = 2f)
    {
        // Each call starts its own coroutine, so several saves can be pending at once. This stays
        // harmless because DoSaveAchievement sends nothing when no entry is waiting to be saved.
        GameKernel.StartMonoCoroutine(SaveAchievement(delay));
    }

    IEnumerator SaveAchievement(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The push is never sent while a classic game is in progress. Instead the check is retried
        // every 60 seconds until play has ended.
        if (!ClassicGameplay.IsGamePlaying)
        {
            DoSaveAchievement();
        }
        else
        {
            DoSaveAchievementLater(60f);
        }
    }
    
    

    //--------------处理事件监听-----------------
    void OnCollectGold(EnmCurrencyType type, int money)
    {
        // Each currency type maps to its own collection achievement, and the collected amount is
        // broadcast as the increment. Currency types other than these three are ignored and do not
        // trigger a save.
        switch (type)
        {
            case EnmCurrencyType.GOLD:
                Messenger.Broadcast(AchievementOption.APN005.ToString(), money);
                DoSaveAchievementLater();
                break;
            case EnmCurrencyType.STEEL:
                Messenger.Broadcast(AchievementOption.APN013.ToString(), money);
                DoSaveAchievementLater();
                break;
            case EnmCurrencyType.STONE:
                Messenger.Broadcast(AchievementOption.APN014.ToString(), money);
                DoSaveAchievementLater();
                break;
        }
    }

    void OnBuildingUpgrade(int id, UpgradeStatus status)
    {
        if (status == UpgradeStatus.End)
        {
            DoSaveAchievementLater();
        }
    }

    void OnTaskCompleted(int total)
    {
        // The total is written as an absolute value rather than as an increment, so repeating the
        // same event leaves the counter where it was.
        setAchievementValue(AchievementOption.APN006.ToString(), total);
        DoSaveAchievementLater();
    }
    //科技节点列表
    void OnTechCompleted(List<TechNode> nodes)
    {
        // Unlocked nodes are counted twice, once per lab and once per tech type. Every lab and
        // every type seen in the list gets an entry starting at zero, even when none of its nodes
        // are unlocked.
        Dictionary<int, int> dicLab = new Dictionary<int, int>();
        Dictionary<int, int> dicTechType = new Dictionary<int, int>();
        int count = nodes.Count;
        TechNode node;
        for (int i = 0; i < count; i++)
        {
            node = nodes[i];
            if (!dicLab.ContainsKey(node.m_labId))
            {
                dicLab.Add(node.m_labId, 0);
            }
            if (!dicTechType.ContainsKey(node.m_techTypeId))
            {
                dicTechType.Add(node.m_techTypeId, 0);
            }
            if (node.IsUnlock())
            {
                dicLab[node.m_labId] += 1;
                dicTechType[node.m_techTypeId] += 1;
            }
        }
        int[] arrLab = new int[dicLab.Values.Count];
        int[] arrType = new int[dicTechType.Values.Count];
        dicLab.Values.CopyTo(arrLab, 0);
        dicTechType.Values.CopyTo(arrType, 0);

        // APN001 receives the best lab count and APN002 the weakest tech-type count. For example,
        // labs {1: 3 unlocked, 2: 1 unlocked} give APN001 = 3, and types {A: 2, B: 0} give APN002
        // = 0. An empty node list makes Unity's Max and Min return 0.
        setAchievementValue(AchievementOption.APN001.ToString(), Mathf.Max(arrLab));
        setAchievementValue(AchievementOption.APN002.ToString(), Mathf.Min(arrType));
        
        DoSaveAchievementLater();
    }

    void OnAchievementUpdate(string id)
    {
        Achievement achievement;
        if (_dicAchievement.TryGetValue(id, out achievement))
        {
            // Only a transition to Completed matters here. The counter achievement for the same
            // category, which is AAN011, ADN011 or APN003, is then set to a full recount of the
            // completed entries in that category rather than being incremented.
            if (achievement.status == AchievementStatus.Completed)
            {
                SuccesCat type = (SuccesCat)achievement.config.type;
                string meg = string.Empty;
                switch (type)
                {
                    case SuccesCat.Attack:
                        meg = AchievementOption.AAN011.ToString();
                        break;
                    case SuccesCat.Defence:
                        meg = AchievementOption.ADN011.ToString();
                        break;
                    case SuccesCat.Progress:
                        meg = AchievementOption.APN003.ToString();
                        break;
                }

                Achievement counterAchievement;
                if (_dicAchievement.TryGetValue(meg, out counterAchievement))
                {
                    counterAchievement.store = GetCompletedByType(type);
                    DoSaveAchievementLater();
                }

            }
        }
    }

    void OnXPChanged(int xp)
    {
        Achievement achievement;
        if (_dicAchievement.TryGetValue(AchievementOption.APN000.ToString(), out achievement))
        {
            // The xp argument is not used. The stored value mirrors the player's current level,
            // and a save is scheduled only when that level differs from what is already stored.
            if (achievement.store != DataCenter.Instance.player.level)
            {
                achievement.store = DataCenter.Instance.player.level;
                DoSaveAchievementLater();
            }
        }
    }

    void OnTerritoryUnlock(int territoryId)
    {

        // The value comes from the territory manager's total unlocked count rather than from
        // territoryId. Saving is skipped when the stored value already matches it.
        int cout = MapController.Instance.GetManager<TerritoriesMgr>().UnlockedCount;
        if (getAchievementValue(AchievementOption.APN009.ToString()) != cout)
        {
            setAchievementValue(AchievementOption.APN009.ToString(), cout);
            DoSaveAchievementLater();
        }

    }


    void OnDefenceGet()
    {
        Messenger.Broadcast(AchievementOption.APN012.ToString(), 1);
        DoSaveAchievementLater();
    }

    void OnJoinLegion()
    {
        // The value is set to 1 rather than incremented, so each repeated legion event only marks
        // the achievement once.
        this.setAchievementValue(AchievementOption.APN016.ToString(), 1);
        DoSaveAchievementLater();
    }

    void OnLegionChatSend()
    {
        this.setAchievementValue(AchievementOption.APN017.ToString(), 1);
        DoSaveAchievementLater();
    }

    void OnMapEditer(List<DefensePoint> lstLayoutData)
    {
        // Only distinct, non-zero UnitIds are counted. For example, the UnitIds [5, 5, 7, 0] store
        // ADN009 = 2. The per-id tallies kept in the dictionary are never read.
        if (lstLayoutData == null) return;
        int count = lstLayoutData.Count;
        Dictionary<int, int> dic = new Dictionary<int, int>();
        int layoutId;
        for (int i = 0; i < count; i++)
        {
            layoutId = lstLayoutData[i].UnitId;
            if (layoutId != 0)
            {
                if (dic.ContainsKey(layoutId))
                {
                    dic[layoutId] += 1;
                }
                else
                {
                    dic.Add(layoutId, 1);
                }
            }
        }
        setAchievementValue(AchievementOption.ADN009.ToString(), dic.Count);

        DoSaveAchievementLater();
    }

    /// <summary>
    /// 将数据推送(同步)服务端
    /// </summary>
    public void DoSaveAchievement()
    {
        CSPushAchievementReq req = new CSPushAchievementReq();
        Achievement item;
        foreach (var entry in _dicAchievement)
        {
            item = entry.Value;
            // SetCache runs before the request is sent, and waitToSave stays true until
            // OnSaveResult succeeds. A second call made before the reply arrives would therefore
            // send the same entries again.
            if (item.waitToSave)
            {
                item.SetCache();
                req.pushInfos.Add(new AchievementInfo() {
                    Id = item.data.Id,
                    Store = item.data.Store
                });
            }
        }
        // An empty request is never sent, which lets callers trigger a save freely.
        if (req.pushInfos.Count > 0)
        {
            GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_PUSH_ACHIEVEMENT_REQ, req, OnSaveResult, string.Empty);
        }
    }

    public void GMSaveAchievement()
    {
        Achievement item;
        foreach (var entry in _dicAchievement)
        {
            item = entry.Value;
            // The break means at most one base-info request goes out, however many entries are
            // waiting. The reply then settles every entry that is still flagged.
            if (item.waitToGet)
            {
                CSGetBaseInfoReq req = new CSGetBaseInfoReq();
                GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_GET_BASEINFO_REQ, req, OnSaveGetResult, string.Empty);
                break;
            }
        }
    }

    void OnSaveGetResult(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetBaseInfoRes res = PackCodec.Deserialize<CSGetBaseInfoRes>(RecvMsg);
            Achievement achieve;
            foreach (AchievementData ach in res.Achieves)
            {
                // Server entries are applied only to achievements that are still flagged
                // waitToGet. All other entries in the reply are ignored.
                if (_dicAchievement.TryGetValue(ach.Id, out achieve) && achieve.waitToGet)
                {
                    achieve.SetData(ach);
                    achieve.waitToGet = false;
                    Messenger.Broadcast(MSG_DEFINE.MSG_ACHIEVEMENT_UPDATE, ach.Id);
                }
            }
        }
    }

    void OnSaveResult(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSPushAchievementRes res = PackCodec.Deserialize<CSPushAchievementRes>(RecvMsg);
            Achievement achieve;
            // Only achievements that the server returns are cleared of waitToSave and have their
            // cache deleted. Any other pending entries stay pending for the next save.
            foreach(AchievementData ach in res.achievement)
            {
                if (_dicAchievement.TryGetValue(ach.Id, out achieve))
                {
                    achieve.SetData(ach);
                    achieve.waitToSave = false;
                    achieve.DeleteCache();
                    Messenger.Broadcast(MSG_DEFINE.MSG_ACHIEVEMENT_UPDATE, ach.Id);
                }
            }
        }
        else
        {
            // On a failed push the retry goes through the delayed path, so it also waits for
            // gameplay to end before sending again.
            DoSaveAchievementLater(60f);
        }
    }

    void OnBattleUnitKilled(UnitKilledMsg msg)
    {
        // Kills are not counted at all in VSMe battles. Otherwise the handler splits on whose unit
        // died: kills of opponent units feed the attack counters, and any other death feeds the
        // defence-source counters based on the killer's corps type.
        if (!GameTools.IsVSMe())
        {
            lastKillMsg = msg;
            if (msg.PlayerTag == CorePlayPlayerTag.Opponent)
            {
                Messenger.Broadcast<int>(AchievementOption.AAN002.ToString(), 1);
                if (msg.IsLeader)
                {
                    Messenger.Broadcast<int>(AchievementOption.AAN003.ToString(), 1);
                }
                // subType values from 300 up to 399 form the range that counts toward AAN009. A
                // null UnitInfo skips this check.
                if (msg.UnitInfo != null && msg.UnitInfo.subType >= 300 && msg.UnitInfo.subType < 400)
                {
                    Messenger.Broadcast<int>(AchievementOption.AAN009.ToString(), 1);
                }
            }
            else
            {
                if (msg.AtckerStamp == AttackerStamp.Trap)
                {
                    Messenger.Broadcast<int>(AchievementOption.AAN012.ToString(), 1);
                }
                if (msg.KillerInfo != null)
                {
                    switch ((EnmCorpsType)msg.KillerInfo.subType)
                    {
                        case EnmCorpsType.DALLE_TRAP:
                            Messenger.Broadcast<int>(AchievementOption.AAN015.ToString(), 1);
                            break;
                        case EnmCorpsType.BOMB:
                            Messenger.Broadcast<int>(AchievementOption.AAN016.ToString(), 1);
                            break;
                        case EnmCorpsType.TESLA:
                            Messenger.Broadcast<int>(AchievementOption.AAN017.ToString(), 1);
                            break;
                        case EnmCorpsType.TURRET:
                            Messenger.Broadcast<int>(AchievementOption.AAN018.ToString(), 1);
                            break;
                        case EnmCorpsType.CANON:
                            Messenger.Broadcast<int>(AchievementOption.AAN019.ToString(), 1);
                            break;
                        case EnmCorpsType.TANK:
                            Messenger.Broadcast<int>(AchievementOption.AAN020.ToString(), 1);
                            break;
                        case EnmCorpsType.ROTOTANK:
                            Messenger.Broadcast<int>(AchievementOption.AAN021.ToString(), 1);
                            break;
                        case EnmCorpsType.SNIPER:
                            Messenger.Broadcast<int>(AchievementOption.AAN022.ToString(), 1);
                            break;
                    }
                }
            }
        }
    }

    void OnBattleUnitCommbo()
    {
        Messenger.Broadcast<int>(AchievementOption.AAN023.ToString(), 1);
    }

    void OnEnterBattleByPVP()
    {
        Messenger.Broadcast<int>(AchievementOption.AAN028.ToString(), 1);
        // Battle-related handlers save immediately through DoSaveAchievement rather than through
        // the delayed path, so they do not wait for the gameplay check.
        DoSaveAchievement();
    }

    void OnPVPBattleScoring(List<int> loseID, int costTime,float countTime)
    {
        Messenger.Broadcast<int>(AchievementOption.AAN029.ToString(), 1);
        // AAN031 needs no lost units and a costTime under 600. AAN032 needs a countTime strictly
        // between 0 and 30, so a countTime of 0 never qualifies.
        if (loseID.Count == 0 && costTime < 600)
        {
            Messenger.Broadcast<int>(AchievementOption.AAN031.ToString(), 1);
        }
        if (countTime < 30 && countTime > 0)
        {
            Messenger.Broadcast<int>(AchievementOption.AAN032.ToString(), 1);
        }
        DoSaveAchievement();
    }

    void OnBuildingUpdate(int buildingID, UpgradeStatus gradeStatus)
    {
        // Building 1 copies the value returned by DataCenter.GetBuilding(1) into APN010, and only
        // when its upgrade has ended. A save is sent for every upgrade status, including ones that
        // have not ended.
        if (buildingID == 1 && gradeStatus == UpgradeStatus.End)
        {
            setAchievementValue(AchievementOption.APN010.ToString(), DataCenter.Instance.GetBuilding(1));
        }
        DoSaveAchievement();
    }
    
    void OnTaskComplete(string taskID)
    {
        Messenger.Broadcast<int>(AchievementOption.APN015.ToString(), 1);

        // The stored value holds DateTime ticks of the last counted task day, and 0 means no day
        // has been stored yet.
        long dayOld = PlayerPrefsX.GetLong(AchievementOption.APN007.ToString(), 0);
        DateTime old = new DateTime(dayOld);
        TimeSpan dayspan = DateTime.Now - old;
        // A different day of the month within 24 hours extends the streak. For example, a task at
        // 23:00 on the 5th followed by one at 08:00 on the 6th is 9 hours apart on different days,
        // so the streak increments. A task on the same day changes nothing.
        if (dayOld == 0 || (old.Day != DateTime.Now.Day && dayspan.TotalHours < 24))//day++
        {
            PlayerPrefsX.SetLong(AchievementOption.APN007.ToString(), DateTime.Now.Ticks);
            Messenger.Broadcast<int>(AchievementOption.APN007.ToString(), 1);
        }
        else if (dayspan.TotalHours > 24)//day=0;
        {
            setAchievementValue(AchievementOption.APN007.ToString(), 0);
            PlayerPrefsX.SetLong(AchievementOption.APN007.ToString(), DateTime.Now.Ticks);
            Messenger.Broadcast<int>(AchievementOption.APN007.ToString(), 1);
        }

        DoSaveAchievement();
    }

	void OnUnlockSoldier(int id)
	{
        Messenger.Broadcast<int>(AchievementOption.APN011.ToString(), 1);

        DoSaveAchievement();
	}
   
    void OnSummonedSolider(int type, int count, bool isPlayerSummon)
    {
        // Only summons made by the player count, and only outside VSMe battles. Each summon event
        // adds 1 regardless of its count argument.
        if (isPlayerSummon && !GameTools.IsVSMe())
        {
            Messenger.Broadcast<int>(AchievementOption.AAN004.ToString(), 1);
            Messenger.Broadcast<int>(AchievementOption.AAN005.ToString(), 1);
        }
    }

    void OnBattleResult(ScoringAwardData result)
    {
        Achievement achieve;
        bool isVSMeResult = GameTools.IsVSMe();
        if (!isVSMeResult)
        {
            if (result.isWin)
            {
                Messenger.Broadcast<int>(AchievementOption.AAN001.ToString(), 1);
                Messenger.Broadcast<int>(AchievementOption.AAN010.ToString(), 1);
            }
            else
            {
                // AAN010 behaves as a win streak. A loss resets it to 0 unless the achievement has
                // already reached its needValue.
                if (_dicAchievement.TryGetValue(AchievementOption.AAN010.ToString(), out achieve))
                {
                    if (achieve.data.Store < achieve.config.needValue)
                    {
                        achieve.store = 0;
                    }
                }
            }

            Dictionary<string, int> dicRank = new Dictionary<string, int>() {
            {"D",1}, {"C", 2}, {"B", 3}, {"A", 4}, {"S", 5}
            };
            // A battle_rank outside D, C, B, A and S makes this lookup throw KeyNotFoundException.
            // The mapped number is compared against the achievement's numeric extends, so rank A
            // (4) meets an extends of "3".
            setForExtend(AchievementOption.AAN006.ToString(), dicRank[result.battle_rank]);
            setForExtend(AchievementOption.AAN007.ToString(), result.battle_rank);

            if (result.isGiveup)
            {
                Messenger.Broadcast<int>(AchievementOption.APN004.ToString(), 1);
            }

            // AAN005 counts summons within one battle, and it is reset after every non-VSMe battle
            // that has not reached needValue.
            if (_dicAchievement.TryGetValue(AchievementOption.AAN005.ToString(), out achieve))
            {
                if (achieve.data.Store < achieve.config.needValue)
                {
                    achieve.store = 0;
                }
            }

            // A battle ends with AAN013 when its final recorded kill came from a turret gun barrel
            // and the player did not give up.
            if (lastKillMsg.AtckerStamp == AttackerStamp.TurretGunBarrel && !result.isGiveup)
            {
                Messenger.Broadcast<int>(AchievementOption.AAN013.ToString(), 1);
            }

            // This achievement only fires when the number of remaining soldiers, written as text,
            // equals the configured extends exactly after trimming.
            setForExtend(AchievementOption.AAN008.ToString(), result.last_soldiers.ToString());

            Messenger.Broadcast<int>(AchievementOption.AAN000.ToString(), 1);

            foreach (var res in result.ResourceAward)
            {
                if (res.ResType == EnmCurrencyType.GOLD)
                {
                    Messenger.Broadcast(AchievementOption.AAN014.ToString(), res.Num);
                }
                if (res.ResType == EnmCurrencyType.STEEL)
                {
                    Messenger.Broadcast(AchievementOption.AAN024.ToString(), res.Num);
                }
                if (res.ResType == EnmCurrencyType.STONE)
                {
                    Messenger.Broadcast(AchievementOption.AAN025.ToString(), res.Num);
                }
            }

            // The player's current Elo is stored as an absolute value.
            setAchievementValue(AchievementOption.APN008.ToString(), DataCenter.Instance.player.Elo);
        }
        else
        {
            Messenger.Broadcast(AchievementOption.ADN010.ToString(), 1);
        }
        DoSaveAchievement();
        // The reset runs after the save on both the VSMe and the non-VSMe paths.
        lastKillMsg = new UnitKilledMsg();
    }
    //---------------------标记成就(区分成就)--------------------------------
    /// <summary>
    /// 计数自增
    /// </summary>
    /// <param name="opt">成就项</param>
    void setForExtend(string opt, string ext, int value = 1)
    {
        Achievement achieve;
        // Fires only when the achievement exists and its trimmed extends text equals ext, as in
        // the rank-letter and soldier-count checks.
        if (_dicAchievement.TryGetValue(opt, out achieve) && ext.Trim() == achieve.config.extends.Trim())
        {
            Messenger.Broadcast(opt, value);
        }
    }

    void setForExtend(string opt, int ext, int value = 1)
    {
        Achievement achieve;
        if (_dicAchievement.TryGetValue(opt, out achieve))
        {
            // int.Parse throws if extends is not numeric. The broadcast fires when ext is at or
            // above the configured threshold.
            if (ext >= int.Parse(achieve.config.extends))
            {
                Messenger.Broadcast(opt, value);
            }
        }
    }

    /// <summary>
    /// A missing option is silently ignored. This writes store directly without broadcasting, so it
    /// is up to the caller to schedule a save.
    /// </summary>
    private void setAchievementValue(string opt, int value)
    {
        Achievement achieve;
        if (_dicAchievement.TryGetValue(opt, out achieve))
        {
            achieve.store = value;
        }
    }

    private int getAchievementValue(string opt)
    {
        Achievement achieve;
        if (_dicAchievement.TryGetValue(opt, out achieve))
        {
            return achieve.store;
        }
        // Returns 0 for an unknown option, which cannot be told apart from a stored 0.
        return 0;
    }

	public void UnlockedAchievement(AchievementOption option)
	{
		Achievement achieve;
		if (_dicAchievement.TryGetValue(option.ToString(), out achieve))
		{
			// Forces completion by setting store to needValue, then pushes to the server
			// immediately.
			achieve.store = achieve.config.needValue;
			DoSaveAchievement();
		}
	}
}
