/*
 * Runs the active-skill side of a battle: it keeps cooldown statuses for each faction's skills,
 * creates and ticks the skill objects that get cast, and picks where an automatically aimed skill
 * should land. Awake registers the singleton and subscribes to the core-play logic tick. Each tick
 * first advances the cooldown statuses, then advances the live skill items, cleaning and dropping
 * those that reach FINISH. Initialize has to run before ticks reach the opponent and per-faction
 * lists, and it also preloads prefabs for the skill cards it is given. When
 * TriVTriComLoader.Instance exists, statuses for each faction live in SkillsDicOfAll; otherwise
 * OpponentSKills holds the other side's statuses.
 */
using System.Collections.Generic;
using UnityEngine;
using cs;
using LockStep;
using System;

public class InitiativeSkillManage : MonoBehaviour
{


    /// <summary>
    /// Set in Awake, so Instance returns whichever instance woke last.
    /// </summary>
    static InitiativeSkillManage s_instance;
    public static InitiativeSkillManage Instance { get { return s_instance; } }


    /// <summary>
    /// Cooldown statuses of the controlled player's skills. This class reads and ticks the list but
    /// never creates it, so it must be assigned before the first tick or reset.
    /// </summary>
    public List<InitiativeSkillStatus> AttackerSkills;
    /// <summary>
    /// Statuses for the single enemy faction from GetOneCtrledPlayersEnemyId, one per PvpSkillData
    /// row, rebuilt on each Initialize call.
    /// </summary>
    public List<InitiativeSkillStatus> OpponentSKills;
    /// <summary>
    /// Callbacks that are set to null in OnDestroy; nothing in this class invokes them.
    /// </summary>
    public System.Action<Vector3> SkillAction;
    public System.Action SkillCancel;
    [HideInInspector]
    public int CurrentSelectSkillId = 0;

    /// <summary>
    /// Maps faction id to that faction's skill statuses. Initialize creates it only when
    /// TriVTriComLoader.Instance exists, so in the other mode it stays null.
    /// </summary>
    public Dictionary<int,List<InitiativeSkillStatus>> SkillsDicOfAll;


    /// <summary>
    /// Reference wrapper for a Vector3. GetTargetSquadCenter puts these into a priority list and
    /// writes positions into them afterwards, and the writes show up in the list because it holds
    /// the same objects. A bare Vector3 struct would be copied into each pair.
    /// </summary>
    public class vectorclass
    {
        public Vector3 vec;
        public vectorclass(Vector3 invec)
        {
            vec = invec;
        }

    }

    /// <summary>
    /// Skill items that have been cast and not yet finished; each logic tick updates them and
    /// removes those in FINISH.
    /// </summary>
    private List<InitiativeSkillItem> skills = new List<InitiativeSkillItem>();

    void Awake()
    {
        s_instance = this;
        // Paired with RemoveListener in OnDestroy, so a destroyed manager stops receiving ticks.
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
    }

    // when restart
    public void ResetAllSkills()
    {
        // Only m_CdTimer is zeroed: the controlled player's statuses first, then the other side's
        // statuses for the current mode.
        for (int k = 0; k < AttackerSkills.Count; k++)
        {
            AttackerSkills[k].m_CdTimer = 0;
        }
        if(TriVTriComLoader.Instance != null)
        {
            for (int i = 0; i < SkillsDicOfAll.Count; i++)
            {
                for (int j = 0; j < SkillsDicOfAll[i].Count; j++)
                {
                    SkillsDicOfAll[i][j].m_CdTimer = 0;
                }

            }
        }
        else
        {
            for (int j = 0; j < OpponentSKills.Count; j++)
            {
                OpponentSKills[j].m_CdTimer = 0;
            }
        }
        
    }


    public void Initialize(List<CSBattleCard> skillList1, List<CSBattleCard> skillList2)
    {
        int MyFactionId = BattleDataCenter.Instance.CtrledPlayerFactionId;
        int OpponentFactionId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
        OpponentSKills = new List<InitiativeSkillStatus>();
        // The same rows feed OpponentSKills and every faction list in SkillsDicOfAll, so each list
        // has one status per row, in row order.
        List<dataconfig.PvpSkillData> infoList = ResBinData.Instance.GetPvpSkillDataArray();
        foreach (dataconfig.PvpSkillData data in infoList)
        {
            InitiativeSkillStatus opponstatus = new InitiativeSkillStatus(OpponentFactionId, data.id, data.level);
            OpponentSKills.Add(opponstatus);
        }
        if (TriVTriComLoader.Instance != null)
        {
            // A fresh dictionary is built on each call. A faction id repeated by GetAllFactionIds
            // would make Add throw.
            SkillsDicOfAll = new Dictionary<int, List<InitiativeSkillStatus>>();
            List<int> alllist = BattleDataCenter.Instance.GetAllFactionIds();
            for (int i = 0; i < alllist.Count; i++)
            {
                List<InitiativeSkillStatus> factionSkills = new List<InitiativeSkillStatus>();
                for (int j = 0; j < infoList.Count; j++)
                {
                    InitiativeSkillStatus st = new InitiativeSkillStatus(alllist[i], infoList[j].id, infoList[j].level);
                    factionSkills.Add(st);
                }
                SkillsDicOfAll.Add(alllist[i], factionSkills);

            }

        }

        // preload all the skill prefabs
        PreloadPrefab(skillList1);
        PreloadPrefab(skillList2);
    }

    /// <summary>
    /// A null list is skipped. Only CARD_SKILL cards count, and their Id is read directly as an
    /// InitiativeSkillType.
    /// </summary>
    void PreloadPrefab(List<CSBattleCard> skillList)
    {
        if(skillList == null)
        {
            return;
        }
        for(int i = 0; i < skillList.Count; ++i)
        {
            CSBattleCard card = skillList[i];
            if(card.CardType == BattleCardType.CARD_SKILL)
            {
                LoadPrefab((InitiativeSkillType)card.Id);
            }
        }
    }

    /// <summary>
    /// Preloads, by resource path, the prefabs each skill type uses. Several types and any unlisted
    /// value preload nothing.
    /// </summary>
    void LoadPrefab(InitiativeSkillType id)
    {
        switch(id)
        {
            case InitiativeSkillType.FireRain:
                GameObjectExtension.PreloadPrefab("PVPInitiativeSkill/ef_huojianyu");
                GameObjectExtension.PreloadPrefab("PVPInitiativeSkill/ef_huojian");
                break;
            case InitiativeSkillType.BulletFire:
                GameObjectExtension.PreloadPrefab("ShellSkill");
                break;
            case InitiativeSkillType.SummonSiege:
                GameObjectExtension.PreloadPrefab("tank_pvp_chusheng");
                break;
            case InitiativeSkillType.SummonMines:
                GameObjectExtension.PreloadPrefab("Soldiers/BombMan");
                break;
            case InitiativeSkillType.SummonBarrack:
                GameObjectExtension.PreloadPrefab("Barrack");
                break;
            case InitiativeSkillType.FireRocket:
                GameObjectExtension.PreloadPrefab("PVPInitiativeSkill/ef_huojian");
                GameObjectExtension.PreloadPrefab("PVPInitiativeSkill/ef_huojian_yujing");
                break;
            case InitiativeSkillType.RampageBuff:
                break;
            case InitiativeSkillType.TankLaunch:
                break;
            case InitiativeSkillType.ProtectBuff:
                break;
            case InitiativeSkillType.Tornado:
                GameObjectExtension.PreloadPrefab("PVPInitiativeSkill/ef_tornado");
                break;
            case InitiativeSkillType.Electricicle:
                break;
            case InitiativeSkillType.Lighting:
                break;
            case InitiativeSkillType.AttackBuff:
                break;
        }
    }

    void OnDestroy()
    {
        SkillAction = null;
        SkillCancel = null;
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        // The dictionary is cleared only in the mode where Initialize created it, because in the
        // other mode it is null.
        if (TriVTriComLoader.Instance != null)
        {
            SkillsDicOfAll.Clear();
        }
    }

    /// <summary>
    /// Each cast gets a new item, and an unknown skill id yields null so the cast is dropped.
    /// Initialize must come before Cast because Cast reads the faction, skill id and level set
    /// there; the barrack skill, for example, uses them to pick its side and level.
    /// </summary>
    public void CastInitiativeSkill(int factionId, int skillId, int m_SkillLevel, Vector3 direction)
    {
        InitiativeSkillItem item = GetSkillClassById((InitiativeSkillType)skillId);
        if (item == null)
        {
            return;
        }
        item.Initialize(skillId, factionId, m_SkillLevel, direction);
        skills.Add(item);
        item.Cast();
    }

    /// <summary>
    /// Maps each skill type to a new item instance; any other value returns null.
    /// </summary>
    InitiativeSkillItem GetSkillClassById(InitiativeSkillType id)
    {
        InitiativeSkillItem skill = null;
        switch (id)
        {
            case InitiativeSkillType.FireRain:
                skill = new InitiativeSkillFireRain();
                break;
            case InitiativeSkillType.BulletFire:
                skill = new InitiativeSkillBulletFire();
                break;
            case InitiativeSkillType.SummonSiege:
                skill = new InitiativeSkillSummonSiege();
                break;
            case InitiativeSkillType.SummonMines:
                skill = new InitiativeSkillSummonMines();
                break;
            case InitiativeSkillType.SummonBarrack:
                skill = new InitiativeSkillSummonBarrack();
                break;
            case InitiativeSkillType.FireRocket:
                skill = new InitiativeSkillFireRocket();
                break;
            case InitiativeSkillType.RampageBuff:
                skill = new InitiativeSkillRampage();
                break;
            case InitiativeSkillType.TankLaunch:
                skill = new InitiativeSkillTankLaunch();
                break;
            case InitiativeSkillType.ProtectBuff:
                skill = new InitiativeSkillProtect();
                break;
            case InitiativeSkillType.Tornado:
                skill = new InitiativeSkillTornado();
                break;
            case InitiativeSkillType.Electricicle:
                skill = new InitiativeSkillElectricicle();
                break;
            case InitiativeSkillType.Lighting:
                skill = new InitiativeSkillLighting();
                break;
            case InitiativeSkillType.AttackBuff:
                skill = new InitiativeSkillAttack();
                break;

        }


        return skill;
    }


    /// <summary>
    /// Cooldowns advance on every tick before live skills, even when no skill is active.
    /// </summary>
    void onMSG_COREPLAY_LOGIC_UPDATE(float time)
    {
        // skill button LOGIC_UPDATE
        UpdateSkillButtons(time);

        // skills
        if (skills.Count == 0)
        {
            return;
        }
        // Walking backwards keeps RemoveAt from shifting an unvisited item into the current index.
        // An item that reaches FINISH during this update has Clean called and is removed in the
        // same tick.
        for (int i = skills.Count - 1; i >= 0; --i)
        {
            skills[i].LOGIC_UPDATE(time);
            if (skills[i].phase == InitiativeSkillItem.SkillPhase.FINISH)
            {
                skills[i].Clean();
                skills.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Each id from GetAllFactionIds is used as a key, so the dictionary must contain every id that
    /// call returns. The null check covers ticks that arrive before Initialize.
    /// </summary>
    void UpdateSkillButtons(float time)
    {
        for (int i = 0; i < AttackerSkills.Count; i++)
        {
            AttackerSkills[i].LOGIC_UPDATE(time);
        }

        if (TriVTriComLoader.Instance != null)
        {
            if (SkillsDicOfAll != null)
            {
                List<int> alllist = BattleDataCenter.Instance.GetAllFactionIds();
                for (int i = 0; i < alllist.Count; i++)
                {
                    for (int j = 0; j < SkillsDicOfAll[alllist[i]].Count; j++)
                    {
                        SkillsDicOfAll[alllist[i]][j].LOGIC_UPDATE(time);
                    }
                }

            }

        }
        else
        {
            for (int j = 0; j < OpponentSKills.Count; j++)
            {
                OpponentSKills[j].LOGIC_UPDATE(time);
            }
        }

    }

    /// <summary>
    /// Returns the first status whose skill id and level both match, or null. The controlled
    /// faction searches AttackerSkills. Any other id searches its own dictionary entry when
    /// TriVTriComLoader is present; otherwise it searches OpponentSKills, where the faction id
    /// itself is not compared.
    /// </summary>
    public InitiativeSkillStatus GetSkillById(int factionid, int skillid,int level)
    {
        if (factionid == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            for (int i = 0; i < AttackerSkills.Count; i++)
            {
                if (AttackerSkills[i].m_Skillid == skillid && AttackerSkills[i].m_SkillLevel == level)
                {
                    return AttackerSkills[i];
                }
            }
        }
        else if (TriVTriComLoader.Instance != null)
        {
            if (SkillsDicOfAll.ContainsKey(factionid))
            {
                for (int i = 0; i < SkillsDicOfAll[factionid].Count; i++)
                {
                    if (SkillsDicOfAll[factionid][i].m_Skillid == skillid && SkillsDicOfAll[factionid][i].m_SkillLevel == level)
                    {
                        return SkillsDicOfAll[factionid][i];
                    }
                }
            }

        }
        else
        {
            for (int i = 0; i < OpponentSKills.Count; i++)
            {
                if (OpponentSKills[i].m_Skillid == skillid && OpponentSKills[i].m_SkillLevel == level)
                {
                    return OpponentSKills[i];
                }
            }
        }
        return null;


    }




    /// <summary>
    /// Sorts the given list in place by descending priority and returns that same list. List.Sort
    /// is not stable, so equal priorities may come out in either order.
    /// </summary>
    protected List<KeyValuePair<vectorclass, int>> SortList_Desc(List<KeyValuePair<vectorclass, int>> dic)
    {
        List<KeyValuePair<vectorclass, int>> vDic = dic;
        vDic.Sort(
                 delegate (KeyValuePair<vectorclass, int> s1, KeyValuePair<vectorclass, int> s2)
                 {
                     return s2.Value.CompareTo(s1.Value);
                 }
                 );
        return vDic;
    }

    /// <summary>
    /// Returns the point an automatically aimed skill should target. Each target category with a
    /// nonzero priority in PvpSkillInfo gets a holder that starts at the sentinel Vector3.one *
    /// int.MaxValue, and the holders are sorted highest priority first. Enemies within the skill's
    /// AvailableRange around the player's squad fill in positions. If none are in range, or none
    /// match a wanted category, every holder is filled from the nearest enemy squads instead.
    /// </summary>
    public Vector3 GetTargetSquadCenter(int skillid, int skilllevel)
    {
        vectorclass mya = new vectorclass(Vector3.one* int.MaxValue);
        vectorclass myb = new vectorclass(Vector3.one * int.MaxValue);
        vectorclass myc = new vectorclass(Vector3.one * int.MaxValue);
        vectorclass myd = new vectorclass(Vector3.one * int.MaxValue);
        vectorclass mye = new vectorclass(Vector3.one * int.MaxValue);

        Vector3 myposition = CorePlayManager.Instance.GetManulSquadCenter(BattleDataCenter.Instance.CtrledPlayerFactionId);
        int myfactionId = BattleDataCenter.Instance.CtrledPlayerFactionId;

        int oppoid = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
        dataconfig.PvpSkillInfo pvpskillinfo = ResBinData.Instance.GetPvpSkillInfoById(skillid);

        //对敌优先目标
        List<KeyValuePair<vectorclass, int>> lpalist = new List<KeyValuePair<vectorclass, int>>();
        if (pvpskillinfo.manualPriority != 0)
        {
            lpalist.Add(new KeyValuePair<vectorclass, int>(mya, pvpskillinfo.manualPriority));
        }
        if (pvpskillinfo.soldierPriority != 0)
        {
            lpalist.Add(new KeyValuePair<vectorclass, int>(myb, pvpskillinfo.soldierPriority));
        }
        if (pvpskillinfo.summonPriority != 0)
        {
            lpalist.Add(new KeyValuePair<vectorclass, int>(myc, pvpskillinfo.summonPriority));
        }
        if (pvpskillinfo.towerPriority != 0)
        {
            lpalist.Add(new KeyValuePair<vectorclass, int>(myd, pvpskillinfo.towerPriority));
        }
        if (pvpskillinfo.wildsPriority != 0)
        {
            lpalist.Add(new KeyValuePair<vectorclass, int>(mye, pvpskillinfo.wildsPriority));
        }

        // Sorting before positions are written is fine because the list holds references to the
        // holders.
        var lpalist1 = SortList_Desc(lpalist);
        float skillarea = ResBinData.Instance.GetPvpSkillDataByIdLv(skillid, skilllevel).AvailableRange;
        List<Unit> units = CorePlayManager.Instance.SearchForEnemy(myposition, skillarea, myfactionId);
        // No enemy in range, so each holder falls back to the enemy's manual squad center or the
        // nearest squad of its type, however far away.
        if (units.Count == 0)
        {
            mya.vec = CorePlayManager.Instance.GetManulSquadCenter(oppoid);
            myb.vec = FindNearestTarget(myposition, oppoid, EnmCorpsType.SOLDIER);
            myc.vec = FindNearestTarget(myposition, oppoid, EnmCorpsType.SIEGE_ENGINE);
            myd.vec = FindNearestTarget(myposition, oppoid, (EnmCorpsType)EnvironmentController.Instance.FrontTowerType, (EnmCorpsType)EnvironmentController.Instance.BackTowerType);
            mye.vec = FindNearestTarget(myposition, -1, EnmCorpsType.PVPBOSS);
        }
        else
        {
            bool findit = false;
            // Each matching unit overwrites its category's holder, so the last matching unit in
            // the list wins, not the nearest. Example: with soldierPriority 5, manualPriority 3
            // and only a manual unit in range, the soldier holder stays at the sentinel and the
            // manual unit's position is returned.
            for (int i = 0; i < units.Count; i++)
            {
                if (GetTypeFromUnit(units[i]) == 1)
                { //manul
                    if (pvpskillinfo.manualPriority != 0)
                    {
                        mya.vec = units[i].Position;
                        findit = true;
                    }
                }
                else if (GetTypeFromUnit(units[i]) == 2)
                {// soldier
                    if (pvpskillinfo.soldierPriority != 0)
                    {
                        myb.vec = units[i].Position;
                        findit = true;
                    }
                }
                else if (GetTypeFromUnit(units[i]) == 3)
                {//tool
                    if (pvpskillinfo.summonPriority != 0)
                    {
                        myc.vec = units[i].Position;
                        findit = true;
                    }

                }
                else if (GetTypeFromUnit(units[i]) == 4)
                {//tower
                    if (pvpskillinfo.towerPriority != 0)
                    {
                        myd.vec = units[i].Position;
                        findit = true;
                    }

                }
                else if (GetTypeFromUnit(units[i]) == 5)
                { //wild
                    if (pvpskillinfo.wildsPriority != 0)
                    {
                        mye.vec = units[i].Position;
                        findit = true;
                    }
                }
            }
            // Reached when units were in range but none belonged to a category with nonzero
            // priority; it uses the same fallback as the empty case.
            if (!findit)
            {
                mya.vec = CorePlayManager.Instance.GetManulSquadCenter(oppoid);
                myb.vec = FindNearestTarget(myposition, oppoid, EnmCorpsType.SOLDIER);
                myc.vec = FindNearestTarget(myposition, oppoid, EnmCorpsType.SIEGE_ENGINE);
                myd.vec = FindNearestTarget(myposition, oppoid, (EnmCorpsType)EnvironmentController.Instance.FrontTowerType, (EnmCorpsType)EnvironmentController.Instance.BackTowerType);
                mye.vec = FindNearestTarget(myposition, oppoid, EnmCorpsType.PVPBOSS);
            }

        }

        // Returns the first holder, in descending priority, that left the sentinel. Categories
        // with priority 0 never entered the list, so they are never chosen. If every holder is
        // still unset, the player's own squad center is returned.
        for (int i = 0; i < lpalist1.Count; i++)
        {
            KeyValuePair<vectorclass, int> kkp = lpalist1[i];
            if (kkp.Key.vec != Vector3.one * int.MaxValue)
            {
                return lpalist1[i].Key.vec;
            }
        }
        return myposition;
    }


    /// <summary>
    /// Category codes used by GetTargetSquadCenter: 1 player unit, 2 soldier, 3 siege engine, 4
    /// either tower type, 5 PVP boss, and 0 for null or anything else. The player check comes
    /// first, so a player-team unit is 1 whatever its subtype.
    /// </summary>
    int GetTypeFromUnit(Unit unit)
    {
        if (unit == null)
        {
            return 0;
        }
        if (unit.TeamType == UnitTeamType.Player)
        {
            return 1;
        }
        if (unit.PartBattleUnitInfo.UnitSubType == EnmCorpsType.SOLDIER)
        {
            return 2;
        }
        if (unit.PartBattleUnitInfo.UnitSubType == EnmCorpsType.SIEGE_ENGINE)
        {
            return 3;
        }
        if ((int)unit.PartBattleUnitInfo.UnitSubType == EnvironmentController.Instance.FrontTowerType || (int)unit.PartBattleUnitInfo.UnitSubType == EnvironmentController.Instance.BackTowerType)
        {
            return 4;
        }
        if (unit.PartBattleUnitInfo.UnitSubType == EnmCorpsType.PVPBOSS)
        {
            return 5;
        }
        return 0;
    }

    /// <summary>
    /// Finds the nearest center among Computer-team squads of the given faction and corps types,
    /// comparing squared distances so no square root is needed. With no squads it returns the same
    /// sentinel GetTargetSquadCenter treats as not found.
    /// </summary>
    Vector3 FindNearestTarget(Vector3 origin, int factionid, params EnmCorpsType[] corpType)
    {
        float nearestSqrDistance = float.MaxValue;
        Vector3 nearestCenter = Vector3.one * int.MaxValue;
        List<Squad> squadList = SoldiersManager.Instance.GetPlayerSquadByFactionsId(factionid, UnitTeamType.Computer, corpType);
        for (int j = 0; j < squadList.Count; j++)
        {
            float sqrDistance = (origin - squadList[j].CenterOfMass).sqrMagnitude;
            if (sqrDistance < nearestSqrDistance)
            {
                nearestSqrDistance = sqrDistance;
                nearestCenter = squadList[j].CenterOfMass;
            }
        }

        return nearestCenter;
    }

}
