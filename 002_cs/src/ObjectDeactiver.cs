using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ObjectDeactiver : MonoBehaviour
{
    public enum VersionType
    {
        PRODUCTION,
        OFFLINE,
        ANDROID,
        IOS,
        EDITOR,
        NOT_EDITOR,
        CHEAT,
        NOT_CHEAT
    }

    public List<VersionType> VersionHiding;
    public bool ActiveStateToSet;

    void Awake()
    {
        if (VersionHiding.Contains(VersionType.ANDROID))
        {
#if UNITY_ANDROID
			gameObject.SetActive(ActiveStateToSet);
#endif
        }
        if (VersionHiding.Contains(VersionType.NOT_EDITOR))
        {
#if !UNITY_EDITOR
			gameObject.SetActive(ActiveStateToSet);
#endif
        }
        if (VersionHiding.Contains(VersionType.NOT_CHEAT))
        {
#if !CHEAT
			gameObject.SetActive(ActiveStateToSet);
#endif
        }

    }

}
