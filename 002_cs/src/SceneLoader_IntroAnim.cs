/*
 * Loads a scene with activation held until progress reaches 0.9, then waits for the scene's init
 * broadcast. After that it runs a 0.5 s black fade, EndLoad and a 0.1 s fade, waiting out each
 * fade's length.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader_IntroAnim : SceneLoaderBase
{
    public override Coroutine Load(string strSceneName, LoadCallback callback)
    {
        return Framework.GameKernel.StartMonoCoroutine(DoLoad(strSceneName, callback));
    }

    IEnumerator DoLoad(string strSceneName, LoadCallback callback)
    {
        BeginLoad(WAIT_OR_NOT.YES);

        AsyncOperation loading = Utility.LoadLevelAsync(strSceneName);
        loading.allowSceneActivation = false;

        // Progress stops at 0.9 while allowSceneActivation is false, so this loop ends as soon as
        // loading itself is done.
        while (loading.progress < 0.9f)
        {
            yield return new WaitForSeconds(0.1f);
        }	

        loading.allowSceneActivation = true;
        yield return new WaitForEndOfFrame();
        yield return loading;
        yield return WaitComplete();

        CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0, null);
        yield return new WaitForSeconds(0.5f);

        EndLoad(strSceneName, callback);

        CameraFade.StartAlphaFade(Color.black, true, 0.1f, 0, null);
        yield return new WaitForSeconds(0.1f);
    }
}
