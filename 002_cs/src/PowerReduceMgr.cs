/*
 * Drives the power display. On start it fetches the server's power info and splits its fractional
 * value into the current power and the time left until the next regeneration. It then counts that
 * time down locally, once a second, in Update. When the countdown ends, power rises by the
 * configured step if that keeps it within the configured limit. The label, fill bar and an
 * optional tooltip with the countdown are redrawn each second and on the power-changed message.
 * The buy button opens PowerBuyDialog, directly or through LevelCreation, unless the cached
 * powerInfo shows no purchases left.
 */
using UnityEngine;
using System;
using cs;
using Network;


public class PowerReduceMgr : MonoBehaviour
{
    public enum SceneType
    { MapCreate, MatchPlayer };
    public enum IF_MAIN
    { YES, NO };
    public SceneType Cur_Scene;
    public UILabel timerlb;
    GameObject timeContainer;
    public GameObject openPowerBuyButton; //充值按钮
    public GameObject PressButton; //查看信息

    public UILabel powerlb; //体力数值
    public UILabel tip_lb; //玩家名
    public UISprite spriteProgress; //体力条
    public UISprite Sprite_Star;
    public IF_MAIN if_main;
    private PowerBuyDialog _powerBuyDlg;

    const float SECOND = 1f;
    private float timer = SECOND;
    /// <summary>
    /// The regeneration step, interval in seconds and cap are read from config in Awake; they are
    /// static, so every instance shares the last values read.
    /// </summary>
    static int PeacePowerAddNum;                //体力恢复数量
    /// <summary>
    /// Seconds left until the next regeneration; set from the server reply and decremented by
    /// OnSecond.
    /// </summary>
    int CurCountdownSecond = 10;                 //当前倒计时
    static int PeacePowerSecond = 10;             //恢复倒计时
    static int ReducePowerLimit;//限定值
    /// <summary>
    /// Set by the info reply here and by PowerBuyDialog after a purchase.
    /// </summary>
    public static CSPowerInfo powerInfo; 

    /// <summary>
    /// Tooltip sprite sizes for the long text with the countdown (MAX) and the short text without
    /// it (MIN).
    /// </summary>
    static int MAX_TIME_CONTAIN_W = 95;
    static int MIN_TIME_CONTAIN_W = 75;
    static int MAX_TIME_CONTAIN_H = 125;
    static int MIN_TIME_CONTAIN_H = 105;

    void Awake()
    {
        PeacePowerSecond = int.Parse(ResBinData.Instance.GetDictionary("recoveryInterval"));
        PeacePowerAddNum = int.Parse(ResBinData.Instance.GetDictionary("recoveryNumber"));
        ReducePowerLimit=int.Parse(ResBinData.Instance.GetDictionary("recoveryLimit"));
        
    }
    void Start()
    {
        
        Messenger.AddListener<int>("MSG_DATACENTER_POWER_CHANGED", onPowerChange);
        UIEventListener.Get(openPowerBuyButton).onClick = onOpenPowerBuy;
        UIEventListener.Get(PressButton).onPress = onPressUI;

        // The tooltip starts hidden; RefreshViews rewrites its text only while it is open.
        timeContainer = transform.FindChild("Panel/TimeContainer").gameObject;
        tip_lb.color = DataCenter.Instance.player.color;
        timeContainer.SetActive(false);
        RefreshDatas();
        RefreshViews();


    }
    public void RefreshDatas()
    {
        CSGetPowerInfoReq req = new CSGetPowerInfoReq();
        Framework.GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_GET_POWER_INFO_REQ,
            req, onGetPowerInfoBack, string.Empty);
    }
    void onOpenPowerBuy(GameObject go)
    {
        // Relies on powerInfo from the last reply; at the limit only a tip is shown.
        if(PowerReduceMgr.powerInfo.BuyCount == PowerReduceMgr.powerInfo.MaxBuyCount)
        {
            MessageTips.CreateNormalTips(ResBinData.Instance.GetLanguage("BugCountEnough"));
            return;
        }
        if (if_main == IF_MAIN.YES)
        {
            LevelCreation.Instance.ShowPowerBuy();
        }
        else
        {
            this.ShowPowerBuy();
        }
    }

    /// <summary>
    /// Creates the dialog once and keeps it; each call still runs OnCreate to replay the show
    /// animation and refetch the counts.
    /// </summary>
    public void ShowPowerBuy()
    {
        if (_powerBuyDlg == null)
        {
            _powerBuyDlg = PowerBuyDialog.Create();
        }
        _powerBuyDlg.OnCreate();

    }

    /// <summary>
    /// CurrentNumber carries power as a fraction: 12.25 gives Power 12 and a reduce time of 0.25,
    /// so with a 300-second interval the countdown starts at (1 - 0.25) * 300 = 225 seconds.
    /// </summary>
    private void onGetPowerInfoBack(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetPowerInfoRes res = Network.PackCodec.Deserialize<CSGetPowerInfoRes>(RecvMsg);
            PowerReduceMgr.powerInfo = res.PowerInfo;
            DataCenter.Instance.player.PowerReduceTime = powerInfo.CurrentNumber % 1f;
            DataCenter.Instance.player.Power = (int)powerInfo.CurrentNumber;
            CurCountdownSecond = (int)((1f - DataCenter.Instance.player.PowerReduceTime) * PeacePowerSecond / SECOND);
            RefreshViews();
        }
    }

    /// <summary>
    /// The pressed state is ignored: every press event refreshes the text and flips the tooltip,
    /// playing a sound only when opening it.
    /// </summary>
    void onPressUI(GameObject go, bool state)
    {
        timerlb.text = GetDescription();
        if (!timeContainer.activeSelf)
        {
            timeContainer.SetActive(true);
            AudioController.Play("openmanu_stamina");
        }
        else
        {
            timeContainer.SetActive(false);
        }
    }
    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MSG_DATACENTER_POWER_CHANGED", onPowerChange);
    }

    /// <summary>
    /// Below the cap the label reads power/limit, for example 30/50; at or above the cap only the
    /// number is shown. The fill bar uses the same ratio, 30/50 = 0.6.
    /// </summary>
    void RefreshViews()
    {
        if (DataCenter.Instance.player.Power < ReducePowerLimit)
        {
            powerlb.text = string.Empty + DataCenter.Instance.player.Power + "/" + ReducePowerLimit;
        }
        else
        {
            powerlb.text = string.Empty + DataCenter.Instance.player.Power;
        }

        if (timeContainer != null && timeContainer.activeSelf)
            timerlb.text = GetDescription();
        if (spriteProgress != null)
        {
            spriteProgress.fillAmount = (float)DataCenter.Instance.player.Power / (float)ReducePowerLimit;
            spriteProgress.color = DataCenter.Instance.player.color;

        }
        if (Sprite_Star != null)
        {
            Sprite_Star.color = DataCenter.Instance.player.color;
        }


    }

    void onPowerChange(int power)
    {

        AudioController.Play("buy_stamina");
        RefreshViews();
    }

    /// <summary>
    /// Called once per elapsed second from Update.
    /// </summary>
    void OnSecond()
    {
        CurCountdownSecond -= 1;

        RefreshViews();
    }

    /// <summary>
    /// timer subtracts frame time so OnSecond fires about once a second whatever the frame rate;
    /// any overshoot below zero is dropped when it resets to 1.
    /// </summary>
    void Update()
    {
        // At or above the cap the countdown is held at the full interval and no regeneration happens.
        if (CurCountdownSecond > 0)
        {
            if (DataCenter.Instance.player.Power >= ReducePowerLimit)
            {// 体力超过限定值 则不再倒计时
                CurCountdownSecond = PeacePowerSecond;
                return;
            }
            timer -= Time.deltaTime;

            if (timer <= 0f)
            {
                OnSecond();
                timer = SECOND;
            }
        }
        else
        {
            // If one step would overshoot, for example power 48, step 5 and cap 50, nothing is
            // added and the countdown stays at 0, so this check repeats every frame until power
            // changes.
            if ((DataCenter.Instance.player.Power + PeacePowerAddNum) <= ReducePowerLimit)  //如果倒计时结束 完成一次恢复还没超过限定值才恢复 并且恢复倒计时
            {
                DataCenter.Instance.player.Power += PeacePowerAddNum;
                CurCountdownSecond = PeacePowerSecond;
            }

        }
    }

    /// <summary>
    /// Fills the PowerTip template with the PowerAttackCost value, the interval in whole minutes
    /// (integer division: 300 gives 5, 90 gives 1), the step amount and, below the cap, the
    /// countdown text. It then resizes the tooltip sprite for the longer or shorter text.
    /// </summary>
    string GetDescription()
    {
        string des = ResBinData.Instance.GetLanguage("PowerTip");

        if (DataCenter.Instance.player.Power < ReducePowerLimit)
        {
            des = string.Format(des,
                                ResBinData.Instance.GetDictionary("PowerAttackCost"),
                                int.Parse(ResBinData.Instance.GetDictionary("recoveryInterval")) / 60 + string.Empty,
                                ResBinData.Instance.GetDictionary("recoveryNumber"),
                                GetTimerStrBySecond(CurCountdownSecond));
            if (Cur_Scene ==  SceneType.MapCreate || Cur_Scene== SceneType.MatchPlayer)
                timeContainer.GetComponent<UISprite>().height = MAX_TIME_CONTAIN_H;
            else
                timeContainer.GetComponent<UISprite>().width = MAX_TIME_CONTAIN_W;
        }
        else
        {
            // At or above the cap the template is cut after its last '点' and formatted without the
            // countdown argument; if that character is missing, LastIndexOf gives -1 and the text
            // becomes empty.
            int index = des.LastIndexOf('点');
            des = des.Substring(0, index + 1);

            des = string.Format(des,
                                ResBinData.Instance.GetDictionary("PowerAttackCost"),
                                int.Parse(ResBinData.Instance.GetDictionary("recoveryInterval")) / 60 + string.Empty,
                                ResBinData.Instance.GetDictionary("recoveryNumber"));



            if (Cur_Scene == SceneType.MapCreate || Cur_Scene == SceneType.MatchPlayer)
                timeContainer.GetComponent<UISprite>().height = MIN_TIME_CONTAIN_H;
            else
                timeContainer.GetComponent<UISprite>().width = MIN_TIME_CONTAIN_W;
        }
        return des;
    }


    /// <summary>
    /// Formats seconds with zero-padded minutes and seconds, adding the hour only when it is
    /// nonzero: 225 gives 03:45 and 3725 gives 1:02:05; zero or negative gives 00:00.
    /// </summary>
    string GetTimerStrBySecond(int second)
    {

        int hours = 0;
        int minutes = 0;
        int seconds = 0;

        if (second > 0)
        {
            {
                hours = (second - second % 3600) / 3600;
                minutes = (second % 3600 - second % 60) / 60;
                seconds = second % 60;

                if (hours > 0)
                {
                    if (seconds >= 10)
                    {
                        if (minutes >= 10)
                        {
                            return hours + ":" + minutes + ":" + seconds;
                        }
                        else
                        {
                            return hours + ":" + "0" + minutes + ":" + seconds;
                        }
                    }
                    else
                    {
                        if (minutes >= 10)
                        {
                            return hours + ":" + minutes + ":" + "0" + seconds;
                        }
                        else
                        {
                            return hours + ":" + "0" + minutes + ":" + "0" + seconds;
                        }
                    }

                }
                else
                {
                    if (seconds >= 10)
                    {
                        if (minutes >= 10)
                        {
                            return minutes + ":" + seconds;
                        }
                        else
                        {
                            return "0" + minutes + ":" + seconds;
                        }
                    }
                    else
                    {
                        if (minutes >= 10)
                        {
                            return minutes + ":" + "0" + seconds;
                        }
                        else
                        {
                            return "0" + minutes + ":" + "0" + seconds;
                        }
                    }
                }
            }
        }
        else
        {
            return "00:00";
        }
    }
}
