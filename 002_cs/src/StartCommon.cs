/*
 * Exposes the live instance through a static Instance, set on Awake and cleared on destroy, with
 * its shared object, camera and texture modifier references.
 */
using UnityEngine;

public class StartCommon : MonoBehaviour
{
    public static StartCommon Instance;
    public GameObject CommonObject;
    public GameObject Camera;

    public TexturesModifier TexturesModifier;

    void Awake ()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
