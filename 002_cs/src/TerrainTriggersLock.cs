/*
 * A Unity component whose Start method does nothing.
 */
using UnityEngine;

public class TerrainTriggersLock : MonoBehaviour
{  
    void Start()
    { 
    }
}
