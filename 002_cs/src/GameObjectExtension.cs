using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prefab helpers: instantiate by resource path, with the loaded prefabs kept for the next use.
/// </summary>
public static class GameObjectExtension
{
    private static readonly Dictionary<string, Object> s_prefabs = new Dictionary<string, Object>();

    private static Object LoadPrefab(string prefabPath)
    {
        Object prefab;
        if (!s_prefabs.TryGetValue(prefabPath, out prefab) || prefab == null)
        {
            prefab = Resources.Load(prefabPath);
            s_prefabs[prefabPath] = prefab;
        }
        return prefab;
    }

    /// <summary>
    /// Loads the prefab ahead of its first Instantiate.
    /// </summary>
    public static void PreloadPrefab(string prefabPath)
    {
        LoadPrefab(prefabPath);
    }

    public static GameObject Instantiate(string prefabPath, Vector3 position, Quaternion rotation)
    {
        return (GameObject)Object.Instantiate(LoadPrefab(prefabPath), position, rotation);
    }

    public static T Instantiate<T>(string prefabPath, Vector3 position, Quaternion rotation) where T : Object
    {
        return Object.Instantiate(LoadPrefab(prefabPath), position, rotation) as T;
    }

    /// <summary>
    /// Makes go a child of parent the way NGUI adds widgets: local transform reset, parent's layer.
    /// </summary>
    public static void SetParentNGUI(this GameObject go, GameObject parent)
    {
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }
}
