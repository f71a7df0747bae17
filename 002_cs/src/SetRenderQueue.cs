/*
 * Sets the render queue of this mesh's shared material at Start, which changes it for every
 * renderer sharing that material.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
    public int rqvalue;
    void Start()
    {
        MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
        renderer.sharedMaterial.renderQueue = rqvalue;
    }
}
