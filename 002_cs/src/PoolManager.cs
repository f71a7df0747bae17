using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pool of the battle scenes. Spawn reuses a despawned instance of the same prefab or makes
/// a new one; Despawn hides a pooled instance for reuse and destroys anything else. Instance is the
/// scene's PoolManager object, if the scene has one.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;

    private static readonly Dictionary<GameObject, Stack<GameObject>> s_free = new Dictionary<GameObject, Stack<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public static GameObject Spawn(string prefabPath)
    {
        return Spawn(Resources.Load(prefabPath) as GameObject);
    }

    public static GameObject Spawn(string prefabPath, Vector3 position, Quaternion rotation)
    {
        return Spawn(Resources.Load(prefabPath) as GameObject, position, rotation);
    }

    public static GameObject Spawn(GameObject prefab)
    {
        return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject go = null;
        Stack<GameObject> free;
        if (s_free.TryGetValue(prefab, out free))
        {
            // Instances destroyed with their scene are skipped.
            while (free.Count > 0 && !go)
                go = free.Pop();
        }

        PoolObject po;
        if (go)
        {
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.SetActive(true);
            po = go.GetComponent<PoolObject>();
        }
        else
        {
            go = (GameObject)Object.Instantiate(prefab, position, rotation);
            po = go.GetComponent<PoolObject>();
            if (po == null)
                po = go.AddComponent<PoolObject>();
            po.Prefab = prefab;
        }

        po.OnSpawned();
        return go;
    }

    public static void Despawn(GameObject go)
    {
        PoolObject po = go.GetComponent<PoolObject>();
        if (po == null || po.Prefab == null)
        {
            Object.Destroy(go);
            return;
        }

        go.SetActive(false);
        Stack<GameObject> free;
        if (!s_free.TryGetValue(po.Prefab, out free))
        {
            free = new Stack<GameObject>();
            s_free.Add(po.Prefab, free);
        }
        free.Push(go);
    }
}
