/*
 * Base for per-scene loaders. It turns the waiting UI off during a load and can hold the load
 * until the new scene broadcasts MSG_SCENE_INIT_COMPLETE. Subclasses call BeginLoad before loading
 * and yield on WaitComplete. They then call EndLoad, which restores the waiting UI, runs the
 * callback and broadcasts MSG_SCENE_LOAD_COMPLETE with the scene name.
 */
using UnityEngine;
using System.Collections;

public class SceneLoaderBase
{
    #region Define : enum

    public enum WAIT_OR_NOT
    {
        YES,
        NO,
    }

    #endregion

    #region Define : Delegate

    public delegate void LoadCallback();

    #endregion

    /// <summary>
    /// This starts true, so WaitComplete finishes at once unless BeginLoad(YES) has cleared it.
    /// </summary>
    private bool m_bSceneInitComplete = true;

    public virtual Coroutine Load(string strSceneName, LoadCallback callback)
    {
        Logger.LogError("no inherit!!!");

        return null;
    }

    protected void BeginLoad(WAIT_OR_NOT e)
    {
        NetworkTipsUI.EnableWaitingUI(false);

        if (e == WAIT_OR_NOT.YES)
        {
            m_bSceneInitComplete = false;
            Messenger.AddListener("MSG_SCENE_INIT_COMPLETE", onMSG_SCENE_INIT_COMPLETE);
        }
        else
        {
            m_bSceneInitComplete = true;
        }
    }

    protected void EndLoad(string strSceneName, LoadCallback callback)
    {
        NetworkTipsUI.EnableWaitingUI(true);

        if (callback != null)
        {
            callback();
        }
        Messenger.Broadcast<string>("MSG_SCENE_LOAD_COMPLETE", strSceneName);
    }

    protected Coroutine WaitComplete()
    {
        return Framework.GameKernel.StartMonoCoroutine(DoWaitComplete());
    }

    void onMSG_SCENE_INIT_COMPLETE()
    {
        m_bSceneInitComplete = true;
        // The listener removes itself, so one broadcast releases one waiting load.
        Messenger.RemoveListener("MSG_SCENE_INIT_COMPLETE", onMSG_SCENE_INIT_COMPLETE);
    }

    IEnumerator DoWaitComplete()
    {
        while (!m_bSceneInitComplete)
        {
            yield return null;
        }
    }
}
