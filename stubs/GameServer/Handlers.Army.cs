// Stand-in for the game's servers: troop types (unlocks and levels, at the shipped tables' prices) and PvP-skill levels that later replies show; the VIP claims and stamina buys each player has made (Handlers.Shops.cs).
using System;
using System.Collections.Generic;
using cs;
using dataconfig;

namespace GameServer
{
	/// <summary>What one player has of the army side.</summary>
	class Army
	{
		/// <summary>Unit type (and PvP skill id) -> level; 0 or absent is locked.</summary>
		public SortedDictionary<int, int> Units = new SortedDictionary<int, int>(), Skills = new SortedDictionary<int, int>();
		/// <summary>Unit type -> how many of it are unlocked (each BattleUnitShop row of the type is one).</summary>
		public SortedDictionary<int, int> Unlocks = new SortedDictionary<int, int>();
		public bool[] VipAwards = new bool[2];
		public bool VipGift;
		public int PowerBuys;
	}

	public partial class Server
	{
		readonly Dictionary<int, Army> m_army = new Dictionary<int, Army>();

		Army Army(Player p)
		{
			Army a;
			if (!m_army.TryGetValue(p.Id, out a)) m_army[p.Id] = a = new Army();
			return a;
		}

		static List<CSBattleUnitInfo> UnitList(SortedDictionary<int, int> levels)
		{
			List<CSBattleUnitInfo> list = new List<CSBattleUnitInfo>();
			foreach (var u in levels) list.Add(new CSBattleUnitInfo { Type = u.Key, Level = u.Value });
			return list;
		}

		void RegisterArmy()
		{
			// Troops: the n-th unlock of a type is priced by its n-th BattleUnitShop row (gold or diamonds, HQ level
			// centerLevel); an upgrade by the corpsConfig row of its level (needGold, needStone, needSteel, barracks level
			// buildingLevel). CostFlag 2 pays what is short in diamonds at resourcePriceConvert's rates.
			On<CSGetBattleUnitInfoReq>((uint)EnmCmdID.CS_GET_BATTLE_UNIT_INFO_REQ, (s, req) =>
			{
				CSGetBattleUnitInfoRes res = new CSGetBattleUnitInfoRes();
				res.info.AddRange(UnitList(Army(s.Player).Units));
				return res;
			});
			On<CSGetDefenceUnitInfoReq>((uint)EnmCmdID.CS_GET_DEFENCE_UNIT_INFO_REQ, (s, req) =>
			{
				CSGetDefenceUnitInfoRes res = new CSGetDefenceUnitInfoRes();
				res.Unit.AddRange(UnitList(Army(s.Player).Units));
				return res;
			});
			On<CSUnlockBattleUnitReq>((uint)EnmCmdID.CS_UNLOCK_BATTLE_UNIT_REQ, (s, req) =>
			{
				Player p = s.Player;
				Army a = Army(p);
				List<BattleUnitShop> rows = Table<BattleUnitShopArray>("BattleUnitShop").items.FindAll(r => r.subType == req.Type);
				int n = Owned(p, req.Type);
				if (rows.Count == 0) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_UNIT_CONFIG_ERROR);
				if (n >= rows.Count) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_UNIT_HAS_UNLOCK);
				BattleUnitShop row = rows[n];
				if (Building(p, 1).Level < row.centerLevel) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_BUILDING_LEVEL_TOO_LOW);
				if (req.payType == (int)EnmCurrencyType.DIAMOND) PayUnit(p, 0, 0, 0, row.upNeedDiamond, 1);
				else PayUnit(p, row.upNeedMoney, 0, 0, 0, req.CostFlag);
				int unlocked;
				a.Unlocks.TryGetValue(req.Type, out unlocked);
				a.Unlocks[req.Type] = unlocked + 1;
				int lv;
				a.Units.TryGetValue(req.Type, out lv);
				a.Units[req.Type] = Math.Max(lv, 1);
				return new CSUnlockBattleUnitRes { unit = new CSBattleUnitInfo { Type = req.Type, Level = a.Units[req.Type] } };
			});
			On<CSUpgradeBattleUnitReq>((uint)EnmCmdID.CS_UPGRADE_BATTLE_UNIT_REQ, (s, req) =>
			{
				Player p = s.Player;
				SortedDictionary<int, int> units = Army(p).Units;
				int lv;
				if (!units.TryGetValue(req.type, out lv) || lv == 0) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_UNIT_IS_LOCK);
				List<corpsConfig> levels = Table<corpsConfigArray>("corpsConfig").items;
				corpsConfig row = levels.Find(r => r.corpType == req.type && r.level == lv);
				if (row == null || !levels.Exists(r => r.corpType == req.type && r.level == lv + 1)) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_UNIT_HAS_NO_HIGHER);
				// The attack study (building 2) gates attack units, the defence study (3) defence ones.
				if (Building(p, row.battleType == (int)BattleType.Attack ? 2 : 3).Level < row.buildingLevel) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_BUILDING_LEVEL_TOO_LOW);
				PayUnit(p, row.needGold, row.needStone, row.needSteel, 0, req.CostFlag);
				units[req.type] = lv + 1;
				return new CSUpgradeBattleUnitRes { unit = new CSBattleUnitInfo { Type = req.type, Level = lv + 1 } };
			});

			// PvP skills: bought in the PvP shop (11107, Handlers.Reports.cs) at level 1, listed by 10851 and the base info; 10853
			// upgrades one at its level's PvpSkillData price: upgradeMode1 (Flag 1) or upgradeMode2 (Flag 2), each "n_currency_amount"
			// (1 diamonds, 2 gold, 3 steel, 4 stone, 5 honour).
			On<CSGetPVPSkillInfoReq>((uint)EnmCmdID.CS_GET_PVP_SKILL_INFO_REQ, (s, req) =>
			{
				CSGetPVPSkillInfoRes res = new CSGetPVPSkillInfoRes();
				res.Info.AddRange(SkillList(Army(s.Player)));
				return res;
			});
			On<CSUpgradePVPSkillReq>((uint)EnmCmdID.CS_UPGRADE_PVP_SKILL_REQ, (s, req) =>
			{
				Player p = s.Player;
				SortedDictionary<int, int> skills = Army(p).Skills;
				int lv;
				if (!skills.TryGetValue(req.Id, out lv)) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_SKILL_IS_LOCK);
				List<PvpSkillData> levels = Table<PvpSkillDataArray>("PvpSkillData").items;
				PvpSkillData row = levels.Find(r => r.id == req.Id && r.level == lv);
				if (row == null || !levels.Exists(r => r.id == req.Id && r.level == lv + 1)) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_SKILL_HAS_NO_HIGHER);
				int[] price = new int[6];
				foreach (string cost in req.Flag == 2 ? row.upgradeMode2 : row.upgradeMode1)
				{
					string[] f = cost.Split('_');
					price[int.Parse(f[1])] += int.Parse(f[2]);
				}
				BaseInfoType b = p.Base;
				if (b.PlayerHardCurrency < price[1] || b.PlayerMoney < price[2] || b.PlayerSteel < price[3] || b.PlayerStone < price[4] || b.PlayerHo < price[5])
					throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
				b.PlayerHardCurrency -= price[1];
				b.PlayerMoney -= price[2];
				b.PlayerSteel -= price[3];
				b.PlayerStone -= price[4];
				b.PlayerHo -= price[5];
				skills[req.Id] = lv + 1;
				return new CSUpgradePVPSkillRes { Skill = new CSPVPSkillInfo { Id = req.Id, Level = lv + 1 } };
			});
			Func<Peer, byte[], object> baseInfo;
			if (m_handlers.TryGetValue((uint)EnmCmdID.CS_GET_BASEINFO_REQ, out baseInfo))
				m_handlers[(uint)EnmCmdID.CS_GET_BASEINFO_REQ] = (s, body) =>
				{
					CSGetBaseInfoRes res = (CSGetBaseInfoRes)baseInfo(s, body);
					res.Skill.AddRange(SkillList(Army(s.Player)));
					return res;
				};
		}

		/// <summary>Takes a unit's price; with CostFlag 2 the gold, stone and steel short are paid in diamonds.</summary>
		static void PayUnit(Player p, int gold, int stone, int steel, int diamonds, int costFlag)
		{
			BaseInfoType b = p.Base;
			int lackMoney = Math.Max(0, gold - b.PlayerMoney), lackStone = Math.Max(0, stone - b.PlayerStone), lackSteel = Math.Max(0, steel - b.PlayerSteel);
			if (lackMoney + lackStone + lackSteel > 0)
			{
				if (costFlag != 2) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
				diamonds += ResourceDiamonds(p, lackMoney, lackStone, lackSteel);
			}
			if (b.PlayerHardCurrency < diamonds) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
			b.PlayerMoney -= gold - lackMoney;
			b.PlayerStone -= stone - lackStone;
			b.PlayerSteel -= steel - lackSteel;
			b.PlayerHardCurrency -= diamonds;
		}

		/// <summary>How many of a unit type the player has: unlocked, or bought in the mall (its shopItemType rows).</summary>
		int Owned(Player p, int type)
		{
			int n;
			Army(p).Unlocks.TryGetValue(type, out n);
			List<shopItemType> items = Table<shopItemTypeArray>("shopItemType").items;
			return n + Bought(p).FindAll(id => items.Exists(i => i.itemTypeId == id && i.itemId == type)).Count;
		}

		/// <summary>By channel: the player's units as last sent on it.</summary>
		readonly Dictionary<Peer, string> m_unitsSent = new Dictionary<Peer, string>();

		/// <summary>
		/// The player's units (type, how many unlocked or bought in the mall, level) when the channel hasn't had them as they
		/// are: they ride along with the reply (the common data's unit list), else null.
		/// </summary>
		List<PlayerUnit> UnitsToSend(Peer s)
		{
			if (s != s.Player.Session || s.PendingKey != null) return null;
			List<PlayerUnit> units = new List<PlayerUnit>();
			foreach (var u in Army(s.Player).Units) units.Add(new PlayerUnit { Type = u.Key, Num = Owned(s.Player, u.Key), Level = u.Value });
			string now = string.Join(",", units.ConvertAll(u => u.Type + ":" + u.Num + ":" + u.Level)), sent;
			m_unitsSent.TryGetValue(s, out sent);
			if (units.Count == 0 || now == sent) return null;
			m_unitsSent[s] = now;
			return units;
		}

		static List<CSPVPSkillInfo> SkillList(Army a)
		{
			List<CSPVPSkillInfo> list = new List<CSPVPSkillInfo>();
			foreach (var k in a.Skills) list.Add(new CSPVPSkillInfo { Id = k.Key, Level = k.Value });
			return list;
		}
	}
}
