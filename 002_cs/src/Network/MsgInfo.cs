/*
 * Tracks one request through its life. Set fills it when MsgInfoPool hands it out. Send packs it
 * through CmdPack and PackCodec, writes it to the channel, restarts the timer and may show the
 * waiting UI. HandleCallBack hides that UI, may show a timeout tip, and passes the reply and the
 * original body to the caller's callback. Clear drops references before the record is pooled
 * again.
 */
using cs;
using UnityEngine;

namespace Network
{
    /// <summary>
    /// One request from SendMsg until its reply, give-up or cancel. Its rules (priority, exclusive,
    /// no reply, give up on timeout, waiting UI) come from NetworkDefine by command id. The timeout
    /// counts from creation while pending and from the last send once sent.
    /// </summary>
    public class MsgInfo
    {
        public uint uSeqId;
        public uint CmdId;
        public int Prior;
        public bool bExclusive;
        public bool bGiveupIfTimeout;
        public bool NoRes;

        private byte[] m_body;
        private CMsgDelegate m_callback;
        private float m_timeout;
        private float m_startTime;
        private string m_logInfo;
        private NetworkDefine.GiveupIfTimeoutInfo m_giveupInfo;
        private bool m_bWaitingShown;

        public void Set(uint seqId, uint cmdId, byte[] body, CMsgDelegate callback, float timeout, string logInfo)
        {
            uSeqId = seqId;
            CmdId = cmdId;
            m_body = body;
            m_callback = callback;
            m_timeout = timeout;
            m_logInfo = logInfo;
            m_startTime = Time.realtimeSinceStartup;
            m_bWaitingShown = false;

            int id = (int)cmdId;
            // On a miss TryGetValue leaves Prior at 0, so the explicit fallback is needed.
            if (!NetworkDefine.PriorCmdIDDic.TryGetValue(id, out Prior))
            {
                Prior = NetworkDefine.LOWEST_PRIOR;
            }
            bExclusive = NetworkDefine.ExclusiveCmdIDList.Contains(id);
            NoRes = NetworkDefine.NoReturnCmdIDList.Contains(id);
            // m_giveupInfo stays null for commands not in that table; Send and HandleCallBack both
            // test it.
            bGiveupIfTimeout = NetworkDefine.GiveupIfTimeoutCmdIDList.TryGetValue(id, out m_giveupInfo);
        }

        public void Clear()
        {
            // Hiding first keeps a pooled record from leaving the waiting UI on screen.
            HideWaiting();
            m_body = null;
            m_callback = null;
            m_giveupInfo = null;
        }

        public bool IsTimeOut(float now)
        {
            // Example: timeout 10, start 100; at now 110.5 the elapsed 10.5 > 10 is a timeout,
            // while exactly 110 is not.
            return now - m_startTime > m_timeout;
        }

        public float GetSpendTime(float now)
        {
            return now - m_startTime;
        }

        public void Send(CmdPack cmdPack, PackCodec codec, IChnl chnl, string logTag)
        {
            cmdPack.Set(CmdId, uSeqId, m_body);
            ByteBuffer buf = codec.PackData(cmdPack, m_logInfo);
            byte[] bytes = buf.ToBytes();
            // A failed send is only logged; the record stays pending and times out like any other.
            if (!chnl.SendData(bytes, bytes.Length))
            {
                Logger.LogWarning("send fail: " + (EnmCmdID)CmdId, LogLevel.Normal, logTag);
            }
            m_startTime = Time.realtimeSinceStartup;

            // The flag keeps a resend from showing the waiting UI twice.
            if (m_giveupInfo != null && m_giveupInfo.bShouldShowWaitingUI && !m_bWaitingShown)
            {
                m_bWaitingShown = true;
                NetworkTipsUI.ShowWaiting((EnmCmdID)CmdId);
            }
        }

        public void HandleCallBack(EnmStatusCode status, byte[] recvBody)
        {
            HideWaiting();
            // The tip is shown only for a client-side timeout whose rule names a tips text.
            if (status == EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT && m_giveupInfo != null && !string.IsNullOrEmpty(m_giveupInfo.strTipsAfterTimeout))
            {
                MessageTips.CreateNormalTips(GameTools.GetText(m_giveupInfo.strTipsAfterTimeout));
            }
            if (m_callback != null)
            {
                m_callback(CmdId, uSeqId, status, recvBody, m_body);
            }
        }

        private void HideWaiting()
        {
            if (m_bWaitingShown)
            {
                m_bWaitingShown = false;
                NetworkTipsUI.HideWaitingUI((EnmCmdID)CmdId);
            }
        }
    }
}
