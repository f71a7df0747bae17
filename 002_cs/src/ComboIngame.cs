/*
 * Pins a UI-camera object to a fixed point in the main camera's world, so it follows the scene as
 * the main camera moves.
 */
using UnityEngine;

public class ComboIngame : MonoBehaviour
{
    Vector3? m_worldPosition;

    void LateUpdate()
    {
        // The first frame maps the object's UI position through screen space into a main-camera
        // world point and stores it.
        if (m_worldPosition == null)
        {
            Vector3 screenPoint = UI.Instance.CameraUI.WorldToScreenPoint(transform.position);
            screenPoint.z = 0;
            m_worldPosition = Camera.main.ScreenToWorldPoint(screenPoint);
        }
        else
        {
            Vector3 screenPoint = Camera.main.WorldToScreenPoint((Vector3)m_worldPosition);
            screenPoint.z = 0;
            Vector3 uiPosition = UI.Instance.CameraUI.ScreenToWorldPoint(screenPoint);
            // The object's own height is kept, so only x and z follow the stored point.
            uiPosition.y = transform.position.y;
            transform.position = uiPosition;
        }
    }
}
