// Stand-in for kcp-csharp (KCP.v2.UdpSocket): one message per UDP datagram, headed by the 4-byte little-endian conv.
using System;
using System.Net;
using System.Net.Sockets;

namespace KCP.v2
{
	/// <summary>Sends each message as one datagram and hands each datagram of its conv to the handler, from Update.</summary>
	public class UdpSocket
	{
		private readonly Action<byte[]> m_Handler;
		private Socket m_Socket;
		private uint m_Conv;
		private readonly byte[] m_RecvBuf = new byte[65536];

		public UdpSocket(Action<byte[]> handler) { m_Handler = handler; }

		public bool IsConnected { get; private set; }

		public void Connect(string host, ushort port, uint conv)
		{
			Close();
			IPAddress addr;
			if (!IPAddress.TryParse(host, out addr)) addr = Dns.GetHostAddresses(host)[0];
			m_Socket = new Socket(addr.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
			m_Socket.Connect(new IPEndPoint(addr, port));
			m_Conv = conv;
			IsConnected = true;
		}

		public void Send(byte[] data)
		{
			if (!IsConnected) return;
			byte[] pkt = new byte[data.Length + 4];
			pkt[0] = (byte)m_Conv; pkt[1] = (byte)(m_Conv >> 8); pkt[2] = (byte)(m_Conv >> 16); pkt[3] = (byte)(m_Conv >> 24);
			Buffer.BlockCopy(data, 0, pkt, 4, data.Length);
			try { m_Socket.Send(pkt); }
			catch (SocketException) { }
		}

		/// <summary>Delivers every datagram waiting on the socket; a lost or refused datagram is dropped, as UDP does.</summary>
		public void Update()
		{
			if (!IsConnected) return;
			try
			{
				while (m_Socket.Available > 0)
				{
					int n = m_Socket.Receive(m_RecvBuf);
					if (n < 4) continue;
					uint conv = (uint)(m_RecvBuf[0] | m_RecvBuf[1] << 8 | m_RecvBuf[2] << 16 | m_RecvBuf[3] << 24);
					if (conv != m_Conv) continue;
					byte[] msg = new byte[n - 4];
					Buffer.BlockCopy(m_RecvBuf, 4, msg, 0, msg.Length);
					m_Handler(msg);
				}
			}
			catch (SocketException) { }
		}

		public void Close()
		{
			IsConnected = false;
			if (m_Socket != null) { m_Socket.Close(); m_Socket = null; }
		}
	}
}
