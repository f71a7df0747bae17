// Stand-in for the game's servers: stamina buys, VIP membership (a mall goods) and rewards, the booster shop and the collection's unlocks (named
// JSON calls), gift codes (10107 and the gift-code server's HTTP call).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using cs;
using dataconfig;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>Gift codes: code -> its award (EnmCurrencyType -> amount); each player takes a code once.</summary>
		public readonly Dictionary<string, Dictionary<EnmCurrencyType, int>> GiftCodes = new Dictionary<string, Dictionary<EnmCurrencyType, int>>
		{
			{ "WELCOME", new Dictionary<EnmCurrencyType, int> { { EnmCurrencyType.DIAMOND, 50 } } },
			{ "GOLDRUSH", new Dictionary<EnmCurrencyType, int> { { EnmCurrencyType.GOLD, 500 } } },
		};
		readonly Dictionary<int, HashSet<string>> m_usedCodes = new Dictionary<int, HashSet<string>>();
		/// <summary>The device each player last logged in from (the gift-code server knows a player by it).</summary>
		readonly Dictionary<string, Player> m_devices = new Dictionary<string, Player>();
		/// <summary>Collection items unlocked, by player id.</summary>
		readonly Dictionary<int, HashSet<string>> m_unlockedItems = new Dictionary<int, HashSet<string>>();

		partial void RegisterShops()
		{
			Func<Peer, byte[], object> login = m_handlers[(uint)EnmCmdID.CS_LOGIN_REQ];
			m_handlers[(uint)EnmCmdID.CS_LOGIN_REQ] = (s, body) =>
			{
				object res = login(s, body);
				m_devices[Network.PackCodec.Deserialize<CSLoginReq>(body).Token ?? ""] = s.Player;
				return res;
			};

			// Stamina: the Power row of the buys made so far prices the next buy in diamonds and gives its power.
			On<CSGetPowerInfoReq>((uint)EnmCmdID.CS_GET_POWER_INFO_REQ, (s, req) => new CSGetPowerInfoRes { PowerInfo = Stamina(s.Player) });
			On<CSBuyPowerReq>((uint)EnmCmdID.CS_BUY_POWER_REQ, (s, req) =>
			{
				Army a = Army(s.Player);
				List<Power> rows = Table<PowerArray>("Power").items;
				Power row = a.PowerBuys < rows.Count ? rows[a.PowerBuys] : null;
				if (row == null) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_VALIDATION);
				if (s.Player.Base.PlayerHardCurrency < row.diamond) throw new Refusal(EnmStatusCode.ENM_STATUS_LACK_HARD_CURRENCY);
				a.PowerBuys++;
				s.Player.Base.PlayerHardCurrency -= row.diamond;
				s.Player.Base.PlayerPower += row.power;
				Log("player " + s.Player.Id + " bought " + row.power + " stamina for " + row.diamond + " diamonds (stamina " + s.Player.Base.PlayerPower + ")");
				return new CSBuyPowerRes { PowerInfo = Stamina(s.Player) };
			});

			// VIP: a member takes each daily award once (1: VIPConfig's diamonds, 2: its first resource) and buys the gift bag once.
			On<CSGetVipInfoReq>((uint)EnmCmdID.CS_GET_VIP_INFO_REQ, (s, req) => VipRewards(s.Player));
			On<CSGetVipAwardReq>((uint)EnmCmdID.CS_GET_VIP_AWARD_REQ, (s, req) =>
			{
				VIPConfig vip = Vip(s.Player);
				bool[] taken = Army(s.Player).VipAwards;
				int i = req.AwardType - 1;
				if (vip == null || i < 0 || i > 1 || taken[i]) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_VALIDATION);
				taken[i] = true;
				AwardInfo award = VipRewards(s.Player).AwardData[i];
				Credit(s.Player, 1001, (int)award.CurrencyType, award.AwardNum);
				Log("player " + s.Player.Id + " took the VIP award of " + award.AwardNum + " " + award.CurrencyType);
				return NewReply((uint)EnmCmdID.CS_GET_VIP_AWARD_RES);
			});
			On<CSBuyVipGiftbagReq>((uint)EnmCmdID.CS_BUY_VIP_GIFT_BAG_REQ, (s, req) =>
			{
				VIPConfig vip = Vip(s.Player);
				Army a = Army(s.Player);
				if (vip == null || a.VipGift) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_VALIDATION);
				if (s.Player.Base.PlayerHardCurrency < vip.giftBagPrice) throw new Refusal(EnmStatusCode.ENM_STATUS_LACK_HARD_CURRENCY);
				a.VipGift = true;
				s.Player.Base.PlayerHardCurrency -= vip.giftBagPrice;
				foreach (VIPConfig.InternalType_gift g in vip.gift) Credit(s.Player, 1001, g.resourceType, g.@base + g.rate * s.Player.Base.PlayerLevel);
				Log("player " + s.Player.Id + " bought the VIP gift bag for " + vip.giftBagPrice + " diamonds");
				return NewReply((uint)EnmCmdID.CS_BUY_VIP_GIFT_BAG_RES);
			});

			// VIP membership, sold in the mall (its goods of identify "VIP", itemId the VIPConfig id): paid as any goods, then the
			// player is a member of that level for its validTime, with the day's awards and the gift bag still to take.
			Func<Peer, byte[], object> mall = m_handlers[(uint)EnmCmdID.CS_SHOP_BUY_REQ];
			m_handlers[(uint)EnmCmdID.CS_SHOP_BUY_REQ] = (s, body) =>
			{
				shopSencondCategory row = Table<shopSencondCategoryArray>("shopSencondCategory").items.Find(r => r.goodsId == Network.PackCodec.Deserialize<CSShopBuyReq>(body).GoodsId);
				shopItemType item = row == null ? null : row.goods.Select(g => Table<shopItemTypeArray>("shopItemType").items.Find(i => i.itemTypeId == g.itemTypeId))
					.FirstOrDefault(i => i != null && (i.identify ?? "").ToUpperInvariant() == "VIP");
				VIPConfig vip = item == null ? null : Table<VIPConfigArray>("VIPConfig").items.Find(v => v.id == item.itemId);
				object res = mall(s, body);
				if (vip != null)
				{
					Army a = Army(s.Player);
					s.Player.Base.VipID = vip.id;
					s.Player.Base.VipTime = vip.validTime;
					a.VipAwards = new bool[2];
					a.VipGift = false;
					Log("player " + s.Player.Id + " is a " + vip.name + " member for " + vip.validTime + " s");
				}
				return res;
			};

			// The PvP record also lists the soldiers the player has unlocked (his attack units, BattleUnit mainType 2): the match
			// screen's mercenary selection offers them.
			Func<Peer, byte[], object> pvpInfo = m_handlers[(uint)EnmCmdID.CS_PVP_GET_PLAYER_DATA_REQ];
			m_handlers[(uint)EnmCmdID.CS_PVP_GET_PLAYER_DATA_REQ] = (s, body) =>
			{
				CSGetPvPPlayerBaseInfoRes res = (CSGetPvPPlayerBaseInfoRes)pvpInfo(s, body);
				List<BattleUnit> kinds = Table<BattleUnitArray>("BattleUnit").items;
				foreach (KeyValuePair<int, int> u in Army(s.Player).Units)
				{
					if (u.Value > 0 && kinds.Exists(k => k.subType == u.Key && k.mainType == 2)) res.PlayerSoldersInfo.Add(new SoldersInfo { SolderId = u.Key, SolderLevel = u.Value });
				}
				return res;
			};

			// Gift codes typed in the redeem screen.
			On<CSReedemCodeReq>((uint)EnmCmdID.CS_REEDEM_CODE_REQ, (s, req) =>
			{
				string refused = Redeem(s.Player, req.Code ?? "");
				if (refused != null) throw new Refusal(GiftCodes.ContainsKey(req.Code ?? "") ? EnmStatusCode.ENM_STATUS_CODE_USED_ERR : EnmStatusCode.ENM_STATUS_CODE_GET_GIFTCODE);
				return new CSReedemCodeRes();
			});

			// The named JSON calls of the shops: an answer with no body is a failed call.
			Func<Peer, byte[], object> php = m_handlers[1];
			m_handlers[1] = (s, body) =>
			{
				CSPhpReq req = Network.PackCodec.Deserialize<CSPhpReq>(body);
				string refused = null;
				if (req.Api == "buy") refused = BuyPacks(s.Player, (req.Query ?? "").Replace("articleid=", "").Split(',', StringSplitOptions.RemoveEmptyEntries));
				else if (req.Api == "unlockitem") refused = UnlockItem(s.Player, SimpleJSON.JSON.Parse(req.Params)["item_id"].Value);
				else return php(s, body);
				Log(req.Api + (refused != null ? " refused for player " + s.Player.Id + ": " + refused : " done for player " + s.Player.Id + ": " + req.Query + req.Params));
				return new CSPhpRes { Body = refused == null ? "{}" : "" };
			};
		}

		CSPowerInfo Stamina(Player p)
		{
			return new CSPowerInfo { BuyCount = Army(p).PowerBuys, MaxBuyCount = Table<PowerArray>("Power").items.Count, CurrentNumber = p.Base.PlayerPower };
		}

		/// <summary>The player's VIP level (VIPConfig id), or null when he isn't a member.</summary>
		VIPConfig Vip(Player p)
		{
			return p.Base.VipID == 0 || p.Base.VipTime == 0 ? null : Table<VIPConfigArray>("VIPConfig").items.Find(v => v.id == p.Base.VipID);
		}

		CSGetVipInfoRes VipRewards(Player p)
		{
			Army a = Army(p);
			VIPConfig vip = Vip(p);
			CSGetVipInfoRes res = new CSGetVipInfoRes { Gift = new GiftInfo { IsAward = a.VipGift } };
			VIPConfig.InternalType_resource resource = vip != null ? vip.resource.FirstOrDefault() : null;
			res.AwardData.Add(new AwardInfo { IsAward = a.VipAwards[0], CurrencyType = EnmCurrencyType.DIAMOND, AwardNum = vip != null ? vip.diamondAward : 0 });
			res.AwardData.Add(new AwardInfo { IsAward = a.VipAwards[1], CurrencyType = resource != null ? (EnmCurrencyType)resource.resourceType : EnmCurrencyType.GOLD,
				AwardNum = resource != null ? resource.@base + resource.rate * p.Base.PlayerLevel : 0 });
			foreach (VIPConfig.InternalType_gift g in vip != null ? vip.gift : new List<VIPConfig.InternalType_gift>())
			{
				int n = g.@base + g.rate * p.Base.PlayerLevel;
				switch ((EnmCurrencyType)g.resourceType)
				{
					case EnmCurrencyType.DIAMOND: res.Gift.Diamond = n; break;
					case EnmCurrencyType.GOLD: res.Gift.Gold = n; break;
					case EnmCurrencyType.STONE: res.Gift.Dye = n; break;
					case EnmCurrencyType.STEEL: res.Gift.Alloy = n; break;
				}
			}
			return res;
		}

		/// <summary>Booster packs of the Shop table: paid in gold (SoftCy) or diamonds (HardCy), giving their currencies;
		/// real-money packs are not sold here. Returns why it was refused, or null.</summary>
		string BuyPacks(Player p, string[] articles)
		{
			List<Shop> packs = new List<Shop>();
			foreach (string a in articles)
			{
				Shop pack = Table<ShopArray>("Shop").items.Find(r => r.id.ToString() == a.Trim());
				if (pack == null) return "no article " + a;
				if (pack.currency != (int)ShopInfo.EN_Currency.SoftCy && pack.currency != (int)ShopInfo.EN_Currency.HardCy) return "article " + a + " is sold for real money";
				packs.Add(pack);
			}
			int gold = packs.Where(r => r.currency == (int)ShopInfo.EN_Currency.SoftCy).Sum(r => r.price);
			int diamonds = packs.Where(r => r.currency == (int)ShopInfo.EN_Currency.HardCy).Sum(r => r.price);
			if (p.Base.PlayerMoney < gold || p.Base.PlayerHardCurrency < diamonds) return "costs " + gold + " gold and " + diamonds + " diamonds";
			p.Base.PlayerMoney -= gold;
			p.Base.PlayerHardCurrency -= diamonds;
			foreach (Shop.InternalType_reference r in packs.SelectMany(pack => pack.reference))
			{
				if (r.type == (int)ShopInfo.EN_referenceType.SoftCurrency) p.Base.PlayerMoney += r.quantity;
				if (r.type == (int)ShopInfo.EN_referenceType.HardCurrency) p.Base.PlayerHardCurrency += r.quantity;
			}
			return null;
		}

		/// <summary>A collection item (a mercenary's card set), priced by its Price row ("item_" + id). Returns why it was refused, or null.</summary>
		string UnlockItem(Player p, string item)
		{
			Price price = Table<PriceArray>("Price").items.Find(r => r.key == "item_" + item);
			HashSet<string> owned;
			if (!m_unlockedItems.TryGetValue(p.Id, out owned)) m_unlockedItems[p.Id] = owned = new HashSet<string>();
			if (price == null) return "no item " + item;
			if (owned.Contains(item)) return "item " + item + " already unlocked";
			if (p.Base.PlayerHardCurrency < price.price) return p.Base.PlayerHardCurrency + " diamonds of " + price.price;
			p.Base.PlayerHardCurrency -= price.price;
			owned.Add(item);
			return null;
		}

		/// <summary>Gives a gift code's award once. Returns why it was refused, or null.</summary>
		string Redeem(Player p, string code)
		{
			Dictionary<EnmCurrencyType, int> award;
			HashSet<string> used;
			if (!m_usedCodes.TryGetValue(p.Id, out used)) m_usedCodes[p.Id] = used = new HashSet<string>();
			if (!GiftCodes.TryGetValue(code, out award)) return "no code '" + code + "'";
			if (!used.Add(code)) return "code '" + code + "' already used";
			foreach (var a in award) Credit(p, 1001, (int)a.Key, a.Value);
			return null;
		}

		/// <summary>
		/// The gift-code server (cdKeyManager's award address, under /cdkey_2/ of the server's loopback HTTP): GET ?key={cdkey, imei...}
		/// answers [0, award] for a code given to the player of that device, [1] otherwise.
		/// </summary>
		void ServeGiftCode(HttpListenerContext c)
		{
			SimpleJSON.JSONNode key = SimpleJSON.JSON.Parse(c.Request.QueryString["key"] ?? "{}");
			string answer = "[1]";
			lock (Lock)
			{
				Player p;
				string refused = m_devices.TryGetValue(key["imei"].Value, out p) ? Redeem(p, key["cdkey"].Value) : "unknown device";
				if (refused != null) Log("gift code refused: " + refused);
				else
				{
					answer = "[0,{" + string.Join(",", GiftCodes[key["cdkey"].Value].Select(a => "\"" + a.Key + "\":" + a.Value)) + "}]";
					Log("gift code '" + key["cdkey"].Value + "' given to player " + p.Id);
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			c.Response.ContentType = "application/json";
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}
}
