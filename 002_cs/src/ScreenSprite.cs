/*
 * Each LateUpdate places the object at a screen position scaled from a 1280x800 reference. Unless
 * an exPixelPerfect component is present, it also scales the object by the main camera's
 * orthographic size.
 */
using UnityEngine;

/// <summary>
/// Debug Script used to position a sprite on screen
/// </summary>
public class ScreenSprite : MonoBehaviour
{
    private const float DefaultOrthoSize = 16f;

    public Vector2 Position;

    public float ScaleFactor = 1;

    private void Awake()
    {
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Position.x, Position.y, 0));
    }

    private void LateUpdate()
    {
        // Position is in reference pixels, so (640,400) maps to screen centre at any resolution;
        // an orthographic size of 8 halves the scale.
        float px = Position.x * Screen.width / 1280;
        float py = Position.y * Screen.height / 800;

        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(px, py, 0));


        if (GetComponent<exPixelPerfect>() == null)
        {
            float scale = Camera.main.orthographicSize / DefaultOrthoSize;
            transform.localScale = new Vector3(scale * ScaleFactor, scale * ScaleFactor, 1.0f);

        }
    }
}
