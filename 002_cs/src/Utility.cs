using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Application-level helpers: the shared log builder, level loading, device info, restart and quit.
/// </summary>
public static class Utility
{
    /// <summary>
    /// One builder per thread, handed out empty; the caller uses it before asking again.
    /// </summary>
    [ThreadStatic]
    private static StringBuilder s_logBuilder;

    public static StringBuilder GetLogBuilder()
    {
        if (s_logBuilder == null)
        {
            s_logBuilder = new StringBuilder(256);
        }
        s_logBuilder.Length = 0;
        return s_logBuilder;
    }

    public static void LoadLevel(string levelName)
    {
        UnityEngine.Logger.Log("LoadLevel: " + levelName, LogLevel.Normal, Predefine.LOG_FILETER_LOADLEVEL);
        Application.LoadLevel(levelName);
    }

    public static AsyncOperation LoadLevelAsync(string levelName)
    {
        UnityEngine.Logger.Log("LoadLevelAsync: " + levelName, LogLevel.Normal, Predefine.LOG_FILETER_LOADLEVEL);
        return Application.LoadLevelAsync(levelName);
    }

    public static void LoadLevelAdditive(string levelName)
    {
        UnityEngine.Logger.Log("LoadLevelAdditive: " + levelName, LogLevel.Normal, Predefine.LOG_FILETER_LOADLEVEL);
        Application.LoadLevelAdditive(levelName);
    }

    public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
    {
        UnityEngine.Logger.Log("LoadLevelAdditiveAsync: " + levelName, LogLevel.Normal, Predefine.LOG_FILETER_LOADLEVEL);
        return Application.LoadLevelAdditiveAsync(levelName);
    }

    /// <summary>
    /// The operating system and the device model, as sent to the servers.
    /// </summary>
    public static void GetDeviceInformations(out string operatingSystem, out string deviceModel)
    {
        operatingSystem = SystemInfo.operatingSystem;
        deviceModel = SystemInfo.deviceModel;
    }

    /// <summary>
    /// Starts the game over: the kernel and its services are shut down, every object that lives
    /// across scenes is destroyed, and the first scene is loaded again.
    /// </summary>
    public static void Restart()
    {
        if (GameAppInstaller.Instance != null)
        {
            GameAppInstaller.Instance.Destroy();
        }
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            if (go.transform.parent == null)
            {
                UnityEngine.Object.Destroy(go);
            }
        }
        LoadLevel("Splash");
    }

    public static void Quit()
    {
        Application.Quit();
    }
}
