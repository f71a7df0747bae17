/*
 * Each instance reads a packed comma-separated info file in its constructor and takes the channel,
 * release type, build count and version from it. The release type text is then mapped to the enum.
 * The other identity properties return fixed values.
 */
using UnityEngine;
using System;
using System.IO;

public class VersionInfo
{
    /// <summary>
    /// The values run from least to most restricted, which DebugComponient depends on when it
    /// compares them with greater-than.
    /// </summary>
    public enum ReleaseType
    {
        DEBUG = 0,
        RELEASE,
        FINAL_RELEASE
    }

    public string resourceVersion = string.Empty;

    public VersionInfo() 
    {
        InitVersion();
    }

    public string plattype
    {
        get
        {
             return "XLCW";
        }
    }

    public string channel { get; private set; }

    public int buildCount { get; private set; }

    public string version { get; private set; }

    public ReleaseType releaseType { get; private set; }

    public string appId
    {
        get
        {
            return "11";
        }
    }

    public string appKey
    {
        get
        {
            return "1234567890";
        }
    }

    public string authId
    {
        get
        {
            return "tw";
        }
    }

    public string authToken
    {
        get
        {
            return string.Empty;
        }
    }

    private void InitVersion()
    {
        string infoStr = GetPackInfo();
        // The fields must come in order, as in "chan,Release,42,1.0", which gives build count 42
        // and version 1.0. Fewer than four fields make the indexing throw, and a non-numeric third
        // field makes int.Parse throw.
        string[] infoList = infoStr.Split(new char[] { ',' });
        channel = infoList[0];
        string releaseTypeStr = infoList[1];
        buildCount = int.Parse(infoList[2]);
        version = infoList[3];
        InitReleaseType(releaseTypeStr);
    }

    public static string GetPackInfo()
    {
        string path = Predefine.INNER_RES_URL + "packerInfo";
        string packInfo = string.Empty;
        // On Android the file is read through WWW while the thread sleeps in 5 ms steps until
        // loading finishes, so this call blocks.
        if (Application.platform == RuntimePlatform.Android)
        {
            WWW www = new WWW(path);
            while (!www.isDone)
                System.Threading.Thread.Sleep(5);
            // On a load error the error is logged and an empty string is returned, which splits
            // into a single field.
            if (string.IsNullOrEmpty(www.error))
                packInfo = System.Text.Encoding.Default.GetString(www.bytes);
            else
                Logger.LogError(www.error);
        }
        else
        {
            packInfo = System.Text.Encoding.Default.GetString(File.ReadAllBytes(path));
        }

        return packInfo;
    }

    private void InitReleaseType(string releaseTypeStr)
    {
        // Unrecognised text logs an error and keeps this DEBUG default.
        releaseType = ReleaseType.DEBUG;
        if(releaseTypeStr == "Debug")
        {
            releaseType = ReleaseType.DEBUG;
        }
        else if(releaseTypeStr == "Release")
        {
            releaseType = ReleaseType.RELEASE;
        }
        else if(releaseTypeStr == "FinalRelease")
        {
            releaseType = ReleaseType.FINAL_RELEASE;
        }
        else
        {
            Logger.LogError("pack parm releaseType error");
        }
    }
}
