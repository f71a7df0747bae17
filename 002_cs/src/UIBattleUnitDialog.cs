/*
 * Drives the unit detail dialog in two modes. Unlock shows gold or diamond unlock prices and
 * buttons. Upgrade shows the resource costs for the next level, or a max-level mark. SetView fills
 * the labels, toggles and sizes the button panels, registers buttons with the guide helper and
 * hides the shop container; OnClose shows the container again, so InitDialog must set the
 * container first. Click handlers send the request and block repeat clicks for a second, and the
 * unlocked/upgraded messages for the shown type redraw the dialog with its effect.
 */
using UnityEngine;

public class UIBattleUnitDialog : MonoBehaviour {
	
	public UILabel lbTitle;						// 标题 
	public UILabel lbLevel;						// 等级
	public UILabel lbDescription;				// 描述
	public UISprite iconSprite;					// 图标	
	
	[Header("升级面板")]
	public UILabel lbUpgradeGold;				// 所需钱币
	public UILabel lbUpgradeStone;				// 所需石头
	public UILabel lbUpgradeSteel;				// 所需钢铁
	
	[Header("解锁面板")]
	public UILabel lbUnlockGold;				// 所需钱币
	public UILabel lbUnlockDiamond;				// 所需钻石
	
	[Header("按钮面板")]
	public UILabel lbBtnGoldUnlock;				// 钱币解锁
	public UILabel lbBtnDmdUnlock;				// 钻石解锁
	public UILabel lbBtnUpgrade;				// 升级
	public UILabel lbUpgradeFactor;				// 升级条件

	public UISprite upgradeBack;				// 升级背景
	public UISprite unlockGoldBack;				// 钱币解锁背景
	public UISprite unlockDmdBack; 				// 钻石解锁背景
	
	public UISprite maxLevelSprite;				// 顶级图标
	
	public GameObject objBtnUpgrade;			// 升级按钮
	public GameObject objBtnUnlockGold;			// 钱币解锁按钮
	public GameObject objBtnUnlockDmd;			// 钻石解锁按钮
	public GameObject objUpgradeFactor;			// 升级条件
	
	public UILayoutGroup btnLayout; 			// 按钮布局
	public UIUnlockEffect unlockEffect;			// 解锁动画

	public GameObject btnClose;					// 关闭按钮
	
	private BattleTypeData _data;				// 兵种数据
	private dataconfig.corpsConfig _unit;		// 兵种配置
	private DialogType _viewType;				// 显示类型
	/// <summary>
	/// Set once a click has sent a request; cleared by EnableButton one second later, by SetView or
	/// by OnClose. While it is set, every click handler returns at once.
	/// </summary>
	private bool _isDoing;						// 是否在操作
	private UIBattleUnitShop _container;		// 容器
	
	// 据点防御武器更新管理
	private DefenseAttackUnitMgr defenseAttackUnitMgr;	
	
	public GameObject EffectOj;
	
	void Start(){
		// The listeners registered here are removed in OnDestroy, and both handlers ignore ids
		// other than the type currently shown.
		Messenger.AddListener<int>("MSG_BATTLE_UNIT_UNLOCKED", OnUnlockUnit);
		Messenger.AddListener<int>("MSG_BATTLE_UNIT_UPGRADED", OnUpgradeUnit);
	}
	
	private void OnUnlockUnit(int id){
		if (id == _data.type) {	
			MessageTips.CreateWarningTips(GameTools.GetText("unit_getmsg", _data.name), null);
			
			// The unlock animation plays only when the unlocked count is exactly one, that is, for
			// the first unit obtained.
			if (_data.GetUnlockCount() == 1) {
				unlockEffect.PlayEffect(_data);
			}
			
			// With nothing left to unlock the dialog closes; otherwise it redraws in the same mode
			// with isEffect true, which skips the scale-in tween.
			if (_data.GetLockedCount() == 0) {
				OnClose();
			}
			else {
				SetView(_data, _viewType, true);
			}
		}
	}
	
	private void OnUpgradeUnit(int id){
		if (id == _data.type) {
			AudioController.Play("upgrade_units");
			SetView(_data, _viewType, true);
		}	
	}
	
	void OnDestroy(){
		Messenger.RemoveListener<int>("MSG_BATTLE_UNIT_UNLOCKED", OnUnlockUnit);
		Messenger.RemoveListener<int>("MSG_BATTLE_UNIT_UPGRADED", OnUpgradeUnit);
	}
	
	/// <summary>
	/// 初始化对话框
	/// </summary>
	/// <param name="container">Container.</param>
	public void InitDialog(UIBattleUnitShop container){
		_container = container;
	}
	
	/// <summary>
	/// 显示
	/// </summary>
	public void SetView(BattleTypeData data, DialogType view, bool isEffect = false){
		
		// Clearing _isDoing here means a redraw after a server reply re-enables the buttons before
		// EnableButton runs.
		_data = data;
		_unit = _data.battleUnit;
		_viewType = view;
		_isDoing = false;
		
		lbTitle.text = _data.name;
		lbLevel.text = GameTools.GetText("building4", _unit.level);
		lbDescription.text = _data.description;
		iconSprite.spriteName = _unit.thumbName;
		iconSprite.MakePixelPerfect();
		
		maxLevelSprite.gameObject.SetActive(false);
		this.gameObject.SetActive(true);
		
		// All action buttons start hidden, and the mode branch below turns on only those that
		// apply.
		objBtnUpgrade.SetActive(false);
		objBtnUnlockGold.SetActive(false);
		objBtnUnlockDmd.SetActive(false);
		objUpgradeFactor.SetActive(false);
		
		switch(_viewType){
		case DialogType.Upgrade:
			
			// 是否顶级
			if (!_data.isMaxLevel) {
				// Exactly one of the upgrade button and the requirement text is shown, chosen by
				// IsCanUpgrade.
				objBtnUpgrade.SetActive(_data.IsCanUpgrade());
				objUpgradeFactor.SetActive(!_data.IsCanUpgrade());
				
				// 显示文字
				lbBtnUpgrade.text = GameTools.GetText("Unit_upgrade");
				lbUpgradeGold.text = getLabelValue(_unit.needGold, DataCenter.Instance.itemData.Gold);
				lbUpgradeStone.text = getLabelValue(_unit.needStone, DataCenter.Instance.itemData.Stone);
				lbUpgradeSteel.text = getLabelValue(_unit.needSteel, DataCenter.Instance.itemData.Steel);
				
				// 显示费用
				lbUpgradeGold.transform.parent.gameObject.SetActive(_unit.needGold > 0);
				lbUpgradeStone.transform.parent.gameObject.SetActive(_unit.needStone > 0);
				lbUpgradeSteel.transform.parent.gameObject.SetActive(_unit.needSteel > 0);
				
				Logger.Log(lbUpgradeGold.processedText + ", " + lbUpgradeStone.processedText + ", " + lbUpgradeSteel.processedText, LogLevel.Debug, "NONE");
				
				// 设置按钮布局
				SetBtnLayout(upgradeBack);
				// The requirement text names the building from GetBuildingUpgrade and the unit's
				// buildingLevel; the key differs for attack and defense units.
				if(objUpgradeFactor.activeSelf){
					dataconfig.BuildConfig buildConfig = _data.GetBuildingUpgrade();
					
					string factor = string.Empty;
					if(_data.battleType == BattleType.Attack){
						factor = "unit_up_limit_des_1";
					}else{
						factor = "unit_defence_up_limit_des_1";
					}
					
					lbUpgradeFactor.text = string.Format(GameTools.GetText(factor), GameTools.GetText(buildConfig.name), "[d92b36]" + _unit.buildingLevel + "[-]");
				}
			} else {
				maxLevelSprite.gameObject.SetActive(true);
				maxLevelSprite.color = DataCenter.Instance.player.color;
			}
			
			// 添加监听按钮到引导对象
			if(GuideManage.Instance != null){
				// Buttons are handed to the guide helper only while a GuideManage instance exists,
				// and the helper object is looked up by name each time.
				GuideFinderInScenes guideFinderInScenes = GameObject.Find ("GuideFinderHelper").GetComponent<GuideFinderInScenes> ();
				guideFinderInScenes.ShopButtons.Add(objBtnUpgrade);
				guideFinderInScenes.ShopButtons.Add(btnClose);				
			}
			
			lbDescription.gameObject.SetActive(true);
			
			defenseAttackUnitMgr = Framework.GameKernel.Get<DefenseAttackUnitMgr>();
			
			// isEffect true replays the particle effect; a plain open keeps it hidden.
			if(isEffect){
				EffectOj.SetActive(true);
				EffectOj.particleSystem.Play();
			}else{
				EffectOj.SetActive(false);
			}
			
			// Upgrade mode passes isEffect and true as the last two arguments, while Unlock mode
			// passes false for both.
			defenseAttackUnitMgr.ShowUnitInfoSystemOb(_data.type, _data.level, "BattleUnitShop(Clone)/UnitShopCamera/AnchorCenter/BattleUnitDialog/Dloag", isEffect, true);
			break;
		case DialogType.Unlock:
			
			// Attack units can unlock with gold or diamonds priced from attackConfig; defense
			// units unlock with gold only, priced by GetDefenceUnlockMoney.
			switch (_data.battleType) {
			case BattleType.Attack:
				// 显示文字
				lbBtnGoldUnlock.text = GameTools.GetText("Unit_unlock1");
				lbBtnDmdUnlock.text = GameTools.GetText("Unit_unlock2");	
				lbUnlockGold.text = getLabelValue(_data.attackConfig.upNeedMoney, DataCenter.Instance.itemData.Gold);
				lbUnlockDiamond.text = getLabelValue(_data.attackConfig.upNeedDiamond, DataCenter.Instance.itemData.Diamond);
				
				// 显示按钮
				objBtnUnlockGold.SetActive(_data.IsCanUnlock() && _data.attackConfig.upNeedMoney > 0);
				objBtnUnlockDmd.SetActive(_data.IsCanUnlock() && _data.attackConfig.upNeedDiamond > 0);	
				break;
			case BattleType.Defense:
				
				// 显示文字
				lbBtnGoldUnlock.text = GameTools.GetText(_data.GetUnlockCount()<=0? "Unit_unlock3" : "Unit_unlock4");
				lbUnlockGold.text = getLabelValue(_data.GetDefenceUnlockMoney(), DataCenter.Instance.itemData.Gold);
				
				// 显示按钮
				objBtnUnlockGold.SetActive(_data.IsCanUnlock() && _data.GetDefenceUnlockMoney() > 0);
				objBtnUnlockDmd.SetActive(false);
				break;
			}
			EffectOj.SetActive(false);
			
			// 设置按钮布局
			SetBtnLayout(unlockGoldBack);
			SetBtnLayout(unlockDmdBack);
			
			// 添加监听按钮到引导对象
			if(GuideManage.Instance != null){				
				GuideFinderInScenes guideFinderInScenes = GameObject.Find ("GuideFinderHelper").GetComponent<GuideFinderInScenes> ();
				guideFinderInScenes.ShopButtons.Add(objBtnUnlockGold);
				guideFinderInScenes.ShopButtons.Add(objBtnUnlockDmd);
				guideFinderInScenes.ShopButtons.Add(btnClose);				
			}
			lbDescription.gameObject.SetActive(true);
			lbDescription.text = _data.description;
			// When IsCanUnlock fails, the requirement text names the level-1 building config and
			// the needed centerLevel.
			objUpgradeFactor.SetActive(!_data.IsCanUnlock());
			lbBtnUpgrade.text = GameTools.GetText("Unit_upgrade");
				
			if(objUpgradeFactor.activeSelf){
				dataconfig.BuildConfig buildConfig = _data.GetBuilding(1);
				
				string factor = string.Empty;
				if(_data.battleType == BattleType.Attack){
					factor = "unit_bug_limit_des_1";
				}else{
					factor = _data.GetUnlockCount()<=0?"unit_defence_bug_limit_des_1":"unit_defence_bug_limit_des_2";
				}
				lbUpgradeFactor.text = string.Format(GameTools.GetText(factor), GameTools.GetText(buildConfig.name), "[d92b36]" + _data.centerLevel + "[-]");
			}
			
			defenseAttackUnitMgr = Framework.GameKernel.Get<DefenseAttackUnitMgr>();
			defenseAttackUnitMgr.ShowUnitInfoSystemOb(_data.type, _data.level, "BattleUnitShop(Clone)/UnitShopCamera/AnchorCenter/BattleUnitDialog/Dloag", false, false);
			break;
		}
		
		btnLayout.SetCenter();
		
		// The shop list behind the dialog is hidden until OnClose.
		_container.SetVisible(false);
		
		// A plain open scales from 0.8 to 1 over 0.1 s, with an extra curve key (time 0.8, value
		// 1.2) that overshoots; effect redraws skip this so the dialog does not bounce on each
		// reply.
		if(isEffect == false){
			transform.localScale = Vector3.one * 0.8f;
			TweenScale.Begin(this.gameObject, 0.1f, Vector3.one).animationCurve.AddKey(0.8f, 1.2f);
		}
	}
	
	/// <summary>
	/// 设置按钮布局
	/// </summary>
	private void SetBtnLayout(UISprite back){
		// Activates the parent first so the layout can measure its active children. Bounds 20 wide
		// or less mean nothing is visible and the parent is hidden; otherwise the background is
		// stretched to the bounds width plus 60, so 140 gives 200.
		back.transform.parent.gameObject.SetActive(true);
		UILayoutGroup layout = back.transform.parent.GetComponentInChildren<UILayoutGroup>();
		
		// 设置按钮方位
		if (layout != null) {
			layout.SetCenter();
			Bounds bound = layout.GetBounds();
			
			// 是否隐藏
			if (bound.size.x > 20) {
				back.transform.parent.gameObject.SetActive(true);
				back.width = (int)bound.size.x + 60;
			}
			else {
				back.transform.parent.gameObject.SetActive(false);	
			}
		}
		else {
			back.transform.parent.gameObject.SetActive(false);	
		}		
	}
	
	/// <summary>
	/// 获得显示标题
	/// </summary>
	/// <param name="needValue">Need value.</param>
	/// <param name="hasValue">Has value.</param>
	private string getLabelValue(int needValue, int hasValue){
		// A cost the player cannot cover is wrapped in the d92b36 color tag; for example, need 500
		// with 300 held is tagged, while 300 needed with 500 held is plain.
		if(hasValue < needValue){
			return string.Format("[d92b36]{0}[-]", GameTools.Format(needValue));
		}else{
			return GameTools.Format(needValue);
		}
	}
	
	/// <summary>
	/// 关闭对话框
	/// </summary>
	public void OnClose(){
		// Resets the click lock so the next opening starts with working buttons.
		_container.SetVisible(true);
		_isDoing = false;
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 解锁按钮被点击
	/// </summary>
	public void OnGoldUnlockClick(){
		if(_isDoing){
			return;
		}
		// Attack units unlock directly with gold, while defense units go through the shop purchase
		// flow using the item type id.
		switch (_data.battleType) {
		case BattleType.Attack:
			_data.DoUnlock(cs.EnmCurrencyType.GOLD);		
			break;
		case BattleType.Defense:
			ShowingMallSystem.PayWay(JumpShopSystem.UnitDefenseUI, _data.defenseConfig.itemTypeId, false);
			break;
		}
		// The lock is set whatever the request does, and Invoke finds EnableButton by its name
		// string, so that name must stay in sync.
		_isDoing = true;
		Invoke("EnableButton", 1f);
	}
	
	/// <summary>
	/// 解锁钻石按钮
	/// </summary>
	public void OnDmdUnlockClick(){
		if(_isDoing){
			return;
		}
		_data.DoUnlock(cs.EnmCurrencyType.DIAMOND);
		_isDoing = true;
		Invoke("EnableButton", 1f);
	}
	
	/// <summary>
	/// 升级按钮被点击
	/// </summary>
	public void OnUpgradeClick(){
		if(_isDoing){
			return;
		}
		_data.DoUpgrade();
		_isDoing = true;
		Invoke("EnableButton", 1f);
	}	

	/// <summary>
	/// Invoked by name one second after a click.
	/// </summary>
	private void EnableButton(){
		_isDoing = false; 
	}
    
    /// <summary>
    /// 已解锁数量点击
    /// </summary>
    public void OnCountClick()
    {
        AudioController.Play("check_volume");
        // Shows the unlocked count of the current unit in a tip.
        MessageTips.CreateWarningTips(GameTools.GetText("Unit_count", _data.GetUnlockCount()), null);
    }
    
	/// <summary>
	/// 对话框类型
	/// </summary>
	public enum DialogType{
		/// <summary>
		/// Chosen by the list item: Unlock from its unlock button, Upgrade from its upgrade button.
		/// </summary>
		Unlock,
		Upgrade,
	}
	
	
}
