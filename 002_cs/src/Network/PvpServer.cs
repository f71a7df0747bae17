/*
 * Runs a UDP game-session link on top of a NetChnlUdp channel. It logs in through a chain of
 * requests, keeps the link alive with heartbeats and moves to the next address when the channel
 * reports a break. Login asks the BussicnessServer for an address, enables the channel and points
 * it there, asks for a KCP session, then sends a UDP login. The login result either turns
 * heartbeats on or disables the channel. Update must run every frame; it pumps the channel, then
 * the traffic report, then the heartbeat timers. Every SendMsg also pushes the next heartbeat
 * back, so idle time rather than total time drives heartbeats.
 */
using System.Collections.Generic;
using cs;
using Framework;

namespace Network
{
    public class PvpServer : IInitializeable, IUpdateable
    {
        /// <summary>
        /// Does the socket work; the public calls below forward to it. Its broken, reconnect and
        /// receive callbacks are bound to this object's handlers in Initialize and again in Login.
        /// </summary>
        private NetChnlUdp m_netChnl = new NetChnlUdp();

        /// <summary>
        /// Candidate addresses as host and port; m_curIpIndex picks the one in use and ChangeIP
        /// advances it cyclically.
        /// </summary>
        private List<KeyValuePair<string, int>> m_ipList;
        private int m_conndId;
        private int m_curIpIndex;

        /// <summary>
        /// One request object, reused for every heartbeat.
        /// </summary>
        private CSUdpHeartbeatReq m_helloReq = new CSUdpHeartbeatReq();
        /// <summary>
        /// Seconds left until the next heartbeat. It starts at 0 and is refilled to
        /// m_helloIntervalMax by every send and every heartbeat reply.
        /// </summary>
        private float m_helloInterval;
        private float m_helloIntervalMax = 3.000000f;

        /// <summary>
        /// Heartbeats and the dead-link timer run only while this is set, from a successful UDP
        /// login until Logout.
        /// </summary>
        private bool m_bEnableHello;

        /// <summary>
        /// Seconds since the last successful heartbeat reply; UpdateHello drops the link when it
        /// reaches three heartbeat intervals.
        /// </summary>
        private float m_reconnectTimer;

        private NetworkDataReport m_dataReport = new NetworkDataReport("MSG_NETWORK_UDP_DATAREPORT");

        public void Initialize()
        {
            m_netChnl.Initialize(new ConnectionCallback(OnUDPBroken), new ConnectionCallback(OnReconnectSuccess), new ReceiveCallback(OnRecMsg));
            m_netChnl.LogTag = Predefine.LOG_FILETER_UDP;
            // The channel starts disabled; OnGetUdpInfo enables it once the server has handed out
            // an address.
            Enable(false);
        }

        public void UnInitialize()
        {
            m_netChnl.UnInitialize();
        }

        public void Enable(bool b)
        {
            m_netChnl.Enable(b);
            m_dataReport.Enabled = b;
        }

        public void Disconnect()
        {
            m_netChnl.Disconnect();
        }

        public void AddBroadcastEventHander(uint cmdId, CMsgDelegate callback)
        {
            m_netChnl.AddBroadcastEventHander(cmdId, callback);
        }

        public void RemoveBroadcastEventHander(uint cmdId, CMsgDelegate callback)
        {
            m_netChnl.RemoveBroadcastEventHander(cmdId, callback);
        }

        public void Update()
        {
            m_netChnl.Update();

            m_dataReport.Update(UnityEngine.Time.unscaledDeltaTime);

            UpdateHello(UnityEngine.Time.unscaledDeltaTime);
        }

        public void CancelSendMsg(uint cmdID)
        {
            m_netChnl.CancelSendMsg(cmdID);
        }

        public uint SendMsg(uint cmdID, ProtoBuf.IExtensible pbBuf, CMsgDelegate callback, string LogInfo = "")
        {
            // Any outgoing message counts as activity, so the heartbeat countdown restarts at 3
            // seconds after each send, including the heartbeat itself.
            ResetHello();

            return m_netChnl.SendMsg(cmdID, pbBuf, callback, LogInfo);
        }

        public void SetAddress(List<KeyValuePair<string, int>> ipList, int conndId)
        {
            m_ipList = ipList;
            m_conndId = conndId;
            // With an empty list, the previous index is kept and the channel's address is not
            // changed.
            if (m_ipList.Count > 0)
            {
                m_curIpIndex = 0;
                m_netChnl.SetAddress(m_ipList[m_curIpIndex].Key, m_ipList[m_curIpIndex].Value, m_conndId);
            }
        }

        private void OnUDPBroken()
        {
            UnityEngine.Logger.Log("UDP Broken, change ip", UnityEngine.LogLevel.Normal, Predefine.LOG_FILETER_UDP);

            ChangeIP();
        }

        /// <summary>
        /// Advances to the next address and wraps around: with three entries, index 2 goes to 0.
        /// With the one-entry list that OnGetUdpInfo builds, the index stays 0 and the same address
        /// is set again. Nothing happens until SetAddress has supplied a non-empty list.
        /// </summary>
        private void ChangeIP()
        {
            if (m_ipList != null && m_ipList.Count > 0)
            {
                m_curIpIndex = (m_curIpIndex + 1) % m_ipList.Count;
                m_netChnl.SetAddress(m_ipList[m_curIpIndex].Key, m_ipList[m_curIpIndex].Value, m_conndId);
            }
        }

        private void OnReconnectSuccess()
        {
            Messenger.Broadcast("MSG_UDP_RECONNECT_SUCCESS");
            UnityEngine.Logger.Log("UDP reconnect succeed", UnityEngine.LogLevel.Normal, Predefine.LOG_FILETER_UDP);
        }

        /// <summary>
        /// Success turns heartbeats on; failure disables the channel and the traffic report. Either
        /// way, listeners get MSG_NETWORK_UDP_LOGIN_RESULT with the outcome.
        /// </summary>
        private void OnLoginResult(bool bSuccessed)
        {
            if (bSuccessed)
            {
                m_bEnableHello = bSuccessed;
            }
            else
            {
                Enable(false);
            }

            Messenger.Broadcast<bool>("MSG_NETWORK_UDP_LOGIN_RESULT", bSuccessed);
        }

        private void ResetHello()
        {
            m_helloInterval = m_helloIntervalMax;
        }

        private void UpdateHello(float deltaTime)
        {
            if (m_bEnableHello)
            {
                // This uses unscaled time, like deltaTime from Update, so heartbeat timing does
                // not depend on Time.timeScale.
                m_reconnectTimer += UnityEngine.Time.unscaledDeltaTime;
                // With the 3-second interval, this fires after 9 seconds without a successful
                // heartbeat reply, for example three lost heartbeats in a row. The timer is
                // zeroed, so the next check starts a fresh 9 seconds.
                if (m_reconnectTimer >= m_helloIntervalMax * 3)
                {
                    GameKernel.Get<PvpServer>().Disconnect();
                    m_reconnectTimer = 0f;
                }

                m_helloInterval -= deltaTime;
                // SendHello goes through SendMsg, which refills the countdown, so once the
                // countdown reaches zero a heartbeat goes out once per interval rather than every
                // frame. On a fresh instance the countdown is 0, so the first Update with
                // heartbeats enabled sends one at once unless a send has refilled it.
                if (m_helloInterval <= 0)
                {
                    SendHello();
                }
            }
        }

        private void SendHello()
        {
            UnityEngine.Logger.Log("UDP send hello", UnityEngine.LogLevel.Normal, Predefine.LOG_FILETER_UDP);
            SendMsg((uint)EnmCmdID.CS_UDP_HEARTBEAT_REQ, m_helloReq, OnHelloRsp);
        }

        private void OnHelloRsp(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                UnityEngine.Logger.Log("UDP receive hello", UnityEngine.LogLevel.Normal, Predefine.LOG_FILETER_UDP);
                // Only a successful reply clears the dead-link timer. A failed reply still refills
                // the countdown below, so the next attempt comes one interval later.
                m_reconnectTimer = 0f;
            }

            ResetHello();
        }

        public void SetSecretKey(byte[] key)
        {
            m_netChnl.SetSecretKey(key);
        }

        public void OnSeretKeyChanged(byte[] key)
        {
            SetSecretKey(key);
        }

        private void OnRecMsg(byte[] pData)
        {
            if (m_dataReport != null)
            {
                m_dataReport.ReceivePackage(pData);
            }
        }

        /// <summary>
        /// Binds the channel callbacks again, then starts the login chain: get address, create KCP
        /// session, UDP login. A failure at any step ends in OnLoginResult(false).
        /// </summary>
        public void Login()
        {
            m_netChnl.Initialize(new ConnectionCallback(OnUDPBroken), new ConnectionCallback(OnReconnectSuccess), new ReceiveCallback(OnRecMsg));

            GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_GET_UDP_INFO_REQ, new CSGetUdpInfoReq(), OnGetUdpInfo);
        }

        /// <summary>
        /// Stops heartbeats, drops the link and disables the channel, so a later Login starts from
        /// a disabled, disconnected state.
        /// </summary>
        public void Logout()
        {
            GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_LOGOUT_UDP_REQ, new CSLogoutUdpReq(), null);
            m_bEnableHello = false;
            Disconnect();
            Enable(false);
        }

        private void OnGetUdpInfo(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                // The reply carries one address, so the list has a single entry and ChangeIP can
                // only reconnect to that same address.
                CSGetUdpInfoRes cMsg = PackCodec.Deserialize<CSGetUdpInfoRes>(RecvMsg);
                List<KeyValuePair<string, int>> ipList = new List<KeyValuePair<string, int>>();
                ipList.Add(new KeyValuePair<string, int>(cMsg.IP, cMsg.Port));

                var server = GameKernel.Get<PvpServer>();
                // Order: enable the channel, drop the old link, then set the new address and
                // connection index. The KCP session is requested only after the address is in
                // place.
                server.Enable(true);
                server.Disconnect();
                server.SetAddress(ipList, cMsg.ConndIdx);
                GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_CREATE_KCP_REQ, new CSCreateKcpReq(), OnCreateKcp);
            }
            else
            {
                OnLoginResult(false);
                UnityEngine.Logger.LogError("OnGetUdpInfo failed! " + result, UnityEngine.LogLevel.Normal, "NONE");
            }
        }

        private void OnCreateKcp(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                // The UDP login goes over the new link itself, through SendMsg, which also
                // restarts the heartbeat countdown.
                GameKernel.Get<PvpServer>().SendMsg((uint)EnmCmdID.CS_LOGIN_UDP_REQ, new CSLoginUdpReq(), OnUdpLogin);
            }
            else
            {
                OnLoginResult(false);
                UnityEngine.Logger.LogError("OnCreateKcp failed! " + result, UnityEngine.LogLevel.Normal, "NONE");
            }
        }

        private void OnUdpLogin(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                OnLoginResult(true);
            }
            else
            {
                OnLoginResult(false);
                UnityEngine.Logger.LogError("OnUdpLogin failed! " + result, UnityEngine.LogLevel.Normal, "NONE");
            }
        }

        /// <summary>
        /// m_bEnableHello is left as it is, so the heartbeat and dead-link timers keep running on
        /// the next Update.
        /// </summary>
        public void OnEnterBackground()
        {
            Disconnect();
        }
    }
}
