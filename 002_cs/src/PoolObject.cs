using System;
using UnityEngine;

/// <summary>
/// Marks a prefab whose instances go back to the PoolManager instead of being destroyed. Spawned
/// fires each time an instance is taken from the pool.
/// </summary>
public class PoolObject : MonoBehaviour
{
    [HideInInspector]
    public GameObject Prefab;

    public event EventHandler Spawned;

    public void OnSpawned()
    {
        if (Spawned != null)
            Spawned(this, EventArgs.Empty);
    }

    public void Despawn()
    {
        PoolManager.Despawn(gameObject);
    }
}
