/*
 * A registry that picks a SceneLoaderBase by scene name. Initialize registers the IntroAnim and
 * scene_tuto_micro loaders and must run exactly once before Load, because a second run makes
 * Dictionary.Add throw on the duplicate keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneLoaderMgr : Framework.IInitializeable
{
    Dictionary<string, SceneLoaderBase> m_loaderList = new Dictionary<string,SceneLoaderBase>();

    public SceneLoaderMgr()
    {

    }

    public void Initialize()
    {
        m_loaderList.Add("IntroAnim", new SceneLoader_IntroAnim());
        m_loaderList.Add("scene_tuto_micro", new SceneLoader_Tuto());
    }

    public void UnInitialize()
    {

    }

    public bool HasLoader(string strSceneName)
    {
        return m_loaderList.ContainsKey(strSceneName);
    }

    public Coroutine Load(string strSceneName, SceneLoaderBase.LoadCallback callback)
    {
        SceneLoaderBase loader;
        bool bSuccess = m_loaderList.TryGetValue(strSceneName, out loader);
        if (bSuccess)
        {
            return loader.Load(strSceneName, callback);
        }

        // An unknown scene name is logged and gives a null Coroutine.
        UnityEngine.Logger.LogError("[Loader] no this loader: " + strSceneName);
        return null;
    }
}
