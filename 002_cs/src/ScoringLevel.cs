/*
 * Plays the end-of-battle scoring screen from the static AwardScoringData, which must be filled in
 * before this component wakes. Awake fills the labels, rank stamps, reward slots and progress
 * road, works out the target fill from finalPosition, and starts StartUpdate; that coroutine sets
 * m_canUpdate once textures and the opening tween are ready. Update then moves through phases. The
 * soldier walks the bar until m_currentFillAmount reaches m_globalFillAmount, EndWayCapture sets
 * StampRankPhase, StampingRank shows five sub-rank stamps, ShowRankAnimation sets
 * RewardDropEnable, and UpdateRewardDrop counts the rewards up before showing the quit button. A
 * left click during the walk jumps to the end state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cs;

/// <summary>
/// Battle result that ScoringLevel reads through its static AwardScoringData. The rank strings are
/// appended to "Rank_" to form sprite names, and battle_rank also picks a "Note" child by name.
/// </summary>
public class ScoringAwardData
{
    public bool isWin;
    /// <summary>
    /// Compared with "S" in ShowRankAnimation and joined to "Note" in InitRoad, so it must match an
    /// existing Note child name.
    /// </summary>
    public string battle_rank;
    public int award_elo;
    public List<Resource> ResourceAward;
    public int cardsnum;
    public int ExpAward;
    public int unlocklevel;
    /// <summary>
    /// 1-based end point of the walk. On a win, a value of 0 is rewritten to 1, and the fill is
    /// capped at 4.
    /// </summary>
    public int finalPosition;
    /// <summary>
    /// 1-based index into RoadPoints; 0 or a value above the array length makes SetCommandPost
    /// throw.
    /// </summary>
    public int basePosition;
    public int last_soldiers;
    public bool isGiveup;
    public string timeRank;
    public string captureRank;
    public string maxHitRank;
    public string summonRank;
    public string deadRank;
    /// <summary>
    /// Seconds remaining out of the fixed 300 that SetDetailsInfo uses; elapsed time is shown as
    /// 300 minus this.
    /// </summary>
    public int leftTime;
    public int totalTime;
    public int maxCommbo;
    public int treasuryOccuNum;
    public int commandBaseNum;
    public int AllOccuNum;
    public List<TroopsType> deadTroops;
    public List<TroopsType> KilledTroops;
}
//士兵阵亡数量信息
public class TroopsType
{
    public int TroopsID;
    public int TroopsNum;
}
//在战局结束后播放动画
public class ScoringLevel : MonoBehaviour
{
    /// <summary>
    /// Assigned outside this class before the scene loads; Awake dereferences it at once.
    /// </summary>
    public static ScoringAwardData AwardScoringData;
    //停止位置
    private int stoppt;
    public UIGrid AreaGrid;
    //进度条的大容器
    public GameObject ProgressArea;
    //局部详细信息图标
    public Transform DetailIcons;
    //奖章容器
    public GameObject MedalsContainer;
    public GameObject InhaContainer;
    //行走的士兵
    public GameObject Soldier;
    //防御方的旗子和士兵
    public GameObject SoldierDef;
    public GameObject QuitButton;
    public GameObject WinSprite;
    public GameObject DefeatSprite;
    //比率
    public GameObject GoldRate;
    public GameObject AlloyRate;
    public GameObject DyeRate;
    //计数
    public GameObject GoldCount;
    public GameObject AlloyCount;
    public GameObject DyeCount;
    public GameObject ExpCount;
    public GameObject EloCount;
    public GameObject InhabyCount;
    public GameObject CardsCount;

    //新手引导部分的GameObject  12-7
    public GameObject ScoringColliderMask;
    public Camera ScoringCamera;
    public List<GameObject> GuideObjs;
    public bool Win = true;
    //从左到右，防御方位置的坐标点
    private float[] DefPositions = new float[]{ -18, 192, 406, 622 };
    //从左到右，距离防御方最大的行走距离
    private int[] MaxPointLength = new int[] { 69, 286, 495, 720 };

    /// <summary>
    /// Order matters: 0 time, 1 capture, 2 max hit, 3 dead, 4 summon. The loops index 0 to 4, so
    /// five entries are required.
    /// </summary>
    public UISprite[] SubRankSprite;
    public UILabel passTimeLabel, totalTimeLabel, TreasuryOccuLabel, CommandOccuLabel, AllOccuLabel, MaxComboLabel;

    public ScoringRangeSoldierInfo DeadSoldierInfo, SummonSoldierInfo;
    //势力范围样本点
    public GameObject[] RoadPoints;
    public GameObject[] WhiteLines;
    public GameObject[] LossInfoPositions;
    /// <summary>
    /// Fill units per second. With 2.0, a full bar of 4 units takes two seconds.
    /// </summary>
    public float WalkSpeed = 2.0f;
    //奖励界面已被显示
    private bool AwardPanelPrepared = false;
    //拔旗插入对方领土污染区,只播放一次
    private bool m_ejected = false;

    //数字增长状态
    private bool RewardDropEnable = false;
    private bool StampRankPhase = false;
    //行走的全局比率
    private float m_globalFillAmount = 0;
    /// <summary>
    /// Runs from 0 up to m_globalFillAmount; the bar sprite shows it divided by 4.
    /// </summary>
    public float m_currentFillAmount = 0;
    /// <summary>
    /// Set at the end of StartUpdate. It is cleared by a skip or by a finished reward count, and
    /// either one freezes Update.
    /// </summary>
    private bool m_canUpdate = false;
    //rewards card增长的最长时间
    private float m_goldIncreaseTimeMax = 1.00f;
    //攻击方上升分数
    private int m_offsetEloAttacker = 0;
    private int m_inhabyCount;
    //跳过动画标志,走旗子是否需要跳过
    private bool m_skipAnimation;
    //数字增长所用时间
    private float m_goldIncreaseTimer = 0.0f;
    void Awake()
    {
        // For guide steps up to 3, the guide helper is given the collider mask, camera and listed
        // buttons.
        if (GuideManage.Instance != null&& GuideManage.GuideStep<=3)
        {
            ScoringColliderMask.SetActive(true);
            GuideManage.Instance.GuideFinderHelper.ScoringMasks = ScoringColliderMask;
            GuideManage.Instance.GuideFinderHelper.ScoringUICam = ScoringCamera;
            foreach (GameObject item in GuideObjs)
            {
                GuideManage.Instance.GuideFinderHelper.ScoringUIButtons.Add(item);
            }
        }
    	NetworkWrapper.Instance.ConnectionTroublesPopupEnabled = true;

    	// Scale zero hides the window until StartUpdate plays the UIPlayTween on the same object.
    	GameObject.Find ("scoring").transform.localScale = Vector3.zero;
		// Win must be set before InitRoad, because the fill target and the defender placement
		// depend on it.
		Win = AwardScoringData.isWin;
		initAwardCount();
		
		//菜单不可用
		MenusManager.Instance.IsUsed = true;
		InitRoad();
		
		// WinSprite is shown for both outcomes, and only its label text changes.
		DefeatSprite.SetActive(false);
		WinSprite.SetActive(true);

		if (Win)
			WinSprite.transform.Find("Label").GetComponent<UILabel>().text = "VICTORY";
		else
			WinSprite.transform.Find("Label").GetComponent<UILabel>().text = "DEFEAT";
		
		SetSubRanks();
		SetDetailsInfo();
		SetRewardIconPos();
		InhaContainer.SetActive(m_inhabyCount > 0);
		// The quit button stays hidden until the reward count finishes or the player skips.
		EnableQuitButton(false);
		StartCoroutine(StartUpdate());
    }

    private void SetSubRanks()
    {
        Color playerColor= DataCenter.Instance.player.color;
        SubRankSprite[0].spriteName = "Rank_" + AwardScoringData.timeRank;
        SubRankSprite[1].spriteName = "Rank_" + AwardScoringData.captureRank;
        SubRankSprite[2].spriteName = "Rank_" + AwardScoringData.maxHitRank;
        SubRankSprite[3].spriteName = "Rank_" + AwardScoringData.deadRank;
        SubRankSprite[4].spriteName = "Rank_" + AwardScoringData.summonRank;

        foreach (UISprite item in SubRankSprite)
        {
            item.color = playerColor;
            // Each stamp gets a random tilt between -25 and 25 degrees and stays hidden until
            // StampingRank or a skip activates it.
            item.transform.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-25.0f, 25.0f));
            item.MakePixelPerfect();
            item.gameObject.SetActive(false);
        }
    }

    private void SetRewardIconPos()
    {
        GameObject goldItemContainer = GoldCount.transform.parent.gameObject;
        GameObject alloyItemContainer = AlloyCount.transform.parent.gameObject;
        GameObject dyeItemContainer = DyeCount.transform.parent.gameObject;
        alloyItemContainer.SetActive(false);
        dyeItemContainer.SetActive(false);
        // Gold is always shown. Alloy appears at Mine level 4 or more, and dye at level 6 or more.
        if (DataCenter.Instance.GetBuilding((int)BaseBuilding.Mine) >= 4)
        {
            alloyItemContainer.SetActive(true);
        }
        if (DataCenter.Instance.GetBuilding((int)BaseBuilding.Mine) >= 6)
        {
            dyeItemContainer.SetActive(true);
        }

        Transform RewardRoot = GoldCount.transform.parent.parent;
        //计算出来坐标原点
        int posLess = 3 - AwardScoringData.ResourceAward.Count;
        int basePosX = -110;
        int offsetX = 110;
        int activeCount = 0;
        if (posLess == 1)
        {
            offsetX = 150;
        }

        // Packs the first five children of RewardRoot left to right from x = -110, counting only
        // those active right now. For example, three active children at spacing 110 land at -110,
        // 0 and 110. RewardRoot needs at least five children, or GetChild throws.
        for (int i = 0; i < 5; i++)
        {
            Transform child = RewardRoot.GetChild(i);
            if (child && child.gameObject.activeInHierarchy)
            {
                child.localPosition = new Vector3(basePosX + offsetX * activeCount, child.localPosition.y, child.localPosition.z);
                ++activeCount;
            }
        }
    }

    private void SetDetailsInfo()
    {
        Color detailsColor = new Color(0.21960784f, 0.60392157f, 0.02745098f);
        //设置耗时统计
        System.TimeSpan gameTime = new System.TimeSpan(0, 5, 0);
        totalTimeLabel.text = gameTime.Minutes.ToString() + "分" + gameTime.Seconds.ToString()+"秒";
        System.TimeSpan passTime = new System.TimeSpan(0, 0, 300 - AwardScoringData.leftTime);
        passTimeLabel.text = passTime.Minutes.ToString() + "分" + passTime.Seconds.ToString()+"秒";
        TreasuryOccuLabel.text = AwardScoringData.treasuryOccuNum.ToString();
        CommandOccuLabel.text = AwardScoringData.commandBaseNum.ToString();
        AllOccuLabel.text = AwardScoringData.AllOccuNum.ToString();
        MaxComboLabel.text = AwardScoringData.maxCommbo.ToString();
        passTimeLabel.color = detailsColor;
        totalTimeLabel.color = detailsColor;
        TreasuryOccuLabel.color = detailsColor;
        CommandOccuLabel.color = detailsColor;
        AllOccuLabel.color = detailsColor;
        MaxComboLabel.color = detailsColor;

        DeadSoldierInfo.InitWithSacrifice(AwardScoringData.deadTroops);
        SummonSoldierInfo.InitWithKill(AwardScoringData.KilledTroops);
    }

    /// <summary>
    /// Returns how many rewards are nonzero, counting resources, exp, elo and cards. For example,
    /// one nonzero resource plus exp gives 2. The exp and elo slots are always activated, but the
    /// cards slot only when cardsnum is nonzero. UpdateRewardDrop treats 0 as nothing to count up.
    /// </summary>
    private int PrepareAwardPanel()
    {
        int itemCount = 0;
        int activeCount = 0;
        int stayCount = 0;
        for (int i = 0; i < AwardScoringData.ResourceAward.Count; i++)
        {
            if (AwardScoringData.ResourceAward[i].Num != 0)
            {
                ++activeCount;
                ++itemCount;
            }
        }

        if (AwardScoringData.ExpAward != 0)
        {
            ++activeCount;
        }
        if (AwardScoringData.award_elo != 0)
        {
            ++activeCount;
        }
        ExpCount.transform.parent.gameObject.SetActive(true);
        ++itemCount;
        EloCount.transform.parent.gameObject.SetActive(true);
        ++itemCount;
        if (AwardScoringData.cardsnum != 0)
        {
            CardsCount.transform.parent.gameObject.SetActive(true);
            ++itemCount;
            ++activeCount;
        }
        return activeCount;
    }

    private void initAwardCount()
    {
        // The counters show absolute values (SetInfoToRewardUI uses Mathf.Abs), so the sign is
        // kept here. Zero shows "+".
        m_offsetEloAttacker = AwardScoringData.award_elo;
        if (m_offsetEloAttacker >= 0)
            EloCount.transform.parent.FindChild("EloSign").GetComponent<UILabel>().text = "+";
        else
            EloCount.transform.parent.FindChild("EloSign").GetComponent<UILabel>().text = "-";
        GoldRate.GetComponent<UILabel>().color = DataCenter.Instance.player.color;
        AlloyRate.GetComponent<UILabel>().color = DataCenter.Instance.player.color;
        DyeRate.GetComponent<UILabel>().color = DataCenter.Instance.player.color;
        // GOLD fills GoldRate, STONE fills AlloyRate and STEEL fills DyeRate; other types are
        // ignored.
        for (int i = 0; i < AwardScoringData.ResourceAward.Count; i++)
        {
            if (AwardScoringData.ResourceAward[i].ResType == EnmCurrencyType.GOLD)
            {
                GoldRate.GetComponent<UILabel>().text = "VIP+" + AwardScoringData.ResourceAward[i].Rate + "%";
            }
            if (AwardScoringData.ResourceAward[i].ResType == EnmCurrencyType.STONE)
            {
                AlloyRate.GetComponent<UILabel>().text = "VIP+" + AwardScoringData.ResourceAward[i].Rate + "%";
            }
            if (AwardScoringData.ResourceAward[i].ResType == EnmCurrencyType.STEEL)
            {
                DyeRate.GetComponent<UILabel>().text = "VIP+" + AwardScoringData.ResourceAward[i].Rate + "%";
            }
        }
        // The rate labels keep their text but start hidden.
        GoldRate.SetActive(false);
        AlloyRate.SetActive(false);
        DyeRate.SetActive(false);
    }

    //设置解锁程度和本局据点位置
    private void SetRoad()
    {
        int unlocklevel = AwardScoringData.unlocklevel;
        int commandpostpos = AwardScoringData.basePosition;
        SetRoadPoint(unlocklevel);
        SetCommandPost(unlocklevel, commandpostpos);
    }
    //设置解锁程度显示
    private void SetRoadPoint(int unlocklevel)
    {
        // Values outside 1 to 4 leave every RoadPoints object as it is in the scene.
        switch (unlocklevel)
        {
            case 1:
                RoadPoints[0].SetActive(false);
                RoadPoints[1].SetActive(true);
                RoadPoints[2].SetActive(false);
                RoadPoints[3].SetActive(true);
                break;
            case 2:
                RoadPoints[0].SetActive(false);
                RoadPoints[1].SetActive(true);
                RoadPoints[2].SetActive(false);
                RoadPoints[3].SetActive(true);
                break;
            case 3:
                RoadPoints[0].SetActive(false);
                RoadPoints[1].SetActive(true);
                RoadPoints[2].SetActive(false);
                RoadPoints[3].SetActive(true);
                break;
            case 4:
                RoadPoints[0].SetActive(false);
                RoadPoints[1].SetActive(true);
                RoadPoints[2].SetActive(false);
                RoadPoints[3].SetActive(true);
                break;
        }
    }
    //设置据点位置
    private void SetCommandPost(int unlocklevel, int commandpostpos)
    {
        // Converts the 1-based basePosition into an array index.
        RoadPoints[commandpostpos - 1].GetComponent<UISprite>().spriteName = "Scoring_path_mask_square";
    }
    //获取数组里的最大值
    private int findMaxInArray(List<int> arr)
    {
        // Sorts a copy, so the caller's list keeps its order. An empty list makes the final index
        // -1 and throws.
        int[] copyArr = new int[arr.Count];
        arr.CopyTo(copyArr);
        Array.Sort(copyArr);
        return copyArr[copyArr.Length - 1];
    }

    IEnumerator StartUpdate()
    {
        // Waits 1 s, then polls TexturesModifier every 0.1 s. It starts the opening tween and
        // sounds, then waits another 2.4 + 0.6 s before letting Update run.
        yield return new WaitForSeconds(1f);

        while(!TexturesModifier.IsDone)
        {
            yield return new WaitForSeconds(.1f);
        }

        AudioController.SetCategoryVolume("musics", 0, 0.1f, true);

        SpriteAnimable animator = this.Soldier.transform.Find("SoldierRoot").GetComponent<SpriteAnimable>();
        animator.PlayAnimation("Start");

        GameObject.Find("scoring").GetComponent<UIPlayTween>().Play(true);

        AudioController.Play("Gui_Macro_Scoring_Anim_Gen_Start");

        if (Win)
        {
            AudioController.Play("Gui_Macro_Scoring_Window_Win");
        }
        else
        {
            AudioController.Play("Gui_Macro_Scoring_Window_Loose");
        }

        yield return new WaitForSeconds(2.4f);

        AudioController.Play("Gui_Macro_Scoring_Anim_Gen_Walk_Lp");

        yield return new WaitForSeconds(0.6f);

        if (SuccesManager.Instance != null)
        {
			SuccesManager.Instance.PauseSuccesOnly = false;
        }

        // From here on, Update drives the walk and the later phases.
        m_canUpdate = true;
    }

    public void DEBUGLOOSE()
    {
        CloseLevelAsked(false);
    }

    private void StopWeather()
    {
        AudioController.Stop("Amb_Wind01_Lp");

        if (Rain.Instance != null)
        {
            Rain.Instance.StopRain();
        }

        if (Volcano.Instance != null)
        {
            Volcano.Instance.StopLava();
        }
    }

    public void EnterMapEditor()
    {
        SceneSwitch.GotoMapEditor();
    }

    /// <summary>
    /// The collider is disabled right after the bounce, so further clicks on the quit button do
    /// nothing while the map loads.
    /// </summary>
    public void OnScoringLevelOK()
    {
        AudioController.Play("Gui_Click_Gen");

        StopWeather();

        GenericTool.TweenBumpBounce(QuitButton, .15f, 1.00f, 0.9f);
        EnableButtonCollider(false);

        CloseLevelAsked(Win);
    }

    /// <summary>
    /// Removes the currency pack object, broadcasts the combat-defense clear, and returns to the
    /// local player's own map.
    /// </summary>
    public void CloseLevelAsked(bool win)
    {
        Destroy(GameObject.Find("OpenShopCurrencyPack"));
        Messenger.Broadcast("MSG_ClEAR_COMBAT_DEFENSE");

        MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
    }

    public void InitRoad()
    {
        // The fill values are reset here, before the Win or Defeat branch computes the new target.
        AreaGrid.repositionNow = true;
        //旗帜移动过程中的比率
        m_globalFillAmount = 0;
        m_currentFillAmount = 0;

        // Find returns null for a battle_rank with no matching Note child, and gameObject then
        // throws.
        ProgressArea.transform.Find("AreaDetails/NoteContainer/Note" + AwardScoringData.battle_rank).gameObject.SetActive(true);

        //角色及旗帜等颜色调整
        SetColor();

        if (Win)
        {
            m_globalFillAmount = SetWinGlobalFillAmoung();
        }
        else
        {
            m_globalFillAmount = SetDefeatGlobalFillAmoung();
        }
        SetRoad();
    }

    /// <summary>
    /// On a win, places the defender and flag at the stop point and returns the fill target. For
    /// example, finalPosition 3 gives stoppt 2, the defender at x 406, the flag at 454, and a
    /// target of 3. When finalPosition is above 4, the defender stays where it is and the fill is
    /// capped at 4.
    /// </summary>
    float SetWinGlobalFillAmoung()
    {
        Transform FlagRoot = ProgressArea.transform.Find("flag_pole");
		float Filling = 4f;

		if (AwardScoringData.finalPosition == 0)
			AwardScoringData.finalPosition = 1;
		Filling = AwardScoringData.finalPosition;
        stoppt = (AwardScoringData.finalPosition) - 1;
        if (stoppt <= 3)
        {
            SoldierDef.transform.localPosition = new Vector3(DefPositions[stoppt], -40, 0);
            FlagRoot.localPosition = new Vector3(SoldierDef.transform.localPosition.x + 48, -10, 0);
        }
        return Math.Min(Filling, 4);
    }

    /// <summary>
    /// On a defeat, the soldier stops a quarter unit past finalPosition, capped at 4; for example,
    /// 2 gives 2.25. stoppt is read only on the Win path of GetMaxWayLength.
    /// </summary>
    private float SetDefeatGlobalFillAmoung()
    {
        stoppt = (AwardScoringData.finalPosition) - 1;
        return Math.Min(AwardScoringData.finalPosition + 0.25f, 4);
    }

    /// <summary>
    /// While the bar is still walking, neither the stamp phase nor the reward phase runs.
    /// </summary>
    void Update()
    {
        if (!m_canUpdate)
            return;
        CheckSkipScoring();
        if (m_currentFillAmount < m_globalFillAmount)
        {
            UpdateWay();
        }
        else
        {
            if (StampRankPhase)
            {
                UpdateStampRankPhase();
            }
            if (RewardDropEnable)
            {
                UpdateRewardDrop();
            }
        }
    }

    void CheckSkipScoring()
    {
        // Clicks only skip while the walk is in progress; later clicks are handled in
        // UpdateRewardDrop.
        if (IsSkipProcess() && m_currentFillAmount < m_globalFillAmount)
        {
            //计算一下进度条为多少
            m_currentFillAmount = m_globalFillAmount;
            EjectNowToSkip();
            SetInfoToRewardUI(1.0f);
            EnableQuitButton(true);
            //顺便勾上所有评分
            for (int i = 0; i < 5; i++)
            {
                SubRankSprite[i].gameObject.SetActive(true);
            }
            // Goes straight to ShowRankAnimation. Because m_canUpdate is cleared below, Update no
            // longer acts on the StampRankPhase set by EndWayCapture or the RewardDropEnable set
            // here, so the values written above are final.
            StartCoroutine(ShowRankAnimation());

            //表示不需要播放下面4个动画
            m_skipAnimation = true;
            m_canUpdate = false;
        }
    }

    void EjectNowToSkip()
    {
        this.Soldier.transform.Find("SoldierRoot").localPosition = new Vector3(GetMaxWayLength(), 0, 0);
        GameObject progressFlou = GameObject.Find("ProgressFlou");
        if (Win)
        {
            // After a skip the current and target fills are equal, so on a win the glow scale
            // clamps to 0.
            progressFlou.transform.localScale = new Vector3(Mathf.Clamp(2.0f * (m_globalFillAmount - m_currentFillAmount), 0, 1.0f), 1.0f, 1.0f);
        }
        else
        {
            progressFlou.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        // The glow moves 213 units per fill unit, offset by -15 and clamped to 0..850. For
        // example, a fill of 3 gives 624.
        progressFlou.transform.localPosition = new Vector3(Mathf.Clamp(m_currentFillAmount * 213f-15, 0, 850), -2, 0);
        ProgressArea.transform.Find("Progress").GetComponent<UISprite>().fillAmount = m_currentFillAmount / 4f;
        if (Win)
        {
            SpriteAnimable animator = SoldierDef.transform.Find("SoldierDefRoot").GetComponent<SpriteAnimable>();
            animator.PlayAnimation("Eject");
            m_ejected = true;

            animator = this.Soldier.transform.Find("SoldierRoot").GetComponent<SpriteAnimable>();
            animator.PlayAnimation("Idle");
        }

        AudioController.Stop("Gui_Macro_Scoring_Anim_Gen_Walk_Lp");

        StartCoroutine(EndWayCapture());
    }
    
    /// <summary>
    /// Called every frame while StampRankPhase is true. StampingRank clears the flag before its
    /// first yield, so only one coroutine starts.
    /// </summary>
    void UpdateStampRankPhase()
    {
        StartCoroutine(StampingRank());
    }

    IEnumerator StampingRank()
    {
        StampRankPhase = false;
        GameObject scoringRoot = GameObject.Find("scoring");
        int stampRankNum = 0;
        // For each of the five stamps, the TweenScale components are reset and tween group 1 is
        // replayed. Stamps are 0.32 s apart, or all in one frame when skipping.
        while (stampRankNum < 5)
        {
            UIPlayTween tweener = scoringRoot.GetComponent<UIPlayTween>();
            TweenScale[] scalers = scoringRoot.GetComponents<TweenScale>();
            foreach (TweenScale scaler in scalers)
            {
                scaler.Reset();
            }
            tweener.tweenGroup = 1;
            tweener.Play(true);
            SubRankSprite[stampRankNum].gameObject.SetActive(true);
            AudioController.Play("Gui_Macro_Scoring_Tampon_Win_Rnd");
            if (!m_skipAnimation)
            {
                yield return new WaitForSeconds(0.32f);
            }
            ++stampRankNum;
        }
        AudioController.Stop("Gui_Macro_Scoring_Tampon_Win_Rnd");
        StartCoroutine(ShowRankAnimation());
    }

    IEnumerator ShowRankAnimation()
    {
        // A win with rank "S" plays applause, other wins play the medal sound, and a defeat plays
        // the loss stamp sound.
        if (Win)
        {
            //win
			if (AwardScoringData.battle_rank == "S")
			{
				AudioController.Play("Gui_Macro_Scoring_Applause");
			}
			else
			{
				AudioController.Play("Gui_Macro_Scoring_Anim_RankMedal");
			}
        }
        else
        {
            //loose
            AudioController.Play("Gui_Macro_Scoring_Tampon_Loose");
        }
        ProgressArea.GetComponent<UIPlayTween>().tweenGroup = 0;
        ProgressArea.GetComponent<UIPlayTween>().Play(true);
        if (!m_skipAnimation)
        {
            yield return new WaitForSeconds(0.032f);
        }
        // Lets Update start UpdateRewardDrop on the next frame.
        RewardDropEnable = true;
        if (!m_skipAnimation)
        {
            AudioController.Play("Gui_Macro_Scoring_Medal_Lp");
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Counts the rewards up over m_goldIncreaseTimeMax (1 s). For example, 1000 gold shows 500 at
    /// 0.5 s. When nothing is active, the timer starts full, so the values appear at once.
    /// </summary>
    void UpdateRewardDrop()
    {
        int ActiveAwardItem;
        if (!AwardPanelPrepared)
        {
            ActiveAwardItem = PrepareAwardPanel();
            if (ActiveAwardItem == 0)
            {
                m_goldIncreaseTimer = m_goldIncreaseTimeMax;
            }
            AwardPanelPrepared = true;
        }
        m_goldIncreaseTimer += Time.deltaTime;
        float lerpTargetValue = Math.Min(m_goldIncreaseTimer / m_goldIncreaseTimeMax, 1.00f);
        // A click during the count-up, or an earlier skip, jumps to the final values.
        if (IsSkipProcess() || m_skipAnimation)
        {
            lerpTargetValue = 1.0f;
        }
        SetInfoToRewardUI(lerpTargetValue);
        //设置接近完成
        if (Math.Abs(lerpTargetValue - 1.0f) < 0.1f)
        {
            SetInfoToRewardUI(1.0f);
            EnableQuitButton(true);
            m_canUpdate = false;
        }
    }

    /// <summary>
    /// True only on the frame the left button goes down, so holding the button does not skip again.
    /// </summary>
    bool IsSkipProcess()
    {
        bool MBtnPress = true;
        return Input.GetMouseButtonDown((int)MouseButton.MBTN_LEFT) == MBtnPress;
    }

    void SetInfoToRewardUI(float timePercenet)
    {
        // Values are truncated toward zero. The medal loop stops only on an exact 1.
        float clampPercent = Mathf.Clamp(timePercenet, 0.0f, 1.0f);
        if (clampPercent == 1.0f)
        {
            AudioController.Stop("Gui_Macro_Scoring_Medal_Lp");
        }
        for (int i = 0; i < AwardScoringData.ResourceAward.Count; i++)
        {
            if (AwardScoringData.ResourceAward[i].ResType == EnmCurrencyType.GOLD)
            {
                GoldCount.GetComponent<UILabel>().text = ((int)(clampPercent * AwardScoringData.ResourceAward[i].Num)).ToString();
            }
            if (AwardScoringData.ResourceAward[i].ResType == EnmCurrencyType.STEEL)
            {
                DyeCount.GetComponent<UILabel>().text = ((int)(clampPercent * AwardScoringData.ResourceAward[i].Num)).ToString();
            }
            if (AwardScoringData.ResourceAward[i].ResType == EnmCurrencyType.STONE)
            {
                AlloyCount.GetComponent<UILabel>().text = ((int)(clampPercent * AwardScoringData.ResourceAward[i].Num)).ToString();
            }
        }
        // Elo, cards and exp are shown as absolute values, and only when nonzero; otherwise the
        // scene text stays.
        if (AwardScoringData.award_elo != 0)
        {
            EloCount.GetComponent<UILabel>().text = ((int)Mathf.Abs(clampPercent * AwardScoringData.award_elo)).ToString();
        }
        if (AwardScoringData.cardsnum != 0)
        {
            CardsCount.GetComponent<UILabel>().text = ((int)(Mathf.Abs(clampPercent * AwardScoringData.cardsnum))).ToString();
        }
        if (AwardScoringData.ExpAward != 0)
        {
            ExpCount.GetComponent<UILabel>().text = ((int)(Mathf.Abs(clampPercent * AwardScoringData.ExpAward))).ToString();
        }
        InhaContainer.transform.Find("InhabyCount").GetComponent<UILabel>().text =m_inhabyCount.ToString();
    }

    /// <summary>
    /// Disabling only hides the button. Enabling also stops the count and medal loops, plays the
    /// appear sound, bounces and fades the button in, and broadcasts MSG_SCORING_POPOUT.
    /// </summary>
    public void EnableQuitButton(bool enable)
    {
        QuitButton.SetActive(enable);
        if (enable)
        {
            AudioController.Stop("Gui_Macro_Scoring_Count_Lp");
            AudioController.Stop("Gui_Macro_Scoring_Medal_Lp");
            AudioController.Play("Gui_Button_Apparition_Gen");
            
            GenericTool.TweenBumpBounce(QuitButton, .15f, 0f, 0.9f);
            TweenAlpha.Begin(QuitButton, .15f, 1f);

            Messenger.Broadcast("MSG_SCORING_POPOUT");
        }
    }

    public void EnableButtonCollider(bool enable)
    {
        QuitButton.collider.enabled = enable;
    }

    /// <summary>
    /// Advances the fill by deltaTime times WalkSpeed. While more than 0.5 remains, the glow grows
    /// as fill × 5 and is full by 0.2. In the last 0.5, a win shrinks it linearly; for example,
    /// target 3 with current 2.75 gives a scale of 0.5. A defeat keeps it full.
    /// </summary>
    void UpdateWay()
    {
        m_currentFillAmount += Time.deltaTime * WalkSpeed;
        GameObject progressFlou = GameObject.Find("ProgressFlou");
        if ((m_globalFillAmount - m_currentFillAmount) > 0.5f)
        {
            progressFlou.transform.localScale = new Vector3(Mathf.Clamp(m_currentFillAmount * 5, 0, 1.0f), 1.0f, 1.0f);
        }
        else
        {
            if (Win)
            {
                progressFlou.transform.localScale = new Vector3(Mathf.Clamp(2.0f * (m_globalFillAmount - m_currentFillAmount), 0, 1.0f), 1.0f, 1.0f);
            }
            else
            {
                progressFlou.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }
        progressFlou.transform.localPosition = new Vector3(Mathf.Clamp(m_currentFillAmount * 213f - 15, 0, 850), -2, 0);
        ProgressArea.transform.Find("Progress").GetComponent<UISprite>().fillAmount = m_currentFillAmount / 4f;

        // Runs before the clamp, so it sees the unclamped value from this frame.
        CheckEjection();

        // The clamp makes the final frame land exactly on the target. EndWayCapture starts once,
        // because Update no longer calls UpdateWay after that.
        m_currentFillAmount = Mathf.Clamp(m_currentFillAmount, 0.0f, m_globalFillAmount);
        this.Soldier.transform.Find("SoldierRoot").localPosition = new Vector3(GetMaxWayLength(), 0, 0);
        if (m_currentFillAmount == m_globalFillAmount)
        {
            AudioController.Stop("Gui_Macro_Scoring_Anim_Gen_Walk_Lp");
            StartCoroutine(EndWayCapture());
        }
    }

    /// <summary>
    /// Fires once per win, when less than 0.5 of the walk remains. The defender ejects and the
    /// soldier goes idle.
    /// </summary>
    void CheckEjection()
    {
        if (m_ejected == false && Win)
        {
            if ((m_globalFillAmount - m_currentFillAmount) < 0.5f)
            {
                SpriteAnimable animator = SoldierDef.transform.Find("SoldierDefRoot").GetComponent<SpriteAnimable>();
                AudioController.Play("Gui_Macro_Scoring_Anim_Win_End");
                animator.PlayAnimation("Eject");
                m_ejected = true;

                animator = this.Soldier.transform.Find("SoldierRoot").GetComponent<SpriteAnimable>();
                animator.PlayAnimation("Idle");
            }
        }
    }

    /// <summary>
    /// Uses 200 units per fill unit. A win is capped at MaxPointLength[stoppt], with the index
    /// limited to 3; for example, stoppt 2 and fill 3 give min(600, 495) = 495. A defeat is capped
    /// at 720.
    /// </summary>
    float GetMaxWayLength()
    {
        float wayLength = 0.0f;
        if (Win)
        {
            wayLength = Mathf.Clamp(m_currentFillAmount * 200f, 0, MaxPointLength[Math.Min(stoppt, MaxPointLength.Length - 1)]);
        }
        else
        {
            wayLength = Mathf.Clamp(m_currentFillAmount * 200f, 0, 720.0f);
        }

        return wayLength;
    }

    /// <summary>
    /// Both branches end by setting StampRankPhase. The win branch waits 0.5 s, plays tween group
    /// 2, waits 1.5 s, then plays victory with a final 1 s wait that runs even when skipping.
    /// </summary>
    IEnumerator EndWayCapture()
    {
        SpriteAnimable animator = this.Soldier.transform.Find("SoldierRoot").GetComponent<SpriteAnimable>();
        if (Win)
        {
            // Play victory
            animator = this.Soldier.transform.Find("SoldierRoot").GetComponent<SpriteAnimable>();
            animator.PlayAnimation("Idle");
            if (!m_skipAnimation)
            {
                yield return new WaitForSeconds(0.5f);
            }

            // Play rank
            ProgressArea.GetComponent<UIPlayTween>().tweenGroup = 2;
            ProgressArea.GetComponent<UIPlayTween>().Play(true);
            if (!m_skipAnimation)
            {
                yield return new WaitForSeconds(1.5f);
            }

            animator.PlayAnimation("victory");

            yield return new WaitForSeconds(1.0f);
        }
        else
        {
            // Play defeat
            if (!m_skipAnimation)
            {
                AudioController.Play("Gui_Macro_Scoring_Anim_Loose_End");
            }
            animator.PlayAnimation("defeat");

            // From here on, animator refers to the defender, so the later "Victory" plays on the
            // defender.
            animator = SoldierDef.transform.Find("SoldierDefRoot").GetComponent<SpriteAnimable>();
            animator.PlayAnimation("Idle");

            if (!m_skipAnimation)
            {
                yield return new WaitForSeconds(1.5f);
            }

            // Play defender victory
            animator.PlayAnimation("Victory");

            if (!m_skipAnimation)
            {
                yield return new WaitForSeconds(1.5f);
            }
        }
        StampRankPhase = true;
    }

    /// <summary>
    /// The bar uses the player color and its background uses the enemy color. On the flag,
    /// TweenColor components with no delay start from the enemy color, and delayed ones end on the
    /// player color.
    /// </summary>
    void SetColor()
    {
        ProgressArea.transform.Find("Progress").GetComponent<UISprite>().color =  DataCenter.Instance.player.color;
        ProgressArea.transform.Find("ProgressBG").GetComponent<UISprite>().color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        Transform flagContainer = ProgressArea.transform.Find("flag_pole/FLAG");
        if (flagContainer != null)
        {
            flagContainer.GetComponent<UISprite>().color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            TweenColor[] tweeners = flagContainer.GetComponentsInChildren<TweenColor>();
            foreach (TweenColor tweener in tweeners)
            {
                if (tweener.delay==0)
                {
                    tweener.from = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
                }
                else
                {
                    tweener.to = DataCenter.Instance.player.color;
                }
            }
        }
    }

    /// <summary>
    /// Reads the fill of the "Progress" child of the given item; the child must exist.
    /// </summary>
    float GetFillAmount(GameObject AreaItem)
    {
        return AreaItem.transform.Find("Progress").GetComponent<UISprite>().fillAmount;
    }

    void SetFillAmount(GameObject AreaItem, float Filling)
    {
        AreaItem.transform.Find("Progress").GetComponent<UISprite>().fillAmount = Filling;
    }

    /// <summary>
    /// Scales r, g and b by 1 - blackPercent/100 and leaves alpha unchanged. For example, 25
    /// multiplies each channel by 0.75.
    /// </summary>
    Color GetPlayerDarkColor(float blackPercent)
    {
        Color playerDarkColor = DataCenter.Instance.player.color;
        playerDarkColor.r *= (1 - blackPercent / 100f);
        playerDarkColor.g *= (1 - blackPercent / 100f);
        playerDarkColor.b *= (1 - blackPercent / 100f);
        return playerDarkColor;
    }
}
