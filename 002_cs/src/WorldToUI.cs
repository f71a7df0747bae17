/*
 * Each LateUpdate keeps this UI object over a fixed world point through viewport space, flattens
 * local z, then adds Offset.
 */
using UnityEngine;

public class WorldToUI : MonoBehaviour {

    public Vector3 WorldPosition;
    public Vector3 Offset;

	void LateUpdate () 
    {
        Vector3 vp = Camera.main.WorldToViewportPoint(WorldPosition);
        transform.position = UI.Instance.CameraUI.ViewportToWorldPoint(vp);
        GenericTool.SetZLocal(transform, 0f);
        transform.localPosition += Offset;
    }
}
