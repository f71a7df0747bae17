/*
 * Keeps pending MsgInfo messages in one ordered list, with index 0 as the front. Messages can be
 * added at the back, in priority order or at the front, moved as a block to the head of another
 * queue, and found by command ID or sequence ID. GiveupTimeoutMsgWithTimeout drops entries flagged
 * bGiveupIfTimeout, firing each one's callback with a client-timeout status.
 * CheckAllTimeoutWithoutGiveupMsg reports whether every entry without that flag has expired.
 * Entries removed by Cancel or by a timeout go back to MsgInfoPool, while Pop and PopSeqID hand
 * the entry to the caller instead.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class PackCacheQueue
    {
        public PackCacheQueue()
        {

        }

        /// <summary>
        /// Order here is send order; Pop, Peek and IsExclusiveing read the ends of this list.
        /// </summary>
        private List<MsgInfo> m_list = new List<MsgInfo>();

        //tmpData在Giveup超时消息时缓存，用以降低array new的频率
        private Dictionary<string, object> m_tData = new Dictionary<string, object>();

        /// <summary>
        /// Appends without looking at Prior, so it can leave the list out of priority order.
        /// </summary>
        public void Push_Back(MsgInfo info)
        {
            m_list.Add(info);
        }

        /// <summary>
        /// Linear scan; true as soon as any entry has this command ID.
        /// </summary>
        public bool Contain(uint cmdID)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (m_list[i].CmdId == cmdID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes every entry with this command ID and returns each one to the pool. The index
        /// only advances when nothing was removed, because RemoveAt shifts the next entry into the
        /// current slot.
        /// </summary>
        public void Cancel(uint cmdID, string logFilter)
        {
            int nIndex = 0;
            while (nIndex < m_list.Count)
            {
                if (m_list[nIndex].CmdId == cmdID)
                {
                    Logger.LogWarning("msg giveup manual!!! " + (cs.EnmCmdID)cmdID, LogLevel.INFO, logFilter);
                    Remove(nIndex);
                }
                else
                {
                    nIndex++;
                }
            }
        }

        /// <summary>
        /// Keeps the list in ascending Prior order if it already is, and an equal priority goes
        /// after the existing ones. For example, with priorities [1,5,5], a new 5 is appended at
        /// the end, while a new 3 stops at i=1 and gives [1,3,5,5]. If the fast path fails, the new
        /// Prior is below the last entry's, so the loop always finds a slot.
        /// </summary>
        public void Push_Prior(MsgInfo info, string logFilter)
        {
            if (m_list.Count == 0 || info.Prior >= m_list[m_list.Count - 1].Prior)
            {
                m_list.Add(info);
                return;
            }

            for (int i = 0; i < m_list.Count; i++)
            {
                if (info.Prior < m_list[i].Prior)
                {
                    m_list.Insert(i, info);
                    Logger.Log("msg insert to index: " + i, LogLevel.INFO, logFilter);
                    break;
                }
            }
        }


        /// <summary>
        /// Puts the message ahead of everything, whatever its priority.
        /// </summary>
        public void Push_Front(MsgInfo info)
        {
            m_list.Insert(0, info);
        }

        /// <summary>
        /// InsertRange keeps the order of infos and places all of them before the existing entries.
        /// </summary>
        public void CopyToFront(List<MsgInfo> infos)
        {
            m_list.InsertRange(0, infos);
        }

        /// <summary>
        /// 将当前队列中的数据，移动到目标队列的首部，当前队列清空。（保持消息发送的优先级，比如互斥消息发送过程中，当前队列塞入的新消息不能被优先发送）
        /// </summary>
        public void MoveToFront(PackCacheQueue dst)
        {
            // Copies this queue's entries to the head of dst, then clears this list; InsertRange
            // copies the references, so clearing does not touch dst. For example, this [C,D] with
            // dst [A,B] gives dst [C,D,A,B].
            if (m_list.Count > 0)
            {
                dst.CopyToFront(m_list);
                m_list.Clear();
            }
        }

        public bool IsEmpty()
        {
            return m_list.Count == 0;
        }

        /// <summary>
        /// Removes the first entry with this sequence ID, or returns null if there is none; the
        /// entry is not returned to MsgInfoPool, so the caller owns it.
        /// </summary>
        public MsgInfo PopSeqID(uint seqID)
        {
            int nIndex = FindSeqID(seqID);
            MsgInfo tMsgInfo = null;

            if (nIndex != -1)
            {
                tMsgInfo = m_list[nIndex];
                m_list.RemoveAt(nIndex);
            }

            return tMsgInfo;
        }

        /// <summary>
        /// Returns null on an empty queue instead of throwing.
        /// </summary>
        public MsgInfo Pop()
        {
            if (m_list.Count > 0)
            {
                MsgInfo info = m_list[0];
                m_list.RemoveAt(0);
                return info;
            }
            return null;
        }

        /// <summary>
        /// Same as Pop but leaves the entry in place.
        /// </summary>
        public MsgInfo Peek()
        {
            if (m_list.Count > 0)
            {
                return m_list[0];
            }

            return null;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller change the queue.
        /// </summary>
        public List<MsgInfo> GetAll()
        {
            return m_list;
        }



        /// <summary>
        /// With bTimeout true, only entries whose IsTimeOut is true are considered; with false,
        /// every giveup-flagged entry is dropped whatever its age. Entries without the flag always
        /// stay.
        /// </summary>
        public void GiveupTimeoutMsgWithTimeout(bool bTimeout)
        {
            m_tData.Clear();

            // Read once, so every entry is compared against the same moment.
            float fCurTime = Time.realtimeSinceStartup;
            MsgInfo info = null;
            int nForEachIndex = 0;

            while (nForEachIndex < m_list.Count)
            {
                info = m_list[nForEachIndex];
                if (bTimeout && !info.IsTimeOut(fCurTime))
                {
                    nForEachIndex++;
                    continue;
                }

                if (info.bGiveupIfTimeout)
                {
                    Logger.LogWarning("time out!!! " + (cs.EnmCmdID)info.CmdId, LogLevel.INFO, Predefine.LOG_FILETER_TCP);
                    // The same key is overwritten on each drop, so the event carries only the last
                    // command given up.
                    m_tData["All"] = ((cs.EnmCmdID)(int)info.CmdId).ToString();
                    // The callback runs before Remove, while the entry is still in the list and
                    // not yet in the pool. Remove finds the entry by sequence ID, and the index is
                    // not advanced because the next entry shifts into this slot.
                    info.HandleCallBack(cs.EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT, null);
                    Remove(info);
                }
                else
                {
                    nForEachIndex++;
                }

            }

            // The analytics event is sent only if at least one message was dropped.
            if (m_tData.Count > 0)
            {
                TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.Proto_Giveup.ToString(), m_tData);
            }
        }

        /// <summary>
        /// True only when there is at least one entry without the giveup flag and all such entries
        /// have timed out; giveup-flagged entries are ignored. An empty queue, or one holding only
        /// giveup entries, gives false.
        /// </summary>
        public bool CheckAllTimeoutWithoutGiveupMsg()
        {
            int nSize = m_list.Count;
            float fCurTime = Time.realtimeSinceStartup;

            int nNoGiveupCount = 0;
            for (int i = 0; i < nSize; ++i)
            {
                if (!m_list[i].bGiveupIfTimeout)
                {
                    nNoGiveupCount++;
                    if (!m_list[i].IsTimeOut(fCurTime))
                    {
                        return false;
                    }
                }
            }

            return nNoGiveupCount > 0;
        }

        /// <summary>
        /// Returns early on an empty list without sending an event; the "All" key is overwritten in
        /// the loop, so only the last entry's command name is sent.
        /// </summary>
        public void LogAllTimeout()
        {
            if (m_list.Count <= 0)
            {
                return;
            }


            m_tData.Clear();

            for (int i = 0; i < m_list.Count; ++i)
            {
                m_tData["All"] = ((cs.EnmCmdID)(int)m_list[i].CmdId).ToString();
            }
            TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.Proto_Timeout.ToString(), m_tData);
        }

        /// <summary>
        /// Looks only at the last entry.
        /// </summary>
        public bool IsExclusiveing()
        {
            return m_list.Count > 0 && m_list[m_list.Count - 1].bExclusive;
        }

        /// <summary>
        /// Returns the entry to the pool and then removes it, so the caller must not use that entry
        /// afterwards.
        /// </summary>
        private void Remove(int nIndex)
        {
            MsgInfoPool.Delete(m_list[nIndex]);
            m_list.RemoveAt(nIndex);
        }

        /// <summary>
        /// Requires info to be present, since the index from FindSeqID is used as is.
        /// </summary>
        private void Remove(MsgInfo info)
        {
            Remove(FindSeqID(info.uSeqId));
        }

        /// <summary>
        /// Returns the index of the first entry with this sequence ID, or -1 if none.
        /// </summary>
        private int FindSeqID(uint uSeqID)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (uSeqID == m_list[i].uSeqId)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
