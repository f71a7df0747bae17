/*
 * Talks to the directory server over its own NetChnl. RequestIPList asks for the least-loaded game
 * servers, and a successful reply is turned into host and port pairs and handed to the
 * BussicnessServer obtained from GameKernel. The directory server's own address list is set
 * separately with SetIPList and moves to the next entry on each broken connection.
 */
using cs;
using Framework;
using ProtoBuf;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


namespace Network
{
    /// <summary>
    /// 目录服务器
    /// </summary>
    public class DirServer : IInitializeable, IUpdateable
    {
        public delegate void onGetIPList(List<KeyValuePair<string, int>> ipList);

        #region tcp

        private NetChnl m_netChnl = new NetChnl();

        List<KeyValuePair<string, int>> m_ipList;

        int m_curIpIndex = 0;

        #endregion

        #region interface IInitializeable
        public void Initialize()
        {
            // Only connection breaks are handled here; the reconnect and raw-receive callbacks are
            // passed as null.
            m_netChnl.Initialize(new ConnectionCallback(OnTCPBroken), null, null);
            m_netChnl.LogTag = Predefine.LOG_FILETER_TCP;
        }

        public void UnInitialize()
        {
            m_netChnl.UnInitialize();
        }
        #endregion

        #region interface IDirServer

        public void Enable(bool b)
        {
            m_netChnl.Enable(b);
        }

        public void Disconnect()
        {
            m_netChnl.Disconnect();
        }

        #endregion

        #region interface IUpdateable

        public void  Update()
        {
            m_netChnl.Update();
        }

        #endregion

        #region private interface TCP

        public void SetIPList(List<KeyValuePair<string, int>> ipList)
        {
            m_ipList = ipList;

            if (m_ipList.Count > 0)
            {
                m_curIpIndex = 0;

                m_netChnl.SetAddress(m_ipList[m_curIpIndex].Key, m_ipList[m_curIpIndex].Value);
            }
        }

        public void RequestIPList()
        {
            // Sent straight through the channel with a fresh empty request; the reply is handled
            // by OnRequestIPList.
            m_netChnl.SendMsg((uint)cs.EnmCmdID.CS_GET_GAME_SVR_MIN_LOAD_REQ, new CSGetGameSvrMinLoadReq(), OnRequestIPList);
        }

        public uint SendMsg(uint cmdID, IExtensible pbBuf, CMsgDelegate callback, string LogInfo = "")
        {
            return m_netChnl.SendMsg(cmdID, pbBuf, callback, LogInfo);
        }

        /// <summary>
        /// On failure nothing happens and the game server's address list stays as it was. On
        /// success the host order from the reply is kept, so the first host becomes the game
        /// server's first address.
        /// </summary>
        void OnRequestIPList(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (Util.IsNetworkSuccess(result))
            {
                CSGetGameSvrMinLoadRes rsp = PackCodec.Deserialize<CSGetGameSvrMinLoadRes>(RecvMsg);

                StringBuilder logSb = Utility.GetLogBuilder();

                var ipList = new List<KeyValuePair<string, int>>();

                logSb.Append("Dir ip list: ");
                for (int i = 0; i < rsp.Hosts.Count; i++)
                {
                    ipList.Add(new KeyValuePair<string, int>(rsp.Hosts[i].Ip, rsp.Hosts[i].Port));

                    logSb.Append(rsp.Hosts[i].Ip).Append("-").Append(rsp.Hosts[i].Port);
                    logSb.Append("||");
                }

                // Logged under the DIR tag as ip-port pairs separated by ||.
                Logger.Log(logSb, LogLevel.Normal, "DIR");

                GameKernel.Get<BussicnessServer>().SetIPList(ipList);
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
                    // Wraps around: with two addresses the index alternates 0, 1, 0.
                    m_curIpIndex = (m_curIpIndex + 1) % m_ipList.Count;

                    m_netChnl.SetAddress(m_ipList[m_curIpIndex].Key, m_ipList[m_curIpIndex].Value);
                }
            }
        }

        #endregion
    }
}
