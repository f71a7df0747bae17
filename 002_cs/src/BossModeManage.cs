/*
 * Static access point: Instance returns the component that last called Initialize and is null
 * before any call.
 */
using UnityEngine;
using dataconfig;

public class BossModeManage : MonoBehaviour
{
    private static BossModeManage s_instance;

    public static BossModeManage Instance
    {
        get { return s_instance; }
    }

    public void Initialize()
    {
        s_instance = this;
    }
}
