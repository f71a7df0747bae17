using System.Collections;

namespace Network
{
    public delegate void DelegateOnChnlConnect(bool bSuccess, int nCode);
    public delegate void DelegateOnChnlClose(int nCode);

    /// <summary>
    /// A socket channel as NetChnl and MsgInfo use it. Connect is not part of it because its
    /// arguments differ between TCP and UDP.
    /// </summary>
    public interface IChnl
    {
        string LogTag { set; }
        DelegateOnChnlConnect OnChnlConnect { get; set; }
        DelegateOnChnlClose OnChnlClose { get; set; }

        void Initialize();
        void UnInitialize();
        void Update();
        void Disconnect();
        bool IsConnected();
        bool IsConnecting();
        bool IsClosed();
        bool SendData(byte[] buf, int nSize);
        Queue GetRecvMsgQueue();
    }
}
