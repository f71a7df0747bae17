/*
 * Holds the game's configuration tables and answers lookups on them. Initialize publishes the
 * object through the static Instance and registers a map from data file names to loader methods.
 * The LoadAllFiles, LoadFiles and LoadFile coroutines then fetch each file's bytes through
 * ResManager into one shared DataPackage and pass them to the matching loader. Each loader decodes
 * the bytes with ProtobufDataConfigMgr into a table field; a few turn the rows into dictionaries
 * or sort them. The query methods below mostly scan those tables linearly and expect the table
 * they read to be loaded already.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Framework;

/// <summary>
/// Implements IInitializeable. Initialize must run before any load call, because it builds
/// m_fileList. UnInitialize only clears the static Instance and leaves every loaded table in place.
/// </summary>
public class ResBinData : IInitializeable
{
    /// <summary>
    /// Each table field like this one stays null until its loader runs from LoadFile. A getter that
    /// reads the field's items before then throws NullReferenceException; only the PVP AI getters
    /// check for null first.
    /// </summary>
    dataconfig.BuildingArray m_BuildingArray;
    dataconfig.BuildConfigArray m_BuildConfigArray;
    dataconfig.ShopArray m_ShopArray;

    dataconfig.skillArray m_skillArray;
    dataconfig.BaseTechTreeArray m_BaseTTArr;
    dataconfig.PriceArray m_priceArray;

    dataconfig.summonArray m_summonArray;
    dataconfig.enegryParmArray m_enegryParmArray;
    dataconfig.BoostInstantlyDoneArray m_instantlyArray;
    dataconfig.BoostSpeedDoneArray m_speedArray;
    dataconfig.ModelMutexSizeInfoArray m_modexMutexSizeArray;
    dataconfig.DefenceMutexConfigArray m_defenceMutexConfigArray;

    dataconfig.GuideArray m_GuideArray;
    dataconfig.PVPGuideArray m_BattleGuideArray;
    dataconfig.AchievementConfigArray m_AchievementArray;
    dataconfig.QuestListArray m_dailyTaskArray;
    dataconfig.QuestPlayerListArray m_dailyQuestPlayerArray;

    dataconfig.levelinfoArray m_levelinfoArray;
    dataconfig.ItemInfoArray m_iteminfosArray;

    dataconfig.activityConfigArray m_actConArray;
    dataconfig.evaluateValueArray m_EvaluateValueArray;

    dataconfig.LevelAIConfigArray m_levelAICongigArray;

    dataconfig.TerritorConfigArray m_territorConfigArray;

    dataconfig.BattleUnitShopArray m_battleUnitShopArray;

    //竞技场环境表
    dataconfig.PvpEnvironmentArray m_pvpenvironmentArray;

    //试练场环境表
    dataconfig.TvTEnvironmentArray m_tvtenvironmentArray;

    //战力计算常量表
    dataconfig.PowerArray m_powerConArray;

    //攻防商城一级大分类
    dataconfig.shopTopCategoryArray m_shopTopCategoryArray;
    //攻防商城二级大分类
    dataconfig.shopSencondCategoryArray m_shopSencondCategoryArray;
    //攻防商城物品类型
    dataconfig.shopItemTypeArray m_shopItemTypeArray;

    //联盟数据
    dataconfig.AllianceConfigArray m_AllianceConfigArray;
    //兵种数据
    dataconfig.corpsConfigArray m_copsConfigArray;
    //佣兵数据
    dataconfig.merselectionConfigArray m_merselectionConfigArray;

    //VIP数据
    dataconfig.VIPConfigArray m_VipConfigArray;

    dataconfig.resourcePriceConvertArray m_ResourcePriceConvertArray;

    //PVP技能信息表
    dataconfig.PvpSkillInfoArray m_PvpSkillInfoArray;
    //PVP技能数据表
    dataconfig.PvpSkillDataArray m_PvpSkillDataArray;
    //PVP技能开放表
    dataconfig.PvpSkillUnlockArray m_PvpSkillUnlockArray;

    //PVE领地表
    dataconfig.AreaLevelConfigArray m_AreaLevelConfigArray;
    //PVE领地关卡表
    dataconfig.AreaAiConfigArray m_AreaAIConfigArray;

    //PVE防守道具表
    dataconfig.DefenceItemsArray m_DefenceItemsArray;
    //PVE攻击部队参数表
    dataconfig.DefenseAttackUnitArray m_DefenceAttackUnitArray;
    /// <summary>
    /// Scratch result reused by GetDefenseAttackUnitArrayByType. That method clears and refills
    /// this object's items on every call, so a result a caller still holds changes the next time
    /// the method runs.
    /// </summary>
    dataconfig.DefenseAttackUnitArray m_DefenceAttackUnitArrayList = new dataconfig.DefenseAttackUnitArray();
       
    //商城数据表道具部分
    dataconfig.shopPvpArray m_shopPvpArray;

    //PVP人口常数表
    dataconfig.PvpPopulationArray m_pvpPopulationArray;

    //PVP AI 表
    dataconfig.PVPAIConfigArray m_PVPAIConfigArray;
    //PVP AI PARAM
    dataconfig.PVPAIParamArray  m_PVPAIParamArray;
    //PVP TRAIN_AI PARAM
    dataconfig.PVPTrainingAIArray m_PVPTrainingAIArray;

    //tower value
    dataconfig.PvpTowerValueArray m_PvpTowerValueArray;
    //time value
    dataconfig.PvpTimeValueArray m_PvpTimeValueArray;
    /// <summary>
    /// After LoadPvpArenaConfig, this table's rows run in ascending Elo order, which the scan in
    /// GetPvpArenaConfigByElo depends on.
    /// </summary>
    dataconfig.PvpArenaConfigArray m_pvpAreanaConfigArray;

    //player lv
     dataconfig.playerlvArray m_playerlvArray;

    /// <summary>
    /// Maps each data file name to the loader that decodes its bytes. It is both the list
    /// LoadAllFiles walks and the set of names LoadFile accepts, so a table can be loaded only once
    /// it has an entry here.
    /// </summary>
    Dictionary<string, Action<byte[]>> m_fileList;

    //GM Command Dic
    Dictionary<string, dataconfig.dictionary> m_dictionaryMap = new Dictionary<string, dataconfig.dictionary>();

    //PVP_GM Command Dic
    Dictionary<string, dataconfig.PvpGeneralDic> m_pvpdictionaryMap = new Dictionary<string, dataconfig.PvpGeneralDic>();

    //language
    Dictionary<string, dataconfig.language> m_languageMap = new Dictionary<string, dataconfig.language>();

    //errorcode
    Dictionary<int, dataconfig.errorcode> m_errorcodeMap = new Dictionary<int, dataconfig.errorcode>();

    //unit
    Dictionary<int, dataconfig.BattleUnit> m_battleUnitMap = new Dictionary<int, dataconfig.BattleUnit>();

    //PVP_PVP评价表
    Dictionary<string, string> m_pvprankLanguageMap = new Dictionary<string, string>();

    // PVP结算评价Dictionary
    private Dictionary<int, string> m_pvpFinalValeDic = new Dictionary<int, string>();

    /// <summary>
    /// Set by Initialize and cleared by UnInitialize, so Instance returns null outside that window.
    /// </summary>
    static ResBinData s_instance;
    public static ResBinData Instance
    {
        get { return s_instance; }
    }

    /// <summary>
    /// 读取所有二进制文件数据
    /// </summary>
    private bool m_bAllFileLoaded = false;
    /// <summary>
    /// Walks every registered file one at a time, waiting for each LoadFile coroutine to end before
    /// starting the next. The flag is set only after the whole loop finishes, so a second call
    /// after a completed pass does nothing. Without a prior Initialize, m_fileList is null and the
    /// enumerator call throws.
    /// </summary>
    public IEnumerator LoadAllFiles()
    {
        if (m_bAllFileLoaded == false)
        {
            // Files load in the Dictionary's enumeration order of m_fileList. None of the loaders
            // shown reads another table, so no file depends on an earlier one.
            Dictionary<string, Action<byte[]>>.Enumerator iter = m_fileList.GetEnumerator();
            while (iter.MoveNext())
            {
                // Yielding on the started coroutine makes the loads strictly sequential, which the
                // shared m_datapack requires.
                yield return GameKernel.StartMonoCoroutine(this.LoadFile(iter.Current.Key));
            }

            m_bAllFileLoaded = true;
        }
    }

    //加载一组可能关联的数据表
    public IEnumerator LoadFiles(List<string> fileList)
    {
        // A null or empty list ends the coroutine at once without loading anything. Unlike
        // LoadAllFiles, this method never sets m_bAllFileLoaded, and it reloads tables even if
        // they were already loaded.
        if (null != fileList && fileList.Count > 0)
        {
            List<string>.Enumerator iter = fileList.GetEnumerator();
            while (iter.MoveNext())
            {
                // Each name goes through LoadFile, so a name missing from m_fileList is only
                // logged and the remaining names still load.
                yield return GameKernel.StartMonoCoroutine(this.LoadFile(iter.Current));
            }
        }
    }

    /// <summary>
    /// One DataPackage is shared by every LoadFile call. ResManager.GetFile fills it and the loader
    /// reads its data right after, so the callers above start each load only after the previous one
    /// has finished.
    /// </summary>
    ResManager.DataPackage m_datapack = new ResManager.DataPackage();

    /// <summary>
    /// 读取指定二进制文件数据
    /// </summary>
    public IEnumerator LoadFile(string fileName)
    {
        // Only names registered in Initialize are fetched. Any other name is logged as an error,
        // and nothing is fetched or decoded.
        if (m_fileList.ContainsKey(fileName))
        {
            // Waits until ResManager has filled m_datapack for this file before the loader runs.
            yield return GameKernel.StartMonoCoroutine(GameKernel.Get<ResManager>().GetFile(fileName, m_datapack));
            try
            {
                // Runs the loader registered under this name on the fetched bytes. Protobuf
                // decoding errors and errors inside the loader, such as the sort in
                // LoadPvpArenaConfig, are both caught below.
                m_fileList[fileName](m_datapack.data);
            }
            catch (Exception ex)
            {

                // A failed load is handled as fatal: the file name and the full exception text go
                // into one error log line, and then Utility.Quit is called rather than continuing
                // without the table.
                StringBuilder log = Utility.GetLogBuilder();
               
                log.Append("load fail:").Append(fileName).Append(". ").Append(ex.ToString());

                Debug.LogError(log);

                Utility.Quit();
            }
        }
        else
        {
            // An unregistered name is only logged. The coroutine ends normally, so a caller
            // waiting on it carries on with that table still unloaded.
            Debug.LogError("Load bin file fail,file not in configration!!!! " + fileName); 

        }
    }

    public void Initialize()
    {
        // Published before the file map is built, so Instance is non-null from here on even though
        // no table has been loaded yet.
        s_instance = this;
        //各数据表对应的加载函数列表
        m_fileList = new Dictionary<string, Action<byte[]>>() 
        {
            //功能建筑
            {"dataconfig_Building.bytes", LoadBuilding },
            {"dataconfig_BuildConfig.bytes", LoadBuildConfig },            
            {"dataconfig_Shop.bytes",LoadShop },            
            {"dataconfig_BaseTechTree.bytes", LoadBaseTechtree },
            {"dataconfig_Price.bytes", LoadPriceArray },
            {"dataconfig_playerlv.bytes", LoadPlayerlv },

            //GM指令表
            {"dataconfig_dictionary.bytes", LoadDictionary },
            {"dataconfig_PvpGeneralDic.bytes", LoadPVPDictionary },
            {"dataconfig_errorcode.bytes", LoadErrorcode },
            {"dataconfig_language.bytes", LoadLanguage },

            {"dataconfig_BattleUnit.bytes", LoadBattleUnit },
            {"dataconfig_summon.bytes",LoadSummon },
            {"dataconfig_enegryParm.bytes",LoadEnegryparm },
            {"dataconfig_BoostInstantlyDone.bytes",LoadInstantly },
            {"dataconfig_BoostSpeedDone.bytes",LoadSpeedAcc },
            {"dataconfig_skill.bytes",LoadSkill},
            {"dataconfig_ModelMutexSizeInfo.bytes",LoadDefenceMutexModelSize},
            {"dataconfig_DefenceMutexConfig.bytes",LoadDefenceMutexConfig},
            {"dataconfig_Guide.bytes",LoadGuideConfig},
            {"dataconfig_PVPGuide.bytes",LoadBattleGuideConfig},
            {"dataconfig_AchievementConfig.bytes",LoadAchievementConfig },
            {"dataconfig_QuestList.bytes",LoadDailyTaskConfig },
            {"dataconfig_QuestPlayerList.bytes",LoadDailyTaskPlayerConfig },

            {"dataconfig_levelinfo.bytes",LoadLevelInfoConfig },
            {"dataconfig_ItemInfo.bytes", LoadItemInfoCofing },

            {"dataconfig_activityConfig.bytes",LoadActivityInfoCofing },
            {"dataconfig_evaluateValue.bytes",LoadEvaluateCofing },

            {"dataconfig_LevelAIConfig.bytes",LoadLevelAICofing },

            {"dataconfig_TerritorConfig.bytes",LoadTerritorConfig },

            {"dataconfig_BattleUnitShop.bytes",LoadBattleUnitShopConfig },         

            //竞技场环境表
            {"dataconfig_PvpEnvironment.bytes",LoadPvpEnvironment },

            //试练场环境表
            {"dataconfig_TvTEnvironment.bytes",LoadTvTEnvironment },

            //战斗力常量表
            {"dataconfig_Power.bytes",LoadPowerConfig },
            //攻防商城一级大分类
            {"dataconfig_shopTopCategory.bytes",LoadShopTopCategory },
            //攻防商城二级大分类
            {"dataconfig_shopSencondCategory.bytes",LoadShopSencondCategory },
            //攻防商城物品类型
            {"dataconfig_shopItemType.bytes",LoadShopItemType },

            //联盟数据
            {"dataconfig_AllianceConfig.bytes",LoadAllianceConfig },

            //兵种数据
            {"dataconfig_corpsConfig.bytes",LoadCorpsConfig },
            //佣兵数据
            {"dataconfig_merselectionConfig.bytes",LoadmerselectionConfigConfig },
            //VIP数据
            {"dataconfig_VIPConfig.bytes",LoadVIPConfigConfig },
            {"dataconfig_resourcePriceConvert.bytes",LoadResourcePriceConvertConfig },
            //PVP技能信息表
            {"dataconfig_PvpSkillInfo.bytes",LoadPvpSkillInfoConfig },
            //PVP技能数据表
            {"dataconfig_PvpSkillData.bytes",LoadPvpSkillDataConfig },
            //PVE领地表
            {"dataconfig_AreaLevelConfig.bytes",LoadAreaLevelConfig },
            //PVE领地关卡Ai表
            {"dataconfig_AreaAiConfig.bytes",LoadAreaAiConfig },

            //PVE防守道具表
            {"dataconfig_DefenceItems.bytes",LoadDefenceItemsConfig },
            //PVP评价表
            {"dataconfig_rankpvplang.bytes",LoadPVPRankLGConfig },
            //PVE攻击部队参数表
            {"dataconfig_DefenseAttackUnit.bytes",LoadDefenceAttackUnitConfig },
            //PVP技能解锁表
            {"dataconfig_PvpSkillUnlock.bytes",Load_PvpSkillUnlockConfig },
            //商城数据表
            {"dataconfig_shopPvp.bytes",Load_ShopPvpConfig },
            //PVP人口常数表
            {"dataconfig_PvpPopulation.bytes",LoadPvpPopulationConfig },

            //PVP竞技数据表
            {"dataconfig_PvpArenaConfig.bytes",LoadPvpArenaConfig },
            //PVP竞技数据表
            {"dataconfig_PvpTimeValue.bytes",LoadPvpTimeValueConfig },
            //PVP竞技数据表
            {"dataconfig_PvpTowerValue.bytes",LoadPvpTowerValueConfig },
            //PVP结算评级数据
            {"dataconfig_PvpFinalValue.bytes",LoadPvpFinalValueDictionary },

            {"dataconfig_PVPAIConfig.bytes",LoadPVPAIConfig },       
            {"dataconfig_PVPAIParam.bytes",LoadPVPAIParam},

            {"dataconfig_PVPTrainingAI.bytes",LoadPVPTrainAI},           
        };
    }

    public void UnInitialize()
    {
        // Drops only the static reference. Table fields, dictionaries and m_bAllFileLoaded keep
        // their values.
        s_instance = null;
    }

    #region LoadBinData
    /// <summary>
    /// Loaders of this form decode the whole file with ProtobufDataConfigMgr.ReadOneDataConfig into
    /// the table type and assign the field. Reloading a file replaces the table wholesale instead
    /// of merging rows.
    /// </summary>
    void LoadBuilding(byte[] data)
    {
        m_BuildingArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.BuildingArray>(data);
    }

    void LoadBuildConfig(byte[] data)
    {
        m_BuildConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.BuildConfigArray>(data);
    }

    void LoadPlayerlv(byte[] data)
    {
        m_playerlvArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.playerlvArray>(data);

    }

    void LoadPriceArray(byte[] data)
    {
        m_priceArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PriceArray>(data);
    }
    
    void LoadBaseTechtree(byte[] data)
    {
        m_BaseTTArr = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.BaseTechTreeArray>(data);
    }

    void LoadShop(byte[] data)
    {
        m_ShopArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.ShopArray>(data);
    }

    void LoadSummon(byte[] data)
    {
        m_summonArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.summonArray>(data);
    }

    void LoadEnegryparm(byte[] data)
    {
        m_enegryParmArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.enegryParmArray>(data);
    }

    void LoadInstantly(byte[] data)
    {
        m_instantlyArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.BoostInstantlyDoneArray>(data);
    }

    void LoadSpeedAcc(byte[] data)
    {
        m_speedArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.BoostSpeedDoneArray>(data);
    }

    void LoadSkill(byte[] data)
    {
        m_skillArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.skillArray>(data);
    }

    void LoadDefenceMutexModelSize(byte[] data)
    {
        m_modexMutexSizeArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.ModelMutexSizeInfoArray>(data);
    }

    void LoadDefenceMutexConfig(byte[] data)
    {
        m_defenceMutexConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.DefenceMutexConfigArray>(data);
    }

    void LoadGuideConfig(byte[] data)
    {
        m_GuideArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.GuideArray>(data);
    }

    void LoadBattleGuideConfig(byte[] data)
    {
        m_BattleGuideArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PVPGuideArray>(data);
    }

    void LoadAchievementConfig(byte[] data)
    {
        m_AchievementArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.AchievementConfigArray>(data);
    }

    void LoadDailyTaskConfig(byte[] data)
    {
        m_dailyTaskArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.QuestListArray>(data);
    }
    void LoadDailyTaskPlayerConfig(byte[] data)
    {
        m_dailyQuestPlayerArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.QuestPlayerListArray>(data);
    }
    void LoadLevelInfoConfig(byte[] data)
    {
        m_levelinfoArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.levelinfoArray>(data);
    }

    void LoadItemInfoCofing(byte[] data)
    {
        m_iteminfosArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.ItemInfoArray>(data);
    }

    void LoadActivityInfoCofing(byte[] data)
    {
        m_actConArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.activityConfigArray>(data);
    }

    void LoadEvaluateCofing(byte[] data)
    {
        m_EvaluateValueArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.evaluateValueArray>(data);
    }

    void LoadLevelAICofing(byte[] data)
    {
        m_levelAICongigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.LevelAIConfigArray>(data);
    }

    void LoadTerritorConfig(byte[] data)
    {
        m_territorConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.TerritorConfigArray>(data);
    }

    void LoadBattleUnitShopConfig(byte[] data)
    {
        m_battleUnitShopArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.BattleUnitShopArray>(data);
    }

    void LoadPvpEnvironment(byte[] data)
    {
        m_pvpenvironmentArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpEnvironmentArray>(data);
    }

    void LoadTvTEnvironment(byte[] data)
    {
        m_tvtenvironmentArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.TvTEnvironmentArray>(data);
    }

    void LoadPowerConfig(byte[] data)
    {
        m_powerConArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PowerArray>(data);
    }

    void LoadShopTopCategory(byte[] data)
    {
        m_shopTopCategoryArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.shopTopCategoryArray>(data);
    }

    void LoadShopSencondCategory(byte[] data)
    {
        m_shopSencondCategoryArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.shopSencondCategoryArray>(data);
    }

    void LoadShopItemType(byte[] data)
    {
        m_shopItemTypeArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.shopItemTypeArray>(data);
    }

    void LoadAllianceConfig(byte[] data)
    {
        m_AllianceConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.AllianceConfigArray>(data);
    }

    void LoadCorpsConfig(byte[] data)
    {
        m_copsConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.corpsConfigArray>(data);
    }

    void LoadmerselectionConfigConfig(byte[] data)
    {
        m_merselectionConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.merselectionConfigArray>(data);
    }

    void LoadVIPConfigConfig(byte[] data)
    {
        m_VipConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.VIPConfigArray>(data);
    }

    void LoadResourcePriceConvertConfig(byte[] data)
    {
        m_ResourcePriceConvertArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.resourcePriceConvertArray>(data);
    }

    void LoadPvpSkillInfoConfig(byte[] data)
    {
        m_PvpSkillInfoArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpSkillInfoArray>(data);
    }

    void LoadPvpSkillDataConfig(byte[] data)
    {
        m_PvpSkillDataArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpSkillDataArray>(data);
    }

    void LoadAreaLevelConfig(byte[] data)
    {
        m_AreaLevelConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.AreaLevelConfigArray>(data);
    }

    void LoadAreaAiConfig(byte[] data)
    {
        m_AreaAIConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.AreaAiConfigArray>(data);
    }

    void LoadDefenceItemsConfig(byte[] data)
    {
        m_DefenceItemsArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.DefenceItemsArray>(data);
    }

    void LoadDefenceAttackUnitConfig(byte[] data)
    {
        m_DefenceAttackUnitArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.DefenseAttackUnitArray>(data);
    }

    void Load_PvpSkillUnlockConfig(byte[] data)
    {
        m_PvpSkillUnlockArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpSkillUnlockArray>(data);
    }

    void Load_ShopPvpConfig(byte[] data)
    {
        m_shopPvpArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.shopPvpArray>(data);
    }

    void LoadPvpPopulationConfig(byte[] data)
    {
        m_pvpPopulationArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpPopulationArray>(data);
    }

    void LoadPVPAIConfig(byte[] data)
    {
        m_PVPAIConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PVPAIConfigArray>(data);
    }

    void LoadPVPAIParam(byte[] data)
    {
        m_PVPAIParamArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PVPAIParamArray>(data);
    }

    void LoadPVPTrainAI(byte[] data)
    {
        m_PVPTrainingAIArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PVPTrainingAIArray>(data);
    }

    //按Elo从低到高排序
    void LoadPvpArenaConfig(byte[] data)
    {
        m_pvpAreanaConfigArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpArenaConfigArray>(data);
        // Sorted once at load by ascending Elo, so GetPvpArenaConfigByElo can stop at the first
        // row above the player's Elo. List.Sort is not stable, so rows with equal Elo may end up
        // in any order relative to each other.
        m_pvpAreanaConfigArray.items.Sort((a, b) => { return a.Elo.CompareTo(b.Elo); });
    }

    void LoadPvpTowerValueConfig(byte[] data)
    {
        m_PvpTowerValueArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpTowerValueArray>(data);
    }

    void LoadPvpTimeValueConfig(byte[] data)
    {
        m_PvpTimeValueArray = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpTimeValueArray>(data);
    }

    void LoadLanguage(byte[] data)
    {
        // Cleared first so that a reload drops keys missing from the new file.
        m_languageMap.Clear();
        dataconfig.languageArray array = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.languageArray>(data);
        List<dataconfig.language>.Enumerator iter = array.items.GetEnumerator();
        while (iter.MoveNext())
        {
            // Indexer assignment instead of Add: a duplicate id keeps the later row and does not
            // throw.
            m_languageMap[iter.Current.id] = iter.Current;
        }
    }

    void LoadDictionary(byte[] data)
    {
        // Same clear-then-fill pattern as LoadLanguage, keyed by the row's string id; a duplicate
        // id keeps the later row.
        m_dictionaryMap.Clear();
        dataconfig.dictionaryArray array = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.dictionaryArray>(data);
        List<dataconfig.dictionary>.Enumerator iter = array.items.GetEnumerator();
        while (iter.MoveNext())
        {
            m_dictionaryMap[iter.Current.id] = iter.Current;
        }
    }

    void LoadPVPDictionary(byte[] data)
    {
        // Same clear-then-fill pattern for the PVP text table; a duplicate id keeps the later row.
        m_pvpdictionaryMap.Clear();
        dataconfig.PvpGeneralDicArray array = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpGeneralDicArray>(data);
        List<dataconfig.PvpGeneralDic>.Enumerator iter = array.items.GetEnumerator();
        while (iter.MoveNext())
        {
            m_pvpdictionaryMap[iter.Current.id] = iter.Current;
        }
    }

    void LoadPvpFinalValueDictionary(byte[] data)
    {
        m_pvpFinalValeDic.Clear();
        dataconfig.PvpFinalValueArray array = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.PvpFinalValueArray>(data);
        List<dataconfig.PvpFinalValue>.Enumerator iter = array.items.GetEnumerator();
        while (iter.MoveNext())
        {
            // Keeps only the rank text under each finalvalue. For example, a row with finalvalue 5
            // and rank "A" makes GetPvpFinalRankByScore(5) return "A". A repeated finalvalue keeps
            // the later row's rank.
            m_pvpFinalValeDic[iter.Current.finalvalue] = iter.Current.rank;
        }
    }

    void LoadErrorcode(byte[] data)
    {
        m_errorcodeMap.Clear();
        dataconfig.errorcodeArray array = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.errorcodeArray>(data);
        List<dataconfig.errorcode>.Enumerator iter = array.items.GetEnumerator();
        while (iter.MoveNext())
        {
            // Error codes are keyed by int id; a duplicate id keeps the later row.
            m_errorcodeMap[iter.Current.id] = iter.Current;
        }
    }

    void LoadBattleUnit(byte[] data)
    {
        m_battleUnitMap.Clear();
        dataconfig.BattleUnitArray array = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.BattleUnitArray>(data);
        List<dataconfig.BattleUnit>.Enumerator iter = array.items.GetEnumerator();
        while (iter.MoveNext())
        {
            // The unit map is keyed by int id and is read by GetBattleUnit and
            // GetBattleUnitByType; a duplicate id keeps the later row.
            m_battleUnitMap[iter.Current.id] = iter.Current;
        }
    }

    void LoadPVPRankLGConfig(byte[] data)
    {
        m_pvprankLanguageMap.Clear();
        dataconfig.rankpvplangArray array = ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<dataconfig.rankpvplangArray>(data);
        List<dataconfig.rankpvplang>.Enumerator iter = array.items.GetEnumerator();
        while (iter.MoveNext())
        {
            // Only each row's langKey is kept, stored under its key; the rest of the row is
            // dropped.
            m_pvprankLanguageMap[iter.Current.key] = iter.Current.langKey;
        }
    }
    #endregion

    #region GetData

    public dataconfig.Building GetBuildingById(int id)
    {
        // Lookups in this region mostly use List.Find, which returns the first matching row in
        // table order, or the type's default value when nothing matches.
        return m_BuildingArray.items.Find((item) => { return item.id == id; });
    }

    public dataconfig.BuildConfig GetBuildConfig(int type, int level)
    {
        // A build config is found only by type and level together; a level missing from the table
        // gives no match.
        return m_BuildConfigArray.items.Find((item) => { return item.type == type && item.level == level; });
    }

    public List<dataconfig.Building> GetBuildingsByType(int type)
    {
        // FindAll builds a new list on every call, empty when no row has the type.
        return m_BuildingArray.items.FindAll((item) => { return item.type == type; });
    }

    public List<dataconfig.BuildConfig> GetBuildConfigsByType(int type)
    {
        return m_BuildConfigArray.items.FindAll((item) => { return item.type == type; });
    }

    public dataconfig.summonArray GetSummonArray()
    {
        return m_summonArray;
    }
    public dataconfig.summon GetSummonInfoByID(int ID)
    {
        return m_summonArray.items.Find((item) => { return item.id == ID; });
    }

    public dataconfig.summon GetSummonInfoBySummonType(int SummonType)
    {
        // When several rows share a summonType, the first one in table order wins.
        return m_summonArray.items.Find((item) => { return item.summonType == SummonType; });
    }

    public dataconfig.BoostInstantlyDone GetInstantlyDoneArrayById(int functype)
    {
        // Matches functype against each row's type field and returns the first such row.
        return m_instantlyArray.items.Find((item) => { return item.type == functype; });
    }

    public dataconfig.BoostSpeedDone GetSpeedDoneArrayById(int functype)
    {
        return m_speedArray.items.Find((item) => { return item.type == functype; });
    }

    public dataconfig.skillArray GetSkillArray()
    {
        return m_skillArray;
    }
    public dataconfig.skill GetSkillInfoByID(int ID)
    {
        return m_skillArray.items.Find((item) => { return item.id == ID; });
    }

    public dataconfig.skill GetSkillInfoByMercenaryID(int MercenaryID)
    {
        // Returns the first skill row whose mercenaryID matches, not a row matched by skill id.
        return m_skillArray.items.Find((item) => { return item.mercenaryID == MercenaryID; });
    }

    public dataconfig.AllianceConfigArray GetAllianceConfigArray()
    {
        return m_AllianceConfigArray;
    }
    public dataconfig.AllianceConfig GetAllianceConfigInfoByID(uint ID)
    {
        return m_AllianceConfigArray.items.Find((item) => { return item.id == ID; });
    }
    public dataconfig.ShopArray GetShopArray()
    {
        return m_ShopArray;
    }
    public dataconfig.Shop GetShopInfoByID(uint ID)
    {
        return m_ShopArray.items.Find((item) => { return item.id == ID; });
    }

    public dataconfig.shopTopCategoryArray GetMallTopArray()
    {
        return m_shopTopCategoryArray;
    }
    public dataconfig.shopTopCategory GetMallTopInfoByID(uint ID)
    {
        // Top categories are keyed by categoryId.
        return m_shopTopCategoryArray.items.Find((item) => { return item.categoryId == ID; });
    }
    public dataconfig.shopSencondCategoryArray GetMallSencondArray()
    {
        return m_shopSencondCategoryArray;
    }
    public dataconfig.shopSencondCategory GetMallSencondInfoByID(uint ID)
    {
        // Second-level categories are matched here by goodsId.
        return m_shopSencondCategoryArray.items.Find((item) => { return item.goodsId == ID; });
    }
    public dataconfig.shopSencondCategory GetMallSencondInfoByItemTypeId(uint ID)
    {
        // Compares only the first entry of each row's goods list, so a row is found only through
        // its first goods item. If the scan reaches a row with an empty goods list before a match,
        // it throws ArgumentOutOfRangeException.
        return m_shopSencondCategoryArray.items.Find((item) => { return item.goods[0].itemTypeId == ID; });
    }

    public dataconfig.shopItemTypeArray GetMallItemTypeArray()
    {
        return m_shopItemTypeArray;
    }
    public dataconfig.shopItemType GetMallItemTypeInfoByID(uint ID)
    {
        return m_shopItemTypeArray.items.Find((item) => { return item.itemTypeId == ID; });
    }
    public List<dataconfig.shopItemType> GetShopItemTypeByType(string type)
    {
        // Case-insensitive because both sides are lowered, so "Tower" matches "tower". All
        // matching rows come back in table order.
        return m_shopItemTypeArray.items.FindAll((item) => { return item.identify.ToLower() == type.ToLower(); });
    }
    public List<dataconfig.shopItemType> GetShopItemTypeByItemId(int itemId)
    {
        return m_shopItemTypeArray.items.FindAll((item) => { return item.itemId == itemId; });
    }
    public dataconfig.shopSencondCategory GetShopSencondCategory(int type, int itemId)
    {
        // type is turned into decimal text before comparing with defencesubType, so 3 matches "3"
        // but not "03". As above, only goods[0] of each row is checked.
        return m_shopSencondCategoryArray.items.Find((item) => { return item.defencesubType == type.ToString() && item.goods[0].itemTypeId == itemId; });

    }
    //转换坐标
    public dataconfig.shopTopCategory GetToSencondCategory(string type)
    {
        // Finds the top category whose TransformIndex string equals type exactly.
        return m_shopTopCategoryArray.items.Find((item) => { return item.TransformIndex == type; });
    }
    #region ShopResouceDeal
    public dataconfig.resourcePriceConvertArray GetResourcePriceConvertArray()
    {
        return m_ResourcePriceConvertArray;
    }
    public dataconfig.resourcePriceConvert GetResourcePriceInfoByID(uint ID)
    {
        // Matches ID against each row's hqLevel; the first such row is returned.
        return m_ResourcePriceConvertArray.items.Find((item) => { return item.hqLevel == ID; });
    }
    #endregion

    public dataconfig.playerlvArray GetPlayerLvArray()
    {
        return m_playerlvArray;
    }
    //根据play经验获取对应的玩家等级信息 地段值的
    public dataconfig.playerlv GetPlayerLvByxp(int xp)
    {
        // FindLast picks the last row whose xp threshold is at or below xp, which is the highest
        // level reached when rows run in ascending xp. For example, with thresholds 0, 100 and
        // 300, an xp of 250 gives the 100 row. If no row matches, the last row is returned; an
        // empty table makes the index throw.
        dataconfig.playerlv plv = m_playerlvArray.items.FindLast((item) => { return xp >= item.xp; });
        return plv != null ? plv : m_playerlvArray.items[m_playerlvArray.items.Count - 1];
    }

    //没找到返回最大等级信息
    public dataconfig.playerlv GetPlayerLevelInfoByLv(int lv)
    {
        // Exact level match; an unknown lv falls back to the last row.
        dataconfig.playerlv plv = m_playerlvArray.items.Find((item) => { return lv == item.lv; });
        return plv != null ? plv : m_playerlvArray.items[m_playerlvArray.items.Count - 1];
    }

    //获取玩家能到达的最大经验值
    public int GetMaxXp()
    {
        // The final row's xp defines the cap, so an empty table throws ArgumentOutOfRangeException
        // here.
        return m_playerlvArray.items[m_playerlvArray.items.Count - 1].xp;
    } 

    //得到领地中心的最低级误差
    public int GetMinLevelForTerritory(int nTerritoryID)
    {
        dataconfig.TerritorConfig config = GetTerritorConfig(nTerritoryID);
        // Returns the territory's centerLevel, or 0 when no territory row has this id.
        return config != null ? config.centerLevel : 0;
    }

    /// technology
    public dataconfig.BaseTechTreeArray GetBaseTTArray()
    {
        return m_BaseTTArr;
    }

    public List<dataconfig.BaseTechTree> GetBaseTTsByLabId(int LabId)
    {
        // Collects every tech row belonging to one techtree_id, in table order.
        return m_BaseTTArr.items.FindAll((item) => { return item.techtree_id == LabId; });
    }

    public dataconfig.BaseTechTree GetBaseTTByTechId(int id)
    {
        return m_BaseTTArr.items.Find((item) => { return item.tech_id == id; });
    }

    public List<dataconfig.BaseTechTree> GetBaseTTsByTypeId(int LabId, int TypeId)
    {
        // Narrows GetBaseTTsByLabId further to a single tech_typeId.
        return m_BaseTTArr.items.FindAll((item) => { return (item.techtree_id == LabId && item.tech_typeId == TypeId); });
    }

    public dataconfig.BaseTechTree GetBaseTTByUniqNo(int uniqNo)
    {
        return m_BaseTTArr.items.Find((item) => { return item.uniqNo == uniqNo; });
    }

    public dataconfig.BaseTechTree GetBaseTTByIdAndLv(int id, int lv)
    {
        // tech_id plus level pins down one level of one tech; GetBaseTTByTechId instead returns
        // whichever level of the tech appears first.
        return m_BaseTTArr.items.Find((item) => { return item.tech_id == id && item.level == lv; });
    }

    public dataconfig.QuestList GetDailyTaskByTaskId(string taskId)
    {
        // quest_id is compared as an exact, case-sensitive string.
        return m_dailyTaskArray.items.Find((item) => { return item.quest_id == taskId; });
    }

    //获取玩家任务参数
    public dataconfig.QuestPlayerList GetTaskPlayerPara(int lv)
    {
        // Returns the first row whose player_level equals lv.
        return m_dailyQuestPlayerArray.items.Find((item) => { return item.player_level == lv; });
    }
    public dataconfig.levelinfo GetLevelInfoByID(int id)
    {
        return m_levelinfoArray.items.Find((item) => { return item.id == id; });
    }

    //Price
    public dataconfig.PriceArray GetPriceArray()
    {
        return m_priceArray;
    }

    public dataconfig.Price GetSinglePriceByKey(string id)
    {
        // Prices are looked up by exact string key.
        return m_priceArray.items.Find((item) => { return item.key == id; });
    }

    #region GMCommand
    //GM
    public string GetDictionary(string id)
    {
        if (m_dictionaryMap == null) return null;
        dataconfig.dictionary bean;
        // On a hit, returns the entry's text.
        if (m_dictionaryMap.TryGetValue(id, out bean))
        {
            return bean.text;
        }
        // On a miss, the id itself is returned, so an unknown key shows up as its own text rather
        // than as null.
        return id;
    }
    #endregion
    //PVP GM
    public string GetPVPDictionary(string id)
    {
        if (m_pvpdictionaryMap == null) return null;
        dataconfig.PvpGeneralDic bean;
        if (m_pvpdictionaryMap.TryGetValue(id, out bean))
        {
            return bean.text;
        }
        // Same fallback as GetDictionary: an unknown id comes back unchanged.
        return id;
    }
    #region error code

    public dataconfig.errorcode GetErrorcode(int id)
    {
        if (m_errorcodeMap == null) return null;
        dataconfig.errorcode bean;
        if (m_errorcodeMap.TryGetValue(id, out bean))
        {
            return bean;
        }
        // Unlike the text lookups, a missing code yields null, so callers must check the result.
        return null;
    }

    #endregion


    #region language
    public string GetLanguage(string text)
    {
        if (m_languageMap == null) return null;
        dataconfig.language bean;
        if (m_languageMap.TryGetValue(text, out bean))
        {
            return bean.text;
        }
        // When no entry exists, the input text comes back unchanged.
        return text;
    }
    #endregion

    #region battleunit

    public Dictionary<int, dataconfig.BattleUnit> GetBattleUnitMap()
    {
        // Returns the map field itself, so entries a caller adds or removes also change what
        // GetBattleUnit and GetBattleUnitByType see.
        return m_battleUnitMap;
    }

    public dataconfig.BattleUnit GetBattleUnit(int id)
    {
        dataconfig.BattleUnit bean;
        if (GetBattleUnitMap().TryGetValue(id, out bean))
        {
            return bean;
        }
        // A missing unit is logged as an error, and null is returned.
        Debug.LogError("Can't find unit id: " + id); return null;
    }

    // TYPE-> dataconfig.BattleUnit.SoldierSearchType
    public List<dataconfig.BattleUnit> GetBattleUnitByType(int unitType)
    {
        // Scans every unit on each call and builds a fresh list. Its order follows Dictionary
        // enumeration, and it is empty when no unit has that subType.
        Dictionary<int, dataconfig.BattleUnit>.ValueCollection.Enumerator mapItor = GetBattleUnitMap().Values.GetEnumerator();
        List<dataconfig.BattleUnit> subList = new List<dataconfig.BattleUnit>();
        dataconfig.BattleUnit unit = null;
        while (mapItor.MoveNext())
        {
            unit = mapItor.Current;
            if (unit.subType == unitType)
            {
                subList.Add(unit);
            }
        }
        return subList;
    }
    #endregion

    //模型互斥参数表
    public dataconfig.ModelMutexSizeInfoArray GetModelMutexSizeInfoArray()
    {
        return m_modexMutexSizeArray;
    }

    public dataconfig.ModelMutexSizeInfo GetModelMutexSizeInfo(int coprsType)
    {
        // Returns the first row for the corps type.
        return m_modexMutexSizeArray.items.Find((item) => { return item.corpsType == coprsType; });
    }

    //防御模型互斥参数表
    public dataconfig.DefenceMutexConfigArray GetDefenceMutexConfigArray()
    {
        return m_defenceMutexConfigArray;
    }

    public dataconfig.DefenceMutexConfig GetDefenceMutexConfig(int coprsType)
    {
        // Defence mutex rows are matched by corpsType as well.
        return m_defenceMutexConfigArray.items.Find((item) => { return item.corpsType == coprsType; });
    }

    //指引时间表
    public dataconfig.GuideArray GetGuideArray()
    {
        return m_GuideArray;

    }
    //GetGuideConfig找到以触发步骤为key值的指引表
    public List<dataconfig.Guide> GetGuideConfig(int step, int subStep)
    {
        // Both overloads collect every guide row for a trigger: this one needs step and substep to
        // match, the other accepts any substep of the step.
        System.Predicate<dataconfig.Guide> match = g => g.guide_step == step && g.guide_substep == subStep;
        return m_GuideArray.items.FindAll(match);
    }
    public List<dataconfig.Guide> GetGuideConfig(int step)
    {
        System.Predicate<dataconfig.Guide> match = g => g.guide_step == step;
        return m_GuideArray.items.FindAll(match);
    }

    //PVP新增战斗指引表
    public dataconfig.PVPGuideArray GetBattleGuideArray()
    {
        return m_BattleGuideArray;
    }
    public List<dataconfig.PVPGuide> GetBattleGuideConfig(int step, int subStep)
    {
        // Same two-overload lookup as GetGuideConfig, run over the PVP guide table.
        System.Predicate<dataconfig.PVPGuide> match = g => g.guide_step == step && g.guide_substep == subStep;
        return m_BattleGuideArray.items.FindAll(match);
    }
    public List<dataconfig.PVPGuide> GetBattleGuideConfig(int step)
    {
        System.Predicate<dataconfig.PVPGuide> match = g => g.guide_step == step;
        return m_BattleGuideArray.items.FindAll(match);
    }

    //成就参数表
    public dataconfig.AchievementConfig GetAchievementConfig(string id, int index)
    {
        // An achievement row is identified by string id plus index together.
        return m_AchievementArray.items.Find((item) => { return item.id == id && item.index == index; });
    }

    // 道具表
    public dataconfig.ItemInfo GetItemInfo(int itemId)
    {
        // Items are matched on item_id.
        return m_iteminfosArray.items.Find((item) => { return item.item_id == itemId; });
    }

    //活动数据表
    public dataconfig.activityConfigArray GetActConfigArray()
    {
        return m_actConArray;
    }

    public dataconfig.activityConfig GetActConfigById(string id)
    {
        // Activities are keyed by the string act_id.
        return m_actConArray.items.Find((item) => { return item.act_id == id; });
    }

    //关卡评价表
    public dataconfig.evaluateValue GetEvaluateById(int id)
    {
        return m_EvaluateValueArray.items.Find((item) => { return item.id == id; });
    }

    //根据关卡，玩家等级获取关卡士兵配置
    public dataconfig.LevelAIConfig GetLevelAI(int levelId, int playerlv)
    {
        // Among rows for levelId whose startLv is at or below playerlv, FindLast takes the last
        // one in table order; with startLv ascending, that is the band the player falls in. For
        // example, with startLv 1, 10 and 20, a playerlv of 15 gives the 10 row. A playerlv below
        // every startLv gives no match.
        return m_levelAICongigArray.items.FindLast((item) => { return (levelId == item.levelId && playerlv >= item.startLv); });
    }

    public dataconfig.TerritorConfig GetTerritorConfig(int territorId)
    {
        // GetMinLevelForTerritory relies on the no-match result here to return 0.
        return m_territorConfigArray.items.Find((config) => { return territorId == config.territorId; });
    }

    // 获取军备数据
    public List<dataconfig.BattleUnitShop> GetBattleUnitShops()
    {
        return m_battleUnitShopArray.items;
    }

    public List<dataconfig.BattleUnitShop> GetBattleUnitShopsByType(int type)
    {
        // Keeps all shop rows whose subType equals type, in table order.
        return m_battleUnitShopArray.items.FindAll(
            config => { return type == config.subType; }
            );
    }

    //竞技场环境表
    public List<dataconfig.PvpEnvironment> GetPvpEnvironments()
    {
        return m_pvpenvironmentArray.items;
    }

    //试练场环境表
    public List<dataconfig.TvTEnvironment> GetTvTEnvironments()
    {
        return m_tvtenvironmentArray.items;
    }
    public dataconfig.TvTEnvironment GetTvTEnvironmentsByID(int id)
    {
        return m_tvtenvironmentArray.items.Find((item) => { return item.id == id; });
    }
    #region 兵种排序
    public dataconfig.corpsConfigArray GetCorpsConfigArray()
    {
        return m_copsConfigArray;
    }
    public dataconfig.corpsConfig GetCorpsConfig(int type, int lv)
    {
        // A corps config is identified by corpType and level together.
        return m_copsConfigArray.items.Find((item) => { return item.corpType == type && item.level == lv; });
    }
    public List<dataconfig.corpsConfig> GetAttackCorps()
    {
        // Returns only rows with battleType 1.
        return m_copsConfigArray.items.FindAll(item => item.battleType == 1);
    }
    public dataconfig.corpsConfig GetCoprsConfigByUnitId(int unitID)
    {
        // Returns the first corps row whose unitId matches.
        return m_copsConfigArray.items.Find((item) => { return item.unitId == unitID; });
    }

    public List<dataconfig.corpsConfig> GetCorpsByType(int type)
    {
        // Collects every row with this corpType in table order, into a new list.
        List<dataconfig.corpsConfig> corpsList = new List<dataconfig.corpsConfig>();
        for (int i = 0; i < m_copsConfigArray.items.Count; i++)
        {
            if (m_copsConfigArray.items[i].corpType == type)
            {
                corpsList.Add(m_copsConfigArray.items[i]);
            }
        }
        return corpsList;
    }

    public int GetCorpsMaxLevel(int type)
    {
        // GetCorpsByType never returns null, so this 1 is always replaced by the row count, which
        // is 0 for an unknown type. The count equals the top level only when the type has exactly
        // one row per level.
        int maxLevel = 1;
        List<dataconfig.corpsConfig> corpsList = GetCorpsByType(type);
        if (corpsList != null)
        {
            maxLevel = corpsList.Count;
        }
        return maxLevel;
    }
    #endregion

    #region 佣兵排序
    public dataconfig.merselectionConfigArray GetMerSelectionConfigArray()
    {
        return m_merselectionConfigArray;
    }
    public dataconfig.merselectionConfig GetMerSelectionConfig(int id)
    {
        return m_merselectionConfigArray.items.Find((item) => { return item.id == id; });
    }
    #endregion

    #region VIP排序

    public dataconfig.VIPConfigArray GetVIPConfigArray()
    {
        return m_VipConfigArray;
    }
    public dataconfig.VIPConfig GetVIPConfigById(int id)
    {
        return m_VipConfigArray.items.Find((item) => { return item.id == id; });
    }
    #endregion

    #region PVP SKILL

    public List<dataconfig.PvpSkillInfo> GetPvpSkillInfoArrays()
    {
        return m_PvpSkillInfoArray.items;
    }
    public dataconfig.PvpSkillInfo GetPvpSkillInfoById(int id)
    {
        // Returns the first info row for the id.
        return m_PvpSkillInfoArray.items.Find((item) => { return item.id == id; });
    }

    public List<dataconfig.PvpSkillData> GetPvpSkillDataArray()
    {
        return m_PvpSkillDataArray.items;
    }
    public dataconfig.PvpSkillData GetPvpSkillDataById(int id)
    {
        // Returns the first data row for the id, which is whichever level of that skill appears
        // first in the table.
        return m_PvpSkillDataArray.items.Find((item) => { return item.id == id; });
    }
    public dataconfig.PvpSkillData GetPvpSkillDataByIdLv(int id,int lv)
    {
        // id plus level selects one level of one skill.
        return m_PvpSkillDataArray.items.Find((item) => { return (item.id == id && item.level == lv); });
    }
    public List<dataconfig.PvpSkillData> GetSkillsByType(int id)
    {
        // Collects every data row of one skill id in table order; GetPvpSkillDataListById builds
        // the same list.
        List<dataconfig.PvpSkillData> skillList = new List<dataconfig.PvpSkillData>();
        for (int i = 0; i < m_PvpSkillDataArray.items.Count; i++)
        {
            if (m_PvpSkillDataArray.items[i].id == id)
            {
                skillList.Add(m_PvpSkillDataArray.items[i]);
            }
        }
        return skillList;
    }

    public List<dataconfig.PvpSkillData> GetPvpSkillDataListById(int id)
    {
        List<dataconfig.PvpSkillData> skillList = new List<dataconfig.PvpSkillData>();
        for (int i = 0; i < m_PvpSkillDataArray.items.Count; i++)
        {
            if (m_PvpSkillDataArray.items[i].id == id)
            {
                skillList.Add(m_PvpSkillDataArray.items[i]);
            }
        }
        return skillList;
    }
    public List<dataconfig.PvpSkillInfo> GetPvpSkillInfoListById(int id)
    {
        // Collects every info row with this id, in table order.
        List<dataconfig.PvpSkillInfo> skillList = new List<dataconfig.PvpSkillInfo>();
        for (int i = 0; i < m_PvpSkillInfoArray.items.Count; i++)
        {
            if (m_PvpSkillInfoArray.items[i].id == id)
            {
                skillList.Add(m_PvpSkillInfoArray.items[i]);
            }
        }
        return skillList;
    }
    public int GetSkillMaxLevel(int type)
    {
        // Like GetCorpsMaxLevel: the list is never null, so the result is the row count for the
        // id, 0 when there is none.
        int maxLevel = 1;
        List<dataconfig.PvpSkillData> skillList = GetSkillsByType(type);
        if (skillList != null)
        {
            maxLevel = skillList.Count;
        }
        return maxLevel;
    }
    public dataconfig.PvpSkillUnlock GetPvpSkillUnlockByIdLv(int id)
    {
        // Matches on id alone and returns the first unlock row for it.
        return m_PvpSkillUnlockArray.items.Find((item) => { return item.id == id; });
    }

    public List<dataconfig.PvpSkillUnlock> GetPvpSkillUnlockArray()
    {
        return m_PvpSkillUnlockArray.items;
    }

    public dataconfig.PvpArenaConfig GetPvpArenaConfigByElo(int elo)
    {
        dataconfig.PvpArenaConfig tempData = new dataconfig.PvpArenaConfig();
        dataconfig.PvpArenaConfig resultData = null;
        int configArrayCount = m_pvpAreanaConfigArray.items.Count;
        int i = 0;
        // Finds the first row whose Elo is above the player's; the row before it is the last one
        // at or below the player's Elo.
        for (i = 0; i < configArrayCount; ++i)
        {
            if (elo < m_pvpAreanaConfigArray.items[i].Elo)
                break;
        }
        // For example, with thresholds 0, 1000 and 2000: an elo of 1500 stops at i = 2 and uses
        // row 1; 2500 ends with i = 3 and uses row 2. An elo below the first threshold leaves i =
        // 0 and uses row 0. An empty table throws on items[0].
        if (i <= 0)
        {
            resultData = m_pvpAreanaConfigArray.items[0];
        }
        else
        {
            resultData = m_pvpAreanaConfigArray.items[i - 1];
        }
        // Builds a new object with seven copied fields, so a caller that edits the result leaves
        // the table row unchanged. Any other field keeps the default of a freshly constructed
        // PvpArenaConfig.
        tempData.Id = resultData.Id;
        tempData.Elo = resultData.Elo;
        tempData.SoldierType = resultData.SoldierType;
        tempData.FrontTowerType = resultData.FrontTowerType;
        tempData.BackTowerType = resultData.BackTowerType;
        tempData.FirstTwoMinSpawnTime = resultData.FirstTwoMinSpawnTime;
        tempData.LastMinSpawnTime = resultData.LastMinSpawnTime;
        return tempData;
    }

    public dataconfig.PvpTowerValue GetPvpTowerByRT(int result, int towerNum)
    {
        // Returns the first row where both result and tower number match, or null when none does.
        for (int i = 0; i < m_PvpTowerValueArray.items.Count; i++)
        {
            dataconfig.PvpTowerValue item = m_PvpTowerValueArray.items[i];
            if (item.result == result && item.number == towerNum)
            {
                return item;
            }
        }
        return null;
    }

    public dataconfig.PvpTimeValue GetPvpTimeByRT(int result, int time)
    {
        dataconfig.PvpTimeValue tempData = null;
        // Keeps the last row in table order whose lefttime is at or below time; with lefttime
        // ascending, that is the highest threshold reached. For example, with lefttime 0, 60 and
        // 120 and a time of 90, the 60 row is returned.
        for (int i = 0; i < m_PvpTimeValueArray.items.Count; i++)
        {
            dataconfig.PvpTimeValue item = m_PvpTimeValueArray.items[i];
            if (item.result == result && item.lefttime <= time)
            {
                tempData = item;
            }
        }
        // If time is below every threshold for this result, falls back to the last row with that
        // result. The method returns null only when no row has the result at all.
        if (tempData == null)
        {
            for (int i = 0; i < m_PvpTimeValueArray.items.Count; i++)
            {
                dataconfig.PvpTimeValue item = m_PvpTimeValueArray.items[i];
                if (item.result == result)
                {
                    tempData = item;
                }
            }
        }
        return tempData;
    }

    public string GetPvpFinalRankByScore(int score)
    {
        // An exact score match is tried first.
        if (m_pvpFinalValeDic.ContainsKey(score))
        {
            return m_pvpFinalValeDic[score];
        }
        else
        {
            // For a missing even score, the method tries score minus one once. With keys 1, 3 and
            // 5: a score of 4 gives the rank for 3, 6 gives the rank for 5, and 7 returns null.
            if (score%2==0)
            {
                score--;
                if (m_pvpFinalValeDic.ContainsKey(score))
                {
                    return m_pvpFinalValeDic[score];
                }
            }
        }
        return null;
    }
    #endregion

    #region 计算方案后台数据交互字符串
    public List<dataconfig.Power> GetPowerConfigsList()
    {
        // Returns the items of the power constant table.
        return m_powerConArray.items;
    }
    #endregion
    #region　PVE领地数据
    public dataconfig.AreaLevelConfigArray GetAreaLevelArray()
    {
        return m_AreaLevelConfigArray;
    }
    public dataconfig.AreaLevelConfig GetAreaConfigByIdAndLv(int areaId,int areaLv)
    {
        // An area config is selected by areaId and areaLv together.
        return m_AreaLevelConfigArray.items.Find(item => item.areaId==areaId && item.areaLv==areaLv);
    }
    public List<dataconfig.AreaLevelConfig> GetAreaListById(int areaId)
    {
        // Returns every level row of one area, in table order.
        return m_AreaLevelConfigArray.items.FindAll(item => item.areaId == areaId);
    }
    public dataconfig.AreaAiConfigArray GetAreaAIArray()
    {
        return m_AreaAIConfigArray;
    }
    public dataconfig.AreaAiConfig GetAreaAIConfig(int areaId, int areaLv, int aiId)
    {
        // areaId, areaLv and aiId together pick one AI row.
        return m_AreaAIConfigArray.items.Find(item => item.areaId == areaId && item.areaLv == areaLv && item.aiId == aiId);
    }
    public List<dataconfig.AreaAiConfig> GetAreaAIConfigList(int areaId, int areaLv)
    {
        // Returns every AI row for one area level.
        return m_AreaAIConfigArray.items.FindAll(item => item.areaId == areaId && item.areaLv == areaLv);
    }
    #endregion
    #region　PVE攻击/防守数据
    public dataconfig.DefenceItemsArray GetDefenceItemsArray()
    {
        return m_DefenceItemsArray;
    }
    public dataconfig.DefenceItems GetDefenceItemsArray(int ItemId)
    {
        // This overload returns one row matched on itemTypeId, while the parameterless overload
        // returns the whole table.
        return m_DefenceItemsArray.items.Find(item => item.itemTypeId == ItemId);
    }

    public dataconfig.DefenseAttackUnitArray GetDefenseAttackUnitArray()
    {
        return m_DefenceAttackUnitArray;
    }
    public dataconfig.DefenseAttackUnitArray GetDefenseAttackUnitArrayByType(string Type)
    {
        // Clears the shared result object before refilling it, so earlier results held by callers
        // are emptied too.
        m_DefenceAttackUnitArrayList.items.Clear();
        for (int i = 0; i < m_DefenceAttackUnitArray.items.Count; i++)
        {
            // Keeps rows whose type differs from Type. For example, with rows typed "a", "b" and
            // "a" and Type "a", only the "b" row is returned.
            if (m_DefenceAttackUnitArray.items[i].type != Type)
            {
                m_DefenceAttackUnitArrayList.items.Add(m_DefenceAttackUnitArray.items[i]);
            }
        }
        return m_DefenceAttackUnitArrayList;
    }
    public dataconfig.DefenseAttackUnit GetDefenceAttackUnit(int ItemId)
    {
        // Returns the first row for item_id, whatever its level; the overload below also matches
        // item_lv.
        return m_DefenceAttackUnitArray.items.Find(item => item.item_id == ItemId);
    }
    public dataconfig.DefenseAttackUnit GetDefenceAttackUnit(int ItemId, int lv)
    {
        return m_DefenceAttackUnitArray.items.Find(item => item.item_id == ItemId && item.item_lv == lv);
    }
    #endregion
    #region PVP评价数据
    public string GetRankPvpLanguageByKey(string _key)
    {
        // Uses the Dictionary indexer, so an unknown key throws KeyNotFoundException instead of
        // returning null.
        return m_pvprankLanguageMap[_key];
    }
    #endregion

    #region 商店数据表道具部分
    public dataconfig.shopPvpArray GetShopPvpArray()
    {
        return m_shopPvpArray;
    }
    public dataconfig.shopPvp GetShopPvp(int ItemId)
    {
        // Returns the first shop row whose itemId matches.
        dataconfig.shopPvp config = m_shopPvpArray.items.Find(item => item.itemId == ItemId);
        return config;
    }
    #endregion

    #region PVP人口常数表
    //人口常数表
    public dataconfig.PvpPopulation GetPvpPopulationConfigByLv(int lv)
    {
        // Population constants are matched on exact Level.
        return m_pvpPopulationArray.items.Find((item) => { return item.Level == lv; });
    }
    #endregion

    #region PVE AI表
    public dataconfig.PVPAIConfig GetPvpAIConfig(int id)
    {
        // These null checks let callers query before the PVP AI table loads and get null instead
        // of an exception.
        if (m_PVPAIConfigArray == null)
        {
            return null;
        }

        return m_PVPAIConfigArray.items.Find((item) => { return item.id == id; });
    }

    public List<dataconfig.PVPAIConfig> GetPvpAIRandomByAiTypeElo(Predefine.PVP_PLAYER_TYPE aiType,int nPlayerELO)
    {
        List<dataconfig.PVPAIConfig> items=new List<dataconfig.PVPAIConfig>();

        for (int i = 0; i < m_PVPAIConfigArray.items.Count; i++)
        {
            // aiType is compared as its int value. The Elo range is half-open: with pointMin 1000
            // and pointMax 1500, an Elo of 1000 matches and 1500 does not. This method has no null
            // check, so calling it before the table loads throws.
            if (m_PVPAIConfigArray.items[i].aiType == (int)aiType && nPlayerELO >= m_PVPAIConfigArray.items[i].pointMin && nPlayerELO < m_PVPAIConfigArray.items[i].pointMax)
            {
                items.Add(m_PVPAIConfigArray.items[i]);
            }
        }

        return items;
    }

    public dataconfig.PVPAIParam GetPvpAIParam(int id)
    {
        if (m_PVPAIParamArray == null)
        {
            return null;
        }

        // Returns null before the param table loads, otherwise the first row with the id.
        return m_PVPAIParamArray.items.Find((item) => { return item.id == id; });
    }

    public dataconfig.PVPTrainingAI GetPvpAITrainById(int id)
    {
        if (m_PVPTrainingAIArray == null)
        {
            return null;
        }

        // Same pattern for the training AI table: null before it loads, otherwise the first row
        // with the id.
        return m_PVPTrainingAIArray.items.Find((item) => { return item.id == id; });
    }
    #endregion

    #endregion
}
