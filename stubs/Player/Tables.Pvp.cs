// Stand-in for the Unity player: the scene objects and prefabs of PvP 1v1 and 3v3, combat reports, replays and revenge.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> PvpScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					S("CreationMap", E("ButtonPVP", typeof(ButtonLaunchPVPWar), typeof(TweenScale))),
					S("Level_PVP", PvpLevel()),
					S("PVPGameCommon", PvpCommon(false)),
					S("Level_TriVTri", TriVTriLevel()),
					S("TriVTriGameCommon", PvpCommon(true)),
				};
			}
		}

		static List<KeyValuePair<string, Entry[]>> PvpPrefabs
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					// The match screen: its counters, the match and offline buttons, the card types, the rank and its effects.
					S("Prefab/Dialog/PVPMatchPlayerRoot", E("PVPMatchPlayerRoot", typeof(PVPMatchPlayerScene)).With("PVPMatchPlayerPanel", "PVPMatchPlayerRoot").With("OffLineAILvl", 4),
						E("UI Root (2D)/Camera", typeof(Camera)),
						E("WinPoints", typeof(UILabel)), E("WinNum", typeof(UILabel)), E("WinChance", typeof(UILabel)), E("Wincombo", typeof(UILabel)),
						E("LeftChance", typeof(UILabel)), E("IntegralCount", typeof(UILabel)), E("OpenTimeOne", typeof(UILabel)), E("OpenTimeTwo", typeof(UILabel)),
						E("RankLabel", typeof(UILabel)), E("rankSpr", typeof(UISprite)), E("starRanks/1"), E("starRanks/2"), E("starRanks/3"),
						E("ButtonsContainer"), E("ButtonsContainer/MatchButton", typeof(UIButton)), E("ButtonsContainer/MatchButton/MatchLabel", typeof(UILabel)),
						E("ButtonsContainer/ModePoplist", typeof(UIPopupList)), E("ButtonsContainer/OfflineStartBtn"), E("ButtonsContainer/PVPIntegralButton"),
						E("ButtonsContainer/PVPMercenaryButton", typeof(BoxCollider)), E("ButtonsContainer/PvpRankButton"), E("ButtonsContainer/PVPDescriptButton"),
						E("TimeContainer"), E("TimeContainer/WaitTime", typeof(UILabel)), E("FindOppo", typeof(UILabel)),
						E("cardTypes/OffLine", typeof(PVPTypeCardItem)), E("cardTypes/OneVOne", typeof(PVPTypeCardItem)), E("cardTypes/OneVOne/OpenTime", typeof(UILabel)),
						E("matchingEffect"), E("matchingEffect/pian", typeof(MeshRenderer)), E("particles", typeof(ParticleSystem), typeof(MeshRenderer)),
						E("netsprite", typeof(UISprite)), E("netlabel", typeof(UILabel))),
					// The points shop: a grid of one item a shopPvp row, made from the ItemPrefab template.
					S("Prefab/Dialog/IntegralMallDialog", E("IntegralMallDialog", typeof(IntegralMallDlg)), E("BtnBack"), E("Grid", typeof(UIGrid)),
						E("UnlockEffect"), E("UnlockName", typeof(UILabel)), E("UnlockIcon", typeof(UISprite)),
						E("Templates/ItemPrefab", typeof(IntegralMallItem)), E("Templates/ItemPrefab/title", typeof(UILabel)),
						E("Templates/ItemPrefab/priceText", typeof(UILabel)), E("Templates/ItemPrefab/titleBar"), E("Templates/ItemPrefab/titleBar/titleLabel", typeof(UILabel)),
						E("Templates/ItemPrefab/titleBar/titleIcon", typeof(UISprite)), E("Templates/ItemPrefab/shopImage", typeof(UISprite)),
						E("Templates/ItemPrefab/skillImage", typeof(UISprite))),
					// The combat reports: the defence and attack tabs, each a list of DebriefItem rows.
					S("Prefab/Dialog/DebriefTweenDialog", new[] { E("DebriefTweenDialog", typeof(CombatReportController)), E("chgt/PanelDiaryDefense", typeof(UIPanel)),
						E("CloseButton"), E("Mask"), E("CombatType/Defense", typeof(UISprite), typeof(CombatReportType)).With("ButtonIndex", 1), E("CombatType/Attack", typeof(UISprite), typeof(CombatReportType)).With("ButtonIndex", 2),
						E("BorderIcon", typeof(UISprite)), E("ProgrocessSprite", typeof(UISprite)), E("TabNameLabel", typeof(UILabel)),
						E("GridContext/1"), E("GridContext/2"), E("BgCombatReport"),
						E("ScrollView", typeof(UIPanel), typeof(UIDraggablePanel)), E("ScrollView/itemParent"), E("LoopScrollViewCollection", typeof(LoopScrollView)),
						E("Templates/ItemPrefab", typeof(DebriefItem), typeof(UISprite)), E("Templates/ItemPrefab/Widget", typeof(UISprite)), E("Templates/ItemPrefab/LabelPseudo", typeof(UILabel)),
						E("Templates/ItemPrefab/ButtonShowReplay"), E("Templates/ItemPrefab/ButtonRevenge"), E("Templates/ItemPrefab/ButtonShowReplay1"),
						E("Templates/ItemPrefab/Stars/1", typeof(UISprite)), E("Templates/ItemPrefab/Stars/2", typeof(UISprite)), E("Templates/ItemPrefab/Stars/3", typeof(UISprite)),
						E("Templates/ItemPrefab/SpritesPlayer/1", typeof(UISprite)), E("Templates/ItemPrefab/ForwardBg", typeof(UISprite)), E("Templates/ItemPrefab/BackBg", typeof(UISprite)),
						E("Templates/ItemPrefab/TopSources/1", typeof(DebriefItemSources)), E("Templates/ItemPrefab/TopSources/2", typeof(DebriefItemSources)),
						E("Templates/ItemPrefab/TopSources/3", typeof(DebriefItemSources)), E("Templates/ItemPrefab/TopSources/4", typeof(DebriefItemSources)),
						E("Templates/ItemPrefab/Circle/1", typeof(UISprite)), E("Templates/ItemPrefab/Circle/2", typeof(UISprite)), E("Templates/ItemPrefab/Circle/3", typeof(UISprite)),
						E("Templates/ItemPrefab/Circle/4", typeof(UISprite)), E("Templates/ItemPrefab/FaultCircle/1"), E("Templates/ItemPrefab/FaultCircle/2"),
						E("Templates/ItemPrefab/FaultCircle/3"), E("Templates/ItemPrefab/FaultCircle/4"), E("Templates/ItemPrefab/LinePath/1"), E("Templates/ItemPrefab/LinePath/2"),
						E("Templates/ItemPrefab/LinePath/3"), E("Templates/ItemPrefab/LinePath/4"), E("Templates/ItemPrefab/Flag/1", typeof(UISprite)),
						E("Templates/ItemPrefab/Flag/2", typeof(UISprite)), E("Templates/ItemPrefab/Flag/3", typeof(UISprite)), E("Templates/ItemPrefab/Flag/4", typeof(UISprite)),
						E("Templates/ItemPrefab/RevengeSuccess", typeof(UISprite)) }.Concat(Sources()).ToArray()),
					// The versus screen: both players' names, levels, ranks and cards, and their loading progress.
					S("PVPLoadIndicator", E("PVPLoadIndicator", typeof(PVPLoadIndicator)), E("PlayerInfo"), E("PlayerInfo/SelfText", typeof(UILabel)), E("PlayerInfo/SelfName", typeof(UILabel)),
						E("PlayerInfo/SelfLevel", typeof(UILabel)), E("PlayerInfo/SelfRankSpr", typeof(UISprite)), E("PlayerInfo/SelfRankLable", typeof(UILabel)),
						E("PlayerInfo/SelfRankStars/1"), E("PlayerInfo/SelfRankStars/2"), E("PlayerInfo/SelfRankStars/3"), E("PlayerInfo/BattleCardsContainer"),
						E("OppoInfo"), E("OppoInfo/OppoText", typeof(UILabel)), E("OppoInfo/OppoName", typeof(UILabel)), E("OppoInfo/OppoLevel", typeof(UILabel)),
						E("OppoInfo/OppoRankSpr", typeof(UISprite)), E("OppoInfo/OppoRankLable", typeof(UILabel)), E("OppoInfo/OppoRankStars/1"), E("OppoInfo/OppoRankStars/2"),
						E("OppoInfo/OppoRankStars/3"), E("OppoInfo/BattleCardsContainerOppo"), E("ToolTipTimer", typeof(UILabel)),
						E("Templates/SelfCard", typeof(BattleCardIndicator)), E("Templates/SelfCard/LevelLable", typeof(UILabel)), E("Templates/SelfCard/Icon", typeof(UISprite)),
						E("Templates/SelfCard/Background", typeof(UISprite)), E("Templates/OppoCard", typeof(BattleCardIndicator)), E("Templates/OppoCard/LevelLable", typeof(UILabel)),
						E("Templates/OppoCard/Icon", typeof(UISprite)), E("Templates/OppoCard/Background", typeof(UISprite))),
					// A soldier card and a skill card of the PvP energy bar.
					S("EnegrySystem/PVPSummonSolider", E("PVPSummonSolider", typeof(PvpSummonSoliderManager), typeof(BoxCollider)), E("shadow", typeof(UISprite)), E("maxSummonBoard"), E("icon_white", typeof(UISprite)), E("lock", typeof(UISprite)), E("whiteBoard"),
						E("maxSummonBoard/maxSummonLabel", typeof(UILabel)), E("icon", typeof(UISprite)), E("summonSoliderBoard", typeof(UISprite))),
					S("EnegrySystem/PVPSkillCard", E("PVPSkillCard", typeof(PvpSkillCard), typeof(BoxCollider)), E("shadow", typeof(UISprite)), E("maxSummonBoard"),
						E("maxSummonBoard/maxSummonLabel", typeof(UILabel)), E("icon", typeof(UISprite)), E("iconWhite", typeof(UISprite)), E("summonSoliderBoard", typeof(UISprite)),
						E("CoolDownMask", typeof(UISprite)), E("CoolDownLabel", typeof(UILabel)), E("CancelLabel", typeof(UILabel)), E("SelectedSquare"), E("whiteBoard")),
					// The PvP tower (PVPTOWER units): base, turret and the parts its render turns and paints.
					S("paota_Aoe", E("paota_Aoe", typeof(TowerAoeMonoBehavior), typeof(Animation)), E("Base", typeof(MeshRenderer)), E("Turret", typeof(MeshRenderer)), E("Canon", typeof(MeshRenderer)),
						E("Cork"), E("BaseRotationObj"), E("RotationObj"), E("ColorObj/0", typeof(MeshRenderer)), E("ObjWarningCircle", typeof(MeshRenderer)), E("ObjAttackCircle", typeof(MeshRenderer)), E("TurretDead", typeof(TurretDead))),
					// The question whether to stop the battle now (the offline battle's close button).
					S("Prefab/MessageDlg/MessageLackDlg", E("MessageLackDlg", typeof(MessageLackDlg)), E("lbTitle", typeof(UILabel)), E("lbContent", typeof(UILabel)),
						E("ConfirmButton", typeof(BoxCollider)), E("CancelButton", typeof(BoxCollider)), E("GlobalWindow")),
					// The PvP score: result, both players' ranks, names and cards, honour and points.
					S("PvpScoring", new[] { E("PvpScoring", typeof(PVPScoringLevel)), E("objScoringView"), E("objScoringView/resultSprite", typeof(UISprite)),
						E("objScoringView/iconSelfRank", typeof(UISprite)), E("objScoringView/lbSelfRank", typeof(UILabel)), E("objScoringView/lbSelfName", typeof(UILabel)),
						E("objScoringView/iconOppoRank", typeof(UISprite)), E("objScoringView/lbOppoRank", typeof(UILabel)), E("objScoringView/lbOppoName", typeof(UILabel)),
						E("objScoringView/lbHonourValue", typeof(UILabel)), E("objScoringView/lbRankValue", typeof(UILabel)), E("objScoringView/CloseButton", typeof(BoxCollider)),
						E("effectVictory"), E("effectDefeat"), E("effectDraw") }.Concat(Cards("selfCardsView")).Concat(Cards("oppoCardsView")).ToArray()),
				};
			}
		}

		const string PvpUI = "StartCode/BattleUI/UI Root (2D)/CameraUI";

		/// <summary>The 1v1 level: its loader, both sides' starts, four towers (left and right, front row One, back row Two), the environment's timed changes and the spawns.</summary>
		static Entry[] PvpLevel()
		{
			return new[] { E("PVPComLoader", typeof(PVPComLoader)).With("AIValidator", null).With("GuideNode", null).With("opponentAI", null),
				E("LeftStart", typeof(SavedPosition)).With("At", new Vector3(-70, 0, 0)), E("RightStart", typeof(SavedPosition)).With("At", new Vector3(70, 0, 0)), E("TowerPoints"),
				E("EnvironmentController", typeof(EnvironmentController)), E("SpawnController", typeof(SpawnController)),
				Tower("LeftOne", TowerInfoMono.E_towerSide.Left, TowerInfoMono.E_towerRow.One, -30), Tower("LeftTwo", TowerInfoMono.E_towerSide.Left, TowerInfoMono.E_towerRow.Two, -60),
				Tower("RightOne", TowerInfoMono.E_towerSide.Right, TowerInfoMono.E_towerRow.One, 30), Tower("RightTwo", TowerInfoMono.E_towerSide.Right, TowerInfoMono.E_towerRow.Two, 60) };
		}

		/// <summary>The 3v3 level: its loader (no skills of its own), the robot's brain (its script PvpRobotTeam; off until a robot match turns it on), both starts, four towers and a main tower a side.</summary>
		static Entry[] TriVTriLevel()
		{
			List<Entry> e = new List<Entry> { E("TriVTriComLoader", typeof(TriVTriComLoader)).With("availableSkills", new int[0]).With("opponentAI", "OpponentAI").With("AIValidator", null),
				E("OpponentAI", typeof(SavedInactive), typeof(AIValidater), typeof(ScriptBehavior)).With("ScriptAsset", "PvpRobotTeam"),
				E("LeftStart", typeof(SavedPosition)).With("At", new Vector3(-70, 0, 0)), E("RightStart", typeof(SavedPosition)).With("At", new Vector3(70, 0, 0)),
				E("EnvironmentController", typeof(EnvironmentController)).With("CUR_PVP_TYPE", EnvironmentController.PVPType.TriVTri), E("SpawnController", typeof(SpawnController)),
				E(TriVTriComLoader.LEFT_MAIN_TOWER, typeof(SavedPosition)).With("At", new Vector3(-60, 0, 0)), E(TriVTriComLoader.RIGHT_MAIN_TOWER, typeof(SavedPosition)).With("At", new Vector3(60, 0, 0)) };
			for (int i = 1; i <= 4; i++)
			{
				e.Add(E("Left_Tower_" + i, typeof(SavedPosition)).With("At", new Vector3(-30 - 5 * i, 0, 20 * (i % 2) - 10)));
				e.Add(E("Right_Tower_" + i, typeof(SavedPosition)).With("At", new Vector3(30 + 5 * i, 0, 20 * (i % 2) - 10)));
			}
			return e.ToArray();
		}

		/// <summary>A tower point of the level, at x on the line between the two starts.</summary>
		static Entry Tower(string name, TowerInfoMono.E_towerSide side, TowerInfoMono.E_towerRow row, float x)
		{
			return E("TowerPoints/" + name, typeof(SavedPosition), typeof(TowerInfoMono)).With("At", new Vector3(x, 0, 0)).With("side", side).With("row", row)
				.With("direction", TowerInfoMono.E_towerDirection.Center);
		}

		/// <summary>
		/// What a PvP battle's common scene holds beside StartCommon: the battle camera (UI), the HUD, the energy system (energy,
		/// reserve with the hand and light that point at the cards when all troops are lost, summon cards; in 1v1 the population
		/// upgrade), the top bar with the four towers' rings, skills, the robot's counters and the last-minute warnings; in 3v3
		/// they count as such. The texture modifier waits off until the loader turns it on; in 3v3 it would also paint the
		/// soldiers' skins, textures the tables don't have (looks): there it is switched off.
		/// </summary>
		static Entry[] PvpCommon(bool triVTri)
		{
			return new[] { E("CommonObject"), E("Camera", typeof(Camera), typeof(SavedDisabled), typeof(UI)), E(PvpUI, typeof(Camera)), E(PvpUI + "/Panel/AnchorTopLeft"),
				E(PvpUI + "/Panel/AnchorTopRight"), E(PvpUI + "/Panel/AnchorBottom"), E(PvpUI + "/Victory"), E(PvpUI + "/GameOver"), E(PvpUI + "/MedalsParent"),
				E(PvpUI + "/HpProsParent"), E(PvpUI + "/CloseButton", typeof(BoxCollider)),
				E("PVPEnegrySystem", typeof(PvpEnergyDataManager)).With("CUR_PVP_TYPE", triVTri ? PvpEnergyDataManager.PVPType.TriVTri : PvpEnergyDataManager.PVPType.OneVOne),
				E("PVPEnegrySystem/reserveManager", typeof(PVPReserveManager), typeof(UISprite)).With("CUR_PVP_TYPE", triVTri ? PVPReserveManager.PVPType.TriVTri : PVPReserveManager.PVPType.OneVOne),
				E("PVPEnegrySystem/reserveManager/Reserve2", typeof(UISprite)), E("PVPEnegrySystem/reserveManager/Reserve2/reserveLabel", typeof(UILabel)),
				E("PVPEnegrySystem/reserveManager/deathHelperHand", typeof(SavedInactive), typeof(UISprite)), E("PVPEnegrySystem/reserveManager/deathHelperHighLight", typeof(SavedInactive), typeof(UISprite)),
				E("PVPEnegrySystem/reserveManager/lbTextValue", typeof(UILabel), typeof(TweenScale), typeof(TweenColor)),
				E("PVPEnegrySystem/summonManager", typeof(PvpSummonManager)), E("PVPEnegrySystem/summonManager/grid", typeof(UIGrid)), E("PVPEnegrySystem/enegryBoard", typeof(UISprite)), E("PVPEnegrySystem/enegryBoard/glass"),
				E("TopBattleUI", typeof(PVPBattleUITop)).With("CUR_PVP_TYPE", triVTri ? PVPBattleUITop.PVPType.TriVTri : PVPBattleUITop.PVPType.OneVOne), E("TopBattleUI/GamObjectShow"), E("TopBattleUI/LeftNameLabel", typeof(UILabel)), E("TopBattleUI/RightNameLabel", typeof(UILabel)),
				E("TopBattleUI/netsprite", typeof(UISprite)), E("TopBattleUI/netlabel", typeof(UILabel)),
			}.Concat(triVTri ? new Entry[0] : PopulationPanel()).Concat(TopTowers()).Concat(new[] {
				E("InitiativeSkillManage", typeof(InitiativeSkillManage)), E("OppoValidater", typeof(OppoValidater)).With("CUR_PVP_TYPE", triVTri ? OppoValidater.PVPType.TriVTri : OppoValidater.PVPType.OneVOne),
				E("TargetCamera"), E("FadeFireworks", typeof(MeshRenderer)), E("LastWarning"), E("LastWarning/Label1", typeof(UILabel)), E("LastWarning/Label2", typeof(UILabel)),
				E("TexturesModifier", typeof(SavedInactive), typeof(TexturesModifier)).With("DisableModification", triVTri), E("MusicsManager", typeof(MusicsManager)) }).ToArray();
		}

		/// <summary>
		/// The 1v1 energy bar's population upgrade (a click on it buys the next level): the limit, the next level's population and
		/// cost, its button, the level pips (one a PvpPopulation row) and the ring that fills with energy.
		/// </summary>
		static Entry[] PopulationPanel()
		{
			const string panel = "PVPEnegrySystem/PopulationUpgrade";
			return new[] { E(panel, typeof(PopulationUpgradeMono), typeof(BoxCollider)), E(panel + "/LbIcon", typeof(UISprite)),
				E(panel + "/SprSelect", typeof(SavedInactive), typeof(UISprite)), E(panel + "/LbPoPuData", typeof(UILabel)), E(panel + "/LbNextLvPopo", typeof(UILabel)),
				E(panel + "/BugUpgrade"), E(panel + "/Cost/LbCost", typeof(UILabel)), E(panel + "/LvTransform/lv1/pro"), E(panel + "/LvTransform/lv2/pro") };
		}

		/// <summary>The top bar's four towers (left back, left front, right front, right back): icon, name, health ring.</summary>
		static IEnumerable<Entry> TopTowers()
		{
			for (int i = 0; i < 4; i++)
				foreach (Entry e in new[] { E("TopBattleUI/TopGameObject/" + i, typeof(PVPBattleUITopGameObject)), E("TopBattleUI/TopGameObject/" + i + "/Money", typeof(UISprite)),
					E("TopBattleUI/TopGameObject/" + i + "/Surname"), E("TopBattleUI/TopGameObject/" + i + "/HpRing", typeof(UISprite)), E("TopBattleUI/TopGameObject/" + i + "/beenHit", typeof(UISprite)) })
					yield return e;
		}

		/// <summary>A score's five cards of one side.</summary>
		static IEnumerable<Entry> Cards(string side)
		{
			for (int i = 0; i < 5; i++)
				foreach (Entry e in new[] { E(side + "/" + i, typeof(CardItemView)), E(side + "/" + i + "/cardBack", typeof(UISprite)), E(side + "/" + i + "/cardLight", typeof(UISprite)),
					E(side + "/" + i + "/cardSprite", typeof(UISprite)), E(side + "/" + i + "/cardlevel", typeof(UILabel)), E(side + "/" + i + "/lvBack", typeof(UISprite)) })
					yield return e;
		}

		/// <summary>A report row's four reward layouts, each of four icons and counts.</summary>
		static IEnumerable<Entry> Sources()
		{
			for (int i = 1; i <= 4; i++)
				for (int j = 1; j <= 4; j++)
				{
					yield return E("Templates/ItemPrefab/TopSources/" + i + "/SourcesSprite/" + j, typeof(UISprite));
					yield return E("Templates/ItemPrefab/TopSources/" + i + "/SourcesLabel/" + j, typeof(UILabel));
				}
		}
	}

	/// <summary>Where the scene puts its object (the battle's distances rest on it): set as the object wakes.</summary>
	class SavedPosition : MonoBehaviour
	{
		public Vector3 At;

		void Awake()
		{
			transform.position = At;
		}
	}
}
