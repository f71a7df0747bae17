// Stand-in for the Unity player: the scene objects and prefabs of battles: training, attack, boss mode, the tutorial's battle, the map editor.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> BattleScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					S("GameCommon", BattleCommon()),
					S("GameCommon", PauseMenu()),
					S("GuideGameCommon", BattleCommon()),
					S("scene_tuto_micro", BattleLevel()),
					S("MainBattleLevel_", BattleLevel()),
					// The headquarters' circle (building 1): saved inactive, the loader wakes it (InitPVEBuildingState); a trigger away
					// from the drop point, so the squad sent in is counted (TriggerBehavior), with the child a capture colours; taken,
					// its script ends the capture (EndCapture: the base counted fallen, which ends the fight).
					S("MainBattleLevel_", E("Triggers/CapturePoint_1", typeof(SavedInactive), typeof(SavedPosition), typeof(SavedTrigger), typeof(CapturePoint),
						typeof(BoxCollider), typeof(Rigidbody), typeof(ScriptBehavior)).With("At", new Vector3(30, 0, 0)).With("id", 1).With("LinkedPoint", null)
						.With("ScriptAsset", "CaptureBase"), E("Triggers/CapturePoint_1/Base", typeof(MeshRenderer))),
					S("Scoring", Scoring()),
					// The attack button and the colour-war root it keeps across the match screen (a root of its own).
					S("CreationMap", E("ButtonColorWar", typeof(ButtonLaunchColorWar), typeof(BoxCollider)), E("/Root_ColorWar", typeof(UIRoot)),
						E("/Root_ColorWar/FakeTexture", typeof(UITexture)), E("/Root_ColorWar/CameraUIColorWar/AnchorCenter")),
					S("CreationMap", PreviewOpponent()),
				};
			}
		}

		const string BattleUI = "StartCode/BattleUI/UI Root (2D)/CameraUI";

		/// <summary>What every battle's common scene holds beside StartCommon: the battle camera (UI), the HUD and the energy bar.</summary>
		static Entry[] BattleCommon()
		{
			return new[] { E("CommonObject"), E("Camera", typeof(Camera), typeof(SavedDisabled), typeof(UI)), E(BattleUI, typeof(Camera)), E(BattleUI + "/Panel/AnchorTopLeft"),
				E(BattleUI + "/Panel/AnchorTopLeft/giveUp", typeof(GiveUpScript), typeof(BoxCollider)), E(BattleUI + "/Panel/AnchorTopRight"), E(BattleUI + "/Panel/AnchorBottom"),
				E(BattleUI + "/Victory"), E(BattleUI + "/GameOver"), E(BattleUI + "/MedalsParent"), E(BattleUI + "/HpProsParent"), E(BattleUI + "/GoHandAnchor", typeof(UIAnchor)),
				E("EnegrySystem", typeof(EnegryDataManager)), E("EnegrySystem/reserveManager", typeof(ReserveManager)), E("EnegrySystem/reserveManager/Reserve2", typeof(UISprite)),
				E("EnegrySystem/reserveManager/Reserve2/reserveLabel", typeof(UILabel)),
				E("EnegrySystem/summonManager", typeof(SummonManager)), E("EnegrySystem/summonManager/dragPanel", typeof(UIPanel)),
				E("EnegrySystem/summonManager/dragPanel/grid", typeof(UIGrid)), E("EnegrySystem/enegryBoard", typeof(UISprite)),
				E("TargetCamera"), E("FadeFireworks", typeof(MeshRenderer)), E("TexturesModifier", typeof(TexturesModifier)), E("MusicsManager", typeof(MusicsManager)) };
		}

		/// <summary>
		/// The battle's pause menu beside the give-up button: the pause button, the grid it shows in its place (resume, and the
		/// give-up that opens its window: UIButtonActivate, with no fade before), the window's confirm, and the grey cover they fade.
		/// </summary>
		static Entry[] PauseMenu()
		{
			return new[] { E(BattleUI + "/Panel/AnchorTopLeft/PauseButton", typeof(PauseScript), typeof(BoxCollider)),
				E(BattleUI + "/Panel/AnchorTopLeft/GridResumeGiveUp", typeof(SavedInactive), typeof(UIGrid)),
				E(BattleUI + "/Panel/AnchorTopLeft/GridResumeGiveUp/Resume", typeof(ResumeScript), typeof(BoxCollider)),
				E(BattleUI + "/Panel/AnchorTopLeft/GridResumeGiveUp/GiveUp", typeof(UIButtonActivate), typeof(BoxCollider)).With("target", "GiveUpWindow")
					.With("UnderTargetAnimation", null),
				E(BattleUI + "/GiveUpWindow", typeof(SavedInactive)), E(BattleUI + "/GiveUpWindow/Confirm", typeof(GiveUpConfirmation), typeof(BoxCollider)),
				E(BattleUI + "/Grey", typeof(UISprite)) };
		}

		/// <summary>The battle's result: victory or defeat, the road taken, the ranks, the rewards, the troops lost and killed.</summary>
		static Entry[] Scoring()
		{
			List<Entry> e = new List<Entry> { E("scoring", typeof(UIPlayTween), typeof(TweenScale)), E("AreaGrid", typeof(UIGrid)),
				E("ProgressArea", typeof(UIPlayTween)), E("ProgressArea/Progress", typeof(UISprite)), E("ProgressArea/ProgressBG", typeof(UISprite)),
				E("ProgressArea/flag_pole/FLAG", typeof(UISprite)), E("ProgressFlou"), E("DetailIcons"), E("MedalsContainer"), E("InhaContainer"),
				E("InhaContainer/InhabyCount", typeof(UILabel)), E("Soldier"), E("Soldier/SoldierRoot", typeof(SpriteAnimable)), E("SoldierDef"),
				E("SoldierDef/SoldierDefRoot", typeof(SpriteAnimable)), E("QuitButton", typeof(BoxCollider)), E("WinSprite"), E("WinSprite/Label", typeof(UILabel)),
				E("DefeatSprite"), E("GoldRate", typeof(UILabel)), E("AlloyRate", typeof(UILabel)), E("DyeRate", typeof(UILabel)),
				E("Rewards/GoldItem/GoldCount", typeof(UILabel)), E("Rewards/AlloyItem/AlloyCount", typeof(UILabel)), E("Rewards/DyeItem/DyeCount", typeof(UILabel)),
				E("Rewards/ExpItem/ExpCount", typeof(UILabel)), E("Rewards/EloItem/EloCount", typeof(UILabel)), E("Rewards/EloItem/EloSign", typeof(UILabel)),
				E("Rewards/CardsItem/CardsCount", typeof(UILabel)), E("passTimeLabel", typeof(UILabel)), E("totalTimeLabel", typeof(UILabel)),
				E("TreasuryOccuLabel", typeof(UILabel)), E("CommandOccuLabel", typeof(UILabel)), E("AllOccuLabel", typeof(UILabel)), E("MaxComboLabel", typeof(UILabel)) };
			foreach (string note in new[] { "S", "A", "B", "C", "D" }) e.Add(E("ProgressArea/AreaDetails/NoteContainer/Note" + note));
			for (int i = 0; i < 5; i++) e.Add(E("SubRankSprite" + i, typeof(UISprite)));
			for (int i = 0; i < 4; i++) e.Add(E("RoadPoints" + i, typeof(UISprite)));
			foreach (string info in new[] { "DeadSoldierInfo", "SummonSoldierInfo" })
			{
				e.AddRange(new[] { E(info, typeof(ScoringRangeSoldierInfo), typeof(UISprite)), E(info + "/content/holder_row1"), E(info + "/content/holder_row2"),
					E(info + "/content/holder_row3"), E(info + "/Info") });
				for (int i = 0; i < 9; i++)
					e.AddRange(new[] { E(info + "/content/soldiers" + i), E(info + "/content/soldiers" + i + "/ContentPanel/Icon", typeof(UISprite)),
						E(info + "/content/soldiers" + i + "/ContentPanel/Num", typeof(UILabel)) });
			}
			// Last: the root wakes (its arrays first) once every object above is on.
			e.Add(E("ScoringRoot", typeof(SavedArrays)));
			return e.ToArray();
		}

		/// <summary>A unit's hit-point bar: one bar for each kind of unit, its progress bar and labels.</summary>
		static Entry[] HpBar()
		{
			List<Entry> e = new List<Entry> { E("HpProgressNew", typeof(HpProgressNew)) };
			foreach (string bar in new[] { "MercenaryBar", "SoldierBar", "TowerAoeBar" })
			{
				e.AddRange(new[] { E(bar), E(bar + "/Hat", typeof(UISprite)), E(bar + "/Hat/bar", typeof(UISprite)), E(bar + "/Hat/Lv", typeof(UILabel)),
					E(bar + "/Progress Bar", typeof(UISlider)), E(bar + "/Progress Bar/Background", typeof(UISprite)),
					E(bar + "/Progress Bar/Foreground", typeof(UISprite)), E(bar + "/HpCount", typeof(UILabel)) });
			}
			return e.ToArray();
		}

		/// <summary>The attack's preview on the opponent's map (its plates are the main map's): the attack and back buttons (saved inactive; back to the match screen), the front camera the troop choice sits under.</summary>
		static Entry[] PreviewOpponent()
		{
			return new[] { E("UICameraObject/AnchorRight/PreviewAttack", typeof(SavedInactive), typeof(EnterBattleScene), typeof(UISprite), typeof(BoxCollider)),
				E("UICameraObject/AnchorRight/PreviewBack", typeof(SavedInactive), typeof(PreviewToBack), typeof(UISprite), typeof(BoxCollider)), E("Root_Front/CameraUI", typeof(Camera)) };
		}

		/// <summary>The robot editor: the account's labels, its buttons, and the settings (money, six stores, Elo; two switches, the robot type).</summary>
		static Entry[] RobotEditor()
		{
			List<Entry> e = new List<Entry> { E("ManufactureRobot", typeof(CreateRobotSetting)), E("RobotAccount", typeof(UILabel)), E("RobotTemptName", typeof(UILabel)),
				E("ProductRobotServerVer", typeof(UILabel)), E("EditDefendButton"), E("EditSpecialPropertyButton"), E("ExportTemplateButton"), E("SaveButton"),
				E("SaveOtherButton"), E("ExitButton"), E("ContextText", typeof(SavedInactive), typeof(RobotDataSetting)), E("ContextText/RobotTypePoplist", typeof(UIPopupList)) };
			foreach (string toggle in new[] { "RobotELOToggle", "RobotMoneyToggle" })
				e.AddRange(new[] { E("ContextText/" + toggle, typeof(OwnChildren), typeof(ButtonItem)), E("ContextText/" + toggle + "/BagGroundSprite", typeof(UISprite)),
					E("ContextText/" + toggle + "/ForwordSprite", typeof(UISprite)) });
			for (int i = 0; i < 8; i++) e.Add(E("ContextText/ObInputGroup/Input" + i, typeof(UILabel)));
			return e.ToArray();
		}

		const string Match = "UI Root (2D)/Camera/MatchContainer";

		/// <summary>
		/// The match screen: six colour buttons (each its own labels, layouts and stars), the info and line of each colour, the
		/// home, rematch and stamina buttons; "code" last, once the buttons are awake (under the UI root, where the preview's back
		/// button finds it).
		/// </summary>
		static Entry[] MatchPlayerRoot()
		{
			List<Entry> e = new List<Entry> { E("MatchPlayerRoot"), E("UI Root (2D)/Camera", typeof(Camera), typeof(UICamera)),
				E(Match, typeof(MatchContainer)).With("HomeButton", "returnHome").With("RematchButton", "reMatch"), E(Match + "/AnchorCenter"),
				E(Match + "/returnHome", typeof(UIButton), typeof(BoxCollider)), E(Match + "/reMatch", typeof(UIButton), typeof(BoxCollider)),
				E(Match + "/Reloading"), E(Match + "/PowerBar", typeof(PowerReduceMgr)), E(Match + "/PowerBar/openPowerBuyButton", typeof(BoxCollider)),
				E(Match + "/PowerBar/PressButton"), E(Match + "/PowerBar/powerlb", typeof(UILabel)), E(Match + "/PowerBar/tip_lb", typeof(UILabel)),
				E(Match + "/PowerBar/Panel/TimeContainer", typeof(UISprite)), E(Match + "/PowerBar/Panel/TimeContainer/timerlb", typeof(UILabel)), E(Match + "/TransitionHexaParent"), E(Match + "/GuideColliderMask") };
			for (int i = 0; i < 6; i++)
			{
				string button = Match + "/AnchorCenter/Panel/buttoncontainner/buttons/Color0" + i;
				e.AddRange(new[] { E(Match + "/AnchorCenter/Panel/infocontainner/Info_Color0" + i + "/info"),
					E(Match + "/AnchorCenter/Panel/lineandblinkcontainner/Line_Color0" + i + "/line", typeof(UISprite)),
					E(button, typeof(OwnChildren), typeof(MatchPlayerButton), typeof(BoxCollider)).With("ColorID", i),
					E(button + "/ZoomDestination"), E(button + "/Pastille", typeof(UISprite)), E(button + "/SelfIndicate"), E(button + "/smallLine"),
					E(button + "/SpriteLeague", typeof(UISprite)), E(button + "/header", typeof(UISprite)), E(button + "/header/hat") });
				foreach (string label in new[] { "NameLabel", "EloLabel", "LevelLabel", "GoldLabel", "StoneLabel", "WaterLabel" }) e.Add(E(button + "/" + label, typeof(UILabel)));
				foreach (string layout in new[] { "GoldLayoutGroup", "StoneLayoutGroup", "WaterLayoutGroup" }) e.Add(E(button + "/" + layout, typeof(UILayoutGroup)));
				for (int star = 0; star < 3; star++) e.AddRange(new[] { E(button + "/SpriteStars_" + star, typeof(UISprite)), E(button + "/SpriteStars_" + star + "/on") });
			}
			e.Add(E("UI Root (2D)/code", typeof(SceneManager), typeof(MatchPlayerScene)).With("ContainerColorWar", "MatchContainer").With("matchcam", "Camera"));
			return e.ToArray();
		}

		/// <summary>A script of the game's that its assembly keeps to itself (internal).</summary>
		static System.Type Game(string name)
		{
			return typeof(UI).Assembly.GetType(name, true);
		}

		/// <summary>
		/// A battle level: the drop point, the headquarters' circle and the defence spawn points (everything at the origin: nothing
		/// of looks). The scene's "ItemsSpawns" is named after the loader's field that would find it (m_spawnDefence), which
		/// the tables fill.
		/// </summary>
		static Entry[] BattleLevel()
		{
			return new[] { E("Start_picto"),
				E("SpawnDefence"), E("SpawnDefence/SpawnDefence_1"), E("SpawnDefence/SpawnDefence_2"), E("SpawnDefence/SpawnDefence_3"),
				E("SpawnDefence/SpawnDefence_4"), E("SpawnDefence/SpawnDefence_5"), E("SpawnDefence/SpawnDefence_6") };
		}

		static List<KeyValuePair<string, Entry[]>> BattlePrefabs
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					S("CorePlay/Rendering/PowerUpsManager", E("PowerUpsManager", typeof(PowerUpsManager))),
					S("CorePlay/Rendering/SpritesManager", E("SpritesManager", typeof(BattleSpriteManager))),
					S("CorePlay/Logic/SoldiersManager", E("SoldiersManager", typeof(SoldiersManager))),
					S("CorePlay/Logic/MercenariesManager", E("MercenariesManager", typeof(MercenariesManager))),
					S("Mercenaries/Mercenary", E("Mercenary", Game("MercenaryMonoBehavior"))),
					S("Scenes/Items/Map_Van4", E("Map_Van4"), E("Van", typeof(Animation))),
					S("Soldiers/SquadCollider", E("SquadCollider", typeof(SquadCollider), typeof(BoxCollider))),
					S("Feedbacks/NewGo", E("NewGo"), E("NewGo/Arrow")),
					S("Cross", E("Cross", typeof(exSpriteAnimation))),
					S("CrossRed", E("CrossRed", typeof(exSpriteAnimation))),
					S("Swf/Battle/BattleCenter/BattleCenter", E("BattleCenter"), E("BattleCenter/Clip", typeof(MovieClipBehaviour))),
					S("Swf/Battle/BattleStorage/BattleStorage", E("BattleStorage"), E("BattleStorage/Clip", typeof(MovieClipBehaviour))),
					S("Turret1", E("Turret1", typeof(TurretMonoBehavior), typeof(Animation)), E("Base_/Base", typeof(MeshRenderer)), E("Tourelle_/Turret", typeof(MeshRenderer)),
						E("Tourelle_/Canon", typeof(MeshRenderer)), E("Tourelle_/Cork"), E("TurretDead", typeof(TurretDead))),
					S("EnegrySystem/summonSolider", E("summonSolider", typeof(SummonSoliderManager), typeof(BoxCollider)), E("icon", typeof(UISprite)),
						E("icon_white", typeof(UISprite)), E("summonSoliderBoard", typeof(UISprite)), E("cdImage", typeof(UISprite)), E("whiteBoard"),
						E("maxSummonBoard/maxSummonLabel", typeof(UILabel))),
					S("TargetTank", E("TargetTank"), E("Target", typeof(SpriteAnimable))),
					S("Prefab/HpProgress/HpProgressNew", HpBar()),
					S("Feedbacks/Pastille", E("Pastille", typeof(UISprite))),
					S("Dead", E("Dead", typeof(DeadSplash), typeof(exSpriteAnimation))),
					S("Prefab/MatchPlayer/MatchPlayerRoot", MatchPlayerRoot()),
					// The troop choice before an attack: the list of troops (a locked or chosen mark each), the slots on the territory, the chosen ones.
					S("Prefab/PreviewBattleChoose/PreviewBattleChoose", E("PreviewBattleChoose", typeof(PreBattleChooseDlg)).With("selectedPanel", null), E("ItemPanel"),
						E("dragPanel", typeof(UIPanel), typeof(UIDraggablePanel)), E("timeLabel", typeof(UILabel))),
					S("Prefab/PreviewBattleChoose/SelectedSoilderPanel", E("SelectedSoilderPanel"), E("Slot0"), E("Slot1"), E("Slot2"), E("Slot3")),
					S("Prefab/PreviewBattleChoose/PreChooseItem", E("PreChooseItem", typeof(PreChooseItem), typeof(BoxCollider)), E("Icon", typeof(UISprite)),
						E("IconWhite", typeof(UISprite)), E("LockImg"), E("Lv/LvLabel", typeof(UILabel))),
					S("Prefab/PreviewBattleChoose/PreSelectedSoilder", E("PreSelectedSoilder", typeof(UISprite), typeof(PreSelectedSoilder))),
					// The cheat panel's robot editor (CheatPanel.ManufactureRobot): the account's robot name and version, its settings' inputs, save, save as another, the map editor.
					S("ManufactureRobot", RobotEditor()),
					S("Macro3/ButtonValidateTraining", E("ButtonValidateTraining", typeof(ButtonValidate), typeof(UISprite), typeof(BoxCollider))),
					S("Macro3/ButtonCancelTraining", E("ButtonCancelTraining", typeof(ButtonCancel), typeof(UISprite), typeof(BoxCollider))),
				};
			}
		}
	}

	/// <summary>
	/// Marks an object that its scene or prefab saves inactive (the tables have no other way to say so): put first, it
	/// turns its object off as it wakes; the code turns it on when it needs it.
	/// </summary>
	class SavedInactive : MonoBehaviour
	{
		void Awake()
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>Marks the script after it on its object as saved disabled: the code enables it when it needs it.</summary>
	class SavedDisabled : MonoBehaviour
	{
		void Awake()
		{
			Component[] all = GetComponents<Component>();
			((Behaviour)all[System.Array.IndexOf(all, this) + 1]).enabled = false;
		}
	}

	/// <summary>
	/// On a scene's root (or a prefab's): fills the empty array fields of its scripts as the scene saves them, with the
	/// objects named after the field and numbered from 0 ("SubRankSprite0", "SubRankSprite1"...; under the script's own object
	/// first), before any of them wakes.
	/// </summary>
	class SavedArrays : MonoBehaviour
	{
		void Awake()
		{
			Transform[] all = GetComponentsInChildren<Transform>(true);
			foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true))
			{
				Transform[] own = mb.GetComponentsInChildren<Transform>(true);
				foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					System.Array a = f.GetValue(mb) as System.Array;
					System.Type t = f.FieldType.GetElementType();
					if (a == null || a.Length > 0 || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))) continue;
					List<Object> items = new List<Object>();
					for (int i = 0; ; i++)
					{
						Transform o = System.Array.Find(own, x => x.name == f.Name + i) ?? System.Array.Find(all, x => x.name == f.Name + i);
						if (o == null) break;
						items.Add(t == typeof(GameObject) ? (Object)o.gameObject : o.GetComponent(t));
					}
					System.Array v = System.Array.CreateInstance(t, items.Count);
					for (int i = 0; i < items.Count; i++) v.SetValue(items[i], i);
					f.SetValue(mb, v);
				}
			}
		}
	}

	/// <summary>
	/// The sprite manager prefab with the sprite batches the battle asks for by name (its serialized list): a blank material
	/// each, and in its atlas the frames the code looks up by name (a soldier's: damage a, e, d, c, selected or not, under
	/// SoldiersManager's direction names, which the tables leave blank; shots, shadows, fireworks, death marks), nothing of looks.
	/// </summary>
	class BattleSpriteManager : SpriteManager
	{
		public BattleSpriteManager()
		{
			SpritebatchInfos = new List<SpriteBatchInfos>();
			string[] soldier = { "_a", "_e", "_d", "_c", "_a_s", "_e_s", "_d_s", "_c_s", "POW_0001", "Machine_Gun_0001", "Machine_Gun_0002", "shadow" };
			string[] shoot = { "shootYellow", "shootRed", "shootBlack", "shoot_circle" };
			Dictionary<string, string[]> batches = new Dictionary<string, string[]>
			{
				{ "Soldiers", soldier }, { "SoldiersOppo", soldier }, { "Shoot", shoot }, { "ShootOppo", shoot }, { "Shadows", new[] { "Shoot_0006_0001" } },
				{ "Fireworks", new[] { "Fireworks_0001", "Fireworks_0002", "Fireworks_0003" } },
				{ "DeadMark_Red", new[] { "tache_1", "tache_2", "tache_3", "tache_4", "tache_5", "tache_lead" } },
			};
			foreach (KeyValuePair<string, string[]> batch in batches)
			{
				string name = batch.Key;
				string[] frames = batch.Value;
				SpriteBatchInfos b = (SpriteBatchInfos)RuntimeHelpers.GetUninitializedObject(typeof(SpriteBatchInfos));
				b.Name = name;
				b.Material = new Material(Shader.Find(name));
				b.AllocBlockSize = 30;
				b.Atlas = ScriptableObject.CreateInstance<exAtlas>();
				b.Atlas.elements = System.Array.ConvertAll(frames, f => new exAtlas.Element { name = f });
				b.Elements = new List<SpriteElement>(System.Array.ConvertAll(frames, f => new SpriteElement { Name = f, TrimRect = new Rect(0, 0, 1, 1), OriginalWidth = 1, OriginalHeight = 1 }));
				b.ManualElements = new List<SpriteElement>();
				SpritebatchInfos.Add(b);
			}
		}
	}
}
