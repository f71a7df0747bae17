/*
 * Singleton component that keeps one skill object per corps type and a live list of mercenaries
 * per type, kept current by the created and destroyed messages. On Awake in Normal work mode it
 * walks the skill table and creates skill objects for types present in CustomData, or else in
 * SummonManager.SummonData. It then assigns skill ids and refreshes their UI, so CustomData only
 * matters if assigned before Awake. SkillLogic reads the mercenary lists and the highest-priority
 * id from here, and the lookups by type expect the type to be already registered.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;
using dataconfig;

public class SkillManager :MonoBehaviour {

    public static SkillManager Instance;
    Dictionary<EnmCorpsType, SkillDataLogic> m_skillDir = new Dictionary<EnmCorpsType, SkillDataLogic>();
    Dictionary<EnmCorpsType,List<Mercenary>> m_mercenaryDic = new Dictionary<EnmCorpsType,List<Mercenary>>();
    Dictionary<int, int> m_customDate;
    public Dictionary<int, int> CustomData { set { m_customDate = value; } get { return m_customDate; } }

    public int skillNum = 0;

    void Awake()
    {
        Instance = this;

        if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
        {
            CreateAllSkill();
        }

        StartListenMercenary();
    }

    void OnDestroy()
    {
        Instance = null;

        StopListrnMercenary();
    }

    public void StartListenMercenary()
    {
        Messenger.AddListener<Mercenary>("MSG_MERCENARY_CREATED", OnMercenaryCreated);
        Messenger.AddListener<Mercenary>("MSG_MERCENARY_DESTROIED", OnMercenaryDestroied);
    }

    public void StopListrnMercenary()
    {
        Messenger.RemoveListener<Mercenary>("MSG_MERCENARY_CREATED", OnMercenaryCreated);
        Messenger.RemoveListener<Mercenary>("MSG_MERCENARY_DESTROIED", OnMercenaryDestroied);
    }

    /// <summary>
    /// Appends the unit to its subtype's list, creating the list on first sight, and bumps the
    /// skill object's count only if a skill exists for that subtype.
    /// </summary>
    private void OnMercenaryCreated(Mercenary unit)
    {
        var eventTyep = unit.PartBattleUnitInfo.UnitSubType;
        if (m_mercenaryDic.ContainsKey(eventTyep))
        {
            m_mercenaryDic[eventTyep].Add(unit);
        }
        else
        {
            List<Mercenary> mercenaries =new List<Mercenary>();
            mercenaries.Add(unit);
            m_mercenaryDic[eventTyep] = mercenaries;
        }
        if (m_skillDir.ContainsKey(unit.PartBattleUnitInfo.UnitSubType))
        {
            m_skillDir[unit.PartBattleUnitInfo.UnitSubType].skillMercenaryAdd();
        }

    }

    private void OnMercenaryDestroied(Mercenary unit)
    {
        var eventTyep = unit.PartBattleUnitInfo.UnitSubType;
        // The skill count is reduced only when a list for the type exists, matching the adds in
        // OnMercenaryCreated.
        if (m_mercenaryDic.ContainsKey(eventTyep))
        {
            m_mercenaryDic[eventTyep].Remove(unit);
            if (m_skillDir.ContainsKey(eventTyep))
            {
                m_skillDir[eventTyep].skillMercenaryReduce();
            }
        }
    }

    public List<Mercenary> GetMercenaryCountByType(string type)
    {
        EnmCorpsType skillType = MercenariesManager.GetMercenaryType(type);
        // The dictionary indexer throws if no mercenary of this type has been created yet, so
        // callers must only ask for registered types.
        List<Mercenary> tempMerc = m_mercenaryDic[skillType];
        if (tempMerc != null)
        {
            return tempMerc;
        }
        return null;
    }

	// 获取类型是类型并且属性最高的佣兵Id
	public int GetMercenartIdByType(string type)
	{
		EnmCorpsType skillType = MercenariesManager.GetMercenaryType(type); // 佣兵类型


		List<Mercenary> tempMerc = m_mercenaryDic[skillType];

		// Both start at -1, so an empty list returns -1. A mercenary without skill info gets
		// priority -1 and can never win. The strict comparison keeps the first of equal
		// priorities: priorities 2, 5, 5 give the id of the first 5.
		int maxPriority = -1;
		int curretMercenaryId = -1;


		foreach (var mercenary in tempMerc)
		{
			int priority = -1;
			int mercenaryId = mercenary.PartBattleUnitInfo.UnitInfoId;
			skill info = ResBinData.Instance.GetSkillInfoByMercenaryID(mercenaryId);
			if (info != null)
			{
				priority = info.priority;
			}

			if (maxPriority < priority)
			{
				maxPriority = priority;
				curretMercenaryId = mercenaryId;
			}
		}

		return curretMercenaryId;
	}
	 
    /// <summary>
    /// Creates the skill object lazily from the SkillSystem/skillObject prefab under this manager,
    /// so every later call for that type returns the same component.
    /// </summary>
    private SkillDataLogic GetSkillObjet(string skillType)
    {
        EnmCorpsType mercenaryType = MercenariesManager.GetMercenaryType(skillType);
        if (!m_skillDir.ContainsKey(mercenaryType))
        {
            GameObject newSkillObject = Instantiate(Resources.Load("SkillSystem/skillObject")) as GameObject;
            newSkillObject.transform.SetParent(this.transform, false);
            m_skillDir[mercenaryType] = newSkillObject.GetComponent<SkillDataLogic>();
        }
        return (m_skillDir[mercenaryType]);
    }

    public SkillDataLogic GetSkillObjet(EnmCorpsType mercenaryType)
    {     
       // Unlike the string overload this never creates, and throws for a type with no skill
       // object.
       return (m_skillDir[mercenaryType]);        
    }

    /// <summary>
    /// 更新技能UI
    /// </summary>
    public void UpdateSkillUI(string skillType)
    {
        SkillDataLogic skillLogic =  GetSkillObjet(skillType);
        skillLogic.UpdateUI();
    }

    public int GetSkillsCount()
    {
        return m_skillDir.Count;
    }

    /// <summary>
    /// 生成当前兵团类型技能
    /// </summary>
    void CreateAllSkill()
    {
        var items = ResBinData.Instance.GetSkillArray ().items;
        int skillId = 0;
        Dictionary<int, int> dicData = null;
        if(CustomData!=null)
        {
            dicData = CustomData;
        }
        else
        {
            dicData = SummonManager.SummonData;
        }
        foreach (skill skillData in items)
        {
            int type = (int)MercenariesManager.GetMercenaryType(skillData.mercenaryType);
            if (dicData.ContainsKey(type))
            {
                SkillDataLogic skillLogic = GetSkillObjet(skillData.mercenaryType);
                // The id counter advances only on priority-1 rows, so rows with priorities 1, 2, 1
                // receive ids 1, 1, 2.
                if (skillData.priority == 1)
                {
                    skillId = skillId + 1;
                }
                skillLogic.SetSkillData(skillData, skillId);
            }
        }
        RefreshAllSkillUI();
    }

    /// <summary>
    /// 给出现的技能刷新UI
    /// </summary>

    void RefreshAllSkillUI()
    {

        var items = ResBinData.Instance.GetSkillArray().items;
        Dictionary<int, int> dicData = null;
        if (CustomData != null)
        {
            dicData = CustomData;
        }
        else
        {
            dicData = SummonManager.SummonData;
        }
        foreach (skill skillData in items)
        {
            int type = (int)MercenariesManager.GetMercenaryType(skillData.mercenaryType);
            if (dicData.ContainsKey(type))
            {
                SkillDataLogic skillLogic = GetSkillObjet(skillData.mercenaryType);
                skillLogic.RefreshSkillUI();
                // Counts matched table rows, not types: two rows of one type add 2 here but give
                // one entry in GetSkillsCount.
                skillNum = skillNum + 1;
            }
        }
    }

    /// <summary>
    /// 技能CD加速
    /// </summary>
    /// <param name="mercenaryType">兵团类型</param>
    /// <param name="quickenTime">加速时间</param>
    public void QuickSkillCdTime(EnmCorpsType mercenaryType, float quickenTime)
    {
        // Throws if no skill object exists for the type.
        m_skillDir[mercenaryType].QuickenCdTime(quickenTime);
    }
	
}
