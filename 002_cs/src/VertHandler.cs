/*
 * Lets a mesh be reshaped by moving one handle object per vertex, also in edit mode. OnEnable
 * replaces all handle-tagged objects with new children of this object placed at each vertex, and
 * Update copies their local positions back into the mesh and recalculates bounds and normals.
 */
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
        foreach(Vector3 v in verts)
        {
            vertPos = this.transform.TransformPoint(v);
            GameObject handle = new GameObject("handle");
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
        handles = GameObject.FindGameObjectsWithTag("handle");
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
        // Finds handle-tagged objects anywhere in the scene, not only children of this object.
        GameObject[] handles = GameObject.FindGameObjectsWithTag("handle");
        foreach (GameObject go in handles)
        {
            DestroyImmediate(go);
        }
    }
}
