// Stand-in for the game's servers: the main map's territories (the prices of their difficulties and AI levels, visits) and the mall (goods bought with the shipped shop tables' prices).
using System;
using System.Collections.Generic;
using cs;
using dataconfig;
using Network;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>By player id: the item types bought in the mall (a defence or troop line shows how many of it are owned).</summary>
		readonly Dictionary<int, List<int>> m_bought = new Dictionary<int, List<int>>();

		partial void RegisterMainMap()
		{
			// A territory's next difficulty (10519) and an AI level of its chosen difficulty (10521) cost what their
			// AreaLevelConfig and AreaAiConfig conditions say; short of it, they are refused.
			Func<Peer, byte[], object> difficulty = m_handlers[(uint)EnmCmdID.CS_UNLOCK_AREA_DIFFCULTY_REQ], ai = m_handlers[(uint)EnmCmdID.CS_UNLOCK_AREA_AI_REQ];
			m_handlers[(uint)EnmCmdID.CS_UNLOCK_AREA_DIFFCULTY_REQ] = (s, body) =>
			{
				CSUnLockAreaDiffcultyReq req = PackCodec.Deserialize<CSUnLockAreaDiffcultyReq>(body);
				Area a = Area(s.Player, req.AreaID);
				int next = a.Unlocked[a.Unlocked.Count - 1].DifficultId + 1;
				AreaLevelConfig row = Table<AreaLevelConfigArray>("AreaLevelConfig").items.Find(r => r.areaId == a.Id && r.areaLv == next);
				if (row == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_AREA_CONFIG_ERROR);
				PayConditions(s.Player, row.lvCondition);
				return difficulty(s, body);
			};
			m_handlers[(uint)EnmCmdID.CS_UNLOCK_AREA_AI_REQ] = (s, body) =>
			{
				CSUnLockAreaAiReq req = PackCodec.Deserialize<CSUnLockAreaAiReq>(body);
				Area a = Area(s.Player, req.AreaID);
				AreaAiConfig row = Table<AreaAiConfigArray>("AreaAiConfig").items.Find(r => r.areaId == a.Id && r.areaLv == a.Difficulty && r.aiId == req.Ai);
				if (row == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_AREA_CONFIG_ERROR);
				if (!a.Current.UnlockAI.Contains(req.Ai)) PayConditions(s.Player, row.levelCondition);
				return ai(s, body);
			};

			// A defence layout saved (11201): kept as before, and its placed defences told (point = unit type).
			Func<Peer, byte[], object> layout = m_handlers[(uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ];
			m_handlers[(uint)EnmCmdID.CS_SET_DEFENCE_INFO_REQ] = (s, body) =>
			{
				CSSetDefenceInfoReq req = PackCodec.Deserialize<CSSetDefenceInfoReq>(body);
				if (req.DefenceSet != null)
					Log("defence layout of player " + s.Player.Id + "'s area " + req.DefenceSet.TerritoryId + " saved: "
						+ string.Join(", ", req.DefenceSet.DefensePoint.FindAll(d => d.UnitId > 0).ConvertAll(d => "point " + d.Point + " = " + d.UnitId)));
				return layout(s, body);
			};

			// A visit to a player's map: both players' base info and the territories he chose.
			On<CSPreviewPlayerReq>((uint)EnmCmdID.CS_PREVIEW_PLAYER_REQ, (s, req) =>
			{
				Player target = PlayerById(req.PlayerID);
				if (target == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_NOT_FIND_PLAYER);
				Settle(target);
				CSPreviewPlayerRes res = new CSPreviewPlayerRes { CurrentPlayerInfo = s.Player.Base, TargetPlayerInfo = target.Base };
				foreach (Area a in Areas(target).Values) res.CurAreaList.Add(Choice(a));
				return res;
			});

			// The mall: a goods row's price in its currency; its goods go to the player (resources, or a troop or defence type).
			On<CSShopBuyReq>((uint)EnmCmdID.CS_SHOP_BUY_REQ, (s, req) =>
			{
				Player p = s.Player;
				shopSencondCategory row = Table<shopSencondCategoryArray>("shopSencondCategory").items.Find(r => r.goodsId == req.GoodsId);
				if (row == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_NOT_FOUND_GOODS);
				Pay(p, row.currency, row.price, EnmStatusCode.ENM_SHOP_LACK_RESOURCE);
				List<int> bought = Bought(p);
				foreach (shopSencondCategory.InternalType_goods g in row.goods)
				{
					shopItemType item = Table<shopItemTypeArray>("shopItemType").items.Find(r => r.itemTypeId == g.itemTypeId);
					switch (item == null ? "" : item.identify.ToUpperInvariant())
					{
						case "GOLD": p.Base.PlayerMoney += g.count; break;
						case "STONE": p.Base.PlayerStone += g.count; break;
						case "STEEL": p.Base.PlayerSteel += g.count; break;
						case "HD": p.Base.PlayerHardCurrency += g.count; break;
						case "DEFENCE":
						case "ATTACK":
							bought.Add(g.itemTypeId);
							SortedDictionary<int, int> units = Army(p).Units;
							if (!units.ContainsKey(item.itemId)) units[item.itemId] = 1;
							break;
					}
				}
				return new CSShopBuyRes { Status = 0 };
			});
			On<CSSGetBuyDenfenceReq>((uint)EnmCmdID.CS_GET_BUY_DENFENCE_REQ, (s, req) =>
			{
				CSSGetBuyDenfenceRes res = new CSSGetBuyDenfenceRes();
				res.ItemTypeId.AddRange(Bought(s.Player));
				return res;
			});
		}

		List<int> Bought(Player p)
		{
			List<int> b;
			if (!m_bought.TryGetValue(p.Id, out b)) m_bought[p.Id] = b = new List<int>();
			return b;
		}

		/// <summary>Takes a price in the shop's currency names (HD diamonds, GOLD, STONE, STEEL), refusing with lack when the player has less; RMB is real money, never paid here.</summary>
		static void Pay(Player p, string currency, int price, EnmStatusCode lack)
		{
			Pay(p.Base, currency, price, lack);
		}

		static void Pay(BaseInfoType b, string currency, int price, EnmStatusCode lack)
		{
			switch ((currency ?? "").ToUpperInvariant())
			{
				case "HD": b.PlayerHardCurrency = Take(b.PlayerHardCurrency, price, lack); break;
				case "GOLD": b.PlayerMoney = Take(b.PlayerMoney, price, lack); break;
				case "STONE": b.PlayerStone = Take(b.PlayerStone, price, lack); break;
				case "STEEL": b.PlayerSteel = Take(b.PlayerSteel, price, lack); break;
				default: throw new Refusal(EnmStatusCode.ENM_SHOP_RMB_BUY);
			}
		}

		/// <summary>
		/// Takes the costs of an area's conditions ("kind_currency_amount", currency 1 diamonds, 2 gold, 3 stone, 4 steel),
		/// all or none: short of any, refused with ASSETS_LESS.
		/// </summary>
		static void PayConditions(Player p, List<string> conditions)
		{
			BaseInfoType b = p.Base, after = new BaseInfoType { PlayerHardCurrency = b.PlayerHardCurrency, PlayerMoney = b.PlayerMoney, PlayerStone = b.PlayerStone, PlayerSteel = b.PlayerSteel };
			foreach (string c in conditions)
			{
				string[] parts = c.Split('_');
				if (parts.Length < 3) continue;
				Pay(after, new[] { "", "HD", "GOLD", "STONE", "STEEL" }[int.Parse(parts[1])], int.Parse(parts[2]), EnmStatusCode.ENM_STATUS_CODE_ASSETS_LESS);
			}
			b.PlayerHardCurrency = after.PlayerHardCurrency;
			b.PlayerMoney = after.PlayerMoney;
			b.PlayerStone = after.PlayerStone;
			b.PlayerSteel = after.PlayerSteel;
		}

		static int Take(int have, int price, EnmStatusCode lack)
		{
			if (have < price) throw new Refusal(lack);
			return have - price;
		}
	}
}
