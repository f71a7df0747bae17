/*
 * Builds and sends alliance requests as protobuf messages through the business server fetched in
 * Initilize, and handles each reply in its paired On...Res callback. One lazily created instance
 * is reached through Instance(). Initilize must run before any request method, because they all
 * send through m_netWork. Replies are kept in shared public fields: recommend and search results
 * in LegionDictionaryCollection, and the own alliance's info, members, logs and applications. UI
 * is notified through stored ResFunction callbacks or through components on GameObjects assigned
 * from outside, while the push handlers write alliance id and signet into the player data.
 */
using cs;
using ProtoBuf;
using System.Collections.Generic;
using System;
using UnityEngine;

public class LegionSystemMgr
{
    /// <summary>
    /// Parameterless callback that a request method stores and that its reply handler invokes after
    /// the reply data has been stored.
    /// </summary>
    public delegate void ResFunction();
    public GameObject ForwardGameObjectContext;
    /// <summary>
    /// Cast to uint, these values are the keys of the two result dictionaries: Recommend is 0 and
    /// Search is 1.
    /// </summary>
    public enum LegionCollectType
    {
        Recommend,
        Search
    }
    public GameObject LegionGameObject;
    public GameObject TipPanelItem;
    public GameObject FoundInsign;
    /// <summary>
    /// Holds the last deserialized reply for each LegionCollectType key. Values are typed as
    /// IExtensible, so readers must cast to CSAllianceRecommendRes or CSAllianceSearchByNameRes
    /// depending on the key.
    /// </summary>
    public Dictionary<uint, IExtensible> LegionDictionaryCollection = new Dictionary<uint, IExtensible>();
    /// <summary>
    /// Second copy of each successful reply. On a recommend timeout the live entry is put back from
    /// here.
    /// </summary>
    private Dictionary<uint, IExtensible> LegionDictionaryCollectionAge = new Dictionary<uint, IExtensible>();
    public static LegionSystemMgr instance;
    /// <summary>
    /// Set by AllianceRecommendReq and invoked on a successful reply. A second request before the
    /// reply overwrites it, so only the latest caller is notified.
    /// </summary>
    public ResFunction m_saveCallBack;

    public int AllianceMemMax;
    public int AllianceMemNum;

    /// <summary>
    /// These four fields are replaced wholesale by OnGetAllianceInfoRes with the reply's objects
    /// and lists; nothing is merged.
    /// </summary>
    public AllianceInfoType AllianceInfoSelf = new AllianceInfoType();
    public List<AllianceMemInfoType> AllianceMem = new List<AllianceMemInfoType>();
    public List<AllianceLog> AllianceLog = new List<AllianceLog>();
    public List<CSPlayerAllianceApplyPush> csPlayerAllianceApplyPush = new List<CSPlayerAllianceApplyPush>();

    public GameObject MineLegionsButoon;

    public LegionSystemMgr()
    {
    }

    /// <summary>
    /// Creates the single instance on first call and returns the same object afterwards.
    /// </summary>
    public static LegionSystemMgr Instance()
    {
        if (instance == null)
        {
            instance = new LegionSystemMgr();
        }
        return instance;
    }

    /// <summary>
    /// Stays null until Initilize runs.
    /// </summary>
    private Network.BussicnessServer m_netWork;
    public int Creat_money;
    public int People_limit;
    public int Notice_Num;
    public bool ChatButton;
    public GameObject GameObjectDiary;
    public GameObject SignalEffect;
    /// <summary>
    /// Copies limits from the first row of the alliance config table. If the table has no rows,
    /// Creat_money, People_limit and Notice_Num keep their current values, which are 0 on a fresh
    /// instance.
    /// </summary>
    public void Initilize()
    {
        m_netWork = Framework.GameKernel.Get<Network.BussicnessServer>();
        if (ResBinData.Instance.GetAllianceConfigArray().items.Count != 0)
        {
            Creat_money = ResBinData.Instance.GetAllianceConfigArray().items[0].creat_money;
            People_limit = ResBinData.Instance.GetAllianceConfigArray().items[0].people_limit;
            Notice_Num = ResBinData.Instance.GetAllianceConfigArray().items[0].intro_limit;
        }
    }

    /// <summary>
    /// Maps AddtionIndex 0, 1 and 2 to join conditions CAN, APPLY and FORBID. Any other index
    /// leaves AllianceJoinCond as the new AllianceInfoType starts it.
    /// </summary>
    public void AllianceCreateReq(LegionCreationStruct legionCreationStruct)
    {
        CSAllianceCreateReq req = new CSAllianceCreateReq();
        AllianceInfoType allianceInfo = new AllianceInfoType();
        allianceInfo.AllianceSignet = legionCreationStruct.LegionSignal;
        if (legionCreationStruct.AddtionIndex == 0)
        {
            allianceInfo.AllianceJoinCond = EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_CAN;
        }
        else if (legionCreationStruct.AddtionIndex == 1)
        {
            allianceInfo.AllianceJoinCond = EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_APPLY;
        }
        else if (legionCreationStruct.AddtionIndex == 2)
        {
            allianceInfo.AllianceJoinCond = EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_FORBID;
        }
        allianceInfo.AllianceIntro = legionCreationStruct.NoticeLegion;
        allianceInfo.AllianceName = legionCreationStruct.LegionName;
        req.AllianceInfo = allianceInfo;
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_CREATE_REQ, req, new Network.CMsgDelegate(OnGetAllianceCreateRes), "GetLegionInfo");
    }

    /// <summary>
    /// Registers the four alliance broadcast handlers only when sc equals default(SceneEnum); any
    /// other scene value registers nothing. UPDATE_PUSH is routed to GetCSAllianceHandlePushHandle
    /// and KICK_PUSH to GetCSAllianceHandlePushKick.
    /// </summary>
    public void OnCSAllianceHandlePush(SceneEnum sc) {
        if (sc == default(SceneEnum))
        {
            Framework.GameKernel.Get<Network.BussicnessServer>().AddBroadcastEventHander((ushort)cs.EnmCmdID.CS_ALLIANCE_APPLY_PUSH, GetCSAllianceHandlePushUpdate);
            Framework.GameKernel.Get<Network.BussicnessServer>().AddBroadcastEventHander((ushort)cs.EnmCmdID.CS_ALLIANCE_HANDLE_PUSH, GetCSAllianceHandlePushApply);
            Framework.GameKernel.Get<Network.BussicnessServer>().AddBroadcastEventHander((ushort)cs.EnmCmdID.CS_ALLIANCE_UPDATE_PUSH, GetCSAllianceHandlePushHandle);
            Framework.GameKernel.Get<Network.BussicnessServer>().AddBroadcastEventHander((ushort)cs.EnmCmdID.CS_ALLIANCE_KICK_PUSH, GetCSAllianceHandlePushKick);
        }
    }

    void GetCSAllianceHandlePushUpdate(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {

    }
    void GetCSAllianceHandlePushApply(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
    }
    /// <summary>
    /// Copies only fields whose Specified flag is set, so a push carrying just a signet leaves
    /// LegionID untouched. AllianceID is cast to int for the player data.
    /// </summary>
    void GetCSAllianceHandlePushHandle(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        CSAlliancePushInfo csAlliancePushInfo = Network.PackCodec.Deserialize<CSAlliancePushInfo>(RecvMsg);
        if (csAlliancePushInfo != null)
        {
            if(csAlliancePushInfo.AllianceIDSpecified)
            {
                DataCenter.Instance.player.LegionID = (int)csAlliancePushInfo.AllianceID;
            }
            if (csAlliancePushInfo.AllianceNameSpecified)
            {
            }
            if (csAlliancePushInfo.AllianceSignetSpecified)
            {
                DataCenter.Instance.player.SingalIndex = csAlliancePushInfo.AllianceSignet;
            }
        }
    }
    /// <summary>
    /// Same field copying as the update push: whatever AllianceID the kick push carries becomes the
    /// player's LegionID.
    /// </summary>
    void GetCSAllianceHandlePushKick(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        CSAlliancePushInfo csAlliancePushInfo = Network.PackCodec.Deserialize<CSAlliancePushInfo>(RecvMsg);
        if (csAlliancePushInfo != null)
        {
            if (csAlliancePushInfo.AllianceIDSpecified)
            {
                DataCenter.Instance.player.LegionID = (int)csAlliancePushInfo.AllianceID;
            }
            if (csAlliancePushInfo.AllianceNameSpecified)
            {
            }
            if (csAlliancePushInfo.AllianceSignetSpecified)
            {
                DataCenter.Instance.player.SingalIndex = csAlliancePushInfo.AllianceSignet;
            }
        }
    }

    /// <summary>
    /// On success asks the LegionSystemController on LegionGameObject to update; LegionGameObject
    /// must already be assigned. Other status codes do nothing.
    /// </summary>
    public void OnGetAllianceCreateRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            LegionGameObject.GetComponent<LegionSystemController>().ChangeLegionId();
        }
    }

    /// <summary>
    /// Stores the callback before sending; the request carries no fields.
    /// </summary>
    public void AllianceRecommendReq(ResFunction callFunction)
    {
        m_saveCallBack = callFunction;
        CSAllianceRecommendReq req = new CSAllianceRecommendReq();
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_RECOMMEND_REQ, req, new Network.CMsgDelegate(OnGetAllianceRecommendRes), "GetLegionInfo");
    }

    /// <summary>
    /// On success, stores the reply under Recommend in both dictionaries and then invokes
    /// m_saveCallBack, which must not be null. On client timeout it restores the live entry from
    /// the saved copy. Any other status leaves both dictionaries and the callback untouched.
    /// </summary>
    public void OnGetAllianceRecommendRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSAllianceRecommendRes tempdata = Network.PackCodec.Deserialize<CSAllianceRecommendRes>(recvMsg);
            // The indexer and Add reach the same end state here; the branch only avoids Add
            // throwing on an existing key.
            if (LegionDictionaryCollection.ContainsKey((uint)LegionSystemMgr.LegionCollectType.Recommend))
            {
                LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Recommend] = tempdata;
                LegionDictionaryCollectionAge[(uint)LegionSystemMgr.LegionCollectType.Recommend] = LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Recommend];
            }
            else
            {
                LegionDictionaryCollection.Add((uint)LegionSystemMgr.LegionCollectType.Recommend, tempdata);
                LegionDictionaryCollectionAge[(uint)LegionSystemMgr.LegionCollectType.Recommend] = LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Recommend];
            }

            m_saveCallBack();
        }
        else if (result == EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
        {
            if (LegionDictionaryCollectionAge.ContainsKey((uint)LegionSystemMgr.LegionCollectType.Recommend))
            {
                // Success stores the same reference in both dictionaries. The restore therefore
                // matters only if the public live entry was replaced from outside since then.
                LegionDictionaryCollection[(uint)LegionCollectType.Recommend] = LegionDictionaryCollectionAge[(uint)LegionSystemMgr.LegionCollectType.Recommend];
            }
        }
    }

    public void AllianceJoinReq(int allianceID)
    {
        CSAllianceJoinReq req = new CSAllianceJoinReq();
        req.AllianceID = allianceID;
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_JOIN_REQ, req, new Network.CMsgDelegate(OnCSAllianceJoinRes), "GetLegionInfo");
    }

    /// <summary>
    /// A reply of APPLY shows the localized "Legion_Apply_Success" tip, and SUCCESS updates the
    /// controller on LegionGameObject. Other join replies and non-success status codes produce no
    /// feedback.
    /// </summary>
    public void OnCSAllianceJoinRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSAllianceJoinRes tempdata = Network.PackCodec.Deserialize<CSAllianceJoinRes>(recvMsg);
            if (tempdata.JoinReply == EnmAllianceJoinReply.ENM_ALLIANCE_JOIN_REPLY_APPLY)
            {
                MessageTips.CreateNormalTips(GameTools.GetText("Legion_Apply_Success"), null);
            }
            else if (tempdata.JoinReply == EnmAllianceJoinReply.ENM_ALLIANCE_JOIN_REPLY_SUCCESS)
            {
                LegionGameObject.GetComponent<LegionSystemController>().ChangeLegionId();
            }
        }
    }
    /// <summary>
    /// Callback for the name search, separate from the recommend one so the two requests can be
    /// pending at once.
    /// </summary>
    private ResFunction m_saveCallBack1;
    public void AllianceSearchByNameReq(string SearchLegionName, ResFunction callFunction)
    {
        CSAllianceSearchByNameReq req = new CSAllianceSearchByNameReq();
        req.AllianceName = SearchLegionName;
        m_saveCallBack1 = callFunction;
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_SEARCH_BY_NAME_REQ, req, new Network.CMsgDelegate(OnCSAllianceSearchByNameRes), "GetLegionInfo");
    }

    /// <summary>
    /// Stores the reply under the Search key in both dictionaries and invokes m_saveCallBack1,
    /// which must not be null. Unlike the recommend reply, a timeout or any other failure changes
    /// nothing.
    /// </summary>
    public void OnCSAllianceSearchByNameRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSAllianceSearchByNameRes tempdata = Network.PackCodec.Deserialize<CSAllianceSearchByNameRes>(recvMsg);
            if (LegionDictionaryCollection.ContainsKey((uint)LegionSystemMgr.LegionCollectType.Search))
            {
                LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Search] = tempdata;
                LegionDictionaryCollectionAge[(uint)LegionSystemMgr.LegionCollectType.Search] = LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Search];
            }
            else
            {
                LegionDictionaryCollection.Add((uint)LegionSystemMgr.LegionCollectType.Search, tempdata);
                LegionDictionaryCollectionAge[(uint)LegionSystemMgr.LegionCollectType.Search] = LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Search];
            }
            m_saveCallBack1();
        }
    }
    public ResFunction m_saveCallBack2;
    /// <summary>
    /// The callback is optional. Passing none clears any callback stored by an earlier pending
    /// call, so that caller is not notified.
    /// </summary>
    public void GetAllianceInfoReq(int allianceID, ResFunction callFunction = null)
    {
        m_saveCallBack2 = callFunction;
        CSGetAllianceInfoReq req = new CSGetAllianceInfoReq();
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_INFO_REQ, req, new Network.CMsgDelegate(OnGetAllianceInfoRes), "GetLegionInfo");
    }

    /// <summary>
    /// On success, replaces the own alliance data with the reply. AllianceMemNum is read from the
    /// nested AllianceInfo, so that must be present in the reply. The optional callback runs last,
    /// after all fields are set.
    /// </summary>
    public void OnGetAllianceInfoRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetAllianceInfoRes tempdata = Network.PackCodec.Deserialize<CSGetAllianceInfoRes>(recvMsg);
            AllianceInfoSelf = tempdata.AllianceInfo;

            AllianceMemMax = tempdata.AllianceMemMax;
            AllianceMemNum = tempdata.AllianceInfo.AllianceMemNum;
            AllianceMem = tempdata.AllianceMem;

            AllianceLog = tempdata.AllianceLogInfo;
            csPlayerAllianceApplyPush = tempdata.AllianceApplyInfo;
            if (m_saveCallBack2 != null)
            {
                m_saveCallBack2();
            }
        }
    }

    /// <summary>
    /// Quits the alliance whose id is currently stored in the player data.
    /// </summary>
    public void AllianceQuitReq()
    {
        CSAllianceQuitReq req = new CSAllianceQuitReq();
        req.AllianceID = DataCenter.Instance.player.LegionID;
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_QUIT_REQ, req, new Network.CMsgDelegate(OnCSAllianceQuitRes), "GetLegionInfo");
    }

    /// <summary>
    /// Needs both success and an assigned LegionGameObject. It then looks for
    /// LegionSystemController on that object or its parents and closes it.
    /// </summary>
    void OnCSAllianceQuitRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC && LegionGameObject != null)
        {
            LegionGameObject.GetComponentInParent<LegionSystemController>().OnClose();
        }
    }

    /// <summary>
    /// Zero and null mean "leave unchanged": only a nonzero conditionIndex or a non-null notice is
    /// written into the request. For example, AllianceChgInfoReq(notice: "hi") sends the alliance
    /// id and the intro only.
    /// </summary>
    public void AllianceChgInfoReq(int conditionIndex = 0, string notice = null)
    {
        CSAllianceChgInfoReq req = new CSAllianceChgInfoReq();
        req.AllianceID = DataCenter.Instance.player.LegionID;
        if (conditionIndex != 0)
        {
            req.AllianceJoinCond = conditionIndex;
        }
        if (notice != null)
        {
            req.AllianceIntro = notice;
        }
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_CHG_INFO_REQ, req, new Network.CMsgDelegate(OnCSAllianceChgInfoRes), "GetLegionInfo");
    }

    /// <summary>
    /// Refetches alliance info with no callback, which also clears any m_saveCallBack2 still
    /// waiting from an earlier GetAllianceInfoReq.
    /// </summary>
    void OnCSAllianceChgInfoRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            int legionid = DataCenter.Instance.player.LegionID;
            Instance().GetAllianceInfoReq(legionid);
        }
    }

    /// <summary>
    /// Chooses the member type from index and positionIndex. With index 1, positionIndex 1 gives
    /// CHIEF, 2 gives PRESIDENT and any other value gives ORDINARY. With index 2, only
    /// positionIndex 1 sets a type, ORDINARY. For example, (id, 2, 1) sends PRESIDENT and (id, 1,
    /// 2) sends ORDINARY, while (id, 2, 2) leaves Type unset.
    /// </summary>
    public void AllianceChgMemberReq(int id, int positionIndex, int index)
    {
        CSAllianceChgMemberReq req = new CSAllianceChgMemberReq();
        if (index == 1)
        {
            req.Type = EnmAllianceMember.ENM_ALLIANCE_MEMBER_ORDINARY;
            if (positionIndex == 1)
            {
                req.Type = EnmAllianceMember.ENM_ALLIANCE_MEMBER_CHIEF;
            }
            else if (positionIndex == 2)
            {
                req.Type = EnmAllianceMember.ENM_ALLIANCE_MEMBER_PRESIDENT;
            }
        }
        if (index == 2 && positionIndex == 1)
        {
            req.Type = EnmAllianceMember.ENM_ALLIANCE_MEMBER_ORDINARY;
        }
        req.PlayerId = id;
        req.AllianceID = DataCenter.Instance.player.LegionID;
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_CHG_MEMBER_REQ, req, new Network.CMsgDelegate(OnCSAllianceChgMemberRes), "GetLegionInfo");
    }

    /// <summary>
    /// On success shows the localized tip. If MineLegionsButoon carries a MineLegionTypeTag, it
    /// calls its OnClic; MineLegionsButoon itself must be assigned.
    /// </summary>
    void OnCSAllianceChgMemberRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            MessageTips.CreateNormalTips(GameTools.GetText("GradePositionLegionSuccess"), null);
            if (MineLegionsButoon.GetComponent<MineLegionTypeTag>())
            {
                MineLegionsButoon.GetComponent<MineLegionTypeTag>().OnClic();
            }
        }
    }

    public void AllianceKickReq(int id)
    {
        CSAllianceKickReq req = new CSAllianceKickReq();
        req.AllianceID = DataCenter.Instance.player.LegionID;
        req.PlayerId = id;
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_KICK_REQ, req, new Network.CMsgDelegate(OnCSAllianceKickRes), "GetLegionInfo");
    }

    /// <summary>
    /// Same follow-up as a member change: shows the kick tip, then calls OnClic on the
    /// MineLegionTypeTag if MineLegionsButoon has one.
    /// </summary>
    void OnCSAllianceKickRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            MessageTips.CreateNormalTips(GameTools.GetText("KickLegionSuccess"), null);
            if (MineLegionsButoon.GetComponent<MineLegionTypeTag>())
            {
                MineLegionsButoon.GetComponent<MineLegionTypeTag>().OnClic();
            }
        }
    }

    /// <summary>
    /// Passes agree unchanged as the request's Action, with id as the applicant's PlayerID. The
    /// reply handler takes no action.
    /// </summary>
    public void AllianceHandleApplyReq(int id, int agree)
    {
        CSAllianceHandleApplyReq req = new CSAllianceHandleApplyReq();
        req.Action = agree;
        req.PlayerID = id;
        m_netWork.SendMsg((ushort)cs.EnmCmdID.CS_ALLIANCE_HANDLE_APPLY_REQ, req, new Network.CMsgDelegate(OnCSAllianceHandleApplyRes), "GetLegionInfo");
    }

    void OnCSAllianceHandleApplyRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
    }
}
