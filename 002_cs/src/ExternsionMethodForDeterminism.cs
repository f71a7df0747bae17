/*
 * Vector3 extensions that quantize components by scaling and rounding up with Mathf.CeilToInt,
 * giving an integer hash, a log string, or copies rounded to 0.1 or 0.01 with y set to zero.
 */
using UnityEngine;

public static class ExternsionMethodForDeterminism
{
    public static int GetStateHash(this Vector3 vec)
    {
        // Each component is scaled by 100 and rounded up before weighting, so (0.123, 0, 0) gives
        // 13 * 31 = 403.
        return Mathf.CeilToInt(vec.x * 100f) * 31 + Mathf.CeilToInt(vec.y * 100f) * 7 + Mathf.CeilToInt(vec.z * 100f) * 11;
    }

    public static string GetLog(this Vector3 vec)
    {
        return string.Format("x:{0} y:{1} z:{2}", Mathf.CeilToInt(vec.x * 100f), Mathf.CeilToInt(vec.y * 100f), Mathf.CeilToInt(vec.z * 100f));
    }

    public static Vector3 Simplify(this Vector3 vec)
    {
        // For example, x = 1.21 gives 12.1, which rounds up to 13 and becomes 1.3.
        return new Vector3(Mathf.CeilToInt(vec.x * 10f) / 10f, 0f, Mathf.CeilToInt(vec.z * 10f) / 10f);
    }

    public static Vector3 Simplify2(this Vector3 vec)
    {
        return new Vector3(Mathf.CeilToInt(vec.x * 100f) / 100f, 0f, Mathf.CeilToInt(vec.z * 100f) / 100f);
    }
}
