/*
 * Shows one currency's amount, picked by the type field, as a label and a fill bar. When the
 * amount has grown, it plays a counting animation that spawns flying medal or prism objects.
 * SetView is the entry point: ShowPlayerItems compares the live amount with a last-seen value
 * stored in GamePref, writes the new value back at once, and animates the difference.
 * IsMoneyAniEnable and GuideCondition.CreationMap_FeedbackCount are shared state, raised while
 * feedback runs and lowered when it ends or in OnDisable. A press shows a capacity tip or opens
 * the shop, and GetMaxStorage gives the fill bar's maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cs;

public class PlayerItemsView : MonoBehaviour {
    /// <summary>
    /// Each spawned medal stands for about this much gained; used by MedalAnimation for gold, stone
    /// and steel alike.
    /// </summary>
    public const int Drop_Gold = 300;
    /// <summary>
    /// One prism per diamond gained, up to the clamp of 100 in PrismAnimation.
    /// </summary>
    public const int Drop_Diamond = 1;

    public EnmCurrencyType type;
    public UILabel lbItemAmount;
    public UISprite spriteProgress;
    public GameObject tipsPointer; //小铜币
    public GameObject maxCoinTips; //Max money tips
    
    
    /// <summary>
    /// True while a medal or prism animation runs; it keeps ShowPlayerItems from starting a second,
    /// overlapping animation and tells OnDisable whether it must undo the feedback count.
    /// </summary>
    private bool IsMoneyAniEnable;
    private bool IsPrismAniEnable;
    /// <summary>
    /// Resting y of the widget, captured on the first bounce; 0 means not captured yet.
    /// </summary>
    private float PosY = 0;

    private void Start()
    {
        // A negative live amount hides the widget.
        if (GetItemAmount() < 0)
        {
            gameObject.SetActive(false);
        }
    }


    private void OnDisable()
    {
        // Deactivation stops the running coroutines, so the animation state is unwound here.
        if (!IsMoneyAniEnable)
        {
            return;
        }
        // Mirrors the increment in ShowPlayerItems, whose own decrement at its end never runs once
        // the coroutine has been stopped.
        IsMoneyAniEnable = false;
        GuideCondition.CreationMap_FeedbackCount--;
        StopLoopSound();
    }

    // Stops the looping sound that the currency's animation plays.
    private void StopLoopSound()
    {
        switch (type)
        {
            case EnmCurrencyType.DIAMOND:
                AudioController.Stop("Gui_Macro_Scoring_Prism_Lp");
                break;
            case EnmCurrencyType.GOLD:
                AudioController.Stop("Gui_Macro_Scoring_Medal_Lp");
                break;
            case EnmCurrencyType.STONE:
                AudioController.Stop("collect_metal");
                break;
            case EnmCurrencyType.STEEL:
                AudioController.Stop("collect_paints");
                break;
        }
    }

    /// <summary>
    /// Shows or hides the widget from the live amount, then animates any gain, but only on
    /// player-creation maps.
    /// </summary>
    public void SetView()
    {
        if (GetItemAmount() < 0)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }
        // A cached value of -1 plays the new-resource sound before any animation.
        if (GetAmountCache() == -1)
        {
            AudioController.Play("opening_new_resource");
        }
		if(MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
        {
            bool isEnterSelectorPop = Framework.GameKernel.Get<TerritoryUIRootMgr>().GetEnterSelectorState();
            // While the selector popup is open, nothing is animated and the cache is left
            // untouched, so the gain still animates on a later call.
            if (isEnterSelectorPop)
            {
                return;
            }
            // Unity cannot start a coroutine on an inactive object, hence the check.
            if (gameObject.activeInHierarchy)
                StartCoroutine(ShowPlayerItems());
        }
    }

    /// <summary>
    /// Any other currency type yields 0, which keeps the widget visible.
    /// </summary>
    int GetItemAmount()
    {
        switch (type)
        {
            case EnmCurrencyType.DIAMOND:
                return DataCenter.Instance.itemData.Diamond;
            case EnmCurrencyType.GOLD:
                return DataCenter.Instance.itemData.Gold;
            case EnmCurrencyType.STONE:
                return DataCenter.Instance.itemData.Stone;
            case EnmCurrencyType.STEEL:
                return DataCenter.Instance.itemData.Steel;
        }
        return 0;
    }

    /// <summary>
    /// Last-seen amount per currency, persisted in GamePref; the animation runs from this value up
    /// to the live one.
    /// </summary>
    int GetAmountCache()
    {
        switch (type)
        {
            case EnmCurrencyType.DIAMOND:
                return GamePref.LAST_DIAMOND_NUM;
            case EnmCurrencyType.GOLD:
                return GamePref.LAST_GOLD_NUM;
            case EnmCurrencyType.STONE:
                return GamePref.LAST_STONE_NUM;
            case EnmCurrencyType.STEEL:

                return GamePref.LAST_STEEL_NUM;
        }
        return 0;
    }

    void SetAmountCache(int value)
    {
        switch (type)
        {
            case EnmCurrencyType.DIAMOND:
                GamePref.LAST_DIAMOND_NUM = value;
                break;
            case EnmCurrencyType.GOLD:
                GamePref.LAST_GOLD_NUM = value;
                break;
            case EnmCurrencyType.STONE:
                GamePref.LAST_STONE_NUM = value;
                break;
            case EnmCurrencyType.STEEL:
                GamePref.LAST_STEEL_NUM = value;
                break;
        }
    }

    /// <summary>
    /// //根据存的本地数据显示
    /// </summary>
    public void SetContent()
    {
        // Shows the cached value, not the live one; ShowPlayerItems writes the cache before
        // animating, so this is the final amount once an animation ends.
        lbItemAmount.text = GameTools.Format(GetAmountCache());

        var maxNum = GetMaxStorage(type); 
        if (spriteProgress != null)
        {
            // For example, a cached 500 against a capacity of 2000 gives a fill of 0.25.
            spriteProgress.fillAmount = (float)GetAmountCache() / maxNum;
        }
    }

    /// <summary>
    /// Snaps back to the stored rest height before each bounce, then dips 5 units and returns
    /// within 0.05s, so rapid repeated calls do not make the widget drift.
    /// </summary>
    private void MedalAnimationPlayTween()
    {
        if (PosY == 0)
        {
            PosY = transform.localPosition.y;
        }
        GetComponentInChildren<TweenScale>().Play();
        Vector3 startPos = transform.localPosition;
        startPos.y = PosY;
        transform.localPosition = startPos;
        startPos.y -= 5;
        var tweenPos = TweenPosition.Begin(gameObject, 0.05f, startPos);
        tweenPos.style = global::UITweener.Style.PingPongOnce;

    }
     /// <summary>
     /// Works out the gain, updates the cache, and runs the animation that matches the currency, or
     /// just refreshes the display when there is no gain.
     /// </summary>
     IEnumerator ShowPlayerItems()
    {
        if (LevelCreation.Instance.RealCreationMapHidden)
        {
            yield break;
        }
         var curItem = GetItemAmount();
         var lastItem = GetAmountCache();
         var offsetItem = curItem - lastItem;
         // The cache is written before the busy check, so a gain that arrives during a running
         // animation is absorbed silently; that animation's closing SetContent then shows the
         // newer total.
         SetAmountCache(curItem);
        if (IsMoneyAniEnable)
        {
            yield break;
        }
        // Raised for both branches and lowered at the end, so guide logic can see that feedback is
        // in progress.
        GuideCondition.CreationMap_FeedbackCount++;
        if (offsetItem > 0)
        {
            IsMoneyAniEnable = true;
            if (type == EnmCurrencyType.DIAMOND)
            {
                 yield return StartCoroutine(PrismAnimation(offsetItem, lastItem));
            }
            else
            {
                 yield return StartCoroutine(MedalAnimation(offsetItem, lastItem));
            }
            IsMoneyAniEnable = false;
        }
         else
        {
            SetContent();
        }
        GuideCondition.CreationMap_FeedbackCount--;        
    }
    #region 奖章动画
    /// <summary>
    /// Counts gold, stone or steel up in steps, spawning one medal per step and bouncing the widget
    /// each time.
    /// </summary>
    IEnumerator MedalAnimation(int moneyWon, int lastMoney)
    {
        var flashParentGo = gameObject;
        if (flashParentGo == null)
        {
             yield break;
        }
        switch (type)
        {
            case EnmCurrencyType.GOLD:
                AudioController.Play("Gui_Macro_Scoring_Medal_Lp");
                break;
            case EnmCurrencyType.STONE:
                AudioController.Play("collect_metal");
                break;
            case EnmCurrencyType.STEEL:
                AudioController.Play("collect_paints");
                break;
        }
         var flash = flashParentGo.transform.Find("Light");
         var scale = flash.GetComponent<TweenScale>();
        scale.enabled = true;
         var parent = GameObject.Find("SpawnMoney");
        LevelCreation.Instance.DarkMoney = false;
         // Example: 1000 gained gives 3 drops of 333, and the label reads last+333, +666, +999.
         // 100 gained gives 0 drops, clamped to 1 drop of 100. 50000 gained gives 166, clamped to
         // 100 drops of 500.
         var dropTimes = moneyWon / Drop_Gold;     
        dropTimes = Mathf.Clamp(dropTimes, 1, 100);
         var dropValue = moneyWon / dropTimes;

         // Held as a float so the fill division in the loop is not integer division.
         float maxGoldNum = GetMaxStorage(type);
        for (var i = 0; i < dropTimes; i++)
        {
            scale.Play();
            MedalAnimationPlayTween();
            var medalGo = GameObjectExtension.Instantiate("Macro3/Feedbacks/MedalMacro", parent.transform.position, Quaternion.identity);
            var medal = medalGo.GetComponent<MedalMacro>();
            switch (type)
            {
                case EnmCurrencyType.GOLD:
                    medal.Sprite.spriteName = "Medail";
                    break;
                case EnmCurrencyType.STONE:
                    medal.Sprite.spriteName = "stone_currency";
                    break;
                case EnmCurrencyType.STEEL:
                    medal.Sprite.spriteName = "steel_currency";
                    break;
            }

            
            //奖章飞向四面八方
            float randomAngle = Random.Range(0, Mathf.PI);
            medal.DirectionX = Mathf.Cos(randomAngle) * 300;
            medal.SlowSpeedY = Mathf.Sin(randomAngle) * 300;
            GenericTool.SetParentNGUI(medalGo, parent);
            lbItemAmount.text = GameTools.Format(lastMoney + dropValue * (i + 1));
            spriteProgress.fillAmount = (lastMoney + dropValue * (i + 1)) / maxGoldNum;
            yield return new WaitForSeconds(0.08f);
            // If the map is hidden mid-count, the loop stops early; SetContent below still jumps
            // to the exact final amount.
            if (LevelCreation.Instance.RealCreationMapHidden)
            {
                break;
            }
        }
        // Fixes the rounding left by integer dropValue and resets the flash so it is hidden until
        // the next run.
        SetContent();
        scale.enabled = false;
        flash.localScale = new Vector3(0, 0, 1);
        StopLoopSound();

    }

    #endregion

    #region 砖石动画
    /// <summary>
    /// Diamond version: the flash comes from the "MoneyStrong" object instead of this widget, and
    /// only the label, not the fill bar, ticks during the loop.
    /// </summary>
    IEnumerator PrismAnimation(int moneyWon, int lastMoney)
    {
         var flashParentGo = GameObject.Find("MoneyStrong");
        if (flashParentGo == null)
        {
             yield break;
        }
        AudioController.Play("Gui_Macro_Scoring_Prism_Lp");
        var flash = flashParentGo.transform.Find("Light");
         var scale = flash.GetComponent<TweenScale>();
        scale.enabled = true;
        var parent = GameObject.Find("SpawnMoney");
        LevelCreation.Instance.DarkMoney = false;
        // Example: 7 diamonds give 7 prisms of 1 each. 250 give 100 prisms of 2, so the label
        // reaches last+200 and SetContent then shows the true total.
        var dropTimes = moneyWon / Drop_Diamond;
        dropTimes = Mathf.Clamp(dropTimes, 1, 100);
        var dropValue = moneyWon / dropTimes;
        
        for (var i = 0; i < dropTimes; i++)
        {
           scale.Play();
           var medalGo = GameObjectExtension.Instantiate("Macro3/Feedbacks/PrismMacro", parent.transform.position, Quaternion.identity);
           var medal = medalGo.GetComponent<MedalMacro>();
            MedalAnimationPlayTween();
            //奖章飞向四面八方
           float randomAngle = Random.Range(0, Mathf.PI);
           medal.DirectionX = Mathf.Cos(randomAngle) * 300;
           medal.SlowSpeedY = Mathf.Sin(randomAngle) * 300;
           GenericTool.SetParentNGUI(medalGo, parent);
           lbItemAmount.text = GameTools.Format(lastMoney + dropValue * (i+1));
            yield return new WaitForSeconds(0.08f);
            if (LevelCreation.Instance.RealCreationMapHidden)
            {
                break;
            }
        }

        SetContent();
        scale.enabled = false;
        flash.localScale = new Vector3(0, 0, 1);
        AudioController.Stop("Gui_Macro_Scoring_Prism_Lp");
    }
    #endregion
    #region 长按钻石商城
    /// <summary>
    /// NGUI press callback. It is ignored while a GuideManage instance exists and for diamonds.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (GuideManage.Instance != null)
        {
            return;
        }
        if (type == EnmCurrencyType.DIAMOND)//钻石
        {      
            return;
        }
        if (isPressed)
        {
            // Holding for 0.2s shows the capacity tip. Releasing sooner cancels the invoke and,
            // because the tip never appeared, opens the shop. Releasing after the tip appeared
            // only hides it.
            Invoke("ShowMaxCoinTips", 0.2f);           
        }
        else
        {
            if (!maxCoinTips.activeSelf)
            {
                ShowingMallSystem.Create(JumpShopSystem.SourceUI, 0, 0);
            }
            CancelInvoke("ShowMaxCoinTips");
            maxCoinTips.SetActive(false);
        }
    }
    void ShowMaxCoinTips()
    {       
        AudioController.Play("openmanu_resource");
        // Converts the pointer's world position into the tip parent's local space so the tip
        // appears at the pointer.
        maxCoinTips.transform.localPosition = maxCoinTips.transform.parent.InverseTransformPoint(tipsPointer.transform.position);
        maxCoinTips.GetComponent<LevelCreationMoneyTips>().ShowTipsBoard(type);
    }
    #endregion

    /// <summary>
    /// Sums the BaseCenter buildings' capacity for the given currency. It returns -1 when no
    /// buildings exist at all, and 0 for diamonds, since their list stays empty.
    /// </summary>
    public static int GetMaxStorage(EnmCurrencyType type)
    {
         var buildingsManager = Framework.GameKernel.Get<BuildingsManager>();
        if (buildingsManager.dicBuidings.Count == 0)
        {
             return -1;
        }
        var capacityList = new List<BuildingData>();

        switch (type)
        {
        	//增加资源总库
            case EnmCurrencyType.GOLD:
                capacityList.AddRange(buildingsManager.GetBuildingByType(BuildingType.BaseCenter));
                break;
            case EnmCurrencyType.STONE:
                capacityList.AddRange(buildingsManager.GetBuildingByType(BuildingType.BaseCenter));
                break;
            case EnmCurrencyType.STEEL:
                capacityList.AddRange(buildingsManager.GetBuildingByType(BuildingType.BaseCenter));
                break;
        }

        var maxMoney = 0;

        foreach (var building in capacityList)
        {
            switch (type)
            {
                case EnmCurrencyType.GOLD:
                    maxMoney += building.config.maxMoneyUnit;
                    break;
                case EnmCurrencyType.STONE:
                    maxMoney += building.config.maxStoneUnit;
                    break;
                case EnmCurrencyType.STEEL:
                    maxMoney += building.config.maxSteelUnit;
                    break;
            }
        }

        return maxMoney; 
    }
	
	 /// <summary>
	 /// Same sum for any chosen building type. A currency without a case, such as diamond, adds
	 /// nothing and gives 0.
	 /// </summary>
	 public static int GetMaxStorage(BuildingType bType,EnmCurrencyType cType)
    {
         var buildingsManager = Framework.GameKernel.Get<BuildingsManager>();
        if (buildingsManager.dicBuidings.Count == 0)
        {
             return -1;
        }
		List<BuildingData> capacityList = buildingsManager.GetBuildingByType(bType);

        var maxMoney = 0;

        foreach (var building in capacityList)
        {
            switch (cType)
            {
                case EnmCurrencyType.GOLD:
                    maxMoney += building.config.maxMoneyUnit;
                    break;
                case EnmCurrencyType.STONE:
                    maxMoney += building.config.maxStoneUnit;
                    break;
                case EnmCurrencyType.STEEL:
                    maxMoney += building.config.maxSteelUnit;
                    break;
            }
        }

        return maxMoney; 
    }
}
