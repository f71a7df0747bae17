/*
 * Sets up the Bugly crash-reporting agent and tags its reports with the logged-in player.
 * Initialize subscribes OnPlayerLogin to the login-complete message and UnInitialize removes it,
 * so player data is attached only after login. Start initializes the agent with an app id and
 * debug mode, both chosen by the same final-release check, and turns on capture of Unity
 * exceptions.
 */
using Framework;
using UnityEngine;

public class BuglySystem : IInitializeable
{
    private string AppId
    {
        get
        {
            if (DataCenter.Instance.version.releaseType == VersionInfo.ReleaseType.FINAL_RELEASE)
            {
                return "YOUR_BUGLY_RELEASE_APP_ID";
            }
            else
            {
                return "YOUR_BUGLY_DEBUG_APP_ID";
            }
        }
    }
    private bool DebugMode
    {
        get
        {
            if (DataCenter.Instance.version.releaseType == VersionInfo.ReleaseType.FINAL_RELEASE)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    #region implemented abstract members of IInitializeable

    public void Initialize()
    {
        Messenger.AddListener("MSG_LOGIN_COMPLETE", OnPlayerLogin);
    }

    public void UnInitialize()
    {
        Messenger.RemoveListener("MSG_LOGIN_COMPLETE", OnPlayerLogin);
    }

    #endregion

    public  void Start()
    {
        string appId = AppId;
        // The agent is configured only for a non-empty id, so exception capture stays off
        // otherwise.
        if (appId.Length > 0)
        {
            BuglyAgent.InitWithAppId(AppId);
            BuglyAgent.ConfigDebugMode(DebugMode);
            //捕获Unity引擎的异常信息,在发生异常时收集上报
            BuglyAgent.EnableExceptionHandler();
        }
    }

    private void OnPlayerLogin()
    {
        // Runs from the login message, when the channel, version and player id are available; the
        // player id is also set as the report's user id.
        BuglyAgent.ConfigDefault(DataCenter.Instance.version.channel, DataCenter.Instance.version.version, DataCenter.Instance.player.playerID.ToString(), 0);
        BuglyAgent.SetUserId(DataCenter.Instance.player.playerID.ToString());
    }
}
