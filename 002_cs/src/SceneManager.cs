/*
 * Loads scenes additively and switches on their contents. Each loaded scene must contain an object
 * named after it plus "Root"; that object is later found by name to activate or destroy it. A set
 * of names in progress blocks a second load of the same scene. The optional end callback is one
 * shared field, so a load started before another finishes replaces the earlier callback.
 * ForcedAwake also tells SceneRoot components whether to skip hiding their children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	public static bool ForcedAwake = true;

	/// <summary>
	/// Carries the name of the scene whose root object could not be found after loading.
	/// </summary>
	public class SceneLoadException : Exception
    {
        private readonly string m_sceneName;

		public SceneLoadException(string message, string sceneName)
			: base(message)
		{
			this.m_sceneName = sceneName;
		}

	    public string SceneName
	    {
	        get { return m_sceneName; }
	    }
    }
    public delegate void LoadingEndAction();
    private LoadingEndAction LoadingCallback;

    private readonly HashSet<string> m_loadingScenes = new HashSet<string>();


    public void Start()
    {
		if (ForcedAwake)
        {
	        // Depth 1 activates this object and its direct children only.
	        Activate(this.transform, 1);
        }
    }

    public Coroutine LoadScene(string sceneName)
    {
        return LoadScene(sceneName, null);
    }

    public Coroutine LoadScene (string sceneName, LoadingEndAction callback)
    {
        // A name stays in the set from the coroutine's start until its root check, so repeating a
        // request in that time throws.
        if (m_loadingScenes.Contains(sceneName))
        {
            throw new System.ArgumentException("Unable to load scene " + sceneName + ": already loading");
        }

        LoadingCallback = callback;
        return StartCoroutine(LoadSceneCoroutine(sceneName));
    }
    
    public void ActiveLoadedScene(string sceneName)
    {
        // For scene "Forest" this activates the object "ForestRoot" and its direct children.
        Activate(GameObject.Find(sceneName + "Root").transform, 1);
    }

    public void UnloadScene(string sceneName)
    {
        Destroy(GameObject.Find(sceneName + "Root"));
    }

    private IEnumerator LoadSceneCoroutine(string sceneName)
    {
        m_loadingScenes.Add(sceneName);

        Application.backgroundLoadingPriority = ThreadPriority.Low;
        AsyncOperation loadLevelOperation = Utility.LoadLevelAdditiveAsync(sceneName);
        loadLevelOperation.priority = 0;

        yield return loadLevelOperation;

        // The scene's root is found by name right after loading. If it is missing, the name is
        // removed before throwing, so the same scene can be requested again.
        GameObject sceneRoot = GameObject.Find(sceneName + "Root");
        if (sceneRoot == null)
        {
            m_loadingScenes.Remove(sceneName);
            throw new SceneLoadException("Scene root not found", sceneName);
        }

        m_loadingScenes.Remove(sceneName);
         
        // The callback runs only after a successful load and root check.
        if (LoadingCallback != null)
        {
            LoadingCallback();
        }
    }

    private void Activate(Transform transform, int DeepActivation)
    {
        // Children are activated before their parent; at depth 0 only the object itself is
        // activated.
        if (DeepActivation > 0)
        {
            foreach (Transform child in transform)
                Activate(child, DeepActivation-1);
        }
        transform.gameObject.SetActive(true);
    }
}
