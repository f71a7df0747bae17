/*
 * Counts daily quest progress on the client and keeps it in step with the server. Gameplay
 * messages come in through the Messenger listeners registered in Initialize, are turned into task
 * message types, and OnMsgReceive advances every matching DailyTask in m_dailyTasks. Progress goes
 * to the server in one batch, through PushDailyTask, on the first Update where m_isUpdate is true
 * and no classic match is running. Replies to fetch, push and reward requests all end in
 * RefreshDailyTask. It rebuilds the list from config, restarts the countdown that schedules the
 * next fetch, and broadcasts change messages. Failed requests are retried later through
 * DoRequestDelay.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using cs;
using Network;
using Framework;
using Resource = cs.Resource;
using BaseInfoType = cs.BaseInfoType;
using dataconfig;

//日常任务系统类
public class DailyTaskSystem : IInitializeable, IUpdateable {

    /// <summary>
    /// RefreshDailyTask casts the server's integer quest state straight to this enum, so these
    /// numbers must match the server's state values.
    /// </summary>
    public enum TastState
    {
        Locked = 0,//未解锁
        Unlocked = 1,//已解锁
        Completed = 2,//已完成
    }

    public enum SignType
    {
        None = -1,//无符号
        Greater = 10,//大于
        GreaterEqual = 20,//大于等于
        Equal = 30,//等于
    }

    /// <summary>
    /// IsDailyQuestOnEnable compares with &gt;=, so players at level 4 and above get task progress.
    /// </summary>
    public const int m_levelLimit = 4;          // 玩家等级到多少级才可以进行每日任务

    /// <summary>
    /// These command IDs go to BussicnessServer.SendMsg, and OnTaskResponse compares the returned
    /// cmdId against them to choose which request to retry.
    /// </summary>
    private const uint CMD_GET_QUEST_DATA = 10705;
    private const uint CMD_PUSH_QUEST_DATA = 10707;
    private const uint CMD_GET_QUEST_REWARD = 10709;

    /// <summary>
    /// Each Update checks this flag. When it is true outside a match, Update clears it and sends
    /// one push, so several progress changes can share a single request.
    /// </summary>
    public bool m_isUpdate = false;
    /// <summary>
    /// Makes RefreshDailyTask compute isNewTask and save the task IDs only on the first successful
    /// refresh of this instance.
    /// </summary>
    private bool m_isInitialize = false;

    public DateTime LastTaskUpdateTime;		    // 记录上次更新日任务的时间

    /// <summary>
    /// RefreshDailyTask recreates this countdown from each server reply. UnInitialize destroys it
    /// so it cannot fire after teardown.
    /// </summary>
    public TimeProgress m_timeProgress;     //倒计时

    /// <summary>
    /// Set only on the first refresh. It is true when the task IDs differ from those stored in
    /// GamePref in a previous session.
    /// </summary>
    public bool isNewTask;  //是否为更新的任务

    public List<DailyTask> m_dailyTasks = new List<DailyTask>();

    // 保存上次的值
    private int m_lastGoldNum = -1;
    /// <summary>
    /// -1 means no baseline is known yet. The first change message for a currency only records the
    /// amount and never counts as spending.
    /// </summary>
    private int m_lastDiamondNum = -1;
    private int m_lastSteelNum = -1;
    private int m_lastStoneNum = -1;
    /// <summary>
    /// A second switch on top of the level check. When false, OnMsgReceive ignores all progress
    /// without touching stored values.
    /// </summary>
    private bool m_isEnable = true;

    public void EnableDailyTaskSys(bool value)
    {
        m_isEnable = value;
    }

    public void Initialize()
    {
        // Every listener added here is removed in UnInitialize with the same message name and type
        // arguments. Add and remove new listeners in pairs.
        Messenger.AddListener<EnmTaskMsgType, int, int>("MSG_TASK_DATAEYE_CENTER", OnMsgReceive);
        Messenger.AddListener<int, int, int>("MSG_DATACENTER_ITEM_CHANGED", OnItemChanged);

        Messenger.AddListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", OnBattleUnitKilled);
        Messenger.AddListener<int>("MSG_CIRCLE_OCCUPIED", OnStoreOccupied);
        Messenger.AddListener<ScoringAwardData>("MSG_ACCOUNT_BATTLERESULT", OnBattleAccount);//战场结算

        Messenger.AddListener<cs.EnmCurrencyType, int>("MSG_COLLECT_GOLD", OnCollectGold);
        Messenger.AddListener<int, int>("MSG_TECHTREENEW_STATE", OnReceiveTechState);
        Messenger.AddListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", OnReceiveBuildState);

        Messenger.AddListener("MSG_PVP_ENTER_BATTLE", OnEnterBattleByPVP);
        Messenger.AddListener<List<int>, int>("MSG_PVP_BATTLE_SCORING2", OnPVPBattleScoring);

        //摆放防御
        Messenger.AddListener("MSG_PUT_DEFENCE", OnPutDefence);

        //查看他人地图
        Messenger.AddListener("MSG_VIEW_CREATIONMAP", OnCheckOtherPlayer);

        //查看回放数据
        Messenger.AddListener("MSG_VIEW_REPLAY", OnWatchReplay);

    }

    public void UnInitialize()
    {
        Messenger.RemoveListener<cs.EnmTaskMsgType, int, int>("MSG_TASK_DATAEYE_CENTER", OnMsgReceive);
        Messenger.RemoveListener<int, int, int>("MSG_DATACENTER_ITEM_CHANGED", OnItemChanged);

        Messenger.RemoveListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", OnBattleUnitKilled);
        Messenger.RemoveListener<int>("MSG_CIRCLE_OCCUPIED", OnStoreOccupied);
        Messenger.RemoveListener<ScoringAwardData>("MSG_ACCOUNT_BATTLERESULT", OnBattleAccount);//战场结算

        Messenger.RemoveListener<cs.EnmCurrencyType, int>("MSG_COLLECT_GOLD", OnCollectGold);
        Messenger.RemoveListener<int, int>("MSG_TECHTREENEW_STATE", OnReceiveTechState);
        Messenger.RemoveListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", OnReceiveBuildState);

        Messenger.RemoveListener("MSG_PVP_ENTER_BATTLE", OnEnterBattleByPVP);
        Messenger.RemoveListener<List<int>, int>("MSG_PVP_BATTLE_SCORING2", OnPVPBattleScoring);

        //摆放防御
        Messenger.RemoveListener("MSG_PUT_DEFENCE", OnPutDefence);

        Messenger.RemoveListener("MSG_VIEW_CREATIONMAP", OnCheckOtherPlayer);

        //查看回放数据
        Messenger.RemoveListener("MSG_VIEW_REPLAY", OnWatchReplay);

        // Stops the countdown so TimeOverGetTasks is not called on a system that has been
        // uninitialized.
        TimeProgress.Destroy(ref m_timeProgress);

    }

    public void Update()
    {
        if (m_isUpdate)
        {
            // Returning without clearing m_isUpdate keeps the push pending, so it is sent on the
            // first Update after the match ends.
            if (ClassicGameplay.IsGamePlaying)
            {
                return;
            }
            m_isUpdate = false;
            PushDailyTask();
        }
    }

    /// <summary>
    /// Waits 5 seconds, then keeps polling every 5 seconds while a classic match is running, so the
    /// task fetch never happens mid-match.
    /// </summary>
    IEnumerator GetTasks()
    {
        yield return new WaitForSeconds(5f);

        while (ClassicGameplay.IsGamePlaying)
        {
            yield return new WaitForSeconds(5f);
        }
        GetTaskData();
    }

    public void TimeOverGetTasks()
    {
        GameKernel.StartMonoCoroutine(GetTasks());
    }
    
    /// <summary>
    /// 收消息自动判断是否更新
    /// </summary>
    public void OnMsgReceive(EnmTaskMsgType type, int amount = 1 ,int para = -1)
    {
        // Both gates must pass: player level at or above m_levelLimit, and the system not disabled
        // through EnableDailyTaskSys.
        if (!IsDailyQuestOnEnable())
        {
            return;
        }
        if (!m_isEnable)
        {
            return;
        }

        DailyTask task = null;
        // The loop does not stop at the first match, so every task with this message type advances
        // from the same event.
        for (int i = 0; i < m_dailyTasks.Count; i++)
        {
            task = m_dailyTasks[i];
            if (task.msgType == type)
            {
                // A two-element para is an inclusive [min, max] range checked against the event's
                // para. For example, range {77, 99} accepts grade 88. Callers that leave para at
                // its default of -1 advance a ranged task only if its range contains -1. Tasks
                // with any other para count advance regardless of para.
                if (task.para.Count == 2)
                {
                    if (para >= task.para[0] && para <= task.para[1])
                    {
                        task.Advance(amount);
                    }
                }
                else
                {
                    task.Advance(amount);
                }
            }
        }
    }

    public void OnItemChanged(int type, int subType, int num)
    {
        // Only decreases count as spending. If gold goes from 500 to 320, Task_CostGold advances
        // by 180. An increase only moves the baseline. Non-currency items and other currencies are
        // ignored.
        if (type == (int)EnmGameItemType.CURRENCY && subType == (int)EnmCurrencyType.GOLD)
        {
            if (m_lastGoldNum != -1 && m_lastGoldNum > num)
            {
                OnMsgReceive(EnmTaskMsgType.Task_CostGold, (m_lastGoldNum - num));
            }
            m_lastGoldNum = num;
            return;
        }
        if (type == (int)EnmGameItemType.CURRENCY && subType == (int)EnmCurrencyType.DIAMOND)
        {
            if (m_lastDiamondNum != -1 && m_lastDiamondNum > num)
            {
                OnMsgReceive(EnmTaskMsgType.Task_CostDiamond, (m_lastDiamondNum - num));
            }
            m_lastDiamondNum = num;
            return;
        }
        if (type == (int)EnmGameItemType.CURRENCY && subType == (int)EnmCurrencyType.STEEL)
        {
            if (m_lastSteelNum != -1 && m_lastSteelNum > num)
            {
                OnMsgReceive(EnmTaskMsgType.Task_CostSteel, (m_lastSteelNum - num));
            }
            m_lastSteelNum = num;
            return;
        }
        if (type == (int)EnmGameItemType.CURRENCY && subType == (int)EnmCurrencyType.STONE)
        {
            if (m_lastStoneNum != -1 && m_lastStoneNum > num)
            {
                OnMsgReceive(EnmTaskMsgType.Task_CostStone, (m_lastStoneNum - num));
            }
            m_lastStoneNum = num;
            return;
        }
    }

    /// <summary>
    /// 战场单位死亡事件
    /// </summary>
    /// <param name="msg"></param>
    public void OnBattleUnitKilled(UnitKilledMsg msg)
    {
        // Only units on the opponent's side count. A soldier advances its leader or normal task
        // plus the general soldier task. Every opponent unit then advances Task_DestroyBattleUnit
        // with its unit id as para, so a ranged task can target a span of unit ids.
        if(msg.PlayerTag == CorePlayPlayerTag.Opponent)
        {
            // The soldier flag is a string, and only the exact value "Yes" counts.
            if(msg.UnitInfo.isSoldier == "Yes")
            {
                if (msg.IsLeader)
                {
                    OnMsgReceive(EnmTaskMsgType.Task_DestroySoldierCaptial, 1);
                }
                else
                {
                    OnMsgReceive(EnmTaskMsgType.Task_DestroySoldierNormol, 1);
                }

                OnMsgReceive(EnmTaskMsgType.Task_DestroySoldier, 1);
            }
            OnMsgReceive(EnmTaskMsgType.Task_DestroyBattleUnit, 1, msg.UnitInfo.id);
        }
    }

    public void OnStoreOccupied(int circleID)
    {
        // Circle ID 1 counts as taking the base center. Every other ID counts as taking a store.
        if(circleID == 1)
        {
            OnMsgReceive(EnmTaskMsgType.Task_OccupyBaseCenter, 1);
        }
        else
        {
            OnMsgReceive(EnmTaskMsgType.Task_OccupyStore, 1);
        }
    }

    public void OnPutDefence()
    { 
        OnMsgReceive(EnmTaskMsgType.Task_PutDefence, 1);
    }

    public void OnCheckOtherPlayer()
    {
        OnMsgReceive(EnmTaskMsgType.Task_ViewCreationMap, 1);
    }

    public void OnWatchReplay()
    {
        OnMsgReceive(EnmTaskMsgType.Task_ViewReplay, 1);
    }

    public void OnReceiveTechState(int id ,int state)
    {
        // Only state 1 advances the tech task. All other state values are ignored.
        if(state == 1)
        {
            OnMsgReceive(EnmTaskMsgType.Task_StudyTechEnd, 1);
        }
    }

    public void OnReceiveBuildState(int id, UpgradeStatus state)
    {
        if (state == UpgradeStatus.End)
        {
            OnMsgReceive(EnmTaskMsgType.Task_UpgradeBuildingEnd, 1);
        }
    }

    /// <summary>
    /// 战场结算
    /// </summary>
    /// <param name="data"></param>
    public void OnBattleAccount(ScoringAwardData data)
    {
        // Every rank and reward check runs only on a win. An unrecognized battle_rank leaves grade
        // at 0, which is still sent as para to Task_GainGrade.
        if (data.isWin)
        {
            //星级评价任务
            int grade = 0;
            if (data.battle_rank == "S")
            {
                grade = 99;
            }
            if (data.battle_rank == "A")
            {
                grade = 88;
            }
            if (data.battle_rank == "B")
            {
                grade = 77;
            }
            if (data.battle_rank == "C")
            {
                grade = 66;
            }
            if (data.battle_rank == "D")
            {
                grade = 55;
            }

            //破坏度
            if (data.deadRank == "A" || data.deadRank == "S")
            {
                OnMsgReceive(EnmTaskMsgType.Task_GainDeadGrade, 1);
            }
            //时间
            if (data.timeRank == "A" || data.timeRank == "S")
            {
                OnMsgReceive(EnmTaskMsgType.Task_GainTimeGrade, 1);
            }
            //额外占领点
            if (data.captureRank == "A" || data.captureRank == "S")
            {
                OnMsgReceive(EnmTaskMsgType.Task_GainCaptureGrade, 1);
            }
            //最大连击
            if (data.maxHitRank == "A" || data.maxHitRank == "S")
            {
                OnMsgReceive(EnmTaskMsgType.Task_GainCommboGrade, 1);
            }
            OnMsgReceive(EnmTaskMsgType.Task_GainGrade, 1, grade);

            OnMsgReceive(EnmTaskMsgType.Task_GameWin, 1);
            
            // Each reward entry advances the pillage task for its currency by its amount.
            // Currencies other than gold, steel and stone are skipped.
            foreach (Resource res in data.ResourceAward)
            {
                if (res.ResType == EnmCurrencyType.GOLD)
                {
                    OnMsgReceive(EnmTaskMsgType.Task_PillageGold, res.Num);
                }
                if (res.ResType == EnmCurrencyType.STEEL)
                {
                    OnMsgReceive(EnmTaskMsgType.Task_PillageSteel, res.Num);
                }
                if (res.ResType == EnmCurrencyType.STONE)
                {
                    OnMsgReceive(EnmTaskMsgType.Task_PillageStone, res.Num);
                }
            }
        }
        else
        {
            //连胜中断
            DailyTask task = null;
            // A loss sets back every task whose ID equals "MN3009". No other task is touched.
            for (int i = 0; i < m_dailyTasks.Count; i++)
            {
                task = m_dailyTasks[i];
                if (task.ID == "MN3009")
                {
                    task.Reset();
                }
            }
        }
    }

    /// <summary>
    /// 收集完资源通知
    /// </summary>
    /// <param name="type"></param>
    private void OnCollectGold(cs.EnmCurrencyType type, int money)
    {
        // One collection advances the amount task by the collected money and the count task by
        // OnMsgReceive's default amount of 1. Other currency types do nothing.
        switch (type)
        {
            case EnmCurrencyType.GOLD:
                OnMsgReceive(EnmTaskMsgType.Task_collectionGold, money);
                OnMsgReceive(EnmTaskMsgType.Task_collectionGoldCount);
                break;
            case EnmCurrencyType.STEEL:
                OnMsgReceive(EnmTaskMsgType.Task_collectionSteel, money);
                OnMsgReceive(EnmTaskMsgType.Task_collectionSteelCount);
                break;
            case EnmCurrencyType.STONE:
                OnMsgReceive(EnmTaskMsgType.Task_collectionStone, money);
                OnMsgReceive(EnmTaskMsgType.Task_collectionStoneCount);
                break;
        }
    }

    private void OnEnterBattleByPVP()
    {
        OnMsgReceive(EnmTaskMsgType.Task_1V1Attack, 1);
    }

    private void OnPVPBattleScoring(List<int> destoryID, int IsWin)
    {
        // Only the value 1 counts as a win. Task_1V1BreakCanno advances only when exactly two
        // destroyed IDs are reported, whether or not the battle was won.
        if (IsWin == 1)//胜利
        {
            OnMsgReceive(EnmTaskMsgType.Task_1V1Win, 1);
        }
        if (destoryID.Count == 2)
        {
            OnMsgReceive(EnmTaskMsgType.Task_1V1BreakCanno, 1);
        }
    }

    /// <summary>
    /// The match check runs once. After the optional delay, a running match adds one extra
    /// 60-second wait, and then req runs whether or not the match has ended.
    /// </summary>
    public IEnumerator DoRequestDelay(Action req, float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        if (ClassicGameplay.IsGamePlaying)
        {
            yield return new WaitForSeconds(60f);
        }
        req();
    }

    /// <summary>
    /// 检查是否为更新任务
    /// </summary>
    public bool CheckIsNewTask()
    {
        // The tasks count as new if no IDs are stored, if the stored list is shorter, or if any
        // position holds a different ID. For example, stored {A, B} against current {A, C} gives
        // true. An empty current list, or a longer stored list with the same prefix, gives false.
        bool isNew = false;
        string[] preDailyTask = GamePref.PreDailyTaskList;
        for(int i = 0 ; i < m_dailyTasks.Count ; i++)
        {
            if(preDailyTask == null || i >= preDailyTask.Length || m_dailyTasks[i].ID != preDailyTask[i])
            {
                isNew = true;
            }
        }
        return isNew;
    }

    /// <summary>
    /// 储存日常任务
    /// </summary>
    public void SavePreDailyTask()
    {
        // An empty list is never saved, so the IDs stored from earlier stay in GamePref.
        if (m_dailyTasks.Count > 0)
        {
            string[] preDailyTask = new string[m_dailyTasks.Count];
            for (int i = 0; i < m_dailyTasks.Count; i++)
            {
                preDailyTask[i] = m_dailyTasks[i].ID;
            }
            GamePref.PreDailyTaskList = preDailyTask;
        }
    }

    /// <summary>
    /// A null list leaves tasks, the countdown and the broadcasts untouched. Otherwise the list is
    /// fully replaced, not merged, so progress not yet pushed is lost.
    /// </summary>
    public void RefreshDailyTask(List<QuestInfo> quests, int timeDown)
    {
        if (quests == null)
        {
            return;
        }
        // This saves the outgoing IDs before the list is cleared. On the first call the list is
        // still empty, so nothing is saved, and CheckIsNewTask below compares against the previous
        // session's IDs.
        SavePreDailyTask();//保存更新之前的数据
        m_dailyTasks.Clear();

        int finishedTotalNum = 0;//已完成任务总数

        for (int i = 0; i < quests.Count; i++)
        {
            {
                dataconfig.QuestList questConfig = ResBinData.Instance.GetDailyTaskByTaskId(quests[i].QuestId);
                // A quest with no local config is logged and skipped, so it does not count toward
                // finishedTotalNum.
                if (questConfig == null)
                {
                    UnityEngine.Logger.LogError("this task is null");
                    continue;
                }

                DailyTask task = new DailyTask(questConfig, quests[i].Value);

                task.IsVip = quests[i].IsVip;//是否为vip任务

                task.State = (TastState)quests[i].State;//1表示领取奖励 2表示做过了
                task.TaskLv = quests[i].TaskLv;//任务等级
                if (questConfig.random_variable == 1)
                {
                    //根据玩家玩家的颜色确定当前任务的哪种颜色
                    task.QuestColor = (quests[i].OffsetColor + DataCenter.Instance.player.colorIndex) % 6;
                }
                else
                {
                    task.QuestColor = -1;
                }

                m_dailyTasks.Add(task);

                // Only Completed tasks are counted. Unlocked tasks with rewards still to claim are
                // left out of the total.
                if (task.State == TastState.Completed)
                {
                    finishedTotalNum++;
                }
            }
        }

        if (!m_isInitialize)
        {
            isNewTask = CheckIsNewTask();
            SavePreDailyTask();
            m_isInitialize = true;
        }

        // The old countdown is destroyed first so that only one timer can call TimeOverGetTasks.
        if (m_timeProgress != null)
        {
            TimeProgress.Destroy(ref m_timeProgress);
            m_timeProgress = null;
        }

        // The server-supplied timeDown drives the next refresh: TimeOverGetTasks is passed as the
        // callback, and it waits for any match to end before fetching.
        m_timeProgress = TimeProgress.Create(timeDown, timeDown, TimeOverGetTasks, false, true);

        Messenger.Broadcast("MSG_TASK_CONTENT_CHANGED");
        Messenger.Broadcast<int>("MSG_TASK_TOTAL_STATE", finishedTotalNum);
    }

    public void PushDailyTask()
    {
        // Sends the current value of every task in one request. The reply goes to OnTaskResponse,
        // which replaces the local list with the server's view.
        CSPushQuestDataReq msg = new CSPushQuestDataReq();
        for (int i = 0; i < m_dailyTasks.Count; ++i)
        {
            PushInfo info = new PushInfo();
            info.QuestId = m_dailyTasks[i].ID;
            info.Number = m_dailyTasks[i].CurrentValue;
            msg.Push.Add(info);
        }

        GameKernel.Get<BussicnessServer>().SendMsg(CMD_PUSH_QUEST_DATA, msg, OnTaskResponse);
    }

    public void GainTaskReward(string ID)
    {
        // The reply to the reward request also carries the full quest list, which OnTaskResponse
        // passes to RefreshDailyTask.
        CSGetQuestRewardReq msg = new CSGetQuestRewardReq();
        msg.QuestId = ID;

        GameKernel.Get<BussicnessServer>().SendMsg(CMD_GET_QUEST_REWARD, msg, OnTaskResponse);
    }

    public void GetTaskData()
    {
        CSGetQuestListReq msg = new CSGetQuestListReq();

        GameKernel.Get<BussicnessServer>().SendMsg(CMD_GET_QUEST_DATA, msg, OnGetTaskResponse);
    }

    private void OnGetTaskResponse(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {        
        // On success, the list is refreshed on the instance registered in GameKernel, not
        // necessarily this one. On failure, the fetch is retried after 60 seconds, with one more
        // minute added if a match is running.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetQuestListRes descProto = PackCodec.Deserialize<CSGetQuestListRes>(RecvMsg);

            GameKernel.Get<DailyTaskSystem>().RefreshDailyTask(descProto.Quest, descProto.Time);
        }
        else
        {
            GameKernel.StartMonoCoroutine(DoRequestDelay(GetTaskData, 60f));
        }
    }

    private void OnTaskResponse(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        // Push and reward replies are both read as CSGetQuestRewardRes. The list is refreshed
        // before the status is checked, so a nonzero status is only logged.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetQuestRewardRes descProto = PackCodec.Deserialize<CSGetQuestRewardRes>(RecvMsg);

            GameKernel.Get<DailyTaskSystem>().RefreshDailyTask(descProto.Quest, descProto.Time);

            int status = descProto.Status; //是否领取奖励是否成功
            if (status != 0)
            {
				UnityEngine.Logger.LogError("status is error");
            }
        }
        else
        {
            // A failed push is retried after 60 seconds. It resends the task values current at
            // that moment.
            if (cmdId == CMD_PUSH_QUEST_DATA)
            {
                GameKernel.StartMonoCoroutine(DoRequestDelay(PushDailyTask, 60f));
            }
            // This branch only runs if the get request was sent with this callback.
            if (cmdId == CMD_GET_QUEST_DATA)
            {
                GameKernel.StartMonoCoroutine(DoRequestDelay(GetTaskData, 60f));
            }
        }
    }

    /// <summary>
    /// 是否有任务已完成还未领取奖励
    /// </summary>
    public bool HasCompleteOneQuest()
    {
        if (m_dailyTasks == null)
        {
            return false;
        }

        DailyTask tempTask = null;
        // Returns at the first Unlocked task. Locked and Completed tasks never make this true.
        for (int i = 0; i < m_dailyTasks.Count; i++)
        {
            tempTask = m_dailyTasks[i];
            if (tempTask.State == TastState.Unlocked)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsDailyQuestOnEnable()
    {
        if (DataCenter.Instance.player.level >= m_levelLimit)
        {
            return true;
        }
        return false;
    }
}
