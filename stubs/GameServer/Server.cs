// Stand-in for the game's servers: directory, business and PvP server in one process on 127.0.0.1, speaking the client's framing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Network;
using ProtoBuf;

namespace GameServer
{
	/// <summary>
	/// One TCP port serves the directory and the business roles (the directory reply names this port).
	/// Every request gets a reply on cmd+1 with the request's sequence id and status 0, except 20609.
	/// </summary>
	public partial class Server
	{
		public const int DefaultPort = 11584;
		public const string Host = "127.0.0.1";

		readonly TcpListener m_listener;
		readonly List<Session> m_sessions = new List<Session>();
		readonly Dictionary<uint, Func<Peer, byte[], object>> m_handlers = new Dictionary<uint, Func<Peer, byte[], object>>();
		readonly Dictionary<uint, Type> m_replyTypes;
		readonly Dictionary<uint, int> m_answered = new Dictionary<uint, int>();
		volatile bool m_running;

		/// <summary>Everything the handlers read or write is guarded by this lock.</summary>
		internal readonly object Lock = new object();

		public int Port { get; private set; }
		/// <summary>Resource version the boot call publishes: that of the files shipped with the game (no newer ones).</summary>
		public int ResourceVersion = ShippedResourceVersion();
		/// <summary>Logs each request it answers.</summary>
		public bool Verbose;

		readonly int m_requestedPort;

		public Server(int port)
		{
			m_requestedPort = port;
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_replyTypes = BuildReplyTypes();
			RegisterHandlers();
		}

		public void Start()
		{
			m_listener.Start();
			Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
			m_running = true;
			StartUdp();
			StartHttp();
			new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer.Accept" }.Start();
			StartPvp();
			Log("listening on " + Host + ":" + Port);
		}

		public void Stop()
		{
			m_running = false;
			m_listener.Stop();
			if (m_udp != null) m_udp.Close();
			m_http.Close();
			StopPvp();
			lock (m_sessions)
			{
				foreach (Session s in m_sessions) s.Close();
				m_sessions.Clear();
			}
		}

		/// <summary>How many requests with this cmd id have been answered.</summary>
		public int Answered(uint cmdId)
		{
			lock (m_answered)
			{
				int n;
				return m_answered.TryGetValue(cmdId, out n) ? n : 0;
			}
		}

		HttpListener m_http;
		/// <summary>The loopback HTTP address of what the server hands out: recordings (/replay), resources (/HotResource/) and gift codes (/cdkey_2/).</summary>
		public string HttpRoot { get; private set; }

		/// <summary>On the port after the server's own (a free one when that was left to the system).</summary>
		void StartHttp()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, m_requestedPort == 0 ? 0 : m_requestedPort + 1);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			HttpRoot = "http://" + Host + ":" + port;
			m_http = new HttpListener();
			m_http.Prefixes.Add(HttpRoot + "/");
			m_http.Start();
			new Thread(HttpLoop) { IsBackground = true, Name = "GameServer.Http" }.Start();
		}

		void HttpLoop()
		{
			while (m_http.IsListening)
			{
				HttpListenerContext c;
				try { c = m_http.GetContext(); }
				catch (Exception) { break; }
				try
				{
					if (c.Request.Url.AbsolutePath.StartsWith("/replay")) ServeReplay(c);
					else if (c.Request.Url.AbsolutePath.StartsWith("/HotResource/")) ServeResource(c);
					else if (c.Request.Url.AbsolutePath.StartsWith("/cdkey_2/")) ServeGiftCode(c);
					else c.Response.StatusCode = 404;
					c.Response.Close();
				}
				catch (Exception e) { Log("http error: " + e.Message); }
			}
		}

		void AcceptLoop()
		{
			while (m_running)
			{
				TcpClient client;
				try { client = m_listener.AcceptTcpClient(); }
				catch (Exception) { break; }
				Session s = new Session(this, client);
				lock (m_sessions) m_sessions.Add(s);
				new Thread(s.Run) { IsBackground = true, Name = "GameServer.Session" }.Start();
			}
		}

		internal void Closed(Session s)
		{
			lock (m_sessions) m_sessions.Remove(s);
		}

		internal void Handle(Peer s, uint cmd, uint seq, byte[] body)
		{
			if (cmd == (uint)cs.EnmCmdID.CS_CMD_PVP_REQ)
			{
				// Lockstep commands expect no reply.
				lock (Lock) PvpCommand(s, body);
				return;
			}
			object reply;
			Func<Peer, byte[], object> handler;
			cs.CSPKGBody_S2C_Common common = null;
			Refusal refusal = null;
			lock (Lock)
			{
				byte[] before = s.Player != null ? Serialize(s.Player.Base) : null;
				try { reply = m_handlers.TryGetValue(cmd, out handler) ? handler(s, body) : NewReply(cmd + 1); }
				catch (Refusal r)
				{
					// The player can't have it (too few resources, locked...): the plain reply under the status the client checks.
					reply = NewReply(cmd + 1);
					refusal = r;
				}
				catch (Exception e)
				{
					// E.g. a player's request on a channel that has not logged in: the plain reply under the server's error status.
					Log("request " + cmd + " failed: " + e.Message);
					reply = NewReply(cmd + 1);
					refusal = new Refusal(cs.EnmStatusCode.ENM_STATUS_CODE_SERVER);
				}
				// The player's base info (currencies, level...) rides along with the reply that changed it.
				if (before != null && s.Player != null && !System.Linq.Enumerable.SequenceEqual(before, Serialize(s.Player.Base)))
					common = new cs.CSPKGBody_S2C_Common { baseInfo = s.Player.Base };
				// So do the player's units when this channel hasn't had them as they are (Handlers.Army.cs).
				System.Collections.Generic.List<cs.PlayerUnit> units = s.Player != null ? UnitsToSend(s) : null;
				if (units != null) (common = common ?? new cs.CSPKGBody_S2C_Common { baseInfo = s.Player.Base }).unitList.AddRange(units);
			}
			s.Send(cmd + 1, seq, reply as byte[] ?? Serialize(reply), common, refusal);
			if (Verbose) Log((cs.EnmCmdID)cmd + (refusal != null ? " refused (" + refusal.Status + ")" : " answered") + (s.Player != null ? " for player " + s.Player.Id : ""));
			lock (m_answered)
			{
				int n;
				m_answered.TryGetValue(cmd, out n);
				m_answered[cmd] = n + 1;
			}
		}

		static int ShippedResourceVersion()
		{
			string f = Path.Combine(AppContext.BaseDirectory, "ResVersion");
			int v;
			return File.Exists(f) && int.TryParse(File.ReadAllText(f).Trim(), out v) ? v : 0;
		}

		internal static void Log(string msg)
		{
			Console.WriteLine("[GameServer] " + msg);
		}

		// ---------------------------------------------------------------------------------------
		// Reply classes: the reply id's EnmCmdID name matches the class name (CS_GET_BASEINFO_RES ->
		// CSGetBaseInfoRes) once case, underscores and the CS prefix are set aside.

		static readonly Dictionary<uint, Type> ReplyOverrides = new Dictionary<uint, Type>
		{
			{ (uint)cs.EnmCmdID.CS_RELOGIN_RES, typeof(cs.CSLoginRes) },
			{ (uint)cs.EnmCmdID.CS_PUSH_QUESTDATA_RES, typeof(cs.CSGetQuestRewardRes) },
			{ (uint)cs.EnmCmdID.CS_BATTLE_REVENGE_RES, typeof(cs.CSBatteRevengeRes) },
			{ (uint)cs.EnmCmdID.CS_ALLIANCE_INFO_RES, typeof(cs.CSGetAllianceInfoRes) },
			{ (uint)cs.EnmCmdID.CS_GET_BUY_DENFENCE_RES, typeof(cs.CSSGetBuyDenfenceRes) },
			{ (uint)cs.EnmCmdID.CS_PVP_GET_PLAYER_DATA_RES, typeof(cs.CSGetPvPPlayerBaseInfoRes) },
		};

		static string Key(string name)
		{
			string k = name.Replace("_", "").ToUpperInvariant();
			return k.StartsWith("CS") ? k.Substring(2) : k;
		}

		static Dictionary<uint, Type> BuildReplyTypes()
		{
			Dictionary<string, Type> byKey = new Dictionary<string, Type>();
			foreach (Type t in typeof(cs.CSPkgHead).Assembly.GetTypes())
			{
				if (t.Namespace == "cs" && t.IsClass && typeof(IExtensible).IsAssignableFrom(t))
					byKey[Key(t.Name)] = t;
			}
			Dictionary<uint, Type> map = new Dictionary<uint, Type>();
			foreach (cs.EnmCmdID id in Enum.GetValues(typeof(cs.EnmCmdID)))
			{
				Type t;
				if (byKey.TryGetValue(Key(id.ToString()), out t))
					map[(uint)id] = t;
			}
			foreach (var o in ReplyOverrides) map[o.Key] = o.Value;
			return map;
		}

		/// <summary>The reply class for this id, with its messages and lists made, or null if it has none.</summary>
		internal object NewReply(uint replyId)
		{
			Type t;
			return m_replyTypes.TryGetValue(replyId, out t) ? Fill(Activator.CreateInstance(t), 0) : null;
		}

		static object Fill(object o, int depth)
		{
			foreach (var p in o.GetType().GetProperties())
			{
				if (!p.CanWrite || !p.IsDefined(typeof(ProtoMemberAttribute), false)) continue;
				Type t = p.PropertyType;
				object v = p.GetValue(o, null);
				if (t == typeof(string) && v == null) p.SetValue(o, "", null);
				else if (t.IsEnum && !Enum.IsDefined(t, v)) p.SetValue(o, Enum.GetValues(t).GetValue(0), null);
				else if (v == null && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null && depth < 3 &&
					(typeof(IExtensible).IsAssignableFrom(t) || t.IsGenericType))
					p.SetValue(o, Fill(Activator.CreateInstance(t), depth + 1), null);
			}
			return o;
		}

		internal static byte[] Serialize(object msg)
		{
			if (msg == null) return new byte[0];
			using (MemoryStream ms = new MemoryStream())
			{
				Serializer.NonGeneric.Serialize(ms, msg);
				return ms.ToArray();
			}
		}
	}

	/// <summary>Thrown by a handler that refuses a request: the reply goes back under this status and message.</summary>
	class Refusal : Exception
	{
		public readonly cs.EnmStatusCode Status;
		public Refusal(cs.EnmStatusCode status, string message = null) : base(message ?? "") { Status = status; }

		/// <summary>The reply's frame (length, then CSPKG) with this status and message in its head.</summary>
		public byte[] Into(byte[] frame)
		{
			cs.CSPKG pkg = PackCodec.Deserialize<cs.CSPKG>(frame.AsSpan(4).ToArray());
			pkg.Head.RetCode = (uint)Status;
			pkg.Head.ErrMessage = Message;
			ByteBuffer buf = new ByteBuffer();
			buf.WriteNetBytes(PackCodec.Serialize(pkg));
			return buf.ToBytes();
		}
	}

	/// <summary>A client channel: it takes requests through the client's own PackCodec and sends replies and pushes.</summary>
	abstract class Peer
	{
		protected readonly PackCodec m_codec = new PackCodec();
		public Player Player;
		/// <summary>Installed once the login reply (sent under the default key) is out.</summary>
		public byte[] PendingKey;

		/// <summary>Sends a reply (seq = request's) or a push (seq 0) of the message bytes; a refused one with its status.</summary>
		public void Send(uint cmd, uint seq, byte[] msg, cs.CSPKGBody_S2C_Common common = null, Refusal refusal = null)
		{
			cs.CSPKGBody_S2C body = new cs.CSPKGBody_S2C();
			body.Body = msg ?? new byte[0];
			body.CommonData = common;
			lock (m_codec)
			{
				byte[] frame = m_codec.PackData(new CmdPack(cmd, seq, PackCodec.Serialize(body)), string.Empty).ToBytes();
				Write(refusal != null ? refusal.Into(frame) : frame);
				if (PendingKey != null)
				{
					m_codec.SetSecretKey(PendingKey);
					PendingKey = null;
				}
			}
		}

		/// <summary>Writes one frame: 4-byte big-endian length, then the CSPKG.</summary>
		protected abstract void Write(byte[] frame);
	}

	/// <summary>One TCP connection.</summary>
	class Session : Peer
	{
		readonly Server m_server;
		readonly TcpClient m_client;
		readonly NetworkStream m_stream;

		public Session(Server server, TcpClient client)
		{
			m_server = server;
			m_client = client;
			m_client.NoDelay = true;
			m_stream = client.GetStream();
		}

		public void Run()
		{
			byte[] head = new byte[4];
			try
			{
				while (ReadFull(head, 4))
				{
					int n = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 0));
					if (n < 0 || n > 65532) break;
					byte[] data = new byte[n];
					if (!ReadFull(data, n)) break;
					cs.CSPKG pkg;
					lock (m_codec) pkg = m_codec.UnPackData(data);
					if (pkg == null) continue;
					m_server.Handle(this, pkg.Head.CmdID, pkg.Head.MsgSeqID, pkg.Body ?? new byte[0]);
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException) && !(e is ObjectDisposedException)) Server.Log("session error: " + e);
			}
			Close();
			m_server.Closed(this);
		}

		bool ReadFull(byte[] buf, int n)
		{
			int got = 0;
			while (got < n)
			{
				int r = m_stream.Read(buf, got, n - got);
				if (r <= 0) return false;
				got += r;
			}
			return true;
		}

		protected override void Write(byte[] frame)
		{
			try { m_stream.Write(frame, 0, frame.Length); }
			catch (Exception) { Close(); }
		}

		public void Close()
		{
			try { m_client.Close(); } catch (Exception) { }
		}
	}
}
