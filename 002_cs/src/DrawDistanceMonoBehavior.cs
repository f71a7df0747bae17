/*
 * Draws a debug circle of radius FirstLineDistance around this object with a Vectrosity line,
 * rebuilt every frame so it follows the object.
 */
using UnityEngine;
using Vectrosity;

public class DrawDistanceMonoBehavior : MonoBehaviour
{
    public float FirstLineDistance;
    public Material Mat;
    public Color Color = Color.red;

    private VectorLine m_line;
    void Start()
    {
        Vector3[] points = new Vector3[37];
        for (int i = 0; i < 37; i++)
        {
            points[0] = transform.position;
        }
        m_line = new VectorLine("Debug Distance", points, Color, Mat, 0.5f, LineType.Continuous);
    }

    void Update()
    {
        Vector3[] points = new Vector3[37];
        points[0] = transform.position + FirstLineDistance * Vector3.forward;
        for (int i = 1; i < 37; i++)
        {
            // Each point is the previous one rotated 10 degrees about the y axis through the
            // object; 36 steps make 360, closing the ring.
            points[i] = Quaternion.Euler(0, 10, 0) * (points[i-1] - transform.position) + transform.position;
        }

        m_line.points3 = points;
        m_line.Draw3DFlat(0.3f);
    }
}
