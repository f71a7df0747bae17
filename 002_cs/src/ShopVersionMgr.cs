/*
 * Keeps shop data in PlayerPrefs: the category list and each category's article list are stored as
 * JSON text, along with a client version string, all through one static instance. The keys are
 * "categoriesList" and "articlesList" followed by the category id. IsSameVersion compares
 * sever_version with the stored client version but ends up returning false in every case, so
 * callers always see the versions as different. The file helpers write and read plain text at a
 * given path.
 */
using System;
using System.IO;

using UnityEngine;

using Framework;
using SimpleJSON;

public class ShopVersionMgr
{
    private const string versionKey = "shopversion";
    private const string catListKey = "categoriesList";
    private const string articlesListKeyByCategory = "articlesList{0}";

    private static ShopVersionMgr m_instance = new ShopVersionMgr();
    public static ShopVersionMgr Instance { get { return m_instance; } }

    public string sever_version = "0000";

    //-----------------------------------------
    private void SaveDateToFile(string fileName,string data)
    {
        // Creates any missing parent folders, so WriteAllText does not fail on a new path; an
        // existing folder is left as it is.
        Directory.CreateDirectory(Path.GetDirectoryName(fileName));

        //write file
        File.WriteAllText(fileName, data);        
    }

    //-----------------------------------------
    private string LoadDataFromFile(string filename)
    {
        // A missing file yields an empty string instead of an exception.
        bool ret = File.Exists(filename);
        if (ret == true)
        {          
            return File.ReadAllText(filename);
        }
        else
        {
            return "";
        }
    }
    //----------------------------------------
    public JSONNode GetCatList()
    {
        // The stored text is parsed again on every call; nothing is cached.
        string ret = PlayerPrefs.GetString(GetCatListKey());
        JSONNode node =  JSON.Parse(ret);
        return node;
    }
    //----------------------------------------
    public void SetCatList(JSONNode node)
    {
        PlayerPrefs.SetString(GetCatListKey(), node.ToString());
    }
    //----------------------------------------
    public string GetCatListKey()
    {
        return catListKey;
    }
    //----------------------------------------
    public JSONNode GetArticlesListByCategory(int id)
    {
        string ret = PlayerPrefs.GetString(GetArticlesListKeyByCategory(id));
        JSONNode node = JSON.Parse(ret);
        return node;
    }
    //----------------------------------------
    public void SetArticlesListByCategory(int id,JSONNode node)
    {
        PlayerPrefs.SetString(GetArticlesListKeyByCategory(id), node.ToString());
    }
    //----------------------------------------
    public string GetArticlesListKeyByCategory(int id)
    {
        // For example, id 12 gives the key "articlesList12".
        return string.Format(articlesListKeyByCategory, id);
    }
    //----------------------------------------
    public void Initalization()
    {
    }
    //----------------------------------------
    public string GetClientVersion()
    {
        // An unset or empty value falls back to "0000", which is also the default of
        // sever_version.
        string version = PlayerPrefs.GetString(versionKey);
        if (string.IsNullOrEmpty(version) == true)
        {
            return "0000";
        }
        return version;
    }
    //----------------------------------------
    public void SetClientVersion(string value)
    {
        PlayerPrefs.SetString(versionKey, value);
    }

    //----------------------------------------
    public bool IsSameVersion()
    {
        bool ret = false;
        // GetClientVersion never returns an empty string, so only an empty sever_version can take
        // this branch.
        if (string.IsNullOrEmpty(GetClientVersion())==true || string.IsNullOrEmpty(sever_version)==true)
        {
            return false;
        }
        if (sever_version.CompareTo(GetClientVersion()) == 0)
        {
            ret = true;
        }
        // Versions are always reported as different
        ret = false;
        return ret;
    }
}
