/*
 * Drives app-level startup. Initialize subscribes to login, splash and relogin messages, fixes
 * frame rate, time scale and screen sleep, builds a persistent audio controller, and starts the
 * Bugly and TalkingData systems. InitSystem is a coroutine that waits for the resource data files
 * to load before setting up the business server. A completed login sets up the tech tree, the
 * activity system and the map, while a relogin request offers a restart. UnInitialize removes the
 * same three listeners that Initialize added.
 */
using System.Collections;
using System;
using UnityEngine;
using Framework;

namespace Framework
{
public class GameFlow : IInitializeable {
    //-----------------------------------------------
    // Att & Inter
    //-----------------------------------------------

    private static Action NotifyEnterGameProcedure;

    //-----------------------------------------------
    // Inter Template
    //-----------------------------------------------
    public void Initialize() {
        Messenger.AddListener("MSG_LOGIN_COMPLETE", onMSG_LOGIN_COMPLETE);
        Messenger.AddListener("MSG_SPLASH_COMPLETE", onMSG_SPLASH_COMPLETE);

        Messenger.AddListener("MSG_NEED_RELOGIN", onMSG_NEED_RELOGIN);

        Application.targetFrameRate = 60;
        Logger.EnableOutput(false);
        Time.timeScale = 1;
        // -1 is SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;

        CreateNecessaryComponient();

        GameKernel.Get<BuglySystem>().Start();
        GameKernel.Get<TalkingDataSystem>().Start();

        Logger.Log("===========================EnterApp================");
    }

    //-----------------------------------------------
    public void UnInitialize() {
        Messenger.RemoveListener("MSG_LOGIN_COMPLETE", onMSG_LOGIN_COMPLETE);
        Messenger.RemoveListener("MSG_SPLASH_COMPLETE", onMSG_SPLASH_COMPLETE);
        Messenger.RemoveListener("MSG_NEED_RELOGIN", onMSG_NEED_RELOGIN);
    }

    //-----------------------------------------------
    public IEnumerator InitSystem() {
        // A nested coroutine that resumes only once LoadAllFiles has finished.
        yield return GameKernel.StartMonoCoroutine(ResBinData.Instance.LoadAllFiles());
        NetworkReady.InitBussinessServer(null);

        // Waits only once, for 0.1 s, without polling again, so InitSystem can finish before the
        // network is ready.
        if (!NetworkReady.IsNetworkReady()) {
            yield return new WaitForSeconds(0.1f);
        }
    }

    //-----------------------------------------------
    // logic function
    //-----------------------------------------------
    private void onMSG_NEED_RELOGIN() {
        Debug.Log("need relogin");
        NetworkTipsUI.Hide();

        // A yes-only dialog whose confirmation restarts the application.
        MessageValidationDlg.CreateYesValidation(string.Empty, "RESTART_TEXT", "RESTART", () => {
            Utility.Restart();
        }, null, null);
    }

    //-----------------------------------------------
    private void onMSG_SPLASH_COMPLETE() {
    }

    //-----------------------------------------------
    private void onMSG_LOGIN_COMPLETE() {
        TechTreeSystem techSystem = GameKernel.Get<TechTreeSystem>();
        // The tech structure is built before the tech info is requested.
        techSystem.InitTechStructure();
        techSystem.CallTechTreeInfo();

        ActivitySystem activitySystem = GameKernel.Get<ActivitySystem>(); 
        activitySystem.InitActivitySys();

        MapController.Instance.Initialize();
    }

    //-----------------------------------------------
    // help function
    //-----------------------------------------------
    private void CreateNecessaryComponient() {
        // Root object that survives scene loads; persistent components are parented under it.
        GameObject objBase = new GameObject("Base Component");
        GameObject.DontDestroyOnLoad(objBase);

        //--------------------------------------------------
        GameObject go = null;
        go = AddDefaultComponent(GameObject.Instantiate(Resources.Load("AudioController")) as GameObject, objBase);
        // Hands the instantiated prefab to the AudioController singleton, then marks it
        // persistent.
        SingletonMonoBehaviour<AudioController>.SetSingletonAutoCreate(go);
        SingletonMonoBehaviour<AudioController>.Instance.Persistent = true;
    }

    //-----------------------------------------------
    // Query fine grand variable accessors && override
    //-----------------------------------------------
    private GameObject AddDefaultComponent(GameObject go, GameObject goParent)
    {
        // Called while go is still a root object, before it is moved under the already persistent
        // parent.
        GameObject.DontDestroyOnLoad(go);
        go.transform.parent = goParent.transform;
        return go;
    }
}
}
