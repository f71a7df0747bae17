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
					S("Level_PVP", E("PVPComLoader", typeof(PVPComLoader))),
					S("Level_TriVTri", E("TriVTriComLoader", typeof(TriVTriComLoader))),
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
					S("Prefab/Dialog/PVPMatchPlayerRoot", E("PVPMatchPlayerRoot", typeof(PVPMatchPlayerScene)).With("PVPMatchPlayerPanel", "PVPMatchPlayerRoot"),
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
				};
			}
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
}
