/*
 * Renders one boss board. Initialise copies a BossInfo into the title, countdown text, HP label
 * and slider, difficulty tokens and battle button. It then resets every state object and turns on
 * only the set that matches the boss status. Update counts the remaining time down each frame and
 * rewrites the text only when the whole-second value drops. Rewards appear in a one-slot or
 * two-slot layout, with sprite names looked up from the keys BossInfo produces, and a successful
 * award reply switches the board to its awarded stamp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cs;
using Network;
using UnityEngine;
using dataconfig;


public class BossUIContainer : MonoBehaviour
{
    public BossInfo bossInfo;                   //boss信息

    public UILabel Title;
    public UILabel Description;                 //剩余时间
    public UIButton RewardButton;              //领取奖励按钮
    public UIGrid RewardGrid;

    public GameObject StepsParent;         //难度五个token
    public AchievementStatus UIState;


    public GameObject objReward1;
    public GameObject objReward2;
    public GameObject DefeatedObj;    //boss阵亡印章组合
    public GameObject AwardedObj;     //boss奖励已经领取
    public GameObject NotInvovledObj;    //boss未参战
    public GameObject OngoingObj;
    public GameObject IconAtt;
    public GameObject IconDef;
    public GameObject IconPro;
    public GameObject RewardRect;
    public UISlider ProgressBar;
    public UILabel ProgressLabel;
    public EnterBossBattleScene BattleButton; //进入boss战斗界面

    private BossInfoStatus m_status;
    private int m_index;
    private Dictionary<string, string> m_imageString;
    private float timer;
    private bool enableFreshTime;
    private int timerSaver;

    private void Awake()
    {
        // Maps the reward keys BossInfo writes (corps and inhaby enum names, SoftCurrencyReward,
        // HardCurrencyReward, XP) to sprite names. A reward key other than XP that is missing here
        // makes setRewardsView throw KeyNotFoundException.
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

    private void Update()
    {
        // Counting runs only after Initialise has seen a positive time left.
        if (!enableFreshTime) return;

        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            // The cast truncates toward zero, so the text changes once per whole second. With
            // timerSaver 10, a timer of 9.98 gives 9 and redraws; a later 9.5 gives 9 again and
            // does not.
            int seconds = (int)timer;
            if (seconds < timerSaver)
            {
                timerSaver = seconds;
                SetTimeByIntTime(timerSaver);
            }
        }
        else
        {
            // Counting stops on the frame after the timer reaches 0 or below. By then second 0 has
            // already been drawn, which leaves only the prefix text.
            enableFreshTime = false;
        }
    }

    private void OnEnable()
    {
        // A board enabled before its first bossInfo is assigned skips Initialise;
        // RefreshBossListView calls Initialise after assigning it.
        if (bossInfo != null)
        {
            Initialise();
        }
    }

    public IEnumerator SuccessAnimation()
    {
        // Waits 0.1 s before the scale bump and the redraw. It must be run with StartCoroutine to
        // have any effect.
        yield return new WaitForSeconds(0.1f);
        GenericTool.TweenScaleBumpIn(gameObject, Vector3.one);
        Initialise();
    }

    void SetTimeByIntTime(int time)
    {
        // The seconds are split into hours, minutes and seconds, and zero parts are left out; for
        // example, 3725 shows 1 hour, 2 minutes and 5 seconds. Days are dropped, so 90000 seconds
        // shows only the 1-hour part.
        TimeSpan span = new TimeSpan(0, 0, time);
        Description.text = "剩余时间：";
        if (span.Hours != 0)
        {
            Description.text += span.Hours + "小时";
        }
        if (span.Minutes != 0)
        {
            Description.text += span.Minutes + "分钟";
        }
        if (span.Seconds != 0)
        {
            Description.text += span.Seconds + "秒";
        }
    }

    public void Initialise()
    {
        // Inactive boards return early; OnEnable calls Initialise again when the board becomes
        // active, so the data is shown then.
        if (gameObject != null && !gameObject.activeInHierarchy) return;

        m_status = bossInfo.State;
        m_index = bossInfo.HardLevel;

        Title.text = bossInfo.Name;
        timerSaver = bossInfo.TimeLeft;
        timer = bossInfo.TimeLeft;
        if (timer > 0f)
        {
            enableFreshTime = true;
        }
        SetTimeByIntTime(bossInfo.TimeLeft);

        ProgressLabel.text = (bossInfo.currentHpValue).ToString() + " / " + (bossInfo.maxHpValue).ToString();

        // The slider value is current HP over maximum HP; for example, 2500 / 10000 gives 0.25.
        ProgressBar.value = bossInfo.currentHpValue / bossInfo.maxHpValue;
        BattleButton.BossId = this.bossInfo.ID;
        UpdateProgressBar();

        RewardRect.SetActive(true);

        StepsParent.SetActive(true);

        // Token Step0i is shown when HardLevel exceeds i, so HardLevel 3 shows Step00 to Step02
        // and hides Step03 and Step04. FindChild needs all five children to exist.
        for (int i = 0; i < 5; i++)
        {
            GameObject go = StepsParent.transform.FindChild("Step0" + i).gameObject;
            bool isOn = bossInfo.HardLevel > i;
            go.SetActive(isOn);
        }

        // The state objects are switched off first, then only those of the current state are
        // switched on.
        DefeatedObj.SetActive(false);
        AwardedObj.SetActive(false);
        NotInvovledObj.SetActive(false);
        OngoingObj.SetActive(false);
        // The shareless look (disabled button, grey icon) is undone here because boards are
        // reused, and that look would otherwise carry over into a new state.
        OngoingObj.transform.FindChild("SpriteIcon1").gameObject.GetComponent<UIButton>().enabled = true;
        OngoingObj.transform.FindChild("SpriteIcon1/Icon1").gameObject.GetComponent<UISprite>().color = Color.white;
        RewardButton.gameObject.SetActive(false);
        objReward1.SetActive(false);
        objReward2.SetActive(false);
        Description.gameObject.SetActive(true);
        // Shareable and Shareless leave the Description countdown visible; every other state hides
        // it.
        if (this.bossInfo.State == BossInfoStatus.Defeated)
        {
            InitialiseDefeatedState();
        }
        else if (this.bossInfo.State == BossInfoStatus.Awarded)
        {
            InitialiseAwardedState();
        }
        else if (this.bossInfo.State == BossInfoStatus.Awardeable)
        {
            InitialiseAwardeableState();
        }
        else if (this.bossInfo.State == BossInfoStatus.NotInvovled)
        {
            InitialiseNotInvovledState();
        }
        else if (this.bossInfo.State == BossInfoStatus.Shareable)
        {
            InitialiseShareableState();
        }
        else if (this.bossInfo.State == BossInfoStatus.Shareless)
        {
            InitialiseSharelessState();
        }


    }

    void setRewardsView()
    {
        Dictionary<string, int> rewardDic = bossInfo.m_dicRewards;
        int count = rewardDic.Count;


        // Only one or two rewards are drawn. With zero rewards, or more than two, both reward
        // objects stay hidden as Initialise left them.
        if (count == 1)
        {
            objReward1.SetActive(true);
            objReward2.SetActive(false);

            Transform reward = objReward1.transform;
            foreach (var kv in rewardDic)
            {
                UISprite Icon = reward.FindChild("SpriteIcon").GetComponent<UISprite>();
                UILabel Num = reward.FindChild("lbAmount").GetComponent<UILabel>();
                UILabel XP = reward.FindChild("LbXP").gameObject.GetComponent<UILabel>();

                // An XP reward shows its amount with the XP label instead of an icon.
                if (kv.Key != "XP")
                {
                    Icon.spriteName = m_imageString[kv.Key];
                    Num.text = kv.Value.ToString();
                    Icon.enabled = true;
                    XP.enabled = false;

                }
                else
                {
                    Num.text = kv.Value.ToString();
                    Icon.enabled = false;
                    XP.enabled = true;

                }
            }
        }
        else if (count == 2)
        {
            objReward1.SetActive(false);
            objReward2.SetActive(true);
            Transform reward = objReward2.transform;
            int slot = 0;
            foreach (var kv in rewardDic)
            {
                // slot is raised before use, so the two entries fill the children suffixed 1 and
                // 2, in the dictionary's enumeration order.
                slot++;
                UISprite Icon = reward.FindChild("SpriteIcon" + slot).GetComponent<UISprite>();
                UILabel Num = reward.FindChild("lbAmount" + slot).GetComponent<UILabel>();

                UILabel Xp = reward.FindChild("LbXP" + slot).GetComponent<UILabel>();
                if (kv.Key != "XP")
                {
                    Icon.spriteName = m_imageString[kv.Key];
                    Num.text = kv.Value.ToString();
                    Xp.enabled = false;
                    Icon.enabled = true;

                }
                else
                {
                    Num.text = kv.Value.ToString();
                    Icon.enabled = false;
                    Xp.enabled = true;
                }
            }

        }

    }


    void InitialiseDefeatedState()
    {
        DefeatedObj.SetActive(true);
        Color c = DataCenter.Instance.player.color;
        c.a = 0.5f;
        Description.gameObject.SetActive(false);
    }

    void InitialiseNotInvovledState()
    {
        NotInvovledObj.SetActive(true);
        Color c = DataCenter.Instance.player.color;
        c.a = 0.5f;
        NotInvovledObj.GetComponentInChildren<UILabel>().effectColor = c;
        NotInvovledObj.GetComponentInChildren<UILabel>().color = DataCenter.Instance.player.color;
        // The stamp gets a random tilt of -10 to 9 degrees and an offset around (650, 30). Integer
        // Random.Range excludes its maximum, so x varies by -20 to 19 and y by -10 to 19.
        NotInvovledObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-10, 10)));
        NotInvovledObj.transform.localPosition = new Vector3(650, 30, 0) + new Vector3(UnityEngine.Random.Range(-20, 20), UnityEngine.Random.Range(-10, 20), 0);
        Description.gameObject.SetActive(false);

    }

    void InitialiseAwardedState()
    {
        AwardedObj.SetActive(true);
        // The stamp text uses the player's colour, with a half-transparent copy of it for the
        // outline effect.
        Color c = DataCenter.Instance.player.color;
        c.a = 0.5f;
        AwardedObj.GetComponentInChildren<UILabel>().effectColor = c;
        AwardedObj.GetComponentInChildren<UILabel>().color = DataCenter.Instance.player.color;
        AwardedObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-10, 10)));
        AwardedObj.transform.localPosition = new Vector3(650, 30, 0) + new Vector3(UnityEngine.Random.Range(-20, 20), UnityEngine.Random.Range(-10, 20), 0);
        Description.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called after a successful award reply. It hides the reward button and both reward slots,
    /// then reuses the awarded stamp setup.
    /// </summary>
    void ChangStatusToAwarded()
    {
        RewardButton.gameObject.SetActive(false);
        RewardButton.enabled = false;
        objReward1.SetActive(false);
        objReward2.SetActive(false);
        InitialiseAwardedState();
    }


    void InitialiseAwardeableState()
    {
        // Awardeable is the only state that shows the reward button and the reward slots.
        RewardButton.gameObject.SetActive(true);
        RewardButton.enabled = true;
        setRewardsView();
        Description.gameObject.SetActive(false);
    }

    void InitialiseShareableState()
    {

        OngoingObj.SetActive(true);
    }

    void InitialiseSharelessState()
    {
        OngoingObj.SetActive(true);
        // Shareless keeps the ongoing set visible but disables its share button and greys its icon
        // to half brightness.
        OngoingObj.transform.FindChild("SpriteIcon1").gameObject.GetComponent<UIButton>().enabled = false;
        OngoingObj.transform.FindChild("SpriteIcon1/Icon1").gameObject.GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f,1f);
    }


    public void UpdateProgressBar()
    {
    }

    public void GetReward()
    {
        GetBossAward();
    }

    public void GetBossAward()
    {
        CSGetBossAwardReq msg = new CSGetBossAwardReq();
        msg.BossId = this.bossInfo.ID;
    }

    private void ReceiveGetBossAward(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        // The board switches to awarded only when the reply succeeds and also reports IsAward 1;
        // otherwise nothing changes.
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetBossAwardRes GetAward = PackCodec.Deserialize<CSGetBossAwardRes>(RecvMsg);

            if (GetAward.PlayerBossInfo.PlayerBossStatue.IsAward == 1)
            {
                ChangStatusToAwarded();
            }
        }
    }

    void successRewardFinish()
    {}
}
