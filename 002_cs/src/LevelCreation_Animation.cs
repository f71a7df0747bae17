/*
 * Keeps the creation-map HUD (level label, XP bar and four currency views) in step with messenger
 * events, subscribing in Awake and removing each listener in OnDestroy. Most updates run only
 * while LevelCreation reports the map as shown. XP gains animate in AddPlayerXP, which compares
 * the stored GamePref.LAST_XP_NUM with current XP, steps the bar level by level and may spawn a
 * level-up feedback. ResetAll sets IsSkip to cut a running animation short and snaps every view to
 * current values; hiding the map, a map init and an item refresh all call it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelCreation_Animation : MonoBehaviour
{
    /// <summary>
    /// Cap in seconds on the summed tween time. Once it is reached the XP loop starts no new step,
    /// though the step that crosses it still plays.
    /// </summary>
    public const float AniTime_XP = 10;

    /// <summary>
    /// Set by ResetAll so a running XP loop stops at its next check and the level-up feedback is
    /// skipped; reset at each animation start.
    /// </summary>
    bool IsSkip = false;

    public UILabel LabelLevel;
    public UISlider ProgressBarXP;
    public Transform Pointer;
    public PlayerItemsView DiamondView;
    public PlayerItemsView GoldView;
    public PlayerItemsView StoneView;
    public PlayerItemsView SteelView;


    /// <summary>
    /// True while the XP loop runs, so a second AddPlayerXP only stores the new XP and returns. It
    /// is cleared on disable because deactivation stops the coroutine before it can clear the flag
    /// itself, which would block every later animation.
    /// </summary>
    private bool IsXpAniEnable = false;


    public AudioObject sound;

    /// <summary>
    /// Tech tree id from the last successful tech upgrade, or -1 for none. It is played as a
    /// building upgrade effect the next time the map is shown.
    /// </summary>
    private int LabIdOfLastTechNode = -1;

    void Awake()
    {
        Messenger.AddListener(MSG_DEFINE.MSG_CREATEMAP_INIT_AWAKE, ResetAll);
        Messenger.AddListener(MSG_DEFINE.MSG_CREATEMAPITEM_REFRESH, ResetAll);

        Messenger.AddListener<bool>(MSG_DEFINE.MSG_CREATEMAP_SHOWED, onMSG_CREATEMAP_SHOWED);
        Messenger.AddListener<SceneEnum>(MSG_DEFINE.MSG_SCENE_CHANGE_COMPLETE, OnChangeScene);

        Messenger.AddListener<int, int, int>(MSG_DEFINE.MSG_DATACENTER_ITEM_CHANGED, OnItemChanged);
        Messenger.AddListener<int>(MSG_DEFINE.MSG_DATACENTER_XP_CHANGED, OnXPChanged);
        Messenger.AddListener<int, UpgradeStatus>(MSG_DEFINE.MSG_BUILDING_UPGRADE, OnBuildingUpgrade);
        Messenger.AddListener<int>(MSG_DEFINE.MSG_BUILDING_UPDATE, BuildingUpdate);
        Messenger.AddListener(MSG_DEFINE.MSG_BUILDING_LOADCOMPLETE, RefreshMaxMoneyShow);
        Messenger.AddListener<int, int>(MSG_DEFINE.MSG_TECHTREENEW_STATE, OnTechUpgrade);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener(MSG_DEFINE.MSG_CREATEMAP_INIT_AWAKE, ResetAll);
        Messenger.RemoveListener(MSG_DEFINE.MSG_CREATEMAPITEM_REFRESH, ResetAll);
        Messenger.RemoveListener<bool>(MSG_DEFINE.MSG_CREATEMAP_SHOWED, onMSG_CREATEMAP_SHOWED);
        Messenger.RemoveListener<SceneEnum>(MSG_DEFINE.MSG_SCENE_CHANGE_COMPLETE, OnChangeScene);

        Messenger.RemoveListener<int, int, int>(MSG_DEFINE.MSG_DATACENTER_ITEM_CHANGED, OnItemChanged);
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_DATACENTER_XP_CHANGED, OnXPChanged);
        Messenger.RemoveListener<int, UpgradeStatus>(MSG_DEFINE.MSG_BUILDING_UPGRADE, OnBuildingUpgrade);
        Messenger.RemoveListener<int>(MSG_DEFINE.MSG_BUILDING_UPDATE, BuildingUpdate);

        Messenger.RemoveListener(MSG_DEFINE.MSG_BUILDING_LOADCOMPLETE, RefreshMaxMoneyShow);
        Messenger.RemoveListener<int, int>(MSG_DEFINE.MSG_TECHTREENEW_STATE, OnTechUpgrade);
    }

    void OnDisable()
    {
        IsXpAniEnable = false;
    }

    void OnItemChanged(int type, int subType, int num)
    {
        // Only currency changes refresh a view; other item types, and currency subtypes outside
        // the four views, are ignored.
        if (LevelCreation.Instance.RealCreationMapHidden == false)
        {   //非创建地图状态时刷新
            if (type == (int)cs.EnmGameItemType.CURRENCY)
            {
                switch (subType)
                {
                    case (int)cs.EnmCurrencyType.DIAMOND: DiamondView.SetView(); break;
                    case (int)cs.EnmCurrencyType.GOLD: GoldView.SetView(); break;
                    case (int)cs.EnmCurrencyType.STONE: StoneView.SetView(); break;
                    case (int)cs.EnmCurrencyType.STEEL: SteelView.SetView(); break;
                }
            }
        }
    }

    /// <summary>
    /// The passed value is ignored, because AddPlayerXP reads XP from DataCenter.
    /// </summary>
    void OnXPChanged(int value = 0)
    {
        if (LevelCreation.Instance.RealCreationMapHidden == false)
        {
            PlayXpAnimation();
        }
    }

    void OnChangeScene(SceneEnum scene)
    {
        // Arriving in the Editor scene is handled like the map being shown.
        if (scene == SceneEnum.Editor)
        {
            onMSG_CREATEMAP_SHOWED(true);
        }
    }

    void onMSG_CREATEMAP_SHOWED(bool bShowed)
    {
        if (bShowed == true)
        {
            PlayXpAnimation();

            //钻石刷新
            DiamondView.SetView();
            //金币刷新
            GoldView.SetView();
            //石油刷新
            StoneView.SetView();
            //钢铁刷新
            SteelView.SetView();
            //段位刷新
            if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation && base.gameObject.activeInHierarchy == true)
            {
                // Runs only for the player's own creation map with this HUD active in the
                // hierarchy.
                RankingMgr.Instance().SetStarCountAndEloScore(LevelCreation.Instance.AnimationRankSwf, LevelCreation.Instance.AnimationRandDownSwf, LevelCreation.Instance.AnimationStarSwf, LevelCreation.Instance.ELOLabel);
            }
            //建筑经验刷新
            if (LabIdOfLastTechNode != -1)
            {
                // The tech tree id is passed as the building id, so the effect plays only if a
                // scene object named Building_ with that id exists. The pending id is cleared
                // either way.
                OnBuildingUpgrade(LabIdOfLastTechNode, UpgradeStatus.End);
                LabIdOfLastTechNode = -1;
            }
        }
        else
        {
            ResetAll();
        }
    }

    void OnBuildingUpgrade(int id, UpgradeStatus status)
    {
        if (status == UpgradeStatus.End)
        {
            // Needs both a scene object named Building_<id> and a manager entry whose config
            // grants upgrade XP; otherwise nothing is shown.
            GameObject buildingObject = GameObject.Find("Building_" + id);
            if (buildingObject != null)
            {
                BuildingsManager tDataBuildingsManager = MapController.Instance.GetManager<BuildingsManager>();
                BuildingData tBuildingData;
                if (tDataBuildingsManager.dicBuidings.TryGetValue(id, out tBuildingData))
                {
                    if (tBuildingData.config.upBuildingGainXp > 0)
                    {
                        // The effect is created under Pointer and flies from the building to it.
                        ExpEffect effect = ExpEffect.Create(Pointer.transform);
                        effect.StartAnimation(buildingObject.transform, Pointer.transform);
                    }
                }
            }
        }
    }

    void OnTechUpgrade(int id, int state)
    {
        if (state == 1)
        {//成功
            // Only state 1 records an id, and a later success overwrites an id still pending.
            LabIdOfLastTechNode = ResBinData.Instance.GetBaseTTByTechId(id).techtree_id;
        }
    }

    void PlayXpAnimation()
    {
        //当本物体Show的适合才会播放动效
        if (base.gameObject.activeInHierarchy == true && MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
        {
            // Coroutines cannot start on an inactive object, and the animation applies only to the
            // player's own map.
            StartCoroutine(AddPlayerXP());
        }
    }

    private IEnumerator AddPlayerXP()
    {
        if (LevelCreation.Instance.RealCreationMapHidden == true)
        {   //TabType切换走的时候停止
            yield break;
        }

        // Current XP is capped at the table maximum before the comparison.
        int curXp = DataCenter.Instance.player.Xp;
        curXp = Mathf.Min(curXp, ResBinData.Instance.GetMaxXp());
        int lastXp = GamePref.LAST_XP_NUM;
        int originLv = ResBinData.Instance.GetPlayerLvByxp(lastXp).lv;
        // The stored XP is updated before the running-animation check, so a call arriving
        // mid-animation still records the newer value for SetXPAndLevel.
        GamePref.LAST_XP_NUM = curXp;
        if (IsXpAniEnable == true)
            yield break;
        if (lastXp < curXp)
        {
            IsXpAniEnable = true;
            LabelLevel.depth = 15;
            LabelLevel.pivot = UIWidget.Pivot.Center;
            TweenScale scale = TweenScale.Begin(LabelLevel.gameObject, 0.3f, Vector3.one * 0.75f);
            scale.style = UITweener.Style.PingPong;
            float totalWaitTime = 0f;
            IsSkip = false;

            // Each pass tweens the bar from lastXp's position in its level toward curXp's, capped
            // at a full bar, taking twice the covered fraction in seconds. Example: from 0.4
            // toward a value past the level's end, the tween runs 0.4 to 1.0 in 1.2 s and the loop
            // waits 1.45 s. lastXp then moves to the XP of the next level's entry.
            while (lastXp < curXp && totalWaitTime < AniTime_XP && !IsSkip)
            {
                int lastLv = ResBinData.Instance.GetPlayerLvByxp(lastXp).lv;
                LabelLevel.text = "Level : " + lastLv;
                ProgressBarXP.value = GameTools.GetXpPercent(lastLv, lastXp);
                float percent = GameTools.GetXpPercent(lastLv, curXp);
                percent = Mathf.Min(percent, 1.0f);

                // The loop sound starts once per animation and is stopped by StopXpProgressBar.
                if (null == sound)
                    sound = AudioController.Play("Gui_Macro_XP_Bar_Lp");


                float waitTime = (percent - ProgressBarXP.value) * 2;
                totalWaitTime += waitTime;
                TweenProgressBar.Begin(ProgressBarXP.gameObject, waitTime, ProgressBarXP.value, percent);
                lastXp = ResBinData.Instance.GetPlayerLevelInfoByLv(lastLv + 1).xp;
                yield return new WaitForSeconds(waitTime + 0.25f);
                if (LevelCreation.Instance.RealCreationMapHidden == true)
                {   //TabType切换走的时候停止
                    break;
                }
            }

            IsXpAniEnable = false;
        }
        // Feedback appears only when the animation was not skipped and the level rose above the
        // stored XP's level. Spawning needs a CameraUI object; without it, neither the feedback
        // nor the broadcast happens.
        if (IsSkip == false)
        {
            if (originLv < DataCenter.Instance.player.level)
            {
                GameObject rootFront = GameObject.Find("CameraUI");
                LevelUpFeedbackManager feedbackManager = null;
                if (rootFront != null)
                {
                    GameObject go = GameObjectExtension.Instantiate("Feedbacks/LevelUp/LevelUpFeedback", new Vector3(434, 0, 0), Quaternion.identity);
                    feedbackManager = go.GetComponent<LevelUpFeedbackManager>();
                    feedbackManager.Initialize(DataCenter.Instance.player.level, rootFront.transform);
                }
            }
            else
            {
                Messenger.Broadcast(MSG_DEFINE.MSG_LEVEL_UP_VANISHED);
            }
        }
        else
        {
            Messenger.Broadcast(MSG_DEFINE.MSG_LEVEL_UP_VANISHED);
        }
        // Runs after both skipped and finished animations, restoring the label and setting the
        // final level and bar.
        StopXpProgressBar();
        SetXPAndLevel();
        yield return new WaitForSeconds(0.1f);
    }

    public void StopXpProgressBar(float delay = 0.3f)
    {
        if (null != sound)
        {
            sound.Stop();
            sound = null;
        }

        // Scales the label back and, after the same delay, restores its depth and pivot from the
        // animation's 15/Center to 3/Left. Coroutines cannot start on an inactive object, so in
        // that case the restore is skipped.
        TweenScale.Begin(LabelLevel.gameObject, delay, new Vector3(0.43f, 0.43f, 0.5f));
        if (base.gameObject.activeInHierarchy)
            StartCoroutine(this.RetrieveDepth(delay));
    }

    IEnumerator RetrieveDepth(float delay)
    {
        yield return new WaitForSeconds(delay);
        LabelLevel.GetComponent<UILabel>().depth = 3;
        LabelLevel.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
    }

    public void SetXPAndLevel()
    {
        // The label shows the player's level, while the bar uses the level derived from the stored
        // XP.
        int lastXp = GamePref.LAST_XP_NUM;
        int lastLv = ResBinData.Instance.GetPlayerLvByxp(lastXp).lv;
        LabelLevel.text = "Level : " + DataCenter.Instance.player.level;
        float percent = GameTools.GetXpPercent(lastLv, lastXp);
        ProgressBarXP.value = percent;
    }

    void BuildingUpdate(int buildingType)
    {
        RefreshMaxMoneyShow();
    }

    void RefreshMaxMoneyShow()
    {
        DiamondView.SetContent();
        GoldView.SetContent();
        StoneView.SetContent();
        SteelView.SetContent();
    }

    string FormatNumber(int gold)
    {
        // Splits the value into three-digit groups from the right and joins them with spaces,
        // zero-padding every group except the leading one. Example: 1234567 yields groups 567, 234
        // and 1, giving "1 234 567"; 5000 gives "5 000"; 0 gives "0".
        List<int> Goldlist = new List<int>();
        string Goldstring = string.Empty;
        do
        {
            Goldlist.Add(gold % 1000);
            gold = gold / 1000;
        }
        while (gold / 1000 > 0);
        if (gold != 0)
        {
            Goldlist.Add(gold);
        }
        for (int i = Goldlist.Count - 1; i >= 0; i--)
        {

            if (i != Goldlist.Count - 1)
            {
                string groupText = string.Empty;
                if (Goldlist[i] < 10)
                {
                    groupText = "00" + Goldlist[i].ToString();
                }
                else if (Goldlist[i] < 100)
                {
                    groupText = "0" + Goldlist[i].ToString();
                }
                else
                {
                    groupText = Goldlist[i].ToString();
                }
                Goldstring = Goldstring + " " + groupText; ;
            }
            else
            {
                Goldstring = Goldlist[i].ToString();
            }

        }
        return Goldstring;
    }

    public void ResetAll()
    {
        // Setting IsSkip makes a running XP loop stop at its next check and skip the level-up
        // feedback. A zero delay restores the label's depth and pivot without waiting for a tween.
        IsSkip = true;
        //钻石刷新
        DiamondView.SetContent();
        //金币刷新
        GoldView.SetContent();
        //石油刷新
        StoneView.SetContent();
        //钢铁刷新
        SteelView.SetContent();

        //XP 条
        StopXpProgressBar(0);
        this.SetXPAndLevel();

        // Stops the looping scoring and XP sounds by name.
        AudioController.Stop("Gui_Macro_Scoring_Prism_Lp");
        AudioController.Stop("Gui_Macro_Scoring_Medal_Lp");
        AudioController.Stop("Gui_Macro_XP_Bar_Lp");
    }
}
