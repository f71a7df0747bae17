// Stand-in for the game's servers: ping, the GM console, logins that take an account over, notices, the map's Q&A, profile deletion and the files of a newer resource version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using cs;
using Network;
using SimpleJSON;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>The boot call's notices (GAME_SERVER_NOTICE): "at login|on the map"; none when empty.</summary>
		public string Notice = Environment.GetEnvironmentVariable("GAME_SERVER_NOTICE");

		/// <summary>The map's Q&amp;A (GAME_SERVER_QA): "title|content|link"; none when empty.</summary>
		public string QA = Environment.GetEnvironmentVariable("GAME_SERVER_QA");

		/// <summary>
		/// A newer resource version to publish (GAME_SERVER_RES): a folder with its ResVersion and the tables of that
		/// version, which this server serves on loopback HTTP. Without one it publishes the shipped version.
		/// </summary>
		public string ResourceDir = Environment.GetEnvironmentVariable("GAME_SERVER_RES");

		/// <summary>By account, the device token of its latest login.</summary>
		readonly Dictionary<string, string> m_loginTokens = new Dictionary<string, string>();

		partial void RegisterView()
		{
			On<CSPingReq>((uint)EnmCmdID.CS_PING_REQ, (s, req) => new CSPingRes { ClientTm = req.ClientTm });

			// A login takes the account over: the connection it had is dropped, and a relogin from another device refused.
			Func<Peer, byte[], object> login = m_handlers[(uint)EnmCmdID.CS_LOGIN_REQ], relogin = m_handlers[(uint)EnmCmdID.CS_RELOGIN_REQ];
			m_handlers[(uint)EnmCmdID.CS_LOGIN_REQ] = (s, body) =>
			{
				CSLoginReq req = PackCodec.Deserialize<CSLoginReq>(body);
				Player p;
				if (m_players.TryGetValue(req.PlayerAccount ?? "", out p) && p.Session != s && p.Session is Session)
					((Session)p.Session).Close();
				m_loginTokens[req.PlayerAccount ?? ""] = req.Token;
				return login(s, body);
			};
			m_handlers[(uint)EnmCmdID.CS_RELOGIN_REQ] = (s, body) =>
			{
				CSReloginReq req = PackCodec.Deserialize<CSReloginReq>(body);
				string token;
				if (m_loginTokens.TryGetValue(req.PlayerAccount ?? "", out token) && token != req.Token)
					throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_WRONG_SESSION, "Account logged in on another device");
				return relogin(s, body);
			};

			// GM console: "addmoney n" and "addhard n" change the player's gold and diamonds (not below 0); "addxp n" adds experience (the level follows playerlv).
			On<GmDebugReq>((uint)EnmCmdID.GM_DEBUG_REQ, (s, req) =>
			{
				int n;
				string action = (req.Action ?? "").ToLowerInvariant();
				if (action != "addmoney" && action != "addhard" && action != "addxp")
					throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_NOT_FOUND, "GM action not carried out: " + req.Action);
				if (!int.TryParse(req.Attr, out n))
					throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_PARAM_ERROR, "GM " + action + " takes a number");
				BaseInfoType b = s.Player.Base;
				if (action == "addmoney") b.PlayerMoney = Math.Max(0, b.PlayerMoney + n);
				else if (action == "addxp") Credit(s.Player, 1003, 0, n);
				else b.PlayerHardCurrency = Math.Max(0, b.PlayerHardCurrency + n);
				return new GmDebugRes { Type = action };
			});

			// The map's Q&A, as the server was started with it.
			On<CSGetQAInfoReq>((uint)EnmCmdID.CS_GET_QA_INFO_REQ, (s, req) =>
			{
				if (string.IsNullOrEmpty(QA)) return new CSGetQAInfoRes();
				string[] parts = QA.Split('|');
				return new CSGetQAInfoRes { QAInfo = new QAInfo { title = parts[0], content = parts.Length > 1 ? parts[1] : "", link = parts.Length > 2 ? parts[2] : "" } };
			});

			// The options' profile deletion (Debug/Delete): the player of that name (the asker where two share it) is forgotten; his account starts anew at its next login.
			Func<Peer, byte[], object> php = m_handlers[1];
			m_handlers[1] = (s, body) =>
			{
				CSPhpReq req = PackCodec.Deserialize<CSPhpReq>(body);
				if (req.Api != "Debug/Delete") return php(s, body);
				string name = JSON.Parse(req.Params)["name"].Value;
				Player p = null;
				foreach (Player other in m_players.Values)
					if (other.RoleState != 0 && other.Base.Name == name && (p == null || other == s.Player)) p = other;
				if (p == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_NOT_FOUND, "no player named '" + name + "'");
				m_players.Remove(p.Account);
				Log("player " + p.Id + " '" + name + "' of account '" + p.Account + "' deleted");
				return new CSPhpRes { Body = "{}" };
			};
		}

		/// <summary>The resource version the boot call publishes: ResourceDir's, else the shipped one.</summary>
		int PublishedVersion()
		{
			string f = string.IsNullOrEmpty(ResourceDir) ? null : Path.Combine(ResourceDir, "ResVersion");
			int v;
			return f != null && File.Exists(f) && int.TryParse(File.ReadAllText(f).Trim(), out v) ? v : ResourceVersion;
		}

		/// <summary>The boot call's "resourceHotdate": each file of the published version, with its md5 and address.</summary>
		string HotUpdateFiles()
		{
			JSONArray files = new JSONArray();
			if (string.IsNullOrEmpty(ResourceDir) || !Directory.Exists(ResourceDir)) return files.ToString();
			string root = HttpRoot + "/HotResource/";
			foreach (string f in Directory.GetFiles(ResourceDir))
			{
				string name = Path.GetFileName(f);
				if (name == "ResVersion" || name == "version") continue;
				JSONClass file = new JSONClass();
				file.Add("filename", new JSONData(name));
				file.Add("md5", new JSONData(Convert.ToHexString(MD5.HashData(File.ReadAllBytes(f))).ToLowerInvariant()));
				file.Add("download_url", new JSONData(root + Uri.EscapeDataString(name)));
				files.Add(file);
			}
			return files.ToString();
		}

		/// <summary>The boot call's notice fields: the login notice and the map's.</summary>
		string NoticeFields()
		{
			if (string.IsNullOrEmpty(Notice)) return "\"isPopNotice\":false";
			string[] parts = Notice.Split('|');
			JSONArray notices = new JSONArray();
			for (int i = 0; i < 2; i++)
			{
				JSONClass n = new JSONClass();
				n.Add("content", new JSONData(i < parts.Length ? parts[i] : ""));
				notices.Add(n);
			}
			return "\"isPopNotice\":true,\"noticeContent\":" + notices.ToString();
		}

		/// <summary>A request under /HotResource/ of the server's loopback HTTP (Server.cs): a file of ResourceDir.</summary>
		void ServeResource(HttpListenerContext c)
		{
			string name = Path.GetFileName(Uri.UnescapeDataString(c.Request.Url.AbsolutePath));
			string file = string.IsNullOrEmpty(ResourceDir) ? null : Path.Combine(ResourceDir, name);
			if (name.Length > 0 && file != null && File.Exists(file))
			{
				byte[] data = File.ReadAllBytes(file);
				c.Response.ContentLength64 = data.Length;
				c.Response.OutputStream.Write(data, 0, data.Length);
				Log("served " + name);
			}
			else c.Response.StatusCode = 404;
		}
	}
}
