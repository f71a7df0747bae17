/*
 * Builds and tracks the PVP summon bar. Initialize turns each card selected in BattleDataCenter
 * into a soldier or skill card prefab under this object, keyed by card Id, and registers skill
 * cards with InitiativeSkillManage. RefreshSummonSoldiersProgress then passes the current energy
 * to every soldier card, and StartCDTime starts the shared cooldown on all cards. Instance is set
 * in Awake, so it is null before then.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;

public class PvpSummonManager : MonoBehaviour
{
    static PvpSummonManager s_instance;

    public bool Reviving = false;

    private Dictionary<int, PvpSummonSoliderManager> m_summonSoldierList;

    private Dictionary<int, PvpSkillCard> m_summonSkillList;

	public static PvpSummonManager Instance {
		get {
			return s_instance;
		}
	}

    public Dictionary<int, PvpSummonSoliderManager> SummonSoldierList {
        get {
            return m_summonSoldierList;
        }
    }

    public Dictionary<int, PvpSkillCard> SummonSkillList {
        get {
            return m_summonSkillList;
        }
    }

    void Awake()
    {
        Reviving = false;
        s_instance = this;
    }

	void Destroy()
	{
        s_instance = null;
        m_summonSoldierList.Clear();
        m_summonSkillList.Clear();
	}

    public void Initialize(List<CSBattleCard> soldierList)
    {
        // The dictionaries are created here, not in Awake, so the refresh and cooldown calls need
        // Initialize to have run.
        m_summonSoldierList = new Dictionary<int, PvpSummonSoliderManager>();
        m_summonSkillList = new Dictionary<int, PvpSkillCard>();

        InitiativeSkillManage.Instance.AttackerSkills = new List<InitiativeSkillStatus>();
        if (BattleGuideManage.Instance!=null)
        {
            // While a BattleGuideManage instance exists, the dictionaries and skill list are reset
            // but no cards are created.
            return;
        }

        // One slot counter, starting at 1, is shared by soldier and skill cards, so soldier,
        // skill, soldier get slots 1, 2, 3.
        int soldierCount = 1;
        List<CSBattleCard> CSBattleCardList = BattleDataCenter.Instance.pvpSelectedMercernaries;
        for (int i=0;i<CSBattleCardList.Count;i++)
        {
            if (CSBattleCardList[i].Level<=0 && CSBattleCardList[i].CardType == BattleCardType.CARD_SOLDIER)
            {
                // Soldier cards at level 0 or below are raised to level 1 in the shared list
                // before their config is read.
                CSBattleCardList[i].Level = 1;
                
            }
            if (CSBattleCardList[i].CardType == BattleCardType.CARD_SOLDIER)
            {
                GameObject prefab = Instantiate(Resources.Load("EnegrySystem/PVPSummonSolider")) as GameObject;
                prefab.transform.SetParent(transform, false);
                // Names use the list index, not the slot, e.g. "PVPSummonSolider_0".
                prefab.name = prefab.name.Replace("(Clone)", "_" + i.ToString());
                PvpSummonSoliderManager item = prefab.GetComponent<PvpSummonSoliderManager>();
                item.SetSolidersData(CSBattleCardList[i], soldierCount,false);
                // Add throws if two selected cards share an Id.
                m_summonSoldierList.Add(CSBattleCardList[i].Id, item);
                soldierCount++;
            }
            else if (CSBattleCardList[i].CardType == BattleCardType.CARD_SKILL)
            {
                int factionId = BattleDataCenter.Instance.CtrledPlayerFactionId;
                InitiativeSkillStatus info = new InitiativeSkillStatus(factionId, CSBattleCardList[i].Id, CSBattleCardList[i].Level);
                InitiativeSkillManage.Instance.AttackerSkills.Add(info);

                GameObject prefab = Instantiate(Resources.Load("EnegrySystem/PVPSkillCard")) as GameObject;
                prefab.transform.SetParent(transform, false);
                prefab.name = prefab.name.Replace("(Clone)", "_" + i.ToString());
                PvpSkillCard item = prefab.GetComponent<PvpSkillCard>();
                item.SetSolidersData(CSBattleCardList[i], soldierCount, info);
                m_summonSkillList.Add(CSBattleCardList[i].Id, item);
                soldierCount++;
            }
        }

        // Zero energy gives every soldier card its not-summonable look.
        RefreshSummonSoldiersProgress(0);
    }

    public PvpSummonSoliderManager GetSummonSoldier(int summonType)
    {
        // Throws KeyNotFoundException for an unknown Id.
        return m_summonSoldierList[summonType];
    }

    public void RefreshSummonSoldiersProgress(int curEnergy)
    {
        foreach (PvpSummonSoliderManager item in m_summonSoldierList.Values)
        {
            item.RefreshEnegryProgress(curEnergy);
        }
    }

    public void StartCDTime()
    {
        foreach (PvpSummonSoliderManager item in m_summonSoldierList.Values)
        {
            item.StartCDShow();
        }

        foreach (PvpSkillCard item in m_summonSkillList.Values)
        {
            item.StartCDShow();
        }
    }

    public void ChangeSummonPanelStatus()
    {
        
    }
}
