/*
 * Keeps one multicast delegate per push command id and invokes it when a push arrives. An add
 * whose callback is already in that id's list does nothing, a remove that empties a list drops the
 * id, and a push whose id has no entry is only logged as a warning.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Network
{
    /// <summary>
    /// Push handlers by command id. A push reaches every handler added for its id, each once: the
    /// chat and alliance managers add theirs again each time the map opens.
    /// </summary>
    public class Broadcast
    {
        private Dictionary<uint, CMsgDelegate> m_handlers = new Dictionary<uint, CMsgDelegate>();

        public void AddBroadcastEventHander(uint cmdId, CMsgDelegate callback)
        {
            CMsgDelegate handlers;
            m_handlers.TryGetValue(cmdId, out handlers);
            // Delegate equality means same method and same target, so the same instance adding
            // again is skipped. When the id is absent handlers is null, and null + callback yields
            // callback alone.
            if (handlers != null && System.Array.IndexOf(handlers.GetInvocationList(), callback) >= 0) return;
            m_handlers[cmdId] = handlers + callback;
        }

        public void RemoveBroadcastEventHander(uint cmdId, CMsgDelegate callback)
        {
            CMsgDelegate handlers;
            if (m_handlers.TryGetValue(cmdId, out handlers))
            {
                handlers -= callback;
                // Dropping the emptied id sends later pushes for it to the warning branch in
                // DispatchMsg.
                if (handlers == null)
                {
                    m_handlers.Remove(cmdId);
                }
                else
                {
                    m_handlers[cmdId] = handlers;
                }
            }
        }

        public void DispatchMsg(uint cmdId, byte[] body)
        {
            CMsgDelegate handlers;
            if (m_handlers.TryGetValue(cmdId, out handlers))
            {
                // Sequence 0 and a null request body are how callbacks tell a push from a reply.
                handlers(cmdId, 0, cs.EnmStatusCode.ENM_STATUS_CODE_SUCC, body, null);
            }
            else
            {
                Logger.LogWarning("no handler for push " + (cs.EnmCmdID)cmdId, LogLevel.Normal, Predefine.LOG_FILETER_TCP);
            }
        }
    }
}
