/*
 * Plain data part holding a unit's wanted destination, level and on-screen flag.
 */
using UnityEngine;

public class PartGenericUnit : Part
{
    public Vector3 WantedDestination;
    public int Level;
    public bool OnScreen;

    public PartGenericUnit()
    {

    }
}
