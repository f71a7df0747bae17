/*
 * Draws a hexagon tile and keeps it snapped to a hex grid, in edit mode as well as at runtime.
 * Start builds the mesh and places the object on its cell. Update derives the nearest cell from
 * the current local position every frame and snaps the object back onto it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TileDrawer : MonoBehaviour
{
    public UnityEngine.Color m_Color;
    public Vector2 m_cellPosition = Vector2.zero;
    public int m_TileSize = 1;
    Vector3[] points;
    Vector2[] uv;
    Vector3[] normal;
    Color[] colors;
    MeshFilter meshfilter;
    public Mesh m_mesh;

    public void Start()
    {
        meshfilter = gameObject.GetComponent<MeshFilter>();
        meshfilter.mesh = createMesh();
        SetOnPosition();
    }

    public void SetOnPosition()
    {
        transform.localPosition = cellToWorld();
    }

    /// <summary>
    /// Seven vertices, a center plus six corners at 60-degree steps on the XZ plane, joined as six
    /// fan triangles. The UVs map the unit hexagon into the 0..1 range.
    /// </summary>
    Mesh createMesh()
    {
        int additionalVertices = 6;
        points = new Vector3[additionalVertices + 1];
        uv = new Vector2[additionalVertices + 1];
        normal = new Vector3[additionalVertices + 1];
        colors = new Color[additionalVertices + 1];

        points[0] = Vector3.zero;
        uv[0] = Vector2.one / 2f;
        normal[0] = Vector3.up;
        colors[0] = m_Color;

        m_mesh = new Mesh();
        m_mesh.vertices = new Vector3[6];
        for (int i = 0; i < 6; i++)
        {
            // Rotate turns the vector about the Y axis.
            Vector3 v = Rotate(Vector3.right, i * 60 * 3.14f / 180);
            uv[i + 1] = new Vector2((v.x + 1) / 2, (v.z + 1) / 2);
            points[i + 1] = m_TileSize * v;
            normal[i + 1] = Vector3.up;
            colors[i + 1] = m_Color;
        }
        m_mesh.vertices = points;
        m_mesh.uv = uv;
        m_mesh.colors = colors;
        m_mesh.normals = normal;

        m_mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3, 0, 3, 4, 0, 4, 5, 0, 5, 6, 0, 6, 1 };

        m_mesh.name = "superHexagone";

        return m_mesh;
    }

    Vector3 cellToWorld()
    {
        // Odd rows shift x by 1.5 tile sizes. Adding 2000 keeps the modulo non-negative for rows
        // down to -2000, so row -1 gives 1999 % 2 = 1.
        float byOffset = m_TileSize * ((m_cellPosition.y + 2000) % 2) * 3f / 2f;

        return new Vector3(m_TileSize * m_cellPosition.x * 3 + byOffset, 0.1f, m_TileSize * Mathf.Sqrt(3) / 2 * m_cellPosition.y);
    }

    Vector2 GetCellPosition()
    {
        Vector3 localPosition = transform.localPosition;
        float z = localPosition.z;

        // Inverts cellToWorld: the row comes from z, then the half-column shift (1.5 / 3 = 0.5) is
        // removed before rounding the column.
        int row = (int)Mathf.Round(z / (m_TileSize * Mathf.Sqrt(3) / 2));

        float byOffset = ((row + 2000) % 2) * 1f / 2f;

        int column = (int)Mathf.Round(
            (transform.localPosition.x) /
            (m_TileSize * 3) - byOffset);

        return new Vector2(column, row);
    }

    Vector3 Rotate(Vector3 v, float a)
    {
        float cos = (float)Mathf.Cos(a);
        float sin = (float)Mathf.Sin(a);

        return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
    }

    void Update()
    {
        Vector2 cellPosition = GetCellPosition();
        m_cellPosition = cellPosition;
        SetOnPosition();
    }
}
