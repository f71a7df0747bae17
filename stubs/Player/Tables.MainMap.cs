// Stand-in for the Unity player: the scene objects and prefabs of the main map: territories, buildings, tech tree, troops, skills, defence layout, and the mall.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using pumpkin.swf;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> MainMapScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					S("CreationMap", new[] { E("Code/MallSystemDialogField", typeof(MallSystemDialogField)), E("CameraObject", typeof(Camera), typeof(MapCamera)), E("ELOLabel", typeof(UILabel)), E("LabelTitle", typeof(UILabel)),
						E("League", typeof(UISprite)), E("League/LeagueLogo", typeof(UISprite)), E("League/logo", typeof(UISprite)),
						E("Star_0", typeof(UISprite)), E("Star_1", typeof(UISprite)), E("Star_2", typeof(UISprite)),
						E("Menu", typeof(Inactive), typeof(LevelCreation_Menu)), E("Menu/ChooseItemGrid", typeof(UIGrid)),
						// The defence bar's scroll panel, which holds a defence while it is dragged, and what reads the pointer.
						E("Menu/ItemPanel", typeof(UIPanel), typeof(UIDraggablePanel)), E("Inputs", typeof(InputsMonoBehaviour)),
						E("Root_Gameplay", typeof(UIRoot)), E("Root_Front", typeof(UIRoot)), E("UICameraObject", typeof(Camera)), E("AnchorCenter"),
						E("BackgroundGrey", typeof(UISprite), typeof(BoxCollider)) }
						.Concat(Enumerable.Range(1, 7).Select(id => E("Root_Gameplay/Anchor/Panel_area/Level" + id + "/Center")))
						.Concat(new[] { E("ExtendZone/ExtendZonePosition"), E("UICameraObject/FrontUI") })
						// The two players' plates over a visited or previewed map.
						.Concat(new[] { E("UICameraObject/previewInfoUI", typeof(Inactive), typeof(PreviewUIView)), E("UICameraObject/previewInfoUI/AnchorRight"),
							E("UICameraObject/previewInfoUI/LeftPlayerELOLabel", typeof(UILabel)), E("UICameraObject/previewInfoUI/RightPlayerELOLabel", typeof(UILabel)),
							E("UICameraObject/previewInfoUI/LabelPseudo_left", typeof(UILabel)), E("UICameraObject/previewInfoUI/LabelOpponent", typeof(UILabel)),
							E("UICameraObject/previewInfoUI/LevelBar_left", typeof(UISlider)), E("UICameraObject/previewInfoUI/LevelBar_left/lvlTxt", typeof(UILabel)),
							E("UICameraObject/previewInfoUI/LevelBar_right", typeof(UISlider)), E("UICameraObject/previewInfoUI/LevelBar_right/lvlTxt", typeof(UILabel)),
							E("UICameraObject/previewInfoUI/LeagueAttack", typeof(UISprite)), E("UICameraObject/previewInfoUI/pastilleAttack", typeof(UISprite)),
							E("UICameraObject/previewInfoUI/LogoAttack", typeof(UISprite)), E("UICameraObject/previewInfoUI/LeagueDef", typeof(UISprite)),
							E("UICameraObject/previewInfoUI/pastilleDef", typeof(UISprite)), E("UICameraObject/previewInfoUI/Logodef", typeof(UISprite)) })
						.Concat(new[] { "WeakMoney", "WeakStone", "WeakSteel" }.Select(w => E("UICameraObject/previewInfoUI/LevelBar_right/" + w + "/" + w + "Label", typeof(UILabel))))
						.Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { E("UICameraObject/previewInfoUI/StarAtt_" + i, typeof(UISprite)), E("UICameraObject/previewInfoUI/StarDef_" + i, typeof(UISprite)) }))
						.Concat(new[] { 1, 2, 3, 4, 5, 13, 14 }.SelectMany(id => Part("Root_Gameplay/Anchor/Panel_building/Building_" + id, new[] { typeof(Inactive), typeof(BuildingBehavior), typeof(BoxCollider) },
							E("effectSprite", typeof(UISprite)), E("animParent"), E("progressParent"), E("heapParent"), E("anchoParent")))).ToArray()),
					S("MacroCommon", E("MacroLevelCommon", typeof(DefenceItemSlots), typeof(MacroLevelCommon)), E("LevelCreationDefense", typeof(LevelCreationDefense)).With("TileCurrent", null).With("MacroDropableCurrent", null)),
				};
			}
		}

		static List<KeyValuePair<string, Entry[]>> MainMapPrefabs
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					// The mall: its first menu (six category buttons a row), the goods of a category (SecondShowMenu) and a defence or troop line (ThridShowMenu).
					S("Prefab/Dialog/MallSystemDialog", E("MallSystemDialog", typeof(ShowingMallSystem)), E("UI Root (2D)/Camera/TopLabel", typeof(UILabel)),
						E("UI Root (2D)/Camera/GoldSurrency", typeof(UILabel)), E("UI Root (2D)/Camera/DiamondSurrency", typeof(UILabel)),
						E("UI Root (2D)/Camera/StoneSurrency", typeof(UILabel)), E("UI Root (2D)/Camera/SkeelSurrency", typeof(UILabel)),
						E("UI Root (2D)/Camera/AnchorLeft"), E("UI Root (2D)/Camera/AnchorRight"),
						E("UI Root (2D)/Camera/FirstShowMenu"), E("UI Root (2D)/Camera/FirstShowMenu/ParentOneMenuGrid", typeof(UIGrid)),
						E("UI Root (2D)/Camera/SecondShowMenu", typeof(UIPanel)), E("UI Root (2D)/Camera/SecondShowMenu/ParentSecondMenuOneGrid", typeof(UIGrid)),
						E("UI Root (2D)/Camera/ThridShowMenu", typeof(UIPanel)), E("UI Root (2D)/Camera/ThridShowMenu/ParentSecondMenuTwoGrid", typeof(UIGrid)),
						E("UI Root (2D)/Camera/EffectMallItem", typeof(UIUnlockEffect)), E("UI Root (2D)/Camera/EffectMallItem/lbTitle", typeof(UILabel)), E("UI Root (2D)/Camera/EffectMallItem/lbName", typeof(UILabel)),
						E("UI Root (2D)/Camera/EffectMallItem/thumbSprite", typeof(UISprite)),
						// The VIP bought effect (VIPControlCenter.ShowVipBuyEffect).
						E("UI Root (2D)/Camera/ef_vip/Grey/TouchCollider"), E("UI Root (2D)/Camera/ef_vip/Label", typeof(UILabel)),
						E("UI Root (2D)/Camera/ef_vip/gift_icon", typeof(UISprite)), E("UI Root (2D)/Camera/ef_vip/gift_icon/gift_icon", typeof(UISprite))),
					S("PerfabTopNemu", new[] { E("PerfabTopNemu", typeof(OwnChildren), typeof(MallOneMenuAge)) }.Concat(Enumerable.Range(0, 6)
						.SelectMany(i => new[] { E("MallOneOj_" + i, typeof(OwnChildren), typeof(MallBaseType), typeof(BoxCollider)),
						E("MallOneOj_" + i + "/MallTypePic", typeof(UISprite)), E("MallOneOj_" + i + "/MallTypeItemName", typeof(UILabel)) })).ToArray()),
					// Buildings: the menu over a building, its dialog, and what a building shows (a full store's pile, an upgrade's bar and animation, tips).
					S("Prefab/Dialog/BuildingMenu", new[] { E("BuildingMenu", typeof(OwnChildren), typeof(BuildingMenu)), E("background", typeof(UISprite)), E("lbName", typeof(UILabel)),
						E("spriteIcon", typeof(UISprite)), E("spriteFree", typeof(UISprite)), E("btnContainer"), E("BtnItems/BtnUpgrade"), E("BtnItems/BtnInformation"),
						E("BtnItems/BtnSpeedup"), E("BtnItems/BtnStudy") }.Concat(Enumerable.Range(0, 6)
						.SelectMany(i => new[] { E("btnContainer/lstBtnItems_" + i, typeof(UISprite)), E("btnContainer/lstBtnItems_" + i + "/Label", typeof(UILabel)) })).ToArray()),
					S("Prefab/Dialog/BuildingDialog", new[] { E("BuildingDialog", typeof(UIPanel), typeof(BuildingDialog)), E("lbTitle", typeof(UILabel)), E("lbLevel", typeof(UILabel)),
						E("thumbSprite", typeof(UISprite)), E("objInformation"), E("objInformation/lbInformation", typeof(UILabel)),
						E("objUpgradeFactor"), E("objUpgradeFactor/lbUpgradeFactor", typeof(UILabel)), E("lbSpecialDesc", typeof(UILabel)),
						E("objUpgradeBtn", typeof(UIButton)), E("objUpgradeBtn/Cost", typeof(UILayoutGroup)), E("objUpgradeBtn/consumeBackSprite", typeof(UISprite)),
						E("objUpgradeBtn/Cost/objUpgradeGold"), E("objUpgradeBtn/Cost/objUpgradeGold/lbUpgradeGoldValue", typeof(UILabel)),
						E("objUpgradeBtn/Cost/objUpgradeStone"), E("objUpgradeBtn/Cost/objUpgradeStone/lbUpgradeStoneValue", typeof(UILabel)),
						E("objUpgradeBtn/Cost/objUpgradeSteel"), E("objUpgradeBtn/Cost/objUpgradeSteel/lbUpgradeSteelValue", typeof(UILabel)),
						E("objUpgradeBtn/Time/lbBtnUpgradeTime", typeof(UILabel)),
						E("objAccProduct"), E("objAccProduct/Cost", typeof(UILayoutGroup), typeof(UISprite)), E("objAccProduct/Cost/Value/lbAccProduc", typeof(UILabel)),
						E("objAccProduct/Time/lbAccProductMaxTime", typeof(UILabel)), E("objAccProductTime"), E("objAccProductTime/lbAccProductTime", typeof(UILabel)),
						E("attrLayout", typeof(UILayoutGroup)) }.Concat(new[] { "attrGoldBar", "attrStoneBar", "attrSteelBar", "attrSpeedBar" }
						.SelectMany(bar => Part("attrLayout/" + bar, new[] { typeof(AttrBaseBar) }, E("iconSprite", typeof(UISprite)), E("lbTitle", typeof(UILabel)),
							E("lbTextValue", typeof(UILabel)), E("lbVip", typeof(UILabel)), E("progressBar", typeof(UISlider)), E("progressBar/foreground", typeof(UISprite)),
							E("progressSprite", typeof(UISprite))))).ToArray()),
					S("Macro3/BuildingHeap", E("BuildingHeap", typeof(BuildingHeap), typeof(BoxCollider)), E("full/fullSprite", typeof(UISprite))),
					S("Macro3/BuildingProgressBar", E("BuildingProgressBar", typeof(BuildingProgressBar)), E("sliderBar", typeof(UISlider)), E("lbTime", typeof(UILabel)),
						E("upgradeIcon", typeof(UISprite)), E("techIcon", typeof(UISprite))),
					S("Macro3/BuildingTips", E("BuildingTips", typeof(BuildingTips)), E("soldierAndSkillTips"), E("buildingUpgradeTips")),
					S("Swf/BuildingUpgrade/BuildingUpgrade", E("BuildingUpgrade", typeof(MovieClipBehaviour), typeof(BuildingUpgradeAnim))),
					// Territories: a locked territory's overlay, an open one's scenery (by its level's scene, and its fixed
					// Area_<id>), and the UI over an open one: defence cost, AI preview, training button and difficulty selector.
					S("Territories_new/TerritoryLocked", E("TerritoryLocked", typeof(TerritoryLockedBehaviour)), E("transLockUI", typeof(Animation)),
						E("transLockUIFlash", typeof(Animator)), E("transBaseLockUI")),
					S("Territories_new/MainBattleLevel_25", Scenery("MainBattleLevel_25")),
					S("Territories_new/MainBattleLevel_1", Scenery("MainBattleLevel_1")),
				}
				.Concat(Enumerable.Range(1, 7).Select(id => S("Territories_new/Area_" + id, Scenery("Area_" + id))))
				.Concat(new List<KeyValuePair<string, Entry[]>>
				{
					S("Macro3/AreaUIRoot", E("AreaUIRoot", typeof(AreaUIRootManager)), E("CostPoint"), E("previewAIPoint"), E("TrainPoint"), E("DifficultyPoint")),
					S("Macro3/CostSprite", E("CostSprite", typeof(CostSpriteManager)), E("labelCount", typeof(UILabel)), E("labelCountMax", typeof(UILabel))),
					S("Macro3/PreviewAI", new[] { E("PreviewAI", typeof(UISprite), typeof(PreviewAIMgr)), E("previewBoard", typeof(UISprite)) }.Concat(Enumerable.Range(1, 8)
						.SelectMany(i => new[] { E("previewBoard/previewSoldier" + i + "/solderIcon", typeof(UISprite)), E("previewBoard/previewSoldier" + i + "/solderLevel/soldierLevelLabel", typeof(UILabel)) })).ToArray()),
					S("Territories/DifficultySelector", E("DifficultySelector"),
						E("ShowDifficultySelector", typeof(UISprite), typeof(BoxCollider), typeof(ShowDifficultySelector)).With("manager", null),
						E("StarsPanel"), E("levelLabel", typeof(UILabel)), E("diffSelector"), E("DifficultyBG", typeof(UISprite)),
						E("LevelBgPanel/LevelBgPanel_0"), E("LevelBgPanel/LevelBgPanel_1"), E("ValidateButton", typeof(UISprite), typeof(BoxCollider), typeof(ValidateDifficulty)),
						E("CancelButton", typeof(BoxCollider), typeof(CancelDifficulty)), E("CancelButton/Sprite", typeof(UISprite)),
						E("TerritoryPrice", typeof(BoxCollider), typeof(TerritoryPrice)).With("DifficultySelector", "ShowDifficultySelector"),
						E("TerritoryPrice/moneyList/Diamond", typeof(UISprite)), E("TerritoryPrice/moneyList/Gold", typeof(UISprite)),
						E("TerritoryPrice/moneyList/Stone", typeof(UISprite)), E("TerritoryPrice/moneyList/Steel", typeof(UISprite)),
						E("TerritoryPrice/LbCount", typeof(UILabel)), E("TerritoryPrice/MaxLevelLabel", typeof(UILabel))),
					S("Territories/DifficultyStar", E("DifficultyStar", typeof(UISprite), typeof(BoxCollider), typeof(TerritoryDifficultySelector)).With("DifficultySelector", null),
						E("DifficultyViewer", typeof(UISprite)), E("IdText", typeof(UILabel)), E("ChooseImg", typeof(UISprite))),
					S("Territories/DifficultyLevel", E("DifficultyLevel", typeof(UISprite), typeof(BoxCollider), typeof(DifficultyLevel)).With("DifficultySelector", null).With("mAtlas", null),
						E("ChooseImg", typeof(UISprite)), E("LockImg", typeof(UISprite)), E("DifficultyViewer", typeof(UISprite))),
					S("Macro3/Feedbacks/LabelChooseDifficulty", E("LabelChooseDifficulty"), E("Title", typeof(UISprite), typeof(TweenPosition)),
						E("Title/Label", typeof(UILabel)), E("Title/Icon", typeof(UISprite))),
					S("PreviewRightView", E("PreviewRightView", typeof(PreviewRightView))),
					// A defence while it is dragged from the defence bar or off its tile, and one on a tile.
					S("Macro3/UIDropableItem", E("UIDropableItem", typeof(UIDropableItem)).With("area", null), E("Sprite", typeof(UISprite), typeof(UIAtlas), typeof(DefenceSprites))),
					S("Macro3/Macro_Item", E("Macro_Item", typeof(MacroDropableItem)), E("Visual", typeof(UISprite), typeof(UIAtlas), typeof(DefenceSprites)),
						E("Smoke1", typeof(UISprite)), E("Smoke2", typeof(UISprite)), E("Smoke3", typeof(UISprite)), E("Dengji"), E("Dengji/LabelLv", typeof(UILabel))),
					S("Macro3/TrainingButton", E("TrainingButton", typeof(UISprite), typeof(BoxCollider), typeof(AttackMyselfButton)), E("GameObject")),
					S("SecondTypeOnePrefab", MallItem("SecondTypeOnePrefab")),
					S("SecondTypeSecondPrefab", MallItem("SecondTypeSecondPrefab")),
				}).ToList();
			}
		}

		/// <summary>
		/// A part the view repeats (a building, a bar): its object with OwnChildren and the scripts, and its children (paths
		/// under it), which its fields take.
		/// </summary>
		static Entry[] Part(string path, Type[] scripts, params Entry[] children)
		{
			return new[] { E(path, new[] { typeof(OwnChildren) }.Concat(scripts).ToArray()) }.Concat(children.Select(c => E(path + "/" + c.Name, c.Scripts))).ToArray();
		}

		/// <summary>An open territory's scenery: its centre, decorations and the defence points (tiles, a unit apart) of its area.</summary>
		static Entry[] Scenery(string name)
		{
			return new[] { E(name), E("Center"), E("Decorations"), E("Decorations_fix"), E("Points", typeof(AreaBehavior)), E("Points/Point_Start"),
				E("Points/Point1", typeof(Placed), typeof(TileMacro)).With("Index", 1).With("LocalPosition", new Vector3(-0.5f, 1f, 0f)),
				E("Points/Point2", typeof(Placed), typeof(TileMacro)).With("Index", 2).With("LocalPosition", new Vector3(0.5f, 1f, 0f)) };
		}

		/// <summary>A mall cell: its labels and sprites are its own (blanks), the promotion's display takes clicks.</summary>
		static Entry[] MallItem(string name)
		{
			return new[] { E(name, typeof(MallItem), typeof(BoxCollider)), E("PromoteDisplayGameObject", typeof(BoxCollider)) };
		}
	}

	/// <summary>
	/// Stands in for what a scene or prefab stores that the tables can't say, for the other scripts of its object (wake it
	/// first): a field gets its object's own child of that name (where the tables would give each copy of a repeated
	/// part the first one's), and a list or array of objects gets the children named after the field and an index
	/// (MallOneMenuAge.MallOneOj: MallOneOj_0, MallOneOj_1...).
	/// </summary>
	public class OwnChildren : MonoBehaviour
	{
		void Awake()
		{
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
			{
				foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					Type t = f.FieldType;
					Type e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
					if (e == null)
					{
						Transform own = transform.Find(f.Name);
						if (own != null && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
							f.SetValue(mb, t == typeof(GameObject) ? own.gameObject : (object)own.GetComponent(t));
						continue;
					}
					if (!typeof(UnityEngine.Object).IsAssignableFrom(e)) continue;
					ArrayList items = new ArrayList();
					for (Transform c; (c = Descendant(transform, f.Name + "_" + items.Count)) != null; )
						items.Add(e == typeof(GameObject) ? c.gameObject : (object)c.GetComponent(e));
					if (items.Count == 0) continue;
					IList list = t.IsArray ? Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(t);
					for (int i = 0; i < items.Count; i++)
					{
						if (t.IsArray) list[i] = items[i];
						else list.Add(items[i]);
					}
					f.SetValue(mb, list);
				}
			}
		}

		static Transform Descendant(Transform t, string name)
		{
			foreach (Transform c in t)
			{
				Transform found = c.name == name ? c : Descendant(c, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	/// <summary>Stands in for an object the scene stores inactive (the tables activate each object): wake it first.</summary>
	public class Inactive : MonoBehaviour
	{
		void Awake()
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stands in for the inspector's slots of MacroLevelCommon.Items (the tables leave the list empty): one slot a row of
	/// the DefenceItems table, which MacroLevelCommon fills from that row when it wakes.
	/// </summary>
	public class DefenceItemSlots : MonoBehaviour
	{
		void Awake()
		{
			GetComponent<MacroLevelCommon>().Items = ResBinData.Instance.GetDefenceItemsArray().items.Select(_ => new ItemInfos()).ToList();
		}
	}

	/// <summary>Stands in for where a scene or prefab puts its object (the tables place nothing), for objects the code measures distances to.</summary>
	public class Placed : MonoBehaviour
	{
		public Vector3 LocalPosition;

		void Awake()
		{
			transform.localPosition = LocalPosition;
		}
	}

	/// <summary>Stands in for what the main map's scene stores of its camera: the main camera, orthographic (CreationCameraUpdater zooms it).</summary>
	public class MapCamera : MonoBehaviour
	{
		void Awake()
		{
			gameObject.tag = "MainCamera";
			GetComponent<Camera>().orthographic = true;
		}
	}

	/// <summary>Stands in for the atlas of the defences' pictures that a defence's sprite holds: a blank picture a row of DefenceItems.</summary>
	public class DefenceSprites : MonoBehaviour
	{
		void Awake()
		{
			UIAtlas atlas = GetComponent<UIAtlas>();
			foreach (var row in ResBinData.Instance.GetDefenceItemsArray().items)
				atlas.spriteList.Add(new UIAtlas.Sprite { name = row.TextureName });
			GetComponent<UISprite>().atlas = atlas;
		}
	}

	/// <summary>
	/// Stands in for LevelCreation._showingMallSystem as the scene stores it: the mall prefab (Prefab/Dialog/MallSystemDialog),
	/// where the tables would give a blank of its own. Wakes before that blank, which it removes.
	/// </summary>
	public class MallSystemDialogField : MonoBehaviour
	{
		void Awake()
		{
			LevelCreation code = transform.parent.GetComponent<LevelCreation>();
			if (code._showingMallSystem != null && code._showingMallSystem.transform.parent == transform.parent) DestroyImmediate(code._showingMallSystem.gameObject);
			code._showingMallSystem = ((GameObject)Resources.Load("Prefab/Dialog/MallSystemDialog")).GetComponent<ShowingMallSystem>();
		}
	}
}
