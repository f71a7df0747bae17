/*
 * Each frame, after updates, places another object at this transform's position plus a world-space
 * Offset plus ForwardOffset along this object's forward axis.
 */
using UnityEngine;

public class RepositionObject : MonoBehaviour
{
    public GameObject GameObject;
    public Vector3 Offset;
    public float ForwardOffset;

    public void LateUpdate()
    {
        if (GameObject == null) return;

        // Facing +Z with Offset (0,1,0) and ForwardOffset 2, the target sits at position +
        // (0,1,2).
        GameObject.transform.position = transform.position + Offset + transform.forward * ForwardOffset;
    }
}
