/*
 * Shows one activity as a UI row: title, locked or unlocked label, progress bar, up to two reward
 * icons, a claim button and a finish stamp. Initialise redraws everything and runs when the object
 * is enabled with an activity set, or when "MSG_ACTIVITY_UPDATE_UI" is broadcast. That listener is
 * added in Awake and removed in OnDestroy. UIStatus keeps the status from the previous redraw, so
 * the stamp is placed only when the status changes to Completed, and the bump animation plays only
 * on an Unlocked-to-Completed change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUIContainer : MonoBehaviour
{
    
    public Activity activity;
    public UILabel Title;
    public UIButton RewardButton;
    public GameObject FinishObj;
    public GameObject RewardRect;

    
    public GameObject LbUnLocked;
    public GameObject LbLocked;

    public GameObject objReward1;
    public GameObject objReward2;

    public UISlider ProgressBar;
    public UILabel ProgressLabel;

    /// <summary>
    /// Status seen at the previous Initialise; it holds the enum's default value until the first
    /// redraw.
    /// </summary>
    private ActivityStatus UIStatus;

    
    void Awake()
    {
        Messenger.AddListener("MSG_ACTIVITY_UPDATE_UI", new Callback(UpdateUI));
    }
    void OnDestroy()
    {
        Messenger.RemoveListener("MSG_ACTIVITY_UPDATE_UI", new Callback(UpdateUI));
    }
    void OnEnable()
    {
        if (activity != null)
        {
            Initialise();
        }
    }
    private void UpdateUI()
    {
        Initialise();
    }
    public void Initialise()
    {
        // Rows that are not active in the hierarchy skip the redraw; OnEnable redraws them when
        // they are shown again.
        if (gameObject != null && !gameObject.activeInHierarchy)
            return;
        
        Title.text = activity.m_titleKey;
        RewardButton.gameObject.SetActive(activity.m_status == ActivityStatus.Unlocked);
        RewardButton.enabled = (activity.m_status == ActivityStatus.Unlocked);

        LbLocked.SetActive((activity.m_status == ActivityStatus.Locked));
        LbUnLocked.SetActive((activity.m_status == ActivityStatus.Unlocked));
        // The stamp is hidden first and shown again below only for Completed, so it never lingers
        // after a status change.
        FinishObj.SetActive(false);

        UpdateProgressBar();
        SetRewardView();

        if(activity.m_status == ActivityStatus.Completed)
        {
            FinishObj.SetActive(true);
            // Comparing with the previous status keeps the random stamp placement fixed across
            // repeated redraws.
            if(activity.m_status != UIStatus)
            {
                InitialiseCompleteState();
            }
        }

        // This must come after the check above, because InitialiseCompleteState reads the old
        // value.
        UIStatus = activity.m_status;

    }

    void InitialiseCompleteState()
    {
        // The integer Random.Range excludes its upper bound, so the tilt is -10 to 9 degrees and
        // the position is x 630 to 669, y 20 to 49.
        FinishObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-10, 10)));
        FinishObj.transform.localPosition = new Vector3(650f, 30f, 0) + new Vector3(UnityEngine.Random.Range(-20, 20), UnityEngine.Random.Range(-10,20), 0);
        if (UIStatus == ActivityStatus.Unlocked && activity.m_status == ActivityStatus.Completed)
            StartCoroutine(SuccessAnimation());
    }
	
    public void UpdateProgressBar()
    {
        // Unlocked and completed activities show a full bar and a blank label instead of counts.
        if (activity.m_status == ActivityStatus.Unlocked || activity.m_status == ActivityStatus.Completed)
        {
            ProgressLabel.text = " ";
            ProgressBar.value = 1;
            return;
        }
        
        // For example, current 3 and threshold 10 give the label "3/10" and a bar value of 0.3.
        ProgressLabel.text = string.Format("{0}/{1}", activity.currentValue, activity.tresholdValue);
        ProgressBar.value = (float)activity.currentValue / (float)activity.tresholdValue;
    }

    public void SetRewardView()
    {
        int iMaxCount = 2;
        // The count comes from awardTypes, but awardKeys and awardNums are indexed with it, so
        // they must be at least as long.
        int iSelfCount = activity.awardTypes.Count;

        for (int i = 0; i < iMaxCount; ++i)
        {
            GameObject go = transform.Find("BG/Award" + (i + 1)).gameObject;

            if (i < iSelfCount)
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = activity.awardKeys[i] != (int)cs.EnmCurrencyType.DIAMOND ? "Weak_currency" : "Strong_currency";
                go.transform.Find("Label").GetComponent<UILabel>().text = string.Format("{0}", activity.awardNums[i]);
                continue;
            }

            // Nothing here turns a hidden slot back on, so it stays hidden on later redraws.
            go.SetActive(false);
        }
    }

    public void GetReward()
    {
        if (activity.m_status == ActivityStatus.Unlocked)
            activity.GetAward();
    }

    public IEnumerator SuccessAnimation()
    {
        // The button is turned off before the 0.2 s wait; then the whole row bumps in and a sound
        // plays.
        RewardButton.enabled = false;
        yield return new WaitForSeconds(0.2f);

        GenericTool.TweenScaleBumpIn(gameObject, Vector3.one);
        AudioController.Play("Gui_Paint_Loot");
    }
}
