/*
 * Downloads per-color illustration PNGs from a base URL, caches them under the persistent data
 * path and serves later requests from the cached file. LoadTexture and PreLoadTexture start
 * coroutines through GameKernel that first poll until a player exists, then build the same local
 * path from the player's color index and picture name. LoadTexture hands the texture to the
 * booster, while PreLoadTexture only fills the cache. A separate coroutine parses a two-row
 * version CSV into a dictionary and can then raise OnCacheLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Framework;
using UnityEngine;

/// <summary>
/// store all image and versions
/// </summary>
public class ImageCache
{
    private const string MasterVersion = "MASTERVERSION";
    private const string SHOP_VERSION = "shop_version";
    /// <summary>
    /// Starts as an empty delegate, so invoking it needs no null check.
    /// </summary>
    public Action OnCacheLoaded = () => { };
    private string m_imageBaseUrl;

    public int LocalVersion = 0;
    public static int ServerVersion = 1;

    private bool IsDirty { get; set; }

    public ImageCache(string imageBaseUrl)
    {
        m_imageBaseUrl = imageBaseUrl;
    }

    IEnumerator GetImagesVersionCSV(Dictionary<string, string> dict, string url, bool useCallback)
    {
        using (WWW www = new WWW(url))
        {
            // Yielding the WWW suspends until the request finishes; when asked, the callback fires
            // whether the download succeeded or failed.
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                SetImagesVersionDict(dict, www.text);
            }
            else
            {
                UnityEngine.Logger.Log(www.error + " : " + www.url, LogLevel.Error, "NONE");
            }

            if(useCallback)
                OnCacheLoaded();
        }
    }

    static void SetImagesVersionDict(Dictionary<string, string> dict, string imagesVersionText)
    {
        // Row one holds semicolon-separated names and row two the matching versions, paired by
        // column, so 'a;b' over '1;2' gives a->1 and b->2. Control characters such as a trailing
        // \r are stripped, empty names are skipped, and a name already in dict makes Add throw.
        string[] rows = imagesVersionText.Split('\n');
        string[] images = rows[0].Split(';');
        string[] versions = rows[1].Split(';');

        for (int i = 0; i < images.GetLength(0); i++)
        {
            var key = new string(images[i].Where(c => !char.IsControl(c)).ToArray());
            var value = new string(versions[i].Where(c => !char.IsControl(c)).ToArray());

            if (!string.IsNullOrEmpty(key))
                dict.Add(key, value);
        }
    }

    public void LoadTexture(string pictureName, Booster booster)
    {
        GameKernel.StartMonoCoroutine(GetTexture(pictureName, booster));
    }

    IEnumerator GetTexture(string pictureName, Booster booster)
    {
        // Polls every 0.1 s until a player exists, because the path depends on the player's color
        // index.
        while(GameTools.Player == null)
        {
            yield return new WaitForSeconds(0.1f);
        }

        var colorID = DataCenter.Instance.player.colorIndex;
        // The cache path is persistentDataPath/colorIndex/name.png, so each color keeps its own
        // copy.
        var localUrl = Application.persistentDataPath + "/" + colorID + "/" + pictureName + ".png";

        var url = string.Empty;
        // The color index is appended directly, so the base URL must end with a separator.
        url = m_imageBaseUrl + colorID + "/" + pictureName + ".png";

        bool useCachedFile = CanUseCache(pictureName, localUrl);

        using (WWW www = new WWW(useCachedFile == false ? url : "file:///" + localUrl))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                booster.BoosterIllu = www.texture;

                // Only a network download is written back to disk; a texture read from the cache
                // is not saved again.
                if (!useCachedFile)
                {
                    SaveTextureFile(pictureName, localUrl, booster.BoosterIllu);
                }

            }
            else
            {
                UnityEngine.Logger.Log(www.error + " : " + www.url, LogLevel.Error, "NONE");
            }

        }
    }

    internal void PreLoadTexture(string pictureName, Booster booster)
    {
        GameKernel.StartMonoCoroutine(PreloadTexture(pictureName, booster));
    }

    IEnumerator PreloadTexture(string pictureName, Booster booster)
    {
        while (GameTools.Player == null)
        {
            yield return new WaitForSeconds(0.1f);
        }

        var colorID = DataCenter.Instance.player.colorIndex;
        var localUrl = Application.persistentDataPath + "/" + colorID + "/" + pictureName + ".png";

        // Downloads only when no cached file exists. The texture is saved and then destroyed,
        // because nothing else holds it.
        if (CanUseCache(pictureName, localUrl) == false)
        {
            UnityEngine.Logger.Log("Start Preload picture " + pictureName, LogLevel.Info, Predefine.LOG_FILETER_SHOP);
            var url = string.Empty;
            url = m_imageBaseUrl + colorID + "/" + pictureName + ".png";
            UnityEngine.Logger.Log("my img url:" + url, LogLevel.Error, "NONE");
            using (WWW www = new WWW(url))
            {
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    var texture = www.texture;
                    SaveTextureFile(pictureName, localUrl, texture);
                    UnityEngine.Logger.Log("End Preload picture " + pictureName, LogLevel.Info, Predefine.LOG_FILETER_SHOP);

                    UnityEngine.Object.Destroy(texture);
                }
            }

        }
    }

    bool CanUseCache(string pictureName, string localUrl)
    {
        bool canLoadUrlFromFile = File.Exists(localUrl);

        return canLoadUrlFromFile;
    }

    void SaveTextureFile(string pictureName, string localUrl, Texture2D texture)
    {
        // The color folder is created first because WriteAllBytes fails when the directory is
        // missing; CreateDirectory does nothing if it already exists, and the PNG overwrites any
        // older file.
        Directory.CreateDirectory(Path.GetDirectoryName(localUrl));
        IsDirty = true;

        byte[] pngShot = texture.EncodeToPNG();
        File.WriteAllBytes(localUrl, pngShot);
    }

}
