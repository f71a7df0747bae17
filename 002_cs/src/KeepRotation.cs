/*
 * Forces the object's world rotation to the fixed Euler Angle after every other update each frame,
 * which cancels any rotation inherited from its parent.
 */
using UnityEngine;

public class KeepRotation : MonoBehaviour
{
    public Vector3 Angle;

    private void LateUpdate()
    {
        transform.rotation = Quaternion.Euler(Angle);
    }
}
