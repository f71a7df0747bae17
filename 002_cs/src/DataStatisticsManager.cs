/*
 * Holds statistics records for PvP search, summons, skills and damage, and sends them as LitJson
 * JSON to one static upload address. Callers fill a record and pass it to sendDataStatistics.
 * Fields left at -1 or an empty string go into the JSON unchanged.
 */
using UnityEngine;
using System;
using LitJson;

public class DSPvpSearchSuccess
{
    /// <summary>
    /// The two PvP search records set type to their own fixed tag, while the summon, skill and
    /// damage records leave type empty for the caller to set.
    /// </summary>
    public string type = "PPwarPvpSuc";
    public string PpID = string.Empty;
    public string Guid = string.Empty;
    public int ETime = -1;
    public int RColor = -1;
    public int BLvl = -1;
    public int RLvl = -1;
    public int iScore = -1;
    public string iSB = string.Empty;
    public string Env = string.Empty;
    public int ftype = -1;
    public int AIID = -1;
}

public class DSPvpSearch
{
    public string type = "PPwarPvpAll";
    public string Guid = string.Empty;
    public int ETime = -1;
    public int RColor = -1;
    public int BLvl = -1;
    public int RLvl = -1;
    public string Env = string.Empty;
}

public class DSSummonData
{
    public string type = string.Empty;
    public string warId = string.Empty;
    public string Guid = string.Empty;
    public int ETime = -1;
    public int BLvl = -1;
    public int RLvl = -1;
    public int SBID = -1;
    public int SBLevel = -1;
}

public class DSSkillData
{
    public string type = string.Empty;
    public string warId = string.Empty;
    public string Guid = string.Empty;
    public int ETime = -1;
    public int BLvl = -1;
    public int RLvl = -1;
    public int SkillID = -1;
    public int SkillLevel = -1;
}

public class DSPvpDamage
{
    public string type = string.Empty;
    public string warId = string.Empty;
    public string Guid = string.Empty;
    public int BLvl = -1;
    public int RLvl = -1;
    public string ID = string.Empty;
    public string damage = string.Empty;
    public string exdame = string.Empty;
    public string hurt = string.Empty;
    public string exhurt = string.Empty;
    public int ftype = -1;
}

public class DataStatisticsManager
{
    /// <summary>
    /// This is static and never assigned here, so it must be set before the first send.
    /// </summary>
    public static string uploadAdress;
    public static void sendDataStatistics(object dataParm)
    {
        string jsonStr = JsonMapper.ToJson(dataParm);
        // Passing a body makes WWW send a POST of the UTF-8 JSON, and the method returns without
        // waiting for a response.
        WWW www = new WWW(uploadAdress, System.Text.Encoding.UTF8.GetBytes(jsonStr));
        if(www.isDone)
        {
            Logger.Log("send success");
        }
    }
}
