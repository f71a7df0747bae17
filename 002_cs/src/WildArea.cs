/*
 * Holds an area id and a lock object reference kept out of serialization and hidden in the
 * Inspector.
 */
using UnityEngine;
using System;
public class WildArea : MonoBehaviour
{
    public int AreaId;

    [NonSerialized]
    [HideInInspector]
    public GameObject LockTerritoryObj;
}
