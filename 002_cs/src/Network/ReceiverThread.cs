/*
 * Reads a network stream on a background thread and splits it into packets. Each packet on the
 * wire is a 4-byte big-endian length followed by that many body bytes. Each pass of the loop does
 * three things in order. It reads whatever is available into a 64 KiB buffer, sleeping 5 ms when
 * nothing is there. It moves every complete packet body into a synchronized queue. It then hands
 * the live queue to RecvReply while holding the queue's lock.
 */
using System;
using System.Net;
using System.Net.Sockets;

using System.Threading;
using System.Collections;

using UnityEngine;

namespace Network
{
    internal class ReceiverThread : NetThread
    {
        /// <summary>
        /// Buffer capacity; a packet body may be at most this minus the 4-byte length prefix.
        /// </summary>
        private const uint MAX_LEN_CLI_PKG_DATA = 65536;
        private const uint m_MinPacketSize = 8;

        public delegate void CallbackRecvReply(Queue quePack);
        private CallbackRecvReply OnRecvReply = null;
        private System.Collections.Queue m_ThreadSafeQueue;

        private byte[] m_RecBuf;
        /// <summary>
        /// Number of valid bytes at the start of m_RecBuf; new data is appended after them and
        /// consumed packets are shifted out.
        /// </summary>
        private int m_RecBufOffset = 0;

        public ReceiverThread(NetworkStream stream) : base(stream)
        {
            m_RecBufOffset = 0;
            m_RecBuf = new byte[MAX_LEN_CLI_PKG_DATA];

            m_ThreadSafeQueue = System.Collections.Queue.Synchronized(new System.Collections.Queue());
        }

        public CallbackRecvReply RecvReply
        {
            get { return OnRecvReply; }
            set { OnRecvReply = value; }
        }

        protected override void Main()
        {
            while (IsTerminateFlagSet() == false)
            {
                /// 从接受缓冲区接收数据
                ReadFromStream();

                /// 检查数据情况
                ScanPackets();

                /// 通知游戏业务逻辑层
                ProcPackets();
            }
        }

        protected void ReadFromStream()
        {
            if (this.NetStream.DataAvailable)
            {
                // Read only fills the free space after the valid bytes, so at most 65536 bytes are
                // held at once.
                m_RecBufOffset += NetStream.Read(m_RecBuf, m_RecBufOffset, m_RecBuf.Length - m_RecBufOffset);
            }
            else
            {
                System.Threading.Thread.Sleep(5);
            }
        }

        protected void ScanPackets()
        {
            while (m_RecBufOffset >= m_MinPacketSize && IsTerminateFlagSet() == false)
            {
                // Example: prefix bytes 00 00 00 0A become 10 after the byte-order conversion, so
                // 14 buffered bytes are needed for the packet.
                int dwPkgLen = BitConverter.ToInt32(m_RecBuf, 0);
                dwPkgLen = IPAddress.NetworkToHostOrder(dwPkgLen);

                /// 数据包长度超过最大值
                if (dwPkgLen < 0 || dwPkgLen > MAX_LEN_CLI_PKG_DATA - 4)
                {
                    UnityEngine.Debug.LogError("dwPkgLen is too large:" + dwPkgLen);
                    // The length cannot be trusted, so every buffered byte is discarded and
                    // scanning resumes from the next read.
                    m_RecBufOffset = 0;
                    break;
                }

                /// 数据未接受完全
                if (m_RecBufOffset < dwPkgLen + 4)
                {
                    UnityEngine.Debug.Log("m_RecBufOffset:" + m_RecBufOffset + ", pkg length:" + dwPkgLen);
                    break;
                }

                byte[] pPkg = new byte[dwPkgLen];
                Array.Copy(m_RecBuf, 4, pPkg, 0, dwPkgLen);
                m_ThreadSafeQueue.Enqueue(pPkg);

                // Example: 30 buffered bytes and length 10 give iUsed 14; the remaining 16 bytes
                // move to the front and the offset becomes 16.
                int iUsed = dwPkgLen + 4;
                if (m_RecBufOffset > iUsed)
                {
                    Array.Copy(m_RecBuf, iUsed, m_RecBuf, 0, m_RecBufOffset - iUsed);
                    m_RecBufOffset = m_RecBufOffset - iUsed;
                }
                else
                {
                    m_RecBufOffset = 0;
                }
            }
        }

        protected void ProcPackets()
        {
            if ((OnRecvReply != null) && (m_ThreadSafeQueue.Count > 0))
            {
                // The callback receives the live queue on this thread and is expected to drain it
                // while the lock is held.
                lock (m_ThreadSafeQueue)
                {
                    OnRecvReply(m_ThreadSafeQueue);
                }
            }
        }
    }
}
