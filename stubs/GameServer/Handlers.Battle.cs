// Stand-in for the game's servers: territory difficulties and AI levels (unlock, choose) that the area and defence replies show;
// battles: the opponent search, the preview, the landing, the award and the data report.
using System;
using System.Collections.Generic;
using cs;

namespace GameServer
{
	/// <summary>One territory of a player: its unlocked difficulties (each with its unlocked AIs) and the chosen pair.</summary>
	class Area
	{
		public int Id;
		public List<TerrainDifficult> Unlocked = new List<TerrainDifficult>();
		public int Difficulty = 1, Ai = 1;

		public TerrainDifficult Current
		{
			get { return Unlocked.Find(d => d.DifficultId == Difficulty); }
		}
	}

	/// <summary>A battle from its landing (10621) to its award (10607).</summary>
	class Battle
	{
		public string Id;
		public Player Attacker, Defender;
		public int AreaId, LevelId, PillageMoney, PillageStone, PillageSteel;
		public bool Awarded;
	}

	public partial class Server
	{
		const int AreaCount = 7;
		readonly Dictionary<int, SortedDictionary<int, Area>> m_areas = new Dictionary<int, SortedDictionary<int, Area>>();

		/// <summary>Every territory starts at difficulty 1 with AI 1 unlocked and chosen.</summary>
		SortedDictionary<int, Area> Areas(Player p)
		{
			SortedDictionary<int, Area> areas;
			if (!m_areas.TryGetValue(p.Id, out areas))
			{
				areas = new SortedDictionary<int, Area>();
				for (int id = 1; id <= AreaCount; id++)
				{
					Area a = new Area { Id = id };
					a.Unlocked.Add(Difficulty(1, 1));
					areas[id] = a;
				}
				m_areas[p.Id] = areas;
			}
			return areas;
		}

		static TerrainDifficult Difficulty(int id, int ai)
		{
			TerrainDifficult d = new TerrainDifficult { DifficultId = id };
			d.UnlockAI.Add(ai);
			return d;
		}

		Area Area(Player p, int id)
		{
			Area a;
			if (!Areas(p).TryGetValue(id, out a)) throw new ArgumentException("no area " + id);
			return a;
		}

		/// <summary>The area with every unlocked difficulty, the highest first (10525 and the unlock replies: the selector shows the first).</summary>
		static TerritoryArea Unlocks(Area a)
		{
			TerritoryArea t = new TerritoryArea { AreaId = a.Id };
			for (int i = a.Unlocked.Count - 1; i >= 0; i--) t.UnlockDifficult.Add(a.Unlocked[i]);
			return t;
		}

		/// <summary>The area with its chosen difficulty as the only entry, the chosen AI first (10515, 10523).</summary>
		static TerritoryArea Choice(Area a)
		{
			TerritoryArea t = new TerritoryArea { AreaId = a.Id };
			t.UnlockDifficult.Add(Difficulty(a.Difficulty, a.Ai));
			return t;
		}

		void RegisterBattle()
		{
			// The area and defence replies of Handlers.cs get the areas' choices and highest difficulties.
			Func<Peer, byte[], object> creationArea = m_handlers[(uint)EnmCmdID.CS_GET_CREATION_AREA_INFO_REQ], defence = m_handlers[(uint)EnmCmdID.CS_GET_DEFENCE_INFO_REQ];
			m_handlers[(uint)EnmCmdID.CS_GET_CREATION_AREA_INFO_REQ] = (s, body) =>
			{
				CSGetCreationAreaInfoRes res = (CSGetCreationAreaInfoRes)creationArea(s, body);
				foreach (Area a in Areas(s.Player).Values) res.CurAreaList.Add(Choice(a));
				return res;
			};
			m_handlers[(uint)EnmCmdID.CS_GET_DEFENCE_INFO_REQ] = (s, body) =>
			{
				CSGetDefenceInfoRes res = (CSGetDefenceInfoRes)defence(s, body);
				foreach (Area a in Areas(s.Player).Values)
					res.MaxDiffcultyInfo.Add(new MaxUnlockDiffculty { AreaID = a.Id, MaxDiffculty = a.Unlocked[a.Unlocked.Count - 1].DifficultId });
				return res;
			};
			On<CSGetSingleAreaInfoReq>((uint)EnmCmdID.CS_GET_SINGLE_AREA_INFO_REQ, (s, req) => new CSGetSingleAreaInfoRes { SingleAreaInfo = Unlocks(Area(s.Player, req.AreaID)) });
			// A new difficulty opens with AI 1 and becomes the area's choice.
			On<CSUnLockAreaDiffcultyReq>((uint)EnmCmdID.CS_UNLOCK_AREA_DIFFCULTY_REQ, (s, req) =>
			{
				Area a = Area(s.Player, req.AreaID);
				int next = a.Unlocked[a.Unlocked.Count - 1].DifficultId + 1;
				a.Unlocked.Add(Difficulty(next, 1));
				a.Difficulty = next;
				a.Ai = 1;
				CSUnLockAreaDiffcultyRes res = new CSUnLockAreaDiffcultyRes();
				res.UnlockArea.Add(Unlocks(a));
				return res;
			});
			// An AI level opens in the chosen difficulty.
			On<CSUnLockAreaAiReq>((uint)EnmCmdID.CS_UNLOCK_AREA_AI_REQ, (s, req) =>
			{
				Area a = Area(s.Player, req.AreaID);
				if (!a.Current.UnlockAI.Contains(req.Ai)) a.Current.UnlockAI.Add(req.Ai);
				CSUnLockAreaAiRes res = new CSUnLockAreaAiRes();
				res.UnlockArea.Add(Unlocks(a));
				return res;
			});
			On<CSChangeAreaReq>((uint)EnmCmdID.CS_CHANGE_AREA_REQ, (s, req) =>
			{
				Area a = Area(s.Player, req.CurArea);
				if (a.Current.UnlockAI.Contains(req.CurAI)) a.Ai = req.CurAI;
				LevelDefenseLayout layout;
				s.Player.Defence.TryGetValue(a.Id, out layout);
				return new CSChangeAreaRes { EnableArea = Choice(a), defenceInfo = layout };
			});
		}

		readonly Dictionary<string, Battle> m_battles = new Dictionary<string, Battle>();
		/// <summary>Each player's last preview (10619): the defender and area that its landing (10621) attacks.</summary>
		readonly Dictionary<int, Battle> m_previews = new Dictionary<int, Battle>();
		int m_nextBattleId = 1;

		/// <summary>What an attack may take of each of the defender's currencies: a tenth.</summary>
		static int Pillage(int amount)
		{
			return Math.Max(amount, 0) / 10;
		}

		/// <summary>The troops a player can field (unlocked unit types with their levels), as a preview lists them.</summary>
		List<SoldersInfo> Troops(Player p)
		{
			List<SoldersInfo> list = new List<SoldersInfo>();
			foreach (KeyValuePair<int, int> u in Army(p).Units)
				if (u.Value > 0) list.Add(new SoldersInfo { SolderId = u.Key, SolderLevel = u.Value });
			return list;
		}

		/// <summary>What an attack on another player costs in stamina (the dictionary's PowerAttackCost).</summary>
		static int PowerAttackCost()
		{
			return int.Parse(Table<dataconfig.dictionaryArray>("dictionary").items.Find(d => d.id == "PowerAttackCost").text);
		}

		int m_nextRobot = 1;

		/// <summary>
		/// The opponents a search offers, one for each colour but the searcher's (the match screen expects one on each): another
		/// player with a profile of that colour; with none there, a robot of it that the server keeps as a player of its own.
		/// </summary>
		List<Player> Opponents(Player self)
		{
			List<Player> found = new List<Player>();
			for (int i = 1; i < 6; i++)
			{
				int color = (self.Base.PlayerColor + i) % 6;
				Player p = System.Linq.Enumerable.FirstOrDefault(m_players.Values, o => o != self && o.RoleState != 0 && o.Base.PlayerColor == color);
				if (p != null)
					found.Add(p);
				else
				{
					Player robot = new Player { Id = m_nextPlayerId++, Account = "robot " + m_nextRobot, RoleState = 1 };
					robot.Base.PlayerID = robot.Id;
					robot.Base.Name = "Robot " + m_nextRobot++;
					robot.Base.PlayerColor = color;
					robot.Base.PlayerLevel = 1;
					robot.Base.PlayerElo = 1000;
					robot.Base.PlayerMoney = robot.Base.PlayerStone = robot.Base.PlayerSteel = 1000;
					m_players[robot.Account] = robot;
					Log("robot " + robot.Id + " made for player " + self.Id + "'s search");
					found.Add(robot);
				}
			}
			return found;
		}

		/// <summary>What the robot editor saved of each player's account (30003), and how many times.</summary>
		readonly Dictionary<int, SetRobotInfoReq> m_robotSettings = new Dictionary<int, SetRobotInfoReq>();
		readonly Dictionary<int, int> m_robotVersions = new Dictionary<int, int>();

		partial void RegisterBattles()
		{
			// The robot editor: an account's robot settings, as saved or else as the account stands (FromPlayer 0).
			On<GetRobotInfoReq>((uint)EnmCmdID.GET_ROBOT_INFO_REQ, (s, req) =>
			{
				Player p = PlayerById(req.PlayerID) ?? s.Player;
				SetRobotInfoReq r;
				int version;
				m_robotVersions.TryGetValue(p.Id, out version);
				if (!m_robotSettings.TryGetValue(p.Id, out r))
					return new GetRobotInfoRes { Name = p.Base.Name, FromPlayer = 0, Sversion = "0", PlayerXp = p.Base.PlayerXp, PlayerColor = p.Base.PlayerColor,
						PlayerElo = p.Base.PlayerElo, PlayerMoney = p.Base.PlayerMoney };
				return new GetRobotInfoRes { Name = r.PlayerName, FromPlayer = 1, Sversion = version.ToString(), RobotType = r.RobotType, PlayerXp = r.PlayerXp,
					PlayerColor = r.PlayerColor, PlayerElo = r.PlayerElo, PlayerMoney = r.PlayerMoney, Store1 = r.Store1, Store2 = r.Store2, Store3 = r.Store3,
					Store4 = r.Store4, Store5 = r.Store5, Store6 = r.Store6 };
			});
			// Saving keeps the settings; "save as another" (IsSave 1) also makes a robot of them, which the opponent search then offers.
			On<SetRobotInfoReq>((uint)EnmCmdID.SET_ROBOT_INFO_REQ, (s, req) =>
			{
				Player p = PlayerById(req.PlayerID) ?? s.Player;
				m_robotSettings[p.Id] = req;
				int version;
				m_robotVersions.TryGetValue(p.Id, out version);
				m_robotVersions[p.Id] = ++version;
				string made = "";
				if (req.IsSave == 1)
				{
					Player robot = new Player { Id = m_nextPlayerId++, Account = "robot " + m_nextRobot, RoleState = 1 };
					robot.Base.PlayerID = robot.Id;
					robot.Base.Name = req.PlayerName + " robot " + m_nextRobot++;
					robot.Base.PlayerColor = req.PlayerColor;
					robot.Base.PlayerLevel = 1;
					robot.Base.PlayerXp = req.PlayerXp;
					robot.Base.PlayerElo = req.PlayerElo;
					robot.Base.PlayerMoney = req.PlayerMoney;
					robot.Base.PlayerStone = req.Store1;
					robot.Base.PlayerSteel = req.Store2;
					m_players[robot.Account] = robot;
					made = ", robot " + robot.Id + " made";
				}
				Log("robot settings of player " + p.Id + " saved (version " + version + ", type " + req.RobotType + ", money " + req.PlayerMoney + ", Elo " + req.PlayerElo + made + ")");
				return new SetRobotInfoRes();
			});
			// The opponent search: each opponent with what can be taken from it and the territory an attack lands on (2, the first after the headquarters').
			On<CSMatchtargetReq>((uint)EnmCmdID.CS_MATCHTARGET_REQ, (s, req) =>
			{
				CSMatchtargetRes res = new CSMatchtargetRes();
				foreach (Player p in Opponents(s.Player))
					res.PlayerList.Add(new PlayerMatchPlayerItem
					{
						PlayerId = p.Id, Name = p.Base.Name, PlayerLevel = p.Base.PlayerLevel, PlayerElo = p.Base.PlayerElo, PlayerColor = p.Base.PlayerColor,
						PlayerHardCurrency = p.Base.PlayerHardCurrency, PillageGold = Pillage(p.Base.PlayerMoney), PillageStone = Pillage(p.Base.PlayerStone),
						PillageSteel = Pillage(p.Base.PlayerSteel), SceneId = 2, UnlockedMaxTerritoryID = Math.Max(p.Base.UnlockedTerritoryMaxID, 2)
					});
				Log("player " + s.Player.Id + " searched: " + string.Join(", ", res.PlayerList.ConvertAll(i => i.Name + " (" + i.PlayerId + ")")));
				return res;
			});
			// The preview of a battle: both players, the defender's layout of that area with its chosen difficulty and AI, what can be taken.
			On<CSPullBattlePreviewInfoReq>((uint)EnmCmdID.CS_PULL_BATTLE_PREVIEW_INFO_REQ, (s, req) =>
			{
				Player defender = PlayerById(req.DefenderPlayerID) ?? s.Player;
				Area area = Area(defender, req.DefenderAreaId > 0 ? req.DefenderAreaId : 1);
				LevelDefenseLayout layout;
				if (!defender.Defence.TryGetValue(area.Id, out layout)) layout = new LevelDefenseLayout { TerritoryId = area.Id };
				CSPullBattlePreviewInfoRes res = new CSPullBattlePreviewInfoRes
				{
					PlayerBaseInfo = s.Player.Base, DefenderBaseInfo = defender.Base, PlayerDefenseLayout = layout,
					AreaDifficulty = area.Difficulty, AreaAI = area.Ai
				};
				res.PlayerAttackSoldersInfo.AddRange(Troops(s.Player));
				res.DefenderAttackSoldersInfo.AddRange(Troops(defender));
				// The levels the layout's defences fight at (the loader's GetDefenceLevel): like the layout (PlayerDefenseLayout), the
				// defender's defences (corpsConfig battleType 2).
				List<dataconfig.corpsConfig> corps = Table<dataconfig.corpsConfigArray>("corpsConfig").items;
				res.PlayerDefenceSoldersInfo.AddRange(Troops(defender).FindAll(t => corps.Exists(c => c.corpType == t.SolderId && c.battleType == 2)));
				if (defender != s.Player)
				{
					res.PillageMaxMoney = Pillage(defender.Base.PlayerMoney);
					res.PillageMaxAlloy = Pillage(defender.Base.PlayerStone);
					res.PillageMaxDye = Pillage(defender.Base.PlayerSteel);
				}
				m_previews[s.Player.Id] = new Battle { Attacker = s.Player, Defender = defender, AreaId = area.Id,
					PillageMoney = res.PillageMaxMoney, PillageStone = res.PillageMaxAlloy, PillageSteel = res.PillageMaxDye };
				return res;
			});
			// The landing opens the battle of the last preview against that defender.
			On<CSStartLandReq>((uint)EnmCmdID.CS_START_LAND_REQ, (s, req) =>
			{
				Battle b;
				if (!m_previews.TryGetValue(s.Player.Id, out b) || b.Defender.Id != req.DefenderPlayerID)
					b = new Battle { Attacker = s.Player, Defender = PlayerById(req.DefenderPlayerID) ?? s.Player };
				// An attack on another player takes stamina (the match screen lets none start without it); training on one's own territory doesn't.
				if (b.Defender != s.Player) s.Player.Base.PlayerPower = Math.Max(0, s.Player.Base.PlayerPower - PowerAttackCost());
				m_previews.Remove(s.Player.Id);
				b.Id = s.Player.Id + "-" + m_nextBattleId++;
				b.LevelId = req.SceneId;
				m_battles[b.Id] = b;
				Log("battle " + b.Id + ": player " + s.Player.Id + " lands on player " + b.Defender.Id + "'s area " + b.AreaId + " (level " + b.LevelId + "), stamina left " + s.Player.Base.PlayerPower);
				return new CSStartLandRes { ServerTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), BattleId = b.Id };
			});
			// The award, from what the battle sent: the headquarters (building 1) taken wins; each building taken brings a quarter
			// of what the preview said could be taken, Elo and experience. Training on one's own territory brings nothing.
			On<CSBattleAwardReq>((uint)EnmCmdID.CS_BATTLE_AWARD_REQ, (s, req) =>
			{
				Battle b;
				if (!m_battles.TryGetValue(req.BattleId ?? "", out b) || b.Attacker != s.Player || b.Awarded)
					throw new ArgumentException("no open battle " + req.BattleId);
				b.Awarded = true;
				int taken = req.BRSD != null ? Math.Min(req.BRSD.UnlockLevel, 4) : 0;
				bool win = req.BuildingInfo.Exists(i => i.BuildingId == 1 && i.BuildingStatus == 1);
				CSBattleAwardRes res = new CSBattleAwardRes { IsWin = win, BattleRank = "DCBAS".Substring(taken, 1), SubRankInfo = new SubRank() };
				int[] loot = { 0, 0, 0 };
				if (b.Defender != s.Player)
				{
					loot = new[] { b.PillageMoney * taken / 4, b.PillageStone * taken / 4, b.PillageSteel * taken / 4 };
					s.Player.Base.PlayerMoney += loot[0];
					s.Player.Base.PlayerStone += loot[1];
					s.Player.Base.PlayerSteel += loot[2];
					b.Defender.Base.PlayerMoney -= loot[0];
					b.Defender.Base.PlayerStone -= loot[1];
					b.Defender.Base.PlayerSteel -= loot[2];
					res.ResourceAward.Add(new Resource { ResType = EnmCurrencyType.GOLD, Num = loot[0] });
					res.ResourceAward.Add(new Resource { ResType = EnmCurrencyType.STONE, Num = loot[1] });
					res.ResourceAward.Add(new Resource { ResType = EnmCurrencyType.STEEL, Num = loot[2] });
					res.AwardElo = win ? 10 : -5;
					res.AwardExp = 10 * taken;
					s.Player.Base.PlayerElo += res.AwardElo;
					s.Player.Base.PlayerXp += res.AwardExp;
				}
				Log("battle " + b.Id + " award: " + (win ? "won" : "lost") + ", rank " + res.BattleRank + ", " + taken + " buildings taken, loot " + loot[0] + " gold, "
					+ loot[1] + " stone, " + loot[2] + " steel, Elo " + res.AwardElo + ", max hit " + req.MaxHit + ", energy " + req.ObtainedEnergy + " got, " + req.LossEnergy + " lost");
				return res;
			});
			// The battle's statistics: kept with the battle and logged.
			On<CSBattleDataReportReq>((uint)EnmCmdID.CS_BATTLE_DATA_REPORT_REQ, (s, req) =>
			{
				Log("battle " + req.BattleId + " data: " + req.UserZdxwData.Count + " summons, " + req.SkillData.Count + " skills, energy "
					+ (req.IZhandouIdData != null ? req.IZhandouIdData.IAddPower + " got, " + req.IZhandouIdData.IPower + " spent" : "none"));
				return new CSBattleDataReportRes();
			});
		}
	}
}
