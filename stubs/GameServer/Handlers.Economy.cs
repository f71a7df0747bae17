// Stand-in for the game's servers: timed building upgrades, speed-ups, production and collection, and the tech tree.
using System;
using System.Collections.Generic;
using cs;
using dataconfig;
using Network;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>Moves the economy's clock on (upgrades, research and production), as time passing would.</summary>
		public TimeSpan EconomyClockShift;
		DateTime EconomyNow { get { return DateTime.UtcNow + EconomyClockShift; } }

		/// <summary>By player id, then building id: when its upgrade ends, and since when it produces.</summary>
		readonly Dictionary<int, Dictionary<int, DateTime>> m_upgradeEnds = new Dictionary<int, Dictionary<int, DateTime>>();
		readonly Dictionary<int, Dictionary<int, DateTime>> m_producingSince = new Dictionary<int, Dictionary<int, DateTime>>();
		/// <summary>By player id, then tech id: its level, and when its research ends.</summary>
		readonly Dictionary<int, Dictionary<int, int>> m_techLevels = new Dictionary<int, Dictionary<int, int>>();
		readonly Dictionary<int, Dictionary<int, DateTime>> m_techEnds = new Dictionary<int, Dictionary<int, DateTime>>();

		static Dictionary<int, T> Of<T>(Dictionary<int, Dictionary<int, T>> all, Player p)
		{
			Dictionary<int, T> d;
			if (!all.TryGetValue(p.Id, out d)) all[p.Id] = d = new Dictionary<int, T>();
			return d;
		}

		void RegisterEconomy()
		{
			// The base info is settled first (the territories the HQ opens).
			Func<Peer, byte[], object> baseInfo = m_handlers[(uint)EnmCmdID.CS_GET_BASEINFO_REQ];
			m_handlers[(uint)EnmCmdID.CS_GET_BASEINFO_REQ] = (s, body) => { Settle(s.Player); return baseInfo(s, body); };
			// The building list and status show the asked player's buildings (another's on a visit) as of now.
			On<CSGetBuildingsInfoReq>((uint)EnmCmdID.CS_GET_BUILDINGS_INFO_REQ, (s, req) =>
			{
				Player p = PlayerById(req.PlayerId) ?? s.Player;
				Settle(p);
				CSGetBuildingsInfoRes res = new CSGetBuildingsInfoRes();
				res.Buildings.AddRange(p.Buildings.Values);
				return res;
			});
			On<CSGetBuildingStatusReq>((uint)EnmCmdID.CS_GET_BUILDING_STATUS_REQ, (s, req) =>
			{
				Player p = PlayerById(req.PlayerId) ?? s.Player;
				Settle(p);
				CSGetBuildingStatusRes res = new CSGetBuildingStatusRes();
				res.Buildings.Add(Building(p, req.BuildingId));
				return res;
			});

			// An upgrade takes the level's upNeedTime and costs its resources (CostFlag 1), or what the player has of them and
			// diamonds for the rest (CostFlag 2, at resourcePriceConvert's rates for the HQ's level).
			On<CSBuildingUpgradeReq>((uint)EnmCmdID.CS_BUILDING_UPGRADE_REQ, (s, req) =>
			{
				Player p = s.Player;
				Settle(p);
				BuildingInfo b = Building(p, req.BuildingId);
				BuildConfig c = Config(b.BuildingId, Math.Max(b.Level, 1));
				if (c == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_BUILDING_NOT_FOUND);
				if (b.Status == (int)BuildingStatus.Upgrade) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_BUILDING_UPGRADE);
				if (Config(b.BuildingId, b.Level + 1) == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_BUILDING_MAX_LEVEL);
				int lackMoney = Math.Max(0, c.upNeedMoney - p.Base.PlayerMoney), lackStone = Math.Max(0, c.upNeedStone - p.Base.PlayerStone),
					lackSteel = Math.Max(0, c.upNeedSteel - p.Base.PlayerSteel);
				int diamonds = 0;
				if (lackMoney + lackStone + lackSteel > 0)
				{
					if (req.CostFlag == 1) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
					diamonds = ResourceDiamonds(p, lackMoney, lackStone, lackSteel);
					if (p.Base.PlayerHardCurrency < diamonds) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
				}
				p.Base.PlayerMoney -= c.upNeedMoney - lackMoney;
				p.Base.PlayerStone -= c.upNeedStone - lackStone;
				p.Base.PlayerSteel -= c.upNeedSteel - lackSteel;
				p.Base.PlayerHardCurrency -= diamonds;
				Of(m_upgradeEnds, p)[b.BuildingId] = EconomyNow.AddSeconds(c.upNeedTime);
				Settle(p);
				CSBuildingUpgradeRes res = new CSBuildingUpgradeRes();
				res.Buildings.Add(b);
				return res;
			});
			// Boost 1 finishes the upgrade at once, for the diamonds BoostInstantlyDone prices its remaining time at.
			On<CSBuildingBoostReq>((uint)EnmCmdID.CS_BUILDING_BOOST_REQ, (s, req) =>
			{
				Player p = s.Player;
				Settle(p);
				if (req.BoostType == 1)
				{
					BuildingInfo b = Building(p, req.BuildingId);
					if (b.Status != (int)BuildingStatus.Upgrade) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_BUILDING_BOOST_CONDITION);
					int diamonds = InstantPrice(1, b.UpgradeRemainTime);
					if (p.Base.PlayerHardCurrency < diamonds) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
					p.Base.PlayerHardCurrency -= diamonds;
					Of(m_upgradeEnds, p)[req.BuildingId] = EconomyNow;
				}
				Settle(p);
				CSBuildingBoostRes res = new CSBuildingBoostRes();
				res.Buildings.Add(Building(p, req.BuildingId));
				return res;
			});
			// Collecting moves the store into the player's resources and starts production again.
			On<CSCollectReq>((uint)EnmCmdID.CS_COLLECT_REQ, (s, req) =>
			{
				Player p = s.Player;
				Settle(p);
				BuildingInfo b = Building(p, req.BuildingId);
				p.Base.PlayerMoney += (int)b.MoneyStore;
				p.Base.PlayerStone += (int)b.StoneStore;
				p.Base.PlayerSteel += (int)b.SteelStore;
				Of(m_producingSince, p)[b.BuildingId] = EconomyNow;
				Settle(p);
				CSCollectRes res = new CSCollectRes();
				res.Buildings.Add(b);
				return res;
			});

			// Tech: research takes the next level's study_time; 10503 and 10507 settle or finish it.
			On<CSGetTechTreeInfoReq>((uint)EnmCmdID.CS_GET_TECHTREE_INFO_REQ, (s, req) =>
			{
				CSGetTechTreeInfoRes res = new CSGetTechTreeInfoRes();
				foreach (int id in new List<int>(Of(m_techLevels, s.Player).Keys)) res.PlayerTechInfo.Add(Tech(s.Player, id));
				return res;
			});
			// Research costs the next level's use_coin in gold (short of it, ASSETS_LESS); one at a time, up to max_level.
			On<CSUpgradeTechReq>((uint)EnmCmdID.CS_UPGRADE_TECH_REQ, (s, req) =>
			{
				Player p = s.Player;
				int id = int.Parse(req.TechKey);
				TechInfo t = Tech(p, id);
				BaseTechTree next = TechRow(id, t.TechLevel + 1);
				if (next == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_TECH_MAX_LEVEL);
				if (t.RemainTime > 0) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_TECHTREE_NOT_UPDATE);
				if (p.Base.PlayerMoney < next.use_coin) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
				p.Base.PlayerMoney -= next.use_coin;
				Of(m_techEnds, p)[id] = EconomyNow.AddSeconds(next.study_time);
				return new CSUpgradeTechRes { PlayerTechInfo = Tech(p, id) };
			});
			On<CSRefreshTechInfoReq>((uint)EnmCmdID.CS_REFRESH_TECH_INFO_REQ, (s, req) => new CSRefreshTechInfoRes { PlayerTechInfo = Tech(s.Player, int.Parse(req.TechKey)) });
			// Finishing a research at once costs the diamonds BoostInstantlyDone (type 2) prices its remaining time at.
			On<CSRapidupGradeTechReq>((uint)EnmCmdID.CS_RAPID_UPGRADE_TECH_REQ, (s, req) =>
			{
				Player p = s.Player;
				int id = int.Parse(req.TechKey);
				TechInfo t = Tech(p, id);
				if (t.RemainTime <= 0) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_TECHTREE_NOT_UPDATE);
				int diamonds = InstantPrice(2, t.RemainTime);
				if (p.Base.PlayerHardCurrency < diamonds) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
				p.Base.PlayerHardCurrency -= diamonds;
				Of(m_techEnds, p)[id] = EconomyNow;
				return new CSRapidupGradeTechRes { PlayerTechInfo = Tech(p, id) };
			});
		}

		static BuildConfig Config(int buildingId, int level)
		{
			dataconfig.Building row = Table<BuildingArray>("Building").items.Find(r => r.id == buildingId);
			return row == null ? null : Table<BuildConfigArray>("BuildConfig").items.Find(r => r.type == row.type && r.level == level);
		}

		/// <summary>The diamonds that finish a timed job (BoostInstantlyDone type 1 building, 2 tech) with this many seconds left: (A*t+B)^C, cut to its two leading digits.</summary>
		static int InstantPrice(int type, int seconds)
		{
			BoostInstantlyDone f = Table<BoostInstantlyDoneArray>("BoostInstantlyDone").items.Find(r => r.type == type);
			if (f == null) return 0;
			int count = (int)(float)Math.Pow(Math.Max(f.consumeVarA * seconds + f.consumeVarB, 0f), f.consumeVarC);
			double ten = Math.Pow(10, Math.Abs(count).ToString().Length - 2);
			return (int)((int)(count / ten + 0.000001) * ten);
		}

		/// <summary>The diamonds for missing resources at resourcePriceConvert's rates for the HQ's level (rounded up, at least 1 for any).</summary>
		static int ResourceDiamonds(Player p, int money, int stone, int steel)
		{
			resourcePriceConvert r = Table<resourcePriceConvertArray>("resourcePriceConvert").items.Find(x => x.hqLevel == Building(p, 1).Level);
			if (r == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
			return (int)Math.Ceiling(money * r.goldA / 100000f * r.goldB / 100000f + stone * r.alloyA / 100000f * r.alloyB / 100000f
				+ steel * r.dyeA / 100000f * r.dyeB / 100000f);
		}

		static BaseTechTree TechRow(int techId, int level)
		{
			return Table<BaseTechTreeArray>("BaseTechTree").items.Find(r => r.tech_id == techId && r.level == level);
		}

		/// <summary>
		/// Brings the player's buildings to now: a new base gets every building of the table at level 1,
		/// ended upgrades add their level, and producing buildings fill their store up to its cap.
		/// </summary>
		void Settle(Player p)
		{
			DateTime now = EconomyNow;
			Dictionary<int, DateTime> ends = Of(m_upgradeEnds, p), since = Of(m_producingSince, p);
			if (p.Buildings.Count == 0)
			{
				foreach (dataconfig.Building row in Table<BuildingArray>("Building").items)
				{
					Building(p, row.id).Level = 1;
					since[row.id] = now;
				}
			}
			foreach (BuildingInfo b in p.Buildings.Values)
			{
				DateTime end;
				bool upgrading = ends.TryGetValue(b.BuildingId, out end);
				if (upgrading && end <= now)
				{
					b.Level += 1;
					ends.Remove(b.BuildingId);
					upgrading = false;
				}
				b.Status = (int)(upgrading ? BuildingStatus.Upgrade : BuildingStatus.Idle);
				b.UpgradeRemainTime = upgrading ? (int)Math.Ceiling((end - now).TotalSeconds) : 0;
				BuildConfig c = Config(b.BuildingId, b.Level);
				if (c == null || c.proPerNeedTime <= 0) continue;
				DateTime from;
				if (!since.TryGetValue(b.BuildingId, out from)) since[b.BuildingId] = from = now;
				int cycles = (int)((now - from).TotalSeconds / c.proPerNeedTime);
				b.MoneyStore = Math.Min(c.maxMoneyUnit, cycles * c.numPerUnit);
				b.StoneStore = Math.Min(c.maxStoneUnit, cycles * c.numPerUnit);
				b.SteelStore = Math.Min(c.maxSteelUnit, cycles * c.numPerUnit);
				int room = (int)Math.Max(c.maxMoneyUnit - b.MoneyStore, Math.Max(c.maxStoneUnit - b.StoneStore, c.maxSteelUnit - b.SteelStore));
				b.ProductRemainTime = (room + c.numPerUnit - 1) / c.numPerUnit * c.proPerNeedTime;
			}
			// The HQ's level opens the territories TerritorConfig gives it.
			int hq = Building(p, 1).Level, territory = 1;
			foreach (TerritorConfig t in Table<TerritorConfigArray>("TerritorConfig").items)
				if (t.centerLevel <= hq && t.territorId > territory) territory = t.territorId;
			if (p.Base.UnlockedTerritoryMaxID != territory) p.Base.UnlockedTerritoryMaxID = territory;
		}

		/// <summary>The player's tech as of now: an ended research adds its level.</summary>
		TechInfo Tech(Player p, int id)
		{
			Dictionary<int, int> levels = Of(m_techLevels, p);
			Dictionary<int, DateTime> ends = Of(m_techEnds, p);
			int level;
			levels.TryGetValue(id, out level);
			DateTime end;
			int remain = 0;
			if (ends.TryGetValue(id, out end))
			{
				if (end <= EconomyNow)
				{
					level += 1;
					ends.Remove(id);
				}
				else remain = (int)Math.Ceiling((end - EconomyNow).TotalSeconds);
			}
			levels[id] = level;
			return new TechInfo { TechKey = id, TechLevel = level, RemainTime = remain };
		}
	}
}
