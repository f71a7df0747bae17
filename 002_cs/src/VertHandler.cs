using UnityEngine;

[ExecuteInEditMode]
public class VertHandler : MonoBehaviour
{
    private Mesh mesh;
    private Vector3[] verts;
    private Vector3 vertPos;
    private GameObject[] handles;
    // Use this for initialization
    void OnEnable()
    {
        ClearAll();
        mesh = this.GetComponent<MeshFilter>().mesh;
        verts = mesh.vertices;
        handles = new GameObject[verts.Length];
        for(int i=0;i<verts.Length;i++)
        {
            Vector3 v = verts[i];
            vertPos = this.transform.TransformPoint(v);
            GameObject handle = new GameObject("handle");
            handles[i] = handle;
            handle.transform.position = vertPos;
            handle.transform.parent = this.transform;
            handle.tag = "handle";
            print(vertPos);
        }

    }

    void OnDisable()
    {
        ClearAll();
    }

    // Update is called once per frame
    void Update()
    {
        // Handles are kept in the order they were created, one per vertex of this object's mesh.
        for(int i=0;i<verts.Length;i++)
        {
            verts[i] = handles[i].transform.localPosition;
        }
        mesh.vertices = verts;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }

    private void ClearAll()
    {
        // Only this object's children tagged "handle" are destroyed.
        for (int i = this.transform.childCount - 1; i >= 0; i--)
        {
            GameObject go = this.transform.GetChild(i).gameObject;
            if (go.CompareTag("handle"))
            {
                DestroyImmediate(go);
            }
        }
    }
}
