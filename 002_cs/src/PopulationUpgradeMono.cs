/*
 * Drives the population-upgrade widget from messages. It shows the next level's energy cost and
 * extra population, lights the level pips, displays current over max food, and pulses a ring once
 * energy covers the cost. The level is read from PVPGamePlay on every refresh. After battle start,
 * UpdateFood repeats every 0.2 s. OnUpgrade does not change the level itself; it sends an upgrade
 * command through the lock-step manager.
 */
using UnityEngine;

public class PopulationUpgradeMono : MonoBehaviour
{

	public UILabel LbCost;
	public UILabel LbPoPuData;
	public UILabel LbNextLvPopo;
	public GameObject BugUpgrade;
	public Transform LvTransform;
	public Transform SprSelect;
	public UISprite LbIcon;
	private bool isStart;
	/// <summary>
	/// Cached config for the level after the current one. GetNextLvConfig reloads it whenever its
	/// Level no longer equals the current level plus 1.
	/// </summary>
	private dataconfig.PvpPopulation nextLvConfig;

	private void Awake()
	{
		Messenger.AddListener ("MSG_COREPLAY_LOGIC_START", OnBattleStart);
		Messenger.AddListener ("MSG_PVP_EXTRA_FOOD_UPGRADE_FINSH", Refresh);
		Messenger.AddListener<float>("MSG_PVP_ENERGY_PERCENT_CHANGE", onMSG_PVP_ENERGY_PERCENT_CHANGE);
		Messenger.AddListener<int>("MSG_ENERGY_COST", onMSG_ENERGY_COST);
		Messenger.AddListener<bool>("MSG_POPULATION_UPGRADE_VISIBLE", onMSG_POPULATION_UPGRADE_VISIBLE);
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener ("MSG_COREPLAY_LOGIC_START", OnBattleStart);
		Messenger.RemoveListener ("MSG_PVP_EXTRA_FOOD_UPGRADE_FINSH", Refresh);
		Messenger.RemoveListener<float> ("MSG_PVP_ENERGY_PERCENT_CHANGE", onMSG_PVP_ENERGY_PERCENT_CHANGE);
		Messenger.RemoveListener<int> ("MSG_ENERGY_COST", onMSG_ENERGY_COST);
		Messenger.RemoveListener<bool>("MSG_POPULATION_UPGRADE_VISIBLE", onMSG_POPULATION_UPGRADE_VISIBLE);
	}

	void onMSG_PVP_ENERGY_PERCENT_CHANGE(float percent)
	{
		SetCircleAnimationState ();
	}

	void onMSG_POPULATION_UPGRADE_VISIBLE(bool visible)
	{
		this.gameObject.SetActive (visible);
	}

	void onMSG_ENERGY_COST(int cost)
	{
		SetCircleAnimationState ();
	}

	void SetCircleAnimationState()
	{
		var config = this.GetNextLvConfig ();
		if (config != null)
		{
			// The ring fill is current energy divided by the next level's cost. For example, 30
			// energy against a cost of 120 gives 0.25.
			LbIcon.fillAmount = (float)PvpEnergyDataManager.Instance.CurEnegryNum/(float)config.EnergyCost;
			if(PvpEnergyDataManager.Instance.CurEnegryNum >= config.EnergyCost)
			{
				// A TweenAlpha on SprSelect marks the pulse as running. The pulse therefore starts
				// once when energy reaches the cost and is removed once energy falls below it.
				if(this.SprSelect.GetComponent<TweenAlpha>() ==  null)
				{
					this.PlayCircleAnimation ();
				}
			}
			else
			{
				if(this.SprSelect.GetComponent<TweenAlpha>() !=  null)
				{
					this.EndCircleAnimation ();
				}
			}
		}
		else
		{
			// At top level there is no next config, so the ring is emptied and any pulse is
			// stopped.
			LbIcon.fillAmount = 0;
			if(this.SprSelect.GetComponent<TweenAlpha>() !=  null)
			{
				this.EndCircleAnimation ();
			}
		}

	}

	void OnBattleStart()
	{
		this.Refresh ();
		InvokeRepeating ("UpdateFood", 0F ,0.2F);
	}

	/// <summary>
	/// 开启循环动画
	/// </summary>
	void PlayCircleAnimation()
	{
		SprSelect.gameObject.SetActive (true);
		TweenAlpha.Begin (SprSelect.gameObject, 0.2F, 0F).style = UITweener.Style.PingPong;
	}

	/// <summary>
	/// 终结循环动画
	/// </summary>
	void EndCircleAnimation()
	{
		// Removing the tween is how SetCircleAnimationState tells that the pulse has stopped.
		// Alpha is restored to 1 before the ring is hidden.
		GameObject.Destroy (SprSelect.GetComponent<TweenAlpha>());
		SprSelect.GetComponent<UISprite> ().alpha = 1F;
		SprSelect.gameObject.SetActive (false);
	}

	public void OnUpgrade()
	{
		Debug.Log ("on upgrade");
		cs.LSCommand cmd = CorePlayManager.Instance.CmdHelper.CreateCmdUpgradePopulationLimit ();
		LockStep.LockStepManager.Instance.SendCommand (cmd);
	}

	void UpdateFood()
	{
		if (this.isStart)
		{
			var curFood = PVPGamePlay.Instance.curFood;
			var max = PVPGamePlay.Instance.maxFoodLimit;
			var isTopLv = GetNextLvConfig () == null;
			var overLimit = curFood >= max;
			var curFoodStr = string.Format ("{0}/{1}" , curFood.ToString() ,max.ToString());
			// The count turns red once food reaches or exceeds the limit, for example 20/20.
			this.LbPoPuData.text = GameTools.DrawStringColor (curFoodStr, overLimit?STRING_COLOR.RED  :STRING_COLOR.WHITE);
		}
	}

	private void Refresh()
	{
		this.isStart = true;
		//等级显示
		var nextLvConfig = this.GetNextLvConfig ();
		// At top level, the next-level text, upgrade button and cost panel are hidden. Nothing
		// here shows them again.
		if (nextLvConfig == null)
		{
			this.LbNextLvPopo.gameObject.SetActive (false);
			this.BugUpgrade.SetActive (false);
			this.LbCost.transform.parent.gameObject.SetActive (false);
		}
		else
		{
			this.LbCost.text = nextLvConfig.EnergyCost.ToString ();
			this.LbNextLvPopo.text = GameTools.DrawStringColor("+" + nextLvConfig.ExtraPopulation.ToString(),STRING_COLOR.GREEN);
		}
		// Lights pips lv1 to lv5 up to extraFoodLimitLv. For example, level 2 shows pro on lv1 and
		// lv2 and hides it on lv3 to lv5. The loop stops at the first missing lv child.
		for (int i = 0; i <= 4; i++)
		{
			var target = this.LvTransform.Find ("lv" + (i + 1));
			if (target == null)
			{
				//没找到
				break;
			}
			if (i + 1  <= PVPGamePlay.Instance.extraFoodLimitLv)
			{
				target.Find ("pro").gameObject.SetActive (true);	
			}
			else
			{
				target.Find ("pro").gameObject.SetActive (false);	
			}
		}
		// Every refresh also sends a statistics record carrying the current upgrade level.
		DSSkillData mdata = new DSSkillData ();
		mdata.type = "DCwarSkill";
		mdata.warId = BattleDataCenter.Instance.RoomId.ToString();
		mdata.Guid = DataCenter.Instance.player.playerID.ToString();
		mdata.ETime = GameTools.GetServerTime ();
		mdata.BLvl = DataCenter.Instance.GetBuilding (1);
		mdata.RLvl = DataCenter.Instance.player.level;
		mdata.SkillID = 99999;
		mdata.SkillLevel = PVPGamePlay.Instance.extraFoodLimitLv;
		DataStatisticsManager.sendDataStatistics (mdata);


	}

	dataconfig.PvpPopulation GetNextLvConfig()
	{
		int curLv = PVPGamePlay.Instance.extraFoodLimitLv;
		// A null result, meaning there is no next level, is looked up again on every call. A found
		// config is reused while the level is unchanged.
		if (this.nextLvConfig == null)
		{
			this.nextLvConfig =  ResBinData.Instance.GetPvpPopulationConfigByLv (curLv + 1);
		}
		else
		{
			if (this.nextLvConfig.Level != curLv + 1)
			{
				this.nextLvConfig =  ResBinData.Instance.GetPvpPopulationConfigByLv (curLv + 1);
			}
		}
		return this.nextLvConfig;
	}
		
}
