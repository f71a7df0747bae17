/*
 * Writes to a network stream on a background thread. Send may be called from any thread and queues
 * a buffer reference with its byte count, without copying it. Main writes queued buffers in order,
 * one at a time, flushing after each write. It sleeps 5 ms whenever the queue is empty.
 */
using System;
using System.Net.Sockets;

using System.Threading;
using System.Collections;

using UnityEngine;

namespace Network
{
    internal class SenderThread : NetThread
    {
        struct tCache
        {
            public int nSize;
            public byte[] buffer;
        };

        private const int MAX_LEN_CLI_PKG_DATA = 65536;

        private Queue m_ThreadSafeQueue;

        public SenderThread(NetworkStream stream)
            : base(stream)
        {
            m_ThreadSafeQueue = Queue.Synchronized(new System.Collections.Queue());
        }

        public void Send(byte[] buf, int nSize)
        {
            // Oversized sends are only logged and dropped; the caller gets no error.
            if (nSize > MAX_LEN_CLI_PKG_DATA)
            {
                Logger.LogError("Send.PackError. buf=" + buf.ToString() + "nSize=" + nSize.ToString(), LogLevel.Normal, Predefine.LOG_FILETER_TCP);
                return;
            }

            tCache cache;
            cache.nSize = nSize;
            cache.buffer = buf;

            lock (m_ThreadSafeQueue)
            {
                m_ThreadSafeQueue.Enqueue(cache);
            }

            Logger.Log("send package time", LogLevel.Normal, Predefine.LOG_FILETER_TCP);
        }

        protected override void Main()
        {
            while (IsTerminateFlagSet() == false)
            {
                if (m_ThreadSafeQueue.Count <= 0)
                {
                    System.Threading.Thread.Sleep(5);
                    continue;
                }

                // The lock is held through the write and flush, so a concurrent Send waits until
                // the current buffer is written.
                lock (m_ThreadSafeQueue)
                {
                    tCache cache = (tCache)m_ThreadSafeQueue.Dequeue();
                    NetStream.Write(cache.buffer, 0, cache.nSize);
                    NetStream.Flush();
                }
            }
        }
    }
}
