// Stand-in for the game's servers: chat channels, alliances, rankings, activity rewards, daily quests and achievements.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using cs;
using dataconfig;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>One alliance: its card, members (player id -> EnmAllianceMember), log and applications (player id -> time).</summary>
		class Alliance
		{
			public AllianceInfoType Info;
			public SortedDictionary<int, int> Members = new SortedDictionary<int, int>();
			public List<AllianceLog> Log = new List<AllianceLog>();
			public Dictionary<int, uint> Applies = new Dictionary<int, uint>();
		}

		const int AllianceMemMax = 50;
		readonly List<ChatInfoType> m_worldChat = new List<ChatInfoType>();
		readonly Dictionary<int, List<ChatInfoType>> m_allianceChat = new Dictionary<int, List<ChatInfoType>>();
		readonly Dictionary<int, Alliance> m_alliances = new Dictionary<int, Alliance>();
		int m_nextAllianceId = 1;
		/// <summary>Activity claims by player id, then activity id.</summary>
		readonly Dictionary<int, Dictionary<string, ActivityInfo>> m_activities = new Dictionary<int, Dictionary<string, ActivityInfo>>();
		/// <summary>The days (UTC) each player has logged in on, by player id.</summary>
		readonly Dictionary<int, HashSet<DateTime>> m_loginDays = new Dictionary<int, HashSet<DateTime>>();

		/// <summary>Daily quests and achievements by player id, then quest / achievement id.</summary>
		readonly Dictionary<int, Dictionary<string, QuestInfo>> m_quests = new Dictionary<int, Dictionary<string, QuestInfo>>();
		readonly Dictionary<int, Dictionary<string, AchievementData>> m_achievements = new Dictionary<int, Dictionary<string, AchievementData>>();

		/// <summary>A config table as the game ships it (HotResource/dataconfig_name.bytes); empty when missing.</summary>
		static TArray Table<TArray>(string name) where TArray : new()
		{
			string path = Path.Combine(UnityEngine.Application.streamingAssetsPath, "HotResource", "dataconfig_" + name + ".bytes");
			byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : null;
			return data != null && data.Length > 0 ? ProtobufDataConfig.ProtobufDataConfigMgr.ReadOneDataConfig<TArray>(data) : new TArray();
		}

		/// <summary>The player's quests: every QuestList row, new ones starting at 0.</summary>
		Dictionary<string, QuestInfo> Quests(Player p)
		{
			Dictionary<string, QuestInfo> qs;
			if (!m_quests.TryGetValue(p.Id, out qs)) m_quests[p.Id] = qs = new Dictionary<string, QuestInfo>();
			foreach (QuestList q in Table<QuestListArray>("QuestList").items)
			{
				if (!qs.ContainsKey(q.quest_id)) qs[q.quest_id] = new QuestInfo { QuestId = q.quest_id, State = 0, Value = 0, TaskLv = 1 };
			}
			return qs;
		}

		/// <summary>Seconds until the quests renew (next UTC midnight).</summary>
		static int QuestTimeLeft()
		{
			DateTime now = DateTime.UtcNow;
			return (int)(now.Date.AddDays(1) - now).TotalSeconds;
		}

		/// <summary>The player-level factor of a quest reward (none: 1).</summary>
		static float QuestPara(QuestPlayerList para, int type, int key)
		{
			if (para == null) return 1f;
			if (type == 1003) return para.player_exp_para;
			switch ((EnmCurrencyType)key)
			{
				case EnmCurrencyType.GOLD: return para.player_gold_para;
				case EnmCurrencyType.DIAMOND: return para.player_diamond_para;
				case EnmCurrencyType.STONE: return para.player_alloy_para;
				case EnmCurrencyType.STEEL: return para.player_dye_para;
			}
			return 1f;
		}

		static AchievementConfig AchievementRow(List<AchievementConfig> rows, string id, int index)
		{
			return rows.Find(r => r.id == id && r.index == index);
		}

		/// <summary>The player's achievements: each one of AchievementConfig at its first step.</summary>
		Dictionary<string, AchievementData> Achievements(Player p)
		{
			Dictionary<string, AchievementData> all;
			if (!m_achievements.TryGetValue(p.Id, out all)) m_achievements[p.Id] = all = new Dictionary<string, AchievementData>();
			foreach (AchievementConfig c in Table<AchievementConfigArray>("AchievementConfig").items)
			{
				if (c.index == 1 && !all.ContainsKey(c.id)) all[c.id] = new AchievementData { Id = c.id, Index = 1, Status = 0, Store = 0 };
			}
			return all;
		}

		static uint Now() { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

		Player PlayerById(int id) { return m_players.Values.FirstOrDefault(p => p.Id == id); }

		static void Push(Player p, uint cmd, object msg)
		{
			if (p != null && p.Session != null) p.Session.Send(cmd, 0, Serialize(msg));
		}

		/// <summary>A channel's messages: the world's, or those of the player's alliance (null when he has none).</summary>
		List<ChatInfoType> Channel(Player p, EnmChatChannel ch)
		{
			if (ch == EnmChatChannel.ENM_CHAT_CHANNEL_WORLD) return m_worldChat;
			int id = p.Base.AllianceId;
			if (id == 0) return null;
			List<ChatInfoType> list;
			if (!m_allianceChat.TryGetValue(id, out list)) m_allianceChat[id] = list = new List<ChatInfoType>();
			return list;
		}

		Alliance AllianceOf(Player p)
		{
			Alliance a;
			return m_alliances.TryGetValue(p.Base.AllianceId, out a) ? a : null;
		}

		void AllianceLogAdd(Alliance a, string text)
		{
			a.Log.Add(new AllianceLog { Ts = Now(), Body = text });
		}

		void AllianceJoin(Alliance a, Player p, EnmAllianceMember type)
		{
			Log("player " + p.Id + " joins alliance " + a.Info.AllianceId + " as " + type);
			a.Members[p.Id] = (int)type;
			a.Applies.Remove(p.Id);
			a.Info.AllianceMemNum = a.Members.Count;
			p.Base.AllianceId = a.Info.AllianceId;
			p.Base.AllianceSignet = a.Info.AllianceSignet;
			p.Base.AllianceMemType = (int)type;
			AllianceLogAdd(a, p.Base.Name + " joined");
			Push(p, (uint)EnmCmdID.CS_ALLIANCE_UPDATE_PUSH, new CSAlliancePushInfo { AllianceID = (uint)a.Info.AllianceId, AllianceName = a.Info.AllianceName, AllianceSignet = a.Info.AllianceSignet });
		}

		/// <summary>Quit or kick; the last member out closes the alliance.</summary>
		void AllianceLeave(Alliance a, Player p, uint pushCmd)
		{
			if (!a.Members.Remove(p.Id)) return;
			a.Info.AllianceMemNum = a.Members.Count;
			p.Base.AllianceId = 0;
			p.Base.AllianceMemType = 0;
			AllianceLogAdd(a, p.Base.Name + " left");
			Push(p, pushCmd, new CSAlliancePushInfo { AllianceID = 0 });
			if (a.Members.Count == 0) m_alliances.Remove(a.Info.AllianceId);
		}

		PlayerBaseInfoType BaseInfoOf(Player p)
		{
			return new PlayerBaseInfoType { PlayerID = p.Id, PlayerName = p.Base.Name, PlayerLevel = p.Base.PlayerLevel, PlayerElo = p.Base.PlayerElo, PlayerColor = p.Base.PlayerColor };
		}

		/// <summary>Players with a profile, best Elo first, ranked from 1.</summary>
		List<PlayerRankInfo> Ranking()
		{
			return m_players.Values.Where(p => p.RoleState != 0).OrderByDescending(p => p.Base.PlayerElo).ThenBy(p => p.Id)
				.Select((p, i) => new PlayerRankInfo { PlayerID = p.Id, Name = p.Base.Name, PlayerElo = p.Base.PlayerElo, PlayerColor = p.Base.PlayerColor, Rank = i + 1 }).ToList();
		}

		/// <summary>An activity's progress (type 1: days logged in; 2: wins, which this server doesn't count) and claim.</summary>
		ActivityInfo Activity(Player p, activityConfig row)
		{
			Dictionary<string, ActivityInfo> acts;
			if (!m_activities.TryGetValue(p.Id, out acts)) m_activities[p.Id] = acts = new Dictionary<string, ActivityInfo>();
			ActivityInfo info;
			if (!acts.TryGetValue(row.act_id, out info)) acts[row.act_id] = info = new ActivityInfo { id = row.act_id, state = 0 };
			HashSet<DateTime> days;
			info.value = row.act_type == (int)EnmActConType.CS_ToTalLogin && m_loginDays.TryGetValue(p.Id, out days) ? days.Count : 0;
			return info;
		}

		/// <summary>A reward of the quest and activity tables: 1001 a currency (EnmCurrencyType), 1003 experience.</summary>
		void Credit(Player p, int type, int key, int count)
		{
			if (type == 1003)
			{
				p.Base.PlayerXp += count;
				p.Base.PlayerLevel = Table<playerlvArray>("playerlv").items.Where(l => l.xp <= p.Base.PlayerXp).Select(l => l.lv).DefaultIfEmpty(p.Base.PlayerLevel).Max();
			}
			else if (type == 1001 && key == (int)EnmCurrencyType.GOLD) p.Base.PlayerMoney += count;
			else if (type == 1001 && key == (int)EnmCurrencyType.DIAMOND) p.Base.PlayerHardCurrency += count;
			else if (type == 1001 && key == (int)EnmCurrencyType.STONE) p.Base.PlayerStone += count;
			else if (type == 1001 && key == (int)EnmCurrencyType.STEEL) p.Base.PlayerSteel += count;
		}

		/// <summary>An achievement step's rewards (EnmRewardType Resource: gold or oil, the strong currency; Exp).</summary>
		void CreditAchievement(Player p, AchievementConfig row)
		{
			for (int i = 0; i < row.rewardTypes.Count; i++)
			{
				if (row.rewardTypes[i] == (int)EnmRewardType.Exp) Credit(p, 1003, 99, row.rewardCount[i]);
				else if (row.rewardTypes[i] == (int)EnmRewardType.Resource)
					Credit(p, 1001, row.rewardKeys[i] == (int)EnmResourceType.EnmResourceType_Gold ? (int)EnmCurrencyType.GOLD : (int)EnmCurrencyType.DIAMOND, row.rewardCount[i]);
			}
		}

		void RegisterSocial()
		{
			// The base info carries the achievements, which the client keeps from login on.
			Func<Peer, byte[], object> baseInfo = m_handlers[(uint)EnmCmdID.CS_GET_BASEINFO_REQ];
			m_handlers[(uint)EnmCmdID.CS_GET_BASEINFO_REQ] = (s, body) =>
			{
				CSGetBaseInfoRes res = (CSGetBaseInfoRes)baseInfo(s, body);
				res.Achieves.AddRange(Achievements(s.Player).Values);
				return res;
			};
			foreach (uint login in new uint[] { (uint)EnmCmdID.CS_LOGIN_REQ, (uint)EnmCmdID.CS_RELOGIN_REQ })
			{
				Func<Peer, byte[], object> old = m_handlers[login];
				m_handlers[login] = (s, body) =>
				{
					object res = old(s, body);
					HashSet<DateTime> days;
					if (!m_loginDays.TryGetValue(s.Player.Id, out days)) m_loginDays[s.Player.Id] = days = new HashSet<DateTime>();
					days.Add(DateTime.UtcNow.Date);
					return res;
				};
			}

			// Chat: a message is kept in its channel and announced to the channel's other players; a pull
			// returns the messages after the reader's position and the channel's count.
			On<CSChatReq>((uint)EnmCmdID.CS_CHAT_REQ, (s, req) =>
			{
				List<ChatInfoType> list = Channel(s.Player, req.ChannelID);
				if (list != null)
				{
					list.Add(new ChatInfoType { Msg = req.Msg, Body = req.Body, RecvTS = Now(), ChatSeqID = (uint)list.Count + 1 });
					CSChatStructInfo said = req.Body != null ? Network.PackCodec.Deserialize<CSChatStructInfo>(req.Body) : null;
					Log("chat " + req.ChannelID + " #" + list.Count + " from player " + s.Player.Id + ": " + (said != null ? said.Text : req.Msg));
					CSChatStatusPush push = new CSChatStatusPush { ChatCount = 1 };
					push.ChannelID.Add(req.ChannelID);
					foreach (Player p in m_players.Values)
					{
						if (p != s.Player && Channel(p, req.ChannelID) == list) Push(p, (uint)EnmCmdID.CS_CHAT_STATUS_PUSH, push);
					}
				}
				return new CSChatRes { Msg = req.Msg };
			});
			On<CSPullChatReq>((uint)EnmCmdID.CS_PULL_CHAT_REQ, (s, req) =>
			{
				List<ChatInfoType> list = Channel(s.Player, req.ChannelID) ?? new List<ChatInfoType>();
				CSPullChatRes res = new CSPullChatRes { ChatNum = (uint)list.Count };
				for (int i = (int)Math.Min(req.ChatNum, (uint)list.Count); i < list.Count; i++) res.Body.Add(Serialize(list[i]));
				return res;
			});

			// Alliances; founding one costs AllianceConfig's price in gold.
			On<CSAllianceCreateReq>((uint)EnmCmdID.CS_ALLIANCE_CREATE_REQ, (s, req) =>
			{
				AllianceConfig config = Table<AllianceConfigArray>("AllianceConfig").items.FirstOrDefault();
				int price = config != null ? config.creat_money : 0;
				if (s.Player.Base.PlayerMoney < price) throw new Refusal(EnmStatusCode.ENM_STATUS_LACK_MONEY, s.Player.Base.PlayerMoney + " gold of " + price);
				s.Player.Base.PlayerMoney -= price;
				Alliance old = AllianceOf(s.Player);
				if (old != null) AllianceLeave(old, s.Player, (uint)EnmCmdID.CS_ALLIANCE_UPDATE_PUSH);
				Alliance a = new Alliance { Info = req.AllianceInfo ?? new AllianceInfoType() };
				a.Info.AllianceId = m_nextAllianceId++;
				a.Info.AllianceElo = s.Player.Base.PlayerElo;
				m_alliances[a.Info.AllianceId] = a;
				AllianceJoin(a, s.Player, EnmAllianceMember.ENM_ALLIANCE_MEMBER_PRESIDENT);
				Log("alliance " + a.Info.AllianceId + " '" + a.Info.AllianceName + "' founded by player " + s.Player.Id + " for " + price + " gold");
				return new CSAllianceCreateRes { AllianceID = a.Info.AllianceId };
			});
			On<CSAllianceSearchByNameReq>((uint)EnmCmdID.CS_ALLIANCE_SEARCH_BY_NAME_REQ, (s, req) =>
			{
				CSAllianceSearchByNameRes res = new CSAllianceSearchByNameRes();
				string name = req.AllianceName ?? "";
				res.AllianceInfo.AddRange(m_alliances.Values.Where(a => (a.Info.AllianceName ?? "").IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0).Select(a => a.Info));
				Log("alliance search '" + name + "': " + string.Join(", ", res.AllianceInfo.Select(a => a.AllianceName)));
				return res;
			});
			On<CSAllianceRecommendReq>((uint)EnmCmdID.CS_ALLIANCE_RECOMMEND_REQ, (s, req) =>
			{
				CSAllianceRecommendRes res = new CSAllianceRecommendRes();
				res.AllianceInfo.AddRange(m_alliances.Values.Where(a => a.Info.AllianceId != s.Player.Base.AllianceId && a.Members.Count < AllianceMemMax &&
					a.Info.AllianceJoinCond != EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_FORBID).Take(10).Select(a => a.Info));
				return res;
			});
			On<CSAllianceJoinReq>((uint)EnmCmdID.CS_ALLIANCE_JOIN_REQ, (s, req) =>
			{
				Alliance a;
				CSAllianceJoinRes res = new CSAllianceJoinRes { AllianceID = req.AllianceID };
				if (s.Player.Base.AllianceId != 0 || !m_alliances.TryGetValue(req.AllianceID, out a) || a.Members.Count >= AllianceMemMax)
				{
					Log("player " + s.Player.Id + " can't join alliance " + req.AllianceID);
					return res;
				}
				if (a.Info.AllianceJoinCond == EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_CAN)
				{
					AllianceJoin(a, s.Player, EnmAllianceMember.ENM_ALLIANCE_MEMBER_ORDINARY);
					res.JoinReply = EnmAllianceJoinReply.ENM_ALLIANCE_JOIN_REPLY_SUCCESS;
				}
				else if (a.Info.AllianceJoinCond == EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_APPLY)
				{
					a.Applies[s.Player.Id] = Now();
					res.JoinReply = EnmAllianceJoinReply.ENM_ALLIANCE_JOIN_REPLY_APPLY;
					CSPlayerAllianceApplyPush apply = new CSPlayerAllianceApplyPush { ApplyTS = Now(), PlayerBaseInfo = BaseInfoOf(s.Player) };
					foreach (var m in a.Members.Where(m => m.Value != (int)EnmAllianceMember.ENM_ALLIANCE_MEMBER_ORDINARY))
						Push(PlayerById(m.Key), (uint)EnmCmdID.CS_ALLIANCE_APPLY_PUSH, apply);
				}
				return res;
			});
			On<CSGetAllianceInfoReq>((uint)EnmCmdID.CS_ALLIANCE_INFO_REQ, (s, req) =>
			{
				CSGetAllianceInfoRes res = (CSGetAllianceInfoRes)NewReply((uint)EnmCmdID.CS_ALLIANCE_INFO_RES);
				Alliance a = AllianceOf(s.Player);
				res.AllianceMemMax = AllianceMemMax;
				if (a == null) return res;
				res.AllianceInfo = a.Info;
				Log("alliance " + a.Info.AllianceId + " members: " + string.Join(", ", a.Members.Keys));
				foreach (var m in a.Members)
				{
					Player p = PlayerById(m.Key);
					if (p != null) res.AllianceMem.Add(new AllianceMemInfoType { PlayerBaseInfo = BaseInfoOf(p), MemType = m.Value });
				}
				res.AllianceLogInfo.AddRange(a.Log);
				foreach (var ap in a.Applies)
				{
					Player p = PlayerById(ap.Key);
					if (p != null) res.AllianceApplyInfo.Add(new CSPlayerAllianceApplyPush { ApplyTS = ap.Value, PlayerBaseInfo = BaseInfoOf(p) });
				}
				return res;
			});
			On<CSAllianceQuitReq>((uint)EnmCmdID.CS_ALLIANCE_QUIT_REQ, (s, req) =>
			{
				Alliance a = AllianceOf(s.Player);
				if (a != null) AllianceLeave(a, s.Player, (uint)EnmCmdID.CS_ALLIANCE_UPDATE_PUSH);
				return NewReply((uint)EnmCmdID.CS_ALLIANCE_QUIT_RES);
			});
			On<CSAllianceKickReq>((uint)EnmCmdID.CS_ALLIANCE_KICK_REQ, (s, req) =>
			{
				Alliance a = AllianceOf(s.Player);
				Player p = PlayerById(req.PlayerId);
				int type;
				if (a != null && p != null && p != s.Player && a.Members.TryGetValue(s.Player.Id, out type) && type != (int)EnmAllianceMember.ENM_ALLIANCE_MEMBER_ORDINARY)
					AllianceLeave(a, p, (uint)EnmCmdID.CS_ALLIANCE_KICK_PUSH);
				return NewReply((uint)EnmCmdID.CS_ALLIANCE_KICK_RES);
			});
			On<CSAllianceChgMemberReq>((uint)EnmCmdID.CS_ALLIANCE_CHG_MEMBER_REQ, (s, req) =>
			{
				Alliance a = AllianceOf(s.Player);
				Player p = PlayerById(req.PlayerId);
				int type;
				if (a != null && p != null && a.Members.ContainsKey(p.Id) && a.Members.TryGetValue(s.Player.Id, out type) && type == (int)EnmAllianceMember.ENM_ALLIANCE_MEMBER_PRESIDENT)
				{
					a.Members[p.Id] = (int)req.Type;
					p.Base.AllianceMemType = (int)req.Type;
				}
				return NewReply((uint)EnmCmdID.CS_ALLIANCE_CHG_MEMBER_RES);
			});
			On<CSAllianceHandleApplyReq>((uint)EnmCmdID.CS_ALLIANCE_HANDLE_APPLY_REQ, (s, req) =>
			{
				Alliance a = AllianceOf(s.Player);
				Player p = PlayerById(req.PlayerID);
				if (a != null && p != null && a.Applies.Remove(p.Id) && req.Action == (int)EnmHandleAllianceApplyType.ENM_HANDLE_ALLIANCE_APPLY_ALLOW && p.Base.AllianceId == 0)
					AllianceJoin(a, p, EnmAllianceMember.ENM_ALLIANCE_MEMBER_ORDINARY);
				return NewReply((uint)EnmCmdID.CS_ALLIANCE_HANDLE_APPLY_RES);
			});
			On<CSAllianceChgInfoReq>((uint)EnmCmdID.CS_ALLIANCE_CHG_INFO_REQ, (s, req) =>
			{
				Alliance a = AllianceOf(s.Player);
				if (a != null)
				{
					if (req.AllianceJoinCondSpecified) a.Info.AllianceJoinCond = (EnmAllianceJoinCond)req.AllianceJoinCond;
					if (req.AllianceIntroSpecified) a.Info.AllianceIntro = req.AllianceIntro;
					if (req.AllianceSignetSpecified) a.Info.AllianceSignet = req.AllianceSignet;
				}
				return NewReply((uint)EnmCmdID.CS_ALLIANCE_CHG_INFO_RES);
			});

			// Rankings by Elo.
			On<CSPullTopRankListReq>((uint)EnmCmdID.CS_PULL_TOP_RANK_LIST_REQ, (s, req) =>
			{
				List<PlayerRankInfo> all = Ranking();
				CSPullTopRankListRes res = new CSPullTopRankListRes { PlayerRank = all.FirstOrDefault(r => r.PlayerID == s.Player.Id) ?? new PlayerRankInfo() };
				res.RankList.AddRange(all.Take(100));
				Log("world ranking: " + string.Join(", ", res.RankList.Select(r => r.Rank + ". " + r.Name + " " + r.PlayerElo)));
				return res;
			});
			On<CSPullMyRankListReq>((uint)EnmCmdID.CS_PULL_MY_RANK_LIST_REQ, (s, req) =>
			{
				List<PlayerRankInfo> all = Ranking();
				int i = all.FindIndex(r => r.PlayerID == s.Player.Id);
				CSPullMyRankListRes res = new CSPullMyRankListRes { RankDesc = new RankInfo { Section = s.Player.Base.RankSection, SubSection = s.Player.Base.RankSubsection } };
				res.PlayerRank = i >= 0 ? all[i] : new PlayerRankInfo();
				res.RankList.AddRange(all.Skip(Math.Max(0, i - 10)).Take(21));
				return res;
			});

			// Activities: the player's progress on each activityConfig row; a reached one can be claimed once, for its rewards.
			On<CSGetActivityInfoReq>((uint)EnmCmdID.CS_GET_ACTIVITY_INFO_REQ, (s, req) =>
			{
				CSGetActivityInfoRes res = new CSGetActivityInfoRes();
				res.activities.AddRange(Table<activityConfigArray>("activityConfig").items.Select(r => Activity(s.Player, r)));
				return res;
			});
			On<CSGetActivityAwardReq>((uint)EnmCmdID.CS_GET_ACTIVITY_AWARD_REQ, (s, req) =>
			{
				activityConfig row = Table<activityConfigArray>("activityConfig").items.Find(r => r.act_id == req.id);
				if (row == null) return new CSGetActivityAwardRes();
				ActivityInfo info = Activity(s.Player, row);
				if (info.state == 1 || info.value < row.con_value) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_VALIDATION, info.state == 1 ? "taken" : info.value + " of " + row.con_value);
				info.state = 1;
				Log("activity " + row.act_id + " reward given to player " + s.Player.Id);
				for (int i = 0; i < row.reward_type.Count; i++) Credit(s.Player, row.reward_type[i], row.reward_key[i], row.reward_count[i]);
				return new CSGetActivityAwardRes { activity = info };
			});

			// Daily quests: progress pushed by the client finishes a quest at its quantity (state 1); its
			// reward can then be taken once (state 2, status 0).
			On<CSGetQuestListReq>((uint)EnmCmdID.CS_GET_QUESTLIST_REQ, (s, req) =>
			{
				CSGetQuestListRes res = new CSGetQuestListRes { Time = QuestTimeLeft() };
				res.Quest.AddRange(Quests(s.Player).Values);
				return res;
			});
			On<CSPushQuestDataReq>((uint)EnmCmdID.CS_PUSH_QUESTDATA_REQ, (s, req) =>
			{
				Dictionary<string, QuestInfo> qs = Quests(s.Player);
				List<QuestList> rows = Table<QuestListArray>("QuestList").items;
				foreach (PushInfo push in req.Push)
				{
					QuestInfo q;
					QuestList row = rows.Find(r => r.quest_id == push.QuestId);
					if (!qs.TryGetValue(push.QuestId ?? "", out q) || row == null || q.State != 0) continue;
					q.Value = Math.Min(push.Number, row.quantity);
					if (q.Value >= row.quantity) q.State = 1;
				}
				CSPushQuestDataRes res = new CSPushQuestDataRes { Status = 0, Time = QuestTimeLeft() };
				res.Quest.AddRange(qs.Values);
				return res;
			});
			On<CSGetQuestRewardReq>((uint)EnmCmdID.CS_GET_QUESTREWARD_REQ, (s, req) =>
			{
				Dictionary<string, QuestInfo> qs = Quests(s.Player);
				QuestInfo q;
				bool ok = qs.TryGetValue(req.QuestId ?? "", out q) && q.State == 1;
				if (ok)
				{
					q.State = 2;
					Log("quest " + q.QuestId + " reward given to player " + s.Player.Id);
					QuestList row = Table<QuestListArray>("QuestList").items.Find(r => r.quest_id == q.QuestId);
					QuestPlayerList para = Table<QuestPlayerListArray>("QuestPlayerList").items.Find(r => r.player_level == q.TaskLv);
					for (int i = 0; row != null && i < row.reward_type.Count; i++)
						Credit(s.Player, row.reward_type[i], row.reward_key[i], (int)(row.reward_count[i] * QuestPara(para, row.reward_type[i], row.reward_key[i])));
				}
				else Log("quest " + req.QuestId + " refused for player " + s.Player.Id + ": " + (q == null ? "unknown" : q.State == 2 ? "already claimed" : "not done"));
				CSGetQuestRewardRes res = new CSGetQuestRewardRes { Status = ok ? 0 : 1, Time = QuestTimeLeft() };
				res.Quest.AddRange(qs.Values);
				return res;
			});

			// Achievements: pushed progress unlocks a step at its needValue (status 1); claiming moves to the
			// next step, or completes the last one (status 2).
			On<CSGetAchievementListReq>((uint)EnmCmdID.CS_GET_ACHIEVEMENT_LIST_REQ, (s, req) =>
			{
				CSGetAchievementListRes res = new CSGetAchievementListRes();
				res.achievement.AddRange(Achievements(s.Player).Values);
				return res;
			});
			On<CSPushAchievementReq>((uint)EnmCmdID.CS_PUSH_ACHIEVEMENT_REQ, (s, req) =>
			{
				Dictionary<string, AchievementData> all = Achievements(s.Player);
				List<AchievementConfig> rows = Table<AchievementConfigArray>("AchievementConfig").items;
				CSPushAchievementRes res = new CSPushAchievementRes();
				foreach (AchievementInfo info in req.pushInfos)
				{
					AchievementData a;
					if (!all.TryGetValue(info.Id ?? "", out a)) continue;
					AchievementConfig row = AchievementRow(rows, a.Id, a.Index);
					if (a.Status == 0)
					{
						a.Store = info.Store;
						if (row != null && a.Store >= row.needValue) a.Status = 1;
						if (a.Status == 1) Log("achievement " + a.Id + " step " + a.Index + " unlocked for player " + s.Player.Id);
					}
					res.achievement.Add(a);
				}
				return res;
			});
			On<CSCompletetAchievementReq>((uint)EnmCmdID.CS_COMPLETET_ACHIEVEMENT_REQ, (s, req) =>
			{
				AchievementData a;
				CSCompletetAchievementRes res = new CSCompletetAchievementRes();
				if (!Achievements(s.Player).TryGetValue(req.Id ?? "", out a)) return res;
				if (a.Status != 1 || a.Index != req.Index) throw new Refusal(EnmStatusCode.ENM_STATUS_CODE_ACHIEVEMENT_ERR, a.Status == 2 ? "taken" : "not earned");
				List<AchievementConfig> rows = Table<AchievementConfigArray>("AchievementConfig").items;
				Log("achievement " + a.Id + " step " + a.Index + " reward given to player " + s.Player.Id);
				CreditAchievement(s.Player, AchievementRow(rows, a.Id, a.Index));
				AchievementConfig next = AchievementRow(rows, a.Id, a.Index + 1);
				if (next == null) a.Status = 2;
				else
				{
					a.Index = next.index;
					a.Status = a.Store >= next.needValue ? 1 : 0;
				}
				res.achievement = a;
				return res;
			});
		}
	}
}
