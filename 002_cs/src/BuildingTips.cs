/*
 * Shows a marker over a building when there is something to do there: unit research for attack or
 * defence, a skill to upgrade, or a building upgrade that BuildingsManager reports as possible.
 * SetData supplies the building that every check reads. Each subscribed message (item, level,
 * unit, skill or building-upgrade changes) reruns CheckTipsStatus and ignores its arguments. The
 * chosen status picks which of the two marker objects is shown and which action OnClick performs.
 * Update runs the shown marker's MovieClipBehaviour only while its renderer is visible.
 */
using UnityEngine;
using dataconfig;

public class BuildingTips : MonoBehaviour
{
    public enum TipsStatus
    {
        None,
        Attack,
        Defense,
        Skill,
        Building,
    }

    public GameObject soldierAndSkillTips;
    public GameObject buildingUpgradeTips;

    /// <summary>
    /// Last result of CheckTipsStatus, which OnClick acts on.
    /// </summary>
    TipsStatus _status;
    BuildingData _data;
    /// <summary>
    /// Movie clip on the visible marker, or null when none is shown.
    /// </summary>
    MovieClipBehaviour _currentMc = null;

    void Awake()
    {
        Messenger.AddListener<int, int, int>("MSG_DATACENTER_ITEM_CHANGED", OnPlayerItemChanged);
        Messenger.AddListener<int>("MSG_DATACENTER_LEVEL_CHANGED", OnPlayerLevelChanged);
        Messenger.AddListener<int>("MSG_BATTLE_UNIT_UNLOCKED",OnUnitUnlocked);
        Messenger.AddListener<int>("MSG_BATTLE_UNIT_UPGRADED", OnUnitUpgraded);
        Messenger.AddListener("MSG_BATTLE_SKILL_DATA_COMPLETE", OnSkillDataComplete);
        Messenger.AddListener<int>("MSG_BATTLE_SKILL_UNIT_UNLOCKED",OnSkillUnlocked);
        Messenger.AddListener<int>("MSG_BATTLE_SKILL_UNIT_UPGRADED",OnSkillUpgraded);
        // Each listener here is removed in OnDestroy with the same message name and type
        // arguments.
        Messenger.AddListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", OnBuildingUpgraded);

        buildingUpgradeTips.SetActive(false);
        soldierAndSkillTips.SetActive(false);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int, int, int>("MSG_DATACENTER_ITEM_CHANGED", OnPlayerItemChanged);
        Messenger.RemoveListener<int>("MSG_DATACENTER_LEVEL_CHANGED", OnPlayerLevelChanged);
        Messenger.RemoveListener<int>("MSG_BATTLE_UNIT_UNLOCKED", OnUnitUnlocked);
        Messenger.RemoveListener<int>("MSG_BATTLE_UNIT_UPGRADED", OnUnitUpgraded);
        Messenger.RemoveListener("MSG_BATTLE_SKILL_DATA_COMPLETE", OnSkillDataComplete);
        Messenger.RemoveListener<int>("MSG_BATTLE_SKILL_UNIT_UNLOCKED", OnSkillUnlocked);
        Messenger.RemoveListener<int>("MSG_BATTLE_SKILL_UNIT_UPGRADED", OnSkillUpgraded);
        Messenger.RemoveListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", OnBuildingUpgraded);
    }

    void OnPlayerItemChanged(int s1, int s2, int s3)
    {
        CheckTipsStatus();
    }

    void OnPlayerLevelChanged(int s1)
    {
        CheckTipsStatus();
    }

    void OnUnitUnlocked(int s1)
    {
        CheckTipsStatus();
    }

    void OnUnitUpgraded(int s1)
    {
        CheckTipsStatus();
    }

    void OnSkillUnlocked(int s1)
    {
        CheckTipsStatus();
    }

    void OnSkillUpgraded(int s1)
    {
        CheckTipsStatus();
    }
    void OnSkillDataComplete()
    {
        CheckTipsStatus();
    }

    void OnBuildingUpgraded(int s1, UpgradeStatus stu)
    {
        CheckTipsStatus();
    }

    void Update()
    {
        if (_currentMc != null && _currentMc.renderer != null)
        {
            // Turning the clip off while its renderer is off-screen stops it animating; it runs
            // again once isVisible is true.
            _currentMc.enabled = _currentMc.renderer.isVisible;
        }
    }

    public void SetData(BuildingData data)
    {
        _data = data;
        CheckTipsStatus();
    }

    private void CheckTipsStatus()
    {
        // The checks run in a fixed priority: attack research, defence research, skill institute,
        // then building upgrade. The first that applies wins, so a research building with pending
        // units shows the research marker even when it could also upgrade.
        BuildingType type = (BuildingType)_data.config.type;
        UIBattleUnitManager uiunit = Framework.GameKernel.Get<UIBattleUnitManager>();
        //如果是军营设施，则
        if (type == BuildingType.AttackStudy && uiunit.HasUnitNeedUpdate(BattleType.Attack))
        {
            _status = TipsStatus.Attack;
            SetTipsView(1);
            return;
        }

        //如果是防御设施，则
        if (type == BuildingType.DefenceStudy && uiunit.HasUnitNeedUpdate(BattleType.Defense))
        {
            _status = TipsStatus.Defense;
            SetTipsView(1);
            return;
        }
        SkillsInstituteManager skillInsManager = Framework.GameKernel.Get<SkillsInstituteManager>();
        //是技能研究所，有需要升级的技能显示
        if (type == BuildingType.SkillInstitute && skillInsManager.HasUnitNeedUpdate())
        {
            _status = TipsStatus.Skill;
            SetTipsView(1);
            return;
        }

        BuildingsManager bldmgr = Framework.GameKernel.Get<BuildingsManager>();
        //如果金币资源足够
        if (bldmgr.IsCanUpgrade(_data))
        {
            _status = TipsStatus.Building;
            SetTipsView(2);
            return;
        }

        _status = TipsStatus.None;
        SetTipsView(0);
    }

    public void OnClick()
    {
        // None does nothing; Building opens the upgrade view of the building dialog.
        switch (_status)
        {
            case TipsStatus.Attack:
                {
                    //点击攻击研究科
                    Framework.GameKernel.Get<UIBattleUnitManager>().ShowBattleUnitShop(BattleType.Attack);
                }
                break;
            case TipsStatus.Defense:
                {//点击防御研究科
                    Framework.GameKernel.Get<UIBattleUnitManager>().ShowBattleUnitShop(BattleType.Defense);
                }
                break;
            case TipsStatus.Skill:
                {//点击技能研究院
                    Framework.GameKernel.Get<SkillsInstituteManager>().ShowBattleUnitShop(InstituteType.Skill);
                }
                break;
            case TipsStatus.Building:
                BuildingsManager.SelectAndShowBuildingDlg(_data, BuildingDialog.ViewType.UpgradeInfo);
                break;
        }
    }

    void SetTipsView(int tips = 0)
    {
        // 1 shows the soldier and skill marker, 2 shows the upgrade marker, and any other value
        // hides both.
        soldierAndSkillTips.SetActive(tips == 1);
        buildingUpgradeTips.SetActive(tips == 2);

        switch (tips)
        {
            case 1:
                _currentMc = soldierAndSkillTips.GetComponent<MovieClipBehaviour>();
                break;
            case 2:
                _currentMc = buildingUpgradeTips.GetComponent<MovieClipBehaviour>();
                break;
            default:
                _currentMc = null;
                break;
        }
    }

    /// <summary>
    /// Instantiates the tips prefab under parent, with local position and scale reset so it sits on
    /// the parent's origin.
    /// </summary>
    public static BuildingTips Create(Transform parent)
    {
        GameObject go = GameObjectExtension.Instantiate("Macro3/BuildingTips", Vector3.zero, Quaternion.identity);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go.GetComponent<BuildingTips>();
    }
}
