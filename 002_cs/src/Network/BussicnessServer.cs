/*
 * Wraps one NetChnl TCP channel for the business server, forwarding sends, broadcast handlers and
 * enable/disconnect to it, and moving to the next host in the IP list whenever the channel reports
 * a broken connection. After a successful login it keeps two countdowns driven by Update: a
 * heartbeat that fires only when nothing has been sent for the server-given interval, and an
 * hourly secret-key refresh. Every received packet restarts a 240-second silence timer that drops
 * the connection when it runs out. Initialize must run before use, and SetIPList supplies the
 * first address.
 */
using cs;
using Framework;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;


namespace Network
{
    /// <summary>
    /// 业务服务器
    /// </summary>
    public class BussicnessServer : IInitializeable, IUpdateable
    {
        #region server kickoff 20141030

        /// <summary>
        /// Silence limit: 60 * 4 = 240 seconds without any received packet before Disconnect is
        /// called.
        /// </summary>
        private const float m_serverKickoffSec = 60.0f*4; // 4分钟
        /// <summary>
        /// Time of the last received packet; 0 means no packet since start or since the last
        /// kickoff, which keeps the silence check idle.
        /// </summary>
        private float m_serverKickoffSecStart = 0;

        #endregion

        #region tcp

        private NetChnl m_netChnl = new NetChnl();

        /// <summary>
        /// Host and port pairs that the channel rotates through on connection loss.
        /// </summary>
        List<KeyValuePair<string, int>> m_ipList;

        int m_curIpIndex = 0;

        #endregion

        #region hello

        /// <summary>
        /// Heartbeat countdown in seconds; it starts at 0, so the first Update after login sends a
        /// heartbeat at once unless a send reset it first.
        /// </summary>
        float m_helloInterval = 0f;

        /// <summary>
        /// Replaced by the server's TickSec after each successful heartbeat reply.
        /// </summary>
        float m_helloIntervalMax = 60f;

        bool m_bEnableHello = false;
        CSHeartbeatReq m_helloReq = new CSHeartbeatReq();

        #endregion hello

        #region secret key

        float m_SecretKeyInterval = 0f;

        /// <summary>
        /// One hour between secret-key refreshes.
        /// </summary>
        float m_SecretKeyIntervalMax = 3600f;

        bool m_bEnableUpdateSecretKey = false;
        CSUpdateSecretKeyReq m_secretReq = new CSUpdateSecretKeyReq();

        #endregion secret key

        NetworkDataReport m_dataReport = new NetworkDataReport("MSG_NETWORK_TCP_DATAREPORT");

        #region interface IInitializeable

        public void Initialize()
        {
            // The channel reports breaks, reconnects and raw received data back into this class
            // through these three callbacks.
            m_netChnl.Initialize(new ConnectionCallback(OnTCPBroken),
                                                            new ConnectionCallback(OnReconnectSuccess),
                                                            new ReceiveCallback(OnRecMsg));
            m_netChnl.LogTag = Predefine.LOG_FILETER_TCP;
            

            // Login success is what turns on heartbeat and key refresh; the listener is removed
            // again in UnInitialize.
            Messenger.AddListener<bool>("MSG_LOGIN_RESULT", onMSG_LOGIN_RESULT);
        }

        public void UnInitialize()
        {
            Messenger.RemoveListener<bool>("MSG_LOGIN_RESULT", onMSG_LOGIN_RESULT);

            m_netChnl.UnInitialize();
        }

        #endregion

        #region interface IBussicnessServer

        public void Enable(bool b)
        {
            m_netChnl.Enable(b);
            // The traffic report is switched together with the channel so it counts nothing while
            // the channel is off.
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

        #endregion

        #region interface IUpdateable

        public void Update()
        {
            // The channel is pumped first so packets received this frame refresh the silence timer
            // before DisconnectIntervalException checks it at the end.
            m_netChnl.Update();
            // Unscaled time keeps the timers running when the game's time scale is changed or
            // paused.
            m_dataReport.Update(Time.unscaledDeltaTime);

            UpdateHello(Time.unscaledDeltaTime);
            UpdateSecretKey(Time.unscaledDeltaTime);

            DisconnectIntervalException();
        }

        #endregion

        #region private interface TCP

        public void CancelSendMsg(uint cmdID)
        {
            m_netChnl.CancelSendMsg(cmdID);
        }

        public uint SendMsg(uint cmdID, IExtensible pbBuf, CMsgDelegate callback, string LogInfo = "")
        {
            // Any outgoing message counts as proof of life, so the heartbeat countdown restarts
            // and heartbeats are sent only on idle links.
            ResetHello();

            return m_netChnl.SendMsg(cmdID, pbBuf, callback, LogInfo);
        }
        /// <summary>
        /// ip列表
        /// </summary>
        /// <param name="ipList"></param>
        public void SetIPList(List<KeyValuePair<string, int>> ipList)
        {
            m_ipList = ipList;

            // An empty list leaves the current address and index unchanged.
            if (m_ipList.Count > 0)
            {
                m_curIpIndex = 0;

                m_netChnl.SetAddress(m_ipList[m_curIpIndex].Key, m_ipList[m_curIpIndex].Value);
            }
        }

        void OnTCPBroken()
        {
            Logger.Log("TCP Broken, change ip", LogLevel.Normal, Predefine.LOG_FILETER_TCP);

            ChangeIP();
        }

        void ChangeIP()
        {
            if (m_ipList != null)
            {
                if (m_ipList.Count > 0)
                {
                    // Cycles round the list, e.g. with 3 hosts index 2 becomes (2 + 1) % 3 = 0.
                    m_curIpIndex = (m_curIpIndex + 1) % m_ipList.Count;

                    m_netChnl.SetAddress(m_ipList[m_curIpIndex].Key, m_ipList[m_curIpIndex].Value);
                }
            }
        }

        void OnReconnectSuccess()
        {
            Messenger.Broadcast("MSG_NETWORK_RECONNECT_SUCCESS");
        }

        void onMSG_LOGIN_RESULT(bool bSuccessed)
        {
            if (bSuccessed)
            {
                InitReloginReq();

                m_bEnableHello = true;

                m_bEnableUpdateSecretKey = true;
                m_SecretKeyInterval = m_SecretKeyIntervalMax;
            }
        }

        /// <summary>
        /// Built at each successful login so the stored request carries the current account,
        /// platform, version and channel; the device unique identifier is used both as Token and as
        /// SessionDevice.
        /// </summary>
        void InitReloginReq()
        {
            string strSysVer;
            string strDevice;
            Utility.GetDeviceInformations(out strSysVer, out strDevice);

            CSReloginReq reloginReq = new CSReloginReq();

            reloginReq.PlatType = DataCenter.Instance.version.plattype;
            reloginReq.PlayerAccount = DataCenter.Instance.account.strUID;
            reloginReq.Token = SystemInfo.deviceUniqueIdentifier;

            reloginReq.DeviceData = new DeviceDataType();
            reloginReq.DeviceData.Device = strDevice;
            reloginReq.DeviceData.SessionDevice = SystemInfo.deviceUniqueIdentifier;

            reloginReq.VersionResource = new VersionResourceType();
            reloginReq.VersionResource.GameVersion = DataCenter.Instance.version.version;
            reloginReq.VersionResource.OsType = strSysVer;
            reloginReq.VersionResource.ChanMerchant = DataCenter.Instance.version.channel;

            m_netChnl.SetLoginReq(reloginReq);
        }

        #endregion

        #region private interface Hello

        void ResetHello()
        {
            m_helloInterval = m_helloIntervalMax;
        }

        void UpdateHello(float deltaTime)
        {
            if (m_bEnableHello)
            {
                m_helloInterval -= deltaTime;

                // SendHello goes through SendMsg, which resets the countdown, so a pending reply
                // does not cause a heartbeat every frame.
                if (m_helloInterval <= 0)
                {
                    SendHello();
                }
            }
        }

        void SendHello()
        {
            SendMsg((uint)cs.EnmCmdID.CS_HEARTBEAT_REQ, m_helloReq, OnHelloRsp);
        }

        void OnHelloRsp(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                CSHeartbeatRes rsp = PackCodec.Deserialize<CSHeartbeatRes>(RecvMsg);
                // On a failed reply the previous interval stays in force.
                m_helloIntervalMax = rsp.TickSec;
            }

            Logger.Log("receive hello: " + m_helloIntervalMax, LogLevel.Normal, Predefine.LOG_FILETER_TCP);

            // The countdown restarts on every reply, successful or not.
            ResetHello();
        }

        #endregion

        #region private interface SecretKey

        public void SetSecretKey(byte[] key)
        {
            m_netChnl.SetSecretKey(key);
        }

        void UpdateSecretKey(float deltaTime)
        {
            // Key refresh runs only after a successful login, and only while
            // m_bEnableUpdateSecretKey is set, at login and by each reply.
            if (m_bEnableHello)
            {
                if (m_bEnableUpdateSecretKey)
                {
                    m_SecretKeyInterval -= deltaTime;

                    if (m_SecretKeyInterval <= 0)
                    {
                        SendSecretKey();
                    }
                }
            }
        }

        void SendSecretKey()
        {
            // Refresh is paused until OnSecretKey runs, so only one key request is outstanding at
            // a time.
            m_bEnableUpdateSecretKey = false;

            SendMsg((uint)cs.EnmCmdID.CS_UPDATE_SECRET_KEY_REQ, m_secretReq, OnSecretKey);
        }

        void OnSecretKey(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)

            {
                CSUpdateSecretKeyRes rsp = PackCodec.Deserialize<CSUpdateSecretKeyRes>(RecvMsg);
                SetSecretKey(rsp.SecretKey);
            }

            Logger.Log("receive secret key msg", LogLevel.Normal, Predefine.LOG_FILETER_TCP);

            // Refresh resumes after any reply, failed ones included, and the next request waits
            // another full hour.
            m_bEnableUpdateSecretKey = true;
            m_SecretKeyInterval = m_SecretKeyIntervalMax;
        }

        #endregion secret key

        #region private interface server kickoff exception

        void DisconnectIntervalException()
        {
            float t = Time.realtimeSinceStartup;
            // The check only counts once a packet has arrived; e.g. last packet at 100 s,
            // disconnect once realtimeSinceStartup passes 340 s.
            if (m_serverKickoffSecStart > 0 &&
                (t - m_serverKickoffSecStart > m_serverKickoffSec))
            {
                // Cleared before disconnecting so the kickoff fires once and waits for the next
                // received packet to arm it again.
                m_serverKickoffSecStart = 0;
                Debug.Log("need disconnect");
                Disconnect();
            }
        }

        #endregion server kickoff exception

        void OnRecMsg(byte[] pData)
        {
            // Real time since startup is used so the silence window measures wall-clock time
            // regardless of time scale.
            m_serverKickoffSecStart = Time.realtimeSinceStartup;

            if (m_dataReport != null) {
                m_dataReport.ReceivePackage(pData);
            }
        }
    }
}
