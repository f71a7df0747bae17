using System.Collections.Generic;
using UnityEngine;

public class Predefine
{
    /// <summary>
    /// Path for resources packed with the app: inside an Android APK, built from the data path using
    /// the jar URL scheme; elsewhere the streaming assets folder.
    /// </summary>
#if UNITY_ANDROID
    public static readonly string INNER_RES_URL = "jar:file://" + Application.dataPath + "!/assets/";
#else
    public static readonly string INNER_RES_URL = Application.streamingAssetsPath + "/";
#endif

    /// <summary>
    /// The numeric values may be exchanged with other code as integers, so keep existing numbers
    /// when adding entries.
    /// </summary>
    public enum PVP_PLAYER_TYPE
    {
        Player = 0,
        FreshMan = 1,
        AIWhenFail = 2,
        AIWhenTimeout = 3,
        AIEasy = 4,
        AINormal = 5,
        AIHard = 6,
    }

    public static readonly string LOG_FILETER_NO_CATEGORY = "NONE";
    public static readonly string LOG_FILETER_AUDIO = "Audio";
    public static readonly string LOG_FILETER_TCP = "TCP";
    public static readonly string LOG_FILETER_UDP = "UDP";
    public static readonly string LOG_FILETER_TIMER = "Timer";
    public static readonly string LOG_FILETER_ANALYTICS = "Analytics";
    public static readonly string LOG_FILETER_SHOP = "Shop";
    public static readonly string LOG_FILETER_SUCCESS = "Success";
    public static readonly string LOG_FILETER_MICRO = "Micro";
    public static readonly string LOG_FILETER_ATTACK = "Attack";
    public static readonly string LOG_FILETER_PLAYER_INFO = "PlayerInfos";
    public static readonly string LOG_FILETER_LOADLEVEL = "LoadLevel";
    /// <summary>
    /// Categories the log filter can pick from. Analytics appears twice, so code that counts or
    /// indexes this list will see the duplicate.
    /// </summary>
    public static readonly List<string> log_fileter_list = new List<string>()
    {
        LOG_FILETER_NO_CATEGORY
        ,LOG_FILETER_TCP
        ,LOG_FILETER_UDP
        ,LOG_FILETER_AUDIO
        ,LOG_FILETER_TIMER
        ,LOG_FILETER_PLAYER_INFO
        ,LOG_FILETER_ATTACK
        ,LOG_FILETER_MICRO
        ,LOG_FILETER_SUCCESS
        ,LOG_FILETER_ANALYTICS
        ,LOG_FILETER_ANALYTICS
        ,LOG_FILETER_SHOP
        ,LOG_FILETER_LOADLEVEL
    };

    /// <summary>
    /// Maps an environment name to a host and port pair. The same host is used with different ports
    /// to tell local environments apart.
    /// </summary>
    public static Dictionary<string,KeyValuePair<string,int>> IP_Address_Dic = new Dictionary<string,KeyValuePair<string,int>>()
    {
        {"LocalTest",new KeyValuePair<string, int>("192.168.1.247", 11585)},
        {"Local",new KeyValuePair<string, int>("192.168.1.247", 11584)},
        {"ProductionTest",new KeyValuePair<string ,int>("203.0.113.10", 11584)},
        {"Competition",new KeyValuePair<string ,int>("203.0.113.11", 11584)},
        {"DevAlpha",new KeyValuePair<string ,int>("192.168.1.247", 11581)},
        {"DevBravo",new KeyValuePair<string ,int>("192.168.1.247", 11583)},
        {"DevCharlie",new KeyValuePair<string ,int>("192.168.1.247", 11587)},
        {"DevDelta",new KeyValuePair<string ,int>("192.168.1.247", 11588)},
        {"LocalBattle",new KeyValuePair<string ,int>("192.168.1.247", 11589)},
        {"shanghai",new KeyValuePair<string ,int>("203.0.113.12", 11584)},
        {"Production2",new KeyValuePair<string ,int>("203.0.113.13", 11584)},
        {"PressTest", new KeyValuePair<string ,int>("192.168.3.200", 11585)},
        {"guangdongTest", new KeyValuePair<string ,int>("203.0.113.14", 11584)},
        {"frenchServer", new KeyValuePair<string ,int>("203.0.113.15", 11584)},
    };
}
