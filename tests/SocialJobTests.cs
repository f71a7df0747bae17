using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

	/// <summary>A click on a screen object, as the Player sends it.</summary>
	static void Click(string path, string method = "OnClick")
	{
		// As the Player does: the object has been on screen a frame (its scripts have started).
		PlayerLoop.RunFrames(2);
		GameObject.Find(path).SendMessage(method);
	}

	static bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	/// <summary>Closes the dialog the map shows, so the next test can open one.</summary>
	static void CloseDialog()
	{
		LevelCreation.Instance.CloseCurrentDlg();
		LevelCreation.MenuActivated = false;
		PlayerLoop.RunFrames(2);
	}

	static void OpenChat()
	{
		if (Shown("ChatSystem/ShowCursorButton")) Click("ChatSystem/ShowCursorButton");
	}

	/// <summary>Whether a tip shows this text.</summary>
	static bool Tip(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<MessageTips>().Any(t => t.GetComponentInChildren<UILabel>().text == text);
	}

	/// <summary>Chat: a world message typed in the map's chat panel is sent, kept by the server and comes back on a pull.</summary>
	[Fact]
	public void ChatMessageIsSentAndPulledBack()
	{
		ChatSystem panel = UnityEngine.Object.FindObjectOfType<ChatSystem>();
		int sent = m_game.Server.Answered((uint)EnmCmdID.CS_CHAT_REQ);
		OpenChat();
		// Past the interval between two messages (ChatInterval).
		PlayerLoop.RunFrames(170);
		panel.InputText.text = "hello world";
		Click("ChatSystem/InputBar/InputButton");
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_CHAT_REQ) > sent && ChatMgr.Instance().WorldChannelList.Exists(c => c.text == "hello world")), "chat echo");

		ChatMgr chat = ChatMgr.Instance();
		List<ChatStructInfo> shown = null;
		chat.m_saveCallBack = (list, world, legion) => shown = list;
		chat.ChatOneTime = true;
		chat.OnCSPullChatReq(EnmChatChannel.ENM_CHAT_CHANNEL_WORLD);
		Assert.True(Run(() => shown != null), "chat pull");
		ChatStructInfo got = shown.Find(c => c.text == "hello world");
		Assert.Equal(m_game.PlayerId, got.PlayerID);
		Assert.Equal("Tester", got.PlayerName);
	}

	/// <summary>A message of spaces only, or one sent within the chat interval, is refused with a tip and not sent.</summary>
	[Fact]
	public void ChatRefusesBlankAndHastyMessages()
	{
		ChatSystem panel = UnityEngine.Object.FindObjectOfType<ChatSystem>();
		int sent = m_game.Server.Answered((uint)EnmCmdID.CS_CHAT_REQ);
		OpenChat();
		PlayerLoop.RunFrames(170);
		panel.InputText.text = "   ";
		Click("ChatSystem/InputBar/InputButton");
		Assert.True(Run(() => Tip("A message can't be blank")), "blank");
		panel.InputText.text = "first";
		Click("ChatSystem/InputBar/InputButton");
		panel.InputText.text = "second";
		Click("ChatSystem/InputBar/InputButton");
		Assert.True(Run(() => Tip("Wait a moment before the next message")), "too soon");
		PlayerLoop.RunFrames(10);
		Assert.True(m_game.Server.Answered((uint)EnmCmdID.CS_CHAT_REQ) <= sent + 1);
	}

	/// <summary>The map adds the chat's push handler each time it opens: a push still counts once among the unread messages.</summary>
	[Fact]
	public void ChatPushCountsOnceWhenTheMapOpensAgain()
	{
		ChatMgr chat = ChatMgr.Instance();
		chat.OnCSChatStatusPush(SceneEnum.CreationMap);
		chat.OnCSChatStatusPush(SceneEnum.CreationMap);
		int unread = chat.TipNum;
		CSChatStatusPush push = new CSChatStatusPush { ChatCount = 1 };
		push.ChannelID.Add(EnmChatChannel.ENM_CHAT_CHANNEL_WORLD);
		System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		object channel = typeof(Network.BussicnessServer).GetField("m_netChnl", field).GetValue(GameKernel.Get<Network.BussicnessServer>());
		Network.Broadcast pushes = (Network.Broadcast)channel.GetType().GetField("m_BroadcastHelper", field).GetValue(channel);
		using (MemoryStream ms = new MemoryStream())
		{
			ProtoBuf.Serializer.Serialize(ms, push);
			pushes.DispatchMsg((uint)EnmCmdID.CS_CHAT_STATUS_PUSH, ms.ToArray());
		}
		Assert.Equal(unread + 1, chat.TipNum);
		chat.TipNum = unread;
		PlayerLoop.RunFrames(10);
	}

	/// <summary>A world pull still pending when an alliance pull starts: the world's answer is read as the world's and saves its read position.</summary>
	[Fact]
	public void OverlappingWorldAndAlliancePullsKeepTheirChannels()
	{
		ChatMgr chat = ChatMgr.Instance();
		int sent = m_game.Server.Answered((uint)EnmCmdID.CS_CHAT_REQ);
		chat.GetChatInfo((list, world, legion) => { }, 1, chat.GetChatInfoExam(1, "both pulls"));
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_CHAT_REQ) > sent), "sent");
		string position = DataCenter.Instance.player.playerID + "ChatWorld";
		PlayerPrefs.SetString(position, "0");
		chat.ChatOneTime = false;
		int pulled = m_game.Server.Answered((uint)EnmCmdID.CS_PULL_CHAT_REQ);
		chat.OnCSPullChatReq(EnmChatChannel.ENM_CHAT_CHANNEL_WORLD);
		chat.OnCSPullChatReq(EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE);
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_PULL_CHAT_REQ) >= pulled + 2), "pulls");
		PlayerLoop.RunFrames(5);
		Assert.NotEqual("0", PlayerPrefs.GetString(position));
	}

	/// <summary>Alliance: one founded in the alliance dialog is found by name and its members tab lists the player as president.</summary>
	[Fact]
	public void AllianceFoundedInTheDialogShowsItsPresident()
	{
		LegionSystemMgr legion = LegionSystemMgr.Instance();
		if (DataCenter.Instance.player.LegionID != 0) legion.AllianceQuitReq();
		Assert.True(Run(() => DataCenter.Instance.player.LegionID == 0), "no alliance");
		int gold = DataCenter.Instance.itemData.Gold;
		CloseDialog();
		LevelCreation.Instance.LegionUIShow();
		Assert.True(Run(() => Shown("LegionFoundContext/FoundButton")), "dialog");
		LegionFoundTypeTag found = GameObject.Find("TagParent/TabFound").GetComponent<LegionFoundTypeTag>();
		found.LegionName.text = "Iron Wolves";
		found.LegionDescriptionInput.text = "all welcome";
		PlayerLoop.RunFrames(2);
		Click("LegionFoundContext/SigniaItemParent/2");
		// Paging on after the pick keeps the picked insignia: slot 2 of the first page is 3.
		Click("LegionFoundContext/InsigniaForwardButton");
		Click("LegionFoundContext/FoundButton");
		Assert.True(Run(() => Shown("RememberDiary/LegionRemeberItem(Clone)")), "members");
		Assert.Equal(3, legion.AllianceInfoSelf.AllianceSignet);
		Assert.Equal(gold - 500, DataCenter.Instance.itemData.Gold);
		Assert.NotEqual(0, DataCenter.Instance.player.LegionID);
		AllianceMemInfoType me = Assert.Single(legion.AllianceMem);
		Assert.Equal((int)EnmAllianceMember.ENM_ALLIANCE_MEMBER_PRESIDENT, me.MemType);
		Assert.Equal("Iron Wolves", GameObject.Find("LegionMineLegionContext/LegionNameLabel").GetComponent<UILabel>().text);

		bool searched = false;
		legion.AllianceSearchByNameReq("wolves", () => searched = true);
		Assert.True(Run(() => searched), "search");
		CSAllianceSearchByNameRes search = (CSAllianceSearchByNameRes)legion.LegionDictionaryCollection[(uint)LegionSystemMgr.LegionCollectType.Search];
		Assert.Contains(search.AllianceInfo, a => a.AllianceName == "Iron Wolves" && a.AllianceMemNum == 1);
		CloseDialog();
	}

	/// <summary>Founding needs a name and an insignia (a tip each, nothing sent) and the creation price in gold (refused under its status).</summary>
	[Fact]
	public void FoundingNeedsAnInsigniaAndTheGold()
	{
		LegionSystemMgr legion = LegionSystemMgr.Instance();
		if (DataCenter.Instance.player.LegionID != 0) legion.AllianceQuitReq();
		Assert.True(Run(() => DataCenter.Instance.player.LegionID == 0), "no alliance");
		int creates = m_game.Server.Answered((uint)EnmCmdID.CS_ALLIANCE_CREATE_REQ);
		CloseDialog();
		LevelCreation.Instance.LegionUIShow();
		Assert.True(Run(() => Shown("LegionFoundContext/FoundButton")), "dialog");
		// The dialog is kept between openings: its name box back on the placeholder it first shows.
		LegionFoundTypeTag found = GameObject.Find("TagParent/TabFound").GetComponent<LegionFoundTypeTag>();
		found.LegionName.text = GameTools.GetText("LegionNameInput");
		Click("LegionFoundContext/FoundButton");
		Assert.True(Run(() => Tip("Enter the alliance's name")), "name");
		found.LegionName.text = "Iron Wolves";
		Click("LegionFoundContext/FoundButton");
		Assert.True(Run(() => Tip("Choose an insignia")), "insignia");
		Assert.Equal(creates, m_game.Server.Answered((uint)EnmCmdID.CS_ALLIANCE_CREATE_REQ));
		CloseDialog();

		int gold = DataCenter.Instance.itemData.Gold;
		Spend(EnmCurrencyType.GOLD, gold - 100);
		legion.AllianceCreateReq(new LegionCreationStruct { LegionName = "Poor", LegionSignal = 1, NoticeLegion = "n" });
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_ALLIANCE_CREATE_REQ) > creates), "create");
		PlayerLoop.RunFrames(5);
		Assert.Equal(0, DataCenter.Instance.player.LegionID);
		Assert.Equal(100, DataCenter.Instance.itemData.Gold);
		Spend(EnmCurrencyType.GOLD, -(gold - 100));
	}

	/// <summary>Takes (or, negative, gives back) some of the player's currency on the server, as a purchase elsewhere would.</summary>
	void Spend(EnmCurrencyType currency, int amount)
	{
		BaseInfoType b = m_game.ServerBase();
		if (currency == EnmCurrencyType.GOLD) b.PlayerMoney -= amount;
		else b.PlayerHardCurrency -= amount;
		if (currency == EnmCurrencyType.GOLD) DataCenter.Instance.itemData.Gold = b.PlayerMoney;
		else DataCenter.Instance.itemData.Diamond = b.PlayerHardCurrency;
	}

	/// <summary>Rankings: the league tab tells an unranked player the Elo a league starts at; the world tab lists him with his rank and points.</summary>
	[Fact]
	public void RankingsListThePlayer()
	{
		NetworkTipsUI.EnableWaitingUI(false);
		int rank = DataCenter.Instance.player.Rank;
		DataCenter.Instance.player.Rank = 0;
		CloseDialog();
		LevelCreation.Instance.ShowRanking();
		Assert.True(Run(() => Shown("chgt/TabWorldRank")), "dialog");
		string league = GameObject.Find("chgt/MyRanklabel").GetComponent<UILabel>().text;
		Assert.True(league == "Reach 1100 Elo to enter a league" || league == "You enter a league after your next battle", league);
		PlayerLoop.RunFrames(20);
		Click("chgt/TabWorldRank");
		Assert.True(Run(() => Shown("chgt/WorldList/Grid/RankItem(Clone)")), "world rank");
		RankItem row = GameObject.Find("chgt/WorldList/Grid/RankItem(Clone)").GetComponent<RankItem>();
		Assert.Equal("Tester", row.PlayerName.text);
		Assert.Equal("1", row.RankNum.text);
		Assert.Equal(m_game.PlayerId, row.playerID);
		DataCenter.Instance.player.Rank = rank;
		CloseDialog();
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

	/// <summary>Activities: the list opened from the map claims a reward reached, once; the server refuses a second claim and one not reached.</summary>
	[Fact]
	public void ActivityRewardReachedIsClaimedOnce()
	{
		int gold = DataCenter.Instance.itemData.Gold;
		CloseDialog();
		LevelCreation.Instance.ShowActivity();
		Assert.True(Run(() => Shown("Activity(ACT_WELCOME)/RewardButton")), "list");
		Click("Activity(ACT_WELCOME)/RewardButton");
		Assert.True(Run(() => DataCenter.Instance.itemData.Gold == gold + 300), "reward");
		Dictionary<string, Activity> acts = GameKernel.Get<ActivitySystem>().ActivitiesDic;
		Assert.Equal(ActivityStatus.Completed, acts["ACT_WELCOME"].m_status);
		Assert.Equal(ActivityStatus.Locked, acts["ACT_LOGIN_3"].m_status);
		CloseDialog();

		int claims = m_game.Server.Answered((uint)EnmCmdID.CS_GET_ACTIVITY_AWARD_REQ);
		acts["ACT_WELCOME"].GetAward();
		acts["ACT_LOGIN_3"].GetAward();
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_GET_ACTIVITY_AWARD_REQ) == claims + 2), "refused");
		PlayerLoop.RunFrames(5);
		Assert.Equal(gold + 300, DataCenter.Instance.itemData.Gold);
		Assert.Equal(ActivityStatus.Locked, acts["ACT_LOGIN_3"].m_status);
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
		table.items.Add(new dataconfig.QuestList { quest_id = "Q_SOCIAL", quest_msg = (int)EnmTaskMsgType.Task_ViewReplay, quantity = 1, quest_description = "Watch {0} replay" });
		table.items[0].reward_type.Add(1001);
		table.items[0].reward_key.Add(101);
		table.items[0].reward_count.Add(100);
		return table;
	}

	/// <summary>Daily quests: the dialog shows the server's list, watching a replay finishes the quest and its card's button takes the reward once.</summary>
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
				CloseDialog();
				LevelCreation.Instance.ShowDailyQuest();
				Func<DailyQuestContainer> card = () => UnityEngine.Object.FindObjectsOfType<DailyQuestContainer>().FirstOrDefault(c => c.DailyTask != null && c.DailyTask.ID == "Q_SOCIAL");
				Assert.True(Run(() => card() != null), "list");
				Assert.Equal("Watch 1 replay", card().Title.text);
				int gold = DataCenter.Instance.itemData.Gold;

				if (card().DailyTask.State == DailyTaskSystem.TastState.Locked) tasks.OnWatchReplay();
				Assert.True(Run(() => card().RewardButton.gameObject.activeInHierarchy), "done");
				Click(card().RewardButton.transform.parent.name + "/RewardButton");
				Assert.True(Run(() => tasks.m_dailyTasks.Exists(t => t.ID == "Q_SOCIAL" && t.State == DailyTaskSystem.TastState.Completed)), "reward");
				Assert.Equal(gold + 100, DataCenter.Instance.itemData.Gold);
				Assert.False(tasks.HasCompleteOneQuest());
				CloseDialog();
			}
			finally
			{
				DataCenter.Instance.player.level = level;
			}
		}
	}

	/// <summary>A reward not earned, or taken already, is refused in the reply's status and gives nothing.</summary>
	[Fact]
	public void DailyQuestRewardNotEarnedIsRefused()
	{
		DailyTaskSystem tasks = GameKernel.Get<DailyTaskSystem>();
		using (new ShippedTable("dataconfig_QuestList.bytes", OneQuest()))
		{
			int lists = m_game.Server.Answered((uint)EnmCmdID.CS_GET_QUESTLIST_REQ);
			tasks.GetTaskData();
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_GET_QUESTLIST_REQ) > lists && tasks.m_dailyTasks.Exists(t => t.ID == "Q_SOCIAL")), "list");
			if (tasks.m_dailyTasks.Find(t => t.ID == "Q_SOCIAL").State != DailyTaskSystem.TastState.Locked) return;
			int gold = DataCenter.Instance.itemData.Gold, claims = m_game.Server.Answered((uint)EnmCmdID.CS_GET_QUESTREWARD_REQ);
			tasks.GainTaskReward("Q_SOCIAL");
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_GET_QUESTREWARD_REQ) > claims), "refused");
			PlayerLoop.RunFrames(5);
			Assert.Equal(gold, DataCenter.Instance.itemData.Gold);
			Assert.Equal(DailyTaskSystem.TastState.Locked, tasks.m_dailyTasks.Find(t => t.ID == "Q_SOCIAL").State);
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

	/// <summary>
	/// Mercenaries: a soldier bought in the mall and a skill bought in the PvP shop are offered by the PvP match screen's selection
	/// (20625 lists the player's soldiers and skills); the cards clicked join the lineup, closing hands it back (kept on the device),
	/// and the next opening shows them in their slots.
	/// </summary>
	[Fact]
	public void MercenariesAreChosenForTheLineup()
	{
		Network.BussicnessServer server = GameKernel.Get<Network.BussicnessServer>();
		int answered = m_game.Server.Answered((uint)EnmCmdID.CS_SHOP_BUY_REQ);
		int skills = m_game.Server.Answered((uint)EnmCmdID.CS_SHOPPVP_BUY_REQ);
		server.SendMsg(30007u, new GmDebugReq { Action = "addhard", Attr = "40" }, (c, q, r, m, s) => { }, string.Empty);
		server.SendMsg(11101u, new CSShopBuyReq { GoodsId = 2101 }, (c, q, r, m, s) => { }, string.Empty);
		server.SendMsg(11107u, new CSShoppvpBuyReq { GoodsId = 111 }, (c, q, r, m, s) => { }, string.Empty);
		Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_SHOP_BUY_REQ) > answered && m_game.Server.Answered((uint)EnmCmdID.CS_SHOPPVP_BUY_REQ) > skills), "soldier and skill bought");
		int level = DataCenter.Instance.player.level;
		DataCenter.Instance.player.level = 3;
		PVPMatchPlayerScene scene = null;
		try
		{
			GameObject.Find("ButtonPVP").GetComponent<ButtonLaunchPVPWar>().StartTransition();
			scene = PVPMatchPlayerScene.Instance;
			Assert.True(Run(() => scene.m_unlockedCard != null && scene.m_unlockedCard.Exists(c => c.Id == 713)), "the player's soldiers");
			scene.BattlePrepare();
			Assert.True(Run(() => Shown("CardsContent/soldier0_0/icon")), "cards");
			Click("CardsContent/soldier0_0/icon");
			Click("SoldiersAndSkills/TabSkills");
			Assert.True(Run(() => Shown("CardsContent/skill0_0/icon")), "skills");
			Click("CardsContent/skill0_0/icon");
			Func<int, string> slot = i => Shown("SelectedPanel/select" + i + "/lv/Label") ? GameObject.Find("SelectedPanel/select" + i + "/lv/Label").GetComponent<UILabel>().text : null;
			Assert.True(Run(() => slot(0) == "lv1" && slot(1) == "lv1"), "lineup");
			Click("SoldiersAndSkills/CloseButton");
			List<CSBattleCard> lineup = BattleDataCenter.Instance.pvpSelectedMercernaries;
			Assert.True(Run(() => !Shown("SoldiersAndSkills") && lineup.Exists(c => c.Id == 713) && lineup.Exists(c => c.Id == 11 && c.CardType == BattleCardType.CARD_SKILL)), "handed back");

			scene.BattlePrepare();
			Assert.True(Run(() => slot(0) == "lv1" && slot(1) == "lv1"), "kept");
			Click("SoldiersAndSkills/CloseButton");
			Assert.True(Run(() => !Shown("SoldiersAndSkills")), "closed");
		}
		finally
		{
			DataCenter.Instance.player.level = level;
			if (scene != null && scene.gameObject.activeInHierarchy) scene.Back();
			Run(() => scene == null || !scene.gameObject.activeInHierarchy);
		}
	}

	/// <summary>Achievements: the list opened from the map, progress pushed to the server unlocks one, its board's button claims it
	/// for its reward; a second claim is refused.</summary>
	[Fact]
	public void AchievementIsUnlockedByProgressAndClaimed()
	{
		dataconfig.AchievementConfigArray table = new dataconfig.AchievementConfigArray();
		table.items.Add(new dataconfig.AchievementConfig { id = "A_SOCIAL", index = 1, type = 1, name = "Social", description = "Do it {0} times", needValue = 2, count = 1, extends = "" });
		table.items[0].rewardTypes.Add((int)EnmRewardType.Resource);
		table.items[0].rewardKeys.Add((int)EnmResourceType.EnmResourceType_Gold);
		table.items[0].rewardCount.Add(50);
		AchievementManager achievements = GameKernel.Get<AchievementManager>();
		using (new ShippedTable("dataconfig_AchievementConfig.bytes", table))
		{
			CloseDialog();
		LevelCreation.Instance.ShowSucces();
			Assert.True(Run(() => Shown("SuccesBoard(A_SOCIAL)/Title")), "list");
			Achievement a = achievements.DicAchievement["A_SOCIAL"];
			a.DeleteCache();
			Assert.Equal(AchievementStatus.Locked, a.status);
			Assert.Equal("0/2", GameObject.Find("SuccesBoard(A_SOCIAL)/ProgressLabel").GetComponent<UILabel>().text);

			a.AddValue(2);
			achievements.DoSaveAchievement();
			Assert.True(Run(() => Shown("SuccesBoard(A_SOCIAL)/RewardButton")), "unlocked");
			int gold = DataCenter.Instance.itemData.Gold;
			Click("SuccesBoard(A_SOCIAL)/RewardButton");
			Assert.True(Run(() => a.status == AchievementStatus.Completed), "claimed");
			Assert.True(a.isAchievementEnd);
			Assert.Equal(gold + 50, DataCenter.Instance.itemData.Gold);

			int claims = m_game.Server.Answered((uint)EnmCmdID.CS_COMPLETET_ACHIEVEMENT_REQ);
			a.DoAchievement();
			Assert.True(Run(() => m_game.Server.Answered((uint)EnmCmdID.CS_COMPLETET_ACHIEVEMENT_REQ) > claims), "refused");
			PlayerLoop.RunFrames(5);
			Assert.Equal(gold + 50, DataCenter.Instance.itemData.Gold);
			CloseDialog();
		}
	}
}
