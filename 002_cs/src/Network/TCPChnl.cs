/*
 * Wraps a TcpClient as a polled channel. Connect starts an asynchronous connect, and Update,
 * called every frame, turns the socket's state into success, failure, timeout or close events,
 * delivered through OnChnlConnect and OnChnlClose. Once connected, a SenderThread writes outgoing
 * buffers and a ReceiverThread hands incoming batches to OnRecvReply on its own thread. Incoming
 * packets go into one of two synchronized queues, and GetRecvMsgQueue swaps them so the caller
 * drains the filled one while the reader fills the other. Initialize must run before any receive,
 * because it creates the queues.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using UnityEngine;

namespace Network
{
    public class TCPChnl : IChnl
    {
        private const float CHECK_CONNECT_NORMAL = 0.2f;
        /// <summary>
        /// Cap for each receive queue; when a queue is full, the oldest packet is dropped for each
        /// new one.
        /// </summary>
        private const int MAX_QUEUE_LEN = 512;

        /// <summary>
        /// Seconds left before a pending connect is abandoned. DoConnect sets it to 10 and Update
        /// decreases it by scaled frame time.
        /// </summary>
        private float m_tcpConnectTimeout;
        /// <summary>
        /// Set by the connect callback on a worker thread and read by Update on the main thread.
        /// True with no connected socket means the attempt failed.
        /// </summary>
        private bool m_bConnectComplete;
        private TcpClient m_TcpClient = null;

        private ReceiverThread m_Receiver = null;
        private SenderThread m_Sender = null;

        private string m_strIP;
        private int m_nPort;

        /// <summary>
        /// Index of the queue the reader thread is filling; the other queue belongs to the consumer
        /// until the next swap.
        /// </summary>
        private int m_CurQueueSel = 0;
        private Queue[] m_MsgQueue = new Queue[2];

        private NetChnl.ConnectState m_eChnlState;

        private DelegateOnChnlConnect m_OnChnlConnect;
        private DelegateOnChnlClose m_OnChnlClose;

        private string LOG_TAG = Predefine.LOG_FILETER_TCP;

        public TCPChnl()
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
        }

        public void UnInitialize()
        {
            Disconnect();
        }

        public void Update()
        {
            if (m_TcpClient == null)
                return;

            if (m_eChnlState == NetChnl.ConnectState.e_connecting)
            {
                // The checks run in order: a connected socket wins over a finished callback, and a
                // finished callback wins over the timeout. A connect that completes in the same
                // frame as the timeout therefore still counts as success.
                m_tcpConnectTimeout -= Time.deltaTime;
                if (m_TcpClient.Connected)
                {
                    /// 连接成功了
                    OnConnectSuccess();
                }
                else if (m_bConnectComplete == true)
                {
                    OnConnectFail();
                }
                else if (m_tcpConnectTimeout < 0f)
                {
                    /// 连接超时了
                    OnConnectTimeout();
                }
                return;
            }
            else if (m_eChnlState == NetChnl.ConnectState.e_connected)
            {
                // Drops are watched only in the connected state; in the closed state Update does
                // nothing.
                if (m_TcpClient.Connected == false)
                {
                    OnConnectClosed();
                    return;
                }
            }
        }

        public bool Connect(string srv, int port)
        {
            Logger.Log("connect", LogLevel.Normal, LOG_TAG);

            // A second Connect while one is pending is refused and returns false, and the target
            // is left unchanged.
            if (m_eChnlState == NetChnl.ConnectState.e_connecting)
            {
                Logger.Log("is connectting, cancel connect", LogLevel.Normal, LOG_TAG);
                return false;
            }

            // A live link is torn down first, which fires OnChnlClose before the new attempt
            // starts.
            if ((m_TcpClient != null) && (m_TcpClient.Connected == true))
            {
                Disconnect();
            }

            m_strIP = srv;
            m_nPort = port;

            return DoConnect();
        }

        private bool DoConnect()
        {
            // The state is set before BeginConnect. If BeginConnect throws, OnConnectFail moves
            // the state to closed and the return value below is false; otherwise it is true while
            // the connect runs.
            m_eChnlState = NetChnl.ConnectState.e_connecting;
            m_TcpClient = new TcpClient();
            try
            {
                /// 设置超时等待
                m_tcpConnectTimeout = 10f;
                m_bConnectComplete = false;
                m_TcpClient.BeginConnect(m_strIP, m_nPort, new AsyncCallback(AsyncCallback), null);
            }
            catch (System.Exception e)
            {
                Logger.LogError("exception: " + e.ToString(), LogLevel.Normal, LOG_TAG);
                OnConnectFail();
            }

            return m_eChnlState == NetChnl.ConnectState.e_connecting;
        }

        /// <summary>
        /// Acts only on a connected socket. A pending connect is not cancelled here; it ends
        /// through success, failure or timeout in Update.
        /// </summary>
        public void Disconnect()
        {
            if ((m_TcpClient != null) && (m_TcpClient.Connected == true))
            {
                Logger.Log("disconnect", LogLevel.Normal, LOG_TAG);
                // The reader is told to stop before its stream is closed under it.
                if (m_Receiver != null)
                {
                    m_Receiver.SetTerminateFlag();
                }
                m_TcpClient.GetStream().Close();
                m_TcpClient.Close();
                m_TcpClient = null;
                OnConnectClosed();
            }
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

            m_Sender.Send(buf, nSize);
            return true;
        }

        /// <summary>
        /// Swaps the buffers and returns the one that was being filled. Example: with index 0
        /// active, the call makes 1 active, clears queue 1 and returns queue 0. A returned queue is
        /// cleared at the swap after next, so any packets still unread in it are lost; drain it
        /// before calling again.
        /// </summary>
        public Queue GetRecvMsgQueue()
        {
            return m_MsgQueue[SwitchSel()];
        }

        private void OnRecvReply(Queue quePack)
        {
            // The lock is taken on the active queue, the same object SwitchSel locks, so a swap
            // cannot happen in the middle of a batch.
            lock (m_MsgQueue[m_CurQueueSel])
            {
                for (int i = 0, iCount = quePack.Count; i < iCount; i++)
                {
                    // At 512 entries the oldest is dequeued before the new one goes in, so the
                    // count stays at 512 and the newest data is kept.
                    if (m_MsgQueue[m_CurQueueSel].Count >= MAX_QUEUE_LEN)
                    {
                        m_MsgQueue[m_CurQueueSel].Dequeue();
                    }

                    m_MsgQueue[m_CurQueueSel].Enqueue(quePack.Dequeue());
                }
            }
        }

        private int SwitchSel()
        {
            int dwOldSel = m_CurQueueSel;
            // The new active queue is cleared inside the lock, so the reader never writes into it
            // before it is emptied.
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

            // Stale packets from an earlier link are discarded and filling restarts at queue 0.
            if (m_MsgQueue[0] != null && m_MsgQueue[1] != null)
            {
                m_MsgQueue[0].Clear();
                m_MsgQueue[1].Clear();
            }
            m_CurQueueSel = 0;

            // Both threads share the client's network stream, one writing and one reading.
            m_Sender = new SenderThread(m_TcpClient.GetStream());
            m_Sender.Run();

            m_Receiver = new ReceiverThread(m_TcpClient.GetStream());
            m_Receiver.RecvReply += this.OnRecvReply;
            m_Receiver.Run();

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

        /// <summary>
        /// Same cleanup and callback as a failure; only the log line differs, so listeners see
        /// false in both cases.
        /// </summary>
        private void OnConnectTimeout()
        {
            Logger.Log("connect timeout", LogLevel.Normal, LOG_TAG);
            ClearConnect();

            if (m_OnChnlConnect != null)
            {
                m_OnChnlConnect(false, 0);
            }
        }

        /// <summary>
        /// Reports -1 to OnChnlClose. Reached from Update when the socket drops and from
        /// Disconnect.
        /// </summary>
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
        /// Only terminate flags are set on the threads, and they exit on their next loop check. The
        /// socket is closed here as well.
        /// </summary>
        private void ClearConnect()
        {
            m_eChnlState = NetChnl.ConnectState.e_closed;

            if (m_Sender != null)
            {
                m_Sender.SetTerminateFlag();
                m_Sender = null;
            }

            if (m_Receiver != null)
            {
                // The handler is removed before the thread is told to stop, so a batch the thread
                // delivers later is not added to the queues.
                m_Receiver.RecvReply -= this.OnRecvReply;
                m_Receiver.SetTerminateFlag();
                m_Receiver = null;
            }

            if (m_TcpClient != null)
            {
                m_TcpClient.Close();
            }
            m_TcpClient = null;
            m_Sender = null;
            m_Receiver = null;

            // The target address is forgotten, so reconnecting needs a new Connect call with an
            // address.
            m_strIP = string.Empty;
            m_nPort = 0;
        }

        /// <summary>
        /// Runs on a thread-pool thread when the connect finishes. EndConnect is called only when
        /// the state object is a TcpClient with a socket. The completion flag is set in every
        /// branch except an incomplete result, and Update then decides from Connected whether the
        /// connect succeeded.
        /// </summary>
        private void AsyncCallback(IAsyncResult asyncresult)
        {
            if (asyncresult == null)
            {
                m_bConnectComplete = true;
                return;
            }

            if (asyncresult.IsCompleted == true)
            {
                if (asyncresult.AsyncState as TcpClient != null)
                {
                    if ((asyncresult.AsyncState as TcpClient).Client != null)
                    {
                        m_TcpClient.EndConnect(asyncresult);
                    }
                }
                m_bConnectComplete = true;
            }
        }
    };
}
