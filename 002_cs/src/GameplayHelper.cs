/*
 * Finds spawn point transforms by child name, searching a static list of parent transforms in
 * order. The scene object named SpawnPoints is looked up lazily and put first, so its children
 * take precedence over parents added through AddSpawnPointParent. Clean resets the cache, and the
 * next lookup finds SpawnPoints again.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameplayHelper 
{
    static Transform s_mainSpawnParent = null;
    static List<Transform> s_spawnParent = new List<Transform>();
    public static Transform GetSpawnPoint(string name)
    {
        // Rebuilds the cache when the main parent was destroyed or the list was emptied; destroyed
        // parents from the old scene are dropped while parents registered since are kept.
        if (s_mainSpawnParent == null || s_spawnParent == null || s_spawnParent.Count == 0)
        {
            s_spawnParent.RemoveAll(p => p == null);
            GameObject spawnPointParent = GameObject.Find("SpawnPoints");
            if (spawnPointParent == null )
            {
                UnityEngine.Logger.LogError("no SpawnPoints ?!??!? ", UnityEngine.LogLevel.Error, "NONE");
                return null;
            }
            s_mainSpawnParent = spawnPointParent.transform;
            s_spawnParent.Insert(0, s_mainSpawnParent);
        }


        // The first parent holding a child with this name wins, so a name under SpawnPoints
        // shadows the same name under a later parent; if none match, the error is logged and null
        // returned.
        foreach( Transform parent in s_spawnParent)
        {
            if (parent == null)
                continue;

            Transform point = parent.FindChild(name);
            if (point != null)
                return point;
        }

        UnityEngine.Logger.LogError("can not find spawnpoint " + name, UnityEngine.LogLevel.Error, "NONE");

        return null;            
    }

    public static void AddSpawnPointParent(Transform parent)
    {
        s_spawnParent.Add(parent);
    }

   
    /// <summary>
    /// Also forgets parents registered through AddSpawnPointParent, so they must be added again
    /// after this.
    /// </summary>
    public static void Clean()
    {
        s_spawnParent.Clear();
        s_mainSpawnParent = null;
    }
}
