/*
 * Runs a computer-controlled opponent in a PVP battle. It tracks that side's energy and food
 * (population) budget, picks its soldier and skill cards, and issues summon and skill commands
 * through CorePlayManager. Awake reads the base food limit, and Start loads the energy growth
 * rate, the level's energy cap and starting energy, builds the card lists, and subscribes to
 * messages that OnDestroy unsubscribes. Each logic-update message adds energy per accumulated
 * second and refreshes current food. The first such message also runs the attached ScriptBehavior
 * components with this object as owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using cs;

public class AIValidater : MonoBehaviour, IScriptOwner
{
    /// <summary>
    /// Current energy; AddEnergy and CostEnergy clamp it to 0..maxEnergyNum, but Awake and Start
    /// assign it directly without clamping.
    /// </summary>
    public int AIEnergy = 0;
    public int initFoodLimit { get; set; }
    public int extraFoodLimit { get; set; }
    public int extraFoodLimitLv = 0;

    /// <summary>
    /// Total food cap, e.g. a base limit of 30 plus an extra of 10 gives 40; CanSummonSolider
    /// measures free population against this.
    /// </summary>
    public int AIFoodMax { get { return initFoodLimit + extraFoodLimit; } }

    /// <summary>
    /// Overwritten on every logic update from GetOppoSoldiersFood; between updates CanSummonSolider
    /// adds to it so that successive summons see population already reserved.
    /// </summary>
    public int AICurFood = 0;

    /// <summary>
    /// These values double as 1-based indexes into soldierCards, which InitSoldierAndSkill fills in
    /// this same order (SoldierNor at index 0).
    /// </summary>
    private const int SoldierNor = 1;
    private const int SoldierOne = 2;
    private const int SoldierAoe = 3;
    private const int SoldierSpe = 4;

    /// <summary>
    /// Likewise 1-based indexes into skillCards, filled Dps then Tow.
    /// </summary>
    private const int SkillDps = 1;
    private const int SkillTow = 2;

    [HeaderAttribute("AI释放技能的选择范围")]
    public float SkillRange = 100f;
    [HeaderAttribute("玩家的兵量大于这个值，技能将对玩家释放")]
    public int PlayerSoldierCount = 10;

    [HideInInspector]
    public Vector3 m_destination = Vector3.zero;

    public bool Enabled { get; set; }
    public bool Paused { get; set; }
    public bool Resume { get; set; }

    /// <summary>
    /// Energy added each time the logic timer passes one second; replaced by the speed-up message
    /// or SetNewGrowthSpeed.
    /// </summary>
    private int EnergyGrowthSpeed = 0;
    private int maxEnergyNum = 0;

    public int curEnegry
    {
        get
        {
            return AIEnergy;
        }
    }

    [HideInInspector]
    public List<CSBattleCard> soldierCards;
    [HideInInspector]
    public List<CSBattleCard> skillCards;

    /// <summary>
    /// Makes the ScriptBehavior pass in the logic update run once only.
    /// </summary>
    private bool firstFrame = false;

    void Awake()
    {
        AIEnergy = 0;
        AICurFood = 0;
        // Environment config with id 1 supplies the base food limit; a zero value is logged as an
        // error but kept.
        var config = ResBinData.Instance.GetTvTEnvironmentsByID(1);
        initFoodLimit = config.PopulationValue;

        if (initFoodLimit == 0)
        {
            Logger.LogError("GetTvTEnvironmentsByID error!");
        }
    }

    // Use this for initialization
    void Start()
    {
        string energySpeedStr = ResBinData.Instance.GetPVPDictionary("EnergySpeed");
        // int.Parse throws if the dictionary value is not an integer, which would stop Start
        // before the listeners are added.
        EnergyGrowthSpeed = int.Parse(energySpeedStr);

        var levelInfo = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);

        maxEnergyNum = levelInfo.maxEnegryNum;
        AIEnergy = levelInfo.defaultEnegryNum;
        InitSoldierAndSkill();

        // Each handler added here must be removed in OnDestroy with the same message name and
        // delegate type.
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        Messenger.AddListener<int>("MSG_PVP_FOOD_MAX_CHANGE", onMSG_PVP_FOOD_MAX_CHANGE);
        Messenger.AddListener<int>("MSG_PVP_EXTRA_FOOD_MAX_UPGRADE", onMSG_PVP_EXTRA_FOOD_MAX_UPGRADE);
        Messenger.AddListener<int>("MSG_PVP_ENERGY_SPEED_UP", onMSG_PVP_ENERGY_SPEED_UP);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
        Messenger.RemoveListener<int>("MSG_PVP_FOOD_MAX_CHANGE", onMSG_PVP_FOOD_MAX_CHANGE);
        Messenger.RemoveListener<int>("MSG_PVP_EXTRA_FOOD_MAX_UPGRADE", onMSG_PVP_EXTRA_FOOD_MAX_UPGRADE);
        Messenger.RemoveListener<int>("MSG_PVP_ENERGY_SPEED_UP", onMSG_PVP_ENERGY_SPEED_UP);
    }

    /// <summary>
    /// Replaces only the base limit; extraFoodLimit from upgrades is kept on top of it.
    /// </summary>
    void onMSG_PVP_FOOD_MAX_CHANGE(int newmax)
    {
        this.initFoodLimit = newmax;
    }

    private void onMSG_PVP_EXTRA_FOOD_MAX_UPGRADE(int factions)
    {
        // Upgrade messages from the controlled player's faction are ignored; any other faction id
        // triggers an upgrade attempt for this side.
        if (factions == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            return;
        }

        int nextLv = extraFoodLimitLv + 1;
        var config = ResBinData.Instance.GetPvpPopulationConfigByLv(nextLv);
        // EnergyMatch spends the cost when it can be paid, so the level and extra limit rise only
        // on payment; a null config (no next level) or too little energy leaves both unchanged.
        if (config != null && EnergyMatch(config.EnergyCost))
        {
            extraFoodLimitLv++;
            extraFoodLimit += config.ExtraPopulation;
        }
    }

    void onMSG_PVP_ENERGY_SPEED_UP(int newspeed)
    {
        this.EnergyGrowthSpeed = newspeed;
    }

    float logicTimer = 0f;

    void onMSG_COREPLAY_LOGIC_UPDATE(float deltaTime)
    {
        logicTimer += deltaTime;
        // The remainder carries over: updates of 0.6 and 0.6 reach 1.2, add energy once and leave
        // 0.2. At most one tick is added per update even if the timer reaches 2 or more.
        if (logicTimer >= 1)
        {
            logicTimer--;
            AddEnergy(EnergyGrowthSpeed);
        }

        AICurFood = CorePlayManager.Instance.GetOppoSoldiersFood();

        // Scripts run on the first logic update rather than in Start, after energy, cards and food
        // have been set.
        if (!firstFrame)
        {
            firstFrame = true;
            ScriptBehavior[] scriptBehaviors = GetComponents<ScriptBehavior>();
            foreach (ScriptBehavior script in scriptBehaviors)
            {
                script.Execute(this);
            }
        }
    }

    public int GetMaxEnegryNum()
    {
        return maxEnergyNum;
    }

    /// <summary>
    /// Check-and-spend: on success the cost is deducted at once; EnergyEnough below only checks.
    /// </summary>
    public bool EnergyMatch(int cost)
    {
        if ((AIEnergy - cost) >= 0)
        {
            CostEnergy(cost);
            return true;
        }
        else
            return false;
    }

    public bool EnergyEnough(int cost)
    {
        if ((AIEnergy - cost) >= 0)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Walks this side's units in order, mapping unit types 2, 3 and 4 to a target type. Other
    /// types leave aimType as set by earlier units. The loop stops when the player squad is empty
    /// or has no unit of the target type; otherwise later units may change aimType. A chosen target
    /// type picks the matching soldier card, and none picks a card at random. Energy and food are
    /// not checked here.
    /// </summary>
    public void DoSummonSolider()
    {
        Squad playerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        Squad AISquad = SoldiersManager.Instance.CurrentSquad;
        int len = AISquad.Units.Count;
        int aimType = 0;
        for (int i = 0; i < len; i++)
        {
            Unit unit = AISquad.Units[i];
            switch (unit.PartBattleUnitInfo.UnitInfo.UnitType)
            {
                case 2:
                    aimType = SoldierSpe;
                    break;
                case 3:
                    aimType = SoldierOne;
                    break;
                case 4:
                    aimType = SoldierAoe;
                    break;
                default:
                    break;
            }
            if (aimType != 0)
            {
                if (playerSquad == null || playerSquad.Count == 0)
                {
                    break;
                }

                // Matches the player's raw UnitType against aimType, e.g. an own unit of type 2
                // sets aimType 4 and looks for a player unit of type 4.
                Unit transUnit = playerSquad.Units.Find((item) => { return item.PartBattleUnitInfo.UnitInfo.UnitType == aimType; });

                if (transUnit == null)
                {
                    break;
                }
            }
        }

        CSBattleCard card = null;
        if (aimType != 0)
        {
            // aimType is 1-based, so SoldierSpe (4) selects soldierCards[3].
            card = soldierCards[aimType - 1];
        }
        else
        {
            // Uses the lockstep random generator LSRandom rather than UnityEngine.Random.
            card = soldierCards[LockStep.LSRandom.Range(0, soldierCards.Count)];
        }

        EnmCorpsType cardType = (EnmCorpsType)card.Id;

        int cardLevel = card.Level;
        int cnt = ResBinData.Instance.GetCorpsConfig(card.Id, card.Level).summonCount;
        Logger.Log(string.Format(">>> Sommon Soldier type:{0}, level:{1}", card.Id, card.Level));
        // Passes false for isPlayerSummon so listeners of MSG_SOLIDER_SUMMONED can tell this
        // summon apart from one made by the player.
        SummonSoldierAction(cardType, cardLevel, cnt, false);
    }

    /// <summary>
    /// 召唤逻辑代码
    /// </summary>
    /// <param name="summonType"></param>
    /// <param name="summonLevel"></param>
    /// <param name="summonNum"></param>
    /// <param name="isPlayerSummon">是否来自于玩家</param>
    public void SummonSoldierAction(EnmCorpsType summonType, int summonLevel, int summonNum, bool isPlayerSummon = true)
    {
        // The command is applied for the enemy of the controlled player, which is the side this
        // component plays.
        cs.LSCommand cmd = CorePlayManager.Instance.CmdHelper.CreateCmdSummonUnits(summonType, summonLevel, summonNum);
        CorePlayManager.Instance.ApplyCommand(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), cmd);

        Messenger.Broadcast<int, int, bool>("MSG_SOLIDER_SUMMONED", (int)summonType, summonNum, isPlayerSummon);

        Messenger.Broadcast<EnmTaskMsgType, int, int>("MSG_TASK_DATAEYE_CENTER", EnmTaskMsgType.Task_CallMercenary, 1, (int)summonType);

    }

    /// <summary>
    /// 是否达到召唤部队的资源要求,如果满足部分单位的人口设定,则修改发送参数并返回包含的单位数
    /// </summary>
    /// <param name="type"></param>
    /// <param name="level"></param>
    /// <param name="cnt"></param>
    /// <returns></returns>
    public int CanSummonSolider(EnmCorpsType type, int level, int cnt)
    {
        // Returns the number of units that can be summoned, possibly fewer than requested, and
        // reserves their food and spends their energy; returns -1 and changes nothing when it
        // cannot.
        int corpsId = CorePlayManager.Instance.GetCorpsIdFromCorpsType(type, level);
        dataconfig.BattleUnit unit = ResBinData.Instance.GetBattleUnit(corpsId);
        // Population the full troop would need, e.g. peopleSize 2 times cnt 5 is 10.
        int maxTroopPopulation = unit.peopleSize * cnt;
        int energyCost = ResBinData.Instance.GetCoprsConfigByUnitId(corpsId).summonCost;

        int ourEnergy = AIEnergy;
        int maxPopulation = AIFoodMax;
        bool isEnergyOk = false;
        bool isPopulationOk = false;

        //兵力是否满足
        if ((maxPopulation - AICurFood) >= maxTroopPopulation)
        {
            isPopulationOk = true;
        }
        else
        {
            // Partial summon when the full troop does not fit: freePopulation is free population, energyPerUnit is energy
            // per unit, populationPerUnit is population per unit. Example: peopleSize 2, cnt 5, cost 50, free 7
            // gives energyPerUnit 10, populationPerUnit 2, count 3, so 3 units costing 6 population and 30 energy. Integer
            // division drops any remainder of the cost.
            int freePopulation = maxPopulation - AICurFood;
            if (freePopulation > 0)
            {
                int energyPerUnit = energyCost / cnt;
                int populationPerUnit = maxTroopPopulation / cnt;
                int count = freePopulation / populationPerUnit;
                maxTroopPopulation = count * populationPerUnit;
                energyCost = count * energyPerUnit;
                cnt = count;
                // A count of 0 means not even one unit fits, so population stays not ok.
                if (cnt > 0)
                {
                    isPopulationOk = true;
                }
            }
        }

        //能量是否满足
        if (ourEnergy - energyCost >= 0)
        {
            isEnergyOk = true;
        }

        // Both checks must pass; energy is compared against the cost, which the partial path may
        // have reduced.
        if (isEnergyOk)
        {
            if (isPopulationOk)
            {
                // The reservation lasts until the next logic update overwrites AICurFood from the
                // battle manager.
                AICurFood += maxTroopPopulation;
                CostEnergy(energyCost);
                return cnt;
            }
        }
        return -1;
    }

    /// <summary>
    /// 人工智能的使用技能方法
    /// </summary>
    public void DoSummonSkill()
    {
        Squad PlayerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        // With no enemy units to target, the skill turn becomes a soldier summon instead.
        if (PlayerSquad == null || PlayerSquad.Count == 0)
        {
            DoSummonSolider();
            return;
        }

        Squad AttackerSquad = SoldiersManager.Instance.CurrentSquad;
        // Tower squad looked up with the controlled player's faction id; it may be null.
        Squad AttackerTowerSquad = PVPComLoader.Instance.GetAliveTower(BattleDataCenter.Instance.CtrledPlayerFactionId);

        // Compares squared distances so no square root is needed; SkillRange 100 gives 10000.
        FInt maxRange = FInt.Create(SkillRange * SkillRange);

        Vector3 compare;
        int skillType = 0;
        Vector3 dropCenter = Vector3.zero;

        if (AttackerTowerSquad != null)
        {
            compare = AttackerTowerSquad.CenterOfMass - PlayerSquad.CenterOfMass;
            if (FInt.Create(compare.sqrMagnitude) < maxRange)
            {
                skillType = SkillTow;
                dropCenter = AttackerTowerSquad.CenterOfMass;
            }
        }

        compare = AttackerSquad.CenterOfMass - PlayerSquad.CenterOfMass;

        // The DPS skill replaces an earlier tower choice only when this squad's count is at least
        // PlayerSoldierCount; otherwise it is used only if no tower skill was chosen.
        if (FInt.Create(compare.sqrMagnitude) < maxRange)
        {
            if (AttackerSquad.Count >= PlayerSoldierCount || skillType == 0)
            {
                skillType = SkillDps;
                dropCenter = AttackerSquad.CenterOfMass;
            }
        }

        // Neither squad is within range, so no skill is released this turn.
        if (skillType == 0)
        {
            return;
        }

        CSBattleCard reckonCard = skillCards[skillType - 1];
        Logger.Log(string.Format(">>> Sommon Skill type:{0}, level:{1}", reckonCard.Id, reckonCard.Level));
        var skillConfig = ResBinData.Instance.GetPvpSkillDataByIdLv(reckonCard.Id, reckonCard.Level);
        // A dropArea of 1 aims the skill at the player squad's center instead of the chosen squad.
        if (skillConfig.dropArea == 1)
        {
            dropCenter = PlayerSquad.CenterOfMass;
        }

        LSCommand cmd = CorePlayManager.Instance.CmdHelper.CreateCmdReleaseSkill(reckonCard.Id, reckonCard.Level, dropCenter);
        CorePlayManager.Instance.ApplyCommand(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId(), cmd);
    }

    #region 能量管理
    /// <summary>
    /// Clamps after adding, so energy never exceeds the level cap; returns the clamped value.
    /// </summary>
    public int AddEnergy(int energy)
    {
        AIEnergy += energy;
        AIEnergy = Mathf.Clamp(AIEnergy, 0, GetMaxEnegryNum());
        return AIEnergy;
    }

    /// <summary>
    /// Clamped at 0, so spending more than is held leaves 0; callers check affordability first.
    /// </summary>
    public void CostEnergy(int energy)
    {
        AIEnergy -= energy;
        AIEnergy = Mathf.Clamp(AIEnergy, 0, GetMaxEnegryNum());
    }
    #endregion

    /// <summary>
    /// 设置玩家的能量增长速度
    /// </summary>
    public void SetNewGrowthSpeed(int speed)
    {
        this.EnergyGrowthSpeed = speed;
    }
    public int GetGrowthSpeed()
    {
        return EnergyGrowthSpeed;
    }
    /// <summary>
    /// Averages card levels with a built-in baseline of one level-1 card per kind. For example,
    /// soldier cards at levels 3 and 5 give (1+3+5)/(1+2) = 3, and with no soldier cards the
    /// average is 1. Integer division drops fractions.
    /// </summary>
    private void InitSoldierAndSkill()
    {
        List<CSBattleCard> cards = BattleDataCenter.Instance.pvpSelectedMercernaries;
        int len = cards.Count;
        int solderLevel = 1;
        int soliderNum = 1;

        int skillLevel = 1;
        int skillNum = 1;

        for (int i = 0; i < len; i++)
        {
            CSBattleCard card = cards[i];
            switch (card.CardType)
            {
                case BattleCardType.CARD_SOLDIER:
                    soliderNum += 1;
                    solderLevel += card.Level;
                    break;
                case BattleCardType.CARD_SKILL:
                    skillNum += 1;
                    skillLevel += card.Level;
                    break;
            }
        }

        int avgSoldierLv = solderLevel / soliderNum;
        int avgSkillLv = skillLevel / skillNum;

        // The order of these additions is what the type constants index into.
        soldierCards = new List<CSBattleCard>();
        soldierCards.Add(GetRandomSoldier(avgSoldierLv, SoldierNor));
        soldierCards.Add(GetRandomSoldier(avgSoldierLv, SoldierOne));
        soldierCards.Add(GetRandomSoldier(avgSoldierLv, SoldierAoe));
        soldierCards.Add(GetRandomSoldier(avgSoldierLv, SoldierSpe));

        skillCards = new List<CSBattleCard>();
        skillCards.Add(GetRandomSkill(avgSkillLv, SkillDps));
        skillCards.Add(GetRandomSkill(avgSkillLv, SkillTow));
    }

    private CSBattleCard GetRandomSoldier(int level, int unitType)
    {
        // Collects every battle unit whose level and UnitType both match, then picks one at
        // random; the card id is the unit's subType.
        var enumerator = ResBinData.Instance.GetBattleUnitMap().Values.GetEnumerator();
        List<dataconfig.BattleUnit> list = new List<dataconfig.BattleUnit>();
        dataconfig.BattleUnit item = null;
        while (enumerator.MoveNext())
        {
            item = enumerator.Current;
            if (item.level == level && item.UnitType == unitType)
            {
                list.Add(item);
            }
        }

        var randomConfig = list[LockStep.LSRandom.Range(0, list.Count)];
        CSBattleCard card = new CSBattleCard();
        card.CardType = BattleCardType.CARD_SOLDIER;
        card.Id = randomConfig.subType;
        card.Level = level;

        return card;
    }

    private CSBattleCard GetRandomSkill(int level, int skillType)
    {
        var arrays = ResBinData.Instance.GetPvpSkillInfoArrays();
        // Skills are filtered only by SkillAiType; the averaged level is assigned to the card
        // without being checked against the config.
        List<dataconfig.PvpSkillInfo> list = arrays.FindAll((item) => { return item.SkillAiType == skillType; });
        var randomConfig = list[LockStep.LSRandom.Range(0, list.Count)];
        CSBattleCard card = new CSBattleCard();
        card.CardType = BattleCardType.CARD_SKILL;
        card.Id = randomConfig.id;
        card.Level = level;

        return card;
    }
}
