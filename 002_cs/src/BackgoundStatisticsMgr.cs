/*
 * Gathers battle statistics from messenger events: summon counts per soldier type, one record per
 * skill release with the server time, and running totals of energy gained and spent. Initialize
 * registers this object as the static Instance, fetches DataCenter from GameKernel, creates empty
 * lists and subscribes to four messages. UnInitialize removes the same four listeners. clearData
 * resets the lists and counters but leaves the subscriptions in place. The lists are null until
 * Initialize runs.
 */
using cs;
using Framework;
using System.Collections.Generic;

public class BackgoundStatisticsMgr : IInitializeable
{
    public DataCenter m_playerInfo;

    public List<SummonData> zdxwList;

    public List<SkillData> useSkillList;

    public int getEnergyNum;

    public int costEnergyNum;

    public string BattleID;

    /// <summary>
    /// Stays null until Initialize runs; each later Initialize replaces it with the calling object.
    /// </summary>
    static BackgoundStatisticsMgr s_instance;
    public static BackgoundStatisticsMgr Instance { get { return s_instance; } }

    public void Initialize()
    {
        BackgoundStatisticsMgr.s_instance = this;
        m_playerInfo = GameKernel.Get<DataCenter>();

        zdxwList = new List<SummonData>();
        useSkillList = new List<SkillData>();

        getEnergyNum = 0;

        costEnergyNum = 0;

        Messenger.AddListener<BattleSummonStatistcs>("MSG_BATTLE_SUMMON_STATISTICS", OnBattleSummonStatistcs);

        Messenger.AddListener<EnmCorpsType>("MSG_RELEASE_SKILL", OnUseSkillStatistcs);

        Messenger.AddListener<int>("MSG_ENERGY_GET", OnMSG_ENERGY_GET);
        Messenger.AddListener<int>("MSG_ENERGY_COST", OnMSG_ENERGY_COST);

    }

    public void UnInitialize()
    {
        Messenger.RemoveListener<BattleSummonStatistcs>("MSG_BATTLE_SUMMON_STATISTICS", OnBattleSummonStatistcs);

        Messenger.RemoveListener<EnmCorpsType>("MSG_RELEASE_SKILL", OnUseSkillStatistcs);

        Messenger.RemoveListener<int>("MSG_ENERGY_GET", OnMSG_ENERGY_GET);
        Messenger.RemoveListener<int>("MSG_ENERGY_COST", OnMSG_ENERGY_COST);

    }

    /// <summary>
    /// 数据清零
    /// </summary>
    public void clearData()
    {
        zdxwList.Clear();
        useSkillList.Clear();
        getEnergyNum = 0;
        costEnergyNum = 0;
    }


    /// <summary>
    /// 处理能源获得统计
    /// </summary>
    /// <param name="energy"></param>
    public void OnMSG_ENERGY_GET(int energy)
    {
        // The raw amount is added with no range check, so a negative value lowers the total.
        getEnergyNum += energy;
    }

    /// <summary>
    /// 处理能源消耗统计
    /// </summary>
    /// <param name="energy"></param>
    public void OnMSG_ENERGY_COST(int energy)
    {
        costEnergyNum += energy;
    }

	/// <summary>
	/// 处理召唤部队统计数据
	/// </summary>
	/// <param name="battleSummon"></param>
    public void OnBattleSummonStatistcs(BattleSummonStatistcs battleSummon)
    {
        bool isExist = false;

        // Every entry whose type matches is incremented. Entries are added only when none matches,
        // so each type has at most one entry. For example, types 3, 3, 5 give {3: 2} and {5: 1}.
        foreach( var isu in zdxwList)
        {
            if (isu.SoldierTypeId == battleSummon.iBingType)
            {
                isu.SkillNum++;
                isExist = true;
            }
        }

        if(!isExist)
        {
            SummonData data = new SummonData();
            data.SoldierTypeId = battleSummon.iBingType;
            data.SkillNum = 1;
            zdxwList.Add(data);
        }
    }

	/// <summary>
	/// 处理主角技能数据统计
	/// </summary>
	/// <param name="type"></param>
    public void OnUseSkillStatistcs(EnmCorpsType type)
    {
        // Releases are not merged: each one adds its own record, with the enum's integer value as
        // the id.
        SkillData date = new SkillData();
        date.DTSkillId = (int)type;
        date.DTeventTime = GameTools.GetServerTime();
        useSkillList.Add(date);
    }

}
