/*
 * A component that only exposes an EnableDebug inspector flag, which is false by default.
 */
using UnityEngine;

internal class AudioDebug : MonoBehaviour
{
    public bool EnableDebug = false;

    private void Awake()
    {

    }
}
