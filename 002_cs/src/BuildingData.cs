/*
 * Client-side model of one building, filled from a server BuildingInfo. SetData copies the fields,
 * picks the BuildConfig for the level and starts timers for the upgrade, production and boost
 * remaining times. The resource getters project the stored amounts forward using the production
 * timer and cap them at the config maximum. The Do methods send requests to the business server
 * and, on success, pass the returned buildings to BuildingsManager and broadcast upgrade events.
 * Every TimeProgress that is created gets DoUpdateBuilding as its handler.
 */
using UnityEngine;
using System.Collections.Generic;

using dataconfig;
using cs;
using Framework;

public class BuildingData
{
    public int id;
    public int level;
    public int upLastTime;
    public int proLastTime;
    public int proAccTime;

    public bool isNewUnlock;

    /// <summary>
    /// Server overrides for the production rate; a value of zero or less means the config value is
    /// used instead (see perTime and perUnit).
    /// </summary>
    private int _perTime;
    private float _perUnit;
    private int _baseType;
    private List<int> _areaIds;

    /// <summary>
    /// Amounts stored at the moment SetData ran; the public getters add the production made since
    /// then.
    /// </summary>
    private float _gold;
    private float _stone;
    private float _steel;

    private int _status;
    private BuildConfig _config;

    private TimeProgress _upProgress;
    private TimeProgress _proProgress;
    private TimeProgress _accProgress;

    public BuildingData(BuildingInfo info)
    {
        SetData(info);
    }

    public int perTime
    {
        get
        {
            // Example: if the server sends Pert 0 and the config's proPerNeedTime is 30, the
            // result is 30.
            return _perTime <= 0 ? _config.proPerNeedTime : _perTime;
        }
    }

    public float perUnit
    {
        get
        {
            return _perUnit <= 0 ? _config.numPerUnit : _perUnit;
        }
    }

    public BuildingType type
    {
        get
        {
            return (BuildingType)_config.type;
        }
    }

    public BaseBuilding baseType
    {
        get
        {
            return (BaseBuilding)_baseType;
        }
    }

    public List<int> areaIds
    {
        get
        {
            return _areaIds;
        }
    }

    public EnmCurrencyType currencyType
    {
        get
        {
            // The first currency with a positive config maximum wins, checked in the order gold,
            // stone, steel; if none is positive, the result falls back to gold.
            if (config.maxMoneyUnit > 0)
                return EnmCurrencyType.GOLD;
            if (config.maxStoneUnit > 0)
                return EnmCurrencyType.STONE;
            if (config.maxSteelUnit > 0)
                return EnmCurrencyType.STEEL;

            return EnmCurrencyType.GOLD;
        }
    }

    public int store
    {
        get
        {
            // This is the largest of the three projected amounts, not their sum, because a
            // building normally has a positive cap for only one currency.
            return Mathf.Max(gold, stone, steel);
        }
    }

    public int maxStore
    {
        get
        {
            return Mathf.Max(_config.maxMoneyUnit, _config.maxStoneUnit, _config.maxSteelUnit);
        }
    }

    public int gold
    {
        get
        {
            float add = 0;
            if(proLastTime > 0)
            {
                // The gap between proLastTime, captured at SetData, and the timer's current
                // m_curSec is turned into produced units. Example: with proLastTime 100, m_curSec
                // 40, perTime 30 and perUnit 5, add = 60/30*5 = 10; if _gold is 12.5, the result
                // is floor(22.5) = 22, then capped at maxMoneyUnit. The proLastTime > 0 guard
                // matches SetData, which creates _proProgress only when that value is positive.
                add = (proLastTime - _proProgress.m_curSec) / ((float)perTime);
                add *= perUnit;
            }

            return Mathf.Min(Mathf.FloorToInt(_gold + add), _config.maxMoneyUnit);
        }
    }

    public int stone
    {
        get
        {
            float add = 0;
            if (proLastTime > 0)
            {
                add = (proLastTime - _proProgress.m_curSec) / ((float)perTime);
                add *= perUnit;
            }
            return Mathf.Min(Mathf.FloorToInt(_stone + add), _config.maxStoneUnit);
        }
    }

    public int steel
    {
        get
        {
            float add = 0;
            if (proLastTime > 0)
            {
                add = (proLastTime - _proProgress.m_curSec) / ((float)perTime);
                add *= perUnit;
            }
            return Mathf.Min(Mathf.FloorToInt(_steel + add), _config.maxSteelUnit);
        }
    }

    public BuildingStatus status
    {
        get
        {
            return (BuildingStatus)_status;
        }
    }

    public BuildConfig config
    {
        get
        {
            return _config;
        }
    }

    public string name
    {
        get
        {
            // The config name is used as a language key; when no translation is found, the raw key
            // is returned.
            string name = ResBinData.Instance.GetLanguage(_config.name);
            if (!string.IsNullOrEmpty(name))
                return name;

            return _config.name;
        }
    }

    public TimeProgress UpProgress
    {
        get
        {
            return _upProgress;
        }
    }

    public TimeProgress ProProgress
    {
        get
        {
            return _proProgress;
        }
    }

    public TimeProgress accProgress
    {
        get
        {
            return _accProgress;
        }
    }


    public void SetData(BuildingInfo info)
    {
        // A null info leaves every field as it was, but the state is still logged.
        if (info != null)
        {
            id = info.BuildingId;
            level = info.Level;
            upLastTime = info.UpgradeRemainTime;
            proLastTime = info.ProductRemainTime;
            proAccTime = info.BoostRemainTime;
            _gold = info.MoneyStore;
            _stone = info.StoneStore;
            _steel = info.SteelStore;

            _status = info.Status;

            _perTime = info.Pert;
            _perUnit = info.Peru;

            ResBinData bin = ResBinData.Instance;
            var baseData = bin.GetBuildingById(id);
            _baseType = baseData.baseType;
            _areaIds = baseData.areaIds;

            // A locked building (level 0) takes its config from level 1, so _config always refers
            // to a real level.
            if (IsUnlock() == false)
                _config = bin.GetBuildConfig(baseData.type, 1);
            else
                _config = bin.GetBuildConfig(baseData.type, level);

            //start progress
            createProgress(ref _upProgress, upLastTime, _config.upNeedTime, DoUpdateBuilding);
            // This must come after _config is assigned, because the maximum seconds for each timer
            // are read from it.
            createProgress(ref _proProgress, proLastTime, _config.proPerNeedTime, DoUpdateBuilding);

            var speedBin = ResBinData.Instance;
            BoostSpeedDone speed = null;
            int boostTime = 0;
            // Only mines look up a boost entry; every other base type keeps a boost maximum of 0.
            switch(baseType)
            {
                case BaseBuilding.Mine:
                    speed = speedBin.GetSpeedDoneArrayById(12);
                    break;
                case BaseBuilding.DefenceBuilding:
                    break;
                default:
                    break;
            }
            if (speed != null)
                boostTime = speed.boostTime;

            createProgress(ref _accProgress, proAccTime, boostTime, DoUpdateBuilding);
        }

        Debug.Log(ToString());
    }

    /// <summary>
    /// Any existing progress is destroyed first, so calling SetData again does not leave old timers
    /// running. A new progress is created only when there is time remaining.
    /// </summary>
    private void createProgress(ref TimeProgress progress, int curSeconds, int maxSeconds, System.Action handler)
    {
        if (progress != null)
            TimeProgress.Destroy(ref progress);

        if (curSeconds > 0)
            progress = TimeProgress.Create(curSeconds, maxSeconds, handler);
    }

    public override string ToString()
    {
        // This string reads the projected gold, stone and steel getters, not the raw stored
        // fields.
        return string.Format("id:{0}, level:{1}, upLastTime:{2}, proLastTime:{3}, gold:{4}, stone:{5}, steel:{6}, proAccTime:{7}, perTime:{8}, perUnit:{9} status:{10}",
            id, level, upLastTime, proLastTime, gold, stone, steel, proAccTime, perTime, perUnit, status);
    }

    #region operator

    public bool IsUpgradeNow()
    {
        return status == BuildingStatus.Upgrade;
    }

    public int GetMaxLevel()
    {
        // The maximum level is the number of config rows stored for this building type.
        List<BuildConfig> configs = ResBinData.Instance.GetBuildConfigsByType(config.type);
        return configs.Count;
    }

    public BuildConfig GetNext()
    {
        // The result is the config for the next level, looked up by type and level + 1.
        return ResBinData.Instance.GetBuildConfig(config.type, level + 1);
    }

    /// <summary>
    /// costType 1 is the first attempt; the pay dialog below retries with 2 once the player agrees
    /// to pay the diamond cost.
    /// </summary>
    public void DoUpgradeBuilding(int costType = 1)
    {
        CSBuildingUpgradeReq msg = new CSBuildingUpgradeReq();
        msg.BuildingId = id;
		msg.CostFlag = costType;
		
		var Svr = GameKernel.Get<Network.BussicnessServer>();
        Svr.SendMsg((uint)cs.EnmCmdID.CS_BUILDING_UPGRADE_REQ, msg, (cmdId, uSeqID, result, RecvMsg, SendMsg) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                var resp = Network.PackCodec.Deserialize<CSBuildingUpgradeRes>(RecvMsg);
                var BuildingsManager = GameKernel.Get<BuildingsManager>();
                BuildingsManager.UpdateBuilding(resp.Buildings);

                // 广播 开始升级
                Messenger.Broadcast(MSG_DEFINE.MSG_BUILDING_UPGRADE, id, UpgradeStatus.Start);
                // upLastTime is read after UpdateBuilding has processed the response.
                Messenger.Broadcast(MSG_DEFINE.MSG_BUILDING_START_UPGRADE, id, upLastTime);
                
            }
			else if(result == EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS)
            {
				// 资源不足，提示元宝秒
				int lessGold = config.upNeedMoney - DataCenter.Instance.itemData.Gold;
				// The shortfall of each resource is its upgrade cost minus what the player holds,
				// and the three are converted together into one diamond price.
				int lessStone = config.upNeedStone  - DataCenter.Instance.itemData.Stone;
				int lessSteel = config.upNeedSteel  - DataCenter.Instance.itemData.Steel;
				int lessDiamond = EconomicConversionTool.SourceAllConversionDiamond (lessGold, lessStone, lessSteel);
				string content = GameTools.GetText ("building233",lessDiamond);
				
				MessageValidationDlg.CreatePayValidation(GameTools.GetText ("building26"), content, MessageValidationDlg.PurchaseType.Diamond,
				                                         lessDiamond, ()=>{
																			DoUpgradeBuilding(2);
																		}, null, null);
			}
        });
    }

    public void DoAccelerate(int type)
    {
        CSBuildingBoostReq msg = new CSBuildingBoostReq();
        msg.BuildingId = id;
        msg.BoostType = type;

        var Svr = GameKernel.Get<Network.BussicnessServer>();
        Svr.SendMsg((uint)cs.EnmCmdID.CS_BUILDING_BOOST_REQ, msg, (cmdId, uSeqID, result, RecvMsg, SendMsg) => {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC) {
                var resp = Network.PackCodec.Deserialize<CSBuildingBoostRes>(RecvMsg);
                // The level is saved before the update so a completed upgrade can be detected by
                // comparing it afterwards. The End event is sent only for buildings that were
                // already unlocked.
                int levelForBefore = level;
                var BuildingsManager = GameKernel.Get<BuildingsManager>();
                BuildingsManager.UpdateBuilding(resp.Buildings);
                if (levelForBefore > 0 &&  level > levelForBefore)
                {
                    Messenger.Broadcast(MSG_DEFINE.MSG_BUILDING_UPGRADE, id, UpgradeStatus.End);
                }
                // Boost types 11 and 12 also report progress on the barracks-rapid and
                // factory-rapid tasks.
                if (type == 11) {
                        Messenger.Broadcast(MSG_DEFINE.MSG_TASK_DATAEYE_CENTER,
                            EnmTaskMsgType.Task_barracksRapid, 1, -1);
                }
                if (type == 12)
                {
                    Messenger.Broadcast(MSG_DEFINE.MSG_TASK_DATAEYE_CENTER,
                        EnmTaskMsgType.Task_FactoryRapid, 1, -1);
                }
            }
        });
    }

    public void DoUpdateBuilding()
    {
        CSGetBuildingStatusReq msg = new CSGetBuildingStatusReq();
        msg.PlayerId = MapController.Instance.playerID;
        msg.BuildingId = id;

        var Svr = GameKernel.Get<Network.BussicnessServer>();
        Svr.SendMsg((uint)cs.EnmCmdID.CS_GET_BUILDING_STATUS_REQ, msg, (cmdId, uSeqID, result, RecvMsg, SendMsg) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                var resp = Network.PackCodec.Deserialize<CSGetBuildingStatusRes>(RecvMsg);
                // Same level comparison as in DoAccelerate, but without the unlocked check, so a
                // building that goes from level 0 to 1 also broadcasts End.
                int levelForBefore = level;
                var BuildingsManager = MapController.Instance.GetManager<BuildingsManager>();
                BuildingsManager.UpdateBuilding(resp.Buildings);
                if (level > levelForBefore) {
                    Messenger.Broadcast(MSG_DEFINE.MSG_BUILDING_UPGRADE, id, UpgradeStatus.End);
                }
            }
        });
    }

    #endregion

    #region type

    public bool IsUnlock()
    {
        return level > 0;
    }

    public bool IsOutputType()
    {
        return config.proPerNeedTime > 0;
    }

    public bool IsCollect()
    {
        // A building counts as collectable only if it produces on a timer and at least one
        // projected amount has reached one whole unit.
        return IsOutputType() && store > 0;
    }

    public bool IsCanUpgradeRes() {
        ItemData itemData = DataCenter.Instance.itemData;
        // Only positive costs are checked, so a resource this level does not need can never block
        // the upgrade.
        if (config.upNeedMoney > 0 && itemData.Gold < config.upNeedMoney)
            return false;
        if (config.upNeedStone > 0 && itemData.Stone < config.upNeedStone)
            return false;
        if (config.upNeedSteel > 0 && itemData.Steel < config.upNeedSteel)
            return false;

        return true;
    }

    #endregion
}
