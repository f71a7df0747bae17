/*
 * Keeps this UI sprite over a world point: while visible and a point is set, each late update
 * projects it through the main camera to screen space, then back through the UI camera.
 */
using UnityEngine;

public class NotWalkIconScript : MonoBehaviour
{
    public Vector3? m_worldPosition;
    private UISprite m_notwalkSprite;

    private void Awake()
    {
        m_notwalkSprite = transform.GetComponent<UISprite>();
    }

    private void LateUpdate()
    {
        if (m_notwalkSprite.color.a > 0.00001f)
        {
            if (m_worldPosition != null)
            {
                Vector3 pos = Camera.main.WorldToScreenPoint(m_worldPosition.Value);
                // Depth is zeroed so the screen point lands on the UI camera's plane.
                pos.z = 0;
                transform.position = UI.Instance.CameraUI.ScreenToWorldPoint(pos);
            }
        }
    }

}
