/*
 * Loads the tutorial scene. Before loading it spawns the RootLoading prefab from Resources, sets
 * the enemy color to neutral and starts a new attack. It then holds activation until progress
 * reaches 0.9 and waits for the scene's init broadcast before calling EndLoad, without any fade.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader_Tuto : SceneLoaderBase
{
    public override Coroutine Load(string strSceneName, LoadCallback callback)
    {
        return Framework.GameKernel.StartMonoCoroutine(DoLoad(strSceneName, callback));
    }

    IEnumerator DoLoad(string strSceneName, LoadCallback callback)
    {
        BeginLoad(WAIT_OR_NOT.YES);

        GameObject goLoading = UnityEngine.Object.Instantiate(Resources.Load("RootLoading")) as GameObject;

        GameTools.EnemyColor = ColorTool.NeutralColor;
        LevelAttack.StartNewAttack();

        AsyncOperation loading = Utility.LoadLevelAsync(strSceneName);
        loading.allowSceneActivation = false;

        while (loading.progress < 0.9f)
        {
            yield return new WaitForSeconds(0.1f);
        }

        loading.allowSceneActivation = true;
        yield return new WaitForEndOfFrame();
        yield return loading;
        yield return WaitComplete();

        EndLoad(strSceneName, callback);
    }
}
