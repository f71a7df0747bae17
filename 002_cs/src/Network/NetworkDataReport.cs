/*
 * Counts received packets and their sizes while enabled and, once per elapsed second, broadcasts
 * the count, average size and largest size under the message type given to the constructor. Update
 * drives the one-second window and ReceivePackage feeds it.
 */
using System;
using UnityEngine;

namespace Network
{
    public class NetworkDataReport
    {
        public NetworkDataReport(string msgType)
        {
            m_msgType = msgType;
        }

        // 开关
        public bool Enabled { get; set; }

        // 初始化
        public void Initialize()
        {

        }

        // 反初始化
        public void Uninitialize()
        {

        }

        // 刷新
        public void Update(float detalTime)
        {
            if (Enabled)
            {
                m_lastTime += detalTime;
                // The leftover time over one second carries into the next window.
                if (m_lastTime > 1)
                {
                    if (m_packageCount > 0)
                    {
                        // Example: packets of 100, 200 and 301 bytes give count 3, integer average
                        // 601/3 = 200 and max 301.
                        Messenger.Broadcast(m_msgType, m_packageCount, m_packageSize/m_packageCount, m_packageMaxSize);
                    }
                    else
                    {
                        Messenger.Broadcast(m_msgType, 0, 0, 0);
                    }
                    m_lastTime -= 1;
                    m_packageCount = 0;
                    m_packageSize = 0;
                    m_packageMaxSize = 0;
                }
            }
            else
            {
                // While disabled, all counters stay at zero, so a new window starts fresh when the
                // report is enabled again.
                m_lastTime = 0;
                m_packageCount = 0;
                m_packageSize = 0;
                m_packageMaxSize = 0;
            }
        }

        public void ReceivePackage(Byte[] pData)
        {
            // Packets are counted only while enabled.
            if (!Enabled)
            {
                return;
            }
            var packageSize = pData.Length;
            m_packageCount++;
            m_packageSize += pData.Length;
            if (m_packageMaxSize < pData.Length)
            {
                m_packageMaxSize = packageSize;
            }
        }

        private float m_lastTime;
        private int m_packageCount;
        private int m_packageSize;
        private int m_packageMaxSize;

        private string m_msgType;

    }
}
