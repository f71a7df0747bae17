using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using cs;
using Framework;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class SocialJobTests
{
	readonly LoggedInGame m_game;

	public SocialJobTests(LoggedInGame game)
	{
		m_game = game;
	}

	/// <summary>Runs frames until done() holds (false after maxFrames).</summary>
	static bool Run(Func<bool> done, int maxFrames = 600)
	{
		return PlayerLoop.RunUntil(done, maxFrames);
	}

	/// <summary>Chat: a world message sent by the chat panel's manager is echoed, kept by the server and comes back on a pull.</summary>
	[Fact]
	public void ChatMessageIsSentAndPulledBack()
	{
		ChatMgr chat = ChatMgr.Instance();
		chat.Initilize();
		List<ChatStructInfo> shown = null;
		chat.m_saveCallBack = (list, world, legion) => shown = list;
		chat.GetChatInfo(chat.m_saveCallBack, 1, chat.GetChatInfoExam(1, "hello world"));
		Assert.True(Run(() => shown != null), "chat echo");
		Assert.Equal("hello world", shown[0].text);

		shown = null;
		chat.OnCSPullChatReq(EnmChatChannel.ENM_CHAT_CHANNEL_WORLD);
		Assert.True(Run(() => shown != null), "chat pull");
		ChatStructInfo got = shown.Find(c => c.text == "hello world");
		Assert.NotNull(got);
		Assert.Equal(m_game.PlayerId, got.PlayerID);
		Assert.Equal("Tester", got.PlayerName);

		// Later pulls start at the saved read position and leave out the player's own messages.
		shown = null;
		chat.GetChatInfo(chat.m_saveCallBack, 1, chat.GetChatInfoExam(1, "second"));
		Assert.True(Run(() => shown != null), "second echo");
		shown = null;
		chat.OnCSPullChatReq(EnmChatChannel.ENM_CHAT_CHANNEL_WORLD);
		Assert.True(Run(() => shown != null), "second pull");
		Assert.Empty(shown);
		// The saved read position is now past both messages.
		Assert.Equal("2", PlayerPrefs.GetString(m_game.PlayerId + "ChatWorld"));
	}

	static LegionSystemMgr OpenLegionDialog()
	{
		GameObject go = new GameObject("LegionsDialog");
		go.SetActive(false);
		LegionSystemController ctl = go.AddComponent<LegionSystemController>();
		ctl.TagParent = new GameObject("Tags");
		ctl.CloseButton = new GameObject("Close");
		go.SetActive(true);
		return LegionSystemMgr.Instance();
	}

	/// <summary>Alliance: one created by the player is found by name and its info lists him as president.</summary>
	[Fact]
	public void AllianceCreatedIsFoundAndShowsItsPresident()
	{
		LegionSystemMgr legion = OpenLegionDialog();
		int created = m_game.Server.Answered(10903);
		legion.AllianceCreateReq(new LegionCreationStruct { LegionName = "Iron Wolves", LegionSignal = 2, AddtionIndex = 0, NoticeLegion = "all welcome" });
		Assert.True(Run(() => m_game.Server.Answered(10903) > created), "create");

		bool found = false;
		legion.AllianceSearchByNameReq("wolves", () => found = true);
		Assert.True(Run(() => found), "search");
		CSAllianceSearchByNameRes search = (CSAllianceSearchByNameRes)legion.LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Search];
		AllianceInfoType info = Assert.Single(search.AllianceInfo, a => a.AllianceName == "Iron Wolves");
		Assert.Equal(EnmAllianceJoinCond.ENM_ALLIANCE_JOIN_COND_CAN, info.AllianceJoinCond);
		Assert.Equal(1, info.AllianceMemNum);

		bool got = false;
		legion.GetAllianceInfoReq(info.AllianceId, () => got = true);
		Assert.True(Run(() => got), "info");
		Assert.Equal("Iron Wolves", legion.AllianceInfoSelf.AllianceName);
		AllianceMemInfoType me = Assert.Single(legion.AllianceMem);
		Assert.Equal(m_game.PlayerId, me.PlayerBaseInfo.PlayerID);
		Assert.Equal((int)EnmAllianceMember.ENM_ALLIANCE_MEMBER_PRESIDENT, me.MemType);
	}

	/// <summary>Rankings: the world list and the player's own list both hold the player with his rank.</summary>
	[Fact]
	public void RankingsListThePlayer()
	{
		// These requests show the waiting spinner, whose prefab has no stand-in.
		NetworkTipsUI.EnableWaitingUI(false);
		RankingMgr rank = RankingMgr.Instance();
		rank.Initilize();
		bool world = false, mine = false;
		rank.GetWorldRankInfo(() => world = true);
		Assert.True(Run(() => world), "world rank");
		CSPullTopRankListRes top = (CSPullTopRankListRes)rank.MyWorldRankingInfo[(uint)RankingMgr.RankType.WorldRank];
		PlayerRankInfo row = Assert.Single(top.RankList, r => r.PlayerID == m_game.PlayerId);
		Assert.Equal("Tester", row.Name);
		Assert.Equal(row.Rank, top.PlayerRank.Rank);

		rank.GetMyRankInfo(() => mine = true);
		Assert.True(Run(() => mine), "my rank");
		CSPullMyRankListRes my = (CSPullMyRankListRes)rank.MyWorldRankingInfo[(uint)RankingMgr.RankType.MyRank];
		Assert.Equal(m_game.PlayerId, my.PlayerRank.PlayerID);
		Assert.Equal(row.Rank, my.PlayerRank.Rank);
	}

	/// <summary>Combat reports: the dialog's manager fetches defence and attack reports into their two slots.</summary>
	[Fact]
	public void CombatReportsOfBothKindsAreFetched()
	{
		NetworkTipsUI.EnableWaitingUI(false);
		CombatReportMgr reports = GameKernel.Get<CombatReportMgr>();
		reports.ClearCombatDefense();
		bool attack = false;
		reports.GameFlowInitialize();
		reports.GetCombatAttackInfo(() => attack = true);
		Assert.True(Run(() => attack && reports.CombatDefenseInfo.Count == 2), "reports");
		Assert.Same(reports, CombatReportMgr.Instance());
		Assert.IsType<CSBattleReportRes>(reports.CombatDefenseInfo[(uint)CombatReportMgr.CombatType.DefenseInfo]);
		Assert.IsType<CSBattleReportRes>(reports.CombatDefenseInfo[(uint)CombatReportMgr.CombatType.AttackInfo]);
	}

	/// <summary>Activities: a claimed reward shows Completed, and stays so when the list is pulled again.</summary>
	[Fact]
	public void ActivityRewardClaimedStaysClaimed()
	{
		ActivitySystem acts = GameKernel.Get<ActivitySystem>();
		Activity act = new Activity(new dataconfig.activityConfig { act_id = "ACT_SOCIAL", act_type = 1, con_value = 1 });
		acts.ActivitiesDic[act.m_actId] = act;
		Assert.Equal(ActivityStatus.Locked, act.m_status);
		act.GetAward();
		Assert.True(Run(() => act.m_status == ActivityStatus.Completed), "claim");

		act.m_status = ActivityStatus.Locked;
		int pulls = m_game.Server.Answered(19003);
		acts.PullActivityInfo();
		Assert.True(Run(() => m_game.Server.Answered(19003) > pulls && act.m_status == ActivityStatus.Completed), "pull");
	}

	/// <summary>Ships a config table with the given rows and reloads it as a hot update does; the old file comes back on Dispose.</summary>
	sealed class ShippedTable : IDisposable
	{
		readonly string m_file, m_path;
		readonly byte[] m_old;

		public ShippedTable(string file, object table)
		{
			m_file = file;
			m_path = ResManager.ResPathRoot + file;
			m_old = File.Exists(m_path) ? File.ReadAllBytes(m_path) : null;
			using (MemoryStream ms = new MemoryStream())
			{
				ProtoBuf.Serializer.NonGeneric.Serialize(ms, table);
				File.WriteAllBytes(m_path, ms.ToArray());
			}
			Reload();
		}

		static IEnumerator Then(IEnumerator routine, Action done)
		{
			yield return GameKernel.StartMonoCoroutine(routine);
			done();
		}

		void Reload()
		{
			bool done = false;
			GameKernel.StartMonoCoroutine(Then(ResBinData.Instance.LoadFiles(new List<string> { m_file }), () => done = true));
			Assert.True(Run(() => done, 300), "reload " + m_file);
		}

		public void Dispose()
		{
			if (m_old != null) File.WriteAllBytes(m_path, m_old);
			else File.Delete(m_path);
			Reload();
		}
	}

	static dataconfig.QuestListArray OneQuest()
	{
		dataconfig.QuestListArray table = new dataconfig.QuestListArray();
		table.items.Add(new dataconfig.QuestList { quest_id = "Q_SOCIAL", quest_msg = (int)EnmTaskMsgType.Task_ViewReplay, quantity = 1 });
		return table;
	}

	/// <summary>Daily quests: the list comes from the server, watching a replay finishes the quest and its reward is taken once.</summary>
	[Fact]
	public void DailyQuestIsDoneAndItsRewardTaken()
	{
		DailyTaskSystem tasks = GameKernel.Get<DailyTaskSystem>();
		int level = DataCenter.Instance.player.level;
		using (new ShippedTable("dataconfig_QuestList.bytes", OneQuest()))
		{
			try
			{
				DataCenter.Instance.player.level = DailyTaskSystem.m_levelLimit;
				int lists = m_game.Server.Answered(10705);
				tasks.GetTaskData();
				Assert.True(Run(() => m_game.Server.Answered(10705) > lists && tasks.m_dailyTasks.Exists(t => t.ID == "Q_SOCIAL")), "list");
				Assert.Equal(DailyTaskSystem.TastState.Locked, tasks.m_dailyTasks.Find(t => t.ID == "Q_SOCIAL").State);

				tasks.OnWatchReplay();
				Assert.True(Run(() => tasks.HasCompleteOneQuest()), "done");

				tasks.GainTaskReward("Q_SOCIAL");
				Assert.True(Run(() => tasks.m_dailyTasks.Exists(t => t.ID == "Q_SOCIAL" && t.State == DailyTaskSystem.TastState.Completed)), "reward");
				Assert.False(tasks.HasCompleteOneQuest());
			}
			finally
			{
				DataCenter.Instance.player.level = level;
			}
		}
	}

	/// <summary>Below the level limit quest events are dropped, not kept for later.</summary>
	[Fact]
	public void DailyQuestEventsBelowTheLevelLimitAreDropped()
	{
		DailyTaskSystem tasks = GameKernel.Get<DailyTaskSystem>();
		int level = DataCenter.Instance.player.level;
		// A quest with no colour, as the list builds it.
		DailyTask task = new DailyTask(OneQuest().items[0], 0) { QuestColor = -1 };
		tasks.m_dailyTasks.Add(task);
		try
		{
			DataCenter.Instance.player.level = DailyTaskSystem.m_levelLimit - 1;
			tasks.OnWatchReplay();
			Assert.Equal(0, task.CurrentValue);
			DataCenter.Instance.player.level = DailyTaskSystem.m_levelLimit;
			tasks.OnWatchReplay();
			Assert.Equal(1, task.CurrentValue);
		}
		finally
		{
			tasks.m_dailyTasks.Remove(task);
			task.DeleteCache();
			DataCenter.Instance.player.level = level;
		}
	}

	/// <summary>Achievements: the list opened from the map, progress pushed to the server unlocks it, and claiming completes it.</summary>
	[Fact]
	public void AchievementIsUnlockedByProgressAndClaimed()
	{
		dataconfig.AchievementConfigArray table = new dataconfig.AchievementConfigArray();
		table.items.Add(new dataconfig.AchievementConfig { id = "A_SOCIAL", index = 1, needValue = 2, count = 1, extends = "" });
		AchievementManager achievements = GameKernel.Get<AchievementManager>();
		using (new ShippedTable("dataconfig_AchievementConfig.bytes", table))
		{
			LevelCreation.Instance.ShowSucces();
			Assert.True(Run(() => achievements.DicAchievement.ContainsKey("A_SOCIAL")), "list");
			Achievement a = achievements.DicAchievement["A_SOCIAL"];
			a.DeleteCache();
			Assert.Equal(AchievementStatus.Locked, a.status);

			a.AddValue(2);
			achievements.DoSaveAchievement();
			Assert.True(Run(() => a.status == AchievementStatus.Unlocked), "unlocked");
			Assert.False(a.waitToSave);

			a.DoAchievement();
			Assert.True(Run(() => a.status == AchievementStatus.Completed), "claimed");
			Assert.True(a.isAchievementEnd);
		}
	}
}
