/*
 * Fetches and caches battle reports from the business server. Instance() creates the singleton
 * lazily, but GameFlowInitialize replaces it with the kernel-managed object and immediately
 * requests the defense report. Defense and attack responses are stored in CombatDefenseInfo, keyed
 * by the CombatType value (0 defense, 1 attack). The attack request can carry a callback that runs
 * after success or a client timeout. A "MSG_ClEAR_COMBAT_DEFENSE" message empties the cache.
 */
using UnityEngine;
using Network;
using System.Collections.Generic;
using cs;
using Framework;
using ProtoBuf;

public class CombatReportMgr : Framework.IInitializeable
{
    public GameObject GameObjectMask;
    public GameObject ViewButton;
    public GameObject LabelShow;
    public GameObject CombatReportObject;
    public static CombatReportMgr instance;
    public BussicnessServer m_netWork;
    public Dictionary<uint, IExtensible> CombatDefenseInfo = new Dictionary<uint, IExtensible>();
    private Dictionary<uint, IExtensible> CombatDefenseInfoAge = new Dictionary<uint, IExtensible>();
    public ResFunction m_saveCallBack = null;
    public bool PromoteShow = false;
    public GameObject ObjectPrompot;
    public bool DownloadFlagBool = false;
    public WWW www;
    public bool ChangeShowTag = false;
    public CombatType CurrentCombatType;

    private long dataTime = long.MaxValue;

    public delegate void ResFunction();

    public enum CombatType
    {
        DefenseInfo,
        AttackInfo
    }

    public static CombatReportMgr Instance()
    {
        if (instance == null)
        {
            instance = new CombatReportMgr();
        }
        return instance;
    }

    public void Initialize()
    {
        Messenger.AddListener("MSG_ClEAR_COMBAT_DEFENSE", ClearCombatDefense);
    }

    /// <summary>
    /// Does nothing while ObjectPrompot is null. Otherwise HelpIcon follows show and NewIcon gets
    /// the opposite.
    /// </summary>
    public void CombatShowedHelpIcon(bool show)
    {
        if (ObjectPrompot != null)
        {
            ObjectPrompot.SetActive(show);
            ObjectPrompot.GetComponent<NewPastilleBehavior>().HelpIcon.SetActive(show);
            ObjectPrompot.GetComponent<NewPastilleBehavior>().NewIcon.SetActive(!show);
        }
    }

    /// <summary>
    /// After initialization.
    /// </summary>
    public void GameFlowInitialize()
    {
        // Makes this object the singleton before the request, so later Instance() calls return it
        // rather than a new one.
        instance = this;
        m_netWork = GameKernel.Get<BussicnessServer>();
        Instance().GetCombatDefenseInfo();
    }

    public void UnInitialize()
    {
        Messenger.RemoveListener("MSG_ClEAR_COMBAT_DEFENSE", ClearCombatDefense);
    }
    /// <summary>
    ///To get information about the defense.
    /// </summary>
    public void GetCombatDefenseInfo()
    {
        CSBattleReportReq ReqMsg = new CSBattleReportReq();
        ReqMsg.ReportType = 1;
        GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_BATTLE_REPORT_REQ, ReqMsg, OnGetCombatDefenseInfo, string.Empty);
    }

    /// <summary>
    /// Stores the response only on success, under key 0. On a client timeout the field is set from
    /// CombatDefenseInfoAge. Any other status leaves the cache untouched.
    /// </summary>
    private void OnGetCombatDefenseInfo(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            Debug.Log("Player defence layoutData Saved Succeed");
            CSBattleReportRes resMsg = Network.PackCodec.Deserialize<CSBattleReportRes>(recvMsg);
            if (CombatDefenseInfo.ContainsKey((int)CombatType.DefenseInfo))
            {
                CombatDefenseInfo[(int)CombatType.DefenseInfo] = resMsg;
            }
            else
            {
                CombatDefenseInfo.Add((int)CombatType.DefenseInfo, resMsg);
            }
            CombatDefenseInfoAge = CombatDefenseInfo;
        }

        else if (result == cs.EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
        {
            CombatDefenseInfo = CombatDefenseInfoAge;
        }
    }

    //Combat report attack records.
    public void GetCombatAttackInfo(ResFunction callFunction = null)
    {
        CSBattleReportReq ReqMsg = new CSBattleReportReq();
        ReqMsg.ReportType = 2;
        // Only the callback from the latest call is kept; a second call before a response replaces
        // the first.
        m_saveCallBack = callFunction;
        m_netWork.SendMsg((uint)cs.EnmCmdID.CS_BATTLE_REPORT_REQ, ReqMsg, OnGetCombatAttackInfo, string.Empty);
    }

    private void OnGetCombatAttackInfo(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            Debug.Log("Player defence layoutData Saved Succeed");
            CSBattleReportRes resMsg = Network.PackCodec.Deserialize<CSBattleReportRes>(recvMsg);
            if (CombatDefenseInfo.ContainsKey((int)CombatType.AttackInfo))
            {
                CombatDefenseInfo[(int)CombatType.AttackInfo] = resMsg;
            }
            else
            {
                CombatDefenseInfo.Add((int)CombatType.AttackInfo, resMsg);
            }
            CombatDefenseInfoAge = CombatDefenseInfo;
            // The callback runs on success and on timeout but not on other statuses, so a caller
            // waiting on it may never be notified.
            if (m_saveCallBack != null)
            {
                m_saveCallBack();
            }
        }
        else if (result == cs.EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
        {
            CombatDefenseInfo = CombatDefenseInfoAge;
            if (m_saveCallBack != null)
            {
                m_saveCallBack();
            }
        }
    }

    //Clear combat report info.
    public void ClearCombatDefense()
    {
        CombatDefenseInfo.Clear();
    }
}
