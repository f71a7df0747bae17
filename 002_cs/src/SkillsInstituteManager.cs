/*
 * Keeps the client's table of PvP skills, keyed by skill id, built from static config plus the
 * server's list of owned skills. Instance only returns the object stored by Initialize, so
 * Initialize must run first. InitUnitData sends the info request. OnBattleUnitDataResult then
 * rebuilds the table: first every configured skill that has an unlock row goes in as unowned, then
 * the skills the server reports are replaced by owned entries at their levels, and finally
 * MSG_BATTLE_SKILL_DATA_COMPLETE is broadcast. HasUnitNeedUpdate scans the table for a skill that
 * can be unlocked or upgraded now.
 */
using System;
using System.Collections.Generic;
using Framework;
using Network;
using cs;
using dataconfig;

public class SkillsInstituteManager : IInitializeable
{
    public delegate void ResFunction();
    private SkillsInstituteUI _unitDialog;
    public Dictionary<int, SkillTypeData> _dicPvpSkillDatas = new Dictionary<int, SkillTypeData>();

    public static SkillsInstituteManager Instance
    {
        get { return s_instance; }
    }

    public void Initialize()
    {
        s_instance = this;
    }

    public void UnInitialize()
    {
    }
    /// <summary>
    /// The table is filled asynchronously, so callers should wait for
    /// MSG_BATTLE_SKILL_DATA_COMPLETE instead of reading _dicPvpSkillDatas right after this
    /// returns.
    /// </summary>
    public void InitUnitData(SkillsInstituteManager.ResFunction CallBackFunction = null)
    {
        CSGetPVPSkillInfoReq req = new CSGetPVPSkillInfoReq();
        Framework.GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_GET_PVP_SKILL_INFO_REQ, req, OnBattleUnitDataResult);
    }

    private void OnBattleUnitDataResult(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetPVPSkillInfoRes rsp = PackCodec.Deserialize<CSGetPVPSkillInfoRes>(RecvMsg);
            // Clearing first means skills missing from config or from the response do not linger.
            // The ContainsKey check keeps one entry per id when several unlock rows share that id.
            _dicPvpSkillDatas.Clear();
            List<PvpSkillInfo> lstPvpSkillInfo = ResBinData.Instance.GetPvpSkillInfoArrays();
            List<PvpSkillUnlock> lstSkillUnlock = ResBinData.Instance.GetPvpSkillUnlockArray();
            foreach (PvpSkillInfo item in lstPvpSkillInfo)
            {
                for (int i = 0; i < lstSkillUnlock.Count; i++)
                {
					if(item.id == lstSkillUnlock[i].id && !_dicPvpSkillDatas.ContainsKey(item.id))
					{
						_dicPvpSkillDatas.Add(item.id, new SkillTypeData(item, ResBinData.Instance.GetPvpSkillDataByIdLv(item.id,1), false));
					}
                }				
            }
            // Server ids with no configured entry are skipped. Known ones are rebuilt with
            // Possession true and the data row for the reported level, reusing the PvpSkillInfo
            // from the first pass.
            for (int i = 0; i < rsp.Info.Count; i++)
            {
                if (_dicPvpSkillDatas.ContainsKey(rsp.Info[i].Id))
				{
					_dicPvpSkillDatas[rsp.Info[i].Id] = new SkillTypeData(
							_dicPvpSkillDatas[rsp.Info[i].Id].pvpSkillInfo,
							ResBinData.Instance.GetPvpSkillDataByIdLv(rsp.Info[i].Id, rsp.Info[i].Level), true);
				}
            }
            Messenger.Broadcast(MSG_DEFINE.MSG_BATTLE_SKILL_DATA_COMPLETE);
        }

    }
    /// <summary>
    /// Builds the table from config alone, with every skill marked owned at level 1 and no server
    /// request.
    /// </summary>
    private void OnBattleUnitDataResult1()
    {
        _dicPvpSkillDatas.Clear();
        List<PvpSkillInfo> lstPvpSkillInfo = ResBinData.Instance.GetPvpSkillInfoArrays();
        int index = 0;
        foreach (PvpSkillInfo item in lstPvpSkillInfo)
        {
            if (!_dicPvpSkillDatas.ContainsKey(item.id))
                _dicPvpSkillDatas.Add(item.id, new SkillTypeData(item, ResBinData.Instance.GetPvpSkillDataByIdLv(item.id, 1), true));
            index++;
        }
        Messenger.Broadcast(MSG_DEFINE.MSG_BATTLE_SKILL_DATA_COMPLETE);
    }
    /// <summary>
    /// Returns the first shop item type whose itemTypeId is not in unlockIds. If every one is
    /// unlocked it returns the last one, and it returns null for an empty list.
    /// </summary>
    private shopItemType GetLockShopItemType(int type, List<int> unlockIds)
    {
        List<shopItemType> lstItemType = ResBinData.Instance.GetShopItemTypeByItemId(type);
        shopItemType item_type = null;
        foreach (shopItemType item in lstItemType)
        {
            item_type = item;
            if (unlockIds.IndexOf(item.itemTypeId) == -1)
            {
                break;
            }
        }
        return item_type;
    }

    /// <summary>
    /// Returns a new list, so sorting it leaves the table untouched; the order follows the
    /// dictionary.
    /// </summary>
    public List<SkillTypeData> GetBattleUnitBySort()
    {
        return new List<SkillTypeData>(_dicPvpSkillDatas.Values);
    }

    /// <summary>
    /// An empty table triggers a request, but the scan still runs on the empty table, so that call
    /// returns false. A skill counts when it is unowned and both rank and price allow unlocking, or
    /// when it is owned, below max level and affordable to upgrade.
    /// </summary>
    public bool HasUnitNeedUpdate()
    {
        if (this._dicPvpSkillDatas.Count == 0)
        {
            this.InitUnitData();
        }
        foreach (KeyValuePair<int, SkillTypeData> item in this._dicPvpSkillDatas)
        {
            if ((item.Value.IsCanUnlockRank() && item.Value.IsUnlockRes() && !item.Value.Possession) ||
                !item.Value.isMaxLevel && item.Value.IsUpgradeRes() && item.Value.Possession)
                return true;
        }
        return false;
    }

    public void ShowBattleUnitShop(InstituteType type)
    {
        // The dialog is created once and reused by later calls.
        if (_unitDialog == null)
        {
            _unitDialog = SkillsInstituteUI.Create();
        }
        _unitDialog.OnCreate(type);
    }


    static SkillsInstituteManager s_instance;
}
