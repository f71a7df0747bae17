// Stand-in for the game's servers: combat reports of the battles fought (10611, 19011), their recordings uploaded to and served from a loopback address (19009), revenge (10617), a player's PvP record (20625) and the PvP points shop (11107).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using cs;
using dataconfig;
using Network;

namespace GameServer
{
	/// <summary>One battle as both sides' reports show it; Result is the attacker's (1 won, 0 lost).</summary>
	class Report
	{
		public string BattleId;
		public Player Attacker, Defender;
		public int DefenderId;
		public int Result;
		public string Rank = "";
		public DateTime Time = DateTime.UtcNow;
		public CSBRAward Award = new CSBRAward();
		public CSBattleReportSourceData Source = new CSBattleReportSourceData();
		/// <summary>0 open to revenge, 1 avenged, 2 revenge lost, 3 none (PvP).</summary>
		public int RevengeStatus;
		public bool Ended;
		public byte[] Replay;
		public int ReplayVersion;
	}

	/// <summary>A player's PvP standing (20625).</summary>
	class PvpRecord
	{
		public int Points, Wins, Battles, Streak, LongestWin;
	}

	public partial class Server
	{
		readonly List<Report> m_reports = new List<Report>();
		readonly Dictionary<int, PvpRecord> m_pvp = new Dictionary<int, PvpRecord>();
		/// <summary>When each player last fetched its reports (19011 tells of newer ones).</summary>
		readonly Dictionary<int, DateTime> m_reportsSeen = new Dictionary<int, DateTime>();
		int m_nextBattle = 1;
		static readonly string[] RevengeStates = { "revenge open", "avenged", "revenge lost", "no revenge" };

		/// <summary>Where clients upload recordings (the boot reply's BattleRecordURL) and download them from.</summary>
		public string ReplayUrl { get { return HttpRoot + "/replay"; } }

		PvpRecord Pvp(Player p)
		{
			PvpRecord r;
			if (!m_pvp.TryGetValue(p.Id, out r)) m_pvp[p.Id] = r = new PvpRecord();
			return r;
		}

		Report FindReport(string battleId)
		{
			return string.IsNullOrEmpty(battleId) ? null : m_reports.Find(r => r.BattleId == battleId);
		}

		partial void RegisterReports()
		{
			// The landing (10621) opens a battle against the defender; its award (10607) ends it.
			Func<Peer, byte[], object> land = Handler((uint)EnmCmdID.CS_START_LAND_REQ), award = Handler((uint)EnmCmdID.CS_BATTLE_AWARD_REQ), pvpEnd = Handler((uint)EnmCmdID.CS_PVP_END_REQ), buy = Handler((uint)EnmCmdID.CS_SHOPPVP_BUY_REQ);
			m_handlers[(uint)EnmCmdID.CS_START_LAND_REQ] = (s, body) =>
			{
				CSStartLandRes res = (CSStartLandRes)land(s, body);
				CSStartLandReq req = PackCodec.Deserialize<CSStartLandReq>(body);
				if (string.IsNullOrEmpty(res.BattleId)) res.BattleId = "b" + m_nextBattle++;
				if (req.IsGuidance == 0)
					m_reports.Add(new Report { BattleId = res.BattleId, Attacker = s.Player, DefenderId = req.DefenderPlayerID, Defender = PlayerById(req.DefenderPlayerID) });
				return res;
			};
			m_handlers[(uint)EnmCmdID.CS_BATTLE_AWARD_REQ] = (s, body) =>
			{
				CSBattleAwardRes res = (CSBattleAwardRes)award(s, body);
				CSBattleAwardReq req = PackCodec.Deserialize<CSBattleAwardReq>(body);
				Report r = FindReport(req.BattleId);
				if (r != null && r.Attacker == s.Player && !r.Ended)
				{
					r.Ended = true;
					r.Time = DateTime.UtcNow;
					r.Result = res.IsWin ? 1 : 0;
					r.Rank = res.BattleRank ?? "";
					if (req.BRSD != null) r.Source = req.BRSD;
					r.Award.CountElo = res.AwardElo;
					r.Award.CountExp = res.AwardExp;
					foreach (Resource got in res.ResourceAward)
					{
						if (got.ResType == EnmCurrencyType.GOLD) r.Award.CountMoney += got.Num;
						else if (got.ResType == EnmCurrencyType.STONE) r.Award.CountAlloy += got.Num;
						else if (got.ResType == EnmCurrencyType.STEEL) r.Award.CountDye += got.Num;
					}
					// A revenge battle settles the defence report it answers.
					Report avenged = FindReport(req.RevengeBattleId);
					if (avenged != null && avenged.Defender == s.Player && avenged.RevengeStatus == 0) avenged.RevengeStatus = r.Result == 1 ? 1 : 2;
				}
				return res;
			};
			m_handlers[(uint)EnmCmdID.CS_PVP_END_REQ] = (s, body) =>
			{
				Room room = s.Player.Room;
				CSPVPEndRes res = (CSPVPEndRes)pvpEnd(s, body);
				if (room != null) PvpSettle(s.Player, room, PackCodec.Deserialize<CSPVPEndReq>(body), res);
				return res;
			};

			On<CSBattleReportReq>((uint)EnmCmdID.CS_BATTLE_REPORT_REQ, (s, req) =>
			{
				Player p = s.Player;
				m_reportsSeen[p.Id] = DateTime.UtcNow;
				CSBattleReportRes res = new CSBattleReportRes();
				bool defence = req.ReportType == 1;
				List<string> listed = new List<string>();
				// Type 1: the battles fought against the player; 2: those it fought. Newest first.
				for (int i = m_reports.Count - 1; i >= 0; i--)
				{
					Report r = m_reports[i];
					if (!r.Ended || (defence ? r.Defender : r.Attacker) != p) continue;
					Player other = defence ? r.Attacker : r.Defender;
					listed.Add(r.BattleId + " (" + (other != null ? other.Base.Name : "?") + ")" + (defence ? ", " + RevengeStates[r.RevengeStatus] : "") + (r.Replay != null ? ", recorded" : ""));
					res.BRPlayerInfo.Add(PlayerInfo(other, defence ? r.Attacker.Id : r.DefenderId));
					res.BRRelevantInfo.Add(new CSBRRelevantInfo
					{
						BattleId = r.BattleId, BRTime = (int)(DateTime.UtcNow - r.Time).TotalSeconds, BRProgress = r.Source.FinalPosition,
						BRResult = defence ? 1 - r.Result : r.Result, BRRank = r.Rank, RevengeStatus = defence ? r.RevengeStatus : 3,
					});
					res.BRAward.Add(r.Award);
					res.BRSD.Add(r.Source);
				}
				Log((defence ? "defence" : "attack") + " reports of player " + p.Id + ": " + (listed.Count == 0 ? "none" : string.Join("; ", listed)));
				return res;
			});
			On<CSInfoUpdateReq>((uint)EnmCmdID.CS_INFO_UPDATE_REQ, (s, req) =>
			{
				DateTime seen;
				m_reportsSeen.TryGetValue(s.Player.Id, out seen);
				bool fresh = m_reports.Exists(r => r.Ended && r.Time > seen && (r.Attacker == s.Player || r.Defender == s.Player));
				return new CSInfoUpdateRes { BattleReportIsUpdate = fresh ? 1 : 0 };
			});
			// The replay of a report's battle: its version and address once it was uploaded, else version 0 and no address.
			On<CSBattleCheckDownloadReq>((uint)EnmCmdID.CS_BATTLE_CHECK_DOWNLOAD_REQ, (s, req) =>
			{
				Report r = FindReport(req.BattleId);
				CSBattleCheckDownloadRes res = new CSBattleCheckDownloadRes();
				if (r != null && r.Replay != null)
				{
					res.BattleVersion = r.ReplayVersion;
					res.BattleUrl = ReplayUrl + "/" + Uri.EscapeDataString(r.BattleId);
				}
				Log("replay of battle " + req.BattleId + (res.BattleUrlSpecified ? ": version " + res.BattleVersion + " at " + res.BattleUrl : ": no recording"));
				return res;
			});
			// Revenge: on a player whose attack on this one is not yet answered; its territory, difficulty and AI pick the level.
			On<CSBatteRevengeReq>((uint)EnmCmdID.CS_BATTLE_REVENGE_REQ, (s, req) =>
			{
				CSBatteRevengeRes res = new CSBatteRevengeRes();
				Player target = PlayerById(req.PlayerID);
				if (target != null && m_reports.Exists(r => r.Ended && r.Defender == s.Player && r.Attacker == target && r.RevengeStatus == 0))
				{
					Area a = Area(target, Math.Max(1, target.Base.UnlockedTerritoryMaxID));
					res.Flag = 1;
					res.UnlockedMaxTerritoryID = a.Id;
					res.AreaDifficulty = a.Difficulty;
					res.AreaAI = a.Ai;
				}
				Log("revenge of player " + s.Player.Id + " on player " + req.PlayerID + (res.Flag == 1 ? " granted: area " + res.UnlockedMaxTerritoryID + ", difficulty " + res.AreaDifficulty + ", AI " + res.AreaAI : " refused: no defence report open to revenge"));
				return res;
			});

			On<CSGetPvPPlayerBaseInfoReq>((uint)EnmCmdID.CS_PVP_GET_PLAYER_DATA_REQ, (s, req) => PvpInfo(s.Player));
			// The PvP points shop: the row's price in diamonds (HD) or honour, then what it sells; goods the shipped table lacks go to the older handler.
			On<CSShoppvpBuyReq>((uint)EnmCmdID.CS_SHOPPVP_BUY_REQ, (s, req) =>
			{
				BaseInfoType b = s.Player.Base;
				shopPvp row = Table<shopPvpArray>("shopPvp").items.Find(r => r.goodsId == req.GoodsId);
				if (row == null) return buy(s, PackCodec.Serialize(req));
				bool diamonds = row.currency == "HD";
				if ((diamonds ? b.PlayerHardCurrency : b.PlayerHo) < row.price) return new CSShoppvpBuyRes { Status = 2 };
				if (row.identify == "SKILL" && Army(s.Player).Skills.ContainsKey(row.itemId)) return new CSShoppvpBuyRes { Status = 3 };
				if (diamonds) b.PlayerHardCurrency -= row.price;
				else b.PlayerHo -= row.price;
				BuildConfig hq = Config(1, Building(s.Player, 1).Level);
				switch (row.identify)
				{
					case "SKILL": Army(s.Player).Skills[row.itemId] = 1; break;
					case "HD": b.PlayerHardCurrency += row.count; break;
					case "HO": b.PlayerHo += row.count; break;
					case "GOLD": b.PlayerMoney += (hq != null ? hq.maxMoneyUnit : 0) * row.varA / 100 + row.varB; break;
					case "STONE": b.PlayerStone += (hq != null ? hq.maxStoneUnit : 0) * row.varA / 100 + row.varB; break;
					case "STEEL": b.PlayerSteel += (hq != null ? hq.maxSteelUnit : 0) * row.varA / 100 + row.varB; break;
				}
				return new CSShoppvpBuyRes { Status = 0 };
			});
		}

		/// <summary>The handler registered for cmd, or the plain reply.</summary>
		Func<Peer, byte[], object> Handler(uint cmd)
		{
			Func<Peer, byte[], object> h;
			return m_handlers.TryGetValue(cmd, out h) ? h : (s, body) => NewReply(cmd + 1);
		}

		static CSBRPlayerInfo PlayerInfo(Player p, int id)
		{
			if (p == null) return new CSBRPlayerInfo { PlayerID = id, PlayerName = "" };
			return new CSBRPlayerInfo { PlayerID = p.Id, PlayerName = p.Base.Name ?? "", PlayerColor = p.Base.PlayerColor, PlayerRank = p.Base.RankSection, PlayerStar = p.Base.RankSubsection, PlayerSignet = p.Base.AllianceSignet };
		}

		/// <summary>
		/// 20625: the PvP record, the season (this month) and the open period: the stand-in's PvP is open at all hours.
		/// </summary>
		CSGetPvPPlayerBaseInfoRes PvpInfo(Player p)
		{
			PvpRecord r = Pvp(p);
			DateTime now = DateTime.UtcNow, first = new DateTime(now.Year, now.Month, 1);
			CSGetPvPPlayerBaseInfoRes res = new CSGetPvPPlayerBaseInfoRes
			{
				Points = (uint)r.Points, WinCount = (uint)r.Wins, BattleCount = (uint)r.Battles, LongestWin = (uint)r.LongestWin,
				WinPercentage = r.Battles == 0 ? 0f : (float)r.Wins / r.Battles, Ho = (uint)Math.Max(p.Base.PlayerHo, 0),
				SeasonStartTime = first.ToString("yyyy-M-d"), SeasonEndTime = first.AddMonths(1).AddDays(-1).ToString("yyyy-M-d"),
				OpenTime1 = "00:00-24:00", OpenTime2 = "", Open = true,
			};
			foreach (var k in Army(p).Skills) res.PlayerSkills.Add(new CSPVPSkillInfo { Id = k.Key, Level = k.Value });
			return res;
		}

		/// <summary>
		/// 20611: the ranks of the result (PvpTimeValue by time, PvpTowerValue by towers taken, PvpFinalValue by their
		/// sum), the points they score (a loss's rows score less than nothing) and as much honour when positive; a report
		/// for each side.
		/// </summary>
		void PvpSettle(Player p, Room room, CSPVPEndReq req, CSPVPEndRes res)
		{
			// As the client settles offline: the last row of the result within the time, else its last row.
			List<PvpTimeValue> times = Table<PvpTimeValueArray>("PvpTimeValue").items.FindAll(t => t.result == res.IsWin);
			PvpTimeValue time = times.FindLast(t => t.lefttime <= req.AttackTime) ?? times.FindLast(t => true);
			PvpTowerValue tower = Table<PvpTowerValueArray>("PvpTowerValue").items.Find(t => t.result == res.IsWin && t.number == req.DestroyID.Count);
			int score = (time != null ? time.score : 0) + (tower != null ? tower.score : 0);
			PvpFinalValue final = Table<PvpFinalValueArray>("PvpFinalValue").items.Find(f => f.finalvalue == score);
			res.TimeRank = time != null ? time.rank : "";
			res.TowerRank = tower != null ? tower.rank : "";
			res.TotalRank = final != null ? final.rank : "";
			PvpRecord r = Pvp(p);
			int before = r.Points;
			r.Points = Math.Max(0, r.Points + score);
			res.Points = r.Points - before;
			res.Honour = Math.Max(score, 0);
			p.Base.PlayerHo += res.Honour;
			r.Battles++;
			r.Streak = res.IsWin == 1 ? r.Streak + 1 : 0;
			if (res.IsWin == 1) r.Wins++;
			r.LongestWin = Math.Max(r.LongestWin, r.Streak);
			Player other = room.Players.Find(q => q != p);
			m_reports.Add(new Report { BattleId = "pvp" + room.Id + "-" + p.Id, Attacker = p, Defender = other, DefenderId = other != null ? other.Id : 0,
				Result = res.IsWin == 1 ? 1 : 0, Rank = res.TotalRank, RevengeStatus = 3, Ended = true, Award = new CSBRAward { CountElo = res.Points } });
		}

		// ---------------------------------------------------------------------------------------
		// Recordings: POST <ReplayUrl>?bid=&pid=&hash=&version= keeps the bytes of the player's battle when the hash
		// (SHA-1 of "bid&pid&version") holds; GET <ReplayUrl>/<bid> gives them back.

		/// <summary>A request under /replay/ of the server's loopback HTTP (Server.cs).</summary>
		void ServeReplay(HttpListenerContext c)
		{
			int status = 404;
			byte[] body = new byte[0];
			lock (Lock)
			{
				if (c.Request.HttpMethod == "POST") status = KeepReplay(c.Request);
				else
				{
					Report r = FindReport(Uri.UnescapeDataString(c.Request.Url.AbsolutePath.Substring("/replay/".Length)));
					if (r != null && r.Replay != null)
					{
						status = 200;
						body = r.Replay;
					}
				}
			}
			Log("replay " + c.Request.HttpMethod + " " + c.Request.Url.PathAndQuery + ": " + status);
			c.Response.StatusCode = status;
			c.Response.OutputStream.Write(body, 0, body.Length);
		}

		int KeepReplay(HttpListenerRequest q)
		{
			string bid = q.QueryString["bid"], pid = q.QueryString["pid"], version = q.QueryString["version"];
			Report r = FindReport(bid);
			int v;
			if (r == null || r.Attacker.Id.ToString() != pid || !int.TryParse(version, out v)) return 404;
			if (q.QueryString["hash"] != Util.GetSHA1HashOfString(bid + "&" + pid + "&" + version)) return 403;
			MemoryStream ms = new MemoryStream();
			q.InputStream.CopyTo(ms);
			r.Replay = ms.ToArray();
			r.ReplayVersion = v;
			return 200;
		}
	}
}
