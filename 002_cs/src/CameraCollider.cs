/*
 * Defines the four window borders and a component that, when its direction is set, stores that
 * border's normalized normal in the ground plane and gives its renderer a color per side.
 */
using UnityEngine;

/// <summary>
/// Each main border of the window (each standing for a collider)
/// </summary>
public enum DirectionCollider
{
    Down,
    Left,
    Right,
    Up,
};

public class CameraCollider : MonoBehaviour
{
    public Vector3 NormalDirection;

    [SerializeField]
    private DirectionCollider m_direction;
    /// <summary>
    /// Only this setter fills NormalDirection; a value written to m_direction through serialization
    /// does not change it.
    /// </summary>
    public DirectionCollider Direction
    {
        get { return m_direction; }
        set
        {
            m_direction = value;
            switch (value)
            {
                // Each normal is needed to know how to translate a unit position when it is calculated.
                case DirectionCollider.Down:
                    NormalDirection = new Vector3(-1, 0, -1);
                    // The new material is assigned first, so sharedMaterial refers to it when the
                    // color is set. The sides are colored red for down, green for left, blue for
                    // right and cyan for up.
                    renderer.material = new Material(Shader.Find("Diffuse"));
                    renderer.sharedMaterial.color = new Color(1, 0, 0);
                    break;

                case DirectionCollider.Left:
                    NormalDirection = new Vector3(-1, 0, 1);
                    renderer.material = new Material(Shader.Find("Diffuse"));
                    renderer.sharedMaterial.color = new Color(0, 1, 0);
                    break;

                case DirectionCollider.Right:
                    NormalDirection = new Vector3(1, 0, -1);
                    renderer.material = new Material(Shader.Find("Diffuse"));
                    renderer.sharedMaterial.color = new Color(0, 0, 1);
                    break;

                case DirectionCollider.Up:
                    NormalDirection = new Vector3(1, 0, 1);
                    renderer.material = new Material(Shader.Find("Diffuse"));
                    renderer.sharedMaterial.color = new Color(0, 1, 1);
                    break;
            };

            // Each normal is a diagonal in the XZ plane, so normalizing gives components of about
            // ±0.707; e.g. Up becomes (0.707, 0, 0.707).
            NormalDirection = NormalDirection.normalized;
        }
    }  
}
