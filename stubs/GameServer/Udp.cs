// Stand-in for the game's servers: the PvP channel over UDP, as the client's KCP stand-in speaks it (one message a datagram, headed by the 4-byte little-endian conv).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using cs;
using Network;

namespace GameServer
{
	/// <summary>One player's PvP channel: conv = player id; it stays under the default key.</summary>
	class UdpPeer : Peer
	{
		readonly Socket m_socket;
		readonly uint m_conv;
		public EndPoint Remote;

		public UdpPeer(Socket socket, uint conv)
		{
			m_socket = socket;
			m_conv = conv;
		}

		public CSPKG Unpack(byte[] data)
		{
			lock (m_codec) return m_codec.UnPackData(data);
		}

		/// <summary>The client reads the CSPKG without the length in front.</summary>
		protected override void Write(byte[] frame)
		{
			if (Remote == null) return;
			byte[] pkt = new byte[frame.Length];
			BitConverter.GetBytes(m_conv).CopyTo(pkt, 0);
			Buffer.BlockCopy(frame, 4, pkt, 4, frame.Length - 4);
			try { m_socket.SendTo(pkt, Remote); }
			catch (SocketException) { }
		}
	}

	public partial class Server
	{
		Socket m_udp;
		readonly Dictionary<uint, UdpPeer> m_udpPeers = new Dictionary<uint, UdpPeer>();

		void StartUdp()
		{
			m_udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			m_udp.Bind(new IPEndPoint(IPAddress.Loopback, Port));
			new Thread(UdpLoop) { IsBackground = true, Name = "GameServer.Udp" }.Start();

			On<CSGetUdpInfoReq>((uint)EnmCmdID.CS_GET_UDP_INFO_REQ, (s, req) =>
			{
				uint conv = (uint)s.Player.Id;
				m_udpPeers[conv] = new UdpPeer(m_udp, conv) { Player = s.Player };
				return new CSGetUdpInfoRes { IP = Host, Port = Port, ConndIdx = (int)conv };
			});
			On<CSLoginUdpReq>((uint)EnmCmdID.CS_LOGIN_UDP_REQ, (s, req) =>
			{
				s.Player.Udp = s;
				return null;
			});
			On<CSLogoutUdpReq>((uint)EnmCmdID.CS_LOGOUT_UDP_REQ, (s, req) =>
			{
				s.Player.Udp = null;
				m_udpPeers.Remove((uint)s.Player.Id);
				return null;
			});
		}

		void UdpLoop()
		{
			byte[] buf = new byte[65536];
			while (m_running)
			{
				EndPoint from = new IPEndPoint(IPAddress.Any, 0);
				int n;
				try { n = m_udp.ReceiveFrom(buf, ref from); }
				catch (SocketException) { continue; }
				catch (ObjectDisposedException) { break; }
				if (n < 8) continue;
				UdpPeer peer;
				lock (Lock)
				{
					if (!m_udpPeers.TryGetValue(BitConverter.ToUInt32(buf, 0), out peer)) continue;
				}
				peer.Remote = from;
				// The client's messages come with the TCP length in front; take the CSPKG alone.
				int off = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buf, 4)) == n - 8 ? 8 : 4;
				byte[] data = new byte[n - off];
				Buffer.BlockCopy(buf, off, data, 0, data.Length);
				try
				{
					CSPKG pkg = peer.Unpack(data);
					if (pkg != null) Handle(peer, pkg.Head.CmdID, pkg.Head.MsgSeqID, pkg.Body ?? new byte[0]);
				}
				catch (Exception e) { Log("udp error: " + e.Message); }
			}
		}
	}
}
