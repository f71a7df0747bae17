// ====================================================
// 动态环境控制器
// ======================================================
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dataconfig;
using LockStep;


/// <summary>
/// Runs a timed battle schedule. After Initialize, each logic-update message advances elapsed time
/// and fires any schedule entries that are due. When a tower dies, it decides which of the
/// remaining towers can be targeted.
/// </summary>
public class EnvironmentController : MonoBehaviour
{
    /// <summary>
    /// Decides which environment table Initialize loads and whether population and energy changes
    /// also go out once per faction. Only OneVOne gets the fixed spawn-gap switch at the 120 mark.
    /// </summary>
    public enum PVPType
    {
        OneVOne = 0,
        TriVTri,
    }

    public enum SoldierSpawnPhase
    {
        Phase_1,
        Phase_2
    }
    /// <summary>
    /// Starts at Phase_1; the switch to Phase_2 at 120 seconds, like the arena config's first gap,
    /// happens in 1v1 only: 3v3 keeps its own schedule's gaps.
    /// </summary>
    private SoldierSpawnPhase m_spawnPhase;

    /// <summary>
    /// Set this before Initialize runs, because Initialize reads it once to pick the config table.
    /// The update handler then checks it again on every tick.
    /// </summary>
    public PVPType CUR_PVP_TYPE = PVPType.OneVOne;

    /// <summary>
    /// Sum of every delta passed to the logic-update handler since Initialize set it to zero. Every
    /// schedule time in this class is compared against it, so they all share the delta's units. It
    /// stops growing while a battle guide exists.
    /// </summary>
    private float passedTimeSinceGameStarted = 0f;
    public float PassedTimeSinceGameStarted
    {
        get
        {
            return passedTimeSinceGameStarted;
        }
    }

    /// <summary>
    /// Awake sets this to the most recently awakened controller.
    /// </summary>
    public static EnvironmentController Instance;
    private void Awake()
    {
        Instance = this;
    }

    #region Data
    /// <summary>
    /// Initialize fills these six lists together, one entry per config row. Each entry fires once,
    /// when elapsed time reaches its time, and its done flag then stops it from firing again.
    /// </summary>
    private List<EnhanceItem> EnhanceInfoList = new List<EnhanceItem>();
    private List<PopulationItem> PopulationInfoList = new List<PopulationItem>();
    private List<EnergyItem> EnergyInfoList = new List<EnergyItem>();
    private List<SoldierItem> SoldierInfoList = new List<SoldierItem>();
    private List<TowerItem> TowerInfoList = new List<TowerItem>();
    private List<TipsItem> TipsList = new List<TipsItem>();

    /// <summary>
    /// Its three values replace the current unit enhancements when it fires; they are not added on
    /// top.
    /// </summary>
    public class EnhanceItem
    {
        public int time;
        public float attackvalue;
        public float defencevalue;
        public float lifevalue;
        public bool done;
    };

    /// <summary>
    /// When it fires, its value is broadcast as the new food maximum.
    /// </summary>
    public class PopulationItem
    {
        public int time;
        public int value;
        public bool done;
    }

    public class EnergyItem
    {
        public int time;
        public int value;
        public bool done;
    };

    /// <summary>
    /// When the entry fires, timegap, formationtype and mixinfo are handed to SpawnController.
    /// </summary>
    public class SoldierItem
    {
        public int time;
        public int timegap;
        public string formationtype;
        public int soldiertype;
        public string mixinfo;
        public bool done;
    };

    public class TowerItem
    {
        public int time;
        public int type;
        public bool done;
    };

    /// <summary>
    /// An entry whose content is an empty string is marked done without showing a tip.
    /// </summary>
    public class TipsItem
    {
        public int time;
        public string content;
        public bool done;
    };

    #endregion

    #region Property
    /// <summary>
    /// Squads registered through AddSquadToList, keyed by the name given there. The tower-kill
    /// handler, SetTowerValue and GetTowerHealthPercent all read it.
    /// </summary>
    private Dictionary<string, Squad> TowerDic = new Dictionary<string, Squad>();
    #endregion

    #region Boss
    /// <summary>
    /// Unit sub-types that the kill handler treats as towers; kills of any other sub-type are
    /// ignored.
    /// </summary>
    public int FrontTowerType;
    public int BackTowerType;

    private int bossWarningTime;
    private bool bossWarningDone;

    private int bossSpawnTime;
    private bool bossSpawnDone;

    /// <summary>
    /// Elapsed-time mark, parsed from config with no scaling, at which all initiative skills are
    /// reset once.
    /// </summary>
    private int resetAllSkillTime;
    private bool resetAllSkillDone;

    /// <summary>
    /// Stored after Initialize divides the configured value by 1000. For example, a configured
    /// 540000 becomes 540.
    /// </summary>
    private float LastWarningTime1 = 0f;
    private bool LastWarning1Done = false;

    private float LastWarningTime2 = 0f;
    private bool LastWarning2Done = false;
    #endregion

    #region Func
    /// <summary>
    /// Current enhancement values. Initialize sets them to zero and each EnhanceItem overwrites
    /// them when it fires.
    /// </summary>
    [HideInInspector]
    public float UnitAttackEnhace = 0;
    [HideInInspector]
    public float UnitDefenceEnhace = 0;
    [HideInInspector]
    public float UnitLifeEnhace = 0;

    /// <summary>
    /// Resets the enhancements and loads the schedule for the current mode. It then zeroes elapsed
    /// time and reads the skill-reset and warning marks. Only after that does it subscribe to the
    /// two messages, so no tick is handled before the schedule exists. int.Parse throws if any of
    /// the three dictionary values is not an integer.
    /// </summary>
    public void Initialize()
    {
        #region attr init
        UnitAttackEnhace = 0;
        UnitDefenceEnhace = 0;
        UnitLifeEnhace = 0;
        #endregion

        if (CUR_PVP_TYPE == PVPType.TriVTri)
        {
            List<TvTEnvironment> lst = ResBinData.Instance.GetTvTEnvironments();
            InitTvTEnvironmentList(lst);
        }
        else
        {
            List<PvpEnvironment> lst = ResBinData.Instance.GetPvpEnvironments();
            InitEnvironmentList(lst);
        }
        passedTimeSinceGameStarted = 0f;
        resetAllSkillTime = int.Parse(ResBinData.Instance.GetPVPDictionary("ResetAllSkillsTiming"));

        LastWarningTime1 = (float)int.Parse(ResBinData.Instance.GetPVPDictionary("LastMinutesTips1Time")) / 1000f;
        LastWarningTime2 = (float)int.Parse(ResBinData.Instance.GetPVPDictionary("LastMinutesTips2Time")) / 1000f;

        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        Messenger.AddListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_TOWER_ON_KILL);
    }

    /// <summary>
    /// Removes the two handlers that Initialize added, so ticks and kills stop reaching this
    /// controller once it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        Messenger.RemoveListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_TOWER_ON_KILL);
    }

    /// <summary>
    /// Null squads are skipped. Dictionary.Add throws ArgumentException if the name is already
    /// registered.
    /// </summary>
    public void AddSquadToList(string name, Squad squad)
    {
        if (squad != null)
        {
            TowerDic.Add(name, squad);
        }
    }

    /// <summary>
    /// Turns each 1v1 config row into one entry in every schedule list. A row with only some
    /// columns filled still produces entries for the rest, and an entry with time 0 fires on the
    /// first tick.
    /// </summary>
    private void InitEnvironmentList(List<dataconfig.PvpEnvironment> list)
    {
        foreach (var data in list)
        {
            EnergyItem energyitem = new EnergyItem();
            energyitem.time = data.EnergySpdTimePoint;
            energyitem.value = data.EnergySpdValue;

            SoldierItem solditer = new SoldierItem();
            solditer.time = data.SoldierTimePoint;
            solditer.timegap = data.SoldierSpdValue;
            solditer.formationtype = data.soldierFormation;
            solditer.soldiertype = data.SoldierType;
            solditer.mixinfo = data.mixInfo;

            TowerItem toweriter = new TowerItem();
            toweriter.time = data.TowerTimePoint;
            toweriter.type = data.TowerType;

            PopulationItem popuiter = new PopulationItem();
            popuiter.time = data.PopulationTimePoint;
            popuiter.value = data.PopulationValue;

            EnhanceItem hanceiter = new EnhanceItem();
            hanceiter.time = data.EnhanceTimePoint;
            hanceiter.attackvalue = data.AttackEnhanceValue;
            hanceiter.defencevalue = data.DefenceEnhanceValue;
            hanceiter.lifevalue = data.LifeEnhanceValue;

            TipsItem tipsiter = new TipsItem();
            tipsiter.time = data.TipsTimePoint;
            tipsiter.content = data.TipsContent;

            energyitem.done = false;
            solditer.done = false;
            toweriter.done = false;
            popuiter.done = false;
            hanceiter.done = false;
            tipsiter.done = false;

            EnergyInfoList.Add(energyitem);
            SoldierInfoList.Add(solditer);
            TowerInfoList.Add(toweriter);
            PopulationInfoList.Add(popuiter);
            EnhanceInfoList.Add(hanceiter);
            TipsList.Add(tipsiter);
        }

        // The spawn phase and the first-phase gap and soldier type are set only here. In 3v3,
        // SpawnController stays as it was until its own soldier entries fire.
        m_spawnPhase = SoldierSpawnPhase.Phase_1;
        //init sodiers
        SpawnController.Instance.SetSpawnTimeGap(PVPComLoader.PvpAreanaConfig.FirstTwoMinSpawnTime);
        SpawnController.Instance.SetSpawnSoldierType(PVPComLoader.PvpAreanaConfig.SoldierType);
    }

    /// <summary>
    /// Does the same row-to-entry conversion as InitEnvironmentList, for the 3v3 table, but does
    /// not touch the spawn phase or SpawnController.
    /// </summary>
    private void InitTvTEnvironmentList(List<dataconfig.TvTEnvironment> list)
    {
        foreach (var data in list)
        {
            EnergyItem energyitem = new EnergyItem();
            energyitem.time = data.EnergySpdTimePoint;
            energyitem.value = data.EnergySpdValue;

            SoldierItem solditer = new SoldierItem();
            solditer.time = data.SoldierTimePoint;
            solditer.timegap = data.SoldierSpdValue;
            solditer.formationtype = data.soldierFormation;
            solditer.soldiertype = data.SoldierType;
            solditer.mixinfo = data.mixInfo;

            TowerItem toweriter = new TowerItem();
            toweriter.time = data.TowerTimePoint;
            toweriter.type = data.TowerType;

            PopulationItem popuiter = new PopulationItem();
            popuiter.time = data.PopulationTimePoint;
            popuiter.value = data.PopulationValue;

            EnhanceItem hanceiter = new EnhanceItem();
            hanceiter.time = data.EnhanceTimePoint;
            hanceiter.attackvalue = data.AttackEnhanceValue;
            hanceiter.defencevalue = data.DefenceEnhanceValue;
            hanceiter.lifevalue = data.LifeEnhanceValue;

            TipsItem tipsiter = new TipsItem();
            tipsiter.time = data.TipsTimePoint;
            tipsiter.content = data.TipsContent;

            energyitem.done = false;
            solditer.done = false;
            toweriter.done = false;
            popuiter.done = false;
            hanceiter.done = false;
            tipsiter.done = false;

            EnergyInfoList.Add(energyitem);
            SoldierInfoList.Add(solditer);
            TowerInfoList.Add(toweriter);
            PopulationInfoList.Add(popuiter);
            EnhanceInfoList.Add(hanceiter);
            TipsList.Add(tipsiter);
        }
    }

    /// <summary>
    /// The content argument is a dictionary key, not the text to show. The fade-in takes 0.2 and
    /// the coroutine starts at the same moment. So the fade-out begins 3 seconds after the call and
    /// the label is deactivated 3.5 seconds after it.
    /// </summary>
    void LabelEasyInOut(UILabel label, string content)
    {
        label.gameObject.SetActive(true);
        label.alpha = 0;
        label.text = ResBinData.Instance.GetPVPDictionary(content);

        TweenAlpha talpha = TweenAlpha.Begin(label.gameObject, 0.2f, 1f);
        talpha.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

        StartCoroutine(DelayEasyOut(label, 3f));
    }

    IEnumerator DelayEasyOut(UILabel label, float time)
    {
        yield return new WaitForSeconds(time);
        TweenAlpha talpha = TweenAlpha.Begin(label.gameObject, 0.5f, 0f);
        talpha.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        yield return new WaitForSeconds(0.5f);
        label.gameObject.SetActive(false);
    }
    #region Notify
    /// <summary>
    /// Runs once per logic tick. While a battle guide exists, it only rebroadcasts an energy speed
    /// of 10 and returns, so elapsed time and every schedule stay frozen. Otherwise it advances
    /// time and handles, in order: skill reset, the two warnings, enhancements, population, energy,
    /// soldier spawns, towers and tips.
    /// </summary>
    private void onMSG_COREPLAY_LOGIC_UPDATE(float deltaTime)
    {
        if (BattleGuideManage.Instance != null)
        {
            Messenger.Broadcast<int>("MSG_PVP_ENERGY_SPEED_UP", 10);
            return;
        }
        passedTimeSinceGameStarted += deltaTime;

        //技能刷新
        if(passedTimeSinceGameStarted >= resetAllSkillTime && !resetAllSkillDone)
        {
            resetAllSkillDone = true;
            InitiativeSkillManage.Instance.ResetAllSkills();
        }

        // Each warning fires once. GameObject.Find runs at that moment, so the LastWarning object
        // and its Label1 and Label2 children must exist in the scene by then.
        if(passedTimeSinceGameStarted >= LastWarningTime1 && !LastWarning1Done)
        {
            LastWarning1Done = true;

            GameObject LastWarning = GameObject.Find("LastWarning");

            UILabel label1 = LastWarning.transform.Find("Label1").GetComponent<UILabel>();
            label1.color = Color.red;

            LabelEasyInOut(label1, "LastMinutesTips1");
        }

        if (passedTimeSinceGameStarted >= LastWarningTime2 && !LastWarning2Done)
        {
            LastWarning2Done = true;

            GameObject LastWarning = GameObject.Find("LastWarning");

            UILabel label2 = LastWarning.transform.Find("Label2").GetComponent<UILabel>();

            LabelEasyInOut(label2, "LastMinutesTips2");
        }

        #region Enhace update
        // Every pending entry whose time has passed fires in this same tick, in list order. If two
        // enhancements are overdue together, for example entries at 60 and 90 both still pending
        // at 95, the values from whichever comes later in the list are the ones kept.
        for (int i = 0; i < EnhanceInfoList.Count; ++i)
        {
            if (EnhanceInfoList[i].done)
            {
                continue;
            }
            if (passedTimeSinceGameStarted >= EnhanceInfoList[i].time)
            {
                UnitAttackEnhace = EnhanceInfoList[i].attackvalue;
                UnitDefenceEnhace = EnhanceInfoList[i].defencevalue;
                UnitLifeEnhace = EnhanceInfoList[i].lifevalue;

                EnhanceInfoList[i].done = true;
            }
        }
        #endregion
        #region Population update
        for (int i = 0; i < PopulationInfoList.Count; ++i)
        {
            if (PopulationInfoList[i].done)
            {
                continue;
            }
            if (passedTimeSinceGameStarted >= PopulationInfoList[i].time)
            {
                // The plain broadcast goes out in both modes. 3v3 also sends one faction-addressed
                // message for each faction id.
                Messenger.Broadcast<int>("MSG_PVP_FOOD_MAX_CHANGE", PopulationInfoList[i].value);
                if (CUR_PVP_TYPE == PVPType.TriVTri)
                {
                    List<int> factionIds = BattleDataCenter.Instance.GetAllFactionIds();
                    for (int j = 0; j < factionIds.Count; j++)
                    {
                        Messenger.Broadcast<int, int>("MSG_TVT_FOOD_MAX_CHANGE", factionIds[j], PopulationInfoList[i].value);
                    }
                }
                PopulationInfoList[i].done = true;
            }
        }
        #endregion
        #region Energy update
        // Same pattern as population: one shared broadcast, plus one per faction in 3v3, and each
        // entry fires once.
        for (int i = 0; i < EnergyInfoList.Count; ++i)
        {
            if (EnergyInfoList[i].done)
            {
                continue;
            }
            if (passedTimeSinceGameStarted >= EnergyInfoList[i].time)
            {
                Messenger.Broadcast<int>("MSG_PVP_ENERGY_SPEED_UP", EnergyInfoList[i].value);
                if (CUR_PVP_TYPE == PVPType.TriVTri)
                {
                    List<int> factionIds = BattleDataCenter.Instance.GetAllFactionIds();
                    for (int j = 0; j < factionIds.Count; j++)
                    {
                        Messenger.Broadcast<int, int>("MSG_TVT_ENERGY_SPEED_UP", factionIds[j], EnergyInfoList[i].value);
                    }
                }
                EnergyInfoList[i].done = true;
            }
        }
        #endregion

        #region SpawnSoldier
        // As with enhancements, the last overdue entry in list order sets the final gap, formation
        // and mix info.
        for (int i = 0; i < SoldierInfoList.Count; ++i)
        {
            if (SoldierInfoList[i].done)
            {
                continue;
            }
            if (passedTimeSinceGameStarted >= SoldierInfoList[i].time)
            {
                SpawnController.Instance.SetSpawnTimeGap(SoldierInfoList[i].timegap);
                SpawnController.Instance.SetSpawnSoldierFormation(SoldierInfoList[i].formationtype);
                SpawnController.Instance.SetSpawnSoldierMixInfo(SoldierInfoList[i].mixinfo);
                SoldierInfoList[i].done = true;
            }
        }

        // Fixed at 120 s in 1v1: after this point the gap from the arena's last-minute config
        // overrides any gap set by schedule entries that fired earlier.
        if(CUR_PVP_TYPE == PVPType.OneVOne
        && m_spawnPhase == SoldierSpawnPhase.Phase_1
        && passedTimeSinceGameStarted >= 120f)
        {
            // This check comes after the schedule loop, so on the tick that crosses 120 the arena
            // gap wins even over an entry firing in that tick. A schedule entry timed later
            // replaces it again when it fires; for example, an entry at 150 sets its own gap at
            // 150.
            SpawnController.Instance.SetSpawnTimeGap(PVPComLoader.PvpAreanaConfig.LastMinSpawnTime);
            m_spawnPhase = SoldierSpawnPhase.Phase_2;
        }

        #endregion

        #region Tower update
        for (int i = 0; i < TowerInfoList.Count; ++i)
        {
            if (TowerInfoList[i].done)
            {
                continue;
            }
            if (passedTimeSinceGameStarted >= TowerInfoList[i].time)
            {
                // SetTowerValue applies the new type to every registered squad, not to one tower.
                SetTowerValue(TowerInfoList[i].type);
                TowerInfoList[i].done = true;
            }
        }
        #endregion

        #region Tips update

        for (int i = 0; i < TipsList.Count; ++i)
        {
            if (TipsList[i].done)
            {
                continue;
            }
            if (passedTimeSinceGameStarted >= TipsList[i].time)
            {
                if (TipsList[i].content != string.Empty)
                {
                    MessageTips.CreateNormalTips(TipsList[i].content, null);
                }
                TipsList[i].done = true;
            }
        }
        #endregion  
    }

    /// <summary>
    /// Decides which tower row becomes targetable after a tower dies. The side is Left if the name
    /// contains "Left", otherwise Right. The row is One if the name contains "One", otherwise Two.
    /// If no live registered tower remains on that side and row, every live tower on the same side
    /// in the next row is made targetable. For example, when the last Left One tower dies, the Left
    /// Two towers become targetable.
    /// </summary>
    void onMSG_TOWER_ON_KILL(UnitKilledMsg msg)
    {
        if (msg.UnitInfo.subType != FrontTowerType && msg.UnitInfo.subType != BackTowerType)
        {
            return;
        }

        name = msg.name;
        TowerInfoMono.E_towerSide side = TowerInfoMono.E_towerSide.None;
        TowerInfoMono.E_towerRow row = TowerInfoMono.E_towerRow.None;
        if (name.Contains("Left"))
        {
            side = TowerInfoMono.E_towerSide.Left;
        }
        else
        {
            side = TowerInfoMono.E_towerSide.Right;
        }

        if (name.Contains("One"))
        {
            row = TowerInfoMono.E_towerRow.One;
        }
        else
        {
            row = TowerInfoMono.E_towerRow.Two;
        }

        // Matching works by substring on the GameObject name of each squad's first unit. Tower
        // object names must therefore contain the side and row enum names.
        bool checkFirstTwo = true;
        foreach (var item in TowerDic)
        {
            if (item.Value != null && item.Value.FirstUnit != null && !item.Value.FirstUnit.IsDead)
            {
                if (item.Value.FirstUnit.GameObject.name.Contains(side.ToString()) && item.Value.FirstUnit.GameObject.name.Contains(row.ToString()))
                {
                    checkFirstTwo = false;
                }
            }
        }

        if (checkFirstTwo)
        {
            // Steps to the enum value after the current row.
            row = row + 1;
            foreach (var item in TowerDic)
            {
                if (item.Value != null && item.Value.FirstUnit != null && !item.Value.FirstUnit.IsDead)
                {
                    if (item.Value.FirstUnit.GameObject.name.Contains(side.ToString()) && item.Value.FirstUnit.GameObject.name.Contains(row.ToString()))
                    {
                        item.Value.FirstUnit.Targetable = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the boss type from the PVP dictionary and creates the boss at the SpawnBoss object's x
    /// and z, with y forced to 0. Only the two type ids checked here spawn anything.
    /// </summary>
    void spawnBoss()
    {
        int bossType = int.Parse(ResBinData.Instance.GetPVPDictionary("BossType"));
        Vector3 pos = GameObject.Find("SpawnBoss").transform.position;
		if(bossType == 3601)
		{
			PVPBoss.Create(-1, new Vector3(pos.x, 0, pos.z), 3601);
		}
		else if(bossType == 1504)
		{
			Turret.Create(-1, new Vector3(pos.x, 0, pos.z), 4, string.Empty);
		}
    }

    /// <summary>
    /// Set the max health of tower
    /// </summary>
    void SetTowerValue(int type)
    {
        // Keeps each tower's health fraction while swapping its unit info. The ratio is taken
        // against the old maximum life before the id changes, then applied to the new maximum. For
        // example, 300 of 600 is 0.5, so a new type with 1000 life leaves 500. Every registered
        // squad with a first unit is changed, whether that unit is dead or alive.
        foreach (var item in TowerDic)
        {
            if (item.Value != null && item.Value.FirstUnit != null)
            {
                float value;
                Unit unit = item.Value.FirstUnit;

                value = unit.Life.FloatValue / unit.PartBattleUnitInfo.UnitInfo.life;
                unit.PartBattleUnitInfo.UnitInfoId = type;
                unit.Life = (FInt)unit.PartBattleUnitInfo.UnitInfo.life * value;
                unit.ClearCacheValue();

                if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Environment-Tower Enhanced"), 0);
                }
            }
        }
    }

    /// <summary>
    /// Returns a fraction from 0 to 1, not a percentage. For example, 450 of 900 life gives 0.5. An
    /// unregistered name or a squad without a first unit gives 0.
    /// </summary>
    public float GetTowerHealthPercent(string towerName)
    {
        float value = 0;
        if (TowerDic.ContainsKey(towerName) && TowerDic[towerName].FirstUnit != null)
        {
            Unit unit = TowerDic[towerName].FirstUnit;
            value = unit.Life.FloatValue / unit.PartBattleUnitInfo.UnitInfo.life;
        }

        return value;
    }
    #endregion
    #endregion
}
