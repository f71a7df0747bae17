// Stand-in for the game's servers: the main map's territories and the mall (goods bought with the shipped shop tables' prices).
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
			// The mall: a goods row's price in its currency; its goods go to the player (resources, or a troop or defence type).
			On<CSShopBuyReq>(11101, (s, req) =>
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
			On<CSSGetBuyDenfenceReq>(11103, (s, req) =>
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
			BaseInfoType b = p.Base;
			switch ((currency ?? "").ToUpperInvariant())
			{
				case "HD": b.PlayerHardCurrency = Take(b.PlayerHardCurrency, price, lack); break;
				case "GOLD": b.PlayerMoney = Take(b.PlayerMoney, price, lack); break;
				case "STONE": b.PlayerStone = Take(b.PlayerStone, price, lack); break;
				case "STEEL": b.PlayerSteel = Take(b.PlayerSteel, price, lack); break;
				default: throw new Refusal(EnmStatusCode.ENM_SHOP_RMB_BUY);
			}
		}

		static int Take(int have, int price, EnmStatusCode lack)
		{
			if (have < price) throw new Refusal(lack);
			return have - price;
		}
	}
}
