// Stand-in for the game's servers: the world bosses (the BattleUnit rows of the boss type) and each player's list of them (10623).
using System;
using System.Collections.Generic;
using cs;
using dataconfig;

namespace GameServer
{
	/// <summary>A world boss the server keeps: its unit row, the hit points left and when it goes away.</summary>
	class WorldBoss
	{
		public BattleUnit Unit;
		public int Hp;
		public DateTime Ends;
	}

	public partial class Server
	{
		/// <summary>How long a boss stays on the list once it appears (under a day: the board shows hours, minutes, seconds).</summary>
		static readonly TimeSpan BossTime = TimeSpan.FromHours(12);
		/// <summary>The award of a boss's row: its experience (type 1003, subtype 99, as the board reads it).</summary>
		const int AwardXp = 1003, AwardXpSub = 99;

		readonly Dictionary<int, WorldBoss> m_bosses = new Dictionary<int, WorldBoss>();

		/// <summary>The bosses: every BattleUnit row of the boss type, each kept from the first time it is listed with its full life.</summary>
		List<WorldBoss> Bosses()
		{
			List<WorldBoss> list = new List<WorldBoss>();
			foreach (BattleUnit u in Table<BattleUnitArray>("BattleUnit").items)
			{
				if (u.subType != (int)EnmCorpsType.BOSS) continue;
				WorldBoss b;
				if (!m_bosses.TryGetValue(u.id, out b)) m_bosses[u.id] = b = new WorldBoss { Unit = u, Hp = (int)u.life, Ends = DateTime.UtcNow + BossTime };
				list.Add(b);
			}
			return list;
		}

		partial void RegisterBoss()
		{
			// The list: each boss's life left and time left, its award, and whether the player can share it (a member of an
			// alliance). No boss battle is fought here (its level is the PvP one), so none is fought or awarded yet.
			On<CSGetBossListInfoReq>(10623, (s, req) =>
			{
				CSGetBossListInfoRes res = new CSGetBossListInfoRes();
				List<string> shown = new List<string>();
				foreach (WorldBoss b in Bosses())
				{
					int left = Math.Max(0, (int)(b.Ends - DateTime.UtcNow).TotalSeconds);
					CSBossInfo info = new CSBossInfo { BossId = b.Unit.id.ToString(), CurrentHp = b.Hp, RemainTime = left };
					info.Award.Add(new Item { Type = AwardXp, SubType = AwardXpSub, num = (int)b.Unit.experience });
					CSPlayerBossStatue statue = new CSPlayerBossStatue { IsShare = AllianceOf(s.Player) != null ? 1 : 0, IsFight = 0, IsAward = 0 };
					res.PlayerBossInfo.Add(new CSPlayerBossInfo { BossInfo = info, PlayerBossStatue = statue });
					shown.Add(info.BossId + " (hp " + b.Hp + "/" + (int)b.Unit.life + ", " + left + " s left, share " + statue.IsShare + ")");
				}
				Log("bosses for player " + s.Player.Id + ": " + (shown.Count == 0 ? "none" : string.Join(", ", shown)));
				return res;
			});
		}
	}
}
