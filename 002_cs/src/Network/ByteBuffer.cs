using System.IO;
using System.Net;

namespace Network
{
    /// <summary>
    /// Bytes to send. WriteNetBytes writes the frame's 4-byte big-endian length and then the bytes,
    /// which is what ReceiverThread splits on.
    /// </summary>
    public class ByteBuffer
    {
        private MemoryStream m_stream = new MemoryStream();

        public void WriteNetBytes(byte[] bytes)
        {
            WriteInt(bytes.Length);
            m_stream.Write(bytes, 0, bytes.Length);
        }

        public void WriteInt(int value)
        {
            byte[] b = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
            m_stream.Write(b, 0, b.Length);
        }

        public int Length
        {
            get { return (int)m_stream.Length; }
        }

        public byte[] ToBytes()
        {
            return m_stream.ToArray();
        }
    }
}
