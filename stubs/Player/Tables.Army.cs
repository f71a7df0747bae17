// Stand-in for the Unity player: the scene objects and prefabs of the army jobs: the troop types' unit shop, the skills institute, a unit's attributes, and the main map's defence button and defence bar.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> ArmyScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					// The main map's defence button (top left of the front UI), locked below the player level BtnDefUnlockLevel.
					S("CreationMap", E("UICameraObject/FrontUI/AnchorTopLeft/ButtonDefence", typeof(TweenScale), typeof(ButtonDefence)),
						E("UICameraObject/FrontUI/AnchorTopLeft/ButtonDefence/transLockUI", typeof(Animator)),
						E("UICameraObject/FrontUI/AnchorTopLeft/ButtonDefence/transLockUIFlash", typeof(Animator)),
						E("UICameraObject/FrontUI/AnchorTopLeft/ButtonDefence/mask"), E("UICameraObject/FrontUI/AnchorTopLeft/ButtonDefence/Text", typeof(UILabel))),
				};
			}
		}

		static List<KeyValuePair<string, Entry[]>> ArmyPrefabs
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					// The unit shop of the attack and defence studies: a row a troop type (copied from the view's item), and the
					// unlock/upgrade dialog over it.
					S("Prefab/Dialog/BattleUnitShop", new[] { E("BattleUnitShop", typeof(UIBattleUnitShop)), E("UnitShopCamera", typeof(Camera)),
						E("UnitShopCamera/AnchorCenter/lbTitle", typeof(UILabel)), E("UnitShopCamera/bannerBar"), E("UnitShopCamera/anchorPoint"),
						E("UnitShopCamera/colliderMask"), E("UnitShopCamera/btnClose"), E("UnitShopCamera/bottomBar/layout", typeof(UILayoutGroup)),
						E("UnitShopCamera/bottomBar/layout/Diamond/lbDmdCount", typeof(UILabel)), E("UnitShopCamera/bottomBar/layout/Gold/lbGoldCount", typeof(UILabel)),
						E("UnitShopCamera/bottomBar/layout/Stone/lbStoneCount", typeof(UILabel)), E("UnitShopCamera/bottomBar/layout/Steel/lbSteelCount", typeof(UILabel)),
						E("UnitShopCamera/AnchorCenter/Container", typeof(UIPanel)), E("UnitShopCamera/AnchorCenter/Container/AttackView", typeof(UIGrid)),
						E("UnitShopCamera/AnchorCenter/Container/DefenseView", typeof(UIGrid)) }
						.Concat(UnitRow("UnitShopCamera/AnchorCenter/Container/AttackView/attackItem"))
						.Concat(UnitRow("UnitShopCamera/AnchorCenter/Container/DefenseView/defenseItem"))
						.Concat(Part("UnitShopCamera/AnchorCenter/BattleUnitDialog", new[] { typeof(Inactive), typeof(UIBattleUnitDialog) },
							E("lbTitle", typeof(UILabel)), E("lbLevel", typeof(UILabel)), E("lbDescription", typeof(UILabel)), E("lbBtnUpgrade", typeof(UILabel)),
							E("btnClose"), E("Dloag"), E("iconSprite", typeof(UISprite)), E("maxLevelSprite", typeof(UISprite)), E("EffectOj", typeof(ParticleSystem)),
							E("Cost/Gold/lbUpgradeGold", typeof(UILabel)), E("Cost/Stone/lbUpgradeStone", typeof(UILabel)), E("Cost/Steel/lbUpgradeSteel", typeof(UILabel)),
							E("Cost/Gold/lbUnlockGold", typeof(UILabel)), E("Cost/Diamond/lbUnlockDiamond", typeof(UILabel)),
							E("Buttons/Upgrade/upgradeBack", typeof(UISprite)), E("Buttons/Upgrade/objBtnUpgrade"),
							E("Buttons/Gold/unlockGoldBack", typeof(UISprite)), E("Buttons/Gold/objBtnUnlockGold"), E("Buttons/Gold/objBtnUnlockGold/lbBtnGoldUnlock", typeof(UILabel)),
							E("Buttons/Diamond/unlockDmdBack", typeof(UISprite)), E("Buttons/Diamond/objBtnUnlockDmd"), E("Buttons/Diamond/objBtnUnlockDmd/lbBtnDmdUnlock", typeof(UILabel)),
							E("Buttons/btnLayout", typeof(UILayoutGroup)), E("objUpgradeFactor"), E("objUpgradeFactor/lbUpgradeFactor", typeof(UILabel))))
						.Concat(Part("UnitShopCamera/AnchorCenter/BattleUnitDialog/unlockEffect", new[] { typeof(Inactive), typeof(UIUnlockEffect) },
							E("lbTitle", typeof(UILabel)), E("lbName", typeof(UILabel)), E("thumbSprite", typeof(UISprite)), E("objEffect", typeof(ParticleSystem), typeof(Renderer)))).ToArray()),
					// The skills institute: a row a PvP skill (copied from the view's item), and the buy/upgrade dialog over it,
					// whose buttons each show their own prices.
					S("Prefab/Dialog/SkillsInstituteUI", new[] { E("SkillsInstituteUI", typeof(SkillsInstituteUI)), E("UnitShopCamera", typeof(Camera)),
						E("UnitShopCamera/AnchorCenter/lbTitle", typeof(UILabel)), E("UnitShopCamera/bannerBar"), E("UnitShopCamera/anchorPoint"),
						E("UnitShopCamera/bottomBar/Diamond/lbDmdCount", typeof(UILabel)), E("UnitShopCamera/bottomBar/Honor/lbHonorCount", typeof(UILabel)),
						E("UnitShopCamera/AnchorCenter/Container", typeof(UIPanel)), E("UnitShopCamera/AnchorCenter/Container/AttackView", typeof(UIGrid)) }
						.Concat(Part("UnitShopCamera/AnchorCenter/Container/AttackView/attackItem", new[] { typeof(SavedTemplate), typeof(UISkillUnitItemView) },
							E("lbName", typeof(UILabel)), E("lbLevel", typeof(UILabel)), E("thumbSprite", typeof(UISprite)), E("lbButton", typeof(UILabel)),
							E("lbDescription", typeof(UILabel)), E("objUnitLocked", typeof(UISprite)), E("objUnitLocked/star0", typeof(UISprite)), E("objUnitLocked/star1", typeof(UISprite)),
							E("objUnitLocked/star2", typeof(UISprite)), E("lbLockedCount", typeof(UILabel)), E("lbCenterLimit", typeof(UILabel)), E("btnUnlock"),
							E("lbBtnUnlock", typeof(UILabel)), E("btnUpgrade"), E("lbBtnUpgrade", typeof(UILabel)), E("upgradeMark", typeof(UISprite)), E("PromoteButtom")))
						.Concat(Part("UnitShopCamera/AnchorCenter/BattleUnitDialog", new[] { typeof(Inactive), typeof(UISkillUnitDialog) },
							E("lbTitle", typeof(UILabel)), E("lbLevel", typeof(UILabel)), E("lbDescription", typeof(UILabel)), E("lbBtnUpgrade", typeof(UILabel)),
							E("iconSprite", typeof(UISprite)), E("upgradeMark", typeof(UISprite)), E("Dlaog"), E("EffectOj", typeof(ParticleSystem)),
							E("upEffect", typeof(ParticleSystem), typeof(Renderer)), E("lbBtnUpgrade1", typeof(UILabel)), E("lbBtnGoldUnlock", typeof(UILabel)),
							E("lbBtnDmdUnlock", typeof(UILabel)), E("objUpgradeFactor"), E("objUpgradeFactor/lbUpgradeFactor", typeof(UILabel)),
							E("objUpgradeFactor/lbUnlockFactor", typeof(UILabel)), E("Buttons/btnLayout", typeof(UILayoutGroup))))
						.Concat(PriceButton("Buttons/Upgrade", "upgradeBack", "objBtnUpgrade")).Concat(PriceButton("Buttons/Upgrade1", "upgradeBack1", "objBtnUpgrade1"))
						.Concat(PriceButton("Buttons/UnlockHonor", "unlockGoldBack", "objBtnUnlockGold")).Concat(PriceButton("Buttons/UnlockDiamond", "unlockDmdBack", "objBtnUnlockDmd"))
						.Concat(Part("UnitShopCamera/AnchorCenter/BattleUnitDialog/unlockEffect", new[] { typeof(Inactive), typeof(UIUnlockEffectSkill) },
							E("lbTitle", typeof(UILabel)), E("lbName", typeof(UILabel)), E("thumbSprite", typeof(UISprite)), E("objEffect", typeof(ParticleSystem), typeof(Renderer)))).ToArray()),
					// A defence of the main map's defence bar (LevelCreation_Menu.ItemSelector): its picture, how many are left
					// to place, its level, the marks of new ones, and the plus that opens the mall when none is left; dragged up, it is placed.
					S("ItemSelector", E("ItemSelector", typeof(UIPlayTween), typeof(ItemSelector), typeof(CustomDraggableItem)).With("UsePanelClipping", false), E("SpriteAdd", typeof(UISprite), typeof(TweenPosition)),
						E("SpriteNew", typeof(UISprite)), E("Dengji"), E("Dengji/LabelLv", typeof(UILabel)), E("PlusSprite", typeof(UISprite), typeof(BoxCollider)),
						E("NewItemCount", typeof(UILabel)), E("TweenScaleObj"), E("TweenScaleObj/ItemSelector", typeof(UISprite)),
						E("TweenScaleObj/CountSprite", typeof(TweenScale)), E("TweenScaleObj/CountSprite/inventoryCount", typeof(UILabel)),
						E("TweenScaleObj/CountSprite/LabelCount", typeof(UILabel)), E("TweenScaleObj/CostSprite/CostLabel", typeof(UILabel))),
					// A unit's attributes, shown under the unit shop's dialog: one row a base attribute.
					S("Prefab/Dialog/AttriPanel", E("AttriPanel", typeof(UnitInfoSystem)).With("SpecialPanel", null), E("KindDescriptLabel", typeof(UILabel)),
						E("DescriptLabel", typeof(UILabel)), E("DragItemPanel", typeof(UIPanel), typeof(UIDraggablePanel)),
						E("AttriListOb/Attr_0", typeof(UISkillUnitAttr)), E("AttriListOb/Attr_0/iconSprite", typeof(UISprite)), E("AttriListOb/Attr_0/lbAttrName", typeof(UILabel)),
						E("AttriListOb/Attr_0/lbAttrValue", typeof(UILabel)), E("AttriListOb/Attr_0/layout", typeof(UILayoutGroup)), E("AttriListOb/Attr_0/attrEffect", typeof(ParticleSystem))),
				};
			}
		}

		/// <summary>
		/// A price button of the skills institute's dialog (ButtonMallDisplay), its background beside it: its labels (each under
		/// the part it shows or hides) take names of their own, which the button's fields name.
		/// </summary>
		static Entry[] PriceButton(string path, string back, string button)
		{
			string at = "UnitShopCamera/AnchorCenter/BattleUnitDialog/" + path + "/";
			string[] prices = { "Gold", "Stone", "Steel", "Diamond", "Honor" };
			Entry display = E(at + button, typeof(ButtonMallDisplay)).With("Content", button + "Content");
			foreach (string price in prices) display.With("lbUpgrade" + price, button + price);
			return new[] { E(at + back, typeof(UISprite)), display, E(at + button + "/" + button + "Content", typeof(UILayoutGroup)) }
				.Concat(prices.Select(price => E(at + button + "/" + button + "Content/" + price + "/" + button + price, typeof(UILabel)))).ToArray();
		}

		/// <summary>A row of the unit shop (UIBattleUnitItemView), saved inactive as the template the shop copies.</summary>
		static Entry[] UnitRow(string path)
		{
			return Part(path, new[] { typeof(SavedTemplate), typeof(UIBattleUnitItemView) }, E("lbName", typeof(UILabel)), E("lbLevel", typeof(UILabel)),
				E("thumbSprite", typeof(UISprite)), E("lbButton", typeof(UILabel)), E("lbDescription", typeof(UILabel)), E("objUnlock"), E("lbUnlockCount", typeof(UILabel)),
				E("objUnitLocked"), E("lbLockedCount", typeof(UILabel)), E("objUpLocked"), E("lbCenterLimit", typeof(UILabel)), E("btnUnlock"), E("lbBtnUnlock", typeof(UILabel)),
				E("btnUpgrade"), E("lbBtnUpgrade", typeof(UILabel)), E("upgradeMark", typeof(UISprite)), E("PromoteButtom"));
		}
	}

	/// <summary>
	/// Stands in for a template row a prefab saves inactive and the code copies (Instantiate) and turns on: put before its
	/// scripts, it turns the template off as it wakes; its copies keep theirs on.
	/// </summary>
	public class SavedTemplate : MonoBehaviour
	{
		/// <summary>Set on the template, so its copies (which get its fields) know they are copies.</summary>
		public bool Copied;

		void Awake()
		{
			if (Copied) return;
			Copied = true;
			gameObject.SetActive(false);
		}
	}
}
