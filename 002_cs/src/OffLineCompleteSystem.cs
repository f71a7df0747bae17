/*
 * Keeps a persistent list of tech and building upgrades that are still running, so upgrades that
 * finish while the game is closed can still be reported. Start messages store each id with its
 * computed finish time in a GamePref string of the form "id=time&id=time". Completion messages
 * remove the entry. When the menu scene loads, entries that finished earlier on the current day
 * raise a daily-task message and a tip, and are then dropped. Initialize must run before any of
 * this happens; UnInitialize removes the same five listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Framework;
using cs;
using System.Text;

public class OffLineCompleteSystem : IInitializeable
{
    public void Initialize()
    {
        Messenger.AddListener<int, int>("MSG_TECHTREE_STARTUP", OnTechStartUp);
        Messenger.AddListener<int, int>("MSG_TECHTREENEW_STATE", OnReceiveTechState);
        Messenger.AddListener<int, int>("MSG_BUILDING_START_UPGRADE", OnBuildStartUp);
        Messenger.AddListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", OnReceiveBuildState);
        Messenger.AddListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", CheckUpList);
    }

    public void UnInitialize()
    {
        Messenger.RemoveListener<int, int>("MSG_TECHTREE_STARTUP", OnTechStartUp);
        Messenger.RemoveListener<int, int>("MSG_TECHTREENEW_STATE", OnReceiveTechState);
        Messenger.RemoveListener<int, int>("MSG_BUILDING_START_UPGRADE", OnBuildStartUp);
        Messenger.RemoveListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", OnReceiveBuildState);
        Messenger.RemoveListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", CheckUpList);
    }

    /// <summary>
    /// Adds the duration in seconds to the current server time. A 300-second upgrade started at
    /// 10:00:00 is stored as finishing at 10:05:00, in the string form produced by
    /// DateTime.ToString.
    /// </summary>
    public void OnTechStartUp(int id, int time)
    {
        DateTime now = GameTools.GetServerTimeWithFormat();
        now = now.AddSeconds(time);
        AddTechUpingList(id, now.ToString());
    }

    /// <summary>
    /// Only state 1 clears the entry; any other state leaves the stored finish time in place.
    /// </summary>
    public void OnReceiveTechState(int id, int state)
    {
        if (state != 1)
        {
            return;
        }
        Dictionary<int, string> curUpingDic = LoadCurTechUpingList();
        if (!curUpingDic.ContainsKey(id))
        {
            return;
        }
        curUpingDic.Remove(id);
        SaveCurTechUpingList(curUpingDic);
    }

    public void OnBuildStartUp(int id, int time)
    {
        DateTime now = GameTools.GetServerTimeWithFormat();
        now = now.AddSeconds(time);
        AddCurBuildUpingList(id, now.ToString());
    }

    /// <summary>
    /// The entry is removed only on UpgradeStatus.End; unknown IDs are ignored.
    /// </summary>
    public void OnReceiveBuildState(int id, UpgradeStatus state)
    {
        if (state == UpgradeStatus.End)
        {
            Dictionary<int, string> curUpingDic = LoadCurBuildUpingList();
            if (curUpingDic.ContainsKey(id))
            {
                curUpingDic.Remove(id);
                SaveCurBuildUpingList(curUpingDic);
            }
        }
    }

    /// <summary>
    /// Restarting an upgrade for an ID that is already listed overwrites its finish time, so each
    /// ID keeps one entry.
    /// </summary>
    public void AddTechUpingList(int id, string time)
    {
        Dictionary<int, string> curUpingDic = LoadCurTechUpingList();
        if (curUpingDic.ContainsKey(id))
        {
            curUpingDic[id] = time;
        }
        else
        {
            curUpingDic.Add(id, time);
        }
        SaveCurTechUpingList(curUpingDic);
    }

    /// <summary>
    /// Writes pairs joined by '&amp;' with no leading separator. For example {3:"t1", 8:"t2"}
    /// becomes "3=t1&amp;8=t2". An empty dictionary writes an empty string, which the loader reads
    /// back as an empty list.
    /// </summary>
    public void SaveCurTechUpingList(Dictionary<int, string> Dic)
    {
        StringBuilder builder = Utility.GetLogBuilder();
        int index = 0;
        foreach (KeyValuePair<int, string> kv in Dic)
        {
            if (index == 0)
            {
                builder.Append(kv.Key.ToString()).Append("=").Append(kv.Value);
            }
            else
            {
                builder.Append("&").Append(kv.Key.ToString()).Append("=").Append(kv.Value);
            }
            index++;
        }
        GamePref.CurrentTechUpgradingList = builder.ToString();
    }

    public void AddCurBuildUpingList(int id, string time)
    {
        Dictionary<int, string> curUpingDic = LoadCurBuildUpingList();
        if (curUpingDic.ContainsKey(id))
        {
            curUpingDic[id] = time;
        }
        else
        {
            curUpingDic.Add(id, time);
        }
        SaveCurBuildUpingList(curUpingDic);
    }

    public void SaveCurBuildUpingList(Dictionary<int, string> Dic)
    {
        StringBuilder builder = Utility.GetLogBuilder();
        int index = 0;
        foreach (KeyValuePair<int, string> kv in Dic)
        {
            if (index == 0)
            {
                builder.Append(kv.Key.ToString()).Append("=").Append(kv.Value);
            }
            else
            {
                builder.Append("&").Append(kv.Key.ToString()).Append("=").Append(kv.Value);
            }
            index++;
        }
        GamePref.CurrentBuildUpgradingList = builder.ToString();
    }

    /// <summary>
    /// Reverses the save format by splitting on '&amp;' and then on '='. int.Parse throws on a
    /// non-numeric key, and Add throws on a repeated ID. Because the saver writes from a
    /// dictionary, IDs are unique.
    /// </summary>
    public Dictionary<int, string> LoadCurTechUpingList()
    {
        Dictionary<int, string> Dic = new Dictionary<int, string>();
        if (!string.IsNullOrEmpty(GamePref.CurrentTechUpgradingList))
        {
            string[] entries = GamePref.CurrentTechUpgradingList.Split(new char[] { '&' });
            foreach (var item in entries)
            {
                string[] pair = item.Split(new char[] { '=' });
                Dic.Add(int.Parse(pair[0]), pair[1]);
            }
        }
        return Dic;
    }

    public Dictionary<int, string> LoadCurBuildUpingList()
    {
        Dictionary<int, string> Dic = new Dictionary<int, string>();
        if (!string.IsNullOrEmpty(GamePref.CurrentBuildUpgradingList))
        {
            string[] entries = GamePref.CurrentBuildUpgradingList.Split(new char[] { '&' });
            foreach (var item in entries)
            {
                string[] pair = item.Split(new char[] { '=' });
                Dic.Add(int.Parse(pair[0]), pair[1]);
            }
        }
        return Dic;
    }

    /// <summary>
    /// Does nothing outside the MENU scene. An entry is treated as finished only if its stored time
    /// is earlier than now and on the same calendar date as now. For example, at 14:00 an entry for
    /// 10:00 today qualifies, but one for 23:00 yesterday does not and stays stored.
    /// </summary>
    public void CheckUpList(SceneEnum scene)
    {
        //无论什么时候打开游戏或者账号切换
        if (scene != SceneEnum.MENU)
        {
            return;
        }

        DateTime now = GameTools.GetServerTimeWithFormat();
        Dictionary<int, string> curUping = LoadCurTechUpingList();
        // Finished IDs are collected first and removed after the loop, because a Dictionary cannot
        // be changed while it is being enumerated.
        List<int> tips = new List<int>();
        foreach (KeyValuePair<int, string> kv in curUping)
        {
            DateTime time = DateTime.Parse(kv.Value);
            if (time.Date == now.Date && time < now)
            {
                tips.Add(kv.Key);
                //for daily task - studying
                Framework.GameKernel.Get<DailyTaskSystem>().OnMsgReceive(cs.EnmTaskMsgType.Task_StudyTechEnd, 1);

                TechTreeSystem techtreeSystem = Framework.GameKernel.Get<TechTreeSystem>();
                if (techtreeSystem.m_noods.ContainsKey(kv.Key))
                {
                    // The tip is shown only if the tech node is still known to TechTreeSystem. The
                    // "Tech5" text is filled with the localized node name and its current level.
                    MessageTips.CreateNormalTips(string.Format(GameTools.GetText("Tech5"), GameTools.GetText(techtreeSystem.GetTechNodeByTechId(kv.Key).m_nameKey), techtreeSystem.GetTechNodeByTechId(kv.Key).m_curLv));
                }
            }
        }

        for (int i = 0; i < tips.Count; i++)
        {
            curUping.Remove(tips[i]);
        }
        // The list is saved even when nothing finished, which rewrites the same content.
        SaveCurTechUpingList(curUping);

        curUping = LoadCurBuildUpingList();
        tips = new List<int>();
        foreach (KeyValuePair<int, string> kv in curUping)
        {
            DateTime time = DateTime.Parse(kv.Value);
            if (time.Date == now.Date && time < now)
            {
                tips.Add(kv.Key);
                //for daily task - building upgrade
                Framework.GameKernel.Get<DailyTaskSystem>().OnMsgReceive(cs.EnmTaskMsgType.Task_UpgradeBuildingEnd, 1);
                BuildingsManager BuildingMan = Framework.GameKernel.Get<BuildingsManager>();
                if (BuildingMan.dicBuidings.ContainsKey(kv.Key))
                {
                    // This mirrors the tech tip, using the "Tech6" text with the building's
                    // localized name and level. It appears only if BuildingsManager still holds
                    // the building.
                    MessageTips.CreateNormalTips(string.Format(GameTools.GetText("Tech6"), GameTools.GetText(BuildingMan.dicBuidings[kv.Key].name), BuildingMan.dicBuidings[kv.Key].level));
                }
            }
        }

        for (int i = 0; i < tips.Count; i++)
        {
            curUping.Remove(tips[i]);
        }
        SaveCurBuildUpingList(curUping);
    }
}
