/*
 * Keeps the summoning resources for a PVP battle: energy (experience) and population (food) for
 * one side, which its logs label as the side opposite the controlled player, and one ValidaterData
 * per faction in three-versus-three. Awake publishes the instance and sets the starting population
 * limit. Start loads the growth speed, energy cap and starting energy from config, builds the
 * faction table when CUR_PVP_TYPE is TriVTri, and subscribes to Messenger events that change
 * limits and speeds. Summon checks and upgrades pay through EnergyMatch and CostEnergy, and each
 * energy change is clamped between zero and the cap; overloads taking a factionId work on that
 * faction's dictionary entry instead of the single-side fields.
 */
using System.Collections.Generic;
using UnityEngine;
using dataconfig;


/// <summary>
/// 控制战场上 经验 人口 数量的组件
/// </summary>
public class OppoValidater : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last component to wake replaces it.
    /// </summary>
    public static OppoValidater Instance;
    public enum PVPType   //pvp的类型 一打一或三打三
    {
        OneVOne,
        TriVTri
    }
    /// <summary>
    /// Per-faction copy of the single-side state, used only in TriVTri mode; it is a class, so
    /// changing an entry obtained from validatersDic changes the stored entry.
    /// </summary>
    public class ValidaterData
    {
        public int CurEnergy;          //当前阵营的资源 （经验）
        public int FoodMax;            //当前阵营的人口上限       
        public int CurFood;            //当前阵营的人口数量
        public int EnergyGrowthSpeed;    //当前阵营的成长速度 
        public int maxEnergyNum; //经验获取上限
    }
    public int initFoodLimit //初始人口上限
    {
        get;
        set;
    }
    public int extraFoodLimit //额外人口上限
    {
        get;
        set;
    }
    /// <summary>
    /// Example: the default initFoodLimit of 50 plus an extraFoodLimit of 10 gives 60;
    /// CanSummonSolider compares OppoCurFood against this sum.
    /// </summary>
    public  int OppoFoodMax //当前人口上限
    {
        get 
        {
            return initFoodLimit + extraFoodLimit; 
        }
    }

    public int OppoEnergy; //经验数值
    public int OppoCurFood  //人口数值
    {
        get;
        set;
    }
    /// <summary>
    /// Number of extra population upgrades already bought; the next purchase looks up config for
    /// this level plus one.
    /// </summary>
    public int extraFoodLimitLv ;
    /// <summary>
    /// Only stored here and read back through GetGrowthSpeed; nothing in this class adds energy
    /// over time.
    /// </summary>
    int EnergyGrowthSpeed; //获取经验的速度
    int maxEnergyNum; //经验获取上限

    /// <summary>
    /// Read in Start and again in OnDestroy, so both must see the same value for the TriVTri
    /// listeners to be removed.
    /// </summary>
    public PVPType CUR_PVP_TYPE;

    /// <summary>
    /// Keyed by faction id and stays null in OneVOne mode, so the faction overloads can only be
    /// used in TriVTri.
    /// </summary>
    public Dictionary<int, ValidaterData> validatersDic;

    void Awake()
    {
        Instance = this;
        OppoEnergy = 0;
        OppoCurFood = 0;
        // Default limit until a MSG_PVP_FOOD_MAX_CHANGE event replaces it.
        initFoodLimit = 50;
    }

    void Start()
    {
        string energySpeedText = ResBinData.Instance.GetPVPDictionary("EnergySpeed");
        EnergyGrowthSpeed = int.Parse(energySpeedText);
        // Needs ResBinData and BattleDataCenter ready, with BattleLevel already set, by the time
        // Start runs.
        var battleLvInfo = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);
        maxEnergyNum = battleLvInfo.maxEnegryNum;
        // Starting energy comes from the level and replaces the zero set in Awake; in TriVTri each
        // faction copies it below.
        OppoEnergy = battleLvInfo.defaultEnegryNum;
        if (CUR_PVP_TYPE == PVPType.TriVTri)
        {
            validatersDic = new Dictionary<int, ValidaterData>();
            List<int> ids = BattleDataCenter.Instance.GetAllFactionIds();
            for (int i = 0; i < ids.Count;i++ )
            {
                ValidaterData vd = new ValidaterData();
                vd.CurEnergy = OppoEnergy;
                vd.CurFood = 0;
                // Each faction starts at a fixed limit of 50 rather than reading initFoodLimit.
                vd.FoodMax = 50;
                vd.maxEnergyNum = maxEnergyNum;
                vd.EnergyGrowthSpeed = EnergyGrowthSpeed;
                // Dictionary.Add throws on a repeated key, so GetAllFactionIds must return
                // distinct ids.
                validatersDic.Add(ids[i], vd);
            }

            Messenger.AddListener<int, int>("MSG_TVT_FOOD_MAX_CHANGE", onMSG_TVT_FOOD_MAX_CHANGE);
            Messenger.AddListener<int, int>("MSG_TVT_ENERGY_SPEED_UP", onMSG_TVT_ENERGY_SPEED_UP);
        }
        // These three single-side listeners are registered in every mode; the two faction
        // listeners are registered only in TriVTri.
        Messenger.AddListener<int>("MSG_PVP_FOOD_MAX_CHANGE", onMSG_PVP_FOOD_MAX_CHANGE);
        Messenger.AddListener<int>("MSG_PVP_EXTRA_FOOD_MAX_UPGRADE", onMSG_PVP_EXTRA_FOOD_MAX_UPGRADE);
        Messenger.AddListener<int>("MSG_PVP_ENERGY_SPEED_UP",onMSG_PVP_ENERGY_SPEED_UP);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MSG_PVP_FOOD_MAX_CHANGE", onMSG_PVP_FOOD_MAX_CHANGE);
        Messenger.RemoveListener<int>("MSG_PVP_EXTRA_FOOD_MAX_UPGRADE", onMSG_PVP_EXTRA_FOOD_MAX_UPGRADE);
        Messenger.RemoveListener<int>("MSG_PVP_ENERGY_SPEED_UP",onMSG_PVP_ENERGY_SPEED_UP);
        if (CUR_PVP_TYPE == PVPType.TriVTri)
        {
            Messenger.RemoveListener<int, int>("MSG_TVT_FOOD_MAX_CHANGE", onMSG_TVT_FOOD_MAX_CHANGE);
            Messenger.RemoveListener<int, int>("MSG_TVT_ENERGY_SPEED_UP", onMSG_TVT_ENERGY_SPEED_UP);
            validatersDic.Clear();
        }
    }

    void onMSG_PVP_FOOD_MAX_CHANGE(int newmax)
    {
        initFoodLimit = newmax;
    }

    void onMSG_TVT_FOOD_MAX_CHANGE(int factionId, int newmax)
    {
        // Events for factions missing from the table are ignored.
        if (!validatersDic.ContainsKey(factionId))
        {
            return;
        }
        validatersDic[factionId].FoodMax = newmax;
    }

    void onMSG_PVP_EXTRA_FOOD_MAX_UPGRADE(int factions)
    {
        // Requests from the controlled player's faction are ignored, so only other factions'
        // requests buy levels for this single-side state.
        if (factions == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            return;
        }
        int newextralv = extraFoodLimitLv + 1;
        PvpPopulation popConfig = ResBinData.Instance.GetPvpPopulationConfigByLv(newextralv);
        // EnergyMatch deducts the cost when it succeeds, so the level and limit rise only after
        // payment. Example: level 0, level 1 config costing 30 for 10 extra, energy 50: energy
        // drops to 20 and OppoFoodMax grows by 10. A missing config for the next level stops
        // further upgrades.
        if (popConfig != null && EnergyMatch(popConfig.EnergyCost))
        {
            ++extraFoodLimitLv;
            extraFoodLimit += popConfig.ExtraPopulation;
        }

    }

    void onMSG_PVP_ENERGY_SPEED_UP(int newspeed)
    {        
        EnergyGrowthSpeed = newspeed;
    }
    void onMSG_TVT_ENERGY_SPEED_UP(int factionId, int newspeed)
    {
        if (!validatersDic.ContainsKey(factionId))
        {
            return;
        }
        validatersDic[factionId].EnergyGrowthSpeed = newspeed;
    }
    /// <summary>
    /// Cap for the single-side energy, taken from the level config in Start.
    /// </summary>
    public int GetMaxEnegryNum()
    {
        return maxEnergyNum;
    }

    public int GetMaxEnergyNum(int factionId)
    {
        // Factions not in the table report a cap of 0.
        if (validatersDic.ContainsKey(factionId))
        {
            return validatersDic[factionId].maxEnergyNum;
        }
        return 0;
    }

    /// <summary>
    /// Checks and pays in one call: a true result has already removed cost from OppoEnergy, while
    /// false leaves it unchanged.
    /// </summary>
    public bool EnergyMatch(int cost)
    {
        if (OppoEnergy - cost >= 0)
        {
            CostEnergy(cost);
            return true;
        }
        return false;
    }

    public bool EnergyMatch(int factionId, int cost)
    {
        if (!validatersDic.ContainsKey(factionId))
            return false;
        if (validatersDic[factionId].CurEnergy - cost >= 0)
        {
            CostEnergy(factionId, cost);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the number of units actually summoned, which can be fewer than cnt, or -1 when
    /// refused; population and energy are charged only on success. Food cost is peopleSize times
    /// cnt, while energy cost is the corps summonCost as read.
    /// </summary>
    public int CanSummonSolider(cs.EnmCorpsType type, int level, int cnt)
    {
        int corpsid = CorePlayManager.Instance.GetCorpsIdFromCorpsType(type, level);
        int costfood = ResBinData.Instance.GetBattleUnit(corpsid).peopleSize * cnt;
        int costenergy = ResBinData.Instance.GetCoprsConfigByUnitId(corpsid).summonCost;
        bool EnergyIsMatch = false;
        bool FoodIsMatch = false;
        if (OppoFoodMax - OppoCurFood >= costfood)
        {
            FoodIsMatch = true;
        }
        else
        {
            int remainingFood = OppoFoodMax - OppoCurFood;
            if (remainingFood > 0)   //有余量 判定下 是否能补充完
            {
                // When the whole batch does not fit, the batch shrinks to as many units as the
                // remaining population allows. Example: peopleSize 2, cnt 5, summonCost 10, limit
                // 50, current 45. Then costfood 10 exceeds the remaining 5, so oneCost is 2,
                // onePeople is 2 and newNum is 2, giving 4 food and 4 energy for 2 units. A shrink
                // to zero units leaves FoodIsMatch false, as does a remainder of zero or less.
                int oneCost = costenergy / cnt;
                int onePeople = costfood / cnt;
                int newNum = remainingFood / onePeople;
                costfood = newNum * onePeople;
                costenergy = newNum * oneCost;
                cnt = newNum;
                if (cnt > 0)
                {
                    FoodIsMatch = true;
                }
                if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour == true)
                {
                    if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
                    {
                        LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Right Trigger Population Fill Up ,cost enery : {0} /summon num: {1}", costenergy, cnt), 0);
                    }
                    else
                    {
                        LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Left Trigger Population Fill Up ,cost enery : {0} /summon num: {1}", costenergy, cnt), 0);
                    }
                }
            }
        }
        // Energy is checked against the possibly reduced cost; nothing is charged unless both
        // checks pass.
        if (OppoEnergy - costenergy >= 0)
        {
            EnergyIsMatch = true;
        }
        if (EnergyIsMatch && FoodIsMatch)
        {
            OppoCurFood += costfood;
            CostEnergy(costenergy);
            return cnt;
        }
        // Refusals are only logged, once per resource that fell short, with the Left/Right label
        // naming the side opposite the controlled one.
        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour == true)
        {
            if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
            {
                if (OppoFoodMax - OppoCurFood < costfood)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Right Summon Denied For Population {0} / {1} / {2}", costfood, OppoCurFood, OppoFoodMax), 0);
                }
                if (OppoEnergy - costenergy < 0)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Right Summon Denied For Energy {0} / {1}", costenergy, OppoEnergy), 0);
                }
            }
            else
            {
                if (OppoFoodMax - OppoCurFood < costfood)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Left Summon Denied For Population {0} / {1} / {2}", costfood, OppoCurFood, OppoFoodMax), 0);
                }
                if (OppoEnergy - costenergy < 0)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Left Summon Denied For Energy {0} / {1}", costenergy, OppoEnergy), 0);
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// TriVTri version of the check. It indexes validatersDic without checking, so factionId must
    /// already be in the table or the lookup throws.
    /// </summary>
    public int CanSummonSolider(int factionId, cs.EnmCorpsType type, int level, int cnt)
    {
        int corpsid = CorePlayManager.Instance.GetCorpsIdFromCorpsType(type, level);
        int costfood = ResBinData.Instance.GetBattleUnit(corpsid).peopleSize * cnt;
        int costenergy = ResBinData.Instance.GetCoprsConfigByUnitId(corpsid).summonCost;
        bool EnergyIsMatch = false;
        bool FoodIsMatch = false;
        if (validatersDic[factionId].FoodMax - validatersDic[factionId].CurFood >= costfood)
        {
            FoodIsMatch = true;
        }
        else
        {
            int remainingFood = validatersDic[factionId].FoodMax - validatersDic[factionId].CurFood;
            if (remainingFood > 0)   //有余量 判定下 是否能补充完
            {
                int oneCost = costenergy / cnt;
                int onePeople = costfood / cnt;
                int newNum = remainingFood / onePeople;
                costfood = newNum * onePeople;
                costenergy = newNum * oneCost;
                cnt = newNum;
                if (cnt > 0)
                {
                    FoodIsMatch = true;
                }
                if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour == true)
                {
                    LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format(factionId + " Trigger Population Fill Up ,cost enery : {0} /summon num: {1}", costenergy, cnt), 0);
                }
            }
        }
        if (validatersDic[factionId].CurEnergy - costenergy >= 0)
        {
            EnergyIsMatch = true;
        }
        if (EnergyIsMatch && FoodIsMatch)
        {
            validatersDic[factionId].CurFood += costfood;
            CostEnergy(factionId, costenergy);
            return cnt;
        }

        // Only the controlled player's faction gets an on-screen warning, and that check uses
        // TriVTriGamePlay.maxFoodLimit instead of the faction's FoodMax.
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            TriVTriGamePlay gamePlay = TriVTriGamePlay.Instance;
            if ((gamePlay.maxFoodLimit - validatersDic[factionId].CurFood) < costfood)
            {
                MessageTips.CreateWarningTips("人口已达上限");
            }
        }

        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour == true)
        {
            if (validatersDic[factionId].FoodMax - validatersDic[factionId].CurFood < costfood)
            {
                LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format(factionId + " Summon Denied For Population {0} / {1} / {2}", costfood, validatersDic[factionId].CurFood, validatersDic[factionId].FoodMax), 0);
            }
            if (validatersDic[factionId].CurEnergy - costenergy < 0)
            {
                LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format(factionId + " Summon Denied For Energy {0} / {1}", costenergy, validatersDic[factionId].CurEnergy), 0);
            }
        }
        return -1;
    }

    public int AddEnergy(int energy)
    {
        OppoEnergy += energy;
        // Example: with a cap of 100 and energy 90, adding 20 yields 100; a negative amount cannot
        // drop the balance below 0.
        OppoEnergy = Mathf.Clamp(OppoEnergy, 0, GetMaxEnegryNum());
        return OppoEnergy;
    }

    public int AddEnergy(int factionId, int energy)
    {
        if (!validatersDic.ContainsKey(factionId))
            return 0;
        ValidaterData vd = validatersDic[factionId];
        vd.CurEnergy += energy;
        // vd refers to the stored entry, so the += already updated it; this line applies the clamp
        // against the faction's own cap.
        validatersDic[factionId].CurEnergy = Mathf.Clamp(vd.CurEnergy, 0, GetMaxEnergyNum(factionId));
        return validatersDic[factionId].CurEnergy;
    }

    public void CostEnergy(int energy)
    {
        // The clamp leaves 0 rather than a negative balance when spending exceeds it; EnergyMatch
        // and CanSummonSolider check the balance before calling.
        OppoEnergy -= energy;
        OppoEnergy = Mathf.Clamp(OppoEnergy, 0, GetMaxEnegryNum());
        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour == true)
        {
            if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
            {
                LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Right Cost Energy {0}", energy), 0);
            }
            else
            {
                LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Left Cost Energy {0}", energy), 0);
            }
        }
    }

    public void CostEnergy(int factionId, int energy)
    {
        if (!validatersDic.ContainsKey(factionId))
            return;
        ValidaterData vd = validatersDic[factionId];
        vd.CurEnergy -= energy;
        validatersDic[factionId].CurEnergy = Mathf.Clamp(vd.CurEnergy, 0, GetMaxEnergyNum(factionId));
        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour == true)
        {
            LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format(factionId + " Cost Energy {0}", energy), 0);
        }
    }

    public void SetNewGrowthSpeed(int speed)
    {
        EnergyGrowthSpeed = speed;
    }

    /// <summary>
    /// Unknown factions are ignored, as in the TVT energy-speed handler.
    /// </summary>
    public void SetNewGrowthSpeed(int factionId, int speed)
    {
        if (!validatersDic.ContainsKey(factionId))
            return;
        validatersDic[factionId].EnergyGrowthSpeed = speed;
    }

    public int GetGrowthSpeed()
    {
        return EnergyGrowthSpeed;
    }

    /// <summary>
    /// Returns 0 for factions not in the table.
    /// </summary>
    public int GetGrowthSpeed(int factionId)
    {
        if (!validatersDic.ContainsKey(factionId))
            return 0;
        return validatersDic[factionId].EnergyGrowthSpeed;
    }
}
