/*
 * Shows one skill's details in a popup with the buttons to unlock or upgrade it, or only its
 * description in the Promote view. SetView copies the skill's unit, skill info and shop entry from
 * a SkillTypeData into fields. It hides every button, then turns on the ones that fit the chosen
 * DialogType and fills their cost labels, with costs the player can't cover shown in red markup by
 * getLabelValue. A short coroutine then sizes each button background to its laid-out content.
 * Click handlers pass the request to the SkillTypeData and block repeat clicks for one second, and
 * Messenger notifications for the shown skill type either close the dialog or redraw it with an
 * effect. InitDialog must run before SetView or OnClose, because both use the stored container to
 * hide or show the parent screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;
using cs;
using dataconfig;

public class UISkillUnitDialog : MonoBehaviour
{
    /// <summary>
    /// Picks which branch of SetView runs: Unlock shows the two purchase buttons or a rank
    /// requirement, Upgrade shows two upgrade-cost buttons or the max-level mark, and Promote shows
    /// only the description and unit model.
    /// </summary>
    public enum DialogType
    {
        Unlock,
        Upgrade,
        Promote
    }

    public UILabel lbTitle;
    public UILabel lbLevel;
    public UILabel lbDescription;
    public UISprite iconSprite;
    public UILabel lbBtnGoldUnlock;
    public UILabel lbBtnDmdUnlock;
    public UILabel lbBtnUpgrade;
    public UILabel lbBtnUpgrade1;
    public UILabel lbUpgradeFactor;
    public UILabel lbUnlockFactor;
    public UISprite upgradeBack;
    public UISprite upgradeBack1;
    public UISprite unlockGoldBack;
    public UISprite unlockDmdBack;
    public GameObject objBtnUpgrade;
    public GameObject objBtnUpgrade1;
    public GameObject objBtnUnlockGold;
    public GameObject objBtnUnlockDmd;
    public GameObject objUpgradeFactor;
    public UISprite upgradeMark;
    public UILayoutGroup btnLayout;
    public UIUnlockEffectSkill unlockEffect;
    public GameObject upEffect;
    /// <summary>
    /// SetView is the only place that sets this and the three fields after it. The message
    /// callbacks compare incoming ids against _data.type.
    /// </summary>
    SkillTypeData _data;
    PvpSkillData _unit;
    PvpSkillInfo _unitSkill;
    shopPvp pvpSkillShop;
    DialogType _viewType;
    /// <summary>
    /// Click guard: any click handler sets it, EnableButton clears it one second later, and SetView
    /// and OnClose reset it.
    /// </summary>
    bool _isDoing;
    SkillsInstituteUI _container;
    DefenseAttackUnitMgr defenseAttackUnitMgr;
    public GameObject EffectOj;
    /// <summary>
    /// Listeners are added once, when the object first becomes active, and removed only in
    /// OnDestroy. They stay registered while OnClose keeps the dialog inactive.
    /// </summary>
    void Start()
    {
        // 监听单位解锁的消息
        Messenger.AddListener<int>(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UNLOCKED, OnUnlockUnit);
        // 监听单位升级的消息
        Messenger.AddListener<int>(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UPGRADED, OnUpgradeUnit);
    }

    // 单位解锁的消息的回调
    void OnUnlockUnit(int id)
    {
        // Reacts only when the unlocked id matches the shown skill type. It plays the unlock
        // effect for that skill, then closes the dialog and gives the screen back to the
        // container.
        if (id == _data.type)
        {
            unlockEffect.PlayEffect(_data);
            // 如果显示的单位刚好是被解锁的单位，不用显示解锁界面
            OnClose();
        }
    }

    // 单位升级的消息的回调
    void OnUpgradeUnit(int id)
    {
        if (id == _data.type)
        {
            // Redraws in the current view with isEffect true. In the Upgrade view this plays
            // EffectOj and skips the pop-in scale tween.
            SetView(_data, _viewType, true);
        }
    }

    /// <summary>
    /// Shows and plays the upgrade particle effect. It sets the render queue of each child particle
    /// material to 10000 so they draw after lower queues. Because sharedMaterial is changed, every
    /// renderer using those materials is affected.
    /// </summary>
    void PlayUpEffect()
    {
        upEffect.SetActive(true);
        upEffect.particleSystem.Play();

        foreach (ParticleSystem ps in upEffect.GetComponentsInChildren<ParticleSystem>())
        {
            ps.renderer.sharedMaterial.renderQueue = 10000;
        }
    }

    void OnDestroy()
    {
        // 注销监听的消息
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UNLOCKED, OnUnlockUnit);
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UPGRADED, OnUpgradeUnit);
    }

    // 跟界面绑定的信息的函数
    public void InitDialog(SkillsInstituteUI container)
    {
        // SetView hides this container and OnClose shows it again.
        _container = container;
    }
    /// <summary>
    /// Rebuilds the whole dialog from data for the given view. isEffect is true only when redrawing
    /// after an upgrade message, and it controls both the effect object and the opening tween.
    /// </summary>
    public void SetView(SkillTypeData data, DialogType view, bool isEffect = false)
    {
        _data = data;
        _unit = _data.skillUnit;
        _unitSkill = _data.pvpSkillInfo;
        pvpSkillShop = _data.pvpSkillShop;

        // 技能类型界面转到技能详情显示
        _viewType = view;
        {
            _isDoing = false;

            lbTitle.text = _data.name;
            // Builds the localized level text from the "Unit_level" key and the unit's current
            // level.
            lbLevel.text = GameTools.GetText("Unit_level", _unit.level);
            lbDescription.text = _data.description;
            iconSprite.spriteName = _data.skillIcon;
            iconSprite.MakePixelPerfect();
            iconSprite.transform.localScale = new UnityEngine.Vector3(1.4f, 1.4f, 1.4f);
            gameObject.SetActive(true);

            // Every button group is hidden first so nothing from the previous view stays visible.
            // Each case below turns on only its own buttons.
            objBtnUpgrade.SetActive(false);
            objBtnUpgrade1.SetActive(false);
            objBtnUnlockGold.SetActive(false);
            objBtnUnlockDmd.SetActive(false);
            objUpgradeFactor.SetActive(false);

            switch (_viewType)
            {
                case DialogType.Upgrade:
                    // 如果技能没有满级，显示升级资源按钮
                    if (!_data.isMaxLevel)
                    {
                        objBtnUpgrade.SetActive(true);
                        objBtnUpgrade1.SetActive(true);
                        objUpgradeFactor.SetActive(false);

                        lbBtnUpgrade.text = GameTools.GetText("skill_level_button1");
                        lbBtnUpgrade1.text = GameTools.GetText("skill_level_button2");

                        // This runs inside the not-max-level branch, so here it always hides the
                        // mark. The max-level branch below shows it.
                        upgradeMark.enabled = _data.isMaxLevel;
                        upgradeMark.color = DataCenter.Instance.player.color;

                        // 已拥有界面 升级的方式1
                        if (_unit.upgradeMode1.Count != 0)
                        {
                            UILabel lbBtnUpgradeGold = objBtnUpgrade.GetComponent<ButtonMallDisplay>().lbUpgradeGold;
                            UILabel lbBtnUpgradeStone = objBtnUpgrade.GetComponent<ButtonMallDisplay>().lbUpgradeStone;
                            UILabel lbBtnUpgradeSteel = objBtnUpgrade.GetComponent<ButtonMallDisplay>().lbUpgradeSteel;
                            UILabel lbBtnUpgradeDiamond = objBtnUpgrade.GetComponent<ButtonMallDisplay>().lbUpgradeDiamond;
                            UILabel lbBtnUpgradeHonor = objBtnUpgrade.GetComponent<ButtonMallDisplay>().lbUpgradeHonor;
                            UILayoutGroup uiContent = objBtnUpgrade.GetComponent<ButtonMallDisplay>().Content;


                            // All five cost rows (the label parents) are hidden first. The loop
                            // then turns on only the currencies listed in upgradeMode1.
                            lbBtnUpgradeGold.transform.parent.gameObject.SetActive(false);
                            lbBtnUpgradeStone.transform.parent.gameObject.SetActive(false);
                            lbBtnUpgradeSteel.transform.parent.gameObject.SetActive(false);
                            lbBtnUpgradeDiamond.transform.parent.gameObject.SetActive(false);
                            lbBtnUpgradeHonor.transform.parent.gameObject.SetActive(false);


                            for (int i = 0; i < _unit.upgradeMode1.Count; i++)
                            {
                                // Each entry is an underscore-separated string: part 1 is a
                                // currency code from 1 to 5 and part 2 is the amount. For example
                                // "a_2_500" turns on the gold row with 500, in red if the player
                                // has less than 500 gold. A code outside 1 to 5 leaves every row
                                // off for that entry.
                                string[] a_Types = _unit.upgradeMode1[i].Split('_');

                                if (a_Types.Length != 0)
                                {
                                    if (a_Types[1] == "1") //钻石
                                    {
                                        lbBtnUpgradeDiamond.transform.parent.gameObject.SetActive(true);
                                        lbBtnUpgradeDiamond.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Diamond);
                                    }
                                    else if (a_Types[1] == "2") //金币
                                    {
                                        lbBtnUpgradeGold.transform.parent.gameObject.SetActive(true);
                                        lbBtnUpgradeGold.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Gold);
                                    }
                                    else if (a_Types[1] == "3") //钢铁
                                    {
                                        lbBtnUpgradeSteel.transform.parent.gameObject.SetActive(true);
                                        lbBtnUpgradeSteel.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Steel);
                                    }
                                    else if (a_Types[1] == "4") //石油
                                    {
                                        lbBtnUpgradeStone.transform.parent.gameObject.SetActive(true);
                                        lbBtnUpgradeStone.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Stone);
                                    }
                                    else if (a_Types[1] == "5") //荣誉
                                    {
                                        lbBtnUpgradeHonor.transform.parent.gameObject.SetActive(true);                                
                                        lbBtnUpgradeHonor.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Honor);
                                    }                              
                                }
                            }

                            // Recenters the rows after some were turned on or off.
                            uiContent.SetCenter();
                        }
                        else // 没有升级的配置
                        {
                            objBtnUpgrade.SetActive(false);
                            // With no mode-1 configuration the first button stays hidden, and the
                            // outer layout is recentered so the remaining button sits in the
                            // middle.
                            btnLayout.SetCenter();
                        }

                        // 升级的方式2
                        if (_unit.upgradeMode2.Count != 0)
                        {
                            // Same steps as mode 1, but for the second upgrade button and
                            // upgradeMode2.
                            UILabel lbBtnUpgradeGold1 = objBtnUpgrade1.GetComponent<ButtonMallDisplay>().lbUpgradeGold;
                            UILabel lbBtnUpgradeStone1 = objBtnUpgrade1.GetComponent<ButtonMallDisplay>().lbUpgradeStone;
                            UILabel lbBtnUpgradeSteel1 = objBtnUpgrade1.GetComponent<ButtonMallDisplay>().lbUpgradeSteel;
                            UILabel lbBtnUpgradeDiamond1 = objBtnUpgrade1.GetComponent<ButtonMallDisplay>().lbUpgradeDiamond;
                            UILabel lbBtnUpgradeHonor1 = objBtnUpgrade1.GetComponent<ButtonMallDisplay>().lbUpgradeHonor;
                            UILayoutGroup uiContent1 = objBtnUpgrade1.GetComponent<ButtonMallDisplay>().Content;

                            lbBtnUpgradeGold1.transform.parent.gameObject.SetActive(false);
                            lbBtnUpgradeStone1.transform.parent.gameObject.SetActive(false);
                            lbBtnUpgradeSteel1.transform.parent.gameObject.SetActive(false);
                            lbBtnUpgradeDiamond1.transform.parent.gameObject.SetActive(false);
                            lbBtnUpgradeHonor1.transform.parent.gameObject.SetActive(false);

                            for (int i = 0; i < _unit.upgradeMode2.Count; i++)
                            {
                                string[] a_Types = _unit.upgradeMode2[i].Split('_');

                                if (a_Types.Length != 0)
                                {
                                    if (a_Types[1] == "1") //钻石
                                    {
                                        lbBtnUpgradeDiamond1.transform.parent.gameObject.SetActive(true);
                                        lbBtnUpgradeDiamond1.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Diamond);
                                    }
                                    else if (a_Types[1] == "2") //金币
                                    {
                                        lbBtnUpgradeGold1.transform.parent.gameObject.SetActive(true);
                                        lbBtnUpgradeGold1.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Gold);
                                    }
                                    else if (a_Types[1] == "3") //钢铁
                                    {
                                        lbBtnUpgradeSteel1.transform.parent.gameObject.SetActive(true);
                                        lbBtnUpgradeSteel1.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Steel);
                                    }
                                    else if (a_Types[1] == "4") //石油
                                    {
                                        lbBtnUpgradeStone1.transform.parent.gameObject.SetActive(true);
                                        lbBtnUpgradeStone1.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Stone);
                                    }
                                    else if (a_Types[1] == "5") //荣誉
                                    {
                                        lbBtnUpgradeHonor1.transform.parent.gameObject.SetActive(true);
                                        lbBtnUpgradeHonor1.text = getLabelValue(int.Parse(a_Types[2]), DataCenter.Instance.itemData.Honor);
                                    }
                                }
                            }

                            // Recenters the second button's cost rows after they were toggled.
                            uiContent1.SetCenter();
                        }

                        else //没有配置升级
                        {
                            objBtnUpgrade1.SetActive(false);
                            btnLayout.SetCenter();
                        }

                        //显示背景
                        StartCoroutine(DelaySecond(upgradeBack, upgradeBack1));
                        
                    }
                    else
                    {
                        // At max level both upgrade buttons stay hidden and the upgrade mark is
                        // shown in the player's color.
                        objBtnUpgrade.SetActive(false);
                        objBtnUpgrade1.SetActive(false);
                        objUpgradeFactor.SetActive(false);
                        btnLayout.SetCenter();
                        upgradeMark.enabled = _data.isMaxLevel;
                        upgradeMark.color = DataCenter.Instance.player.color;                   
                    }

                    lbDescription.gameObject.SetActive(true);
                    defenseAttackUnitMgr = GameKernel.Get<DefenseAttackUnitMgr>();
                    // EffectOj plays only on an effect redraw. Otherwise it is hidden so an
                    // earlier play does not stay visible.
                    if (isEffect)
                    {
                        EffectOj.SetActive(true);
                        EffectOj.particleSystem.Play();
                    }
                    else
                    {
                        EffectOj.SetActive(false);
                    }
                    // Asks the manager to show the unit model for this type and level under the
                    // given hierarchy path. The Upgrade view passes isEffect and true, while the
                    // Unlock and Promote views pass false and false.
                    defenseAttackUnitMgr.ShowUnitInfoSystemOb(_data.type, _data.level, @"SkillsInstituteUI(Clone)/UnitShopCamera/AnchorCenter/BattleUnitDialog/Dlaog", isEffect, true);//升级

                    break;
                
                #region 解锁技能界面

                //解锁技能的两种方式
                case DialogType.Unlock:   
                    // Both unlock buttons start visible. The currency checks and the getWay rules
                    // below may hide them again.
                    objBtnUnlockGold.SetActive(true);
                    objBtnUnlockDmd.SetActive(true);

                    lbBtnGoldUnlock.text = GameTools.GetText("skill_get_button1");
                    lbBtnDmdUnlock.text = GameTools.GetText("skill_get_button2");

                    // Set active here so that the activeSelf check after the button setup always
                    // passes in this view.
                    objUpgradeFactor.SetActive(true);
                    EffectOj.SetActive(false);

                    upgradeMark.enabled = false;
                    upgradeMark.color = DataCenter.Instance.player.color;

                    //第一种解锁的方式
                    if (!string.IsNullOrEmpty(pvpSkillShop.currency))
                    {
                        // The first unlock button uses only its Honor and Diamond rows. Currency
                        // "HO" shows price against Honor and "HD" shows it against Diamond, and
                        // any other string leaves both rows hidden.
                        UILabel lbBtnUpgradeDiamond = objBtnUnlockGold.GetComponent<ButtonMallDisplay>().lbUpgradeDiamond;
                        UILabel lbBtnUpgradeHonor = objBtnUnlockGold.GetComponent<ButtonMallDisplay>().lbUpgradeHonor;
                        UILayoutGroup uiContent = objBtnUnlockGold.GetComponent<ButtonMallDisplay>().Content;

                        lbBtnUpgradeDiamond.transform.parent.gameObject.SetActive(false);
                        lbBtnUpgradeHonor.transform.parent.gameObject.SetActive(false);

                        if (pvpSkillShop.currency.Length != 0)
                        {
                            if (pvpSkillShop.currency == "HO") //荣誉值
                            {
                                lbBtnUpgradeHonor.transform.parent.gameObject.SetActive(true);
                                lbBtnUpgradeHonor.text = getLabelValue(pvpSkillShop.price, DataCenter.Instance.itemData.Honor);
                            }
                            if (pvpSkillShop.currency == "HD") //钻石
                            {
                                lbBtnUpgradeDiamond.transform.parent.gameObject.SetActive(true);
                                lbBtnUpgradeDiamond.text = getLabelValue(pvpSkillShop.price, DataCenter.Instance.itemData.Diamond);
                            }
                        }
                        uiContent.SetCenter();
                    }
                    else
                    {
                        objBtnUnlockGold.SetActive(false);
                        btnLayout.SetCenter();
                    }


                    //第二种解锁的方式
                    if (!string.IsNullOrEmpty(pvpSkillShop.currency2))
                    {
                        // Same as the first method, but for the second button, using currency2 and
                        // price2.
                        UILabel lbBtnUpgradeDiamond = objBtnUnlockDmd.GetComponent<ButtonMallDisplay>().lbUpgradeDiamond;
                        UILabel lbBtnUpgradeHonor = objBtnUnlockDmd.GetComponent<ButtonMallDisplay>().lbUpgradeHonor;
                        UILayoutGroup uiContent = objBtnUnlockDmd.GetComponent<ButtonMallDisplay>().Content;

                        lbBtnUpgradeDiamond.transform.parent.gameObject.SetActive(false);
                        lbBtnUpgradeHonor.transform.parent.gameObject.SetActive(false);

                        if (pvpSkillShop.currency2.Length != 0)
                        {
                            if (pvpSkillShop.currency2 == "HO") //荣誉值
                            {
                                lbBtnUpgradeHonor.transform.parent.gameObject.SetActive(true);
                                lbBtnUpgradeHonor.text = getLabelValue(pvpSkillShop.price2, DataCenter.Instance.itemData.Honor);
                            }
                            if (pvpSkillShop.currency2 == "HD") //钻石
                            {
                                lbBtnUpgradeDiamond.transform.parent.gameObject.SetActive(true);
                                lbBtnUpgradeDiamond.text = getLabelValue(pvpSkillShop.price2, DataCenter.Instance.itemData.Diamond);
                            }
                        }
                        uiContent.SetCenter();
                    }
                    else
                    {
                        objBtnUnlockDmd.SetActive(false);
                        btnLayout.SetCenter();
                    }

                    //显示背景
                    StartCoroutine(DelaySecond(unlockGoldBack, unlockDmdBack));

                        // getWay 2 is a rank requirement. If the rank is not reached, the limit
                        // text names the required rank and sub-rank and both buttons are hidden;
                        // if it is reached, the buttons follow their currencies and the
                        // requirement line is hidden. getWay 3 always shows the limit2 text and
                        // hides both buttons, whatever the rank. Any other value shows buttons by
                        // currency alone.
                        if (objUpgradeFactor.activeSelf)
                        {
                            //需要等级的话
                            if (_data.pvpSkillUnlock.getWay == 2)
                            {
                                if (!_data.IsCanUnlockRank())
                                {
                                    // The rank and sub-rank names are localized from the
                                    // "PvpMainRank_" and "PvpSubRank_" keys and wrapped in the
                                    // same red markup used for costs the player can't cover.
                                    lbUnlockFactor.text = string.Format(GameTools.GetText("skill_get_limit1"), "[d92b36]" + GameTools.GetText("PvpMainRank_" + _data.RankLevel.ToString()) + "[-]", "[d92b36]" + GameTools.GetText("PvpSubRank_" + _data.StarLevel.ToString()) + "[-]");
                                    
                                    objBtnUnlockGold.SetActive(false);
                                    objBtnUnlockDmd.SetActive(false);
                                }
                                //否则
                                else
                                {
                                    // Button visibility is worked out again from the currency
                                    // strings. This gives the same result as the IsNullOrEmpty
                                    // branches above.
                                    objBtnUnlockGold.SetActive(!string.IsNullOrEmpty(pvpSkillShop.currency));
                                    objBtnUnlockDmd.SetActive(!string.IsNullOrEmpty(pvpSkillShop.currency2));
                                    objUpgradeFactor.SetActive(false);
                                }
                            }
                            else if (_data.pvpSkillUnlock.getWay == 3)
                            {
                                objUpgradeFactor.SetActive(true);
                                lbUnlockFactor.text = string.Format(GameTools.GetText("skill_get_limit2"), "[d92b36]" + GameTools.GetText("PvpMainRank_" + _data.RankLevel.ToString()) + "[-]", "[d92b36]" + GameTools.GetText("PvpSubRank_" + _data.StarLevel.ToString()) + "[-]");
                                objBtnUnlockGold.SetActive(false);
                                objBtnUnlockDmd.SetActive(false);
                            }
                            else
                            {
                                objBtnUnlockGold.SetActive(!string.IsNullOrEmpty(pvpSkillShop.currency));
                                objBtnUnlockDmd.SetActive(!string.IsNullOrEmpty(pvpSkillShop.currency2));
                                objUpgradeFactor.SetActive(false);
                            }
                        }
                        lbDescription.gameObject.SetActive(true);
                    
                    // The description was already set near the top of SetView, so this assignment
                    // only repeats it.
                    lbDescription.text = _data.description;
                    //并且点击单位形象的时候可以看add多单位的详细情况
                    defenseAttackUnitMgr = GameKernel.Get<DefenseAttackUnitMgr>();
                    // The unlock view shows the model with no effect and with the last flag false.
                    defenseAttackUnitMgr.ShowUnitInfoSystemOb(_data.type, _data.level, @"SkillsInstituteUI(Clone)/UnitShopCamera/AnchorCenter/BattleUnitDialog/Dlaog", false, false);//解锁技能的情况
                  
                       break;
                #endregion

                #region 
                // Promote hides both unlock buttons and the requirement line. The upgrade buttons
                // are already hidden from the top of SetView, so this view offers no purchase
                // action.
                case DialogType.Promote:
                    objBtnUnlockGold.SetActive(false);
                    objBtnUnlockDmd.SetActive(false);

                    // The unlock button labels are filled in even though both unlock buttons are
                    // hidden in this view.
                    lbBtnGoldUnlock.text = GameTools.GetText("skill_get_button1");
                    lbBtnDmdUnlock.text = GameTools.GetText("skill_get_button2");

                    objUpgradeFactor.SetActive(false);
                    EffectOj.SetActive(false);

                    //技能描述
                    lbDescription.gameObject.SetActive(true);
                    lbDescription.text = _data.description;
                    //并且点击单位形象的时候可以看add多单位的详细情况
                    defenseAttackUnitMgr = GameKernel.Get<DefenseAttackUnitMgr>();
                    defenseAttackUnitMgr.ShowUnitInfoSystemOb(_data.type, _data.level, @"SkillsInstituteUI(Clone)/UnitShopCamera/AnchorCenter/BattleUnitDialog/Dlaog", false, false);//解锁技能的情况
                    break;
		#endregion

            }//switch(_viewType)结束

            // Runs for every view once the dialog is built, so the dialog replaces the parent
            // screen until OnClose.
            _container.SetVisible(false);
            if(!isEffect)
            {
                // Pop-in: the dialog starts at 0.8 scale and tweens to 1 over 0.1 s. The added
                // curve key (time 0.8, value 1.2) gives a short overshoot. An effect redraw skips
                // this so the open dialog does not pop again.
                transform.localScale = UnityEngine.Vector3.one * 0.8f;
                TweenScale.Begin(gameObject, 0.1f, UnityEngine.Vector3.one).animationCurve.AddKey(0.8f, 1.2f);
            }
            
        }
    }
    /// <summary>
    /// Waits 0.1 s so the button layouts have updated before their bounds are measured, then sizes
    /// both backgrounds.
    /// </summary>
    IEnumerator DelaySecond(UISprite sprite1, UISprite sprite2)
    {
        yield return new WaitForSeconds(0.1f);
        SetBtnLayout(sprite1);
        SetBtnLayout(sprite2);
    }
    /// <summary>
    /// Turns on the sprite's parent, centers the first layout group found under it and measures it.
    /// Content wider than 20 sets the background width to the content width plus 60, so 140 gives
    /// 200. Narrower content, or no layout group, hides that parent again.
    /// </summary>
    void SetBtnLayout(UISprite back)
    {
        back.transform.parent.gameObject.SetActive(true);
        UILayoutGroup btnLayout1 = back.transform.parent.GetComponentInChildren<UILayoutGroup>();
        if (btnLayout1 != null)
        {
            btnLayout1.SetCenter();
            Bounds bounds = btnLayout1.GetBounds();
            if (bounds.size.x > 20)
            {
                back.transform.parent.gameObject.SetActive(true);
                back.width = (int)bounds.size.x + 60;
            }
            else
            {
                back.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            back.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Formats a cost and colors it red when the player holds less than needed. For example, need
    /// 500 with 300 held gives "[d92b36]"+Format(500)+"[-]", while exactly 500 held counts as
    /// enough and stays plain.
    /// </summary>
    string getLabelValue(int needValue ,int hasValue)
    {
        if (hasValue < needValue)
        {
            return string.Format("[d92b36]{0}[-]", GameTools.Format(needValue));
        }
        else
        {
            return GameTools.Format(needValue);
        }
    }
    //退出
    public void OnClose()
    {
        // Also reached from OnUnlockUnit. It shows the container again, clears the click guard and
        // hides the dialog.
        _container.SetVisible(true);
        _isDoing = false;
        gameObject.SetActive(false);
    }
    public void OnHOUnlockClick()
    {
        // Ignores clicks until EnableButton runs. The result comes back through the unlock
        // message, not through this call.
        if (_isDoing)
            return;
        // Unlock request paid in the HO currency. The guard is set only after DoUnlock returns.
        _data.DoUnlock(EnmCurrencyType.HO);
        _isDoing = true;
        Invoke("EnableButton", 1.0f);

    }
    public void OnDmdUnlockClick()
    {
        if (_isDoing)
            return;

        // Unlock request paid in diamonds, with the same one-second guard.
        _data.DoUnlock(EnmCurrencyType.DIAMOND);
        _isDoing = true;
        Invoke("EnableButton", 1.0f);

    }
    public void OnUpgradeClick()
    {
        if (_isDoing)
            return;
        // Asks for an upgrade using configuration mode 1, which matches the upgradeMode1 costs
        // shown on the first button.
        _data.DoUpgrade(1);

        _isDoing = true;
        Invoke("EnableButton", 1.0f);

    }    
    // 升级按钮的点击事件
    public void OnUpgradeClick2()
    {
        if (_isDoing)
            return;
        // Asks for an upgrade using mode 2, which matches the upgradeMode2 costs on the second
        // button.
        _data.DoUpgrade(2);

        _isDoing = true;
        Invoke("EnableButton", 1.0f);

    }
    /// <summary>
    /// Called by name through Invoke, so renaming this method stops the guard from clearing.
    /// </summary>
    void EnableButton()
    {
        _isDoing = false;
    }
    // 解锁界面显示当前拥有的个数
    public void OnCountClick()
    {
        // Shows a warning tip with the localized "Unit_count" text and the value from
        // GetUnlockCount.
        MessageTips.CreateWarningTips(GameTools.GetText("Unit_count", _data.GetUnlockCount()));
    }
}
