using UnityEngine;

/// <summary>
/// Marks a UI object over which the creation-map camera does not move.
/// </summary>
public class CameraBlocker : MonoBehaviour
{
}
