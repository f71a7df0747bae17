/*
 * Component on the squad collider prefab that points back to its squad.
 */
using UnityEngine;

public class SquadCollider : MonoBehaviour
{
    /// <summary>
    /// Set by the Squad constructor right after instantiating the collider.
    /// </summary>
    public Squad Squad;
}
