/*
 * Shows one building's details in one of three views (information, upgrade requirements or costs,
 * mine production acceleration) and starts upgrades or diamond-paid accelerations from the dialog.
 * Show is the single renderer: OnCreate calls it, the "MSG_BUILDING_UPDATE" message re-runs it for
 * the displayed building, and setAccelerateView can re-enter it in Information view. Show hides
 * every optional section first, then the chosen view enables only its own parts. Upgrade requests
 * subscribe to "MSG_BUILDING_UPGRADE" just before asking for the upgrade, and waitUpgrade lets a
 * paid acceleration chain into a fresh upgrade when the current one ends. Invoke, InvokeRepeating
 * and CancelInvoke name methods by string, so those strings must match the method names.
 */
using UnityEngine;
using System.Collections.Generic;
using dataconfig;

public class BuildingDialog : UIDialog
{
	public enum ViewType { Information, UpgradeInfo, Accelerate  }

	public UIButton btnClose;
	public UILabel 	lbTitle;
	public UILabel 	lbLevel;
	public UISprite	thumbSprite;
	public UILabel	lbUpgradeFactor;
	public UILabel	lbInformation;
	public UILayoutGroup attrLayout;
	public AttrBaseBar attrGoldBar;
	public AttrBaseBar attrStoneBar;
	public AttrBaseBar attrSteelBar;
	public AttrBaseBar attrSpeedBar;
	public UISprite consumeBackSprite;
	public UILabel lbUpgradeGoldValue;
	public UILabel lbUpgradeStoneValue;
	public UILabel lbUpgradeSteelValue;
	public 	UILabel lbBtnUpgradeTime;
	public UILabel lbAccProduc;
	public UILabel lbAccProductMaxTime;
	public UILabel lbAccProductTime;
	public UILabel lbSpecialDesc;

	public GameObject objInformation;
	public GameObject objUpgradeFactor;
	public GameObject objUpgradeGold;
	public GameObject objUpgradeStone;
	public GameObject objUpgradeSteel;
	public GameObject objUpgradeBtn;
	public GameObject objAccProduct;
	public GameObject objAccProductTime;

	/// <summary>
	/// Building on display; null until the first Show, and Update does nothing while it is null.
	/// </summary>
	private BuildingData 		_data;
	private ViewType 			_view;
	private BuildingAnimation _buildingEffect;
	private UIPanel 	panel;
	
	private void Awake()
	{
		// Cached so Update can read the dialog's fade alpha each frame.
		panel = gameObject.GetComponent<UIPanel>();
	}
	
	private void Start()
	{
		// Added here and removed in OnDestroy.
		Messenger.AddListener<int>("MSG_BUILDING_UPDATE", onUpdateHandler);
	}
	
	bool waitUpgrade = false;
	void OnEnable()
	{
		// Cleared on every enable, so a chained upgrade armed before the dialog was disabled is
		// not carried over.
		waitUpgrade = false;
	}
	
	private void Update()
	{
		if (_data == null) return;
		if (_buildingEffect != null)
		{
			// The effect is shown only at exactly full opacity, while its alpha and scale still
			// follow the panel and this transform.
			_buildingEffect.gameObject.SetActive(panel.alpha == 1);
			_buildingEffect.SetAlpha(panel.alpha);
			_buildingEffect.transform.localScale = transform.localScale;
		}
	}
	
	private void onUpdateHandler(int id)
	{
		// Re-renders only for the displayed building's id and keeps the current view.
		if (_data != null && _data.id == id)
		{
			Show(_data, _view);
		}
	}
	
	public void OnCreate(BuildingData data, ViewType view)
	{
		base.OnCreate();
		Show(data, view);
	}
	
	public void Show(BuildingData data, ViewType view)
	{
		_data = data;
		_view = view;
		lbTitle.text = _data.name;
		lbLevel.text = string.Format( GameTools.GetText("building4"), _data.level);

		// The static thumbnail is the default; once an effect is created it is started and the
		// sprite hidden.
		thumbSprite.gameObject.SetActive(true);
		_buildingEffect = BuildingAnimation.Create(thumbSprite.gameObject, _data.config.effectName);
		if (_buildingEffect != null)
		{
			setBuildingEffect();
			thumbSprite.gameObject.SetActive(false);
		}

		// Attribute bars appear in every view; the reset below covers only the per-view sections.
		setAttrView();
		objUpgradeFactor	.SetActive(false);
		objUpgradeBtn		.SetActive(false);
		objAccProduct		.SetActive(false);
		objAccProductTime	.SetActive(false);
		objInformation		.SetActive(false);
		lbSpecialDesc.gameObject.SetActive(false);

		switch (_view)
		{
			case ViewType.Information:
				objInformation		.SetActive(true);
				lbInformation.text = _data.config.description;
				lbInformation.transform.localPosition = new Vector3(-352, 0, -2);
				break;
			case ViewType.UpgradeInfo:
				setUpgradeView();
				switch (_data.config.type)
				{
					case (int)BuildingType.AttackStudy:
						lbSpecialDesc.gameObject.SetActive(true);
						lbSpecialDesc.text=GameTools.GetText("attack_building_up_des");
						break;
					case (int)BuildingType.DefenceStudy:
						lbSpecialDesc.gameObject.SetActive(true);
						lbSpecialDesc.text=GameTools.GetText("defence_building_up_des");
						break;
				}
				break;
			case ViewType.Accelerate:
				setAccelerateView();
				break;
		}
	}

	private void setBuildingEffect()
	{
		// Starts from the normal animation and switches to workStatus for a working building.
		string motion = _data.config.normalStatus;
		string status = motion;
		switch(_data.status)
		{
			case BuildingStatus.Idle: 	status = motion; break;
			case BuildingStatus.Work: 	status = _data.config.workStatus; break;
		}
		// Except during an upgrade, the store fill ratio overrides that choice: store 50 of
		// maxStore 100 gives 0.5, which picks overState2; a ratio of 0.03 or less keeps the idle
		// or work animation. If maxStore is 0, 0/0 gives NaN and no branch matches, while a
		// positive store gives infinity and picks overState3.
		if (_data.status != BuildingStatus.Upgrade)
		{
		    var remain = (float)_data.store / (float)_data.maxStore;
		    if (remain > 0.03f && remain <= 0.3f)
                status = _data.config.overState1;
            else if (remain > 0.3f && remain <= 0.75f)
                status = _data.config.overState2;
            else if (remain > 0.75f)
                status = _data.config.overState3;
        }

	    // Any state left unset in the config falls back to the normal animation.
	    if (string.IsNullOrEmpty(status)) status = motion;

		if (_buildingEffect != null)
		{
			_buildingEffect.Play(status);
		}
	}

	private void setAttrView()
	{
		attrGoldBar.SetGoldView(_data, _view);
		attrStoneBar.SetStoneView(_data, _view);
		attrSteelBar.SetSteelView(_data, _view);
		attrSpeedBar.gameObject.SetActive(false);
		// The speed bar is shown only for buildings that produce over time.
		if (_data.perTime > 0)
		{
			attrSpeedBar.gameObject.SetActive(true);
			attrSpeedBar.SetSpeedView(_data, _view);
		}
		attrLayout.UpdateLayout();
		Vector3 pos = attrLayout.transform.localPosition;
		// Moves the group so its bounds centre lands at y = 100: a centre at 40 shifts it up by
		// 60.
		pos.y += ( 100 - attrLayout.GetBounds().center.y);
		attrLayout.transform.localPosition = pos;
	}

	private void setUpgradeView()
	{
		// While an upgrade is running, both upgrade sections stay hidden.
		if (_data.IsUpgradeNow()) return;
		BuildingsManager manager = MapController.Instance.GetManager<BuildingsManager>();
		// The upgrade button with costs appears when all requirements are met; otherwise the
		// requirement list appears.
		if (manager.IsMatchUpgrade(_data))
		{
			objUpgradeBtn.SetActive(true);
			setUpgradeBtnView();
		}
		else
		{
			objUpgradeFactor.SetActive(true);
			setUpgradeFactorView();
		}
	}

	private void setUpgradeFactorView()
	{
		BuildingsManager manager = MapController.Instance.GetManager<BuildingsManager>();
		List<UpgradeFactor> factors = manager.GetUpgradeFactors(_data);
		string tipText = string.Empty;

		// Each factor becomes one line, and values not yet reached are wrapped in a colour tag.
		// Type "B" takes the display name from the first config of building type factor.id, so
		// that type needs at least one config.
		foreach (UpgradeFactor factor in factors)
		{
			bool reach = manager.IsMatchUpgradeFactor(factor);
			switch (factor.type)
			{
                case "P":
                    tipText += string.Format( GameTools.GetText("building286"), reach ? factor.value.ToString() : "[d92b36]" + factor.value + "[-]");
                    break;
				case "A":
					tipText += string.Format(GameTools.GetText("building5"), reach ? factor.id.ToString() : "[d92b36]" + factor.id + "[-]");
					break;
				case "B":
					List<BuildConfig> configs = ResBinData.Instance.GetBuildConfigsByType(factor.id);
					tipText += string.Format(GameTools.GetText("building6"), GameTools.GetText(configs[0].name), reach ? factor.value.ToString() : "[d92b36]" + factor.value + "[-]");
					break;
			}
			tipText += "\n";
		}
		// Drops the trailing newline. This needs at least one factor: with none, LastIndexOf
		// returns -1 and Remove throws.
		lbUpgradeFactor.text = tipText.Remove(tipText.LastIndexOf("\n"));
	}

	private void setUpgradeBtnView()
	{
		// No next level means no upgrade is possible, so the button is hidden; the costs shown
		// come from the current level's config.
		BuildConfig config = _data.GetNext();
		if (config != null)
		{
			lbUpgradeGoldValue.text	 	= getLabelValue(_data.config.upNeedMoney, DataCenter.Instance.itemData.Gold);
			lbUpgradeStoneValue.text 	= getLabelValue(_data.config.upNeedStone, DataCenter.Instance.itemData.Stone);
			lbUpgradeSteelValue.text 	= getLabelValue(_data.config.upNeedSteel, DataCenter.Instance.itemData.Steel);
			objUpgradeGold.SetActive(_data.config.upNeedMoney > 0);
			objUpgradeStone.SetActive(_data.config.upNeedStone > 0);
			objUpgradeSteel.SetActive(_data.config.upNeedSteel > 0);
			Logger.Log(lbUpgradeGoldValue.processedText +", "+ lbUpgradeStoneValue.processedText +", "+lbUpgradeSteelValue.processedText);
			
			// Centres the cost row and fits the background to its width plus 60.
			UILayoutGroup layoutGrp = objUpgradeGold.GetComponentInParent<UILayoutGroup>();
			if (layoutGrp != null)
			{
				layoutGrp.SetCenter();
				Bounds bounds = layoutGrp.GetBounds();
				consumeBackSprite.width = (int) bounds.size.x + 60;
			}
			lbBtnUpgradeTime.text 		= GameTools.SecondsToTimeString(_data.config.upNeedTime);
			setLabelCenterX(lbBtnUpgradeTime);
		}
		else
		{
			objUpgradeBtn.SetActive(false);
		}
	}

	private void accelerateUpgrade(BuildingData data)
	{
		// The diamond price comes from the seconds left on the running upgrade, and a price of 0
		// or less selects a different message.
		int diamond = AccelerateFormule.GetDiamondByFormule((int)data.UpProgress.m_curSec, AccelerateFormule.FormuleType.BuildingUpgrade);
		string tipText = string.Format(GameTools.GetText(diamond <= 0 ? "building290" : "building288"), diamond, data.name);

		MessageValidationDlg.CreatePayValidation(GameTools.GetText("building13"), tipText, MessageValidationDlg.PurchaseType.Diamond, diamond, () => {
			// For 5 seconds an End message also starts a new upgrade of the displayed building,
			// through onUpgradeHandler.
			waitUpgrade = true;
			Invoke("resetWaitUpgrade", 5f);
			listenUpgrade();
			data.DoAccelerate(1);
		});
	}

	private void resetWaitUpgrade()
	{
		waitUpgrade = false;
	}

	public void onUpgradeClick()
	{
		BuildingsManager manager = MapController.Instance.GetManager<BuildingsManager>();
		// If any building is already upgrading, the click offers to accelerate that one instead of
		// starting this one.
		BuildingData heighLevel = manager.GetUpgradeBuilding();
		if ( heighLevel != null)
		{
			accelerateUpgrade(heighLevel);
		}
		else
		{
			// While an acceleration is running, the upgrade needs confirmation first; mines add an
			// extra tip.
			if (_data.accProgress != null)
			{
				string tip = string.Empty;
				switch (_data.baseType)
				{
				case BaseBuilding.Mine:
					tip = GameTools.GetText("building17");
					break;
				}

				MessageValidationDlg.CreateYesNoValidation(string.Format(GameTools.GetText("building18"), _data.name), tip, () => {
					listenUpgrade();
					_data.DoUpgradeBuilding(1);
				});
			}
			else
			{
				listenUpgrade();
				_data.DoUpgradeBuilding(1);
			}
			// The button stays disabled for one second, even while the confirmation is open, to
			// block repeat clicks; updateBtnStatus re-enables it.
			objUpgradeBtn.GetComponent<UIButton>().enabled = false;
			Invoke("updateBtnStatus", 1f );
		}
	}
	
	void listenUpgrade()
	{
		// Removing first keeps repeated calls from registering the handler twice.
		Messenger.RemoveListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", onUpgradeHandler); 
		Messenger.AddListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", onUpgradeHandler);
	}
	
	void onUpgradeHandler(int id, UpgradeStatus status)
	{
		// One-shot: the first upgrade message of any id unsubscribes the handler.
		Messenger.RemoveListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", onUpgradeHandler);
		
		if (_data != null && _data.id == id) 
		{ 
			switch (status)
			{
			case UpgradeStatus.Begin:
				break;
			// When the displayed building finishes upgrading, the dialog closes.
			case UpgradeStatus.End:
				OnClose();
				break;
			}
		} 
		
		// This runs even if the id did not match, and it re-subscribes before requesting the next
		// upgrade.
		if(waitUpgrade && status == UpgradeStatus.End){
			waitUpgrade = false;
			listenUpgrade();
			_data.DoUpgradeBuilding(1);
		}
	}

	private void updateBtnStatus()
	{
		objUpgradeBtn.GetComponent<UIButton>().enabled = true;
	}
	
	private void setAccelerateView()
	{
		// An upgrading building gets the Information view instead.
		if (_data.status == BuildingStatus.Upgrade)
		{
			Show(_data, ViewType.Information);
			return;
		}

		// Only mines have an acceleration view; other base types fall back to Information.
		switch (_data.baseType)
		{
			case BaseBuilding.Mine:
				if (_data.accProgress != null)
				{
					objAccProductTime.SetActive(true);
					// Cancelling first keeps a re-render from stacking a second repeating timer.
					CancelInvoke("updateAccTime");
					InvokeRepeating("updateAccTime", 0, 1);
				}
				else
				{
					objAccProduct.SetActive(true);
					BoostSpeedDone speedConfig = AccelerateFormule.GetAccelerateConfig(AccelerateFormule.FormuleType.GoldProduct);
					lbAccProduc.text = getLabelValue(speedConfig.consumeHard, DataCenter.Instance.itemData.Diamond);
					lbAccProductMaxTime.text = GameTools.SecondsToTimeString(speedConfig.boostTime);
					setLabelCenterX(lbAccProductMaxTime);
					setMoneyLabelCenterX(lbAccProduc);
				}
				break;
			default:
				Show(_data, ViewType.Information);
				break;
		}
	}

	private void updateAccTime()
	{
		// The countdown refreshes every second and stops itself once the acceleration is gone.
		if (_data.accProgress != null)
		{
			switch (_data.baseType)
			{
			case BaseBuilding.Mine:
				lbAccProductTime.text = GameTools.GetText("building36", GameTools.SecondsToTimeString(_data.accProgress.m_curSec, "HH:mm:ss"));
				break;
			}
		}
		else
		{
			CancelInvoke("updateAccTime");
		}
	}

	public void OnFullSoldierClick()
	{
		BoostSpeedDone fullCost = AccelerateFormule.GetAccelerateConfig(AccelerateFormule.FormuleType.SoldierFull);
		int consume = fullCost.consumeHard;
		string tipText = string.Format(GameTools.GetText("building19"), consume);
		
		MessageValidationDlg.CreatePayValidation(GameTools.GetText("building20"), tipText, MessageValidationDlg.PurchaseType.Diamond, consume, () => {
			// Asks for payment confirmation at the configured diamond cost, then accelerates.
			_data.DoAccelerate(13);
		});
	}

	public void OnAccSoldierClick()
	{
		BoostSpeedDone speedConfig = AccelerateFormule.GetAccelerateConfig(AccelerateFormule.FormuleType.SoldierRecover);
		string tipText = string.Empty;

		// With no acceleration running, a paid confirmation starts one; with one running, a timer
		// dialog shows its remaining seconds. OnAccProductClick follows the same pattern.
		if (_data.accProgress == null)
		{
			int consume = speedConfig.consumeHard;
			tipText = string.Format(GameTools.GetText("building21"), consume, speedConfig.boostEffect, GameTools.SecondsToTimeString(speedConfig.boostTime));

			MessageValidationDlg.CreatePayValidation(GameTools.GetText("building22"), tipText, MessageValidationDlg.PurchaseType.Diamond, consume, () => {
				_data.DoAccelerate(11);
			});
		}
		else
		{
			tipText = string.Format(GameTools.GetText("building23"), speedConfig.boostEffect);
			MessageTimerDlg.Create(GameTools.GetText("building24"), tipText, _data.accProgress.m_curSec);
		}
	}	

	public void OnAccProductClick()
	{
		BoostSpeedDone speedConfig = AccelerateFormule.GetAccelerateConfig(AccelerateFormule.FormuleType.GoldProduct);
		string tipText = string.Empty;
		
		if (_data.accProgress == null)
		{
			int consume = speedConfig.consumeHard;
			tipText = string.Format(GameTools.GetText("building25"), consume, speedConfig.boostEffect, GameTools.SecondsToTimeString(speedConfig.boostTime));
			
			MessageValidationDlg.CreatePayValidation(GameTools.GetText("building26"), tipText, MessageValidationDlg.PurchaseType.Diamond, consume, () => {
				_data.DoAccelerate(12);
			});
		}
		else
		{
			tipText = string.Format(GameTools.GetText("building27"), speedConfig.boostEffect);
			MessageTimerDlg.Create(GameTools.GetText("building28"), tipText, _data.accProgress.m_curSec);
		}
	}
	
	void OnDestroy()
	{
		// Stops the countdown and drops both message listeners so nothing calls into the destroyed
		// dialog.
		CancelInvoke("updateAccTime");
		Messenger.RemoveListener<int>("MSG_BUILDING_UPDATE", onUpdateHandler);
		Messenger.RemoveListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", onUpgradeHandler);
	}

	private void setLabelCenterX(UILabel lb, int offset = 24)
	{
		Transform container = lb.transform.parent;
		Vector3 localPos = container.localPosition;
		// Estimates the label width as character count × font size × x scale plus offset, then
		// moves the container left by half of that. For example, 8 characters, size 20, scale 1
		// and offset 24 give (160 + 24) × -0.5 = -92.
		localPos.x = (lb.text.Length * lb.font.size * lb.transform.localScale.x + offset ) * -0.5f; 
		container.localPosition = localPos;
	}

	private void setMoneyLabelCenterX(UILabel lb)
	{
		Transform container = lb.transform.parent;
		UILayoutGroup layoutGrp = container.GetComponentInParent<UILayoutGroup>();
		UISprite sprite = container.GetComponentInParent<UISprite>();
		if (sprite != null)
		{
			// The sprite is disabled while the layout group is re-centred, then resized to the
			// bounds width plus 30 and re-enabled.
			sprite.enabled = false;
			layoutGrp.SetCenter();
			sprite.width = (int) layoutGrp.GetBounds().size.x + 30;
			sprite.enabled = true;
		}
	}
	

	private string getLabelValue(int needValue, int hasValue)
	{
		// Always shows the needed amount, coloured only when the held amount is below it; an equal
		// amount counts as enough.
		if ( hasValue < needValue)
			return string.Format("[d92b36]{0}[-]", GameTools.Format(needValue));
		return GameTools.Format(needValue);
	}
}
