// Stand-in for the game's servers: PvP matching and the 20 Hz lockstep relay (push 20619 from the commands of 20609).
using System;
using System.Collections.Generic;
using System.Threading;
using cs;
using Network;

namespace GameServer
{
	/// <summary>A match of two players; frames count from 0, one every 50 ms while they fight.</summary>
	class Room
	{
		public ulong Id;
		public List<Player> Players = new List<Player>();
		public bool Fighting;
		public List<byte[]> Frames = new List<byte[]>();
		public List<byte[]> Pending = new List<byte[]>();
		/// <summary>The robots that fill a team no one else waits for (the blue side).</summary>
		public List<CSFighterInfo> Robots = new List<CSFighterInfo>();
	}

	public partial class Server
	{
		const int FrameMs = 50;
		readonly List<Player> m_matchQueue = new List<Player>();
		/// <summary>Each waiting player's team size (20601's PVPNum): a room takes twice that many who asked alike.</summary>
		readonly Dictionary<Player, int> m_matchSize = new Dictionary<Player, int>();
		readonly List<Room> m_rooms = new List<Room>();
		ulong m_nextRoomId = 1;
		Timer m_relay;

		void StartPvp()
		{
			m_relay = new Timer(_ => Relay(), null, FrameMs, FrameMs);
		}

		void StopPvp()
		{
			if (m_relay != null) m_relay.Dispose();
		}

		void RegisterPvp()
		{
			On<CSReportPVPInfoReq>((uint)EnmCmdID.CS_REPORT_PVP_INFO_REQ, (s, req) =>
			{
				s.Player.BattleCards = req.BattleCards;
				return new CSReportPVPInfoRes();
			});
			On<CSMatchPVPReq>((uint)EnmCmdID.CS_MATCH_PVP_REQ, (s, req) =>
			{
				Player p = s.Player;
				if (!m_matchQueue.Contains(p)) m_matchQueue.Add(p);
				int size = req.PVPNum == 0 ? 1 : (int)req.PVPNum;
				m_matchSize[p] = size;
				p.PvpStatus = EnmPVPStatus.ENM_PVP_STATUS_MATCH;
				List<Player> alike = m_matchQueue.FindAll(q => m_matchSize[q] == size);
				if (alike.Count >= 2 * size)
				{
					Room r = new Room { Id = m_nextRoomId++ };
					r.Players.AddRange(alike.GetRange(0, 2 * size));
					foreach (Player q in r.Players) Seat(q, r);
					m_rooms.Add(r);
				}
				else if (size > 1) Robot(p);
				return new CSMatchPVPRes();
			});
			On<CSCancelMatchReq>((uint)EnmCmdID.CS_CANCEL_MATCH_REQ, (s, req) =>
			{
				m_matchQueue.Remove(s.Player);
				if (s.Player.Room == null) s.Player.PvpStatus = EnmPVPStatus.ENM_PVP_STATUS_NONE;
				return new CSCancelMatchRes();
			});
			On<CSQueryPVPStatusReq>((uint)EnmCmdID.CS_QUERY_PVP_STATUS_REQ, (s, req) => new CSQueryPVPStatusRes { Status = s.Player.PvpStatus });
			On<CSStartPVPFightReq>((uint)EnmCmdID.CS_START_PVP_FIGHT_REQ, (s, req) =>
			{
				CSStartPVPFightRes res = new CSStartPVPFightRes();
				Room r = s.Player.Room;
				if (r == null) return res;
				res.RoomID = r.Id;
				for (int i = 0; i < r.Players.Count; i++)
				{
					Player q = r.Players[i];
					PVPBaseInfoType info = new PVPBaseInfoType();
					info.PlayerID = q.Id;
					info.Name = q.Base.Name;
					info.PlayerColor = q.Base.PlayerColor;
					info.PlayerLevel = q.Base.PlayerLevel;
					info.PlayerXp = q.Base.PlayerXp;
					info.Points = (uint)Pvp(q).Points;
					CSFighterInfo f = new CSFighterInfo();
					f.PVPBaseInfo = info;
					f.TeamID = i < (r.Players.Count + r.Robots.Count) / 2 ? EnmPVPTeam.ENM_PVP_TEAM_RED : EnmPVPTeam.ENM_PVP_TEAM_BLUE;
					f.RobotType = EnmRobotType.ENM_ROBOT_TYPE_NONE;
					f.BattleCards.AddRange(q.BattleCards);
					res.FighterList.Add(f);
				}
				res.FighterList.AddRange(r.Robots);
				return res;
			});
			On<CSReadyPVPReq>((uint)EnmCmdID.CS_READY_PVP_REQ, (s, req) =>
			{
				Room r = s.Player.Room;
				s.Player.Ready = true;
				if (r != null && r.Players.TrueForAll(q => q.Ready))
				{
					r.Fighting = true;
					foreach (Player q in r.Players) q.PvpStatus = EnmPVPStatus.ENM_PVP_STATUS_FIGHT;
				}
				return new CSReadyPVPRes();
			});
			On<CSGetToPlayerLoadProcReq>((uint)EnmCmdID.CS_GET_TO_PLAYER_LOAD_PROC_REQ, (s, req) =>
			{
				s.Player.LoadProc = req.LoadProc;
				CSGetToPlayerLoadProcRes res = new CSGetToPlayerLoadProcRes();
				if (s.Player.Room != null)
				{
					foreach (Player q in s.Player.Room.Players)
						if (q != s.Player) res.ToLoadProc.Add(new CSPlayerLoadProc { PlayerID = q.Id, LoadProc = q.LoadProc });
				}
				return res;
			});
			On<CSGetFrameReq>((uint)EnmCmdID.CS_GET_FRAME_REQ, (s, req) =>
			{
				CSGetFrameRes res = new CSGetFrameRes();
				Room r = s.Player.Room;
				if (r == null) return res;
				int end = req.EndFrameID < 0 ? r.Frames.Count - 1 : Math.Min(req.EndFrameID, r.Frames.Count - 1);
				for (int i = Math.Max(0, req.BegFrameID); i <= end; i++) res.Body.Add(r.Frames[i]);
				return res;
			});
			On<CSPVPEndReq>((uint)EnmCmdID.CS_PVP_END_REQ, (s, req) =>
			{
				Player p = s.Player;
				p.PvpStatus = EnmPVPStatus.ENM_PVP_STATUS_END;
				Room r = p.Room;
				if (r != null && r.Players.TrueForAll(q => q.PvpStatus == EnmPVPStatus.ENM_PVP_STATUS_END))
				{
					r.Fighting = false;
					m_rooms.Remove(r);
				}
				CSPVPEndRes res = new CSPVPEndRes();
				res.IsWin = req.DestroyID.Count > req.LoseID.Count ? 1 : req.DestroyID.Count < req.LoseID.Count ? 2 : 3;
				res.Status = 0;
				return res;
			});
		}

		/// <summary>
		/// A team match (3v3) no one else waits for: the player gets a room of its own against a robot, whose AI is the
		/// PVPAIConfig row of the player's points, at the player's level.
		/// </summary>
		void Robot(Player p)
		{
			int points = Pvp(p).Points;
			dataconfig.PVPAIConfig ai = Table<dataconfig.PVPAIConfigArray>("PVPAIConfig").items.Find(a => a.pointMin <= points && points <= a.pointMax);
			if (ai == null) return;
			Room r = new Room { Id = m_nextRoomId++ };
			r.Players.Add(p);
			PVPBaseInfoType info = new PVPBaseInfoType { PlayerID = m_nextPlayerId++, Name = "Robot", PlayerLevel = p.Base.PlayerLevel, Points = (uint)ai.pointCaculate, AIID = (uint)ai.id };
			r.Robots.Add(new CSFighterInfo { PVPBaseInfo = info, TeamID = EnmPVPTeam.ENM_PVP_TEAM_BLUE, RobotType = EnmRobotType.ENM_ROBOT_TYPE_EASY });
			Seat(p, r);
			m_rooms.Add(r);
			Log("PvP room " + r.Id + ": player " + p.Id + " against robot " + info.PlayerID + " (AI " + ai.id + ")");
		}

		/// <summary>A matched player leaves the queue for its room, where it waits to be ready.</summary>
		void Seat(Player p, Room r)
		{
			m_matchQueue.Remove(p);
			p.Room = r;
			p.Ready = false;
			p.LoadProc = 0;
			p.PvpStatus = EnmPVPStatus.ENM_PVP_STATUS_WAIT_READY;
		}

		/// <summary>20609: the command joins the next frame of the sender's room.</summary>
		void PvpCommand(Peer s, byte[] body)
		{
			CSCmdPVPReq req = PackCodec.Deserialize<CSCmdPVPReq>(body);
			Room r = s.Player != null ? s.Player.Room : null;
			if (r != null && r.Fighting && req.Cmd != null) r.Pending.Add(req.Cmd);
		}

		void Relay()
		{
			List<KeyValuePair<Player, byte[]>> pushes = new List<KeyValuePair<Player, byte[]>>();
			lock (Lock)
			{
				foreach (Room r in m_rooms)
				{
					if (!r.Fighting) continue;
					LSFrame frame = new LSFrame();
					frame.KeyFrameId = r.Frames.Count;
					frame.Cmds.AddRange(r.Pending);
					r.Pending.Clear();
					byte[] bytes = PackCodec.Serialize(frame);
					r.Frames.Add(bytes);
					byte[] push = PackCodec.Serialize(new CSLSFramePush { Body = bytes });
					foreach (Player p in r.Players) pushes.Add(new KeyValuePair<Player, byte[]>(p, push));
				}
			}
			foreach (var kv in pushes)
			{
				Peer s = kv.Key.Udp ?? kv.Key.Session;
				if (s != null) s.Send((uint)EnmCmdID.CS_LSFRAME_PUSH, 0, kv.Value);
			}
		}
	}
}
