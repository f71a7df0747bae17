/*
 * Fills one daily-quest row from its DailyTask: the localised title, one reward icon with a scaled
 * count, the progress bar, and the claim button or locked panel. Initialise can be called again on
 * the same row; UIstate keeps the state last shown, so the completed styling and the success
 * animation run only when the task first becomes Completed. GetReward is the claim action: it
 * checks the VIP requirement, then asks the DailyTaskSystem for the reward.
 */
using System.Collections;
using Framework;
using UnityEngine;

public class DailyQuestContainer : MonoBehaviour
{
	public DailyTask DailyTask;
	/// <summary>
	/// State from the previous Initialise call. It starts at the enum's default and is compared
	/// with DailyTask.State to detect a change.
	/// </summary>
	public DailyTaskSystem.TastState UIstate;

	public UILabel Title;


	public UIButton RewardButton;


	public UILabel RewardCountLabel;
	public GameObject XPRewardObj;
	public GameObject SCRewardObj;
	public GameObject HCRewardObj;
	public GameObject STRewardObj;
	public GameObject SLRewardObj;
	public GameObject MineRewardObj;
	public GameObject GeyserObj;
	public GameObject Tank1Obj;
	public GameObject Tank2Obj;
	public GameObject Tank3Obj;
	public GameObject Soldier1Obj;
	public GameObject Soldier2Obj;
	public GameObject Soldier3Obj;
	public GameObject Turret3Obj;
	public GameObject Card;
	public GameObject VipTips;

	public GameObject FinishObj;
	public GameObject XSprite;
	public GameObject RewardRect;

	public UISlider ProgressBar;
	public UILabel ProgressLabel;

	public void Initialise ()
	{
		// A QuestColor of -1 means no colour. Otherwise the localised colour name is attached to
		// the title as a label parameter.
		if(DailyTask.QuestColor != -1)
		{
			UILabelParameters iLabelPara = Title.gameObject.AddComponent<UILabelParameters>();
			iLabelPara.Parameters = new System.Collections.Generic.List<string>();

			string colorText = ResBinData.Instance.GetLanguage("Color_"+DailyTask.QuestColor);

			iLabelPara.Parameters.Add(colorText);
		}
		
		// The threshold fills the format placeholder, so a text like "Win {0} battles" with a
		// threshold of 5 reads "Win 5 battles".
		Title.text = string.Format(GameTools.GetText(DailyTask.Localisation), DailyTask.TresholdValue);

		// The claim button shows and responds only while the task is Unlocked. The reward panel
		// shows only while it is Locked.
		RewardButton.gameObject.SetActive(DailyTask.State == DailyTaskSystem.TastState.Unlocked);
		RewardButton.enabled = (DailyTask.State == DailyTaskSystem.TastState.Unlocked);
		RewardRect.SetActive(DailyTask.State == DailyTaskSystem.TastState.Locked);

		XPRewardObj.SetActive(false);
		SCRewardObj.SetActive(false);
		HCRewardObj.SetActive(false);
		STRewardObj.SetActive(false);
		SLRewardObj.SetActive(false);
		// Only the first reward entry is displayed. Its base amount is scaled by a per-level
		// factor for its currency type, and the result is truncated by the int cast. For example,
		// 100 gold with a factor of 1.5 shows 150, and 3 with 1.25 shows 3.
		int Count = DailyTask.rewardNum[0];
		if(DailyTask.rewardType[0] == (int)cs.EnmGameItemType.CURRENCY && DailyTask.rewardKey[0] == (int)cs.EnmCurrencyType.DIAMOND)//102钻石
		{
			HCRewardObj.SetActive(true);
			
			Count = (int)(Count * ResBinData.Instance.GetTaskPlayerPara(DailyTask.TaskLv).player_diamond_para);
		}
		if(DailyTask.rewardType[0] == (int)cs.EnmGameItemType.CURRENCY && DailyTask.rewardKey[0] == (int)cs.EnmCurrencyType.GOLD)//101现金
		{
			SCRewardObj.SetActive(true);
			Count = (int)(Count * ResBinData.Instance.GetTaskPlayerPara(DailyTask.TaskLv).player_gold_para);
		}
		if(DailyTask.rewardType[0] == (int)cs.EnmGameItemType.CURRENCY && DailyTask.rewardKey[0] == (int)cs.EnmCurrencyType.STEEL)//104染料
		{
			SLRewardObj.SetActive(true);
			Count = (int)(Count * ResBinData.Instance.GetTaskPlayerPara(DailyTask.TaskLv).player_dye_para);
		}
		if(DailyTask.rewardType[0] == (int)cs.EnmGameItemType.CURRENCY && DailyTask.rewardKey[0] == (int)cs.EnmCurrencyType.STONE)
		{
			STRewardObj.SetActive(true);

			Count = (int)(Count * ResBinData.Instance.GetTaskPlayerPara(DailyTask.TaskLv).player_alloy_para);
		}
		if(DailyTask.rewardType[0] == (int)cs.EnmGameItemType.EXP && DailyTask.rewardKey[0] == (int)cs.EnmExpType.EXPE)
		{
			XPRewardObj.SetActive(true);
			Count = (int)(Count * ResBinData.Instance.GetTaskPlayerPara(DailyTask.TaskLv).player_exp_para);
		}

		XSprite.SetActive(true);

		RewardCountLabel.text = Count.ToString();


		//确定进度条进度
		UpdateProgressBar();

		// InitialiseCompleteState must run before UIstate is overwritten below, because it reads
		// the previous state to decide whether to broadcast completion.
		if(DailyTask.State == DailyTaskSystem.TastState.Completed)
		{
			FinishObj.SetActive(true);
			if(UIstate != DailyTask.State){
				InitialiseCompleteState();
			}	
		}
		else
		{
			FinishObj.SetActive(false);
		}
		
		UIstate = DailyTask.State;
	}

	private void InitialiseCompleteState ()
	{
		// The values are written as 0-255 channels divided by 255 to give Unity's 0-1 colour
		// range.
		Color UnlockColor = new Color(208.0f/255.0f, 208.0f/255.0f, 208.0f/255.0f, 117.0f/255.0f);
		Color LockColor = new Color(90.0f/255.0f, 88.0f/255.0f, 86.0f/255.0f, 90.0f/255.0f);


		Color finishColor = DataCenter.Instance.player.color;
		finishColor.a = 0.5f;

		// Unity's integer Random.Range leaves out its upper bound. The stamp therefore tilts
		// between -10 and 9 degrees, and is offset by -20..19 on x and -10..19 on y from its
		// current position.
		FinishObj.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, Random.Range (-10, 10)));
		FinishObj.transform.localPosition += new Vector3(Random.Range (-20,20), Random.Range (-10,20), 0.0f);

		RewardCountLabel.color = LockColor;
		UIWidget tempWidget = null;
		UIWidget[] XSpriteWidgets = XSprite.GetComponentsInChildren<UIWidget>();
		for(int i=0;i<XSpriteWidgets.Length;++i)
		{
			tempWidget = XSpriteWidgets[i];
			tempWidget.color = LockColor;
		}

		XPRewardObj.GetComponent<UIWidget>().color = UnlockColor;
		SCRewardObj.GetComponent<UIWidget>().color = UnlockColor;
		HCRewardObj.GetComponent<UIWidget>().color = UnlockColor;

		// The completion message and the bump animation fire only on a direct Unlocked to
		// Completed change seen by this row, not when a row is first built already Completed.
		if(UIstate == DailyTaskSystem.TastState.Unlocked && DailyTask.State == DailyTaskSystem.TastState.Completed) 
		{
			Messenger.Broadcast<string>("MSG_TASK_COMPLETE_TASK", DailyTask.ID);
			StartCoroutine(SuccessAnimation());
		}
	
	}
	
	public void UpdateProgressBar()
	{
		int maxValue = DailyTask.TresholdValue;
		int curValue = DailyTask.CurrentValue;
		// A task that can be claimed or is already done shows a full bar and no count, because the
		// button or finish mark takes its place.
		if(DailyTask.State == DailyTaskSystem.TastState.Unlocked || DailyTask.State == DailyTaskSystem.TastState.Completed) 
		{
			//Reward Buttons have already shown
			ProgressLabel.text = " ";
			ProgressBar.value = 1.0f;
			return;
		}
		// A zero threshold shows "0/1" and an empty bar, which avoids dividing by zero. Otherwise,
		// 3 of 5 gives "3/5" and a bar value of 0.6.
		ProgressLabel.text = maxValue != 0 ? curValue+"/"+maxValue : "0/1";

		if(maxValue == 0)
		{
			ProgressBar.value = 0;
		}else
		{
			ProgressBar.value = (float)curValue / (float)maxValue;
		}
	}
	
	

	public void GetReward ()
	{
		// VIP-only tasks can be claimed only when the player's vipId is above zero. Otherwise a
		// localised tip is shown and no reward is requested.
		if(DailyTask.IsVip >= 1)
		{
			if(DataCenter.Instance.player.vipId > 0)
			{
				Framework.GameKernel.Get<DailyTaskSystem>().GainTaskReward(DailyTask.ID);

			}else
			{
				MessageTips.CreateNormalTips (GameTools.GetText("DailyTaskVIP"), null);
			}
			
		}else
		{
			Framework.GameKernel.Get<DailyTaskSystem>().GainTaskReward(DailyTask.ID);
		}
	}

	public IEnumerator SuccessAnimation ()
	{
		// Waits 0.2 seconds, then plays a scale bump on the whole row with a sound.
		yield return new WaitForSeconds(0.2f);
		GenericTool.TweenScaleBumpIn(gameObject, Vector3.one);
		AudioController.Play("Gui_Paint_Loot");
	}
}
