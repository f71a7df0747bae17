/*
 * Shows one achievement (SuccesComponent) as a panel with title, description, progress bar, up to
 * four step stars, a reward preview and a claim button. Initialise redraws everything from the
 * component and caches its state and step. OnAchievementUpdate compares those cached values with
 * the component to detect a finished step or completion, and plays the star animation through
 * successRewardFinish before redrawing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dataconfig;
using System;
using cs;

public class SuccessUIContainer : MonoBehaviour
{
	public Success SuccesComponent;
	public UILabel Title;
	public UILabel Description;
	public UIButton RewardButton;
	public UIGrid RewardGrid;
	public GameObject StepsParent;

	public AchievementStatus UIState;
	
	public GameObject objReward1;
	public GameObject objReward2;
	public GameObject FinishObj;
	public GameObject IconAtt;
	public GameObject IconDef;
	public GameObject IconPro;
	public GameObject RewardRect;
	
	public UISlider ProgressBar;
	public UILabel ProgressLabel;
	
	/// <summary>
	/// State and step as seen by the last Initialise; OnAchievementUpdate compares them with the
	/// component to spot a change.
	/// </summary>
	private AchievementStatus m_status;
	private int m_index;
	
	
	/// <summary>
	/// Maps a reward key from SuccesComponent.m_dicRewards to its sprite name; setRewardsView looks
	/// up every key except "XP".
	/// </summary>
	private Dictionary<string, string> m_imageString;

	void Awake()
	{
		//watch for the achievement update message
		Messenger.AddListener<string>("MSG_ACHIEVEMENT_UPDATE",OnAchievementUpdate);
		m_imageString = new Dictionary<string, string>();
		m_imageString.Add(EnmCorpsType.TANK.ToString(), "ItemTank1");
		m_imageString.Add(EnmCorpsType.BUNKER.ToString(), "ItemBunker1");
		m_imageString.Add(EnmCorpsType.TURRET.ToString(), "ItemTurret1");
		m_imageString.Add(EnmCorpsType.CANON.ToString(), "ItemCanon1");
		m_imageString.Add(EnmCorpsType.BOMB.ToString(), "bomb1");
		m_imageString.Add(EnmCorpsType.GEYSER.ToString(), "Geyser1");
		m_imageString.Add(EnmCorpsType.SNIPER.ToString(), "ItemSniper1");
		m_imageString.Add(EnmCorpsType.RUCHER.ToString(), "ItemRuche1");
		m_imageString.Add(EnmCorpsType.DALLE_TRAP.ToString(), "dalleTrap1");
		m_imageString.Add(EnmCorpsType.TURTLE.ToString(), "ItemTurtle1");
		m_imageString.Add(EnmCorpsType.ROTOTANK.ToString(), "ItemRotoTank1");
		m_imageString.Add(EnmCorpsType.TESLA.ToString(), "ItemTesla1");
		m_imageString.Add(EnmCorpsType.VAN.ToString(), "Item_car1");
		m_imageString.Add(EnmCorpsType.GUARD.ToString(), "ItemSoldier1");
		m_imageString.Add(EnmInhabyType.INHABY_1.ToString(), "ItemTank1");
		m_imageString.Add("SoftCurrencyReward", "Weak_currency");
		m_imageString.Add("HardCurrencyReward", "Strong_currency");
		m_imageString.Add("XP", "Strong_currency");
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<string>("MSG_ACHIEVEMENT_UPDATE",OnAchievementUpdate);
	}

	void OnAchievementUpdate(string id)
	{
		if( SuccesComponent != null && SuccesComponent.ID == id )
		{
			// && binds tighter than ||, so this fires when the achievement has just turned
			// Completed, or whenever the step differs from the cached one, e.g. 1 cached and 2
			// now.
			if( m_status != AchievementStatus.Completed &&
			    SuccesComponent.State == AchievementStatus.Completed || m_index != SuccesComponent.CurrentStep)
			{
				successRewardFinish();
				SuccesComponent.createByAchievement(SuccesComponent.achievement);
			}

			//refresh
			Initialise();
		}
	}
	
	void OnEnable()
	{
		if( SuccesComponent != null )
		{
			Initialise();
		}

	}
	
	public IEnumerator SuccessAnimation()
	{
		StepsParent.SetActive(true);
		
		// Animates slot Step0(5 - TotalStepCount + CurrentStep); with 3 steps and CurrentStep 1
		// that is Step03.
		GameObject star = StepsParent.transform.FindChild("Step0"+(4-(SuccesComponent.TotalStepCount-SuccesComponent.CurrentStep)+1)).gameObject;//star.
		star.SetActive(true);
		GameObject starChild = star.transform.GetChild(0).gameObject;
		
		UISprite sprite = starChild.GetComponent<UISprite>();
		sprite.enabled = true;
		// Starts invisible, five times larger and turned 45 degrees, so the tweens shrink, fade in
		// and straighten it over 0.2 s.
		sprite.alpha = 0;
		starChild.transform.localScale = Vector3.one*5;
		starChild.transform.rotation = Quaternion.Euler(0,0,45);

		
		TweenScale.Begin(starChild,0.2f, Vector3.one);
		TweenAlpha.Begin(starChild,0.1f, 1);
		TweenRotation.Begin(starChild,0.2f, Quaternion.identity);
		
		yield return new WaitForSeconds(0.2f);
		
		GenericTool.TweenScaleBumpIn(gameObject, Vector3.one);
		
		Initialise();
	}
	
	public void Initialise()
	{
		// Leaves m_status and m_index stale while inactive; OnEnable calls this again once the
		// panel is shown.
		if(gameObject!=null&&!gameObject.activeInHierarchy)
			return;
		//text visibility
		m_status = SuccesComponent.State;
		m_index = SuccesComponent.CurrentStep;

		Title.text = SuccesComponent.GetTitle();
		Description.text = SuccesComponent.GetDescription();

		RewardButton.gameObject.SetActive(SuccesComponent.State == AchievementStatus.Unlocked);
		RewardButton.enabled = SuccesComponent.State == AchievementStatus.Unlocked;

		//if complete don't show the icon
		FinishObj.SetActive(false);

		//ProgressBar
		UpdateProgressBar();
		setRewardsView();
		RewardRect.SetActive(SuccesComponent.State == AchievementStatus.Locked);
		if( SuccesComponent.State == AchievementStatus.Completed )
		{
			InitialiseCompleteState();
		}
		else
		{
			//the parent has to be active for the coroutine to start
			StepsParent.SetActive(true);
			
			//show stars for steps completed & not completed
			for( int i = 0; i < 4; i++ )
			{
				GameObject Star = StepsParent.transform.FindChild("Step0"+(i+1)).gameObject;
				// Slots fill from Step04 downward: with TotalStepCount 2 only Step03 and Step04 (i
				// = 2, 3) show.
				bool show = SuccesComponent.TotalStepCount > 3 - i;
				Star.SetActive(show);
				if( show )
				{
					// A star is lit when its index is below CurrentStep plus the unused slots;
					// with 2 steps and CurrentStep 1 the threshold is 3, so Step03 is lit and
					// Step04 is empty.
					if(i >= (SuccesComponent.CurrentStep+(4-SuccesComponent.TotalStepCount)))
					{
						Star.transform.GetChild(0).gameObject.GetComponent<UISprite>().enabled = false;
					}
					else
					{
						Star.transform.GetChild(0).gameObject.GetComponent<UISprite>().enabled = true;
					}
				}
			}
		}
		// Counts calls that get past the activity check, so each refresh of the same panel adds
		// one.
		SuccesManager.Instance.InitialisedSuccesPanelCount+=1;
	}


	/// <summary>
	/// One reward uses objReward1 and two use objReward2, with slots filled in dictionary order;
	/// with zero or more than two rewards neither panel is changed.
	/// </summary>
	private void setRewardsView()
	{
		Dictionary<string, int> rewards = SuccesComponent.m_dicRewards;
		int Rewards_Number = rewards.Count;

		if(Rewards_Number==1)
		{
			objReward1.SetActive(true);											//显示奖励界面1
			objReward2.SetActive(false);
			Transform reward = objReward1.transform;

			foreach (KeyValuePair<string, int> pair in rewards)
			{
				UISprite sprite = reward.FindChild("SpriteIcon").GetComponent<UISprite>();
				UILabel lbAmount = reward.FindChild("lbAmount").GetComponent<UILabel>();
				UILabel lbXP = reward.FindChild("LbXP").gameObject.GetComponent<UILabel>();

				// "XP" shows only its amount, with LbXP instead of an icon; any other key must be
				// in m_imageString, or the indexer throws KeyNotFoundException.
				if(pair.Key != "XP")
				{
					sprite.spriteName = m_imageString[pair.Key];
					lbAmount.text = pair.Value.ToString();
					sprite.enabled = true;
					lbXP.enabled = false;
				} 
				else
				{
					lbAmount.text = pair.Value.ToString();
					sprite.enabled = false;
					lbXP.enabled = true;; 
				}

			}
		}else if(Rewards_Number==2)
		{
			objReward1.SetActive(false);										//显示奖励界面2
			objReward2.SetActive(true);
			Transform reward = objReward2.transform;
			int i = 0;

			foreach (KeyValuePair<string, int> pair in rewards)
			{
				// Incremented first, so children are SpriteIcon1, lbAmount1, LbXP1, then the same
				// names ending in 2.
				i++;
				UISprite sprite = reward.FindChild("SpriteIcon"+i).GetComponent<UISprite>();
				UILabel lbAmount = reward.FindChild("lbAmount"+i).GetComponent<UILabel>();
				UILabel lbXP = reward.FindChild("LbXP"+i).GetComponent<UILabel>();

				if(pair.Key != "XP")
				{
					sprite.spriteName = m_imageString[pair.Key];
					lbAmount.text = pair.Value.ToString();
					sprite.enabled = true;
					lbXP.enabled = false;
				} 
				else
				{
					lbAmount.text = pair.Value.ToString();
					sprite.enabled = false;
					lbXP.enabled = true;
				}
			}
		}
	}


	private void InitialiseCompleteState()
	{
		//its completed rotate the numbers and show the final icon
		FinishObj.SetActive(true);
		
		// Integer Random.Range excludes its upper bound, so the stamp tilts from -10 to 9 degrees
		// and lands at x 630 to 669 and y 20 to 49.
		FinishObj.transform.localRotation = Quaternion.Euler(new Vector3(0,0,UnityEngine.Random.Range(-10,10)));
		FinishObj.transform.localPosition = new Vector3(650,30,0)+new Vector3(UnityEngine.Random.Range(-20,20),UnityEngine.Random.Range(-10,20),0);
		
		
		//show stars for steps completed
		for( int i = 0; i < 4; i++ )
		{
			GameObject Star = StepsParent.transform.FindChild("Step0"+(i+1)).gameObject;
			bool show = SuccesComponent.TotalStepCount > 3 - i;
			Star.SetActive(show);
			if( show )
			{
				Star.transform.GetChild(0).gameObject.GetComponent<UISprite>().enabled = true;
			}
		}
		// Only the visible reward panel fades, because SetAlpha stops at an inactive object and
		// its whole subtree.
		SetAlpha(objReward1,0.5f);
		SetAlpha(objReward2,0.5f);
	}
	
	
	private void SetAlpha(GameObject obj,float alpha)
	{
		if( !obj.activeSelf )
		{
			return;
		}
		
		var widget = obj.GetComponent<UIWidget>();
		if( widget != null )
		{
			widget.alpha = alpha;
		}
		
		int count = obj.transform.childCount;
		for( int i = 0; i < count; i++ )
		{
			SetAlpha(obj.transform.GetChild(i).gameObject,alpha);
		}
	}
	
	public void UpdateProgressBar()
	{
		// Unlocked and Completed show a full bar with a blank label; otherwise 3 of 10 gives
		// "3/10" and 0.3.
		if( SuccesComponent.State == AchievementStatus.Unlocked ||
		   SuccesComponent.State == AchievementStatus.Completed )
		{
			ProgressLabel.text = " ";
			ProgressBar.value = 1;
		}
		else
		{
			ProgressLabel.text = string.Format("{0}/{1}",SuccesComponent.VarStepData,SuccesComponent.maxStepData);
			ProgressBar.value = (float)SuccesComponent.VarStepData/(float)SuccesComponent.maxStepData;
		}
	}

	public void GetReward()
	{
		SuccesComponent.achievement.DoAchievement();
	}

	private void successRewardFinish()
	{
		RewardButton.enabled = false;
		// A coroutine cannot start on an inactive GameObject, so the animation is skipped while
		// the sound and grid check still run.
		if( gameObject.activeInHierarchy )
			StartCoroutine(SuccessAnimation());
		AudioController.Play("Gui_Paint_Loot");
		SuccesGridManager gridManager = GetComponentInParent<SuccesGridManager>();
		if( gridManager != null )
			gridManager.VerifyUnlockedAchievment();
	}
}
