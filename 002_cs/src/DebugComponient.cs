/*
 * On Awake, destroys its GameObject when the build's release type ranks above debugInType, for
 * example a RELEASE object in a FINAL_RELEASE build.
 */
using UnityEngine;
using System;

public class DebugComponient : MonoBehaviour
{
    public VersionInfo.ReleaseType debugInType;

    public DebugComponient()
    { 
    }

	public void Awake()
    {
        if(DataCenter.Instance.version.releaseType > debugInType)
        {
            UnityEngine.Object.DestroyImmediate(this.gameObject);
        }
    }
}
