using cs;

namespace Network
{
    /// <summary>
    /// Reply or push callback. cmdId is the request's command id (the push's for a push), uSeqID is
    /// 0 for a push, SendMsg is the request body as sent (null for a push).
    /// </summary>
    public delegate void CMsgDelegate(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg);

    public delegate void ConnectionCallback();

    /// <summary>
    /// Every received frame, before it is dispatched.
    /// </summary>
    public delegate void ReceiveCallback(byte[] pData);
}
