/*
 * Hides the renderers of this object's direct children when the scene starts; the Debug flag is
 * not read here.
 */
using UnityEngine;

public class CameraColliders : MonoBehaviour
{
    public bool Debug;

    void Start()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            GameObject child = transform.GetChild(i).gameObject;
            child.renderer.enabled = false;
        }
    }

}
