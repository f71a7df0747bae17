// Stand-in for the game's servers: territory difficulties and AI levels (unlock, choose) that the area and defence replies show.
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

		/// <summary>The area with every unlocked difficulty (10525 and the unlock replies).</summary>
		static TerritoryArea Unlocks(Area a)
		{
			TerritoryArea t = new TerritoryArea { AreaId = a.Id };
			t.UnlockDifficult.AddRange(a.Unlocked);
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
			Func<Peer, byte[], object> creationArea = m_handlers[10515], defence = m_handlers[10517];
			m_handlers[10515] = (s, body) =>
			{
				CSGetCreationAreaInfoRes res = (CSGetCreationAreaInfoRes)creationArea(s, body);
				foreach (Area a in Areas(s.Player).Values) res.CurAreaList.Add(Choice(a));
				return res;
			};
			m_handlers[10517] = (s, body) =>
			{
				CSGetDefenceInfoRes res = (CSGetDefenceInfoRes)defence(s, body);
				foreach (Area a in Areas(s.Player).Values)
					res.MaxDiffcultyInfo.Add(new MaxUnlockDiffculty { AreaID = a.Id, MaxDiffculty = a.Unlocked[a.Unlocked.Count - 1].DifficultId });
				return res;
			};
			On<CSGetSingleAreaInfoReq>(10525, (s, req) => new CSGetSingleAreaInfoRes { SingleAreaInfo = Unlocks(Area(s.Player, req.AreaID)) });
			// A new difficulty opens with AI 1 and becomes the area's choice.
			On<CSUnLockAreaDiffcultyReq>(10519, (s, req) =>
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
			On<CSUnLockAreaAiReq>(10521, (s, req) =>
			{
				Area a = Area(s.Player, req.AreaID);
				if (!a.Current.UnlockAI.Contains(req.Ai)) a.Current.UnlockAI.Add(req.Ai);
				CSUnLockAreaAiRes res = new CSUnLockAreaAiRes();
				res.UnlockArea.Add(Unlocks(a));
				return res;
			});
			On<CSChangeAreaReq>(10523, (s, req) =>
			{
				Area a = Area(s.Player, req.CurArea);
				if (a.Current.UnlockAI.Contains(req.CurAI)) a.Ai = req.CurAI;
				LevelDefenseLayout layout;
				s.Player.Defence.TryGetValue(a.Id, out layout);
				return new CSChangeAreaRes { EnableArea = Choice(a), defenceInfo = layout };
			});
		}
	}
}
