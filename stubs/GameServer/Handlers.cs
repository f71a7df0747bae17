// Stand-in for the game's servers: the player records and the replies that read or change them.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using cs;
using Network;

namespace GameServer
{
	/// <summary>What the server remembers of one account while it runs.</summary>
	class Player
	{
		public int Id;
		public string Account;
		/// <summary>0 until the account is finalized with a name and colour (10103).</summary>
		public int RoleState;
		public BaseInfoType Base = new BaseInfoType();
		public SortedDictionary<int, BuildingInfo> Buildings = new SortedDictionary<int, BuildingInfo>();
		public Dictionary<int, LevelDefenseLayout> Defence = new Dictionary<int, LevelDefenseLayout>();
		public int GuidanceId;
		/// <summary>The business (TCP) channel, and the PvP (UDP) one once it logs in.</summary>
		public Peer Session, Udp;
		// PvP
		public EnmPVPStatus PvpStatus = EnmPVPStatus.ENM_PVP_STATUS_NONE;
		public Room Room;
		public bool Ready;
		public int LoadProc;
		public List<CSBattleCard> BattleCards = new List<CSBattleCard>();
	}

	public partial class Server
	{
		readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
		int m_nextPlayerId = 10001;

		void On<TReq>(uint cmd, Func<Peer, TReq, object> handler)
		{
			m_handlers[cmd] = (s, body) => handler(s, PackCodec.Deserialize<TReq>(body));
		}

		void RegisterHandlers()
		{
			On<CSGetGameSvrMinLoadReq>((uint)EnmCmdID.CS_GET_GAME_SVR_MIN_LOAD_REQ, (s, req) =>
			{
				CSGetGameSvrMinLoadRes res = new CSGetGameSvrMinLoadRes();
				res.Hosts.Add(new GameSvrHost { Ip = Host, Port = Port });
				return res;
			});
			On<CSHeartbeatReq>((uint)EnmCmdID.CS_HEARTBEAT_REQ, (s, req) => new CSHeartbeatRes { TickSec = 60 });
			m_handlers[1] = Php;
			On<CSLoginReq>((uint)EnmCmdID.CS_LOGIN_REQ, (s, req) => Login(s, req.PlayerAccount));
			On<CSReloginReq>((uint)EnmCmdID.CS_RELOGIN_REQ, (s, req) => Login(s, req.PlayerAccount));
			On<CSFinalizeaccountReq>((uint)EnmCmdID.CS_FINALIZE_ACCOUNT_REQ, (s, req) =>
			{
				Player p = s.Player;
				p.Base.Name = req.FinalName;
				p.Base.PlayerColor = req.FinalColor;
				p.RoleState = 1;
				return new CSFinalizeaccountRes { Name = req.FinalName, Status = 0 };
			});
			On<CSGetBaseInfoReq>((uint)EnmCmdID.CS_GET_BASEINFO_REQ, (s, req) =>
			{
				CSGetBaseInfoRes res = (CSGetBaseInfoRes)NewReply((uint)EnmCmdID.CS_GET_BASEINFO_RES);
				res.BaseInfo = s.Player.Base;
				return res;
			});
			On<CSSetGuidanceIdReq>((uint)EnmCmdID.CS_SET_GUIDANCEID_REQ, (s, req) =>
			{
				s.Player.GuidanceId = req.GuidanceId;
				return new CSSetGuidanceIdRes();
			});

			// Defence layouts: what 11201 sets, 10515 and 10517 show.
			On<CSSetDefenceInfoReq>((uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ, (s, req) =>
			{
				if (req.DefenceSet != null) s.Player.Defence[req.DefenceSet.TerritoryId] = req.DefenceSet;
				return new CSSetDefenceInfoRes { DefenceInfo = req.DefenceSet };
			});
			On<CSGetDefenceInfoReq>((uint)EnmCmdID.CS_GET_DEFENCE_INFO_REQ, (s, req) =>
			{
				CSGetDefenceInfoRes res = new CSGetDefenceInfoRes();
				res.DefenceList.AddRange(s.Player.Defence.Values);
				return res;
			});
			On<CSGetCreationAreaInfoReq>((uint)EnmCmdID.CS_GET_CREATION_AREA_INFO_REQ, (s, req) =>
			{
				CSGetCreationAreaInfoRes res = new CSGetCreationAreaInfoRes();
				res.DefenceList.AddRange(s.Player.Defence.Values);
				return res;
			});

			RegisterPvp();
			RegisterBattle();
			RegisterSocial();
			RegisterArmy();
			RegisterEconomy();
			// Each part's later handlers (Handlers.<part>.cs), which may wrap those above.
			RegisterView();
			RegisterMainMap();
			RegisterBattles();
			RegisterReports();
			RegisterShops();
			RegisterBoss();
			RegisterTuto();
		}

		partial void RegisterView();
		partial void RegisterMainMap();
		partial void RegisterBattles();
		partial void RegisterReports();
		partial void RegisterShops();
		partial void RegisterBoss();
		partial void RegisterTuto();

		static BuildingInfo Building(Player p, int id)
		{
			BuildingInfo b;
			if (!p.Buildings.TryGetValue(id, out b))
			{
				b = new BuildingInfo { BuildingId = id, Level = 0 };
				p.Buildings[id] = b;
			}
			return b;
		}

		/// <summary>Login and relogin: an unknown account becomes a new player with no role yet.</summary>
		object Login(Peer s, string account)
		{
			Player p;
			if (!m_players.TryGetValue(account ?? "", out p))
			{
				p = new Player { Id = m_nextPlayerId++, Account = account ?? "" };
				p.Base.PlayerID = p.Id;
				p.Base.Name = "";
				p.Base.PlayerLevel = 1;
				p.Base.PlayerElo = 1000;
				p.Base.PlayerMoney = 1000;
				p.Base.PlayerStone = 1000;
				p.Base.PlayerSteel = 1000;
				p.Base.PlayerHardCurrency = 100;
				m_players[p.Account] = p;
				Log("new player " + p.Id + " for account '" + p.Account + "'");
			}
			p.Session = s;
			s.Player = p;
			byte[] key = new byte[16];
			RandomNumberGenerator.Fill(key);
			s.PendingKey = key;
			CSLoginRes res = new CSLoginRes();
			res.ServerTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			res.PlayerId = p.Id;
			res.Name = p.Base.Name;
			res.RoleState = p.RoleState;
			res.SecretKey = key;
			return res;
		}

		/// <summary>
		/// The named JSON calls (HttpToTcp, cmd 1): "boot" gives the version config with the files of
		/// the published resource version and the notices (Handlers.View.cs); the others answer an empty success object.
		/// </summary>
		object Php(Peer s, byte[] body)
		{
			CSPhpReq req = PackCodec.Deserialize<CSPhpReq>(body);
			string json = "{}";
			switch (req.Api)
			{
				case "boot":
					json = "{\"LogURL\":\"\",\"featureSwitch\":{\"module\":[]},\"resourceHotdate\":" + HotUpdateFiles() + "," + NoticeFields() + "," +
						"\"resource_version\":\"" + PublishedVersion() + "\",\"shopImageUrl\":\"\",\"BattleRecordURL\":\"" + ReplayUrl + "\"}";
					break;
				case "downloadurl":
					json = "{\"url\":\"\"}";
					break;
				case "verifycode":
					// Account activation is a licence gate: this stand-in has no codes and refuses every one.
					throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_PARAM_ERROR, "activation code not accepted");
			}
			return new CSPhpRes { Body = json };
		}
	}
}
