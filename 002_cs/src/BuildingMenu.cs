/*
 * A pop-up menu of action buttons placed over the building held in
 * BuildingsManager.currentBuilding. UpdateMenu is the central refresh: it shows or hides the menu,
 * chooses which buttons appear and then fills in the name label and the speed-up icons. Update
 * clears the selection when a press hits no Building-tagged collider. Messenger listeners refresh
 * the menu when the shown building changes or the map is shown again. Button handlers open dialogs
 * or start acceleration, then close the menu with UpdateMenu(false). Create builds it from a
 * Resources prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dataconfig;
using cs;

public class BuildingMenu : MonoBehaviour
{
    public UISprite background;
    public UILabel lbName;
    //按钮排列顺序：升级、信息、加速、学习、兵团（兵团难确认）
    public GameObject[] lstBtnItems;
    public UISprite spriteIcon, spriteFree;

    public GameObject speedUpAnim;

    public Transform btnContainer;

    /// <summary>
    /// The property looks up the manager again on every access instead of caching it.
    /// </summary>
    public BuildingsManager mgrBuildings { get { return MapController.Instance.GetManager<BuildingsManager>(); } }
    Camera uiCamera;
    Camera mainCamera;

    bool _isDisplay;
    bool _isPlaySpeedupAnim;

    private bool _EnableMenu = true;

    public bool EnableMenu
    {
        get { return _EnableMenu; }
        set { _EnableMenu = value; }
    }

    void Awake()
    {
        uiCamera = LevelCreation.Instance.UICameraObject.GetComponent<Camera>();
        mainCamera = Camera.main;
        _isDisplay = false;
        spriteIcon.gameObject.SetActive(false);
        spriteFree.gameObject.SetActive(false);

        // Both listeners registered here are removed in OnDestroy.
        Messenger.AddListener<int>("MSG_BUILDING_UPDATE", onUpdateHandler);
        Messenger.AddListener<bool>("MSG_CREATEMAP_SHOWED", onCreationMap);
    }

    void Update()
    {
        // Outside clicks are checked only while the menu is displayed and enabled.
        if (!_isDisplay)
        {
            return;
        }

        if (!_EnableMenu)
        {
            return;
        }

        if ( InputsManager.Instance.GetMouseDown() || InputsManager.Instance.GetInputCount() > 0)
        {
            // The same screen point is cast from both the UI camera and the main camera. The
            // selection is cleared only if neither ray hits an object tagged Building.
            Ray uiRay = uiCamera.ScreenPointToRay((Vector3)InputsManager.Instance.InputScreen0.Position);
            Ray mainRay = mainCamera.ScreenPointToRay((Vector3)InputsManager.Instance.InputScreen0.Position);

            RaycastHit uiHit;
            Physics.Raycast(uiRay, out uiHit);
            RaycastHit mainHit;
            Physics.Raycast(mainRay, out mainHit);

            if ((uiHit.transform == null || !uiHit.transform.CompareTag("Building")) &&
                 (mainHit.transform == null || !mainHit.transform.CompareTag("Building")))
            {
                //关闭菜单
                mgrBuildings.currentBuilding = null;
            }
        }

        // While the building is accelerating, the speed-up button is swapped for its animation
        // every frame.
        if (_isPlaySpeedupAnim)
        {
            PlaySpeedupAnim();
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MSG_BUILDING_UPDATE", onUpdateHandler);
        Messenger.RemoveListener<bool>("MSG_CREATEMAP_SHOWED", onCreationMap);
    }

    //对菜单进行刷新
    public void UpdateMenu(bool visible = true)
    {
        BuildingBehavior building = mgrBuildings.currentBuilding;
        // The menu is displayed only when a building is selected and visible is true.
        _isDisplay = building != null ? visible : false;

        if (_isDisplay)
        {
            //根据当前选择的建筑，刷新菜单信息
            transform.parent = building.transform.parent;
            transform.position = building.anchoParent.position;
            transform.localScale = Vector3.one;
            gameObject.SetActive(true);
            building.UpdateSpeedupEffect(false);

            if (Camera.main != null)
            {
                // The button scale follows the camera zoom. An orthographic size of 1 gives 1 ×
                // Lerp(0.7, 1.3, 0.6) = 1.06. A size of 2.5 or more makes the factor 0.7, giving
                // 1.75 at 2.5.
                Vector3 v3 = Vector3.one * Camera.main.orthographicSize * Mathf.Lerp(0.7f, 1.3f, 1 - Camera.main.orthographicSize / 2.5f);
                btnContainer.localScale = v3;
                lbName.transform.localScale = v3;
            }

            //将按钮都隐藏
            int len = lstBtnItems.Length;
            for (int i = 0; i < len; i++)
            {
                // All buttons start hidden; showAnimation re-enables only those in the option
                // list.
                lstBtnItems[i].SetActive(false);
            }

            // Coroutines can only run on an active object, so an inactive menu gets no show or
            // hide animation.
            if (gameObject.activeInHierarchy)
            {
                //按指定顺序显示按钮
                if (mgrBuildings.BuildingMenuInGuideMode == 0)
                {
                    if (MapController.Instance.enterCreationType != MapController.EnumCreationType.CheckOtherPlayer)
                    {
                        StartCoroutine(showAnimation(building.GetOptions()));
                    }
                    else
                    {
                        // When viewing another player's map, one default option is passed. Its
                        // value 0 selects the first entry of lstBtnItems.
                        StartCoroutine(showAnimation(new BuildingOption[1]));
                    }
                }
                else if (mgrBuildings.BuildingMenuInGuideMode == 1)
                {
                    StartCoroutine(showAnimation(building.GetGuideOptions()));
                }
                else if (mgrBuildings.BuildingMenuInGuideMode == 2)
                {
                    StartCoroutine(showAnimation(building.GetEmptyOptions()));
                }
            }
        }
        else
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(hideAnimation());
            }
        }

        // The speed-up animation is reset first. setBuildingContent then turns it on again if the
        // building is still accelerating.
        ResetSpeedupAnim();
        setBuildingContent();
    }

    public void setBuildingContent()
    {
        if (_isDisplay)
        {
            BuildingData data = mgrBuildings.currentBuilding.buildingData;

            //更改等级颜色，显示联盟信息
            Color lvColor = ColorTool.GetColorFromIndex(MapController.Instance.GetColorIndex());
            lbName.text = string.Format(GameTools.GetText("building280"), data.name, GameTools.GetString(lvColor), data.level);
            lbName.transform.localPosition = new Vector3(0, 160, 0);
            lbName.gameObject.SetActive(true);

            //对升级加速处理
            spriteIcon.gameObject.SetActive(false);
            spriteFree.gameObject.SetActive(false);
            if (data.UpProgress != null)
            {
                // The name is raised from 160 to 230 to leave room for the speed-up cost icons.
                lbName.transform.localPosition = new Vector3(0, 230, 0);

                //获得升级时间
                int time = 0;
                if (data.UpProgress != null)
                {
                    time = AccelerateFormule.GetDiamondByFormule((int)data.UpProgress.m_curSec, AccelerateFormule.FormuleType.BuildingUpgrade);
                }

                // A diamond cost of zero or less shows the free sprite instead of the diamond
                // icon.
                bool needFree = time <= 0;
                //免费加速为免费图片
                spriteIcon.gameObject.SetActive(!needFree);
                spriteFree.gameObject.SetActive(needFree);
            }

            _isPlaySpeedupAnim = data.accProgress != null;
        }
        else
        {
            lbName.gameObject.SetActive(false);
        }
    }

    #region 按钮升级加速使用此函数来处理动画
    //建筑弹出动画，需要依次缩放至指定位置
    IEnumerator showAnimation(params BuildingOption[] options)
    {
        //根据传入的按钮数，改变背景图
        if (options.Length > 0)
        {
            background.gameObject.SetActive(true);
            //控制按钮数来配置背景
            background.spriteName = string.Format("building_menu_{0}", options.Length);
            background.MakePixelPerfect();
        }
        else
        {
            background.gameObject.SetActive(false);
        }

        int len = lstBtnItems.Length;
        int lenOpt = options.Length;
        //根据枚举按顺序将对应按钮加入
        for (int i = 0; i < len; i++)
        {
            for (int j = 0; j < lenOpt; j++)
            {
                GameObject objItem = lstBtnItems[i];
                // A button is shown when its index in lstBtnItems appears in the options. Its slot
                // position comes from j, its place in the options array, while the reveal order
                // follows the button index.
                if (i == (int)options[j])
                {
                    objItem.SetActive(true);
                    TweenAlpha.Begin(objItem, 0, 0);
                    TweenAlpha.Begin(objItem, 0.1f, 1);

                    Vector3 targetPos = getTargetPos(j, lenOpt - 1);
                    // Each shown button starts at 60% of its slot offset. It then moves out and
                    // fades in over 0.1 seconds, with a 0.05 second gap between buttons.
                    objItem.transform.localPosition = targetPos * 0.6f;
                    TweenPosition.Begin(objItem, 0.1f, targetPos);

                    //需要等待上一动画执行完毕
                    yield return new WaitForSeconds(0.05f);
                    break;
                }
                else
                {
                    objItem.SetActive(false);
                }
            }
        }

        //发送菜单出现的消息，用于完成引导
        if (mgrBuildings.currentBuilding != null)
        {
            // Sent only after every button has been revealed.
            Messenger.Broadcast<int>("MSG_BUILDINGMENU_POPOUT", mgrBuildings.currentBuilding.buildingData.id);
        }

        yield return 0;
    }

    //建筑隐藏动画，需要依次缩小至隐藏
    IEnumerator hideAnimation()
    {
        int len = lstBtnItems.Length;
        //从尾到头按顺序隐藏
        for (int i = len - 1; i >= 0; i--)
        {
            GameObject objItem = lstBtnItems[i];
            if (objItem.activeSelf)
            {
                TweenAlpha.Begin(objItem, 0.1f, 0);
                // Buttons are retracted from last to first. Each one fades and shrinks toward 60%
                // of its position before it is deactivated.
                TweenPosition.Begin(objItem, 0.1f, objItem.transform.localPosition * 0.6f);

                //需要等待上一动画执行完毕
                yield return new WaitForSeconds(0.03f);
                objItem.SetActive(false);
            }
        }

        background.gameObject.SetActive(false);
        // The menu deactivates itself only after every button has been hidden. The take-back
        // message is sent before the coroutine stops.
        gameObject.SetActive(false);
        Messenger.Broadcast("MSG_BUILDINGMENU_TAKEBACK");

        yield return 0;
    }

    Vector3 getTargetPos(int index, int length)
    {
        // length is the last slot index. For three options (length 2), total is 100, so the slots
        // are x = -100, 0 and 100 with y = -85, -110 and -85, an arc that is lowest in the middle.
        // A single option has total 0, and the guard places it at (0, -110).
        float total = length * 100 * 0.5f;
        float x = -total + index * 100;
        float y = Mathf.Lerp(-110, -85, total == 0 ? 0 : Mathf.Abs(x) / total);

        return new Vector3(x, y, 0);
    }

    void onUpdateHandler(int id)
    {
        BuildingBehavior building = mgrBuildings.currentBuilding;

        // The menu refreshes only if the updated building is the one currently shown.
        if (_isDisplay && building != null && building.buildingData.id == id)
        {
            UpdateMenu(true);
        }
    }

    void onCreationMap(bool isShow)
    {
        // The menu is shown again when the map is shown and a building is still selected.
        if (isShow && mgrBuildings.currentBuilding != null)
        {
            UpdateMenu(true);
        }
    }
    #endregion

    #region 按钮点击处理函数和菜单动画
    public void OnUpgradeClick()
    {
        BuildingBehavior building = mgrBuildings.currentBuilding;

        if (building != null)
        {
            BuildingsManager.SelectAndShowBuildingDlg(building.buildingData, BuildingDialog.ViewType.UpgradeInfo);
        }

        // With the selection still set, UpdateMenu(false) plays the hide animation.
        UpdateMenu(false);
    }

    public void OnInformationClick()
    {
        BuildingBehavior building = mgrBuildings.currentBuilding;

        if (building != null)
        {
            BuildingsManager.SelectAndShowBuildingDlg(building.buildingData, BuildingDialog.ViewType.Information);
        }

 

        UpdateMenu(false);
    }

    public void OnSpeedupClick()
    {
        BuildingBehavior building = mgrBuildings.currentBuilding;

        if (building != null)
        {
            BuildingData data = building.buildingData;
            //升级加速，其它加速
            if (data.UpProgress != null)
            {
                //建筑升级加速
                accelerateUpgrade(data);
            }
            else
            {
                BuildingsManager.SelectAndShowBuildingDlg(building.buildingData, BuildingDialog.ViewType.Accelerate);
            }
        }
        UpdateMenu(false);
    }


    /// <summary>
    /// 这里区分攻击和防守建筑的升级功能是为了方便以后修改逻辑
    /// </summary>
    public void OnStudyClick()
    {
        BuildingBehavior building = mgrBuildings.currentBuilding;
        // Only the attack-study and defence-study types open a shop. Any other type just closes
        // the menu.
        switch ((BuildingType)building.buildingData.config.type)
        {
            case BuildingType.AttackStudy:   //攻击
                {
                    Framework.GameKernel.Get<UIBattleUnitManager>().ShowBattleUnitShop(BattleType.Attack);
                }
                break;
            case BuildingType.DefenceStudy:  //防御
                {
                    Framework.GameKernel.Get<UIBattleUnitManager>().ShowBattleUnitShop(BattleType.Defense);
                }
                break;
        }
        UpdateMenu(false);
    }

    public void OnStudySkillClick()
    {
        BuildingBehavior building = mgrBuildings.currentBuilding;
        BuildingType type = (BuildingType)building.buildingData.config.type;
        // Only the skill-institute type opens the skill shop.
        switch (type)
        {
            case BuildingType.SkillInstitute:   
                {
                    Framework.GameKernel.Get<SkillsInstituteManager>().ShowBattleUnitShop(InstituteType.Skill);
                }
                break;
        }
        UpdateMenu(false);
    }

    //加速升级动作
    void accelerateUpgrade(BuildingData data)
    {
        // The diamond cost is derived from the upgrade's m_curSec. A positive cost needs payment
        // confirmation before accelerating. Otherwise acceleration runs at once.
        int diamond = AccelerateFormule.GetDiamondByFormule((int)data.UpProgress.m_curSec, AccelerateFormule.FormuleType.BuildingUpgrade);
        if (diamond > 0)
        {
            string context = string.Format(GameTools.GetText("building12"), diamond, data.name);
            MessageValidationDlg.CreatePayValidation(GameTools.GetText("building13"), context, MessageValidationDlg.PurchaseType.Diamond, diamond, () =>
            {
                data.DoAccelerate(1);
            });
        }
        else
        {
            data.DoAccelerate(1);
        }
    }

    //处理军队研究的消息
    void doAccStudy(BuildingData data, BaseTechTree tech)
    {
        CSRapidupGradeTechReq kReq = new CSRapidupGradeTechReq();
        kReq.TechKey = tech.tech_id.ToString();
        // Requests a rapid tech upgrade keyed by the tech id as a string. The building data is
        // refreshed only when the request succeeds.
        Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_RAPID_UPGRADE_TECH_REQ, kReq, (cmdId, uSeqID, result, RecvMsg, SendMsg) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                data.DoUpdateBuilding();
            }
        }, string.Empty);
    }

    public void OnLegionClick()
    {
        LevelCreation.Instance.LegionUIShow();

        UpdateMenu(false);
    }
    #endregion

    #region 加速升级时动画处理
    void PlaySpeedupAnim()
    {
        // Index 2 is the speed-up button in the stated button order. Its sprite and first child
        // are hidden so speedUpAnim can take their place.
        lstBtnItems[2].GetComponent<UISprite>().enabled = false;
        lstBtnItems[2].transform.GetChild(0).gameObject.SetActive(false);
        speedUpAnim.SetActive(true);
    }

    void ResetSpeedupAnim()
    {
        // Reverses PlaySpeedupAnim and clears the flag, so Update stops reapplying it.
        lstBtnItems[2].GetComponent<UISprite>().enabled = true;
        lstBtnItems[2].transform.GetChild(0).gameObject.SetActive(true);
        speedUpAnim.SetActive(false);
        _isPlaySpeedupAnim = false;
    }
    #endregion

    public static BuildingMenu Create()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefab/Dialog/BuildingMenu");
        GameObject menu = (GameObject)Instantiate(prefab);

        //新手引导指引箭头绑定对象
        if (GuideManage.Instance != null)
        {
            // During the tutorial, four button objects are registered with the finder found by
            // name. This lets guide arrows point at them.
            GuideFinderInScenes finder = GameObject.Find("GuideFinderHelper").GetComponent<GuideFinderInScenes>();
            finder.Buildings.Add(menu.transform.Find("BtnItems/BtnUpgrade").gameObject);
            finder.Buildings.Add(menu.transform.Find("BtnItems/BtnInformation").gameObject);
            finder.Buildings.Add(menu.transform.Find("BtnItems/BtnSpeedup").gameObject);
            finder.Buildings.Add(menu.transform.Find("BtnItems/BtnStudy").gameObject);
        }
        return menu.GetComponent<BuildingMenu>();
    }
}
