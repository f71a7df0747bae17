/*
 * Shows a loading screen that survives the level change and loads the level named in
 * s_levelToLoad. It removes itself after the new scene broadcasts MSG_SCENE_INIT_COMPLETE. Touch
 * input stays blocked under the "LoadingScreen" key from Start until OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{	
	public static LoadingScreen Instance;
	public GameObject Root;

    private AsyncOperation m_async;
	
	/// <summary>
	/// This must be set before this object's Start runs, because LoadAsync reads it there once.
	/// </summary>
	public static string s_levelToLoad;
	
	// Use this for initialization
	void Start ()
	{
		Instance = this;
		DontDestroyOnLoad(this);
        UICamera.DisableTouch("LoadingScreen");
        NetworkTipsUI.EnableWaitingUI(false);
        Messenger.AddListener("MSG_SCENE_INIT_COMPLETE", onSceneInitComplete);
		StartCoroutine(LoadAsync());
	}
	
	void OnDestroy()
	{
        Messenger.RemoveListener("MSG_SCENE_INIT_COMPLETE", onSceneInitComplete);
        UICamera.EnableTouch("LoadingScreen");
        NetworkTipsUI.EnableWaitingUI(true);
	}
	
	IEnumerator LoadAsync()
	{
        m_async = Utility.LoadLevelAsync(s_levelToLoad);
        m_async.allowSceneActivation = false;

		CameraFade.ShowFade(CameraFade.AnimationType.UnFade);
		
		// Activation is held back for at least one second and until progress reaches 0.9, where
		// Unity parks a load that is not yet allowed to activate.
		yield return new WaitForSeconds(1.0f);

        while (m_async.progress < 0.9f)
            yield return null;

        m_async.allowSceneActivation = true;

		yield return new WaitForEndOfFrame();
		yield return m_async;

		yield return new WaitForEndOfFrame();
	}

	IEnumerator EndLoading()
    {
        CameraFade.ShowFade(CameraFade.AnimationType.FadeSlower);
        yield return new WaitForSeconds(0.8f);

        Destroy(this.gameObject);
        Destroy(Root);
        Instance = null;

        CameraFade.ShowFade(CameraFade.AnimationType.UnFade);
	}

    void onSceneInitComplete()
    {
        // Once EndLoading has cleared Instance, any further init broadcasts are ignored.
        if (Instance != null)
        {
            StartCoroutine(EndLoading());
        }
    }
}
