/*
 * Shows a detail dialog for one battle card. OpenCardInfoDialog turns an id and level into a
 * CSBattleCard, finds or builds the dialog under a UI root through Create, and fills it through
 * SetViews, which reads soldier or skill config for the title, description and icon. The static
 * Instance and the OpenByShop flag link opening and closing. A dialog opened through
 * OpenCardInfoDialog closes with a short fade and scale tween, after which OnFinalSelf parks it
 * off-screen and clears LevelCreation's menu state. Any other close defers to the base dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MerSelectionCardInrfoDialog : UIDialog
{
	public static MerSelectionCardInrfoDialog Instance;

	public UILabel title;

	public UILabel level;

	public UILabel InfoDesc;

	public UILabel simpleDesc;

	public UISprite soldierIcon;

	public UISprite skillIcon;

	public List<GameObject> soldierAttrs;

	public List<GameObject> skillAttrs;

	public GameObject closeBtn;

	public GameObject SkillAttrs;

	public GameObject SoldierAttrs;

	private DefenseAttackUnitMgr defenseAttackUnitMgr;

	/// <summary>
	/// A position far outside the visible area; OnFinalSelf moves the dialog here as well as
	/// deactivating it.
	/// </summary>
	private static Vector3 HidePos
	{
		get
		{
			return new Vector3(-10000f, 0f, 0f);
		}
	}

	private static bool OpenByShop { get; set; }

	private void Awake()
	{
		if (closeBtn != null)
		{
			UIEventListener.Get(closeBtn).onClick = OnClick;
		}
	}

	private void OnClick(GameObject go)
	{
		OnClose();
	}

	/// <summary>
	/// OpenByShop is set first so that the next OnClose takes the animated path. Ids below 100
	/// become skill cards and the rest soldier cards, e.g. id 42 becomes CARD_SKILL and id 100
	/// CARD_SOLDIER.
	/// </summary>
	public static void OpenCardInfoDialog(int id, int level = 1, string root_path = null)
	{
		OpenByShop = true;
		if (root_path == null)
		{
			root_path = "Root_ColorWar/CameraUIColorWar/AnchorCenter";
		}
		// Create runs only while no instance is cached, so a later call with another root_path
		// reuses the first dialog wherever it was built.
		if (Instance == null)
		{
			Instance = Create(root_path);
		}
		Instance.OnCreate();
		// Scale and position are reset because AnimationHide shrinks the dialog to 0.95 and
		// OnFinalSelf leaves it at HidePos.
		Instance.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Instance.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		cs.CSBattleCard cSBattleCard = new cs.CSBattleCard();
		cSBattleCard.Id = id;
		if (id < 100)
		{
			cSBattleCard.CardType = cs.BattleCardType.CARD_SKILL;
		}
		else
		{
			cSBattleCard.CardType = cs.BattleCardType.CARD_SOLDIER;
		}
		cSBattleCard.Level = level;
		Instance.SetViews(cSBattleCard);
	}

	public static MerSelectionCardInrfoDialog Create(string root_path = null, GameObject _forwardDialog = null)
	{
		GameObject rootObject;
		if (root_path == null)
		{
			rootObject = GameObject.Find("MercenarySelectionRoot(Clone)/Camera/Container/AnchorCenter");
		}
		else
		{
			rootObject = GameObject.Find(root_path);
		}
		// Reuses a dialog already under the root by its name; new copies are renamed to that same
		// name below so this lookup finds them next time.
		Transform existingDialog = rootObject.transform.FindChild("BattleCardInfoDialog");
		if (existingDialog != null)
		{
			return existingDialog.GetComponent<MerSelectionCardInrfoDialog>();
		}
		GameObject prefab = (GameObject)Resources.Load("Prefab/Dialog/BattleCardInfoDialog");
		GameObject dialogObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
		dialogObject.transform.SetParent(rootObject.transform);
		dialogObject.transform.name = "BattleCardInfoDialog";
		return dialogObject.GetComponent<MerSelectionCardInrfoDialog>();
	}

	public override void OnCreate()
	{
		base.OnCreate();
	}

	public override void OnClose()
	{
		// The flag is cleared before CanCloseDialog is asked, so if LevelCreation refuses, the
		// dialog stays open and the next close goes through base.OnClose instead.
		if (OpenByShop)
		{
			OpenByShop = false;
			if (LevelCreation.Instance.CanCloseDialog())
			{
				Framework.GameKernel.StartMonoCoroutine(AnimationHide());
			}
		}
		else
		{
			base.OnClose();
		}
	}

	private IEnumerator AnimationHide()
	{
		AudioController.Play("Gui_Menu_Closing_Gen");
		TweenScale.Begin(base.gameObject, 0.15f, Vector3.one * 0.95f);
		TweenAlpha.Begin(base.gameObject, 0.15f, 0f);
		// Waits the same 0.15 seconds as both tweens so they have finished before the dialog is
		// hidden.
		yield return new WaitForSeconds(0.15f);
		OnFinalSelf();
	}

	private void OnFinalSelf()
	{
		base.transform.localPosition = HidePos;
		base.gameObject.SetActive(false);
		LevelCreation.Instance.CurrentDialog = null;
		LevelCreation.Instance.m_frontMenuVisible = false;
		LevelCreation.MenuActivated = false;
		OnFinal();
	}

	public void SetViews(cs.CSBattleCard _Data)
	{
		if (defenseAttackUnitMgr == null)
		{
			defenseAttackUnitMgr = Framework.GameKernel.Get<DefenseAttackUnitMgr>();
		}
		// The unit info target is a fixed scene path under the default mercenary selection root,
		// not the root_path the dialog was created under.
		defenseAttackUnitMgr.ShowUnitInfoSystemOb(_Data.Id, _Data.Level, "MercenarySelectionRoot(Clone)/Camera/Container/AnchorCenter/BattleCardInfoDialog/AttrContainerSkill", false, false);
		List<GameObject> attrObjects = new List<GameObject>();
		List<int> attrIds = new List<int>();
		level.text = "等级：" + _Data.Level;
		simpleDesc.text = string.Empty;
		// Soldier cards read corps config at level 1 whatever _Data.Level is; the card level only
		// reaches the level label and the unit info call.
		if (_Data.CardType == cs.BattleCardType.CARD_SOLDIER)
		{
			soldierIcon.gameObject.SetActive(true);
			skillIcon.gameObject.SetActive(false);
			attrObjects = soldierAttrs;
			dataconfig.corpsConfig corpsConfig = ResBinData.Instance.GetCorpsConfig(_Data.Id, 1);
			title.text = corpsConfig.name;
			InfoDesc.text = corpsConfig.baseDesc;
			soldierIcon.spriteName = corpsConfig.thumbName;
			attrIds = corpsConfig.attrs;
			soldierIcon.MakePixelPerfect();
		}
		else
		{
			soldierIcon.gameObject.SetActive(false);
			skillIcon.gameObject.SetActive(true);
			attrObjects = skillAttrs;
			dataconfig.PvpSkillInfo pvpSkillInfoById = ResBinData.Instance.GetPvpSkillInfoById(_Data.Id);
			title.text = pvpSkillInfoById.name;
			InfoDesc.text = pvpSkillInfoById.description;
			skillIcon.spriteName = pvpSkillInfoById.skillIcon;
			attrIds = pvpSkillInfoById.attrs_exhibtion;
			skillIcon.MakePixelPerfect();
		}
		SkillAttrs.SetActive(true);
		SoldierAttrs.SetActive(false);
	}
}
