/*
 * Static lookup tables that sort command ids into groups for the network layer. The groups are:
 * replies the client handles itself; requests given up on timeout, each with an optional waiting
 * UI and tip key; commands marked OnlyOne or exclusive; commands with no reply; and per-command
 * send priorities. The static constructor fills every table once, before any static member is
 * first used. One id may belong to several groups.
 */
using System.Collections.Generic;

namespace Network
{
    public class NetworkDefine
    {
        /// <summary>
        /// 65535 is the largest priority number and so the lowest priority.
        /// PackCacheQueue.Push_Prior only places a message earlier when the message behind it has a
        /// larger number, so a message carrying this value is appended at the end.
        /// </summary>
        public const int LOWEST_PRIOR = 65535;

        // 需要在客户端逻辑处理中获取回执的消息组
        public static List<int> ProcessManualCmdIDList;

        /// <summary>
        /// Timeout settings for one command: whether a waiting UI is shown, and the key of the tip
        /// text. The parameterless constructor means no waiting UI and an empty tip key.
        /// </summary>
        public class GiveupIfTimeoutInfo
        {
            public bool bShouldShowWaitingUI;
            public string strTipsAfterTimeout = string.Empty; // 提示语言字符数组名

            public GiveupIfTimeoutInfo(bool b, string s)
            {
                this.bShouldShowWaitingUI = b;
                this.strTipsAfterTimeout = s;
            }

            public GiveupIfTimeoutInfo()
            {
                this.bShouldShowWaitingUI = false;
                this.strTipsAfterTimeout = string.Empty;
            }
        }


        /// <summary>
        /// Keyed by command id; each value gives the timeout settings for that command.
        /// </summary>
        public static Dictionary<int, GiveupIfTimeoutInfo> GiveupIfTimeoutCmdIDList;


        public static List<int> OnlyOneCmdIDList;
        public static List<int> ExclusiveCmdIDList;  //独占消息组，和OnlyOne不同的是，该消息组与任何组进互斥处理
        public static List<int> NoReturnCmdIDList;
        
        /// <summary>
        /// 插队协议组。prior越小，优先级越高  (优先级(1-65535)，1的优先级最高，65535的优先级最低。 如果消息是按序发送的，那么该消息在发送队列中的优先级不比未发送完毕的任何消息低)
        /// 比如有A1,B1,A2,A3,B2,其中[大写字母]标识同一协议，小写数字标识其在该协议下发送的序列号,按序号依次发送，如果A1不为独占协议，则A1会同未发送的B1进行优先级的排序,而A2，A3消息不会参与同B消息的优先级排序
        /// 优先级未配置的协议按照默认优先级队尾添加
        /// </summary>
        public static Dictionary<int, int> PriorCmdIDDic;
        
        /// <summary>
        /// The runtime runs this once, before the first access to any static member, so the tables
        /// are already built when first read.
        /// </summary>
        static NetworkDefine()
        {
            #region 手动处理结果协议号
            // Being a List, this group accepts repeated ids, unlike the dictionaries, whose
            // initializers reject them.
            ProcessManualCmdIDList = new List<int>() 
            { 
                10104,
                20608,
                20614,
                20606,
                20616,
                12002,
                12004,
                20634,
                12012
            };
            #endregion

            #region 超时时候报错消息号
            // A collection initializer calls Add for each pair, so a repeated key throws and the
            // type fails to initialize; each id may appear only once. Entries passing true also
            // show the waiting UI, entries passing a string name their tip key, and the rest use
            // the empty defaults.
            GiveupIfTimeoutCmdIDList = new Dictionary<int, GiveupIfTimeoutInfo> 
            { 
                { 5, new GiveupIfTimeoutInfo() },
                { 12009, new GiveupIfTimeoutInfo() },
                { 10203, new GiveupIfTimeoutInfo() },
                { 7, new GiveupIfTimeoutInfo() },
                { 19011, new GiveupIfTimeoutInfo() },
                { 10403, new GiveupIfTimeoutInfo( false, "Net_Tips_1") },
                { 10405, new GiveupIfTimeoutInfo() },
                { 10609, new GiveupIfTimeoutInfo( false, "Net_Tips_2") },
                { 10613, new GiveupIfTimeoutInfo() },
                { 10705, new GiveupIfTimeoutInfo( false, "Net_Tips_3") },
                { 10707, new GiveupIfTimeoutInfo() },
                { 10701, new GiveupIfTimeoutInfo() },
                { 20103, new GiveupIfTimeoutInfo( false, "Net_Tips_4") },
                { 19001, new GiveupIfTimeoutInfo() },
                { 19003, new GiveupIfTimeoutInfo( false, "Net_Tips_5") },
                { 10301, new GiveupIfTimeoutInfo( true, "Net_Tips_6") },
                { 10303, new GiveupIfTimeoutInfo( true, "Net_Tips_7") },
                { 10603, new GiveupIfTimeoutInfo( true, "Net_Tips_8") },
                { 10611, new GiveupIfTimeoutInfo( true, "Net_Tips_9") },
                { 10615, new GiveupIfTimeoutInfo( true, "Net_Tips_10") },
                { 10617, new GiveupIfTimeoutInfo( true, "Net_Tips_11") },
                { 19009, new GiveupIfTimeoutInfo( true, "Net_Tips_12") },
                { 20301, new GiveupIfTimeoutInfo() },
                { 20303, new GiveupIfTimeoutInfo() },
                { 20305, new GiveupIfTimeoutInfo() },
                { 10903, new GiveupIfTimeoutInfo() },
                { 10917, new GiveupIfTimeoutInfo() },
                { 10915, new GiveupIfTimeoutInfo() },
                { 10907, new GiveupIfTimeoutInfo() },
                { 10905, new GiveupIfTimeoutInfo() },
                { 10909, new GiveupIfTimeoutInfo() },
                { 10921, new GiveupIfTimeoutInfo() },
                { 10913, new GiveupIfTimeoutInfo() },
                { 10911, new GiveupIfTimeoutInfo() },
                { 10919, new GiveupIfTimeoutInfo() },
                { 20607, new GiveupIfTimeoutInfo() },
                { 11, new GiveupIfTimeoutInfo() },
                { 20633, new GiveupIfTimeoutInfo() },
                { 20689, new GiveupIfTimeoutInfo() }
            };
            #endregion

            // Many ids here also appear in GiveupIfTimeoutCmdIDList, for example 7 and 10609, so
            // one command can follow both rules.
            OnlyOneCmdIDList = new List<int>() 
            { 
                10105,
                10609,
                7,
                10705,
                10707,
                10701,
                20103,
                19001,
                19003,
                10615,
                10301,
                10303,
                10617,
                5,
                20607,
                20613,
                11
            };

            // 10105 is the only exclusive command, and it also belongs to OnlyOneCmdIDList and
            // PriorCmdIDDic.
            ExclusiveCmdIDList = new List<int>()
            { 
                10105,
            };

            NoReturnCmdIDList = new List<int>() { 20609, 20622 };

            // Priority 1 is the highest. Push_Prior inserts such a message before the first queued
            // message with a larger number. Example: with queued priorities 1, 65535, 65535, a new
            // 1 lands at index 1, behind the older 1.
            PriorCmdIDDic = new Dictionary<int, int>() { { 10105, 1 } };
        }
    }
}
