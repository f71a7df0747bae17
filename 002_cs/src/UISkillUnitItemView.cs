/*
 * Shows one skill entry in the skill list. SetView fills the name, level, icon and description,
 * and chooses between the unlock and upgrade buttons. It colors button labels when resources or
 * rank fall short and shows a rank badge with stars while the skill is rank-locked. Clicks open
 * the shared detail dialog in Unlock, Upgrade or Promote mode. Every unlock or upgrade message
 * redraws the entry, whatever skill id it carries.
 */
using UnityEngine;
using dataconfig;

public class UISkillUnitItemView : MonoBehaviour
{
    public UILabel lbName;
    public UILabel lbLevel;
    public UISprite thumbSprite;
    public UILabel lbButton;
    public UILabel lbDescription;

    public GameObject objUnitLocked;
    public UILabel lbLockedCount;
    public UILabel lbCenterLimit;
    public UILabel lbBtnUnlock;
    public UILabel lbBtnUpgrade;
    public UISprite upgradeMark;
    public GameObject btnUnlock;
    public GameObject btnUpgrade;

    public UISkillUnitDialog unitDlg;
    public SkillsInstituteUI container;
    public GameObject PromoteButtom;

    SkillTypeData _data;
    PvpSkillData _unit;
    MerSelectionCardInrfoDialog mInfoDialog;

    void Start()
    {
        Messenger.AddListener<int>(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UNLOCKED, OnUpdateUnit);
        Messenger.AddListener<int>(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UPGRADED, OnUpdateUnit);
        // The promote button is wired in code, not by inspector event.
        UIEventListener.Get(PromoteButtom).onClick = OnClickDisplayUnit;
    }

    void OnClickDisplayUnit(GameObject go)
    {
        unitDlg.SetView(_data, UISkillUnitDialog.DialogType.Promote);
    }

    void OnUpdateUnit(int id)
    {
        // The id is ignored, so every entry redraws for any skill's unlock or upgrade.
        SetView(_data);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UNLOCKED, OnUpdateUnit);
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_BATTLE_SKILL_UNIT_UPGRADED, OnUpdateUnit);
    }

    public void SetView(SkillTypeData data)
    {
        _data = data;
        _unit = _data.skillUnit;
        // 技能的名字
        lbName.text = _data.pvpSkillInfo.name;
        // 技能界面技能的等级
        lbLevel.text = GameTools.GetText("Unit_level", _unit.level);
        // 技能的头像
        thumbSprite.spriteName = _data.skillIcon;

        thumbSprite.MakePixelPerfect();
        thumbSprite.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);

        //技能描述
        lbDescription.text = _data.description;

        // 升级标记
        upgradeMark.enabled = _data.isMaxLevel;
        upgradeMark.color = DataCenter.Instance.player.color;
        // 技能类型界面显示解锁还是升级按钮
        if (_data.instituteType == InstituteType.Skill)
        {
            lbBtnUnlock.text = GameTools.GetText("Unit_unlock");
        }
        else
        {
            lbBtnUnlock.text = GameTools.GetText("Unit_unlock");
        }
        lbBtnUpgrade.text = GameTools.GetText("Unit_upgrade");


        // 判断条件资源是否足够，进行转变颜色         
        {
            if (_data.IsUnlockRes())
            {
            }
            else
            {
                lbBtnUnlock.text = GameTools.GetText("Unit_unlock");
                // Marks the unlock label in the same color tag used for unaffordable costs.
                lbBtnUnlock.text = string.Format("[d92b36]{0}[-]", lbBtnUnlock.text);
            }
        }

        {
            if (_data.IsCanUnlockRank())
            {
            }
            else
            {
                // Rebuilds the label from the plain text, so a rank shortfall's [6a6a6a] tag
                // replaces the resource color set above.
                lbBtnUnlock.text = GameTools.GetText("Unit_unlock");
                lbBtnUnlock.text = string.Format("[6a6a6a]{0}[-]", lbBtnUnlock.text);
            }
        }

        {
            if (_data.IsUpgradeRes() && _data.Possession)
            {
            }
            else
            {
                // Marked when resources fall short or the skill is not yet owned.
                lbBtnUpgrade.text = string.Format("[d92b36]{0}[-]", lbBtnUpgrade.text);
            }
        }
        btnUnlock.SetActive(!_data.Possession);
        // 技能界面最大级别
        if (_data.Possession)
        {
            btnUpgrade.SetActive(!_data.isMaxLevel);
        }
        else
        {
            // Unowned skills still show the upgrade button. OnUpgradeClick answers it with a
            // warning instead of the dialog.
            btnUpgrade.SetActive(true);
            upgradeMark.enabled = false;
        }
        objUnitLocked.SetActive(!_data.IsCanUnlockRank());


        if (objUnitLocked.activeSelf)
        {
            
            objUnitLocked.GetComponent<UISprite>().spriteName = "Rank_" + _data.RankLevel;

            int showEnableStarNum = _data.StarLevel;

            // Expects children named star0 to star2. With StarLevel 2, star0 and star1 get alpha 1
            // and star2 alpha 0.
            for (int i = 0; i < 3; i++)
            {
                UISprite star = objUnitLocked.transform.FindChild("star" + i).GetComponent<UISprite>();
                star.alpha = showEnableStarNum <= i ? 0 : 1;
            }
        }
        gameObject.SetActive(true);
    }

    public void OnUnlockClick()
    {
        unitDlg.SetView(_data, UISkillUnitDialog.DialogType.Unlock);
    }

    // 技能界面的点击事件
    public void OnUpgradeClick()
    {
        // Only owned skills open the upgrade dialog.
        if (_data.Possession)
        {
            unitDlg.SetView(_data, UISkillUnitDialog.DialogType.Upgrade);
        }
        else
        {
            MessageTips.CreateWarningTips(GameTools.GetText("skill_limit_2"));// 技能未解锁，暂时无法升级
        }



    }

    public void OnUnitLockClick()
    {
        if (!_data.IsCanUnlockRank())
        {
            // Gives nothing when the rank requirement is met. The main rank and sub rank names are
            // joined into one format argument.
            MessageTips.CreateWarningTips(string.Format(GameTools.GetText("skill_limit_1"), GameTools.GetText("PvpMainRank_" + _data.RankLevel.ToString()) + GameTools.GetText("PvpSubRank_" + _data.StarLevel.ToString())));
        }
    }
}
