/*
 * Caches ScriptAsset objects parsed from XML text, keyed by trimmed name, and shares a single
 * XmlSerializer built once in the static constructor. Assets come either from Resources, by name
 * through Precache, or from a TextAsset passed in directly. Any lookup that misses parses and
 * stores the asset, so later calls with the same key return the same instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public static class ScriptAssetsManager
{
    public static XmlSerializer Serializer;
    private static Dictionary<string, ScriptAsset> m_scriptAssets;

    static ScriptAssetsManager()
    {
        m_scriptAssets = new Dictionary<string, ScriptAsset>();

        Serializer = new XmlSerializer(typeof(ScriptAsset));
    }

    /// <summary>
    /// Warms the cache with a single asset, SquadFollowPlayer.
    /// </summary>
    public static void Precache()
    {
        Precache("SquadFollowPlayer");
    }

    private static void PrecacheAssets(string letter, int firstIndex, int incrementIndexStart, int max)
    {
        for (int i = incrementIndexStart; i <= max; ++i)
        {
            Precache("Move_" + letter + "_" + firstIndex + "_" + i);
        }
    }

    public static ScriptAsset GetScript(string assetName)
    {
        ScriptAsset asset;
        // This lookup uses the name untrimmed. On a miss, Precache trims it, so a name such as "
        // X" can still be found under "X".
        if (m_scriptAssets.TryGetValue(assetName, out asset))
            return asset;

        Logger.LogWarning("script " + assetName + " not precached");
        // Returns null when no resource with that name exists; Precache has already logged the
        // error in that case.
        return Precache(assetName);
    }

    public static ScriptAsset GetScript(TextAsset asset)
    {
        // The trimmed asset name is the key, so this shares entries with Precache. An asset cached
        // here is not loaded again from Resources.
        string assetName = asset.name;
        assetName = assetName.Trim();

        ScriptAsset sa;
        if (m_scriptAssets.TryGetValue(assetName, out sa))
        {
            return sa;
        }

        var xmlSerializer = new SimpleXmlSerializer();
        // Parses the asset's own text rather than loading it through Resources.
        ScriptAsset script = xmlSerializer.LoadFromString<ScriptAsset>(asset.text, Serializer);
        m_scriptAssets.Add(assetName, script);

        return script;
    }

    public static ScriptAsset Precache(string assetName)
    {
        assetName = assetName.Trim();

        ScriptAsset asset;
        if (m_scriptAssets.TryGetValue(assetName, out asset))
            return asset;

        // The result is null both when no resource exists and when the resource is not a
        // TextAsset.
        TextAsset serializedInfo = Resources.Load(assetName) as TextAsset;
        if (serializedInfo == null)
        {
            Logger.LogError("can't find " + assetName);
            // The failure is not cached, so each later call for the same name tries the load
            // again.
            return null;
        }

        var xmlSerializer = new SimpleXmlSerializer();
        ScriptAsset script = xmlSerializer.LoadFromString<ScriptAsset>(serializedInfo.text, Serializer);
        m_scriptAssets.Add(assetName, script);


        return script;

    }

}
