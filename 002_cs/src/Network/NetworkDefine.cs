/*
 * Static tables that sort protocol command IDs by how the network layer treats them: responses
 * that client logic collects itself, requests abandoned on timeout (each with a waiting-UI flag
 * and a tip key), requests limited to one at a time, the exclusive group, messages with no reply,
 * and priority overrides. Each table is a public static field. All of them are filled by the
 * static constructor, which the runtime runs before the class is first used, so readers never see
 * them unset.
 */
using System.Collections.Generic;
using cs;

namespace Network
{
    public class NetworkDefine
    {
        /// <summary>
        /// The largest number in the 1-65535 priority range described on PriorCmdIDDic, which is
        /// the lowest priority because smaller values send first.
        /// </summary>
        public const int LOWEST_PRIOR = 65535;

        // 需要在客户端逻辑处理中获取回执的消息组
        public static List<int> ProcessManualCmdIDList;

        /// <summary>
        /// Per-request settings stored as the values of GiveupIfTimeoutCmdIDList: whether a waiting
        /// UI should be shown and the name of the tip text to use after a timeout.
        /// </summary>
        public class GiveupIfTimeoutInfo
        {
            /// <summary>
            /// Set by the constructors only; false for every entry built with the parameterless
            /// constructor.
            /// </summary>
            public bool bShouldShowWaitingUI;
            public string strTipsAfterTimeout = string.Empty; // 提示语言字符数组名

            /// <summary>
            /// Stores both arguments as given; the tip name is not checked, so null can be stored.
            /// </summary>
            public GiveupIfTimeoutInfo(bool shouldShowWaitingUI, string tipsAfterTimeout)
            {
                this.bShouldShowWaitingUI = shouldShowWaitingUI;
                this.strTipsAfterTimeout = tipsAfterTimeout;
            }

            /// <summary>
            /// Used by most table entries: no waiting UI and an empty tip name.
            /// </summary>
            public GiveupIfTimeoutInfo()
            {
                this.bShouldShowWaitingUI = false;
                this.strTipsAfterTimeout = string.Empty;
            }
        }


        /// <summary>
        /// Keyed by command ID cast to int; a request whose ID is a key here is given up on
        /// timeout, and the value carries its UI and tip settings.
        /// </summary>
        public static Dictionary<int, GiveupIfTimeoutInfo> GiveupIfTimeoutCmdIDList;


        /// <summary>
        /// Request IDs that are limited to one at a time; several of them also appear in
        /// GiveupIfTimeoutCmdIDList, so both rules can apply to one request.
        /// </summary>
        public static List<int> OnlyOneCmdIDList;
        public static List<int> ExclusiveCmdIDList;  //独占消息组，和OnlyOne不同的是，该消息组与任何组进互斥处理
        /// <summary>
        /// Command IDs for which no reply is expected.
        /// </summary>
        public static List<int> NoReturnCmdIDList;
        
        /// <summary>
        /// 插队协议组。prior越小，优先级越高  (优先级(1-65535)，1的优先级最高，65535的优先级最低。 如果消息是按序发送的，那么该消息在发送队列中的优先级不比未发送完毕的任何消息低)
        /// 比如有A1,B1,A2,A3,B2,其中[大写字母]标识同一协议，小写数字标识其在该协议下发送的序列号,按序号依次发送，如果A1不为独占协议，则A1会同未发送的B1进行优先级的排序,而A2，A3消息不会参与同B消息的优先级排序
        /// 优先级未配置的协议按照默认优先级队尾添加
        /// </summary>
        public static Dictionary<int, int> PriorCmdIDDic;
        
        /// <summary>
        /// Runs once per application domain, before the first access to any static member of
        /// NetworkDefine.
        /// </summary>
        static NetworkDefine()
        {
            #region 手动处理结果协议号
            // Unlike the other tables, this one lists response (_RES) IDs rather than request IDs.
            ProcessManualCmdIDList = new List<int>() 
            { 
                (int)EnmCmdID.CS_FINALIZE_ACCOUNT_RES,
                (int)EnmCmdID.CS_QUERY_PVP_STATUS_RES,
                (int)EnmCmdID.CS_GET_FRAME_RES,
                (int)EnmCmdID.CS_READY_PVP_RES,
                (int)EnmCmdID.CS_CANCEL_MATCH_RES,
                (int)EnmCmdID.CS_GET_UDP_INFO_RES,
                (int)EnmCmdID.CS_CREATE_KCP_RES,
                (int)EnmCmdID.CS_GET_TO_PLAYER_LOAD_PROC_RES,
                (int)EnmCmdID.CS_LOGOUT_UDP_RES
            };
            #endregion

            #region 超时时候报错消息号
            // Because this is a dictionary initializer, listing the same command twice would throw
            // ArgumentException while the static constructor runs, and the class would then fail
            // to initialize. Entries given a "Net_Tips_n" string name the tip text to show;
            // CS_CHAT_STATUS_PUSH is a push, not a _REQ, yet it is keyed here too.
            GiveupIfTimeoutCmdIDList = new Dictionary<int, GiveupIfTimeoutInfo> 
            { 
                { (int)EnmCmdID.CS_HEARTBEAT_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_UDP_HEARTBEAT_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_SETDATA_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_UPDATE_SECRET_KEY_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_INFO_UPDATE_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_COLLECT_REQ, new GiveupIfTimeoutInfo( false, "Net_Tips_1") },
                { (int)EnmCmdID.CS_GET_BUILDING_STATUS_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_PLAYER_DEFENCE_LAYOUT_REQ, new GiveupIfTimeoutInfo( false, "Net_Tips_2") },
                { (int)EnmCmdID.CS_BATTLE_DATA_REPORT_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_GET_QUESTLIST_REQ, new GiveupIfTimeoutInfo( false, "Net_Tips_3") },
                { (int)EnmCmdID.CS_PUSH_QUESTDATA_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_PUSH_ACHIEVEMENT_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_MATCHTARGET_REQ, new GiveupIfTimeoutInfo( false, "Net_Tips_4") },
                { (int)EnmCmdID.CS_GET_QA_INFO_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_GET_ACTIVITY_INFO_REQ, new GiveupIfTimeoutInfo( false, "Net_Tips_5") },
                { (int)EnmCmdID.CS_PULL_MY_RANK_LIST_REQ, new GiveupIfTimeoutInfo( true, "Net_Tips_6") },
                { (int)EnmCmdID.CS_PULL_TOP_RANK_LIST_REQ, new GiveupIfTimeoutInfo( true, "Net_Tips_7") },
                { (int)EnmCmdID.CS_SET_DEFENCE_LAYOUT_REQ, new GiveupIfTimeoutInfo( true, "Net_Tips_8") },
                { (int)EnmCmdID.CS_BATTLE_REPORT_REQ, new GiveupIfTimeoutInfo( true, "Net_Tips_9") },
                { (int)EnmCmdID.CS_PREVIEW_PLAYER_REQ, new GiveupIfTimeoutInfo( true, "Net_Tips_10") },
                { (int)EnmCmdID.CS_BATTLE_REVENGE_REQ, new GiveupIfTimeoutInfo( true, "Net_Tips_11") },
                { (int)EnmCmdID.CS_BATTLE_CHECK_DOWNLOAD_REQ, new GiveupIfTimeoutInfo( true, "Net_Tips_12") },
                { (int)EnmCmdID.CS_CHAT_STATUS_PUSH, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_CHAT_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_PULL_CHAT_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_CREATE_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_INFO_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_RECOMMEND_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_JOIN_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_SEARCH_BY_NAME_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_QUIT_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_CHG_INFO_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_CHG_MEMBER_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_KICK_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_ALLIANCE_HANDLE_APPLY_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_QUERY_PVP_STATUS_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_PING_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_GET_TO_PLAYER_LOAD_PROC_REQ, new GiveupIfTimeoutInfo() },
                { (int)EnmCmdID.CS_REPORT_FRAME_HASH_REQ, new GiveupIfTimeoutInfo() }
            };
            #endregion

            // A List initializer accepts duplicates without error, so adding an ID twice is
            // harmless here. CS_RELOGIN_REQ is the one ID in this list that also appears in the
            // exclusive and priority tables.
            OnlyOneCmdIDList = new List<int>() 
            { 
                (int)EnmCmdID.CS_RELOGIN_REQ,
                (int)EnmCmdID.CS_PLAYER_DEFENCE_LAYOUT_REQ,
                (int)EnmCmdID.CS_UPDATE_SECRET_KEY_REQ,
                (int)EnmCmdID.CS_GET_QUESTLIST_REQ,
                (int)EnmCmdID.CS_PUSH_QUESTDATA_REQ,
                (int)EnmCmdID.CS_PUSH_ACHIEVEMENT_REQ,
                (int)EnmCmdID.CS_MATCHTARGET_REQ,
                (int)EnmCmdID.CS_GET_QA_INFO_REQ,
                (int)EnmCmdID.CS_GET_ACTIVITY_INFO_REQ,
                (int)EnmCmdID.CS_PREVIEW_PLAYER_REQ,
                (int)EnmCmdID.CS_PULL_MY_RANK_LIST_REQ,
                (int)EnmCmdID.CS_PULL_TOP_RANK_LIST_REQ,
                (int)EnmCmdID.CS_BATTLE_REVENGE_REQ,
                (int)EnmCmdID.CS_HEARTBEAT_REQ,
                (int)EnmCmdID.CS_QUERY_PVP_STATUS_REQ,
                (int)EnmCmdID.CS_GET_FRAME_REQ,
                (int)EnmCmdID.CS_PING_REQ
            };

            // Holds only CS_RELOGIN_REQ, so relogin is the single request handled as exclusive.
            ExclusiveCmdIDList = new List<int>()
            { 
                (int)EnmCmdID.CS_RELOGIN_REQ,
            };

            // Both IDs are stored as int like every other table, so lookups must cast EnmCmdID the
            // same way.
            NoReturnCmdIDList = new List<int>() { (int)EnmCmdID.CS_CMD_PVP_REQ, (int)EnmCmdID.CS_NOTIFY_CLIENT_REPLY };

            // CS_RELOGIN_REQ gets priority 1, the highest possible; commands with no entry here
            // are appended at the tail with the default priority.
            PriorCmdIDDic = new Dictionary<int, int>() { { (int)EnmCmdID.CS_RELOGIN_REQ, 1 } };
        }
    }
}
