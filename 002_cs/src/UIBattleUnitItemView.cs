/*
 * Renders one unit entry in the shop list: name, level, icon, an unlocked/total count for defense
 * units, and unlock and upgrade buttons. The button text gets a color tag when a condition or the
 * resources are missing. The item redraws on any unlock or upgrade message regardless of id. Its
 * clicks open the shared UIBattleUnitDialog in Unlock or Upgrade mode, or show a tip when the
 * action is blocked, and unlock and upgrade clicks also broadcast a guide message.
 */
using UnityEngine;

public class UIBattleUnitItemView : MonoBehaviour {
	
	public UILabel lbName;						// 名字				
	public UILabel lbLevel;						// 等级				
	public UISprite thumbSprite;				// 图标				
	public UILabel lbButton; 					// 按钮文字		
	public UILabel lbDescription;				// 描述		
	
	public GameObject objUnlock;				// 解锁数量区块
	public UILabel lbUnlockCount;				// 解锁数量
	public GameObject objUnitLocked;			// 已锁定物体
	public UILabel lbLockedCount;				// 锁定数量
	public GameObject objUpLocked;				// 不可升级
	public UILabel lbCenterLimit;				// 指挥所限制等级
	
	public UILabel lbBtnUnlock;					// 解锁文字
	public GameObject btnUnlock;				// 解锁按钮
	public UILabel lbBtnUpgrade;				// 升级文字
	public GameObject btnUpgrade;				// 升级按钮

	public UISprite upgradeMark;				// 顶级标志

	public UIBattleUnitDialog unitDlg; 			// 单位对话框
	public UIBattleUnitShop container;			// 容器
	
	public GameObject PromoteButtom;			// 展示按钮
	
	private BattleTypeData _data;				// 兵种数据
	private dataconfig.corpsConfig _unit;		// 兵种配置
	
	void Start(){
		// OnUpdateUnit ignores the id, so every list item redraws on each unlock or upgrade
		// message.
		Messenger.AddListener<int>("MSG_BATTLE_UNIT_UNLOCKED", OnUpdateUnit);
		Messenger.AddListener<int>("MSG_BATTLE_UNIT_UPGRADED", OnUpdateUnit);
		UIEventListener.Get(PromoteButtom).onClick = OnClickDisplayUnit;
	}
	
	/// <summary>
	/// 展示单位
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnClickDisplayUnit(GameObject go){	
		// Opens the unit display dialog under the shop container for this unit's corpType.
		DefenseAttackUnitDialog.Create(container.gameObject, _unit.corpType, false);
	}
	
	private void OnUpdateUnit(int id){
		SetView(_data);
	}
	
	void OnDestroy(){
		Messenger.RemoveListener<int>("MSG_BATTLE_UNIT_UNLOCKED", OnUpdateUnit);
		Messenger.RemoveListener<int>("MSG_BATTLE_UNIT_UPGRADED", OnUpdateUnit);
	}
	
	/// <summary>
	/// 设定视图
	/// </summary>
	public void SetView(BattleTypeData data){
		_data = data;
		_unit = _data.battleUnit;
		
		lbName.text = _data.name;
		lbLevel.text = GameTools.GetText("Unit_level", _unit.level);
		thumbSprite.spriteName = _unit.thumbName;
		thumbSprite.MakePixelPerfect();
		lbDescription.text = _data.explain;
		
		// 取得解锁及未解锁的数量
		int unlockCount = _data.GetUnlockCount();
		int lockedCount = _data.GetLockedCount();
		
		if(_data.battleType == BattleType.Defense){
			objUnlock.SetActive(true);
			// For example, 2 unlocked and 3 locked shows "2/5".
			lbUnlockCount.text = string.Format("{0}/{1}", unlockCount, unlockCount + lockedCount);
			lbBtnUnlock.text = GameTools.GetText(unlockCount <= 0 ? "Unit_buy" : "Unit_get");
		}else{
			lbBtnUnlock.text = GameTools.GetText("Unit_unlock");
		}

		lbBtnUpgrade.text = GameTools.GetText("Unit_upgrade");

		// A failed condition takes precedence: the 6a6a6a tag is used when IsCanUnlock fails, and
		// the d92b36 tag only when conditions pass but resources fall short.
		if(!_data.IsCanUnlock()){	
			lbBtnUnlock.text = "[6a6a6a]" + lbBtnUnlock.text + "[-]";
		}else if(!_data.IsUnlockRes()){
			lbBtnUnlock.text = "[d92b36]" + lbBtnUnlock.text + "[-]";
		}
		// Upgrade text is also tagged as unavailable while no unit of this type is unlocked.
		if(!_data.IsCanUpgrade() || unlockCount == 0){
			lbBtnUpgrade.text = "[6a6a6a]" + lbBtnUpgrade.text + "[-]";
		}else if(!_data.IsUpgradeRes()){
			lbBtnUpgrade.text = "[d92b36]" + lbBtnUpgrade.text + "[-]";
		}
		
		// 是否是顶级
		if(_data.isMaxLevel){
			// At max level the text is replaced outright, so any color tag added above is dropped.
			lbBtnUpgrade.text = GameTools.GetText("Unit_leveltop");
		}
		
		// The unlock button shows while any unit is still locked, and the upgrade button hides
		// only at max level with none locked.
		btnUnlock.SetActive(lockedCount > 0);
		btnUpgrade.SetActive(!_data.isMaxLevel || lockedCount > 0);
		objUnitLocked.SetActive(!_data.IsCanUnlock());
		lbLockedCount.text = _data.centerLevel.ToString();
		
		// The max-level mark appears only when the unit is at max level and all of its units are
		// unlocked.
		upgradeMark.enabled = _data.isMaxLevel && lockedCount == 0;
		upgradeMark.color = DataCenter.Instance.player.color;
		
		// 升级受限解锁
		objUpLocked.SetActive(false);

		// With none unlocked the lock shows with blank text; otherwise a failed upgrade condition
		// shows the required building level.
		if(unlockCount == 0){
			objUpLocked.SetActive(true);
			lbCenterLimit.text = " ";						
		}else if(!_data.IsCanUpgrade()){
			objUpLocked.SetActive(true);
			lbCenterLimit.text = _data.battleUnit.buildingLevel.ToString();			
		}
		
		gameObject.SetActive(true);		
	}
	
	/// <summary>
	/// 解锁按钮被点击
	/// </summary>
	public void OnUnlockClick(){
		unitDlg.SetView(_data, UIBattleUnitDialog.DialogType.Unlock);
		
		Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", "BtnUnlock");		
	}
	
	/// <summary>
	/// 升级按钮被点击
	/// </summary>
	public void OnUpgradeClick(){
		// The dialog opens in Upgrade mode only when at least one unit is unlocked; otherwise a
		// tip is shown, and the guide message is sent either way.
		if(_data.GetUnlockCount() > 0){
			unitDlg.SetView(_data, UIBattleUnitDialog.DialogType.Upgrade);			
		}else{
			MessageTips.CreateWarningTips(GameTools.GetText("Unit_none"), null);
		}
		
		Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", "BtnUpgrade_List");		
	}
	
	/// <summary>
	/// 兵种被锁定点击
	/// </summary>
	public void OnUnitLockClick(){
		AudioController.Play("click_locked");
		MessageTips.CreateWarningTips(GameTools.GetText("Unit_limit", _data.centerLevel), null);
	}
	
	/// <summary>
	/// 兵种升级被锁点击
	/// </summary>
	public void OnUpLockClick(){
		AudioController.Play("click_locked");
		// Mirrors the two objUpLocked cases in SetView: the no-unit tip first, then the
		// building-level limit, with keys that differ for attack and defense.
		if(_data.GetUnlockCount() == 0){
			MessageTips.CreateWarningTips(GameTools.GetText("Unit_none"), null);
		}else if(!_data.IsCanUpgrade()){
			if(_data.battleType == BattleType.Attack){
				MessageTips.CreateWarningTips(GameTools.GetText("Attack_limit", _data.battleUnit.buildingLevel), null);
			}else{
				MessageTips.CreateWarningTips(GameTools.GetText("Defence_limit", _data.battleUnit.buildingLevel), null);
			}			
		}
	}    
    
    /// <summary>
    /// 已解锁数量点击
    /// </summary>
    public void OnCountClick()
    {
        AudioController.Play("check_volume");
        MessageTips.CreateWarningTips(GameTools.GetText("Unit_count", _data.GetUnlockCount()), null);
    }    
}
