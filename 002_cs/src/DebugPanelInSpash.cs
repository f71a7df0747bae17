/*
 * Sets up debug options on the splash screen before the game starts. On Awake each popup list is
 * filled or restored from a string saved in GamePref. On the start button the popups are read back
 * and applied to global debug flags, logger settings and the server address list, and most choices
 * are saved again. The panel then hides itself and the game starts through SplashScene. Init and
 * Set methods come in pairs per popup, and the saved strings carry one launch's choice into the
 * next launch's default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LockStep;
using UnityEngine;
using Framework;
using Network;

public class DebugPanelInSpash : MonoBehaviour
{
    public UIPopupList ServerPopList;
    /// <summary>
    /// For the yes/no popups, the exact string "Yes" turns the matching flag on, and any other
    /// value, including "yes", turns it off.
    /// </summary>
    public UIPopupList IsSkipTuto;
    public UIPopupList PvpLog;
    public UIPopupList SummonDebug;
    public UIPopupList IsShowLog;
    public UIPopupList ActiveLogFilter;
    public UIPopupList HpProDebug;
    public UIPopupList PvpGuideDebug;
    public SplashScene SplashScene;

    public void Awake()
    {
        InitServer();
        InitActiveLogFilter();
        InitSkipTuto();
        InitLogUI();
        InitPvpLog();
        InitSummonLog();
        InitHpPro();
        InitPvpGuideDebug();
    }

    public void OnStartButtonClick()
    {
        SetServer();
        SetSkipTuto();
        SetPVPGuide();
        SetLogUI();
        SetActiveLogFilter();
        SetPvpLog();
        SetSummonDebug();
        SetHpPro();
        // All settings, including the server list handed to DirServer, are applied before
        // GameStart so the game starts with them.
        this.gameObject.SetActive(false);
        SplashScene.GameStart();
    }

    void InitServer()
    {
        if (ServerPopList == null) 
            return;

        ServerPopList.items.Clear();

        var enu = Predefine.IP_Address_Dic.GetEnumerator();
        while (enu.MoveNext())
        {
            // Each key is listed once, even if enumeration yields it more than once.
            if (!(ServerPopList.items.Contains(enu.Current.Key)))
                ServerPopList.items.Add(enu.Current.Key);
        }

        // "Production" is offered only in final-release builds, so a saved "Production" is not
        // restored on other builds and the popup keeps its default.
        if (ServerPopList.items.Contains("Production") && DataCenter.Instance.version.releaseType != VersionInfo.ReleaseType.FINAL_RELEASE)
        {
            ServerPopList.items.Remove("Production");
        }
        string saveName = GamePref.DebugServerName;
        // A saved name that is no longer in the list is ignored, and the popup keeps its current
        // value.
        if (ServerPopList.items.Contains(saveName))
        {
            ServerPopList.value = saveName;
        }
    }
    void InitActiveLogFilter()
    {
        if (ActiveLogFilter == null)
            return;
        ActiveLogFilter.items.Clear();
        // "All" comes first and is the default, so a missing or stale saved filter falls back to
        // logging every category.
        ActiveLogFilter.items.Add("All");
        for (int i = 0; i < Predefine.log_fileter_list.Count; ++i)
        {
            ActiveLogFilter.items.Add(Predefine.log_fileter_list[i]);
        }
        ActiveLogFilter.value = "All";
        var saveName = GamePref.DebugLogFilter;
        if (ActiveLogFilter.items.Contains(saveName))
        {
            ActiveLogFilter.value = saveName;
        }
    }
    void InitSkipTuto()
    {
        var saveName = GamePref.DebugSkipTuto;
        if (IsSkipTuto.items.Contains(saveName))
        {
            IsSkipTuto.value = saveName;
        }
    }
    void InitPvpGuideDebug()
    {
        var saveName = GamePref.pvpguidetest;
        if (PvpGuideDebug.items.Contains(saveName))
        {
            PvpGuideDebug.value = saveName;
        }

    }

    void InitPvpLog()
    {
        // This popup always starts at "Yes" and is not restored from GamePref; SetPvpLog does not
        // save it either.
        PvpLog.value = "Yes";
    }
    void InitSummonLog()
    {
        var saveName = GamePref.DebugPrintSummon;
        if (SummonDebug.items.Contains(saveName))
        {
            SummonDebug.value = saveName;
        }
    }
    void InitHpPro()
    {
        var saveName = GamePref.DebugHpPro;
        if (HpProDebug.items.Contains(saveName))
        {
            HpProDebug.value = saveName;
        }
    }
    void InitLogUI()
    {
        var saveName = GamePref.DebugLogUI;
        if (IsShowLog.items.Contains(saveName))
        {
            IsShowLog.value = saveName;
        }
    }

    void SetServer()
    {
        if (ServerPopList == null)
            return;
        string ipName = ServerPopList.value;
        GamePref.DebugServerName = ipName;

        // Only the address values stored under the chosen key are passed to DirServer. If no key
        // matches, DirServer gets an empty list.
        List<KeyValuePair<string, int>> tempServerAddress = new List<KeyValuePair<string, int>>();
        var enu = Predefine.IP_Address_Dic.GetEnumerator();
        while (enu.MoveNext())
        {
            if (ipName == enu.Current.Key)
                tempServerAddress.Add(enu.Current.Value);
        }
        GameKernel.Get<DirServer>().SetIPList(tempServerAddress);
    }
    void SetActiveLogFilter()
    {
        if (ActiveLogFilter == null)
            return;
        var value = ActiveLogFilter.value;
        // With "All" the Logger categories are left as they are. Otherwise every listed category
        // is switched off and only the chosen one is switched back on, so picking one category
        // silences the rest.
        if (value != "All")
        {
            for (int i = 0; i < Predefine.log_fileter_list.Count; ++i)
            {
                UnityEngine.Logger.ActivateCategory(Predefine.log_fileter_list[i], false);
            }
            UnityEngine.Logger.ActivateCategory(ActiveLogFilter.value, true);
        }

        GamePref.DebugLogFilter = value;
    }

    public void SetSkipTuto()
    {
        if (IsSkipTuto == null) 
            return;
        if (IsSkipTuto.value == "Yes")
        {
            GlobalsVariables.Debug.IsSkipTuto = true;
        }
        else
        {
            GlobalsVariables.Debug.IsSkipTuto = false;
        }

        GamePref.DebugSkipTuto = IsSkipTuto.value;
    }
    public void SetPVPGuide()
    {
        if (PvpGuideDebug == null)
            return;
        if (PvpGuideDebug.value == "Yes")
        {
            GlobalsVariables.Debug.IsPVPGuideTest = true;
        }
        else
        {
            GlobalsVariables.Debug.IsPVPGuideTest = false;
        }
        GamePref.pvpguidetest = PvpGuideDebug.value;
    }

    public void SetPvpLog()
    {
        if (PvpLog == null)
            return;
        if (PvpLog.value == "Yes")
        {
            LSDeterminismTester.IsLogPVP = true;
        }
        else
        {
            LSDeterminismTester.IsLogPVP = false;
        }
    }
    public void SetSummonDebug()
    {
        if (SummonDebug == null)
            return;
        if (SummonDebug.value == "Yes")
        {
            GlobalsVariables.Debug.IsSummonDebug = true;
        }
        else
        {
            GlobalsVariables.Debug.IsSummonDebug = false;
        }
        GamePref.DebugPrintSummon = SummonDebug.value;
    }
    public void SetHpPro()
    {
        if (HpProDebug == null)
            return;
        if (HpProDebug.value == "Yes")
        {
            GlobalsVariables.Debug.HpProDebug = true;
        }
        else
        {
            GlobalsVariables.Debug.HpProDebug = false;
        }
        GamePref.DebugHpPro = HpProDebug.value;
    }
    public void SetLogUI()
    {
        if (IsShowLog == null)
            return;
        if (IsShowLog.value == "Yes")
        {
            UnityEngine.Logger.EnableOutput(true);
            // An existing object named "LogUI" is reused, so pressing start more than once does
            // not create duplicates. DontDestroyOnLoad keeps a new one alive across scene loads.
            GameObject logui_go = GameObject.Find("LogUI");
            if (logui_go == null)
            {
                logui_go = new GameObject("LogUI");
                logui_go.AddComponent<LogUI>();
                GameObject.DontDestroyOnLoad(logui_go);
            }
        }
        else
        {
            // Turning output off leaves any existing LogUI object in place.
            UnityEngine.Logger.EnableOutput(false);
        }
        GamePref.DebugLogUI = IsShowLog.value;
    }
}
