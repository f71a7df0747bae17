/*
 * Wraps a KCP-over-UDP socket as a polled channel with the same surface as the TCP channel.
 * Connect starts a session with a host, port and connection index, and Update, called every frame,
 * pumps the socket and turns its state into connect, timeout and close events. The socket is
 * created once in Initialize and kept for the life of the object. Incoming packets arrive one at a
 * time through its callback and go into two swapped queues, which GetRecvMsgQueue hands to the
 * consumer. Initialize must run before Update, which reads the socket it creates.
 */
using System.Collections;
using System.Net.Sockets;
using UnityEngine;

namespace Network
{
    public class UDPChnl : IChnl
    {
        private const float CHECK_CONNECT_NORMAL = 0.2f;
        private const int MAX_QUEUE_LEN = 512;

        /// <summary>
        /// Seconds left for a pending connect. DoConnect sets it to 10 and Update counts it down
        /// with unscaled time, so a paused time scale does not stall it.
        /// </summary>
        private float m_udpConnectTimeout;
        private KCP.v2.UdpSocket m_UdpClient = null;

        private string m_strIP;
        private int m_nPort;

        /// <summary>
        /// Connection index passed to the socket on connect; it arrives from the caller together
        /// with the address.
        /// </summary>
        int m_conndId;

        private int m_CurQueueSel = 0;
        private Queue[] m_MsgQueue = new Queue[2];

        private NetChnl.ConnectState m_eChnlState;

        private DelegateOnChnlConnect m_OnChnlConnect;
        private DelegateOnChnlClose m_OnChnlClose;

        private string LOG_TAG = Predefine.LOG_FILETER_UDP;

        public UDPChnl()
        {
        }

        public string LogTag
        {
            set { LOG_TAG = value; }
        }

        public DelegateOnChnlConnect OnChnlConnect
        {
            get { return m_OnChnlConnect; }
            set { m_OnChnlConnect = value; }
        }

        public DelegateOnChnlClose OnChnlClose
        {
            get { return m_OnChnlClose; }
            set { m_OnChnlClose = value; }
        }

        public void Initialize()
        {
            m_strIP = string.Empty;
            m_nPort = 0;
            m_MsgQueue[0] = Queue.Synchronized(new Queue());
            m_MsgQueue[1] = Queue.Synchronized(new Queue());

            m_UdpClient = new KCP.v2.UdpSocket(delegate(byte[] buf)
            {
                OnRecvReply(buf);
            });
        }

        public void UnInitialize()
        {
            Disconnect();
        }

        public void Update()
        {
            // When the socket is not connected, Update returns before pumping it, unless a connect
            // is in progress, so the connect timeout below still counts down.
            if (!m_UdpClient.IsConnected && m_eChnlState != NetChnl.ConnectState.e_connecting)
                return;

            m_UdpClient.Update();

            // There is no early failure signal here: a pending connect ends only in success or,
            // after 10 seconds, in a timeout.
            if (m_eChnlState == NetChnl.ConnectState.e_connecting)
            {
                m_udpConnectTimeout -= Time.unscaledDeltaTime;
                if (m_UdpClient.IsConnected)
                {
                    OnConnectSuccess();
                }
                else if (m_udpConnectTimeout < 0f)
                {
                    /// 连接超时了
                    OnConnectTimeout();
                }
                return;
            }
            else if (m_eChnlState == NetChnl.ConnectState.e_connected)
            {
                if (!m_UdpClient.IsConnected)
                {
                    OnConnectClosed();
                    return;
                }
            }
        }

        public bool Connect(string srv, int port, int conndId)
        {
            Logger.Log("connect", LogLevel.Normal, LOG_TAG);

            if (m_eChnlState == NetChnl.ConnectState.e_connecting)
            {
                Logger.Log("is connectting, cancel connect", LogLevel.Normal, LOG_TAG);
                return false;
            }

            // The decision is made from this channel's state rather than the socket's, and
            // Disconnect reports a close before the new connect begins.
            if (m_eChnlState == NetChnl.ConnectState.e_connected)
            {
                Disconnect();
            }

            m_strIP = srv;
            m_nPort = port;
            m_conndId = conndId;

            return DoConnect();
        }

        private bool DoConnect()
        {
            m_eChnlState = NetChnl.ConnectState.e_connecting;
            m_udpConnectTimeout = 10f;
            // The port is converted to ushort and the index to uint; a port above 65535 or a
            // negative index wraps.
            m_UdpClient.Connect(m_strIP, (ushort)m_nPort, (uint)m_conndId);

            return m_eChnlState == NetChnl.ConnectState.e_connecting;
        }

        /// <summary>
        /// Closes the socket but keeps the object for the next Connect. OnConnectClosed runs on
        /// every call, so OnChnlClose(-1) fires even when nothing was open, including from
        /// UnInitialize.
        /// </summary>
        public void Disconnect()
        {
            if (m_UdpClient != null)
            {
                Logger.Log("disconnect", LogLevel.Normal, LOG_TAG);
                m_UdpClient.Close();
            }

            OnConnectClosed();
        }

        public bool IsConnected()
        {
            return m_eChnlState == NetChnl.ConnectState.e_connected;
        }

        public bool IsConnecting()
        {
            return m_eChnlState == NetChnl.ConnectState.e_connecting;
        }

        public bool IsClosed()
        {
            return m_eChnlState == NetChnl.ConnectState.e_closed;
        }

        public bool SendData(byte[] buf, int nSize)
        {
            if (IsConnected() == false)
            {
                return false;
            }

            // The whole buffer is handed to the socket.
            m_UdpClient.Send(buf);
            return true;
        }

        public Queue GetRecvMsgQueue()
        {
            return m_MsgQueue[SwitchSel()];
        }

        /// <summary>
        /// The socket calls this once per packet. At 512 queued packets the oldest is dropped, so
        /// the count stays at 512.
        /// </summary>
        private void OnRecvReply(byte[] buf)
        {
            lock (m_MsgQueue[m_CurQueueSel])
            {
                if (m_MsgQueue[m_CurQueueSel].Count >= MAX_QUEUE_LEN)
                {
                    m_MsgQueue[m_CurQueueSel].Dequeue();
                }

                m_MsgQueue[m_CurQueueSel].Enqueue(buf);
            }
        }

        private int SwitchSel()
        {
            // Same swap as the TCP channel: with index 0 active, the call makes 1 active, clears
            // it and returns queue 0 for draining.
            int dwOldSel = m_CurQueueSel;
            lock (m_MsgQueue[m_CurQueueSel])
            {
                m_CurQueueSel = (m_CurQueueSel + 1) % 2;
                m_MsgQueue[m_CurQueueSel].Clear();
            }

            return dwOldSel;
        }

        private void OnConnectSuccess()
        {
            Logger.Log("connect success", LogLevel.Normal, LOG_TAG);
            m_eChnlState = NetChnl.ConnectState.e_connected;

            // Packets queued before the session came up are discarded.
            if (m_MsgQueue[0] != null && m_MsgQueue[1] != null)
            {
                m_MsgQueue[0].Clear();
                m_MsgQueue[1].Clear();
            }
            m_CurQueueSel = 0;

            if (m_OnChnlConnect != null)
            {
                m_OnChnlConnect(true, 0);
            }
        }

        private void OnConnectFail()
        {
            Logger.Log("connect fail", LogLevel.Normal, LOG_TAG);
            ClearConnect();

            if (m_OnChnlConnect != null)
            {
                m_OnChnlConnect(false, 0);
            }
        }

        private void OnConnectTimeout()
        {
            Logger.Log("connect timeout", LogLevel.Normal, LOG_TAG);
            ClearConnect();

            if (m_OnChnlConnect != null)
            {
                m_OnChnlConnect(false, 0);
            }
        }

        private void OnConnectClosed()
        {
            Logger.Log("connect closed", LogLevel.Normal, LOG_TAG);
            ClearConnect();

            if (m_OnChnlClose != null)
            {
                m_OnChnlClose(-1);
            }
        }

        /// <summary>
        /// Only the state and target are reset; the socket object itself is kept, whereas the TCP
        /// channel discards its client.
        /// </summary>
        private void ClearConnect()
        {
            m_eChnlState = NetChnl.ConnectState.e_closed;

            m_strIP = string.Empty;
            m_nPort = 0;
        }
    };
}
