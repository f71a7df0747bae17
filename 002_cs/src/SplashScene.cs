using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;

/// <summary>
/// Driver of the first scene ("Splash"). GameStart loads the tables and asks the directory server for
/// the game servers (GameFlow.InitSystem), then loads the login scene "IntroAnim". In a build without
/// the debug panel it starts by itself; with the panel, the panel's start button calls it.
/// </summary>
public class SplashScene : MonoBehaviour
{
    /// <summary>
    /// Directory server to use instead of the panel's choice; set by the host before the scene starts.
    /// </summary>
    public static List<KeyValuePair<string, int>> DirServerAddress = null;

    private bool m_bStarted = false;

    void Start()
    {
        if (FindObjectOfType(typeof(DebugPanelInSpash)) == null)
        {
            GameStart();
        }
    }

    public void GameStart()
    {
        // The panel and Start may both ask; the game starts once.
        if (m_bStarted)
            return;
        m_bStarted = true;

        if (DirServerAddress != null)
        {
            GameKernel.Get<Network.DirServer>().SetIPList(DirServerAddress);
        }
        // Runs on the kernel, which outlives this scene.
        GameKernel.StartMonoCoroutine(DoGameStart());
    }

    IEnumerator DoGameStart()
    {
        yield return GameKernel.StartMonoCoroutine(GameKernel.Get<GameFlow>().InitSystem());
        GameKernel.Get<SceneLoaderMgr>().Load("IntroAnim", null);
    }
}
