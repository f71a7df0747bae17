using System.Collections.Generic;

namespace Network
{
    /// <summary>
    /// Reuses MsgInfo records. A record given to Delete must no longer be referenced.
    /// </summary>
    public static class MsgInfoPool
    {
        private static Stack<MsgInfo> s_pool = new Stack<MsgInfo>();

        public static MsgInfo New(uint seqId, uint cmdId, byte[] body, CMsgDelegate callback, float timeout, string logInfo)
        {
            MsgInfo info = s_pool.Count > 0 ? s_pool.Pop() : new MsgInfo();
            info.Set(seqId, cmdId, body, callback, timeout, logInfo);
            return info;
        }

        public static void Delete(MsgInfo info)
        {
            if (info == null)
            {
                return;
            }
            info.Clear();
            s_pool.Push(info);
        }
    }
}
