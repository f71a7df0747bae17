// Stand-in for the game's servers: troop and PvP-skill levels, PvP-shop skills, VIP claims and stamina buys that later replies show.
using System;
using System.Collections.Generic;
using cs;

namespace GameServer
{
	/// <summary>What one player has of the army side.</summary>
	class Army
	{
		/// <summary>Unit type (and PvP skill id) -> level; 0 or absent is locked.</summary>
		public SortedDictionary<int, int> Units = new SortedDictionary<int, int>(), Skills = new SortedDictionary<int, int>();
		public bool[] VipAwards = new bool[2];
		public bool VipGift;
		public int PowerBuys;
	}

	public partial class Server
	{
		/// <summary>Stamina buys allowed; a buy beyond them changes nothing.</summary>
		public const int MaxPowerBuys = 5;
		/// <summary>The PvP shop's catalogue: goods id -> the skill it sells (goods missing here sell no skill).</summary>
		public readonly Dictionary<int, int> PvpGoods = new Dictionary<int, int>();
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
			// Troops: unlock makes level 1, upgrade adds one; both lists show the levels.
			On<CSGetBattleUnitInfoReq>(10509, (s, req) =>
			{
				CSGetBattleUnitInfoRes res = new CSGetBattleUnitInfoRes();
				res.info.AddRange(UnitList(Army(s.Player).Units));
				return res;
			});
			On<CSGetDefenceUnitInfoReq>(10527, (s, req) =>
			{
				CSGetDefenceUnitInfoRes res = new CSGetDefenceUnitInfoRes();
				res.Unit.AddRange(UnitList(Army(s.Player).Units));
				return res;
			});
			On<CSUnlockBattleUnitReq>(10511, (s, req) =>
			{
				SortedDictionary<int, int> units = Army(s.Player).Units;
				int lv;
				units.TryGetValue(req.Type, out lv);
				units[req.Type] = Math.Max(lv, 1);
				return new CSUnlockBattleUnitRes { unit = new CSBattleUnitInfo { Type = req.Type, Level = units[req.Type] } };
			});
			On<CSUpgradeBattleUnitReq>(10513, (s, req) =>
			{
				SortedDictionary<int, int> units = Army(s.Player).Units;
				int lv;
				if (!units.TryGetValue(req.type, out lv) || lv == 0) throw new ArgumentException("unit " + req.type + " is locked");
				units[req.type] = lv + 1;
				return new CSUpgradeBattleUnitRes { unit = new CSBattleUnitInfo { Type = req.type, Level = lv + 1 } };
			});

			// PvP skills: bought in the PvP shop (11107) at level 1, upgraded by 10853, listed by 10851 and the base info.
			On<CSGetPVPSkillInfoReq>(10851, (s, req) =>
			{
				CSGetPVPSkillInfoRes res = new CSGetPVPSkillInfoRes();
				res.Info.AddRange(SkillList(Army(s.Player)));
				return res;
			});
			On<CSShoppvpBuyReq>(11107, (s, req) =>
			{
				int skill;
				if (PvpGoods.TryGetValue(req.GoodsId, out skill) && !Army(s.Player).Skills.ContainsKey(skill))
					Army(s.Player).Skills[skill] = 1;
				return new CSShoppvpBuyRes { Status = 0 };
			});
			On<CSUpgradePVPSkillReq>(10853, (s, req) =>
			{
				SortedDictionary<int, int> skills = Army(s.Player).Skills;
				int lv;
				if (!skills.TryGetValue(req.Id, out lv)) throw new ArgumentException("skill " + req.Id + " not owned");
				skills[req.Id] = lv + 1;
				return new CSUpgradePVPSkillRes { Skill = new CSPVPSkillInfo { Id = req.Id, Level = lv + 1 } };
			});
			Func<Peer, byte[], object> baseInfo;
			if (m_handlers.TryGetValue(10201, out baseInfo))
				m_handlers[10201] = (s, body) =>
				{
					CSGetBaseInfoRes res = (CSGetBaseInfoRes)baseInfo(s, body);
					res.Skill.AddRange(SkillList(Army(s.Player)));
					return res;
				};

			// VIP: the two daily awards (diamonds, resources) and the gift bag, each taken once.
			On<CSGetVipInfoReq>(20001, (s, req) => VipInfo(Army(s.Player)));
			On<CSGetVipAwardReq>(20003, (s, req) =>
			{
				if (req.AwardType < 1 || req.AwardType > 2) throw new ArgumentException("award type " + req.AwardType);
				Army(s.Player).VipAwards[req.AwardType - 1] = true;
				return NewReply(20004);
			});
			On<CSBuyVipGiftbagReq>(20005, (s, req) =>
			{
				Army(s.Player).VipGift = true;
				return NewReply(20006);
			});

			// Stamina: the count of buys today against the cap; the stamina itself is the base info's.
			On<CSGetPowerInfoReq>(20701, (s, req) => new CSGetPowerInfoRes { PowerInfo = PowerInfo(s.Player) });
			On<CSBuyPowerReq>(20703, (s, req) =>
			{
				Army a = Army(s.Player);
				if (a.PowerBuys < MaxPowerBuys) a.PowerBuys++;
				return new CSBuyPowerRes { PowerInfo = PowerInfo(s.Player) };
			});
		}

		static List<CSPVPSkillInfo> SkillList(Army a)
		{
			List<CSPVPSkillInfo> list = new List<CSPVPSkillInfo>();
			foreach (var k in a.Skills) list.Add(new CSPVPSkillInfo { Id = k.Key, Level = k.Value });
			return list;
		}

		static CSGetVipInfoRes VipInfo(Army a)
		{
			CSGetVipInfoRes res = new CSGetVipInfoRes { Gift = new GiftInfo { IsAward = a.VipGift } };
			res.AwardData.Add(new AwardInfo { IsAward = a.VipAwards[0], CurrencyType = EnmCurrencyType.DIAMOND });
			res.AwardData.Add(new AwardInfo { IsAward = a.VipAwards[1], CurrencyType = EnmCurrencyType.GOLD });
			return res;
		}

		CSPowerInfo PowerInfo(Player p)
		{
			return new CSPowerInfo { BuyCount = Army(p).PowerBuys, MaxBuyCount = MaxPowerBuys, CurrentNumber = p.Base.PlayerPower };
		}
	}
}
