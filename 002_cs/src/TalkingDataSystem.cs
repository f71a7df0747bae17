/*
 * Reports game analytics to TalkingData GA. Start opens the session with an app id picked by
 * release type and the version channel. Initialize subscribes handlers to Messenger messages for
 * login, XP changes, task completion, guide steps and scene init, and UnInitialize removes those
 * same handlers. Login and positive XP changes push account type, name and level to the player's
 * account, while task ids and guide steps are reported as completed missions. Scene load time is
 * measured between a call to OnEventBegin_EnterSceneTime and the next scene-init-complete message,
 * and both timing events fill one reused dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;

public class TalkingDataSystem : IInitializeable
{
    static public string AppId
    {
        get
        {
            // FINAL_RELEASE builds report to the release app id; every other release type uses the
            // dev id.
            if (DataCenter.Instance.version.releaseType == VersionInfo.ReleaseType.FINAL_RELEASE)
            {
                return "YOUR_TALKINGDATA_RELEASE_APP_ID";
            }
            return "YOUR_TALKINGDATA_DEV_APP_ID";
        }
    }
    
    /// <summary>
    /// Start of the pending scene-load measurement in Time.realtimeSinceStartup seconds; 0 means
    /// nothing is pending, and OnEventEnd_EnterSceneTime resets it after reporting.
    /// </summary>
    private float m_ChangleSceneStartTime;
    private string m_strSceneName;
    // 重用data用
    private Dictionary<string, object> m_tData = new Dictionary<string, object>();

    /// <summary>
    /// Returns null while playerID is still 0, so callers must check the result before setting
    /// account fields.
    /// </summary>
    public TDGAAccount Account()
    {
        if (DataCenter.Instance.player.playerID != 0)
        {
            return TDGAAccount.SetAccount(DataCenter.Instance.player.playerID.ToString());
        }
        else
        {
            return null;
        }
    }

    public void Initialize()
    {
        Messenger.AddListener("MSG_LOGIN_COMPLETE", OnPlayerLogin);
        Messenger.AddListener<int>("MSG_DATACENTER_XP_CHANGED", OnXPChanged);
        Messenger.AddListener<string>("MSG_TASK_COMPLETE_TASK", OnTaskChanged);
        Messenger.AddListener<int>("MSG_GUIDESTEP_CHANGE", OnGuideStepChanged);
        Messenger.AddListener("MSG_SCENE_INIT_COMPLETE", OnChangeSceneComplete);
    }

    public void UnInitialize()
    {
        Messenger.RemoveListener("MSG_LOGIN_COMPLETE", OnPlayerLogin);
        Messenger.RemoveListener<int>("MSG_DATACENTER_XP_CHANGED", OnXPChanged);
        Messenger.RemoveListener<string>("MSG_TASK_COMPLETE_TASK", OnTaskChanged);
        Messenger.RemoveListener<int>("MSG_GUIDESTEP_CHANGE", OnGuideStepChanged);
        Messenger.RemoveListener("MSG_SCENE_INIT_COMPLETE", OnChangeSceneComplete);
    }

    public void Start()
    {
        TalkingDataGA.OnStart(AppId, /* 要填游戏渠道 */DataCenter.Instance.version.channel);
    }

    void OnPlayerLogin()
    {
        RefreshAccountInfo();
    }

    void OnXPChanged(int nXpNum)
    {
        // Only gains refresh the account; a zero or negative change is ignored.
        if (nXpNum > 0)
        {
            RefreshAccountInfo();
        }
    }

    public void RefreshAccountInfo()
    {
        TDGAAccount playWithSysAccount = Account();
        if (playWithSysAccount == null)
        {
            return;
        }

        //设置玩家账号类型
        playWithSysAccount.SetAccountType(AccountType.REGISTERED);
        playWithSysAccount.SetAccountName(DataCenter.Instance.account.strUID);

        playWithSysAccount.SetLevel(DataCenter.Instance.player.level);
    }

    void OnTaskChanged(string id)
    {
        TDGAMission.OnCompleted(id);
    }

    void OnGuideStepChanged(int step)
    {
        // Guide steps become mission ids, so step 3 is reported as "GuideStep_3".
        TDGAMission.OnCompleted("GuideStep_" + step);
    }

    void OnChangeSceneComplete()
    {
        OnEventEnd_EnterSceneTime();
    }

    public void OnEvent_Eclapse( string name, float time )
    {
        // Seconds are truncated and sent as text, so 12.9 becomes "12s". Clearing before Add keeps
        // the shared dictionary to one entry, so Add never meets a duplicate key.
        int itime = (int)time;

        m_tData.Clear();
        m_tData.Add(name, itime + "s");

        TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.Time_Elapse.ToString(), m_tData);

        System.Text.StringBuilder sb = Utility.GetLogBuilder();
        sb.AppendFormat("OnEvent_Eclapse, Name:{0}, time:{1}s", name, itime);
        Logger.Log(sb, LogLevel.Info, Predefine.LOG_FILETER_LOADLEVEL);
    }

    public void OnEventBegin_EnterSceneTime(string strSceneName)
    {
        m_strSceneName = strSceneName;
        m_ChangleSceneStartTime = Time.realtimeSinceStartup;

        System.Text.StringBuilder sb = Utility.GetLogBuilder();
        sb.AppendFormat("OnEventBegin_EnterSceneTime, Name:{0}", m_strSceneName);
        Logger.Log(sb, LogLevel.Info, Predefine.LOG_FILETER_LOADLEVEL);
    }

    public void OnEventEnd_EnterSceneTime()
    {
        // A start time at or below 0.01 counts as no pending measurement, so an end without a
        // begin, or a second end, sends nothing. Begin at 5.2 and end at 8.9 give (int)3.7 = 3,
        // reported as "3s" under the scene name.
        if (m_ChangleSceneStartTime > 0.01f)
        {
            int itime = (int)(Time.realtimeSinceStartup - m_ChangleSceneStartTime);

            m_tData.Clear();
            m_tData.Add(m_strSceneName, itime + "s");

            TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.Time_EnterSceneTime.ToString(), m_tData);
            // Reset here so a repeated scene-init message does not report the same load twice.
            m_ChangleSceneStartTime = 0f;

            System.Text.StringBuilder sb = Utility.GetLogBuilder();
            sb.AppendFormat("OnEventEnd_EnterSceneTime, Name:{0}, Time:{1}s", m_strSceneName, itime);
            Logger.Log(sb, LogLevel.Info, Predefine.LOG_FILETER_LOADLEVEL);
        }
    }
}
