/*
 * Runs the intro scene from startup through login to the next scene. Awake stores the singleton,
 * subscribes to five Messenger events and fills the version label; one frame later it broadcasts
 * that the scene is ready, which releases a scene loader waiting on that event. The login events
 * switch the waiting UI and the tip ribbon on and off. When login completes, a player whose info
 * exists is taken to CreationMap; anyone else goes to the Video level or, with the tutorial
 * skipped, to a login side panel. The CreationMap path registers an init listener, loads the
 * scene, waits for texture processing and activates it. On the scene's init broadcast it fades out
 * and unloads IntroAnim.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class IntroAnimScene : MonoBehaviour
{
    #region Define : GameObject
    public SceneManager         sceneLoader;
    public GameObject           UIRoot;
    public GameObject           TextureModifier; //TextureModifier.TexturesModifier
    public ToolTipRibbon        toolTipRibbon;
    public LoginTips            loginTips;

    public GameObject           IntroAnimRoot       = null;     // 开场动画的根节点。Activity：Fade Image/Hide UI Camrea.
    public GameObject           LogWindow           = null;     // 隐藏掉
    public GameObject           LoginPrefab         = null;     // 右侧边栏，原LoginView的右侧边栏UI
    private GameObject          LoginUI             = null;     // 上方LoginPrefab的克隆，title

    /// <summary>
    /// Set by Awake; Instance returns the last object whose Awake ran.
    /// </summary>
    private static IntroAnimScene s_instance = null;
    #endregion

    public  UILabel   VersionLabel = null;

    public static IntroAnimScene Instance
    {
        get { return s_instance; }
    }

	void Awake()
    {
        s_instance = this;
        // Each subscription has a matching RemoveListener in OnDestroy with the same name and
        // delegate type, so the two lists must change together.
        Messenger.AddListener<string>("MSG_SCENE_LOAD_COMPLETE", onMSG_SCENE_LOAD_COMPLETE);
        Messenger.AddListener<bool>("MSG_LOGIN_RESULT", onMSG_LOGIN_RESULT);
        Messenger.AddListener("MSG_LOGIN_COMPLETE", onMSG_LOGIN_COMPLETE);
        Messenger.AddListener<string>("MSG_HOTUPDATE_DL_BEGIN", onMSG_HOTUPDATE_DL_BEGIN);
        Messenger.AddListener<string>("MSG_HOTUPDATE_DL_END", onMSG_HOTUPDATE_DL_END);

        StringBuilder SBuilder = Utility.GetLogBuilder();
        // Example: version 1.2, build count 34, a RELEASE build and ResVersion 5 give "V1.2.34(R)
        // Res:5"; FINAL_RELEASE gives (F) and any other release type gives (D).
        SBuilder.Append("V").Append(DataCenter.Instance.version.version).Append(".").Append(DataCenter.Instance.version.buildCount);
        if (DataCenter.Instance.version.releaseType == VersionInfo.ReleaseType.FINAL_RELEASE)
        {
            SBuilder.Append("(F)");
        }
        else if (DataCenter.Instance.version.releaseType == VersionInfo.ReleaseType.RELEASE)
        {
            SBuilder.Append("(R)");
        }
        else
        {
            SBuilder.Append("(D)");
        }

        // A ResVersion of -1 leaves the Res part out.
        if (GamePref.ResVersion != -1)
        {
            SBuilder.Append("  Res:").Append(GamePref.ResVersion);
        }
        VersionLabel.text = SBuilder.ToString();

		StartCoroutine(ShowAnimation());
        TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_IntroAnim.ToString());
    }

    IEnumerator ShowAnimation()
    {
        // The one-frame wait makes both broadcasts come from the next frame instead of from inside
        // Awake. MSG_SCENE_INIT_COMPLETE releases a SceneLoaderBase that called BeginLoad(YES) and
        // is polling in WaitComplete, and it also ends a LoadingScreen.
        yield return null;
        Messenger.Broadcast("MSG_SCENE_INIT_COMPLETE");
        Messenger.Broadcast("MSG_SPLASH_COMPLETE");
    }
	
    void OnDestroy()
    {
        Messenger.RemoveListener<string>("MSG_SCENE_LOAD_COMPLETE", onMSG_SCENE_LOAD_COMPLETE);
        Messenger.RemoveListener<bool>("MSG_LOGIN_RESULT", onMSG_LOGIN_RESULT);
        Messenger.RemoveListener("MSG_LOGIN_COMPLETE", onMSG_LOGIN_COMPLETE);
        Messenger.RemoveListener<string>("MSG_HOTUPDATE_DL_BEGIN", onMSG_HOTUPDATE_DL_BEGIN);
        Messenger.RemoveListener<string>("MSG_HOTUPDATE_DL_END", onMSG_HOTUPDATE_DL_END);
    }

    void onMSG_SCENE_LOAD_COMPLETE(string levelName)
    {
        // EndLoad broadcasts the name of every scene it loads, so only the IntroAnim one turns on
        // the UI and starts the music.
        if (levelName == "IntroAnim")
        {
            UIRoot.SetActive(true);
            AudioController.PlayMusic("Mus_Jingle_MenuOut_Title_Intro");
        }
    }

    void onMSG_LOGIN_RESULT(bool bSuccessed)
    {
        if (bSuccessed)
		{
            NetworkTipsUI.EnableWaitingUI(false);

            if (toolTipRibbon)
            {
                toolTipRibbon.Show();
            }
        }
    }

    void onMSG_LOGIN_COMPLETE()
    {
        // The waiting UI goes on here. DoShowCreationMap turns it off again, and so does a
        // successful MSG_LOGIN_RESULT.
        NetworkTipsUI.EnableWaitingUI(true);
        // If player info exists the player goes to CreationMap. Otherwise the tip ribbon is hidden
        // and the Video level is loaded, or, with IsSkipTuto set, the login side panel is built in
        // place.
        if (DataCenter.Instance.player.IsPlayerInfoExist())
		{
			StartCoroutine(DoShowCreationMap());
		}
		else
		{
            if (toolTipRibbon)
            {
                toolTipRibbon.Hide();
            }

            if (GlobalsVariables.Debug.IsSkipTuto)
            {
                LoadLoginToPrefab();
            }
            else
            {
                //进入新手引导
                TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_StartNewGuide.ToString());
                if (GlobalsVariables.Debug.IsSkipTuto)
                {
                    LoadLoginToPrefab();
                }
                else
                {
                    Utility.LoadLevel("Video");
                }
            }
		}
    }

    void onMSG_HOTUPDATE_DL_BEGIN(string fileName)
    {
        // LoginTips.Show looks the text up in the ResBinData dictionary before animating dots
        // after it.
        loginTips.Show("loading " + fileName);
    }

    void onMSG_HOTUPDATE_DL_END(string fileName)
    {
        loginTips.Hide();
    }

    private void LoadLoginToPrefab()
    {
        // The clone is parented beside LogWindow with zero local position and unit scale so it
        // takes LogWindow's place; LogWindow is then hidden.
        LoginUI = Instantiate(LoginPrefab) as GameObject;
        LoginUI.transform.parent        = LogWindow.transform.parent;
        LoginUI.transform.localPosition = Vector3.zero;
        LoginUI.transform.localScale    = Vector3.one;

        LogWindow.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示出来场景内的效果
    /// </summary>
    IEnumerator DoShowCreationMap()
    {
        string sceneName = "CreationMap";

        NetworkTipsUI.EnableWaitingUI(false);
        TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_EnterCreationMap.ToString());
        // This is registered before the load starts so the new scene's MSG_SCENE_INIT_COMPLETE
        // broadcast is not missed; DoShowCreationMapComplete removes it.
        Messenger.AddListener("MSG_SCENE_INIT_COMPLETE", onCreationMapInitComplete);
        Util.ClearMemory();

        Framework.GameKernel.Get<TalkingDataSystem>().OnEventBegin_EnterSceneTime(sceneName);
        // ForcedAwake stays false while CreationMap loads and texture processing runs, and is set
        // back to true just before ActiveLoadedScene.
        SceneManager.ForcedAwake = false;
        yield return sceneLoader.LoadScene(sceneName);

        float time = Time.realtimeSinceStartup;
        TextureModifier.SetActive(true);
        // IsDone is polled every 0.1 s, and the elapsed real time is logged with three decimals,
        // e.g. "TextureModifier:1.234".
        while (!TexturesModifier.IsDone)
        {
            yield return new WaitForSeconds(0.1f);
        }
        Logger.Log("TextureModifier:" + (Time.realtimeSinceStartup - time).ToString(".000"));
        yield return null;

        SceneManager.ForcedAwake = true;
        sceneLoader.ActiveLoadedScene(sceneName);
    }

    IEnumerator DoShowCreationMapComplete()
    {
        // Removing the listener first makes this sequence run only once, even if more init
        // broadcasts follow.
        Messenger.RemoveListener("MSG_SCENE_INIT_COMPLETE", onCreationMapInitComplete);
        CameraFade.ShowFade(CameraFade.AnimationType.FadeSlower);
        // The 0.8 s wait lets the FadeSlower fade finish before the ribbon is hidden and IntroAnim
        // is unloaded behind it.
        yield return new WaitForSeconds(0.8f);
        if (toolTipRibbon)
        {
            toolTipRibbon.Hide();
        }
        sceneLoader.UnloadScene("IntroAnim");
        yield return new WaitForSeconds(0.01f);
        // Unused assets are released after IntroAnim is unloaded. After that the screen fades back
        // in and the waiting UI is restored.
        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(0.01f);
        CameraFade.ShowFade(CameraFade.AnimationType.UnFade);
        NetworkTipsUI.EnableWaitingUI(true);
    }

    void onCreationMapInitComplete()
    {
        StartCoroutine(DoShowCreationMapComplete());
    }
}
