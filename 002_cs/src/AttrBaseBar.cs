/*
 * Shows one row of a building dialog for a single attribute: gold, stone or steel capacity, or
 * mining speed. Each row has an icon, a title, a value text and a two-layer progress bar. Each
 * public Set*View method stores the building and view in `_data` and `_view`, then fills the text
 * and the bar for that view. The three resource views hide the row when the building's config has
 * no capacity for that resource. In the resource views, the method reschedules its matching update
 * callback one second later. That callback redraws through the same Set method, so the row
 * refreshes every second until the building's status leaves Work. OnDestroy cancels any pending
 * refresh.
 */
using UnityEngine;
using dataconfig;

public class AttrBaseBar : MonoBehaviour
{
	public UISprite	iconSprite;
	public UILabel	lbTitle;
	public UILabel	lbTextValue;
	public UILabel  lbVip;
	public UISlider progressBar;
	/// <summary>
	/// Overwritten in Awake with the slider's foreground sprite, so any value set in the inspector
	/// is replaced.
	/// </summary>
	public UISprite progressFore;
	/// <summary>
	/// Second layer whose width is set directly from the second rate, showing how far the next
	/// level would reach.
	/// </summary>
	public UISprite progressSprite;

	/// <summary>
	/// Last arguments given to a Set*View method; the update callbacks reuse them to redraw without
	/// new input.
	/// </summary>
	private BuildingData 		_data;
	private BuildingDialog.ViewType	_view;

	private void Awake()
	{
		progressFore 	= progressBar.foreground.GetComponent<UISprite>();
	}
	
	/// <summary>
	/// rate1 drives the slider fill and rate2 the overlay width as a fraction of the slider's full
	/// width. For example, fullSize.x 300 with rate2 0.6 gives a 180-wide overlay. The fill takes
	/// the map's color and the overlay takes the training color for the same color index.
	/// </summary>
	private void setProgressBar(float rate1, float rate2)
	{
		Color mColor=ColorTool.GetColorFromIndex(MapController.Instance.GetColorIndex());
		progressBar.value 		= rate1;
		progressSprite.width    = (int)(progressBar.fullSize.x * rate2);
		progressFore.color		=mColor;
		progressSprite.color	= ColorTool.GetColorForTraining(ColorTool.GetColorIndex(mColor));
		// Each layer switches sprite name once its rate reaches 0.99, so a nearly full bar is
		// drawn like a full one.
		progressFore.spriteName	= (rate1 >= 0.99f)? "progress_front1" : "progress_front11";
		progressSprite.spriteName = (rate2 >= 0.99f)? "progress_front1" : "progress_front11";
		// Both layers are hidden whenever rate1 is zero or negative, even if rate2 is positive.
		progressFore.alpha		= (rate1 > 0)? 1 : 0;
		progressSprite.alpha	= (rate1 > 0)? 1 : 0;
	}

	/// <summary>
	/// Currency types not listed here fall back to the gold icon.
	/// </summary>
	private string getStoreSprite(cs.EnmCurrencyType type)
	{
		switch(type)
		{
			case cs.EnmCurrencyType.GOLD: return "icon_gold";
			case cs.EnmCurrencyType.STONE: return "stone_currency";
			case cs.EnmCurrencyType.STEEL: return "steel_currency";
		}
		return "icon_gold";
	}

    /// <summary>
    /// Information and Accelerate views show stock against capacity. UpgradeInfo shows capacity
    /// plus the change at the next level, drawn on a bar of levels.
    /// </summary>
    public void SetGoldView(BuildingData data, BuildingDialog.ViewType view)
    {
        _data = data;
        _view = view;
        // Zero or negative capacity hides the row and returns before any refresh is scheduled,
        // which also stops a running refresh loop.
        if (data.config.maxMoneyUnit <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        iconSprite.spriteName = "icon_gold";
        iconSprite.MakePixelPerfect();
        switch (view)
        {
            case BuildingDialog.ViewType.Information:
            case BuildingDialog.ViewType.Accelerate:
                lbTitle.text = GameTools.GetText("building230");
                lbTextValue.text = string.Format("{0}/{1}", GameTools.Format(data.gold), GameTools.Format(data.config.maxMoneyUnit));
                // For example, 250 gold with capacity 1000 fills the bar to 0.25 with no overlay.
                setProgressBar((float)data.gold/(float)data.config.maxMoneyUnit, 0);
                // Schedules updateGold, which calls this method again, so the redraw repeats every
                // second.
                Invoke("updateGold", 1);
                break;
            case BuildingDialog.ViewType.UpgradeInfo:
                lbTitle.text = GameTools.GetText("building230");
                int maxLevel = data.GetMaxLevel();
                BuildConfig next = data.GetNext();
                if( next != null)
                {
                    // Capacity change at the next level. For example, 5000 now and 8000 next shows
                    // "5000 +3000" in the green color tag; a drop shows "-" with the absolute
                    // difference.
                    int factor = next.maxMoneyUnit - data.config.maxMoneyUnit;
                    if ( factor != 0)
                    {
                        string prefix = (factor <= 0)? "-" : "+";
                        lbTextValue.text = string.Format("{0} [00E636]{1}{2}[-]", GameTools.Format(data.config.maxMoneyUnit), prefix , GameTools.Format(Mathf.Abs(factor)));
                    }
                    else
                    {
                        lbTextValue.text = string.Format("{0}", GameTools.Format(data.config.maxMoneyUnit));
                    }
                    // Level bar, for example level 3 of 10 fills 0.3, and the overlay for next
                    // level 4 reaches 0.4.
                    setProgressBar((float)data.level/(float)maxLevel, (float)next.level/(float)maxLevel);
                }
                else
                {
                    lbTextValue.text = GameTools.Format(data.config.maxMoneyUnit);
                    // At the last level the bar is full and there is no overlay.
                    setProgressBar(1, 0);
                }
                Invoke("updateGold", 1);
                break;
        }
    }

	/// <summary>
	/// SetGoldView has just scheduled the next call. Cancelling it here ends the loop once the
	/// building is not working, after one last redraw.
	/// </summary>
	private void updateGold()
	{
		SetGoldView(_data, _view);
		if (_data.status != BuildingStatus.Work)
		{
			CancelInvoke("updateGold");
		}
	}
	
	/// <summary>
	/// Same flow as SetGoldView for stone, with its own callback name so the three rows refresh
	/// independently.
	/// </summary>
	public void SetStoneView(BuildingData data, BuildingDialog.ViewType view)
	{
		_data = data;
        _view = view;
		if (data.config.maxStoneUnit <= 0)
		{
			gameObject.SetActive(false);
			return;
		}
        gameObject.SetActive(true);

		iconSprite.spriteName = "icon_stone";
		iconSprite.MakePixelPerfect();
		switch (view)
		{
			case BuildingDialog.ViewType.Information:
			case BuildingDialog.ViewType.Accelerate:
			lbTitle.text = GameTools.GetText("building231");
			lbTextValue.text = string.Format("{0}/{1}", GameTools.Format(data.stone), GameTools.Format(data.config.maxStoneUnit));
            setProgressBar((float)data.stone/(float)data.config.maxStoneUnit, 0);
			Invoke("updateStone", 1);
			break;
			case BuildingDialog.ViewType.UpgradeInfo:
			lbTitle.text = GameTools.GetText("building231");
			int maxLevel = data.GetMaxLevel();
			BuildConfig next = data.GetNext();
			if( next != null)
			{
				int factor = next.maxStoneUnit - data.config.maxStoneUnit;
				if ( factor != 0)
				{
					string prefix = (factor <= 0)? "-" : "+";
					lbTextValue.text = string.Format("{0} [00E636]{1}{2}[-]", GameTools.Format(data.config.maxStoneUnit), prefix, GameTools.Format(Mathf.Abs(factor)));
				}
				else
				{
					lbTextValue.text = string.Format("{0}", GameTools.Format(data.config.maxStoneUnit));
				}
                setProgressBar((float)data.level/(float)maxLevel, (float)next.level/(float)maxLevel);
			}
			else
			{
				lbTextValue.text = GameTools.Format(data.config.maxStoneUnit);
                setProgressBar(1, 0);
			}
			Invoke("updateStone", 1);
			break;
		}
	}
	
	private void updateStone()
	{
		SetStoneView(_data, _view);
		if (_data.status != BuildingStatus.Work)
		{
			CancelInvoke("updateStone");
		}
	}

	/// <summary>
	/// Same flow as SetGoldView for steel, using updateSteel as its refresh callback.
	/// </summary>
	public void SetSteelView(BuildingData data, BuildingDialog.ViewType view)
	{
		_data = data;
        _view = view;
		if (data.config.maxSteelUnit <= 0)
		{
			gameObject.SetActive(false);
			return;
		}
        gameObject.SetActive(true);

		iconSprite.spriteName = "icon_steel";
		iconSprite.MakePixelPerfect();
		switch (view)
		{
			case BuildingDialog.ViewType.Information:
			case BuildingDialog.ViewType.Accelerate:
			lbTitle.text = GameTools.GetText("building232");
			lbTextValue.text = string.Format("{0}/{1}", GameTools.Format(data.steel), GameTools.Format(data.config.maxSteelUnit));
            setProgressBar((float)data.steel/(float)data.config.maxSteelUnit, 0);
			Invoke("updateSteel", 1);
			break;
			case BuildingDialog.ViewType.UpgradeInfo:
			lbTitle.text = GameTools.GetText("building232");
			int maxLevel = data.GetMaxLevel();
			BuildConfig next = data.GetNext();
			if( next != null)
			{
				int factor = next.maxSteelUnit - data.config.maxSteelUnit;
				if ( factor != 0)
				{
					string prefix = (factor <= 0)? "-" : "+";
					lbTextValue.text = string.Format("{0} [00E636]{1}{2}[-]", GameTools.Format(data.config.maxSteelUnit), prefix, GameTools.Format(Mathf.Abs(factor)));
				}
				else
				{
					lbTextValue.text = string.Format("{0}", GameTools.Format(data.config.maxSteelUnit));
				}
                setProgressBar((float)data.level/(float)maxLevel, (float)next.level/(float)maxLevel);
			}
			else
			{
				lbTextValue.text = GameTools.Format(data.config.maxSteelUnit);
                setProgressBar(1, 0);
			}
			Invoke("updateSteel", 1);
			break;
		}
	}
	
	private void updateSteel()
	{
		SetSteelView(_data, _view);
		if (_data.status != BuildingStatus.Work)
		{
			CancelInvoke("updateSteel");
		}
	}

	/// <summary>
	/// Never hides the row; the dialog decides whether a speed row is shown. No refresh loop is
	/// scheduled here.
	/// </summary>
	public void SetSpeedView(BuildingData data, BuildingDialog.ViewType view)
	{
		_data = data;
        _view = view;
        iconSprite.spriteName = "icon_work";
        iconSprite.MakePixelPerfect();

        lbTitle.text = GameTools.GetText("building282");
		string miningSpeedFormat = GameTools.GetText("building281");
        int minePerHour = 0;
		switch (view)
		{
			case BuildingDialog.ViewType.Information:
				miningSpeedFormat += " {0} ";
				// Output per hour is 3600 / perTime * perUnit. For example, perTime 10 and perUnit
				// 5 give 1800.
				minePerHour = Mathf.FloorToInt(3600 / data.perTime * data.perUnit);
				lbTextValue.text = string.Format(miningSpeedFormat, GameTools.Format(minePerHour));
				lbVip.text = GetVIPAddition();
				lbVip.color = DataCenter.Instance.player.color;
				lbVip.transform.localScale = new Vector3(0.587f,0.587f,0.587f);
				setProgressBar(1, 0);
				break;
			case BuildingDialog.ViewType.Accelerate:
				miningSpeedFormat += "{0} [00E636]+{1}[-]";
				lbVip.text = GetVIPAddition();
				lbVip.color = DataCenter.Instance.player.color;
				lbVip.transform.localScale = new Vector3(0.587f,0.587f,0.587f);
				BoostSpeedDone speedConfig = AccelerateFormule.GetAccelerateConfig(AccelerateFormule.FormuleType.GoldProduct);
				minePerHour = Mathf.FloorToInt(3600 / data.perTime * data.perUnit);
				if ( data.accProgress != null)
				{
					// While a boost is running, the shown rate already includes it. It is split
					// into a base part and the boost part: 3000 with boostEffect 2 shows "1500
					// +1500".
					int showValue = Mathf.FloorToInt(minePerHour / Mathf.Max(speedConfig.boostEffect, 1));
					lbTextValue.text = string.Format(miningSpeedFormat, GameTools.Format(showValue), GameTools.Format(minePerHour-showValue) );
				}
				else
				{
					// Without a boost, shows the current rate plus the extra a boost would add:
					// 1500 with effect 2 shows "1500 +1500".
					lbTextValue.text = string.Format(miningSpeedFormat, GameTools.Format(minePerHour), GameTools.Format(Mathf.FloorToInt(minePerHour * (speedConfig.boostEffect - 1))));
				}
				// The fill shows the unboosted share: effect 2 fills half, with the overlay full.
				setProgressBar(1 / speedConfig.boostEffect, 1);
				break;

			case BuildingDialog.ViewType.UpgradeInfo:
				lbVip.text = GetVIPAddition();
				lbVip.color = DataCenter.Instance.player.color;
				lbVip.transform.localScale = new Vector3(0.587f,0.587f,0.587f);
				// Uses config values rather than live data and multiplies by the VIP factor, so it
				// is comparable with the next level's figure.
				minePerHour = Mathf.FloorToInt(3600 / data.config.proPerNeedTime * data.config.numPerUnit * GetAccVip());
				int maxLevel = data.GetMaxLevel();
			    BuildConfig next = data.GetNext();
                BoostSpeedDone specConfig = AccelerateFormule.GetAccelerateConfig(AccelerateFormule.FormuleType.GoldProduct);
                if( next != null)
				{
						miningSpeedFormat += "{0} [00E636]+{1}[-]";
                        int nextProduction = Mathf.FloorToInt(3600 / next.proPerNeedTime * next.numPerUnit * GetAccVip());
						// The green part is the gain per hour at the next level, computed with the
						// same VIP factor.
						lbTextValue.text = string.Format(miningSpeedFormat, GameTools.Format(minePerHour), GameTools.Format(nextProduction - minePerHour) );
                        setProgressBar((float)data.level/(float)maxLevel, (float)next.level/(float)maxLevel);
				}
				else
				{
					miningSpeedFormat += " {0}";
					lbTextValue.text = string.Format(miningSpeedFormat, GameTools.Format(minePerHour));
					setProgressBar(1, 1);
				}
				break;
		}
	}

	/// <summary>
	/// Returns localized text with the VIP collect bonus as a whole percent, for example 0.2
	/// becomes 20. Returns empty when there is no VIP time or no positive bonus.
	/// </summary>
	private string GetVIPAddition()
	{
		if (DataCenter.Instance.player.vipTime != 0)
		{
			var config = GetXmlDataByType(DataCenter.Instance.player.vipId);
			if (config != null && config.collectResVIP > 0)
			{
				return GameTools.GetText("building283", (int)(config.collectResVIP * 100));
			}
			else
			{
				return string.Empty;
			}
		}
		return string.Empty;
	}
	
	//GetVipConfig,based on type
	private dataconfig.VIPConfig GetXmlDataByType(int _type)
	{
		dataconfig.VIPConfigArray Configitem = ResBinData.Instance.GetVIPConfigArray();
		for (int i = 0; i < Configitem.items.Count; i++)
		{
			if (Configitem.items[i].type == _type)
				return ResBinData.Instance.GetVIPConfigById(Configitem.items[i].id);
		}
		return null;
	}
	
	//return the additon
	private float GetAccVip()
	{
		if ( DataCenter.Instance.player.vipTime!=0 ) 
		{
			var config = GetXmlDataByType(DataCenter.Instance.player.vipId);
			return config.collectResVIP+1.0f;
		}
		return 1;
	}
	
	/// <summary>
	/// Cancels every pending refresh so no callback runs against a destroyed row.
	/// </summary>
	private void OnDestroy()
	{
		CancelInvoke("updateGold");
		CancelInvoke("updateStone");
		CancelInvoke("updateSteel");
		_data = null;
	}
}
