/*
 * Tracks the locally controlled player's PvP energy as an integer capped at a per-level maximum,
 * and feeds the energy gauge, its label and the summon manager from it. Start reads the growth
 * speed and maximum from config, finds the UI objects and subscribes to the food-limit and speed
 * messages. Initialization must run next: it sets the starting energy and subscribes to the logic
 * tick, and Update stays idle until it has run. Each logic second adds EnergyGrowthSpeed to the
 * local energy and has OppoValidater grow the opponent or every faction. Spending goes through
 * EnergyMatch or CostEnegry, which clamp the result and broadcast the amount spent.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using cs;
using LockStep;

public class PvpEnergyDataManager : MonoBehaviour
{
    /// <summary>
    /// Chooses which gameplay singleton receives food-limit changes, and whether the logic tick
    /// grows one opponent or every faction id.
    /// </summary>
    public enum PVPType
    {
        OneVOne,
        TriVTri
    }

    public PVPType CUR_PVP_TYPE = PVPType.OneVOne;


    MemoryValue<int> m_EnegryNum = new MemoryValue<int>();

    /// <summary>
    /// CurEnegryNum and curEnegry both read the same backing field, m_curEnegryNum.
    /// </summary>
    public int CurEnegryNum
    {
        get { return m_curEnegryNum; }
    }

    /// <summary>
    /// Writes the value directly, with no clamp and no broadcast, and refreshes the UI at once
    /// instead of waiting for the next Update. Start must have run first, because RefreshStatus
    /// uses the summon reference found there.
    /// </summary>
    public void SetCurEnergyNum(int num)
    {
        m_curEnegryNum = num;
        RefreshStatus();
    }

    private UISprite reserve;
    private UILabel reserveLabel;
    private PvpSummonManager summon;
    /// <summary>
    /// Energy added per logic second. It starts from the "EnergySpeed" config value and is
    /// replaced, not added to, by the speed-up message or by SetNewGrowthSpeed.
    /// </summary>
    private int EnergyGrowthSpeed;
    /// <summary>
    /// Gates Update; only Initialization sets it to true.
    /// </summary>
    private bool Initialized = false;
    /// <summary>
    /// Upper bound for every clamp in this class, including the validator's per-faction energy in
    /// CostEnegry(factionId, ...).
    /// </summary>
    private int maxiumEnergy;

    public static PvpEnergyDataManager Instance;

    void Awake()
    {
        Instance = this;
    }

    private int m_curEnegryNum;

    public int curEnegry
    {
        get { return m_curEnegryNum; }
    }

    void Start()
    {
        // int.Parse throws if the config value is not an integer.
        string energySpeedVal = ResBinData.Instance.GetPVPDictionary("EnergySpeed");
        EnergyGrowthSpeed = int.Parse(energySpeedVal);
        GameObject energySystem = GameObject.Find("PVPEnegrySystem");
        if (!energySystem)
        {
            Logger.LogError("cant find EnegrySystem object");
        }

        // These paths are relative to the PVPEnegrySystem object and give the gauge sprite, its
        // text label and the summon manager.
        reserve = energySystem.transform.Find("reserveManager/Reserve2").GetComponent<UISprite>();
        reserveLabel = energySystem.transform.Find("reserveManager/Reserve2/reserveLabel").GetComponent<UILabel>();
        summon = energySystem.transform.Find("summonManager").GetComponent<PvpSummonManager>();

        dataconfig.levelinfo info = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);

        maxiumEnergy = info.maxEnegryNum;

        // The food and speed message handlers are live from here on, but Update stays idle until
        // Initialization runs.
        Initialized = false;

        Messenger.AddListener<int>("MSG_PVP_FOOD_MAX_CHANGE", onMSG_PVP_FOOD_MAX_CHANGE);
        Messenger.AddListener<int>("MSG_PVP_EXTRA_FOOD_MAX_UPGRADE", onMSG_PVP_EXTRA_FOOD_MAX_UPGRADE);
        Messenger.AddListener<int>("MSG_PVP_ENERGY_SPEED_UP", onMSG_PVP_ENERGY_SPEED_UP);

    }

    /// <summary>
    /// Sums logic-tick deltas. The remainder after each whole second carries over to the next tick.
    /// </summary>
    private float logicTimer;
    public void Initialization()
    {
        dataconfig.levelinfo info = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);

        // When BattleGuideManage.Instance exists, energy starts at 0; otherwise it starts at the
        // level's defaultEnegryNum. Neither value is clamped here.
        if (BattleGuideManage.Instance == null)
        {
            m_curEnegryNum = info.defaultEnegryNum;
        }
        else
        {
            m_curEnegryNum = 0;
        }
        // Energy grows only after this subscription. Start does not subscribe to the tick.
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        logicTimer = 0;

        Initialized = true;
    }

    void OnDestroy()
    {
        Instance = null;

        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        Messenger.RemoveListener<int>("MSG_PVP_FOOD_MAX_CHANGE", onMSG_PVP_FOOD_MAX_CHANGE);
        Messenger.RemoveListener<int>("MSG_PVP_EXTRA_FOOD_MAX_UPGRADE", onMSG_PVP_EXTRA_FOOD_MAX_UPGRADE);
        Messenger.RemoveListener<int>("MSG_PVP_ENERGY_SPEED_UP", onMSG_PVP_ENERGY_SPEED_UP);
    }

    /// <summary>
    /// The value replaces the limit outright: PVPGamePlay's initFoodLimit in 1v1, TriVTriGamePlay's
    /// maxFoodLimit otherwise.
    /// </summary>
    private void onMSG_PVP_FOOD_MAX_CHANGE(int newmax)
    {
        if (this.CUR_PVP_TYPE == PVPType.OneVOne)
        {
            PVPGamePlay.Instance.initFoodLimit = newmax;
        }
        else
        {
            TriVTriGamePlay.Instance.maxFoodLimit = newmax;
        }
    }

    /// <summary>
    /// Acts only for the controlled player's faction and only in 1v1. It buys the next level: at
    /// extraFoodLimitLv 2 it reads the level 3 config, and with cost 30 and energy 50 it leaves 20
    /// energy, sets the level to 3 and raises extraFoodLimit by ExtraPopulation. If there is no
    /// config for the next level, nothing happens. When thereisnospoon is set, CostEnegry charges
    /// nothing, but the level still rises.
    /// </summary>
    private void onMSG_PVP_EXTRA_FOOD_MAX_UPGRADE(int factions)
    {
        if (factions != BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            return;
        }
        if (this.CUR_PVP_TYPE == PVPType.OneVOne)
        {
            int nextlvl = PVPGamePlay.Instance.extraFoodLimitLv + 1;
            dataconfig.PvpPopulation info = ResBinData.Instance.GetPvpPopulationConfigByLv(nextlvl);
            if (info != null)
            {
                if (this.EnergyEnough(info.EnergyCost))
                {
                    this.CostEnegry(info.EnergyCost);
                    PVPGamePlay.Instance.extraFoodLimitLv++;
                    PVPGamePlay.Instance.extraFoodLimit += info.ExtraPopulation;
                    MessageTips.CreateNormalTips(string.Format(GameTools.GetText("PopulationLimitAdded"), GameTools.DrawStringColor(string.Format("+{0}", info.ExtraPopulation), STRING_COLOR.GREEN)), null);
                }
                else
                {
                    MessageTips.CreateWarningTips("能量不足", null);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the speed; the next logic second uses the new value.
    /// </summary>
    private void onMSG_PVP_ENERGY_SPEED_UP(int newspeed)
    {
        EnergyGrowthSpeed = newspeed;
    }

    /// <summary>
    /// Checks and spends in one step. With energy 10 and cost 10, 10 - 10 = 0 passes, so energy
    /// drops to 0 and the call returns true. When energy is short, it returns false and leaves
    /// energy untouched.
    /// </summary>
    public bool EnergyMatch(int cost)
    {

        if ((m_curEnegryNum - cost) >= 0)
        {
            CostEnegry(cost);
            return true;
        }
        return false;
    }
    /// <summary>
    /// The test uses the local player's energy, not the faction's validator energy. On success,
    /// CostEnegry(factionId, cost) does the charging.
    /// </summary>
    public bool EnergyMatch(int factionId, int cost)
    {
        if ((m_curEnegryNum - cost) >= 0)
        {
            CostEnegry(factionId, cost);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same test as EnergyMatch, with no spending. PvpSkillCard uses it to gate clicks and to grey
    /// out its icon.
    /// </summary>
    public bool EnergyEnough(int cost)
    {

        if ((m_curEnegryNum - cost) >= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Grants at most one step per call. Deltas of 0.4, 0.4 and 0.4 bring the timer to 1.2, so the
    /// third call grants and leaves 0.2. A single delta of 2.5 grants once and leaves 1.5, so the
    /// next call grants again.
    /// </summary>
    private void onMSG_COREPLAY_LOGIC_UPDATE(float deltaTime)
    {
        logicTimer += deltaTime;
        if (logicTimer >= 1)
        {
            logicTimer -= 1;
            if (this.CUR_PVP_TYPE == PVPType.OneVOne)
            {
                // The local side gains EnergyGrowthSpeed and OppoValidater's default entry gains
                // its own speed. The log always writes Left before Right, keyed by board side
                // rather than by local versus opponent.
                int opspeed = OppoValidater.Instance.GetGrowthSpeed();
                int addcur = this.AddEnergy(EnergyGrowthSpeed);
                int opaddcur = OppoValidater.Instance.AddEnergy(OppoValidater.Instance.GetGrowthSpeed());
                if (LSDeterminismTester.NeedLogLogicBehaviour)
                {
                    if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
                    {
                        LSDeterminismTester.LogLogicBehaviour(string.Format("Left Add Energy {0} ,cur : {1}", EnergyGrowthSpeed, addcur));
                        LSDeterminismTester.LogLogicBehaviour(string.Format("Right Add Energy {0} ,cur : {1}", opspeed, opaddcur));
                    }
                    else
                    {
                        LSDeterminismTester.LogLogicBehaviour(string.Format("Left Add Energy {0} ,cur : {1}", opspeed, opaddcur));
                        LSDeterminismTester.LogLogicBehaviour(string.Format("Right Add Energy {0} ,cur : {1}", EnergyGrowthSpeed, addcur));
                    }
                }
            }
            else
            {
                // The local energy grows once, then every id from GetAllFactionIds gets its own
                // validator growth speed.
                int addcur = this.AddEnergy(EnergyGrowthSpeed);
                List<int> factions = BattleDataCenter.Instance.GetAllFactionIds();
                for (int i = 0; i < factions.Count; ++i)
                {
                    int opspeed = OppoValidater.Instance.GetGrowthSpeed(factions[i]);
                    int opaddcur = OppoValidater.Instance.AddEnergy(factions[i], OppoValidater.Instance.GetGrowthSpeed(factions[i]));
                    if (LSDeterminismTester.NeedLogLogicBehaviour)
                    {
                        LSDeterminismTester.LogLogicBehaviour(string.Format("" + factions[i] + " Add Energy {0} ,cur : {1}", opspeed, opaddcur));
                    }
                }
            }
        }
    }

    public void SetNewGrowthSpeed(int speed)
    {
        EnergyGrowthSpeed = speed;
    }

    /// <summary>
    /// Returns a float, so dividing by the int maximum gives a fraction. For 30 of 100 that is 0.3,
    /// where int division would give 0.
    /// </summary>
    public float GetCurEnegryNum()
    {
        return m_curEnegryNum;
    }

    public int GetMaxEnegryNum()
    {
        return maxiumEnergy;
    }

    /// <summary>
    /// Clamps to [0, max] and broadcasts the fraction, using a float maximum to avoid integer
    /// division. With max 100, current 95 and +10: 105 is clamped to 100, the broadcast is 1.0, and
    /// the call returns 100.
    /// </summary>
    public int AddEnergy(int energy)
    {
        m_curEnegryNum += energy;
        m_curEnegryNum = Mathf.Clamp(m_curEnegryNum, 0, GetMaxEnegryNum());
        float curmax = this.GetMaxEnegryNum();
        Messenger.Broadcast<float>("MSG_PVP_ENERGY_PERCENT_CHANGE", m_curEnegryNum / curmax);
        return m_curEnegryNum;
    }

    /// <summary>
    /// When the guide's thereisnospoon flag is set, it returns without charging or broadcasting.
    /// The broadcast carries the requested amount before the clamp: with energy 5 and cost 8,
    /// listeners hear 8 and energy becomes 0.
    /// </summary>
    public int CostEnegry(int enegryNum)
    {
        if (BattleGuideManage.Instance != null && BattleGuideManage.Instance.thereisnospoon)
        {
            return m_curEnegryNum;
        }
        m_curEnegryNum -= enegryNum;
        Messenger.Broadcast<int>("MSG_ENERGY_COST",enegryNum);
        m_curEnegryNum = Mathf.Clamp(m_curEnegryNum, 0, GetMaxEnegryNum());
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
            {
                LSDeterminismTester.LogLogicBehaviour(string.Format("Left Cost Energy {0}", enegryNum));
            }
            else
            {
                LSDeterminismTester.LogLogicBehaviour(string.Format("Right Cost Energy {0}", enegryNum));
            }
        }
        return m_curEnegryNum;
    }

    /// <summary>
    /// The local energy is charged only when factionId is the controlled faction. The return value
    /// is the validator's energy for that faction, not the local energy.
    /// </summary>
    public int CostEnegry(int factionId, int enegryNum)
    {
        if (BattleGuideManage.Instance != null && BattleGuideManage.Instance.thereisnospoon)
        {
            return m_curEnegryNum;
        }
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            m_curEnegryNum -= enegryNum;
            Messenger.Broadcast<int>("MSG_ENERGY_COST", enegryNum);
            m_curEnegryNum = Mathf.Clamp(m_curEnegryNum, 0, GetMaxEnegryNum());
        }

        // The faction's validator is charged whatever faction pays.
        OppoValidater.Instance.validatersDic[factionId].CurEnergy -= enegryNum;
        OppoValidater.ValidaterData data = OppoValidater.Instance.validatersDic[factionId];
        // Clamps the validator's value against this manager's maximum, which is the local level's
        // maximum.
        OppoValidater.Instance.validatersDic[factionId].CurEnergy = Mathf.Clamp(data.CurEnergy, 0, GetMaxEnegryNum());
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour(string.Format("" + factionId + " Cost Energy {0}", enegryNum));
        }
        return OppoValidater.Instance.validatersDic[factionId].CurEnergy;
    }

    /// <summary>
    /// Pushes the current energy to the gauge and to the summon manager's progress.
    /// </summary>
    private void RefreshStatus()
    {
        UpdateGaugeSprite();
        summon.RefreshSummonSoldiersProgress(m_curEnegryNum);
    }

    /// <summary>
    /// Runs every frame after Initialization, so the UI follows energy changes from any path,
    /// including those that do not refresh it themselves.
    /// </summary>
    void Update()
    {
        if (!Initialized)
        {
            return;
        }

        RefreshStatus();
    }

    /// <summary>
    /// Draws only while ClassicGameplay is Playing or Paused and GameplayPaused is false. Fill is
    /// current / max clamped to [0, 1], and the label reads "current/max": 45 of 120 gives a fill
    /// of 0.375 and the label "45/120". Values are read through the static Instance.
    /// </summary>
    public void UpdateGaugeSprite()
    {
        if ((ClassicGameplay.Instance.GameplayPaused || (ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing && ClassicGameplay.Instance.State != ClassicGameplay.GameState.Paused)))
            return;
        float curValue = Mathf.Lerp(m_EnegryNum.PreValue, m_EnegryNum.CurValue, BattleRenderManager.InterpolationAlpha);
        float curPrecent = Instance.GetCurEnegryNum() / Instance.GetMaxEnegryNum();
        curPrecent = Mathf.Clamp(curPrecent, 0, 1);
        reserve.fillAmount = curPrecent;
        StringBuilder sb = Utility.GetLogBuilder();
        sb.Append(Instance.GetCurEnegryNum()).Append("/").Append(Instance.GetMaxEnegryNum());
        reserveLabel.text = sb.ToString();
    }

    /// <summary>
    /// Grants the reward with the same clamp and broadcast as AddEnergy, then spawns 12 feedback
    /// marks 10 units from position. Consecutive angles differ by π/6 (30°), so the marks go all
    /// the way round. For i = 0 the angle is 25π/12, the same as 15°, giving a direction of about
    /// (0.26, 0, 0.97).
    /// </summary>
    public void AddEnemyKillEnegry(Vector3 position, int killEnegry)
    {
        m_curEnegryNum += killEnegry;

        m_curEnegryNum = Mathf.Clamp(m_curEnegryNum, 0, GetMaxEnegryNum());
        float curmax = this.GetMaxEnegryNum();
        Messenger.Broadcast<float>("MSG_PVP_ENERGY_PERCENT_CHANGE", m_curEnegryNum / curmax);

        for (int i = 0; i < 12; ++i)
        {
            float angle = Mathf.PI + (5 + i) * Mathf.PI / 6.0f + Mathf.PI * 0.25f;
            Vector3 direction = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
            Vector3 deltaOffset = 10 * direction;
            UI.Instance.PVPFeedbackKillManager.AddFeedback(position + deltaOffset);
        }
    }

    /// <summary>
    /// Same grant, clamp and broadcast, without the feedback marks.
    /// </summary>
    public void AddEnemyKillEnegry(int killEnegry)
    {
        m_curEnegryNum += killEnegry;

        m_curEnegryNum = Mathf.Clamp(m_curEnegryNum, 0, GetMaxEnegryNum());
        float curmax = this.GetMaxEnegryNum();
        Messenger.Broadcast<float>("MSG_PVP_ENERGY_PERCENT_CHANGE", m_curEnegryNum / curmax);
    }

}
