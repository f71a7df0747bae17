/*
 * A lazily created singleton that deactivates scene objects and remembers them so they can later
 * be found by name and reactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisabledManager
{
    private static DisabledManager m_Instance;

    public static DisabledManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new DisabledManager();
            return m_Instance;
        }
    }

    /// <summary>
    /// The list is needed because GameObject.Find only returns active objects, so a deactivated
    /// object can only be found again through this list.
    /// </summary>
    public List<GameObject> DisabledObjects = new List<GameObject>();

    public void DisableObject(GameObject go)
    {
        // There is no duplicate check, so the same object can be listed twice.
        DisabledObjects.Add(go);
        go.SetActive(false);
    }

    public void DisableObject(string gameObjectName)
    {
        var go = GameObject.Find(gameObjectName);
        if (go != null)
        {
            DisabledObjects.Add(go);
            go.SetActive(false);
        }
        else
        {
            // Nothing is recorded when the name does not match an active object.
            Logger.LogError("can't find " + gameObjectName);
        }
    }

    public GameObject EnabledObject(string gameObjectName)
    {
        var go = GetGameObject(gameObjectName);

        if (go != null)
            go.SetActive(true);

        // List.Remove takes out only the first matching entry, so an object disabled twice stays
        // listed once.
        DisabledObjects.Remove(go);

        return go;
    }

    public GameObject GetGameObject(string gameObjectName)
    {
        foreach (GameObject go in DisabledObjects)
        {
            // Destroyed entries are skipped, and the first live object with a matching name wins.
            if (go != null && go.name == gameObjectName)
                return go;
        }

        return null;
    }
}
